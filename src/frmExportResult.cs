/*
 * Shows the result of an import as a fixed-size dialog with a colored status banner, five count
 * tiles, a details table, and optional line-error and expiry panels. The constructor only stores
 * the ExportResult. On Load the form toggles which parts are visible, fills them from that result,
 * fits itself to the screen and brings itself forward once. A successful undo marks the result
 * undone and repeats the same visibility and fill pass, so both methods must give correct output
 * when run a second time. Exceptions from Load and Undo go to ErrorHandler instead of escaping the
 * event handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class frmExportResult : BaseForm
    {
        /// <summary>
        /// SUCCESS_CLR matches the banner color set in InitializeComponent, so the banner looks
        /// successful before PopulateResult runs.
        /// </summary>
        private static readonly Color SUCCESS_CLR = Color.FromArgb(40, 167, 69);
        private static readonly Color ERROR_CLR = Color.FromArgb(200, 35, 51);
        private static readonly Color WARNING_CLR = Color.FromArgb(255, 152, 0);

        /// <summary>
        /// Every value the dialog shows comes from this object; it is read on Load and read again
        /// after MarkUndone changes it.
        /// </summary>
        private readonly ExportResult _exportResult;

        private IContainer components;
        private TableLayoutPanel rootLayout;
        private RoundedPanel panelStatus;
        private Label lblMessage;
        private Label lblStatusDetail;
        private FlowLayoutPanel flowTiles;
        private RoundedPanel tileCreated;
        private Label lblCreatedCount;
        private Label lblCreatedCaption;
        private RoundedPanel tileAltered;
        private Label lblAlteredCount;
        private Label lblAlteredCaption;
        private RoundedPanel tileDeleted;
        private Label lblDeletedCount;
        private Label lblDeletedCaption;
        private RoundedPanel tileIgnored;
        private Label lblIgnoredCount;
        private Label lblIgnoredCaption;
        private RoundedPanel tileErrors;
        private Label lblErrorsCount;
        private Label lblErrorsCaption;
        private RoundedPanel panelDetails;
        private TableLayoutPanel tableDetails;
        private Label lblTotalSentCaption;
        private Label lblTotalSentValue;
        private Label lblMatchedCaption;
        private Label lblMatchedValue;
        private Label lblTimeTakenCaption;
        private Label lblTimeTakenValue;
        private RoundedPanel panelLineError;
        private Label lblLineError;
        private RoundedPanel panelExpiry;
        private Label lblExpiryDays;
        private Panel panelFooter;
        private Button btnUndoImport;
        private PrimaryButton btnSubmit;

        public frmExportResult(ExportResult exportResult)
        {
            InitializeComponent();
            _exportResult = exportResult;
        }

        private void frmExportResult_Load(object c, EventArgs e)
        {
            try
            {
                this.Icon = ExcelToTally.Properties.Resources.icon;
                // Visibility and text are set before FitToScreen so the height it checks comes
                // from the final content of the auto-sized form.
                ApplyVisibility();
                PopulateResult();
                FitToScreen();
                BringToFrontOnce();
            }
            catch (Exception exception)
            {
                ErrorHandler.HandleError(exception, "", ErrorType.None);
            }
        }

        private void ApplyVisibility()
        {
            tileDeleted.Visible = _exportResult.ShowsDeletedCount;
            lblMatchedCaption.Visible = _exportResult.ShowsMatchedCount;
            lblMatchedValue.Visible = _exportResult.ShowsMatchedCount;
            btnUndoImport.Visible = _exportResult.AllowsUndo;
            panelExpiry.Visible = _exportResult.ExpiryDays > 0;
            // A null or empty LineError hides the panel; TallyResponse itself is read without a
            // null check.
            panelLineError.Visible = !string.IsNullOrEmpty(_exportResult.TallyResponse.LineError);
        }

        private void PopulateResult()
        {
            TallyResponseData tallyResponse = _exportResult.TallyResponse;
            lblCreatedCount.Text = tallyResponse.Created.ToString();
            lblAlteredCount.Text = tallyResponse.Altered.ToString();
            lblDeletedCount.Text = tallyResponse.Deleted.ToString();
            lblIgnoredCount.Text = tallyResponse.Ignored.ToString();
            lblErrorsCount.Text = tallyResponse.Errors.ToString();
            lblTotalSentValue.Text = _exportResult.TotalSent.ToString();
            lblMatchedValue.Text = _exportResult.MatchedCount.ToString();
            lblTimeTakenValue.Text = _exportResult.DurationText;

            Color statusColor = GetStatusColor();
            lblMessage.Text = _exportResult.OutcomeText;
            lblMessage.ForeColor = statusColor;
            panelStatus.AccentColor = statusColor;
            lblStatusDetail.Text = _exportResult.StatusDetailText;

            lblLineError.Text = tallyResponse.LineError;

            // Only a positive count writes the label; for example, ExpiryDays 5 gives "Your
            // account will expire in 5 days". At zero or below, the label is not touched, because
            // ApplyVisibility already hides its panel.
            if (_exportResult.ExpiryDays > 0)
            {
                lblExpiryDays.Text = string.Format("Your account will expire in {0} days", _exportResult.ExpiryDays);
            }
        }

        /// <summary>
        /// Only two outcomes change the color; every other value, including any added to
        /// ExportOutcome later, falls to success green.
        /// </summary>
        private Color GetStatusColor()
        {
            switch (_exportResult.Outcome)
            {
                case ExportOutcome.CompletedWithErrors:
                    return ERROR_CLR;

                case ExportOutcome.NothingProcessed:
                    return WARNING_CLR;

                default:
                    return SUCCESS_CLR;
            }
        }

        private void FitToScreen()
        {
            // The working area leaves out the taskbar on the monitor that holds the form.
            Rectangle workingArea = Screen.FromControl(this).WorkingArea;
            if (Height <= workingArea.Height)
            {
                return;
            }

            // AutoSize is switched off first, or GrowAndShrink would resize the form back to its
            // content. With a 700-pixel working area and an 820-pixel form, the height becomes 700
            // and AutoScroll makes the rest reachable.
            AutoSize = false;
            AutoScroll = true;
            Height = workingArea.Height;
        }

        private void BringToFrontOnce()
        {
            // Setting TopMost and then clearing it raises the dialog above other windows once,
            // without keeping it on top afterwards.
            TopMost = true;
            BringToFront();
            Activate();
            TopMost = false;
        }

        private void btnSubmit_Click(object c, EventArgs e)
        {
            Close();
        }

        private void btnUndoImport_Click(object c, EventArgs e)
        {
            try
            {
                ImportUndoResult result = ImportUndoPrompt.Run(this, _exportResult.Import);
                // A null result leaves the dialog unchanged, and the undo button stays enabled.
                if (result == null)
                {
                    return;
                }

                _exportResult.MarkUndone(result);
                ApplyVisibility();
                PopulateResult();
                // Disabling the button stops a second undo of the same import from this dialog,
                // even if AllowsUndo stays true.
                btnUndoImport.Enabled = false;
            }
            catch (Exception exception)
            {
                // The default cursor is restored before the error is reported, so the failure
                // cannot leave a changed cursor on screen.
                Cursor.Current = Cursors.Default;
                ErrorHandler.HandleError(exception, "", ErrorType.None);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The root layout has one 524-pixel column with six auto-size rows. The tiles are 100
        /// pixels wide with an 8-pixel right margin, and the last tile is 92 pixels with no margin,
        /// so 4 × 108 + 92 = 524 fills that column exactly.
        /// </summary>
        private void InitializeComponent()
        {
            this.rootLayout = new TableLayoutPanel();
            this.panelStatus = new RoundedPanel();
            this.lblMessage = new Label();
            this.lblStatusDetail = new Label();
            this.flowTiles = new FlowLayoutPanel();
            this.tileCreated = new RoundedPanel();
            this.lblCreatedCount = new Label();
            this.lblCreatedCaption = new Label();
            this.tileAltered = new RoundedPanel();
            this.lblAlteredCount = new Label();
            this.lblAlteredCaption = new Label();
            this.tileDeleted = new RoundedPanel();
            this.lblDeletedCount = new Label();
            this.lblDeletedCaption = new Label();
            this.tileIgnored = new RoundedPanel();
            this.lblIgnoredCount = new Label();
            this.lblIgnoredCaption = new Label();
            this.tileErrors = new RoundedPanel();
            this.lblErrorsCount = new Label();
            this.lblErrorsCaption = new Label();
            this.panelDetails = new RoundedPanel();
            this.tableDetails = new TableLayoutPanel();
            this.lblTotalSentCaption = new Label();
            this.lblTotalSentValue = new Label();
            this.lblMatchedCaption = new Label();
            this.lblMatchedValue = new Label();
            this.lblTimeTakenCaption = new Label();
            this.lblTimeTakenValue = new Label();
            this.panelLineError = new RoundedPanel();
            this.lblLineError = new Label();
            this.panelExpiry = new RoundedPanel();
            this.lblExpiryDays = new Label();
            this.panelFooter = new Panel();
            this.btnUndoImport = new Button();
            this.btnSubmit = new PrimaryButton();
            this.rootLayout.SuspendLayout();
            this.panelStatus.SuspendLayout();
            this.flowTiles.SuspendLayout();
            this.tileCreated.SuspendLayout();
            this.tileAltered.SuspendLayout();
            this.tileDeleted.SuspendLayout();
            this.tileIgnored.SuspendLayout();
            this.tileErrors.SuspendLayout();
            this.panelDetails.SuspendLayout();
            this.tableDetails.SuspendLayout();
            this.panelLineError.SuspendLayout();
            this.panelExpiry.SuspendLayout();
            this.panelFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // rootLayout
            // 
            this.rootLayout.AutoSize = true;
            this.rootLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.rootLayout.BackColor = Color.Transparent;
            this.rootLayout.ColumnCount = 1;
            this.rootLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 524F));
            this.rootLayout.Controls.Add(this.panelStatus, 0, 0);
            this.rootLayout.Controls.Add(this.flowTiles, 0, 1);
            this.rootLayout.Controls.Add(this.panelDetails, 0, 2);
            this.rootLayout.Controls.Add(this.panelLineError, 0, 3);
            this.rootLayout.Controls.Add(this.panelExpiry, 0, 4);
            this.rootLayout.Controls.Add(this.panelFooter, 0, 5);
            this.rootLayout.Location = new Point(0, 0);
            this.rootLayout.Name = "rootLayout";
            this.rootLayout.Padding = new Padding(20, 18, 20, 18);
            this.rootLayout.RowCount = 6;
            this.rootLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.rootLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.rootLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.rootLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.rootLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.rootLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.rootLayout.Size = new Size(564, 452);
            this.rootLayout.TabIndex = 0;
            // 
            // panelStatus
            // 
            this.panelStatus.AccentColor = Color.FromArgb(40, 167, 69);
            this.panelStatus.AccentHeight = 4;
            this.panelStatus.BackColor = Color.White;
            this.panelStatus.CornerBackColor = Color.FromArgb(240, 248, 255);
            this.panelStatus.CornerRadius = 8;
            this.panelStatus.Controls.Add(this.lblMessage);
            this.panelStatus.Controls.Add(this.lblStatusDetail);
            this.panelStatus.Dock = DockStyle.Fill;
            this.panelStatus.Location = new Point(20, 18);
            this.panelStatus.Margin = new Padding(0, 0, 0, 14);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new Size(524, 84);
            this.panelStatus.TabIndex = 0;
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new Font("Segoe UI", 13.8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblMessage.ForeColor = Color.FromArgb(40, 167, 69);
            this.lblMessage.Location = new Point(20, 16);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(484, 30);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "Import completed successfully";
            this.lblMessage.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblStatusDetail
            // 
            this.lblStatusDetail.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblStatusDetail.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblStatusDetail.Location = new Point(20, 47);
            this.lblStatusDetail.Name = "lblStatusDetail";
            this.lblStatusDetail.Size = new Size(484, 22);
            this.lblStatusDetail.TabIndex = 1;
            this.lblStatusDetail.Text = "0 records sent";
            this.lblStatusDetail.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // flowTiles
            // 
            this.flowTiles.AutoSize = true;
            this.flowTiles.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowTiles.BackColor = Color.Transparent;
            this.flowTiles.Controls.Add(this.tileCreated);
            this.flowTiles.Controls.Add(this.tileAltered);
            this.flowTiles.Controls.Add(this.tileDeleted);
            this.flowTiles.Controls.Add(this.tileIgnored);
            this.flowTiles.Controls.Add(this.tileErrors);
            this.flowTiles.Location = new Point(20, 116);
            this.flowTiles.Margin = new Padding(0, 0, 0, 14);
            this.flowTiles.Name = "flowTiles";
            this.flowTiles.Size = new Size(524, 82);
            this.flowTiles.TabIndex = 1;
            this.flowTiles.WrapContents = false;
            // 
            // tileCreated
            // 
            this.tileCreated.BackColor = Color.White;
            this.tileCreated.CornerBackColor = Color.FromArgb(240, 248, 255);
            this.tileCreated.CornerRadius = 8;
            this.tileCreated.Controls.Add(this.lblCreatedCount);
            this.tileCreated.Controls.Add(this.lblCreatedCaption);
            this.tileCreated.Location = new Point(0, 0);
            this.tileCreated.Margin = new Padding(0, 0, 8, 0);
            this.tileCreated.Name = "tileCreated";
            this.tileCreated.Size = new Size(100, 82);
            this.tileCreated.TabIndex = 0;
            // 
            // lblCreatedCount
            // 
            this.lblCreatedCount.Font = new Font("Segoe UI Semibold", 18F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblCreatedCount.ForeColor = Color.FromArgb(40, 167, 69);
            this.lblCreatedCount.Location = new Point(4, 14);
            this.lblCreatedCount.Name = "lblCreatedCount";
            this.lblCreatedCount.Size = new Size(92, 38);
            this.lblCreatedCount.TabIndex = 0;
            this.lblCreatedCount.Text = "0";
            this.lblCreatedCount.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblCreatedCaption
            // 
            this.lblCreatedCaption.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblCreatedCaption.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblCreatedCaption.Location = new Point(4, 52);
            this.lblCreatedCaption.Name = "lblCreatedCaption";
            this.lblCreatedCaption.Size = new Size(92, 18);
            this.lblCreatedCaption.TabIndex = 1;
            this.lblCreatedCaption.Text = "Created";
            this.lblCreatedCaption.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tileAltered
            // 
            this.tileAltered.BackColor = Color.White;
            this.tileAltered.CornerBackColor = Color.FromArgb(240, 248, 255);
            this.tileAltered.CornerRadius = 8;
            this.tileAltered.Controls.Add(this.lblAlteredCount);
            this.tileAltered.Controls.Add(this.lblAlteredCaption);
            this.tileAltered.Location = new Point(108, 0);
            this.tileAltered.Margin = new Padding(0, 0, 8, 0);
            this.tileAltered.Name = "tileAltered";
            this.tileAltered.Size = new Size(100, 82);
            this.tileAltered.TabIndex = 1;
            // 
            // lblAlteredCount
            // 
            this.lblAlteredCount.Font = new Font("Segoe UI Semibold", 18F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblAlteredCount.ForeColor = Color.FromArgb(33, 150, 243);
            this.lblAlteredCount.Location = new Point(4, 14);
            this.lblAlteredCount.Name = "lblAlteredCount";
            this.lblAlteredCount.Size = new Size(92, 38);
            this.lblAlteredCount.TabIndex = 0;
            this.lblAlteredCount.Text = "0";
            this.lblAlteredCount.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblAlteredCaption
            // 
            this.lblAlteredCaption.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblAlteredCaption.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblAlteredCaption.Location = new Point(4, 52);
            this.lblAlteredCaption.Name = "lblAlteredCaption";
            this.lblAlteredCaption.Size = new Size(92, 18);
            this.lblAlteredCaption.TabIndex = 1;
            this.lblAlteredCaption.Text = "Altered";
            this.lblAlteredCaption.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tileDeleted
            // 
            this.tileDeleted.BackColor = Color.White;
            this.tileDeleted.CornerBackColor = Color.FromArgb(240, 248, 255);
            this.tileDeleted.CornerRadius = 8;
            this.tileDeleted.Controls.Add(this.lblDeletedCount);
            this.tileDeleted.Controls.Add(this.lblDeletedCaption);
            this.tileDeleted.Location = new Point(216, 0);
            this.tileDeleted.Margin = new Padding(0, 0, 8, 0);
            this.tileDeleted.Name = "tileDeleted";
            this.tileDeleted.Size = new Size(100, 82);
            this.tileDeleted.TabIndex = 2;
            // 
            // lblDeletedCount
            // 
            this.lblDeletedCount.Font = new Font("Segoe UI Semibold", 18F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDeletedCount.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblDeletedCount.Location = new Point(4, 14);
            this.lblDeletedCount.Name = "lblDeletedCount";
            this.lblDeletedCount.Size = new Size(92, 38);
            this.lblDeletedCount.TabIndex = 0;
            this.lblDeletedCount.Text = "0";
            this.lblDeletedCount.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblDeletedCaption
            // 
            this.lblDeletedCaption.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblDeletedCaption.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblDeletedCaption.Location = new Point(4, 52);
            this.lblDeletedCaption.Name = "lblDeletedCaption";
            this.lblDeletedCaption.Size = new Size(92, 18);
            this.lblDeletedCaption.TabIndex = 1;
            this.lblDeletedCaption.Text = "Deleted";
            this.lblDeletedCaption.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tileIgnored
            // 
            this.tileIgnored.BackColor = Color.White;
            this.tileIgnored.CornerBackColor = Color.FromArgb(240, 248, 255);
            this.tileIgnored.CornerRadius = 8;
            this.tileIgnored.Controls.Add(this.lblIgnoredCount);
            this.tileIgnored.Controls.Add(this.lblIgnoredCaption);
            this.tileIgnored.Location = new Point(324, 0);
            this.tileIgnored.Margin = new Padding(0, 0, 8, 0);
            this.tileIgnored.Name = "tileIgnored";
            this.tileIgnored.Size = new Size(100, 82);
            this.tileIgnored.TabIndex = 3;
            // 
            // lblIgnoredCount
            // 
            this.lblIgnoredCount.Font = new Font("Segoe UI Semibold", 18F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblIgnoredCount.ForeColor = Color.FromArgb(255, 152, 0);
            this.lblIgnoredCount.Location = new Point(4, 14);
            this.lblIgnoredCount.Name = "lblIgnoredCount";
            this.lblIgnoredCount.Size = new Size(92, 38);
            this.lblIgnoredCount.TabIndex = 0;
            this.lblIgnoredCount.Text = "0";
            this.lblIgnoredCount.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblIgnoredCaption
            // 
            this.lblIgnoredCaption.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblIgnoredCaption.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblIgnoredCaption.Location = new Point(4, 52);
            this.lblIgnoredCaption.Name = "lblIgnoredCaption";
            this.lblIgnoredCaption.Size = new Size(92, 18);
            this.lblIgnoredCaption.TabIndex = 1;
            this.lblIgnoredCaption.Text = "Ignored";
            this.lblIgnoredCaption.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tileErrors
            // 
            this.tileErrors.BackColor = Color.White;
            this.tileErrors.CornerBackColor = Color.FromArgb(240, 248, 255);
            this.tileErrors.CornerRadius = 8;
            this.tileErrors.Controls.Add(this.lblErrorsCount);
            this.tileErrors.Controls.Add(this.lblErrorsCaption);
            this.tileErrors.Location = new Point(432, 0);
            this.tileErrors.Margin = new Padding(0);
            this.tileErrors.Name = "tileErrors";
            this.tileErrors.Size = new Size(92, 82);
            this.tileErrors.TabIndex = 4;
            // 
            // lblErrorsCount
            // 
            this.lblErrorsCount.Font = new Font("Segoe UI Semibold", 18F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblErrorsCount.ForeColor = Color.FromArgb(200, 35, 51);
            this.lblErrorsCount.Location = new Point(4, 14);
            this.lblErrorsCount.Name = "lblErrorsCount";
            this.lblErrorsCount.Size = new Size(84, 38);
            this.lblErrorsCount.TabIndex = 0;
            this.lblErrorsCount.Text = "0";
            this.lblErrorsCount.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblErrorsCaption
            // 
            this.lblErrorsCaption.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblErrorsCaption.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblErrorsCaption.Location = new Point(4, 52);
            this.lblErrorsCaption.Name = "lblErrorsCaption";
            this.lblErrorsCaption.Size = new Size(84, 18);
            this.lblErrorsCaption.TabIndex = 1;
            this.lblErrorsCaption.Text = "Errors";
            this.lblErrorsCaption.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panelDetails
            // 
            this.panelDetails.AutoSize = true;
            this.panelDetails.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panelDetails.BackColor = Color.White;
            this.panelDetails.CornerBackColor = Color.FromArgb(240, 248, 255);
            this.panelDetails.CornerRadius = 8;
            this.panelDetails.Controls.Add(this.tableDetails);
            this.panelDetails.Dock = DockStyle.Fill;
            this.panelDetails.Location = new Point(20, 212);
            this.panelDetails.Margin = new Padding(0, 0, 0, 14);
            this.panelDetails.Name = "panelDetails";
            this.panelDetails.Padding = new Padding(18, 12, 18, 12);
            this.panelDetails.Size = new Size(524, 104);
            this.panelDetails.TabIndex = 2;
            // 
            // tableDetails
            // 
            this.tableDetails.AutoSize = true;
            this.tableDetails.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableDetails.ColumnCount = 2;
            this.tableDetails.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 62F));
            this.tableDetails.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 38F));
            this.tableDetails.Controls.Add(this.lblTotalSentCaption, 0, 0);
            this.tableDetails.Controls.Add(this.lblTotalSentValue, 1, 0);
            this.tableDetails.Controls.Add(this.lblMatchedCaption, 0, 1);
            this.tableDetails.Controls.Add(this.lblMatchedValue, 1, 1);
            this.tableDetails.Controls.Add(this.lblTimeTakenCaption, 0, 2);
            this.tableDetails.Controls.Add(this.lblTimeTakenValue, 1, 2);
            this.tableDetails.Dock = DockStyle.Top;
            this.tableDetails.Location = new Point(18, 12);
            this.tableDetails.Margin = new Padding(0);
            this.tableDetails.Name = "tableDetails";
            this.tableDetails.RowCount = 3;
            this.tableDetails.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableDetails.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableDetails.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableDetails.Size = new Size(488, 80);
            this.tableDetails.TabIndex = 0;
            // 
            // lblTotalSentCaption
            // 
            this.lblTotalSentCaption.AutoSize = true;
            this.lblTotalSentCaption.Dock = DockStyle.Fill;
            this.lblTotalSentCaption.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblTotalSentCaption.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblTotalSentCaption.Location = new Point(0, 0);
            this.lblTotalSentCaption.Margin = new Padding(0, 5, 0, 5);
            this.lblTotalSentCaption.Name = "lblTotalSentCaption";
            this.lblTotalSentCaption.Size = new Size(302, 19);
            this.lblTotalSentCaption.TabIndex = 0;
            this.lblTotalSentCaption.Text = "Total records sent to Tally";
            this.lblTotalSentCaption.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTotalSentValue
            // 
            this.lblTotalSentValue.AutoSize = true;
            this.lblTotalSentValue.Dock = DockStyle.Fill;
            this.lblTotalSentValue.Font = new Font("Segoe UI Semibold", 10.2F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblTotalSentValue.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblTotalSentValue.Location = new Point(302, 0);
            this.lblTotalSentValue.Margin = new Padding(0, 5, 0, 5);
            this.lblTotalSentValue.Name = "lblTotalSentValue";
            this.lblTotalSentValue.Size = new Size(186, 19);
            this.lblTotalSentValue.TabIndex = 1;
            this.lblTotalSentValue.Text = "0";
            this.lblTotalSentValue.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblMatchedCaption
            // 
            this.lblMatchedCaption.AutoSize = true;
            this.lblMatchedCaption.Dock = DockStyle.Fill;
            this.lblMatchedCaption.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblMatchedCaption.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblMatchedCaption.Location = new Point(0, 29);
            this.lblMatchedCaption.Margin = new Padding(0, 5, 0, 5);
            this.lblMatchedCaption.Name = "lblMatchedCaption";
            this.lblMatchedCaption.Size = new Size(302, 19);
            this.lblMatchedCaption.TabIndex = 2;
            this.lblMatchedCaption.Text = "Mapped to existing names (not created)";
            this.lblMatchedCaption.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblMatchedValue
            // 
            this.lblMatchedValue.AutoSize = true;
            this.lblMatchedValue.Dock = DockStyle.Fill;
            this.lblMatchedValue.Font = new Font("Segoe UI Semibold", 10.2F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblMatchedValue.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblMatchedValue.Location = new Point(302, 29);
            this.lblMatchedValue.Margin = new Padding(0, 5, 0, 5);
            this.lblMatchedValue.Name = "lblMatchedValue";
            this.lblMatchedValue.Size = new Size(186, 19);
            this.lblMatchedValue.TabIndex = 3;
            this.lblMatchedValue.Text = "0";
            this.lblMatchedValue.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblTimeTakenCaption
            // 
            this.lblTimeTakenCaption.AutoSize = true;
            this.lblTimeTakenCaption.Dock = DockStyle.Fill;
            this.lblTimeTakenCaption.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblTimeTakenCaption.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblTimeTakenCaption.Location = new Point(0, 58);
            this.lblTimeTakenCaption.Margin = new Padding(0, 5, 0, 5);
            this.lblTimeTakenCaption.Name = "lblTimeTakenCaption";
            this.lblTimeTakenCaption.Size = new Size(302, 19);
            this.lblTimeTakenCaption.TabIndex = 4;
            this.lblTimeTakenCaption.Text = "Time taken";
            this.lblTimeTakenCaption.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTimeTakenValue
            // 
            this.lblTimeTakenValue.AutoSize = true;
            this.lblTimeTakenValue.Dock = DockStyle.Fill;
            this.lblTimeTakenValue.Font = new Font("Segoe UI Semibold", 10.2F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblTimeTakenValue.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblTimeTakenValue.Location = new Point(302, 58);
            this.lblTimeTakenValue.Margin = new Padding(0, 5, 0, 5);
            this.lblTimeTakenValue.Name = "lblTimeTakenValue";
            this.lblTimeTakenValue.Size = new Size(186, 19);
            this.lblTimeTakenValue.TabIndex = 5;
            this.lblTimeTakenValue.Text = "-";
            this.lblTimeTakenValue.TextAlign = ContentAlignment.MiddleRight;
            // 
            // panelLineError
            // 
            this.panelLineError.AutoSize = true;
            this.panelLineError.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panelLineError.BackColor = Color.FromArgb(253, 237, 238);
            this.panelLineError.CornerBackColor = Color.FromArgb(240, 248, 255);
            this.panelLineError.CornerRadius = 8;
            this.panelLineError.BorderColor = Color.FromArgb(244, 199, 199);
            this.panelLineError.Controls.Add(this.lblLineError);
            this.panelLineError.Dock = DockStyle.Fill;
            this.panelLineError.Location = new Point(20, 330);
            this.panelLineError.Margin = new Padding(0, 0, 0, 14);
            this.panelLineError.Name = "panelLineError";
            this.panelLineError.Padding = new Padding(18, 12, 18, 12);
            this.panelLineError.Size = new Size(524, 44);
            this.panelLineError.TabIndex = 3;
            // 
            // lblLineError
            // 
            this.lblLineError.AutoSize = true;
            this.lblLineError.Dock = DockStyle.Top;
            this.lblLineError.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblLineError.ForeColor = Color.FromArgb(200, 35, 51);
            this.lblLineError.Location = new Point(18, 12);
            this.lblLineError.MaximumSize = new Size(488, 0);
            this.lblLineError.Name = "lblLineError";
            this.lblLineError.Size = new Size(488, 17);
            this.lblLineError.TabIndex = 0;
            this.lblLineError.Text = "";
            // 
            // panelExpiry
            // 
            this.panelExpiry.AutoSize = true;
            this.panelExpiry.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panelExpiry.BackColor = Color.FromArgb(255, 248, 225);
            this.panelExpiry.CornerBackColor = Color.FromArgb(240, 248, 255);
            this.panelExpiry.CornerRadius = 8;
            this.panelExpiry.BorderColor = Color.FromArgb(250, 224, 160);
            this.panelExpiry.Controls.Add(this.lblExpiryDays);
            this.panelExpiry.Dock = DockStyle.Fill;
            this.panelExpiry.Location = new Point(20, 388);
            this.panelExpiry.Margin = new Padding(0, 0, 0, 14);
            this.panelExpiry.Name = "panelExpiry";
            this.panelExpiry.Padding = new Padding(18, 12, 18, 12);
            this.panelExpiry.Size = new Size(524, 44);
            this.panelExpiry.TabIndex = 4;
            // 
            // lblExpiryDays
            // 
            this.lblExpiryDays.AutoSize = true;
            this.lblExpiryDays.Dock = DockStyle.Top;
            this.lblExpiryDays.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblExpiryDays.ForeColor = Color.FromArgb(146, 94, 0);
            this.lblExpiryDays.Location = new Point(18, 12);
            this.lblExpiryDays.MaximumSize = new Size(488, 0);
            this.lblExpiryDays.Name = "lblExpiryDays";
            this.lblExpiryDays.Size = new Size(488, 17);
            this.lblExpiryDays.TabIndex = 0;
            this.lblExpiryDays.Text = "";
            // 
            // panelFooter
            // 
            this.panelFooter.BackColor = Color.Transparent;
            this.panelFooter.Controls.Add(this.btnUndoImport);
            this.panelFooter.Controls.Add(this.btnSubmit);
            this.panelFooter.Dock = DockStyle.Fill;
            this.panelFooter.Location = new Point(20, 446);
            this.panelFooter.Margin = new Padding(0);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new Size(524, 36);
            this.panelFooter.TabIndex = 5;
            // 
            // btnUndoImport
            // 
            this.btnUndoImport.BackColor = Color.FromArgb(158, 158, 158);
            this.btnUndoImport.Cursor = Cursors.Hand;
            this.btnUndoImport.Dock = DockStyle.Left;
            this.btnUndoImport.FlatAppearance.BorderSize = 0;
            this.btnUndoImport.FlatAppearance.MouseDownBackColor = Color.FromArgb(108, 108, 108);
            this.btnUndoImport.FlatAppearance.MouseOverBackColor = Color.FromArgb(133, 133, 133);
            this.btnUndoImport.FlatStyle = FlatStyle.Flat;
            this.btnUndoImport.Font = new Font("Segoe UI Semibold", 10.2F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnUndoImport.ForeColor = Color.White;
            this.btnUndoImport.Image = ExcelToTally.Properties.Resources.undo;
            this.btnUndoImport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnUndoImport.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnUndoImport.Location = new Point(0, 0);
            this.btnUndoImport.Name = "btnUndoImport";
            this.btnUndoImport.Padding = new Padding(10, 5, 10, 5);
            this.btnUndoImport.Size = new Size(150, 36);
            this.btnUndoImport.TabIndex = 1;
            this.btnUndoImport.Text = "Undo Import";
            this.btnUndoImport.UseVisualStyleBackColor = false;
            this.btnUndoImport.Click += new EventHandler(this.btnUndoImport_Click);
            // 
            // btnSubmit
            // 
            this.btnSubmit.Dock = DockStyle.Right;
            this.btnSubmit.Location = new Point(374, 0);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new Size(150, 36);
            this.btnSubmit.TabIndex = 0;
            this.btnSubmit.Text = "OK";
            this.btnSubmit.Click += new EventHandler(this.btnSubmit_Click);
            // 
            // frmExportResult
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.FromArgb(240, 248, 255);
            this.ClientSize = new Size(564, 452);
            this.Controls.Add(this.rootLayout);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportResult";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import Result";
            this.Load += new EventHandler(this.frmExportResult_Load);
            this.rootLayout.ResumeLayout(false);
            this.rootLayout.PerformLayout();
            this.panelStatus.ResumeLayout(false);
            this.flowTiles.ResumeLayout(false);
            this.tileCreated.ResumeLayout(false);
            this.tileAltered.ResumeLayout(false);
            this.tileDeleted.ResumeLayout(false);
            this.tileIgnored.ResumeLayout(false);
            this.tileErrors.ResumeLayout(false);
            this.panelDetails.ResumeLayout(false);
            this.panelDetails.PerformLayout();
            this.tableDetails.ResumeLayout(false);
            this.tableDetails.PerformLayout();
            this.panelLineError.ResumeLayout(false);
            this.panelLineError.PerformLayout();
            this.panelExpiry.ResumeLayout(false);
            this.panelExpiry.PerformLayout();
            this.panelFooter.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
