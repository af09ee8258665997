/*
 * Runs the main dashboard window. It loads the statement list and work counts, takes a bank
 * statement from a browse dialog, a drag-and-drop or a list of files already open, and reports
 * import progress and errors in a status panel that takes the drop zone's place. Load sets up the
 * view and starts background checks for updates and open files, and only then sets
 * _hasRefreshedDashboard, which each later Activated event needs before it re-reads the counts and
 * refreshes the preview. The PDF/Excel radio buttons decide the browse dialog's default filter and
 * which open files are offered as links. An Excel copy held for an import is kept in
 * _excelImportSource and deleted when it is replaced or the window closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ExcelToTally
{
    public partial class frmSXDashboardv2 : BaseForm
    {
        /// <summary>
        /// Returns false so that, where BaseForm reads CloseOnEscape, pressing Escape does not
        /// close this window.
        /// </summary>
        protected override bool CloseOnEscape => false;

        /// <summary>
        /// Fixed RGB palette for the dashboard. Some entries share a value: ColourBrand matches
        /// ColourLink, ColourBgHover matches ColourRowHover, and ColourTextDisabled matches
        /// ColourBorderDropzone.
        /// </summary>
        private static readonly Color ColourBrand = Color.FromArgb(37, 99, 235);
        private static readonly Color ColourBrandHover = Color.FromArgb(29, 78, 216);
        private static readonly Color ColourTextPrimary = Color.FromArgb(33, 37, 41);
        private static readonly Color ColourTextSecondary = Color.FromArgb(108, 117, 125);
        private static readonly Color ColourError = Color.FromArgb(220, 53, 69);
        private static readonly Color ColourSuccess = Color.FromArgb(40, 167, 69);
        private static readonly Color ColourTextMuted = Color.FromArgb(134, 142, 150);
        private static readonly Color ColourAccent = Color.FromArgb(13, 110, 253);
        private static readonly Color ColourBgDropzoneIdle = Color.FromArgb(248, 250, 252);
        private static readonly Color ColourBgDropzoneHover = Color.FromArgb(232, 240, 254);
        private static readonly Color ColourBorderDropzone = Color.FromArgb(173, 181, 189);
        private static readonly Color ColourBgPage = Color.FromArgb(243, 244, 246);
        private static readonly Color ColourBgCard = Color.FromArgb(255, 255, 255);
        private static readonly Color ColourBgSidebar = Color.FromArgb(248, 249, 250);
        private static readonly Color ColourBgHover = Color.FromArgb(241, 245, 249);
        private static readonly Color ColourBgActive = Color.FromArgb(226, 232, 240);
        private static readonly Color ColourBorder = Color.FromArgb(222, 226, 230);
        private static readonly Color ColourTextDisabled = Color.FromArgb(173, 181, 189);
        private static readonly Color ColourWarning = Color.FromArgb(217, 119, 6);
        private static readonly Color ColourRowHover = Color.FromArgb(241, 245, 249);
        private static readonly Color ColourRowSelected = Color.FromArgb(219, 234, 254);
        private static readonly Color ColourHeaderBg = Color.FromArgb(248, 249, 250);
        private static readonly Color ColourHeaderText = Color.FromArgb(73, 80, 87);
        private static readonly Color ColourLink = Color.FromArgb(37, 99, 235);

        /// <summary>
        /// Lowercase, with the leading dot, as GetDraggedSupportedFilePath compares them; the same
        /// types the browse dialog offers.
        /// </summary>
        private static readonly string[] SupportedBrowseExtensions = { ".pdf", ".xlsx", ".xls", ".xlsm" };

        /// <summary>
        /// Stays false until Load has run its setup steps. If Load throws before then, the flag
        /// stays false and Activated never refreshes anything.
        /// </summary>
        private bool _hasRefreshedDashboard;
        private bool _pdfSessionAvailable;
        private bool _excelSessionAvailable;
        private List<DraviViaDocument> _documents;
        private string _selectedDocumentId;
        private bool _showingRecentImports;
        /// <summary>
        /// Starts at 1 along with _totalPages, set in the constructor before any list has loaded.
        /// </summary>
        private int _currentPage;
        private int _totalPages;
        private bool _isImporting;
        private bool _lastExportWasExcelSource;
        /// <summary>
        /// The Excel copy used for the current import. It is owned here: ReplaceExcelCopy and
        /// DeleteExcelCopy call DeleteCopy on it before letting it go.
        /// </summary>
        private ExcelSource _excelImportSource;
        /// <summary>
        /// Stays null until the background look-up finishes, and is set back to null if the look-up
        /// fails. While it is null, no open-file links are added.
        /// </summary>
        private OpenStatementFiles _openStatementFiles;

        private IContainer components;
        private Panel pnlRoot;
        private TableLayoutPanel tlpRoot;
        private FlowLayoutPanel flpHeader;
        private PictureBox picLogo;
        private FlowLayoutPanel flpHeaderDetails;
        private Label lblCompanyCaption;
        private LinkLabel lnkCompany;
        private Label lblBankCaption;
        private ComboBox cbeBank;
        private Button btnChangeBank;
        private Label lblAccountCaption;
        private Label lblAccount;
        private Label lblPlanCaption;
        private Label lblPlan;
        private Button btnAccount;
        private Panel pnlSummary;
        private TableLayoutPanel tlpSummary;
        private FlowLayoutPanel flpSummaryStatements;
        private Label lblSummaryStatementsValue;
        private Label lblSummaryStatementsCaption;
        private Label lblSummaryStatementsNote;
        private FlowLayoutPanel flpSummaryPages;
        private Label lblSummaryPagesValue;
        private Label lblSummaryPagesCaption;
        private Label lblSummaryPagesNote;
        private FlowLayoutPanel flpSummaryImports;
        private Label lblSummaryImportsValue;
        private Label lblSummaryImportsCaption;
        private Label lblSummaryImportsNote;
        private FlowLayoutPanel flpSummaryPlan;
        private Label lblSummaryPlanValue;
        private Label lblSummaryPlanCaption;
        private Panel pnlBody;
        private TableLayoutPanel tlpBody;
        private TableLayoutPanel tlpLeft;
        private TableLayoutPanel tlpUpload;
        private RoundedPanel cardUpload;
        private Label lblUploadTitle;
        private Label lblUploadSubtitle;
        private Label lblSourceCaption;
        private RadioButton rbPdfSource;
        private RadioButton rbExcelSource;
        private Panel cardDropZone;
        private TableLayoutPanel tlpDropZoneContent;
        private Label lblLeftTitle;
        private Button btnBrowse;
        private Label lblPickOrDrop;
        private Label lblPickOpenFile;
        private FlowLayoutPanel flpOpenFiles;
        private Panel pnlStatus;
        private TableLayoutPanel tlpStatus;
        private Label lblStatusMessage;
        private ProgressBar progressBarImport;
        private Label lblDetail;
        private Button btnCanRetry;
        private LinkLabel lnkStatusHelp;
        private FlowLayoutPanel flpWorkButtons;
        private Button btnPending;
        private Button btnRecent;
        private RoundedPanel cardStatements;
        private Label lblStatementsTitle;
        private Label lblStatementsSubtitle;
        private Label lblStatementsCount;
        private Button btnRefreshStatements;
        private Button btnStatementsFilter;
        private DataGridView dgvStatements;
        private DataGridViewTextBoxColumn colDate;
        private DataGridViewTextBoxColumn colFileName;
        private DataGridViewTextBoxColumn colBank;
        private DataGridViewTextBoxColumn colPages;
        private DataGridViewTextBoxColumn colStatus;
        private DataGridViewTextBoxColumn colMessage;
        private DataGridViewTextBoxColumn colAction;
        private Label lblNoStatements;
        private Button btnFirstPage;
        private Button btnPrevPage;
        private Label lblPageInfo;
        private Button btnNextPage;
        private Button btnLastPage;
        private Panel pnlFooter;
        private Label lblVersion;
        private FlowLayoutPanel flpFooterLinks;
        private Button btnHelp;
        private Button btnSupport;
        private Button btnSettings;
        private Button btnCompany;
        private Button btnAbout;
        private Button btnUpdate;
        private Button btnSignOut;
        /// <summary>
        /// Its interval is set to 3000 ms in Load, and it is stopped in FormClosing.
        /// </summary>
        private Timer _updateStatusHideTimer;

        /// <summary>
        /// The document list and page counters are set before InitializeComponent, so they already
        /// have values when designer-wired handlers first run. Activated is hooked here in code.
        /// </summary>
        public frmSXDashboardv2()
        {
            _documents = new List<DraviViaDocument>();
            _currentPage = 1;
            _totalPages = 1;
            InitializeComponent();
            DoubleBuffered = true;
            Activated += frmSXDashboardv2_Activated;
        }

        /// <summary>
        /// The order matters. The open-file links are built once from an empty state, then the
        /// company and dashboard load. _hasRefreshedDashboard is set before LoadDashboard so that
        /// activations from then on refresh. The slower open-file look-up starts last and rebuilds
        /// the links when it finishes. The update check runs in a task whose outcome is not
        /// observed here.
        /// </summary>
        private void frmSXDashboardv2_Load(object sender, EventArgs e)
        {
            try
            {
                Text = "Dravivia";
                AppInfo.LocalApplicationVersion = Application.ProductVersion;
                lblVersion.Text = "v " + Application.ProductVersion;
                _updateStatusHideTimer.Interval = 3000;
                Task.Run(() => Dravivia_Match.CheckForUpdateAsync());
                RefreshViewState();
                ClearImportStatus();
                UpdateOpenStatementList();
                ShowSavedCompany();
                PopulateCompaniesAsync();
                _hasRefreshedDashboard = true;
                LoadDashboard();
                LoadOpenStatementFilesAsync();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// If no company has been saved, a modal company dialog opens first. The what's-new notice
        /// and the silent update check run after that dialog closes.
        /// </summary>
        private void frmSXDashboardv2_Shown(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(CompanyFileManager.Read()))
            {
                var frmComp = new frmCompanyInfo();
                frmComp.ShowDialog();
            }

            frmWhatsNew.ShowIfDue(this);
            CheckForUpdateSilentAsync();
        }

        private void CheckForUpdateSilentAsync()
        {
            // Runs the check on a thread-pool thread. The returned task is discarded, so neither
            // its result nor any exception is observed here.
            Task.Run(() => CheckForUpdatesFromDashboard());
        }

        private void ApplyUpdateNotice()
        {
            // AutoSize is turned on first so the button grows to fit the longer text.
            btnUpdate.AutoSize = true;
            btnUpdate.Text = "Update available";
            btnUpdate.ForeColor = ColourBrand;
        }

        private void frmSXDashboardv2_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The timer is stopped and the held Excel copy deleted before the window goes away.
            _updateStatusHideTimer.Stop();
            DeleteExcelCopy();
        }

        /// <summary>
        /// Each activation, for example on returning from a modal dialog, re-reads both counts and
        /// refreshes the preview. Activations that arrive before Load has finished are ignored.
        /// </summary>
        private void frmSXDashboardv2_Activated(object sender, EventArgs e)
        {
            if (!_hasRefreshedDashboard)
            {
                return;
            }

            UpdatePendingWorkCount();
            UpdateRecentImportCount();
            RefreshDashboardAsync();
        }

        /// <summary>
        /// Reloads the balances and the current page of statements. Signed out there is nothing to
        /// load, and a load would open the sign-in again each time the window is activated.
        /// </summary>
        private void RefreshDashboardAsync()
        {
            if (!DraviViaSession.Current.IsAuthenticated)
            {
                return;
            }

            RefreshPreview();
        }

        /// <summary>
        /// Runs the load inside a modal progress dialog. ShowDialog blocks until the work delegate
        /// returns, so data is set by then, or left null if the load never assigned it. Page
        /// progress is scaled into 0–95 and capped at 95, leaving 100 for the end. For example,
        /// page 2 of 8 gives 0.25 × 95 = 23.75, which rounds to 24. A total of 0 reports 0 instead
        /// of dividing by zero. Plain status messages are passed on with -1 in place of a percent.
        /// </summary>
        private SXDashboardData LoadSXDashboardData()
        {
            SXDashboardData data = null;
            using (var loader = new frmExportProgress(progress =>
            {
                progress(5, "Checking your session...");
                data = SXDashboardRepository.LoadDashboard(
                    status => progress(-1, status),
                    (page, total) => progress(total == 0 ? 0 : Math.Min(95, (int)Math.Round((double)page / total * 95)), "Downloading statement list..."));
                progress(100, "Dashboard ready.");
                return true;
            }, "Loading your Dravivia dashboard..."))
            {
                loader.Text = "Dravivia";
                loader.ShowElapsedTime = false;
                loader.ShowDialog(this);
            }

            return data;
        }

        /// <summary>
        /// A null result, such as from a failed load, leaves the buttons and list as they were.
        /// Otherwise the list is drawn from page 1.
        /// </summary>
        private void ApplyLoadedDashboard(SXDashboardData data)
        {
            if (data == null)
            {
                return;
            }

            btnPending.Text = CountLabel("Pending Work", data.PendingWorkCount);
            btnRecent.Text = CountLabel("Recent Imports", data.RecentImportCount);
            RenderDocumentList(data.Documents, 1);
        }

        private void UpdatePendingWorkCount()
        {
            // If LoadAll throws, the error is logged and the button keeps its previous text.
            var pendingCount = 0;
            try
            {
                pendingCount = PendingBankWorkManager.LoadAll().Count;
                this.SafeInvoke(() => { btnPending.Text = CountLabel("Pending Work", pendingCount); });
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error refreshing pending bank work (SX dashboard v2)", LogLevel.Error);
            }
        }

        private void UpdateRecentImportCount()
        {
            // CountUndoable gives the number shown on the Recent Imports button. On failure the
            // error is logged and the label is left unchanged.
            var recentImportCount = 0;
            try
            {
                recentImportCount = ImportHistory.CountUndoable();
                this.SafeInvoke(() => { btnRecent.Text = CountLabel("Recent Imports", recentImportCount); });
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error refreshing recent imports (SX dashboard v2)", LogLevel.Error);
            }
        }

        /// <summary>
        /// A zero count shows the bare label, so 0 gives "Pending Work" and 3 gives "Pending Work
        /// (3)".
        /// </summary>
        private string CountLabel(string label, int count)
        {
            return count == 0 ? label : label + " (" + count + ")";
        }

        private void btnPending_Click(object sender, EventArgs e)
        {
            try
            {
                using (var frmPending = new frmPendingBankWork())
                {
                    frmPending.ShowDialog(this);
                }
                // Both counts are read again once the pending-work dialog has closed.
                UpdatePendingWorkCount();
                UpdateRecentImportCount();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void btnRecent_Click(object sender, EventArgs e)
        {
            try
            {
                using (var frmHistory = new frmImportHistory())
                {
                    frmHistory.ShowDialog(this);
                }
                UpdateRecentImportCount();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Returns to the idle state: the drop zone shows in its idle colour, the status panel is
        /// hidden and its texts are emptied.
        /// </summary>
        private void ClearImportStatus()
        {
            pnlStatus.Visible = false;
            cardDropZone.Visible = true;
            cardDropZone.BackColor = ColourBgDropzoneIdle;
            lblStatusMessage.Text = string.Empty;
            lblDetail.Text = string.Empty;
            btnCanRetry.Visible = false;
        }

        /// <summary>
        /// The status panel replaces the drop zone. The code passed as errorCode is shown in the
        /// accent colour, under a marquee bar because the import has no measured progress yet.
        /// </summary>
        private void ShowImportStatus(string message, string errorCode)
        {
            cardDropZone.Visible = false;
            pnlStatus.Visible = true;
            lblStatusMessage.Text = message;
            lblDetail.ForeColor = ColourAccent;
            lblDetail.Text = errorCode;
            btnCanRetry.Visible = false;
            ShowProcessingProgress();
        }

        /// <summary>
        /// Hides the progress bar and shows the retry button. The message is shown in the error
        /// colour when isError is true, otherwise in the secondary text colour.
        /// </summary>
        private void ShowCanRetry(string message, bool isError)
        {
            cardDropZone.Visible = false;
            pnlStatus.Visible = true;
            progressBarImport.Visible = false;
            lblDetail.ForeColor = isError ? ColourError : ColourTextSecondary;
            lblDetail.Text = message;
            btnCanRetry.Visible = true;
        }

        private void ShowProcessingProgress()
        {
            progressBarImport.Style = ProgressBarStyle.Marquee;
            progressBarImport.Visible = true;
        }

        /// <summary>
        /// The value is clamped to the bar's range. With a Maximum of 100, -5 becomes 0 and 150
        /// becomes 100, so Value never throws for being out of range.
        /// </summary>
        private void ShowProcessingProgress(int percent)
        {
            progressBarImport.Style = ProgressBarStyle.Blocks;
            progressBarImport.Visible = true;
            progressBarImport.Value = Math.Min(Math.Max(percent, 0), progressBarImport.Maximum);
        }

        /// <summary>
        /// Returns to the idle drop zone and then reloads the preview. That reload does nothing
        /// while signed out.
        /// </summary>
        private void btnCanRetry_Click(object sender, EventArgs e)
        {
            ClearImportStatus();
            RefreshDashboardAsync();
        }

        /// <summary>
        /// The message is URL-escaped and placed in the text query parameter of a chat link.
        /// Process.Start then hands the link to the shell. Any failure goes to ErrorHandler.
        /// </summary>
        private void OpenSupportChat(DraviViaDuplicateUpload upload)
        {
            try
            {
                var text = Uri.EscapeDataString(BuildSupportMessage(upload));
                Process.Start(string.Format("https://wa.me/910000000000?text={0}", text));
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// One line each for file, status and reference. The user number is added only when a user
        /// is set and its number is positive.
        /// </summary>
        private string BuildSupportMessage(DraviViaDuplicateUpload upload)
        {
            var message = new StringBuilder();
            message.AppendLine("Hi, I need help with a bank statement on Dravivia.");
            message.AppendLine("File: " + upload.FileName);
            message.AppendLine("Status: " + upload.Status);
            message.AppendLine("Reference: " + upload.EarlierDocumentId);
            var user = DraviViaSession.Current.User;
            if (user != null && user.UserNumber > 0)
            {
                message.AppendLine("User ID: " + user.UserNumber);
            }

            return message.ToString();
        }

        /// <summary>
        /// FilterIndex is 1-based, so 2 pre-selects the PDF filter and 3 the Excel filter,
        /// following the radio buttons. The user can still pick another filter, so the returned
        /// path may have any extension. A cancelled dialog returns null.
        /// </summary>
        private string BrowseForStatementFile()
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "Bank Statements|*.pdf;*.xlsx;*.xls;*.xlsm|PDF Files|*.pdf|Excel Files|*.xlsx;*.xls;*.xlsm|All Files|*.*";
                openFileDialog.FilterIndex = rbPdfSource.Checked ? 2 : 3;
                openFileDialog.Title = "Select the bank statement to convert";
                return openFileDialog.ShowDialog() == DialogResult.OK ? openFileDialog.FileName : null;
            }
        }

        /// <summary>
        /// A drop is accepted as a copy only when CanAcceptDrop allows it, and only then does the
        /// zone take its hover colour. Link labels in the open-file list share this handler.
        /// </summary>
        private void cardDropZone_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = CanAcceptDrop(e) ? DragDropEffects.Copy : DragDropEffects.None;
            if (e.Effect == DragDropEffects.Copy)
            {
                cardDropZone.BackColor = ColourBgDropzoneHover;
            }
        }

        private void cardDropZone_DragLeave(object sender, EventArgs e)
        {
            cardDropZone.BackColor = ColourBgDropzoneIdle;
        }

        /// <summary>
        /// Every drop is refused while an upload or a document-list load is under way, so a second
        /// import cannot start over the first.
        /// </summary>
        private bool CanAcceptDrop(DragEventArgs e)
        {
            if (IsUploadInProgress() || IsDocumentListLoading())
            {
                return false;
            }

            return !string.IsNullOrEmpty(GetDraggedSupportedFilePath(e));
        }

        /// <summary>
        /// Only the first of several dropped files is checked. Its extension is lowercased before
        /// the comparison. For example, "Statement.PDF" gives ".pdf" and is accepted, while a name
        /// with no extension gives "" and is refused.
        /// </summary>
        private string GetDraggedSupportedFilePath(DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return null;
            }

            if (!(e.Data.GetData(DataFormats.FileDrop) is string[] filePaths) || filePaths.Length == 0)
            {
                return null;
            }

            var filePath = filePaths[0];
            var extension = Path.GetExtension(filePath).ToLowerInvariant();
            if (!SupportedBrowseExtensions.Contains(extension))
            {
                return null;
            }

            return filePath;
        }

        private void rbSource_CheckedChanged(object sender, EventArgs e)
        {
            UpdateOpenStatementList();
        }

        private void UpdateOpenStatementList()
        {
            // The controls are copied with ToList first, because disposing a control removes it
            // from flpOpenFiles.Controls, and the collection cannot change while it is being
            // enumerated.
            foreach (var control in flpOpenFiles.Controls.Cast<Control>().ToList())
            {
                control.Dispose();
            }

            if (rbPdfSource.Checked)
            {
                AddPdfOpenFileChoices();
            }
            else
            {
                AddExcelOpenFileChoices();
            }

            // Widths are evened out before the count is read. The caption and the list show only
            // when at least one link was added, and the drop-zone content is centred again because
            // the layout has changed.
            UpdateOpenFileLinkWidths();
            var hasOpenFiles = flpOpenFiles.Controls.Count > 0;
            lblPickOpenFile.Text = rbPdfSource.Checked ? "Or pick a PDF you have open:" : "Or pick a file that is open in Excel:";
            lblPickOpenFile.Visible = hasOpenFiles;
            flpOpenFiles.Visible = hasOpenFiles;
            UpdateJsonUploadCardPosition();
        }

        /// <summary>
        /// Looks for the PDFs and workbooks open on this computer off the UI thread, as Excel can
        /// be slow to answer, then offers them under the drop zone. A failed look-up offers none.
        /// </summary>
        private async void LoadOpenStatementFilesAsync()
        {
            try
            {
                _openStatementFiles = await Task.Run(() => OpenStatementFiles.FindAll());
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Unable to list the open statement files (SX dashboard v2)", LogLevel.Warning);
                _openStatementFiles = null;
            }

            if (!IsDisposed)
            {
                UpdateOpenStatementList();
            }
        }

        private void AddPdfOpenFileChoices()
        {
            if (_openStatementFiles == null)
            {
                return;
            }

            // At most five PDFs are offered. Each link captures its own path and, when clicked,
            // sends it down the same path as a browsed file.
            foreach (var path in _openStatementFiles.PdfPaths.Take(5))
            {
                var selectedPath = path;
                flpOpenFiles.Controls.Add(CreateOpenFileLink(
                    Path.GetFileName(selectedPath),
                    () => FileSelectedAsync(selectedPath)));
            }
        }

        private void AddExcelOpenFileChoices()
        {
            if (_openStatementFiles == null)
            {
                return;
            }

            // At most five workbooks are offered. Each link is labelled with the workbook's
            // ToString and opens it through OpenWorkbookAsync.
            foreach (var workbook in _openStatementFiles.Workbooks.Take(5))
            {
                var selectedWorkbook = workbook;
                flpOpenFiles.Controls.Add(CreateOpenFileLink(
                    selectedWorkbook.ToString(),
                    () => OpenWorkbookAsync(selectedWorkbook)));
            }
        }

        /// <summary>
        /// Each link is sized to its measured text but no wider than lblLeftTitle, and AutoEllipsis
        /// shortens longer names. The drag handlers are wired to the link too, so dropping a file
        /// on a link behaves like dropping it on the zone.
        /// </summary>
        private LinkLabel CreateOpenFileLink(string text, Func<Task> action)
        {
            var link = new LinkLabel
            {
                AutoSize = false,
                AutoEllipsis = true,
                Text = text,
                LinkBehavior = LinkBehavior.HoverUnderline,
                TextAlign = ContentAlignment.MiddleCenter,
                Margin = new Padding(0, 2, 0, 2),
                AllowDrop = true
            };

            var measured = TextRenderer.MeasureText(text, flpOpenFiles.Font);
            link.Size = new Size(Math.Min(measured.Width, lblLeftTitle.Width), measured.Height);
            link.LinkClicked += async (s, e) => await action();
            link.DragEnter += cardDropZone_DragEnter;
            link.DragLeave += cardDropZone_DragLeave;
            link.DragDrop += DropZone_DragDrop;
            return link;
        }

        /// <summary>
        /// All links are set to the widest one so they line up in a column. The widest is already
        /// capped at lblLeftTitle's width.
        /// </summary>
        private void UpdateOpenFileLinkWidths()
        {
            var links = flpOpenFiles.Controls.Cast<Control>().ToList();
            if (!links.Any())
            {
                return;
            }

            var maxWidth = links.Max(control => control.Width);
            foreach (var link in links)
            {
                link.Width = maxWidth;
            }
        }

        private Task FileSelectedAsync(string filePath)
        {
            return ProcessSelectedFileAsync(filePath);
        }

        /// <summary>
        /// The old copy is deleted before the new one is stored, so at most one copy is held at a
        /// time.
        /// </summary>
        private void ReplaceExcelCopy(ExcelSource source)
        {
            DeleteExcelCopy();
            _excelImportSource = source;
        }

        private void DeleteExcelCopy()
        {
            if (_excelImportSource == null)
            {
                return;
            }

            _excelImportSource.DeleteCopy();
            _excelImportSource = null;
        }

        private void cardDropZone_Resize(object sender, EventArgs e)
        {
            UpdateJsonUploadCardPosition();
        }

        private void tlpDropZoneContent_SizeChanged(object sender, EventArgs e)
        {
            UpdateJsonUploadCardPosition();
        }

        /// <summary>
        /// Centres the content inside the drop zone and clamps at 0. For example, a 400×300 zone
        /// with 200×100 content places it at (100, 100). Content wider than the zone stays at x =
        /// 0.
        /// </summary>
        private void UpdateJsonUploadCardPosition()
        {
            var space = cardDropZone.ClientSize;
            tlpDropZoneContent.Location = new Point(
                Math.Max(0, (space.Width - tlpDropZoneContent.Width) / 2),
                Math.Max(0, (space.Height - tlpDropZoneContent.Height) / 2));
        }

        /// <summary>
        /// Any extension other than .pdf, compared without case, selects the Excel source. Changing
        /// Checked raises CheckedChanged, which rebuilds the open-file links wherever
        /// rbSource_CheckedChanged is wired to these buttons.
        /// </summary>
        private void SelectSourceForPath(string filePath)
        {
            var isPdf = string.Equals(Path.GetExtension(filePath), ".pdf", StringComparison.OrdinalIgnoreCase);
            rbPdfSource.Checked = isPdf;
            rbExcelSource.Checked = !isPdf;
        }

        /// <summary>
        /// Matches the code case-insensitively, so "excel_allowance_exhausted" also counts as
        /// exhausted.
        /// </summary>
        private bool IsExcelAllowanceExhausted(string errorCode)
        {
            return string.Equals(errorCode, "EXCEL_ALLOWANCE_EXHAUSTED", StringComparison.OrdinalIgnoreCase);
        }
    }
}
