using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// About-style view of a release note. Opened automatically once after an update has been
    /// installed (per version), and on demand from the overflow menu where it also shows the
    /// update offer with the primary "Update Now" action.
    /// </summary>
    public partial class frmWhatsNew : BaseForm
    {
        private const int HighlightLineHeight = 21;
        private const int HighlightGap = 13;
        private const int BulletGap = 12;
        private const int FallbackBulletSize = 14;
        private const int MinimumMarkerWidth = 58;
        private const int CategoryMarkerPadding = 8;
        private const int TextRightAllowance = 32;
        private const int WindowGrowthCap = 200;

        private readonly ReleaseNote note;
        private readonly bool isUpdateOffer;

        private static readonly Color titleColor = Color.FromArgb(33, 37, 41);
        private static readonly Color bulletColor = Color.FromArgb(134, 142, 150);

        private static readonly Dictionary<string, Color> categoryColors =
            new Dictionary<string, Color>(StringComparer.OrdinalIgnoreCase)
            {
                { "New", Color.FromArgb(30, 126, 52) },
                { "Improved", Color.FromArgb(21, 101, 192) },
                { "Fixed", Color.FromArgb(178, 106, 0) },
                { "Changed", Color.FromArgb(108, 117, 125) }
            };

        /// <summary>
        /// The public constructor always builds the plain What's New view; the update-offer variant
        /// is only reachable through ConfirmUpdate.
        /// </summary>
        public frmWhatsNew(ReleaseNote releaseNote) : this(releaseNote, isUpdateOffer: false)
        {
        }

        private frmWhatsNew(ReleaseNote releaseNote, bool isUpdateOffer)
        {
            InitializeComponent();
            note = releaseNote;
            this.isUpdateOffer = isUpdateOffer;
        }

        /// <summary>
        /// The update confirmation; true when the user chose "Update Now".
        /// </summary>
        public static bool ConfirmUpdate(Form owner, ReleaseNote availableRelease)
        {
            using (var dialog = new frmWhatsNew(availableRelease, isUpdateOffer: true))
            {
                // OK is returned only when btnViewFullNotes sets DialogResult in offer mode;
                // Close, Later, Escape and the title-bar close all give Cancel.
                return dialog.ShowDialog(owner) == DialogResult.OK;
            }
        }

        /// <summary>
        /// Opens the release history in the default browser. Reached both from the form's own
        /// link and from the overflow menu when no release note can be loaded at all.
        /// </summary>
        public static void OpenReleaseHistory()
        {
            ProcessManager.StartProcess("https://vendor.example/release-notes/");
        }

        /// <summary>
        /// Auto-shows the note once for a freshly installed version. Runs the lookup off the UI
        /// thread; nothing is shown when there is nothing new to show.
        /// </summary>
        public static void ShowIfDue(Form owner)
        {
            // The lookup runs on a pool thread, so the form must be reached through SafeInvoke;
            // any failure is only logged and the note stays unshown.
            Task.Run(() =>
            {
                try
                {
                    var pendingNote = ReleaseNotesManager.GetPendingReleaseNote();
                    if (pendingNote == null) { return; }

                    owner.SafeInvoke(() => ShowAndAcknowledge(owner, pendingNote));
                }
                catch (Exception exception)
                {
                    Logger.LogException(exception, "Failed to show the What's New notification", LogLevel.Warning);
                }
            });
        }

        /// <summary>
        /// Shows the installed version's note on demand. The user asked to see it, so it is never
        /// marked as shown and no update is promoted from here.
        /// </summary>
        public static void ShowOnDemand(Form owner)
        {
            // The wait cursor is reset in ShowReleaseNote, which is reached whether or not the
            // lookup throws, so the cursor is not left busy.
            owner.Cursor = Cursors.WaitCursor;

            Task.Run(() =>
            {
                ReleaseNote installedNote = null;
                try
                {
                    installedNote = ReleaseNotesManager.GetInstalledReleaseNote();
                }
                catch (Exception exception)
                {
                    Logger.LogException(exception, "Failed to open What's New on demand", LogLevel.Warning);
                }

                // A null note here, whether from a failed lookup or none installed, makes
                // ShowReleaseNote open the release history instead of the dialog.
                owner.SafeInvoke(() => ShowReleaseNote(owner, installedNote));
            });
        }

        private static void ShowReleaseNote(Form owner, ReleaseNote releaseNote)
        {
            owner.Cursor = Cursors.Default;

            if (releaseNote == null)
            {
                OpenReleaseHistory();

                return;
            }

            using (var dialog = new frmWhatsNew(releaseNote))
            {
                dialog.ShowDialog(owner);
            }
        }

        private static void ShowAndAcknowledge(Form owner, ReleaseNote releaseNote)
        {
            using (var dialog = new frmWhatsNew(releaseNote))
            {
                dialog.ShowDialog(owner);
            }

            // Acknowledge once shown even without pressing a button, so the user is not nagged
            // again at the next launch.
            ReleaseNotesManager.RecordInstalledVersionAsShown();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // This is set after base.OnLoad, which raises Load, so the window caption is applied
            // after frmWhatsNew_Load has run.
            Text = isUpdateOffer ? "Update Available" : "What's New";
        }

        private void frmWhatsNew_Load(object sender, EventArgs e)
        {
            lblTitle.Text = "What's New in " + note.Version;
            lblReleaseDate.Text = "Released " + note.ReleaseDate.ToString("dd MMMM yyyy");

            // This runs after the default texts are set, so the offer wording overrides them and
            // the release date line gains the installed version.
            if (isUpdateOffer) { ConfigureAsUpdateOffer(); }

            RenderHighlights();
        }

        private void ConfigureAsUpdateOffer()
        {
            lblTitle.Text = "Version " + note.Version + " is available";
            lblReleaseDate.Text += "  ·  You have " + Application.ProductVersion;
            btnViewFullNotes.Text = "Update Now";
            btnClose.Text = "Later";
            lnkAllReleases.Text = "Full release notes";
        }

        private void RenderHighlights()
        {
            int markerWidth = CategoryMarkerWidth();
            // The text column takes what is left after the marker column, the gap and a right
            // allowance. For example, 492 - 32 - 58 - 12 = 390 pixels.
            int textWidth = flpHighlights.ClientSize.Width - TextRightAllowance - markerWidth - BulletGap;

            flpHighlights.Controls.Clear();

            foreach (var highlight in note.Highlights)
            {
                flpHighlights.Controls.Add(NewHighlightRow(highlight, markerWidth, textWidth));
            }

            // Settle the layout so the wrapped text can be measured before sizing the rows.
            flpHighlights.PerformLayout();

            foreach (Control row in flpHighlights.Controls)
            {
                UpdateRowHeight(row);
            }

            GrowWindowToFitContent();
        }

        private static void UpdateRowHeight(Control row)
        {
            Control text = row.Controls["highlightText"];
            if (text == null) { return; }

            // A row is at least one line high, so a short text still fits the fixed-height marker
            // beside it.
            row.Height = Math.Max(HighlightLineHeight, text.Height);
        }

        private int CategoryMarkerWidth()
        {
            // Size the marker column for whichever category label measures widest at its font, so
            // longer names scale up rather than being cut off.
            var categories = note.Highlights.Where(highlight => highlight.HasCategory)
                                            .Select(highlight => highlight.Category).ToList();

            // With no categorised highlights, only bullets are drawn, so the marker column shrinks
            // to bullet width.
            if (categories.Count == 0) { return FallbackBulletSize; }

            using (var markerFont = NewCategoryFont())
            {
                int widestCategory = categories.Max(category => TextRenderer.MeasureText(category.ToUpperInvariant(), markerFont).Width);

                // Padding is added to the widest label and the result is kept to at least 58. For
                // example, a label 42 wide gives 58, and one 70 wide gives 78.
                return Math.Max(MinimumMarkerWidth, widestCategory + CategoryMarkerPadding);
            }
        }

        private static Panel NewHighlightRow(ReleaseHighlight highlight, int markerWidth, int textWidth)
        {
            int textLeft = markerWidth + BulletGap;

            var bodyText = new Label
            {
                AutoSize = true,
                Font = new Font("Segoe UI", 10.2F),
                ForeColor = titleColor,
                Location = new Point(textLeft, 0),
                MaximumSize = new Size(textWidth, 0),
                Name = "highlightText",
                Text = highlight.Text
            };

            var row = new Panel
            {
                Height = Math.Max(HighlightLineHeight, bodyText.Height),
                Margin = new Padding(4, 0, 4, HighlightGap),
                Width = textLeft + textWidth
            };

            row.Controls.Add(NewCategoryMarker(highlight, markerWidth));
            row.Controls.Add(bodyText);

            return row;
        }

        private static Label NewCategoryMarker(ReleaseHighlight highlight, int markerWidth)
        {
            bool isCategorised = highlight.HasCategory;

            return new Label
            {
                AutoSize = false,
                Font = isCategorised ? NewCategoryFont() : new Font("Segoe UI", 10.2F),
                ForeColor = isCategorised ? CategoryColor(highlight.Category) : bulletColor,
                Location = new Point(0, isCategorised ? 3 : 0),
                Size = new Size(markerWidth, HighlightLineHeight),
                Text = isCategorised ? highlight.Category.ToUpperInvariant() : "•",
                TextAlign = ContentAlignment.MiddleLeft
            };
        }

        /// <summary>
        /// The category label's font, built where it is used: Font owns GDI objects that its
        /// owner is responsible for disposing.
        /// </summary>
        private static Font NewCategoryFont()
        {
            return new Font("Segoe UI Semibold", 8F, FontStyle.Bold);
        }

        private static Color CategoryColor(string category)
        {
            // Category lookup ignores case; an unknown category is drawn in the "Changed" grey.
            return categoryColors.TryGetValue(category, out Color color) ? color
                                                                         : categoryColors["Changed"];
        }

        /// <summary>Grows the window toward its content, by at most WindowGrowthCap pixels.</summary>
        private void GrowWindowToFitContent()
        {
            int highlightsHeight = flpHighlights.Padding.Vertical;
            foreach (Control row in flpHighlights.Controls)
            {
                highlightsHeight += row.Height + row.Margin.Vertical;
            }

            // Example: three one-line rows give 8 + 3 × (21 + 13) = 110, so the panel goes from
            // 196 to 110 and the window shrinks by 86. Content of 500 is capped at 196 + 200 =
            // 396, and the rest scrolls.
            int grownHighlightsHeight = Math.Min(highlightsHeight,
                                                 flpHighlights.Height + WindowGrowthCap);
            int grownWindowHeight = grownHighlightsHeight - flpHighlights.Height;
            if (grownWindowHeight == 0) { return; }

            // The window grows or shrinks by the same delta as the panel, so the bottom-anchored
            // buttons keep their gap below the panel.
            Height += grownWindowHeight;
            flpHighlights.Height = grownHighlightsHeight;
        }

        private void btnViewFullNotes_Click(object sender, EventArgs e)
        {
            if (isUpdateOffer)
            {
                // Setting DialogResult on a modal dialog closes it; this is the "Update Now" path.
                DialogResult = DialogResult.OK;

                return;
            }

            ProcessManager.StartProcess(note.Url);
            Close();
        }

        private void lnkAllReleases_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (isUpdateOffer)
            {
                // In offer mode the dialog stays open so the user can still answer the update
                // prompt after reading the notes.
                ProcessManager.StartProcess(note.Url);

                return;
            }

            OpenReleaseHistory();
            Close();
        }
    }
}
