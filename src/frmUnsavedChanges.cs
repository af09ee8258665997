/*
 * Turns three rounded panels into clickable cards. Each card and its two labels share one set of
 * click and hover handlers, and CardOf maps whichever control raised an event back to its card.
 * Three dictionaries keyed by card hold its result, resting color and hover color, and they are
 * filled once in the constructor. A click sets DialogResult and closes the form, so Ask returns
 * Yes for save, Cancel for keep and No for discard.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Three-way dialog shown when the user tries to leave a screen that has unsaved
    /// work. The user can save this work (Pending), keep the screen open, or throw it away.
    /// </summary>
    public partial class frmUnsavedChanges : BaseForm
    {
        public frmUnsavedChanges()
        {
            InitializeComponent();
            // The labels are passed so that clicks and hovers on the text act on the card too; a
            // label that covers part of the card would otherwise take those events itself.
            RegisterCard(cardSave, DialogResult.Yes, SaveHoverColor, lblSaveAction, lblSaveHint);
            RegisterCard(cardKeep, DialogResult.Cancel, KeepHoverColor, lblKeepAction, lblKeepHint);
            RegisterCard(cardDiscard, DialogResult.No, DiscardHoverColor, lblDiscardAction, lblDiscardHint);
        }

        /// <summary>
        /// Runs the dialog as a real modal window.
        /// </summary>
        public static DialogResult Ask(IWin32Window owner)
        {
            // The using block disposes the form once ShowDialog returns, because closing a modally
            // shown form hides it rather than disposing it.
            using (var form = new frmUnsavedChanges())
            {
                return form.ShowDialog(owner);
            }
        }

        private static readonly Color SaveHoverColor = PrimaryButton.PrimaryGreenHover;
        private static readonly Color KeepHoverColor = Color.FromArgb(233, 236, 239);
        private static readonly Color DiscardHoverColor = Color.FromArgb(250, 226, 229);

        private readonly Dictionary<Panel, DialogResult> cardResults = new Dictionary<Panel, DialogResult>();
        private readonly Dictionary<Panel, Color> cardNormalColors = new Dictionary<Panel, Color>();
        private readonly Dictionary<Panel, Color> cardHoverColors = new Dictionary<Panel, Color>();

        private void RegisterCard(Panel card, DialogResult result, Color hoverColor, params Control[] children)
        {
            cardResults[card] = result;
            // The resting color is read from the BackColor set by the designer, so RegisterCard
            // must run after InitializeComponent.
            cardNormalColors[card] = card.BackColor;
            cardHoverColors[card] = hoverColor;

            Wire(card);
            foreach (var child in children) Wire(child);
        }

        private void Wire(Control c)
        {
            c.Click += Card_Click;
            c.MouseEnter += Card_MouseEnter;
            c.MouseLeave += Card_MouseLeave;
        }

        private void Card_Click(object sender, EventArgs e)
        {
            var card = CardOf(sender);
            // Once a result has been set, a later click is ignored, so the first choice stands.
            if (card == null || DialogResult != DialogResult.None) return;

            DialogResult = cardResults[card];
            Close();
        }

        private void Card_MouseEnter(object sender, EventArgs e)
        {
            var card = CardOf(sender);
            if (card != null) card.BackColor = cardHoverColors[card];
        }

        private void Card_MouseLeave(object sender, EventArgs e)
        {
            var card = CardOf(sender);
            if (card == null) return;

            // The card raises MouseLeave when the pointer moves onto one of its labels. While the
            // pointer is still inside the card's screen bounds the hover color stays, and it is
            // reset only when the pointer really leaves the card.
            if (card.RectangleToScreen(card.ClientRectangle).Contains(Cursor.Position)) return;
            card.BackColor = cardNormalColors[card];
        }

        private Panel CardOf(object sender)
        {
            // Checks the sender first and then its direct parent. Only one level is searched, so a
            // control nested deeper gets null and is ignored.
            if (sender is Panel panel && cardResults.ContainsKey(panel)) return panel;
            if (sender is Control child && child.Parent is Panel parent && cardResults.ContainsKey(parent)) return parent;
            return null;
        }
    }
}
