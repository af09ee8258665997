/*
 * Two custom-painted containers, a plain panel and a flow-layout panel, keep their corner radius
 * and colours in a private GeometryStyle. Their properties read and write that style, and each
 * setter calls Invalidate so the change is repainted. On every paint the control copies its
 * current BackColor into the style as the card fill and passes Graphics, size and style to
 * RoundedDrawingHelper.PaintRoundedRect. That helper clears to the corner colour, fills the
 * rounded path, draws any accent strip and then the outline. Paint failures are caught inside
 * OnPaint instead of being propagated.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ExcelToTally.Styles;
using ExcelToTally.Rendering;

namespace ExcelToTally
{
    /// <summary>
    /// Panel with rounded corners, configurable border and an optional accent strip along the
    /// top edge. The canvas is cleared with the corner colour first, then the rounded card is
    /// filled with the panel's own BackColor, so the corners show around the card edges.
    /// </summary>
    public class RoundedPanel : Panel
    {
        /// <summary>
        /// Written by the property setters and completed by OnPaint with the fill colour before it
        /// goes to the drawing helper.
        /// </summary>
        private readonly GeometryStyle _style;

        public RoundedPanel()
        {
            // Radius 8 must match the DefaultValue(8) on CornerRadius, or designer serialisation
            // and Reset disagree with the real default; an empty accent colour and zero height
            // both make PaintAccentStrip skip the strip.
            _style = new GeometryStyle();
            _style.SetRadius(8);
            _style.SetBorderColor(Color.FromArgb(0xE9, 0xE9, 0xE9));
            _style.SetBackgroundColor(Color.FromArgb(0xF3, 0xF3, 0xF3));
            _style.SetAccentColor(Color.Empty);
            _style.SetAccentHeight(0);

            // UserPaint and AllPaintingInWmPaint send all drawing through OnPaint, and
            // OptimizedDoubleBuffer hides the clear-then-fill sequence from view. ResizeRedraw is
            // needed because the corner arcs depend on the full size, so a partial repaint after a
            // resize would leave stale corners.
            SetStyle(ControlStyles.UserPaint
                   | ControlStyles.ResizeRedraw
                   | ControlStyles.AllPaintingInWmPaint
                   | ControlStyles.OptimizedDoubleBuffer,
                   true);
        }

        [Category("Appearance"), DefaultValue(8)]
        public int CornerRadius
        {
            get { return _style.GetRadius(); }
            set
            {
                // Negative values become 0, which is drawn as a square rectangle. Large radii are
                // capped at paint time: radius 30 on a 100x40 panel gives an arc diameter of
                // min(60, 39) = 39, so the short ends turn fully round.
                _style.SetRadius(Math.Max(0, value));
                Invalidate();
            }
        }

        [Category("Appearance")]
        public Color BorderColor
        {
            get { return _style.GetBorderColor(); }
            set
            {
                _style.SetBorderColor(value);
                Invalidate();
            }
        }

        [Category("Appearance")]
        public Color CornerBackColor
        {
            // This is the colour the whole canvas is cleared to, seen only outside the rounded
            // corners; the card interior uses BackColor instead.
            get { return _style.GetBackgroundColor(); }
            set
            {
                _style.SetBackgroundColor(value);
                Invalidate();
            }
        }

        [Category("Appearance")]
        public Color AccentColor
        {
            get { return _style.GetAccentColor(); }
            set
            {
                _style.SetAccentColor(value);
                Invalidate();
            }
        }

        [Category("Appearance"), DefaultValue(0)]
        public int AccentHeight
        {
            get { return _style.GetAccentHeight(); }
            set
            {
                // The strip is drawn only when this is positive and AccentColor is not
                // Color.Empty, and it is clipped to the rounded path so its top corners follow the
                // card's curve.
                _style.SetAccentHeight(Math.Max(0, value));
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The interior of the rounded card is filled with the panel's own BackColor.
            _style.SetOutsideColor(BackColor);
            try
            {
                // The helper draws nothing when either dimension is 1 pixel or less, because it
                // shrinks the rectangle by one pixel on the right and bottom to fit the outline.
                RoundedDrawingHelper.PaintRoundedRect(e.Graphics, Size, _style);
            }
            catch (Exception ex)
            {
                // Painting errors are ignored at design time and logged otherwise.
                if (DesignMode) return;
                // The exception is not rethrown, so a failing paint leaves the control partly
                // drawn instead of escaping OnPaint; Name identifies which panel failed.
                Logger.LogException(ex, "Error painting RoundedPanel " + Name, LogLevel.Warning);
            }
        }
    }

    /// <summary>
    /// FlowLayoutPanel variant with identical rounded paint logic.
    /// </summary>
    public class RoundedFlowPanel : FlowLayoutPanel
    {
        /// <summary>
        /// Same paint path as RoundedPanel but with radius 6; no accent properties are exposed, so
        /// the strip stays disabled as set in the constructor.
        /// </summary>
        private readonly GeometryStyle _style;

        public RoundedFlowPanel()
        {
            _style = new GeometryStyle();
            _style.SetRadius(6);
            _style.SetBorderColor(Color.FromArgb(0xE9, 0xE9, 0xE9));
            _style.SetBackgroundColor(Color.FromArgb(0xF3, 0xF3, 0xF3));
            _style.SetAccentColor(Color.Empty);
            _style.SetAccentHeight(0);

            SetStyle(ControlStyles.UserPaint
                   | ControlStyles.ResizeRedraw
                   | ControlStyles.AllPaintingInWmPaint
                   | ControlStyles.OptimizedDoubleBuffer,
                   true);
        }

        /// <summary>
        /// Keep in step with the radius set in the constructor.
        /// </summary>
        [Category("Appearance"), DefaultValue(6)]
        public int CornerRadius
        {
            get { return _style.GetRadius(); }
            set
            {
                _style.SetRadius(Math.Max(0, value));
                Invalidate();
            }
        }

        [Category("Appearance")]
        public Color BorderColor
        {
            get { return _style.GetBorderColor(); }
            set
            {
                _style.SetBorderColor(value);
                Invalidate();
            }
        }

        [Category("Appearance")]
        public Color CornerBackColor
        {
            get { return _style.GetBackgroundColor(); }
            set
            {
                _style.SetBackgroundColor(value);
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // As in RoundedPanel, the current BackColor becomes the card fill just before
            // painting.
            _style.SetOutsideColor(BackColor);
            try
            {
                RoundedDrawingHelper.PaintRoundedRect(e.Graphics, Size, _style);
            }
            catch (Exception ex)
            {
                if (DesignMode) return;
                Logger.LogException(ex, "Error painting RoundedFlowPanel " + Name, LogLevel.Warning);
            }
        }
    }
}
