using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ExcelToTally.Styles
{
    /// <summary>
    /// Style bag for the rounded panels.
    /// </summary>
    internal class GeometryStyle
    {
        /// <summary>
        /// The setters store values as given. Range checks such as clamping to zero are done only
        /// by the panel properties.
        /// </summary>
        private int cornerRadius;       // Corner curvature in pixels (0 = square)
        /// <summary>
        /// The panel overwrites this on every paint, so any value set elsewhere is lost at the next
        /// repaint.
        /// </summary>
        private Color outsideColor;     // Interior fill (the panel's BackColor)
        private Color borderColor;      // Outline tint
        /// <summary>
        /// The whole canvas is cleared to this before the card is drawn.
        /// </summary>
        private Color backgroundColor;  // Canvas colour visible at the corners
        private Color accentColor;      // Top strip colour
        /// <summary>
        /// Values of 0 or less draw no strip.
        /// </summary>
        private int accentHeight;       // Top strip height (0 = none)

        public int GetRadius() { return cornerRadius; }
        public void SetRadius(int c) { cornerRadius = c; }

        public Color GetOutsideColor() { return outsideColor; }
        public void SetOutsideColor(Color c) { outsideColor = c; }

        public Color GetBorderColor() { return borderColor; }
        public void SetBorderColor(Color c) { borderColor = c; }

        public Color GetBackgroundColor() { return backgroundColor; }
        public void SetBackgroundColor(Color c) { backgroundColor = c; }

        public Color GetAccentColor() { return accentColor; }
        public void SetAccentColor(Color c) { accentColor = c; }

        public int GetAccentHeight() { return accentHeight; }
        public void SetAccentHeight(int c) { accentHeight = c; }
    }
}

namespace ExcelToTally.Rendering
{
    using ExcelToTally.Styles;

    /// <summary>
    /// Shared paint routines for rounded panels. Every corner is a 90&deg; arc of the given
    /// radius; the canvas is cleared with the corner colour before the rounded card is
    /// filled, so the rounding is actually visible.
    /// </summary>
    internal static class RoundedDrawingHelper
    {
        public static void PaintRoundedRect(Graphics g, Size size, GeometryStyle c)
        {
            // One pixel is taken off each dimension so the right and bottom border strokes fall
            // inside the control. For example, a 100x40 panel gives a 99x39 rectangle.
            Rectangle rc = new Rectangle(0, 0, size.Width - 1, size.Height - 1);
            // Controls 1 pixel wide or high, or smaller, are not painted at all, so the previous
            // contents stay.
            if (rc.Width <= 0 || rc.Height <= 0) return;

            // Clear the entire canvas to the corner colour first so the corners are visible.
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Clear fills the whole surface and ignores the path, so it must run before FillPath
            // or it would erase the card.
            g.Clear(c.GetBackgroundColor());

            using (GraphicsPath path = CreateRoundedPath(rc, c.GetRadius()))
            using (SolidBrush fill = new SolidBrush(c.GetOutsideColor()))
            {
                g.FillPath(fill, path);
                // The strip is drawn after the fill and before the border, so the outline stays on
                // top of the strip.
                PaintAccentStrip(g, path, size.Width, c);

                using (Pen border = new Pen(c.GetBorderColor()))
                {
                    g.DrawPath(border, path);
                }
            }
        }

        /// <summary>
        /// Optional coloured strip along the top edge (inside the rounded path so it inherits
        /// the card's curvature at the corners).
        /// </summary>
        private static void PaintAccentStrip(Graphics g, GraphicsPath path, int width, GeometryStyle styles)
        {
            if (styles.GetAccentHeight() <= 0 || styles.GetAccentColor().IsEmpty) return;

            // The clip is saved and restored so the border drawn afterwards is not confined to the
            // path.
            Region saved = g.Clip;
            g.SetClip(path);
            using (SolidBrush brush = new SolidBrush(styles.GetAccentColor()))
            {
                // The strip rectangle uses the full width, and clipping to the path rounds its top
                // corners.
                g.FillRectangle(brush, 0, 0, width, styles.GetAccentHeight());
            }
            g.Clip = saved;
        }

        /// <summary>
        /// Builds a rounded-rectangle path. A zero-or-negative radius collapses to a sharp
        /// rectangle; the arc diameter never exceeds the shorter side.
        /// </summary>
        public static GraphicsPath CreateRoundedPath(Rectangle p, int t)
        {
            GraphicsPath path = new GraphicsPath();
            // The diameter is capped at the shorter side. Radius 8 on a 99x39 rectangle gives d =
            // 16, and radius 30 on a 40x20 rectangle gives d = 20, so the ends become a full
            // semicircle.
            int d = Math.Min(t * 2, Math.Min(p.Width, p.Height));
            if (d <= 0)
            {
                path.AddRectangle(p);
                return path;
            }

            // The arcs run clockwise from the top-left corner, and each one starts where the
            // previous edge ends. Only X or Y changes between corners, so the order matters.
            Rectangle arc = new Rectangle(p.Location, new Size(d, d));
            path.AddArc(arc, 180, 90);

            arc.X = p.Right - d;
            path.AddArc(arc, 270, 90);

            arc.Y = p.Bottom - d;
            path.AddArc(arc, 0, 90);

            arc.X = p.Left;
            path.AddArc(arc, 90, 90);

            path.CloseFigure();
            return path;
        }
    }
}
