using System;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Hover and click wiring for cards: mouse events do not propagate to a card's
    /// parent, so they must be hooked on each child control directly.
    /// </summary>
    public static class CardEvents
    {
        /// <summary>Wires hover on the card and each of its direct child controls.</summary>
        public static void WireHover(Control card, Action onEnter, Action onLeave)
        {
            EventHandler enter = (sender, args) => onEnter();
            EventHandler leave = (sender, args) =>
            {
                // A leave event fires when the pointer moves from the card onto a child, so
                // onLeave runs only once the cursor is truly outside the card's bounds.
                if (!IsCursorInside(card))
                    onLeave();
            };

            card.MouseEnter += enter;
            card.MouseLeave += leave;
            // Only direct children are hooked; controls nested deeper raise no hover or click on
            // the card.
            foreach (Control child in card.Controls)
            {
                child.MouseEnter += enter;
                child.MouseLeave += leave;
            }
        }

        /// <summary>Forwards a click on any child control to the parent card's click handler.</summary>
        public static void WireClick(Control card, Action onClick)
        {
            EventHandler click = (sender, args) => onClick();
            card.Click += click;
            foreach (Control child in card.Controls)
                child.Click += click;
        }

        /// <summary>True when the mouse is physically over the control — handles leave order between parent and child.</summary>
        public static bool IsCursorInside(Control control)
        {
            var point = Cursor.Position;
            // ClientRectangle is in client coordinates, so it is converted to screen coordinates
            // to compare with Cursor.Position.
            return control.RectangleToScreen(control.ClientRectangle).Contains(point);
        }
    }
}
