/*
 * Shows a fixed-size dialog listing the search tips from a SearchHelpContent. The constructor only
 * stores the content, and the Load handler reads it to set the subtitle and build the list.
 * PopulateTips measures every token first, so all description and example text starts at one
 * shared x offset. It then adds one white panel per tip, plus a closing footer label, to a
 * top-down scrolling FlowLayoutPanel. Labels are sized from word-wrapped TextRenderer measurements
 * instead of AutoSize.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ExcelToTally.Properties;

namespace ExcelToTally
{
    /// <summary>
    /// Plain listing of the search-and-filter tips for the suspense grid, as rows with the
    /// token shown as code text, a description and an example.
    /// </summary>
    public class frmSearchHelp : BaseForm
    {
        /// <summary>
        /// Gives 16 px of horizontal padding (8+8) and 10 px of vertical padding (5+5) around token
        /// text, for each pill and for the shared token column.
        /// </summary>
        private static readonly Padding CardMargin = new Padding(8, 5, 8, 5);
        private static readonly Color TokenPillBackground = Color.FromArgb(233, 236, 239);
        private static readonly Color TokenText = Color.FromArgb(33, 37, 41);
        private static readonly Color DescriptionText = Color.FromArgb(52, 58, 64);
        private static readonly Color HintText = Color.FromArgb(108, 117, 125);
        private static readonly Font TokenFont = new Font("Consolas", 11F, FontStyle.Bold);
        private static readonly Font DescriptionFont = new Font("Segoe UI", 11F, FontStyle.Regular);
        private static readonly Font HintFont = new Font("Segoe UI", 9F, FontStyle.Italic);
        private static readonly Font FooterFont = new Font("Segoe UI", 9.5F, FontStyle.Italic);
        private readonly SearchHelpContent content;
        private System.ComponentModel.IContainer components;
        private Panel pnlHeader;
        private Label lblTitle;
        private Label lblSubtitle;
        private FlowLayoutPanel flpTips;
        private PrimaryButton btnClose;

        public frmSearchHelp(SearchHelpContent content)
        {
            InitializeComponent();
            this.content = content;
        }

        private void frmSearchHelp_Load(object sender, EventArgs e)
        {
            Icon = Resources.icon;
            lblSubtitle.Text = content.Subtitle;
            PopulateTips();
        }

        private void PopulateTips()
        {
            flpTips.SuspendLayout();
            flpTips.Controls.Clear();
            IReadOnlyList<SearchTip> tips = content.Tips;
            int contentWidth = ContentWidth();
            // The extra 16 px leaves a gap after the widest pill. For example, a widest token of
            // 80 px gives a column of 80+16+16 = 112.
            int pillWidth = TokenColumnWidth(tips) + 16;

            foreach (SearchTip tip in tips)
                flpTips.Controls.Add(BuildTipRow(tip, contentWidth, pillWidth));
            flpTips.Controls.Add(CreateFooter(content.FooterNote, contentWidth));

            flpTips.ResumeLayout();
        }

        /// <summary>
        /// Leaves room for the vertical scrollbar plus 10 px so rows fit without horizontal
        /// scrolling. With a 572 px client width and a 17 px scrollbar, this gives 545.
        /// </summary>
        private int ContentWidth() =>
            flpTips.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 10;

        /// <summary>
        /// Needs at least one tip, because Max throws InvalidOperationException on an empty list.
        /// </summary>
        private static int TokenColumnWidth(IEnumerable<SearchTip> tips) =>
            tips.Max(tip => TextRenderer.MeasureText(tip.Token, TokenFont).Width) + CardMargin.Horizontal;

        /// <summary>
        /// Text starts at pillWidth, the shared column width, while each pill keeps its own size.
        /// For example, 545 − 112 − 10 leaves 423 px for text. The example sits 4 px below the
        /// description, and the row ends 10 px below whichever of the pill or the example reaches
        /// lower.
        /// </summary>
        private static Panel BuildTipRow(SearchTip tip, int contentWidth, int pillWidth)
        {
            int textWidth = contentWidth - pillWidth - 10;

            var pill = BuildTokenPill(tip.Token);

            var description = BuildText(
                tip.Description,
                new Point(pillWidth, 10),
                textWidth
            );

            var example = BuildExample(
                tip.Example,
                new Point(pillWidth, description.Bottom + 4),
                textWidth
            );

            return new Panel
            {
                BackColor = Color.White, Margin = new Padding(0, 0, 0, 8), Size = new Size(contentWidth, Math.Max(pill.Bottom, example.Bottom) + 10),
                Controls = { pill, description, example }
            };
        }

        /// <summary>
        /// Wraps at the given width with unbounded height and adds 2 px to the measured height. The
        /// returned width is always the requested width.
        /// </summary>
        private static Size MeasureTextRegion(string text, Font font, int width)
        {
            Size size = TextRenderer.MeasureText(text, font, new Size(width, int.MaxValue), TextFormatFlags.WordBreak);
            return new Size(width, size.Height + 2);
        }

        /// <summary>
        /// Sized to its own token plus CardMargin, so a pill stays narrower than the shared column
        /// that PopulateTips computes.
        /// </summary>
        private static Label BuildTokenPill(string text)
        {
            Size textSize = TextRenderer.MeasureText(text, TokenFont);
            return new Label
            {
                AutoSize = false,
                BackColor = TokenPillBackground,
                Font = TokenFont,
                ForeColor = TokenText,
                Location = new Point(0, 10),
                Size = new Size(textSize.Width + CardMargin.Horizontal, textSize.Height + CardMargin.Vertical),
                Text = text,
                TextAlign = ContentAlignment.MiddleCenter
            };
        }

        private static Label BuildText(string text, Point location, int width) =>
            new Label
            {
                AutoSize = false,
                Font = DescriptionFont,
                ForeColor = DescriptionText,
                Location = location,
                Size = MeasureTextRegion(text, DescriptionFont, width),
                Text = text
            };

        private static Label BuildExample(string text, Point location, int width) =>
            new Label
            {
                AutoSize = false,
                Font = HintFont,
                ForeColor = HintText,
                Location = location,
                Size = MeasureTextRegion(text, HintFont, width),
                Text = text
            };

        /// <summary>
        /// Spans the full content width, with a 6 px top margin below the last tip row.
        /// </summary>
        private static Label CreateFooter(string text, int contentWidth) =>
            new Label
            {
                AutoSize = false,
                Font = FooterFont,
                ForeColor = HintText,
                Margin = new Padding(0, 6, 0, 0),
                Size = MeasureTextRegion(text, FooterFont, contentWidth),
                Text = text
            };

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnClose is both AcceptButton and CancelButton and returns OK, so Enter, Esc and a click
        /// all close the dialog the same way.
        /// </summary>
        private void InitializeComponent()
        {
            pnlHeader = new Panel();
            lblSubtitle = new Label();
            lblTitle = new Label();
            flpTips = new FlowLayoutPanel();
            btnClose = new PrimaryButton();
            pnlHeader.SuspendLayout();
            SuspendLayout();

            pnlHeader.BackColor = Color.FromArgb(33, 150, 243);
            pnlHeader.Controls.Add(lblSubtitle);
            pnlHeader.Controls.Add(lblTitle);
            pnlHeader.Dock = DockStyle.Top;
            pnlHeader.Location = new Point(0, 0);
            pnlHeader.Name = "pnlHeader";
            pnlHeader.Size = new Size(604, 80);
            pnlHeader.TabIndex = 0;

            lblSubtitle.AutoSize = true;
            lblSubtitle.Font = new Font("Segoe UI", 10.2F);
            lblSubtitle.ForeColor = Color.FromArgb(227, 242, 253);
            lblSubtitle.Location = new Point(22, 48);
            lblSubtitle.Name = "lblSubtitle";
            lblSubtitle.Size = new Size(271, 19);
            lblSubtitle.TabIndex = 1;
            lblSubtitle.Text = "Ways to search and filter the suspense grid";

            lblTitle.AutoSize = true;
            lblTitle.Font = new Font("Segoe UI", 16.2F, FontStyle.Bold);
            lblTitle.ForeColor = Color.White;
            lblTitle.Location = new Point(20, 14);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new Size(131, 30);
            lblTitle.TabIndex = 0;
            lblTitle.Text = "Search Tips";

            flpTips.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            flpTips.AutoScroll = true;
            flpTips.BackColor = Color.White;
            flpTips.FlowDirection = FlowDirection.TopDown;
            flpTips.Location = new Point(16, 96);
            flpTips.Name = "flpTips";
            flpTips.Size = new Size(572, 328);
            flpTips.TabIndex = 1;
            flpTips.WrapContents = false;

            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            btnClose.DialogResult = DialogResult.OK;
            btnClose.Location = new Point(16, 441);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(572, 36);
            btnClose.TabIndex = 2;
            btnClose.Text = "Got it";

            AcceptButton = btnClose;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            CancelButton = btnClose;
            ClientSize = new Size(604, 498);
            Controls.Add(btnClose);
            Controls.Add(flpTips);
            Controls.Add(pnlHeader);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmSearchHelp";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Search Tips";
            Load += frmSearchHelp_Load;
            pnlHeader.ResumeLayout(false);
            pnlHeader.PerformLayout();
            ResumeLayout(false);
        }
    }
}
