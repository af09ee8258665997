using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    partial class frmDashboard
    {
        private System.ComponentModel.IContainer components = null;

        private MenuStrip menuMain;
        private ToolStripMenuItem mnuTally;
        private ToolStripMenuItem mnuConnectionWizard;
        private ToolStripMenuItem mnuRefreshCompanies;
        private ToolStripMenuItem mnuTools;
        private ToolStripMenuItem mnuImportHistory;
        private ToolStripMenuItem mnuImportSetups;
        private ToolStripMenuItem mnuPendingBankWork;
        private ToolStripMenuItem mnuSettings;
        private ToolStripMenuItem mnuLicence;
        private ToolStripMenuItem mnuLicenceDetails;
        private ToolStripMenuItem mnuActivateKey;
        private ToolStripMenuItem mnuProductKey;
        private ToolStripMenuItem mnuAddPc;
        private ToolStripMenuItem mnuHelp;
        private ToolStripMenuItem mnuVideoTutorials;
        private ToolStripMenuItem mnuSearchTips;
        private ToolStripMenuItem mnuBankSuspenseTips;
        private ToolStripMenuItem mnuImportReviewTips;
        private ToolStripMenuItem mnuWhatsNew;
        private ToolStripMenuItem mnuCheckUpdates;
        private Panel pnlHeader;
        private Label lblAppTitle;
        private Label lblVersion;
        private Label lblCompany;
        private ComboBox cmbCompany;
        private Label lblTallyStatus;
        private Label lblLicence;
        private Panel pnlBody;
        private TableLayoutPanel tlpHubs;
        private Button btnSalesPurchase;
        private Button btnCreditDebitNote;
        private Button btnReceiptPayment;
        private Button btnLedger;
        private Button btnInventory;
        private Button btnBankOperations;
        private Button btnGstOperations;
        private Button btnDataTools;
        private Button btnSmartEntries;
        private Button btnIntegration;
        private PrimaryButton btnSmartImport;
        private GroupBox grpQuickLinks;
        private FlowLayoutPanel flpQuickLinks;
        private ContextMenuStrip ctxQuickLink;
        private ToolStripMenuItem mnuQuickLinkChange;
        private ToolStripMenuItem mnuQuickLinkRemove;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuMain = new MenuStrip();
            this.mnuTally = new ToolStripMenuItem();
            this.mnuConnectionWizard = new ToolStripMenuItem();
            this.mnuRefreshCompanies = new ToolStripMenuItem();
            this.mnuTools = new ToolStripMenuItem();
            this.mnuImportHistory = new ToolStripMenuItem();
            this.mnuImportSetups = new ToolStripMenuItem();
            this.mnuPendingBankWork = new ToolStripMenuItem();
            this.mnuSettings = new ToolStripMenuItem();
            this.mnuLicence = new ToolStripMenuItem();
            this.mnuLicenceDetails = new ToolStripMenuItem();
            this.mnuActivateKey = new ToolStripMenuItem();
            this.mnuProductKey = new ToolStripMenuItem();
            this.mnuAddPc = new ToolStripMenuItem();
            this.mnuHelp = new ToolStripMenuItem();
            this.mnuVideoTutorials = new ToolStripMenuItem();
            this.mnuSearchTips = new ToolStripMenuItem();
            this.mnuBankSuspenseTips = new ToolStripMenuItem();
            this.mnuImportReviewTips = new ToolStripMenuItem();
            this.mnuWhatsNew = new ToolStripMenuItem();
            this.mnuCheckUpdates = new ToolStripMenuItem();
            this.pnlHeader = new Panel();
            this.lblAppTitle = new Label();
            this.lblVersion = new Label();
            this.lblCompany = new Label();
            this.cmbCompany = new ComboBox();
            this.lblTallyStatus = new Label();
            this.lblLicence = new Label();
            this.pnlBody = new Panel();
            this.tlpHubs = new TableLayoutPanel();
            this.btnSalesPurchase = new Button();
            this.btnCreditDebitNote = new Button();
            this.btnReceiptPayment = new Button();
            this.btnLedger = new Button();
            this.btnInventory = new Button();
            this.btnBankOperations = new Button();
            this.btnGstOperations = new Button();
            this.btnDataTools = new Button();
            this.btnSmartEntries = new Button();
            this.btnIntegration = new Button();
            this.btnSmartImport = new PrimaryButton();
            this.grpQuickLinks = new GroupBox();
            this.flpQuickLinks = new FlowLayoutPanel();
            this.ctxQuickLink = new ContextMenuStrip(this.components);
            this.mnuQuickLinkChange = new ToolStripMenuItem();
            this.mnuQuickLinkRemove = new ToolStripMenuItem();
            this.menuMain.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.tlpHubs.SuspendLayout();
            this.grpQuickLinks.SuspendLayout();
            this.ctxQuickLink.SuspendLayout();
            this.SuspendLayout();

            // menuMain
            this.menuMain.Font = new Font("Segoe UI", 9.75F);
            this.menuMain.Items.AddRange(new ToolStripItem[] { this.mnuTally, this.mnuTools, this.mnuLicence, this.mnuHelp });
            this.menuMain.Name = "menuMain";
            this.menuMain.TabIndex = 0;

            // mnuTally
            this.mnuTally.DropDownItems.AddRange(new ToolStripItem[] { this.mnuConnectionWizard, this.mnuRefreshCompanies });
            this.mnuTally.Name = "mnuTally";
            this.mnuTally.Text = "&Tally";

            // mnuConnectionWizard
            this.mnuConnectionWizard.Name = "mnuConnectionWizard";
            this.mnuConnectionWizard.Text = "Connection Wizard...";
            this.mnuConnectionWizard.Click += new System.EventHandler(this.mnuConnectionWizard_Click);

            // mnuRefreshCompanies
            this.mnuRefreshCompanies.Name = "mnuRefreshCompanies";
            this.mnuRefreshCompanies.Text = "Refresh Company List";
            this.mnuRefreshCompanies.Click += new System.EventHandler(this.mnuRefreshCompanies_Click);

            // mnuTools
            this.mnuTools.DropDownItems.AddRange(new ToolStripItem[] { this.mnuImportHistory, this.mnuImportSetups, this.mnuPendingBankWork, this.mnuSettings });
            this.mnuTools.Name = "mnuTools";
            this.mnuTools.Text = "T&ools";

            // mnuImportHistory
            this.mnuImportHistory.Name = "mnuImportHistory";
            this.mnuImportHistory.Text = "Import History";
            this.mnuImportHistory.Click += new System.EventHandler(this.mnuImportHistory_Click);

            // mnuImportSetups
            this.mnuImportSetups.Name = "mnuImportSetups";
            this.mnuImportSetups.Text = "Saved Import Setups";
            this.mnuImportSetups.Click += new System.EventHandler(this.mnuImportSetups_Click);

            // mnuPendingBankWork
            this.mnuPendingBankWork.Name = "mnuPendingBankWork";
            this.mnuPendingBankWork.Text = "Pending Bank Work";
            this.mnuPendingBankWork.Click += new System.EventHandler(this.mnuPendingBankWork_Click);

            // mnuSettings
            this.mnuSettings.Name = "mnuSettings";
            this.mnuSettings.Text = "Settings";
            this.mnuSettings.Click += new System.EventHandler(this.mnuSettings_Click);

            // mnuLicence
            this.mnuLicence.DropDownItems.AddRange(new ToolStripItem[] { this.mnuLicenceDetails, this.mnuActivateKey, this.mnuProductKey, this.mnuAddPc });
            this.mnuLicence.Name = "mnuLicence";
            this.mnuLicence.Text = "&Licence";

            // mnuLicenceDetails
            this.mnuLicenceDetails.Name = "mnuLicenceDetails";
            this.mnuLicenceDetails.Text = "Licence Details";
            this.mnuLicenceDetails.Click += new System.EventHandler(this.mnuLicenceDetails_Click);

            // mnuActivateKey
            this.mnuActivateKey.Name = "mnuActivateKey";
            this.mnuActivateKey.Text = "Activate Licence Key...";
            this.mnuActivateKey.Click += new System.EventHandler(this.mnuActivateKey_Click);

            // mnuProductKey
            this.mnuProductKey.Name = "mnuProductKey";
            this.mnuProductKey.Text = "Licence ID and Key";
            this.mnuProductKey.Click += new System.EventHandler(this.mnuProductKey_Click);

            // mnuAddPc
            this.mnuAddPc.Name = "mnuAddPc";
            this.mnuAddPc.Text = "Add This Computer";
            this.mnuAddPc.Click += new System.EventHandler(this.mnuAddPc_Click);

            // mnuHelp
            this.mnuHelp.DropDownItems.AddRange(new ToolStripItem[] { this.mnuVideoTutorials, this.mnuSearchTips, this.mnuWhatsNew, this.mnuCheckUpdates });
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Text = "&Help";

            // mnuVideoTutorials
            this.mnuVideoTutorials.Name = "mnuVideoTutorials";
            this.mnuVideoTutorials.Text = "Video Tutorials";
            this.mnuVideoTutorials.Click += new System.EventHandler(this.mnuVideoTutorials_Click);

            // mnuSearchTips
            this.mnuSearchTips.DropDownItems.AddRange(new ToolStripItem[] { this.mnuBankSuspenseTips, this.mnuImportReviewTips });
            this.mnuSearchTips.Name = "mnuSearchTips";
            this.mnuSearchTips.Text = "Search Tips";

            // mnuBankSuspenseTips
            this.mnuBankSuspenseTips.Name = "mnuBankSuspenseTips";
            this.mnuBankSuspenseTips.Text = "Bank Suspense Search";
            this.mnuBankSuspenseTips.Click += new System.EventHandler(this.mnuBankSuspenseTips_Click);

            // mnuImportReviewTips
            this.mnuImportReviewTips.Name = "mnuImportReviewTips";
            this.mnuImportReviewTips.Text = "Import Review Search";
            this.mnuImportReviewTips.Click += new System.EventHandler(this.mnuImportReviewTips_Click);

            // mnuWhatsNew
            this.mnuWhatsNew.Name = "mnuWhatsNew";
            this.mnuWhatsNew.Text = "What's New";
            this.mnuWhatsNew.Click += new System.EventHandler(this.mnuWhatsNew_Click);

            // mnuCheckUpdates
            this.mnuCheckUpdates.Name = "mnuCheckUpdates";
            this.mnuCheckUpdates.Text = "Check for Updates";
            this.mnuCheckUpdates.Click += new System.EventHandler(this.mnuCheckUpdates_Click);

            // pnlHeader
            this.pnlHeader.BackColor = Color.White;
            this.pnlHeader.Controls.Add(this.lblAppTitle);
            this.pnlHeader.Controls.Add(this.lblVersion);
            this.pnlHeader.Controls.Add(this.lblCompany);
            this.pnlHeader.Controls.Add(this.cmbCompany);
            this.pnlHeader.Controls.Add(this.lblTallyStatus);
            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new Size(900, 70);
            this.pnlHeader.TabIndex = 1;

            // lblAppTitle
            this.lblAppTitle.AutoSize = true;
            this.lblAppTitle.Font = new Font("Segoe UI", 16.2F, FontStyle.Bold);
            this.lblAppTitle.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblAppTitle.Location = new Point(20, 10);
            this.lblAppTitle.Name = "lblAppTitle";
            this.lblAppTitle.TabIndex = 0;
            this.lblAppTitle.Text = "Excel To Tally";

            // lblVersion
            this.lblVersion.AutoSize = true;
            this.lblVersion.Font = new Font("Segoe UI", 9F);
            this.lblVersion.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblVersion.Location = new Point(22, 44);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.TabIndex = 1;

            // lblCompany
            this.lblCompany.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblCompany.AutoSize = true;
            this.lblCompany.Font = new Font("Segoe UI", 9.75F);
            this.lblCompany.Location = new Point(480, 16);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.TabIndex = 2;
            this.lblCompany.Text = "Tally company";

            // cmbCompany
            this.cmbCompany.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmbCompany.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbCompany.Font = new Font("Segoe UI", 9.75F);
            this.cmbCompany.Location = new Point(580, 12);
            this.cmbCompany.Name = "cmbCompany";
            this.cmbCompany.Size = new Size(300, 25);
            this.cmbCompany.TabIndex = 3;
            this.cmbCompany.SelectedIndexChanged += new System.EventHandler(this.cmbCompany_SelectedIndexChanged);

            // lblTallyStatus
            this.lblTallyStatus.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblTallyStatus.AutoSize = true;
            this.lblTallyStatus.Font = new Font("Segoe UI", 9F);
            this.lblTallyStatus.Location = new Point(580, 44);
            this.lblTallyStatus.Name = "lblTallyStatus";
            this.lblTallyStatus.TabIndex = 4;
            this.lblTallyStatus.Click += new System.EventHandler(this.lblTallyStatus_Click);

            // lblLicence
            this.lblLicence.Dock = DockStyle.Top;
            this.lblLicence.Font = new Font("Segoe UI", 9.75F);
            this.lblLicence.Name = "lblLicence";
            this.lblLicence.Padding = new Padding(20, 0, 20, 0);
            this.lblLicence.Size = new Size(900, 28);
            this.lblLicence.TabIndex = 2;
            this.lblLicence.TextAlign = ContentAlignment.MiddleLeft;

            // pnlBody
            this.pnlBody.Controls.Add(this.grpQuickLinks);
            this.pnlBody.Controls.Add(this.tlpHubs);
            this.pnlBody.Dock = DockStyle.Fill;
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Padding = new Padding(16, 8, 16, 16);
            this.pnlBody.TabIndex = 3;

            // tlpHubs
            this.tlpHubs.ColumnCount = 4;
            this.tlpHubs.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tlpHubs.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tlpHubs.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tlpHubs.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tlpHubs.Controls.Add(this.btnSalesPurchase, 0, 0);
            this.tlpHubs.Controls.Add(this.btnCreditDebitNote, 1, 0);
            this.tlpHubs.Controls.Add(this.btnReceiptPayment, 2, 0);
            this.tlpHubs.Controls.Add(this.btnLedger, 3, 0);
            this.tlpHubs.Controls.Add(this.btnInventory, 0, 1);
            this.tlpHubs.Controls.Add(this.btnBankOperations, 1, 1);
            this.tlpHubs.Controls.Add(this.btnGstOperations, 2, 1);
            this.tlpHubs.Controls.Add(this.btnDataTools, 3, 1);
            this.tlpHubs.Controls.Add(this.btnSmartEntries, 0, 2);
            this.tlpHubs.Controls.Add(this.btnIntegration, 1, 2);
            this.tlpHubs.Controls.Add(this.btnSmartImport, 2, 2);
            this.tlpHubs.SetColumnSpan(this.btnSmartImport, 2);
            this.tlpHubs.Dock = DockStyle.Top;
            this.tlpHubs.Name = "tlpHubs";
            this.tlpHubs.RowCount = 3;
            this.tlpHubs.RowStyles.Add(new RowStyle(SizeType.Absolute, 72F));
            this.tlpHubs.RowStyles.Add(new RowStyle(SizeType.Absolute, 72F));
            this.tlpHubs.RowStyles.Add(new RowStyle(SizeType.Absolute, 72F));
            this.tlpHubs.Size = new Size(868, 216);
            this.tlpHubs.TabIndex = 0;

            // btnSalesPurchase
            this.btnSalesPurchase.BackColor = Color.White;
            this.btnSalesPurchase.Cursor = Cursors.Hand;
            this.btnSalesPurchase.Dock = DockStyle.Fill;
            this.btnSalesPurchase.FlatAppearance.BorderColor = Color.FromArgb(206, 212, 218);
            this.btnSalesPurchase.FlatStyle = FlatStyle.Flat;
            this.btnSalesPurchase.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            this.btnSalesPurchase.ForeColor = Color.FromArgb(52, 58, 64);
            this.btnSalesPurchase.Margin = new Padding(6);
            this.btnSalesPurchase.Name = "btnSalesPurchase";
            this.btnSalesPurchase.TabIndex = 0;
            this.btnSalesPurchase.Text = "Sales && Purchase";
            this.btnSalesPurchase.UseVisualStyleBackColor = false;
            this.btnSalesPurchase.Click += new System.EventHandler(this.btnSalesPurchase_Click);

            // btnCreditDebitNote
            this.btnCreditDebitNote.BackColor = Color.White;
            this.btnCreditDebitNote.Cursor = Cursors.Hand;
            this.btnCreditDebitNote.Dock = DockStyle.Fill;
            this.btnCreditDebitNote.FlatAppearance.BorderColor = Color.FromArgb(206, 212, 218);
            this.btnCreditDebitNote.FlatStyle = FlatStyle.Flat;
            this.btnCreditDebitNote.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            this.btnCreditDebitNote.ForeColor = Color.FromArgb(52, 58, 64);
            this.btnCreditDebitNote.Margin = new Padding(6);
            this.btnCreditDebitNote.Name = "btnCreditDebitNote";
            this.btnCreditDebitNote.TabIndex = 1;
            this.btnCreditDebitNote.Text = "Credit && Debit Notes";
            this.btnCreditDebitNote.UseVisualStyleBackColor = false;
            this.btnCreditDebitNote.Click += new System.EventHandler(this.btnCreditDebitNote_Click);

            // btnReceiptPayment
            this.btnReceiptPayment.BackColor = Color.White;
            this.btnReceiptPayment.Cursor = Cursors.Hand;
            this.btnReceiptPayment.Dock = DockStyle.Fill;
            this.btnReceiptPayment.FlatAppearance.BorderColor = Color.FromArgb(206, 212, 218);
            this.btnReceiptPayment.FlatStyle = FlatStyle.Flat;
            this.btnReceiptPayment.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            this.btnReceiptPayment.ForeColor = Color.FromArgb(52, 58, 64);
            this.btnReceiptPayment.Margin = new Padding(6);
            this.btnReceiptPayment.Name = "btnReceiptPayment";
            this.btnReceiptPayment.TabIndex = 2;
            this.btnReceiptPayment.Text = "Receipt && Payment";
            this.btnReceiptPayment.UseVisualStyleBackColor = false;
            this.btnReceiptPayment.Click += new System.EventHandler(this.btnReceiptPayment_Click);

            // btnLedger
            this.btnLedger.BackColor = Color.White;
            this.btnLedger.Cursor = Cursors.Hand;
            this.btnLedger.Dock = DockStyle.Fill;
            this.btnLedger.FlatAppearance.BorderColor = Color.FromArgb(206, 212, 218);
            this.btnLedger.FlatStyle = FlatStyle.Flat;
            this.btnLedger.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            this.btnLedger.ForeColor = Color.FromArgb(52, 58, 64);
            this.btnLedger.Margin = new Padding(6);
            this.btnLedger.Name = "btnLedger";
            this.btnLedger.TabIndex = 3;
            this.btnLedger.Text = "Ledgers";
            this.btnLedger.UseVisualStyleBackColor = false;
            this.btnLedger.Click += new System.EventHandler(this.btnLedger_Click);

            // btnInventory
            this.btnInventory.BackColor = Color.White;
            this.btnInventory.Cursor = Cursors.Hand;
            this.btnInventory.Dock = DockStyle.Fill;
            this.btnInventory.FlatAppearance.BorderColor = Color.FromArgb(206, 212, 218);
            this.btnInventory.FlatStyle = FlatStyle.Flat;
            this.btnInventory.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            this.btnInventory.ForeColor = Color.FromArgb(52, 58, 64);
            this.btnInventory.Margin = new Padding(6);
            this.btnInventory.Name = "btnInventory";
            this.btnInventory.TabIndex = 4;
            this.btnInventory.Text = "Inventory";
            this.btnInventory.UseVisualStyleBackColor = false;
            this.btnInventory.Click += new System.EventHandler(this.btnInventory_Click);

            // btnBankOperations
            this.btnBankOperations.BackColor = Color.White;
            this.btnBankOperations.Cursor = Cursors.Hand;
            this.btnBankOperations.Dock = DockStyle.Fill;
            this.btnBankOperations.FlatAppearance.BorderColor = Color.FromArgb(206, 212, 218);
            this.btnBankOperations.FlatStyle = FlatStyle.Flat;
            this.btnBankOperations.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            this.btnBankOperations.ForeColor = Color.FromArgb(52, 58, 64);
            this.btnBankOperations.Margin = new Padding(6);
            this.btnBankOperations.Name = "btnBankOperations";
            this.btnBankOperations.TabIndex = 5;
            this.btnBankOperations.Text = "Bank";
            this.btnBankOperations.UseVisualStyleBackColor = false;
            this.btnBankOperations.Click += new System.EventHandler(this.btnBankOperations_Click);

            // btnGstOperations
            this.btnGstOperations.BackColor = Color.White;
            this.btnGstOperations.Cursor = Cursors.Hand;
            this.btnGstOperations.Dock = DockStyle.Fill;
            this.btnGstOperations.FlatAppearance.BorderColor = Color.FromArgb(206, 212, 218);
            this.btnGstOperations.FlatStyle = FlatStyle.Flat;
            this.btnGstOperations.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            this.btnGstOperations.ForeColor = Color.FromArgb(52, 58, 64);
            this.btnGstOperations.Margin = new Padding(6);
            this.btnGstOperations.Name = "btnGstOperations";
            this.btnGstOperations.TabIndex = 6;
            this.btnGstOperations.Text = "GST";
            this.btnGstOperations.UseVisualStyleBackColor = false;
            this.btnGstOperations.Click += new System.EventHandler(this.btnGstOperations_Click);

            // btnDataTools
            this.btnDataTools.BackColor = Color.White;
            this.btnDataTools.Cursor = Cursors.Hand;
            this.btnDataTools.Dock = DockStyle.Fill;
            this.btnDataTools.FlatAppearance.BorderColor = Color.FromArgb(206, 212, 218);
            this.btnDataTools.FlatStyle = FlatStyle.Flat;
            this.btnDataTools.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            this.btnDataTools.ForeColor = Color.FromArgb(52, 58, 64);
            this.btnDataTools.Margin = new Padding(6);
            this.btnDataTools.Name = "btnDataTools";
            this.btnDataTools.TabIndex = 7;
            this.btnDataTools.Text = "Data Tools";
            this.btnDataTools.UseVisualStyleBackColor = false;
            this.btnDataTools.Click += new System.EventHandler(this.btnDataTools_Click);

            // btnSmartEntries
            this.btnSmartEntries.BackColor = Color.White;
            this.btnSmartEntries.Cursor = Cursors.Hand;
            this.btnSmartEntries.Dock = DockStyle.Fill;
            this.btnSmartEntries.FlatAppearance.BorderColor = Color.FromArgb(206, 212, 218);
            this.btnSmartEntries.FlatStyle = FlatStyle.Flat;
            this.btnSmartEntries.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            this.btnSmartEntries.ForeColor = Color.FromArgb(52, 58, 64);
            this.btnSmartEntries.Margin = new Padding(6);
            this.btnSmartEntries.Name = "btnSmartEntries";
            this.btnSmartEntries.TabIndex = 8;
            this.btnSmartEntries.Text = "Smart Entries";
            this.btnSmartEntries.UseVisualStyleBackColor = false;
            this.btnSmartEntries.Click += new System.EventHandler(this.btnSmartEntries_Click);

            // btnIntegration
            this.btnIntegration.BackColor = Color.White;
            this.btnIntegration.Cursor = Cursors.Hand;
            this.btnIntegration.Dock = DockStyle.Fill;
            this.btnIntegration.FlatAppearance.BorderColor = Color.FromArgb(206, 212, 218);
            this.btnIntegration.FlatStyle = FlatStyle.Flat;
            this.btnIntegration.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            this.btnIntegration.ForeColor = Color.FromArgb(52, 58, 64);
            this.btnIntegration.Margin = new Padding(6);
            this.btnIntegration.Name = "btnIntegration";
            this.btnIntegration.TabIndex = 9;
            this.btnIntegration.Text = "Integration";
            this.btnIntegration.UseVisualStyleBackColor = false;
            this.btnIntegration.Click += new System.EventHandler(this.btnIntegration_Click);

            // btnSmartImport
            this.btnSmartImport.Dock = DockStyle.Fill;
            this.btnSmartImport.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.btnSmartImport.Margin = new Padding(6);
            this.btnSmartImport.Name = "btnSmartImport";
            this.btnSmartImport.TabIndex = 10;
            this.btnSmartImport.Text = "Smart Excel Import";
            this.btnSmartImport.Click += new System.EventHandler(this.btnSmartImport_Click);

            // grpQuickLinks
            this.grpQuickLinks.Controls.Add(this.flpQuickLinks);
            this.grpQuickLinks.Dock = DockStyle.Fill;
            this.grpQuickLinks.Font = new Font("Segoe UI", 9.75F);
            this.grpQuickLinks.Name = "grpQuickLinks";
            this.grpQuickLinks.Padding = new Padding(8);
            this.grpQuickLinks.TabIndex = 1;
            this.grpQuickLinks.TabStop = false;
            this.grpQuickLinks.Text = "Quick Links";

            // flpQuickLinks
            this.flpQuickLinks.AutoScroll = true;
            this.flpQuickLinks.Dock = DockStyle.Fill;
            this.flpQuickLinks.Name = "flpQuickLinks";
            this.flpQuickLinks.TabIndex = 0;

            // ctxQuickLink
            this.ctxQuickLink.Items.AddRange(new ToolStripItem[] { this.mnuQuickLinkChange, this.mnuQuickLinkRemove });
            this.ctxQuickLink.Name = "ctxQuickLink";

            // mnuQuickLinkChange
            this.mnuQuickLinkChange.Name = "mnuQuickLinkChange";
            this.mnuQuickLinkChange.Text = "Change...";
            this.mnuQuickLinkChange.Click += new System.EventHandler(this.mnuQuickLinkChange_Click);

            // mnuQuickLinkRemove
            this.mnuQuickLinkRemove.Name = "mnuQuickLinkRemove";
            this.mnuQuickLinkRemove.Text = "Remove";
            this.mnuQuickLinkRemove.Click += new System.EventHandler(this.mnuQuickLinkRemove_Click);

            // frmDashboard
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(240, 248, 255);
            this.ClientSize = new Size(900, 640);
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.lblLicence);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.menuMain);
            this.MainMenuStrip = this.menuMain;
            this.MinimumSize = new Size(820, 560);
            this.Name = "frmDashboard";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Excel To Tally";
            this.FormClosing += new FormClosingEventHandler(this.frmDashboard_FormClosing);
            this.Load += new System.EventHandler(this.frmDashboard_Load);
            this.Shown += new System.EventHandler(this.frmDashboard_Shown);

            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.tlpHubs.ResumeLayout(false);
            this.grpQuickLinks.ResumeLayout(false);
            this.ctxQuickLink.ResumeLayout(false);
            this.pnlBody.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
