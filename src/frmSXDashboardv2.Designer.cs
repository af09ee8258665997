namespace ExcelToTally
{
    partial class frmSXDashboardv2
    {
        private System.Windows.Forms.MenuStrip mnuMain;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuWhatsNew;
        private System.Windows.Forms.ToolStripMenuItem mnuInstall;
        private System.Windows.Forms.ToolStripMenuItem mnuSettings;
        private System.Windows.Forms.ToolStripMenuItem openUVQSMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendFeedbackMenuItem;
        private System.Windows.Forms.ComboBox cmbSalesCompanyname;
        private System.Windows.Forms.Label lblTallyStatus;
        private System.Windows.Forms.Label lblUserId;
        private System.Windows.Forms.Label lblCreditBalance;
        private System.Windows.Forms.Label lblExcelCapability;
        private System.Windows.Forms.Button btnBuyCredits;
        private System.Windows.Forms.Panel pnlUploadArea;
        private System.Windows.Forms.TableLayoutPanel tlpStatements;
        private System.Windows.Forms.Panel pnlStatementsArea;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDocumentId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFileType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSize;
        private System.Windows.Forms.FlowLayoutPanel flpPager;
        private System.Windows.Forms.FlowLayoutPanel flpImportButtons;
        private System.Windows.Forms.Button btnImportSelected;
        private System.Windows.Forms.Button btnCustomImport;
        private System.Windows.Forms.LinkLabel lnkVisitDravivia;
        private System.Windows.Forms.Timer progressPulse;
        private System.Windows.Forms.Timer conversionPollTimer;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mnuMain = new System.Windows.Forms.MenuStrip();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWhatsNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInstall = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.openUVQSMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendFeedbackMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlRoot = new System.Windows.Forms.Panel();
            this.tlpRoot = new System.Windows.Forms.TableLayoutPanel();
            this.flpHeader = new System.Windows.Forms.FlowLayoutPanel();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.flpHeaderDetails = new System.Windows.Forms.FlowLayoutPanel();
            this.lblCompanyCaption = new System.Windows.Forms.Label();
            this.cmbSalesCompanyname = new System.Windows.Forms.ComboBox();
            this.lblTallyStatus = new System.Windows.Forms.Label();
            this.lblAccountCaption = new System.Windows.Forms.Label();
            this.lblAccount = new System.Windows.Forms.Label();
            this.lblUserId = new System.Windows.Forms.Label();
            this.lblCreditBalance = new System.Windows.Forms.Label();
            this.lblExcelCapability = new System.Windows.Forms.Label();
            this.btnBuyCredits = new System.Windows.Forms.Button();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.tlpBody = new System.Windows.Forms.TableLayoutPanel();
            this.tlpLeft = new System.Windows.Forms.TableLayoutPanel();
            this.cardUpload = new RoundedPanel();
            this.tlpUpload = new System.Windows.Forms.TableLayoutPanel();
            this.lblUploadTitle = new System.Windows.Forms.Label();
            this.lblUploadSubtitle = new System.Windows.Forms.Label();
            this.lblSourceCaption = new System.Windows.Forms.Label();
            this.rbPdfSource = new System.Windows.Forms.RadioButton();
            this.rbExcelSource = new System.Windows.Forms.RadioButton();
            this.pnlUploadArea = new System.Windows.Forms.Panel();
            this.cardDropZone = new System.Windows.Forms.Panel();
            this.tlpDropZoneContent = new System.Windows.Forms.TableLayoutPanel();
            this.lblLeftTitle = new System.Windows.Forms.Label();
            this.lblPickOrDrop = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblPickOpenFile = new System.Windows.Forms.Label();
            this.flpOpenFiles = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlStatus = new System.Windows.Forms.Panel();
            this.tlpStatus = new System.Windows.Forms.TableLayoutPanel();
            this.lblStatusMessage = new System.Windows.Forms.Label();
            this.progressBarImport = new System.Windows.Forms.ProgressBar();
            this.lblDetail = new System.Windows.Forms.Label();
            this.btnCanRetry = new System.Windows.Forms.Button();
            this.lnkStatusHelp = new System.Windows.Forms.LinkLabel();
            this.flpWorkButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnPending = new System.Windows.Forms.Button();
            this.btnRecent = new System.Windows.Forms.Button();
            this.cardStatements = new RoundedPanel();
            this.tlpStatements = new System.Windows.Forms.TableLayoutPanel();
            this.lblStatementsTitle = new System.Windows.Forms.Label();
            this.btnRefreshStatements = new System.Windows.Forms.Button();
            this.lblStatementsSubtitle = new System.Windows.Forms.Label();
            this.pnlStatementsArea = new System.Windows.Forms.Panel();
            this.dgvStatements = new System.Windows.Forms.DataGridView();
            this.colDocumentId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFileType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPages = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblNoStatements = new System.Windows.Forms.Label();
            this.flpPager = new System.Windows.Forms.FlowLayoutPanel();
            this.btnPrevPage = new System.Windows.Forms.Button();
            this.lblPageInfo = new System.Windows.Forms.Label();
            this.btnNextPage = new System.Windows.Forms.Button();
            this.flpImportButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnImportSelected = new System.Windows.Forms.Button();
            this.btnCustomImport = new System.Windows.Forms.Button();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.lblVersion = new System.Windows.Forms.Label();
            this.flpFooterLinks = new System.Windows.Forms.FlowLayoutPanel();
            this.btnSignOut = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnSettings = new System.Windows.Forms.Button();
            this.btnSupport = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.lnkVisitDravivia = new System.Windows.Forms.LinkLabel();
            this._updateStatusHideTimer = new System.Windows.Forms.Timer(this.components);
            this.progressPulse = new System.Windows.Forms.Timer(this.components);
            this.conversionPollTimer = new System.Windows.Forms.Timer(this.components);
            this.mnuMain.SuspendLayout();
            this.pnlRoot.SuspendLayout();
            this.tlpRoot.SuspendLayout();
            this.flpHeader.SuspendLayout();
            this.flpHeaderDetails.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.tlpBody.SuspendLayout();
            this.tlpLeft.SuspendLayout();
            this.cardUpload.SuspendLayout();
            this.tlpUpload.SuspendLayout();
            this.pnlUploadArea.SuspendLayout();
            this.cardDropZone.SuspendLayout();
            this.tlpDropZoneContent.SuspendLayout();
            this.pnlStatus.SuspendLayout();
            this.tlpStatus.SuspendLayout();
            this.flpWorkButtons.SuspendLayout();
            this.cardStatements.SuspendLayout();
            this.tlpStatements.SuspendLayout();
            this.pnlStatementsArea.SuspendLayout();
            this.flpPager.SuspendLayout();
            this.flpImportButtons.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.flpFooterLinks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStatements)).BeginInit();
            this.SuspendLayout();
            // 
            // mnuMain
            // 
            this.mnuMain.BackColor = System.Drawing.Color.White;
            this.mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHelp});
            this.mnuMain.Location = new System.Drawing.Point(0, 0);
            this.mnuMain.Name = "mnuMain";
            this.mnuMain.Size = new System.Drawing.Size(1180, 24);
            this.mnuMain.Text = "Menu";
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuWhatsNew,
            this.mnuInstall,
            this.mnuSettings,
            this.openUVQSMenuItem,
            this.sendFeedbackMenuItem});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Text = "&Help";
            // 
            // mnuWhatsNew
            // 
            this.mnuWhatsNew.Name = "mnuWhatsNew";
            this.mnuWhatsNew.Text = "What's new";
            this.mnuWhatsNew.Click += new System.EventHandler(this.mnuWhatsNew_Click);
            // 
            // mnuInstall
            // 
            this.mnuInstall.Name = "mnuInstall";
            this.mnuInstall.Text = "Install the latest version";
            this.mnuInstall.Click += new System.EventHandler(this.mnuInstall_Click);
            // 
            // mnuSettings
            // 
            this.mnuSettings.Name = "mnuSettings";
            this.mnuSettings.Text = "Settings";
            this.mnuSettings.Click += new System.EventHandler(this.mnuSettings_Click);
            // 
            // openUVQSMenuItem
            // 
            this.openUVQSMenuItem.Name = "openUVQSMenuItem";
            this.openUVQSMenuItem.Text = "Remote support (UltraViewer)";
            this.openUVQSMenuItem.Click += new System.EventHandler(this.openUVQSMenuItem_Click);
            // 
            // sendFeedbackMenuItem
            // 
            this.sendFeedbackMenuItem.Name = "sendFeedbackMenuItem";
            this.sendFeedbackMenuItem.Text = "Send feedback";
            this.sendFeedbackMenuItem.Click += new System.EventHandler(this.sendFeedbackMenuItem_Click);
            // 
            // pnlRoot
            // 
            this.pnlRoot.Controls.Add(this.tlpRoot);
            this.pnlRoot.BackColor = System.Drawing.Color.FromArgb(243, 244, 246);
            this.pnlRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRoot.Name = "pnlRoot";
            this.pnlRoot.Padding = new System.Windows.Forms.Padding(12);
            // 
            // tlpRoot
            // 
            this.tlpRoot.ColumnCount = 1;
            this.tlpRoot.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRoot.Controls.Add(this.flpHeader, 0, 0);
            this.tlpRoot.Controls.Add(this.pnlBody, 0, 1);
            this.tlpRoot.Controls.Add(this.pnlFooter, 0, 2);
            this.tlpRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpRoot.Name = "tlpRoot";
            this.tlpRoot.RowCount = 3;
            this.tlpRoot.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpRoot.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRoot.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            // 
            // flpHeader
            // 
            this.flpHeader.AutoSize = true;
            this.flpHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpHeader.Controls.Add(this.picLogo);
            this.flpHeader.Controls.Add(this.flpHeaderDetails);
            this.flpHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpHeader.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.flpHeader.Name = "flpHeader";
            // 
            // picLogo
            // 
            this.picLogo.Image = global::ExcelToTally.Properties.Resources.icon.ToBitmap();
            this.picLogo.Margin = new System.Windows.Forms.Padding(0, 0, 8, 0);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(32, 32);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLogo.TabStop = false;
            // 
            // flpHeaderDetails
            // 
            this.flpHeaderDetails.AutoSize = true;
            this.flpHeaderDetails.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpHeaderDetails.Controls.Add(this.lblCompanyCaption);
            this.flpHeaderDetails.Controls.Add(this.cmbSalesCompanyname);
            this.flpHeaderDetails.Controls.Add(this.lblTallyStatus);
            this.flpHeaderDetails.Controls.Add(this.lblAccountCaption);
            this.flpHeaderDetails.Controls.Add(this.lblAccount);
            this.flpHeaderDetails.Controls.Add(this.lblUserId);
            this.flpHeaderDetails.Controls.Add(this.lblCreditBalance);
            this.flpHeaderDetails.Controls.Add(this.lblExcelCapability);
            this.flpHeaderDetails.Controls.Add(this.btnBuyCredits);
            this.flpHeaderDetails.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.flpHeaderDetails.Name = "flpHeaderDetails";
            // 
            // lblCompanyCaption
            // 
            this.lblCompanyCaption.AutoSize = true;
            this.lblCompanyCaption.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblCompanyCaption.ForeColor = System.Drawing.Color.FromArgb(73, 80, 87);
            this.lblCompanyCaption.Margin = new System.Windows.Forms.Padding(0, 6, 4, 0);
            this.lblCompanyCaption.Name = "lblCompanyCaption";
            this.lblCompanyCaption.TabIndex = 0;
            this.lblCompanyCaption.Text = "Company:";
            // 
            // cmbSalesCompanyname
            // 
            this.cmbSalesCompanyname.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSalesCompanyname.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.cmbSalesCompanyname.Margin = new System.Windows.Forms.Padding(0, 2, 8, 0);
            this.cmbSalesCompanyname.Name = "cmbSalesCompanyname";
            this.cmbSalesCompanyname.TabIndex = 1;
            this.cmbSalesCompanyname.Size = new System.Drawing.Size(220, 23);
            this.cmbSalesCompanyname.SelectedIndexChanged += new System.EventHandler(this.OnCompanyChanged);
            // 
            // lblTallyStatus
            // 
            this.lblTallyStatus.AutoSize = true;
            this.lblTallyStatus.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblTallyStatus.ForeColor = System.Drawing.Color.FromArgb(134, 142, 150);
            this.lblTallyStatus.Margin = new System.Windows.Forms.Padding(0, 6, 24, 0);
            this.lblTallyStatus.Name = "lblTallyStatus";
            this.lblTallyStatus.TabIndex = 2;
            this.lblTallyStatus.Text = "";
            this.lblTallyStatus.Click += new System.EventHandler(this.OpenTallySettings);
            // 
            // lblAccountCaption
            // 
            this.lblAccountCaption.AutoSize = true;
            this.lblAccountCaption.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblAccountCaption.ForeColor = System.Drawing.Color.FromArgb(73, 80, 87);
            this.lblAccountCaption.Margin = new System.Windows.Forms.Padding(0, 6, 4, 0);
            this.lblAccountCaption.Name = "lblAccountCaption";
            this.lblAccountCaption.TabIndex = 3;
            this.lblAccountCaption.Text = "Dravivia:";
            // 
            // lblAccount
            // 
            this.lblAccount.AutoSize = true;
            this.lblAccount.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblAccount.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblAccount.Margin = new System.Windows.Forms.Padding(0, 6, 12, 0);
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.TabIndex = 4;
            this.lblAccount.Text = "Sign in to see your converted statements";
            // 
            // lblUserId
            // 
            this.lblUserId.AutoSize = true;
            this.lblUserId.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblUserId.ForeColor = System.Drawing.Color.FromArgb(73, 80, 87);
            this.lblUserId.Margin = new System.Windows.Forms.Padding(0, 3, 6, 0);
            this.lblUserId.Name = "lblUserId";
            this.lblUserId.TabIndex = 5;
            this.lblUserId.Text = "";
            this.lblUserId.BackColor = System.Drawing.Color.FromArgb(241, 245, 249);
            this.lblUserId.Padding = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.lblUserId.Visible = false;
            // 
            // lblCreditBalance
            // 
            this.lblCreditBalance.AutoSize = true;
            this.lblCreditBalance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblCreditBalance.ForeColor = System.Drawing.Color.FromArgb(73, 80, 87);
            this.lblCreditBalance.Margin = new System.Windows.Forms.Padding(0, 3, 6, 0);
            this.lblCreditBalance.Name = "lblCreditBalance";
            this.lblCreditBalance.TabIndex = 6;
            this.lblCreditBalance.Text = "";
            this.lblCreditBalance.BackColor = System.Drawing.Color.FromArgb(241, 245, 249);
            this.lblCreditBalance.Padding = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.lblCreditBalance.Visible = false;
            // 
            // lblExcelCapability
            // 
            this.lblExcelCapability.AutoSize = true;
            this.lblExcelCapability.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblExcelCapability.ForeColor = System.Drawing.Color.FromArgb(73, 80, 87);
            this.lblExcelCapability.Margin = new System.Windows.Forms.Padding(0, 3, 6, 0);
            this.lblExcelCapability.Name = "lblExcelCapability";
            this.lblExcelCapability.TabIndex = 7;
            this.lblExcelCapability.Text = "";
            this.lblExcelCapability.BackColor = System.Drawing.Color.FromArgb(241, 245, 249);
            this.lblExcelCapability.Padding = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.lblExcelCapability.Visible = false;
            // 
            // btnBuyCredits
            // 
            this.btnBuyCredits.AutoSize = true;
            this.btnBuyCredits.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBuyCredits.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBuyCredits.BackColor = System.Drawing.Color.FromArgb(37, 99, 235);
            this.btnBuyCredits.ForeColor = System.Drawing.Color.White;
            this.btnBuyCredits.FlatAppearance.BorderSize = 0;
            this.btnBuyCredits.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnBuyCredits.Name = "btnBuyCredits";
            this.btnBuyCredits.TabIndex = 8;
            this.btnBuyCredits.Text = "Buy credits";
            this.btnBuyCredits.UseVisualStyleBackColor = false;
            this.btnBuyCredits.Click += new System.EventHandler(this.OnBuyCreditsClick);
            this.btnBuyCredits.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.btnBuyCredits.Visible = false;
            // 
            // pnlBody
            // 
            this.pnlBody.Controls.Add(this.tlpBody);
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBody.Name = "pnlBody";
            // 
            // tlpBody
            // 
            this.tlpBody.ColumnCount = 2;
            this.tlpBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tlpBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tlpBody.Controls.Add(this.tlpLeft, 0, 0);
            this.tlpBody.Controls.Add(this.cardStatements, 1, 0);
            this.tlpBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBody.Name = "tlpBody";
            this.tlpBody.RowCount = 1;
            this.tlpBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // tlpLeft
            // 
            this.tlpLeft.ColumnCount = 1;
            this.tlpLeft.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLeft.Controls.Add(this.cardUpload, 0, 0);
            this.tlpLeft.Controls.Add(this.flpWorkButtons, 0, 1);
            this.tlpLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLeft.Margin = new System.Windows.Forms.Padding(0, 0, 12, 0);
            this.tlpLeft.Name = "tlpLeft";
            this.tlpLeft.RowCount = 2;
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            // 
            // cardUpload
            // 
            this.cardUpload.BackColor = System.Drawing.Color.White;
            this.cardUpload.Controls.Add(this.tlpUpload);
            this.cardUpload.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cardUpload.Margin = new System.Windows.Forms.Padding(0);
            this.cardUpload.Name = "cardUpload";
            this.cardUpload.Padding = new System.Windows.Forms.Padding(16);
            // 
            // tlpUpload
            // 
            this.tlpUpload.BackColor = System.Drawing.Color.White;
            this.tlpUpload.ColumnCount = 3;
            this.tlpUpload.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpUpload.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpUpload.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpUpload.Controls.Add(this.lblUploadTitle, 0, 0);
            this.tlpUpload.Controls.Add(this.lblUploadSubtitle, 0, 1);
            this.tlpUpload.Controls.Add(this.lblSourceCaption, 0, 2);
            this.tlpUpload.Controls.Add(this.rbPdfSource, 1, 2);
            this.tlpUpload.Controls.Add(this.rbExcelSource, 2, 2);
            this.tlpUpload.Controls.Add(this.pnlUploadArea, 0, 3);
            this.tlpUpload.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpUpload.Name = "tlpUpload";
            this.tlpUpload.RowCount = 4;
            this.tlpUpload.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpUpload.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpUpload.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpUpload.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpUpload.SetColumnSpan(this.lblUploadTitle, 3);
            this.tlpUpload.SetColumnSpan(this.lblUploadSubtitle, 3);
            this.tlpUpload.SetColumnSpan(this.pnlUploadArea, 3);
            // 
            // lblUploadTitle
            // 
            this.lblUploadTitle.AutoSize = true;
            this.lblUploadTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblUploadTitle.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblUploadTitle.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.lblUploadTitle.Name = "lblUploadTitle";
            this.lblUploadTitle.TabIndex = 9;
            this.lblUploadTitle.Text = "Convert a bank statement";
            // 
            // lblUploadSubtitle
            // 
            this.lblUploadSubtitle.AutoSize = true;
            this.lblUploadSubtitle.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblUploadSubtitle.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblUploadSubtitle.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.lblUploadSubtitle.Name = "lblUploadSubtitle";
            this.lblUploadSubtitle.TabIndex = 10;
            this.lblUploadSubtitle.Text = "Dravivia reads your PDF or Excel statement and gets it ready for Tally.";
            // 
            // lblSourceCaption
            // 
            this.lblSourceCaption.AutoSize = true;
            this.lblSourceCaption.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblSourceCaption.ForeColor = System.Drawing.Color.FromArgb(73, 80, 87);
            this.lblSourceCaption.Margin = new System.Windows.Forms.Padding(0, 4, 8, 6);
            this.lblSourceCaption.Name = "lblSourceCaption";
            this.lblSourceCaption.TabIndex = 11;
            this.lblSourceCaption.Text = "Statement type:";
            // 
            // rbPdfSource
            // 
            this.rbPdfSource.AutoSize = true;
            this.rbPdfSource.Checked = true;
            this.rbPdfSource.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.rbPdfSource.Margin = new System.Windows.Forms.Padding(0, 2, 12, 6);
            this.rbPdfSource.Name = "rbPdfSource";
            this.rbPdfSource.TabIndex = 12;
            this.rbPdfSource.Text = "PDF";
            this.rbPdfSource.CheckedChanged += new System.EventHandler(this.rbSource_CheckedChanged);
            // 
            // rbExcelSource
            // 
            this.rbExcelSource.AutoSize = true;
            this.rbExcelSource.Checked = false;
            this.rbExcelSource.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.rbExcelSource.Margin = new System.Windows.Forms.Padding(0, 2, 12, 6);
            this.rbExcelSource.Name = "rbExcelSource";
            this.rbExcelSource.TabIndex = 13;
            this.rbExcelSource.Text = "Excel";
            this.rbExcelSource.CheckedChanged += new System.EventHandler(this.rbSource_CheckedChanged);
            // 
            // pnlUploadArea
            // 
            this.pnlUploadArea.Controls.Add(this.cardDropZone);
            this.pnlUploadArea.Controls.Add(this.pnlStatus);
            this.pnlUploadArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlUploadArea.Margin = new System.Windows.Forms.Padding(0);
            this.pnlUploadArea.Name = "pnlUploadArea";
            // 
            // cardDropZone
            // 
            this.cardDropZone.AllowDrop = true;
            this.cardDropZone.BackColor = System.Drawing.Color.FromArgb(248, 250, 252);
            this.cardDropZone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cardDropZone.Controls.Add(this.tlpDropZoneContent);
            this.cardDropZone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cardDropZone.Name = "cardDropZone";
            this.cardDropZone.DragDrop += new System.Windows.Forms.DragEventHandler(this.DropZone_DragDrop);
            this.cardDropZone.DragEnter += new System.Windows.Forms.DragEventHandler(this.cardDropZone_DragEnter);
            this.cardDropZone.DragLeave += new System.EventHandler(this.cardDropZone_DragLeave);
            this.cardDropZone.Resize += new System.EventHandler(this.cardDropZone_Resize);
            // 
            // tlpDropZoneContent
            // 
            this.tlpDropZoneContent.AutoSize = true;
            this.tlpDropZoneContent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpDropZoneContent.ColumnCount = 1;
            this.tlpDropZoneContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpDropZoneContent.Controls.Add(this.lblLeftTitle, 0, 0);
            this.tlpDropZoneContent.Controls.Add(this.lblPickOrDrop, 0, 1);
            this.tlpDropZoneContent.Controls.Add(this.btnBrowse, 0, 2);
            this.tlpDropZoneContent.Controls.Add(this.lblPickOpenFile, 0, 3);
            this.tlpDropZoneContent.Controls.Add(this.flpOpenFiles, 0, 4);
            this.tlpDropZoneContent.Location = new System.Drawing.Point(60, 60);
            this.tlpDropZoneContent.Name = "tlpDropZoneContent";
            this.tlpDropZoneContent.RowCount = 5;
            this.tlpDropZoneContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpDropZoneContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpDropZoneContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpDropZoneContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpDropZoneContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpDropZoneContent.SizeChanged += new System.EventHandler(this.tlpDropZoneContent_SizeChanged);
            // 
            // lblLeftTitle
            // 
            this.lblLeftTitle.AutoSize = true;
            this.lblLeftTitle.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.lblLeftTitle.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblLeftTitle.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.lblLeftTitle.Name = "lblLeftTitle";
            this.lblLeftTitle.TabIndex = 14;
            this.lblLeftTitle.Text = "Drop your bank statement here";
            this.lblLeftTitle.Anchor = System.Windows.Forms.AnchorStyles.None;
            // 
            // lblPickOrDrop
            // 
            this.lblPickOrDrop.AutoSize = true;
            this.lblPickOrDrop.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblPickOrDrop.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblPickOrDrop.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.lblPickOrDrop.Name = "lblPickOrDrop";
            this.lblPickOrDrop.TabIndex = 15;
            this.lblPickOrDrop.Text = "Drag && drop your bank statement here";
            this.lblPickOrDrop.Anchor = System.Windows.Forms.AnchorStyles.None;
            // 
            // btnBrowse
            // 
            this.btnBrowse.AutoSize = true;
            this.btnBrowse.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowse.BackColor = System.Drawing.Color.FromArgb(37, 99, 235);
            this.btnBrowse.ForeColor = System.Drawing.Color.White;
            this.btnBrowse.FlatAppearance.BorderSize = 0;
            this.btnBrowse.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnBrowse.MinimumSize = new System.Drawing.Size(160, 30);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.TabIndex = 16;
            this.btnBrowse.Text = "Browse for a file…";
            this.btnBrowse.UseVisualStyleBackColor = false;
            this.btnBrowse.Click += new System.EventHandler(this.OpenFileDialogAsync);
            this.btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.None;
            // 
            // lblPickOpenFile
            // 
            this.lblPickOpenFile.AutoSize = true;
            this.lblPickOpenFile.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblPickOpenFile.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblPickOpenFile.Margin = new System.Windows.Forms.Padding(0, 14, 0, 4);
            this.lblPickOpenFile.Name = "lblPickOpenFile";
            this.lblPickOpenFile.TabIndex = 17;
            this.lblPickOpenFile.Text = "Or pick a PDF you have open:";
            this.lblPickOpenFile.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblPickOpenFile.Visible = false;
            // 
            // flpOpenFiles
            // 
            this.flpOpenFiles.AutoSize = true;
            this.flpOpenFiles.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpOpenFiles.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpOpenFiles.WrapContents = false;
            this.flpOpenFiles.Name = "flpOpenFiles";
            this.flpOpenFiles.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.flpOpenFiles.Visible = false;
            // 
            // pnlStatus
            // 
            this.pnlStatus.Controls.Add(this.tlpStatus);
            this.pnlStatus.BackColor = System.Drawing.Color.White;
            this.pnlStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStatus.Name = "pnlStatus";
            this.pnlStatus.Visible = false;
            // 
            // tlpStatus
            // 
            this.tlpStatus.ColumnCount = 1;
            this.tlpStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpStatus.Controls.Add(this.lblStatusMessage, 0, 0);
            this.tlpStatus.Controls.Add(this.progressBarImport, 0, 1);
            this.tlpStatus.Controls.Add(this.lblDetail, 0, 2);
            this.tlpStatus.Controls.Add(this.btnCanRetry, 0, 3);
            this.tlpStatus.Controls.Add(this.lnkStatusHelp, 0, 4);
            this.tlpStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpStatus.AutoSize = true;
            this.tlpStatus.Name = "tlpStatus";
            this.tlpStatus.Padding = new System.Windows.Forms.Padding(8, 24, 8, 8);
            this.tlpStatus.RowCount = 5;
            this.tlpStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            // 
            // lblStatusMessage
            // 
            this.lblStatusMessage.AutoSize = true;
            this.lblStatusMessage.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.lblStatusMessage.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblStatusMessage.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.lblStatusMessage.Name = "lblStatusMessage";
            this.lblStatusMessage.TabIndex = 18;
            this.lblStatusMessage.Text = "";
            // 
            // progressBarImport
            // 
            this.progressBarImport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBarImport.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.progressBarImport.MarqueeAnimationSpeed = 30;
            this.progressBarImport.Name = "progressBarImport";
            this.progressBarImport.Size = new System.Drawing.Size(300, 10);
            // 
            // lblDetail
            // 
            this.lblDetail.AutoSize = true;
            this.lblDetail.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblDetail.ForeColor = System.Drawing.Color.FromArgb(73, 80, 87);
            this.lblDetail.Margin = new System.Windows.Forms.Padding(0, 0, 0, 12);
            this.lblDetail.Name = "lblDetail";
            this.lblDetail.TabIndex = 19;
            this.lblDetail.Text = "";
            this.lblDetail.MaximumSize = new System.Drawing.Size(420, 0);
            // 
            // btnCanRetry
            // 
            this.btnCanRetry.AutoSize = true;
            this.btnCanRetry.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCanRetry.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCanRetry.BackColor = System.Drawing.Color.White;
            this.btnCanRetry.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.btnCanRetry.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(222, 226, 230);
            this.btnCanRetry.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnCanRetry.MinimumSize = new System.Drawing.Size(90, 30);
            this.btnCanRetry.Name = "btnCanRetry";
            this.btnCanRetry.TabIndex = 20;
            this.btnCanRetry.Text = "OK";
            this.btnCanRetry.UseVisualStyleBackColor = false;
            this.btnCanRetry.Click += new System.EventHandler(this.btnCanRetry_Click);
            this.btnCanRetry.Visible = false;
            // 
            // lnkStatusHelp
            // 
            this.lnkStatusHelp.AutoSize = true;
            this.lnkStatusHelp.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lnkStatusHelp.LinkColor = System.Drawing.Color.FromArgb(37, 99, 235);
            this.lnkStatusHelp.Margin = new System.Windows.Forms.Padding(0, 12, 0, 0);
            this.lnkStatusHelp.Name = "lnkStatusHelp";
            this.lnkStatusHelp.TabIndex = 21;
            this.lnkStatusHelp.TabStop = true;
            this.lnkStatusHelp.Text = "Watch how converting a statement works";
            this.lnkStatusHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnHelpVideoLinkClicked);
            // 
            // flpWorkButtons
            // 
            this.flpWorkButtons.AutoSize = true;
            this.flpWorkButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpWorkButtons.Controls.Add(this.btnPending);
            this.flpWorkButtons.Controls.Add(this.btnRecent);
            this.flpWorkButtons.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.flpWorkButtons.Name = "flpWorkButtons";
            // 
            // btnPending
            // 
            this.btnPending.AutoSize = true;
            this.btnPending.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPending.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPending.BackColor = System.Drawing.Color.White;
            this.btnPending.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.btnPending.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(222, 226, 230);
            this.btnPending.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnPending.MinimumSize = new System.Drawing.Size(140, 30);
            this.btnPending.Name = "btnPending";
            this.btnPending.TabIndex = 22;
            this.btnPending.Text = "Pending Work";
            this.btnPending.UseVisualStyleBackColor = false;
            this.btnPending.Click += new System.EventHandler(this.btnPending_Click);
            // 
            // btnRecent
            // 
            this.btnRecent.AutoSize = true;
            this.btnRecent.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRecent.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRecent.BackColor = System.Drawing.Color.White;
            this.btnRecent.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.btnRecent.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(222, 226, 230);
            this.btnRecent.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnRecent.MinimumSize = new System.Drawing.Size(140, 30);
            this.btnRecent.Name = "btnRecent";
            this.btnRecent.TabIndex = 23;
            this.btnRecent.Text = "Recent Imports";
            this.btnRecent.UseVisualStyleBackColor = false;
            this.btnRecent.Click += new System.EventHandler(this.btnRecent_Click);
            // 
            // cardStatements
            // 
            this.cardStatements.BackColor = System.Drawing.Color.White;
            this.cardStatements.Controls.Add(this.tlpStatements);
            this.cardStatements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cardStatements.Margin = new System.Windows.Forms.Padding(0);
            this.cardStatements.Name = "cardStatements";
            this.cardStatements.Padding = new System.Windows.Forms.Padding(16);
            // 
            // tlpStatements
            // 
            this.tlpStatements.BackColor = System.Drawing.Color.White;
            this.tlpStatements.ColumnCount = 2;
            this.tlpStatements.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpStatements.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpStatements.Controls.Add(this.lblStatementsTitle, 0, 0);
            this.tlpStatements.Controls.Add(this.btnRefreshStatements, 1, 0);
            this.tlpStatements.Controls.Add(this.lblStatementsSubtitle, 0, 1);
            this.tlpStatements.Controls.Add(this.pnlStatementsArea, 0, 2);
            this.tlpStatements.Controls.Add(this.flpPager, 0, 3);
            this.tlpStatements.Controls.Add(this.flpImportButtons, 1, 3);
            this.tlpStatements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpStatements.Name = "tlpStatements";
            this.tlpStatements.RowCount = 4;
            this.tlpStatements.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpStatements.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpStatements.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpStatements.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpStatements.SetColumnSpan(this.lblStatementsSubtitle, 2);
            this.tlpStatements.SetColumnSpan(this.pnlStatementsArea, 2);
            // 
            // lblStatementsTitle
            // 
            this.lblStatementsTitle.AutoSize = true;
            this.lblStatementsTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblStatementsTitle.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblStatementsTitle.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.lblStatementsTitle.Name = "lblStatementsTitle";
            this.lblStatementsTitle.TabIndex = 24;
            this.lblStatementsTitle.Text = "Your statements";
            // 
            // btnRefreshStatements
            // 
            this.btnRefreshStatements.AutoSize = true;
            this.btnRefreshStatements.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRefreshStatements.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefreshStatements.BackColor = System.Drawing.Color.White;
            this.btnRefreshStatements.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.btnRefreshStatements.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(222, 226, 230);
            this.btnRefreshStatements.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnRefreshStatements.MinimumSize = new System.Drawing.Size(80, 30);
            this.btnRefreshStatements.Name = "btnRefreshStatements";
            this.btnRefreshStatements.TabIndex = 25;
            this.btnRefreshStatements.Text = "Reload";
            this.btnRefreshStatements.UseVisualStyleBackColor = false;
            this.btnRefreshStatements.Click += new System.EventHandler(this.OnRefreshClick);
            this.btnRefreshStatements.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnRefreshStatements.Margin = new System.Windows.Forms.Padding(0);
            // 
            // lblStatementsSubtitle
            // 
            this.lblStatementsSubtitle.AutoSize = true;
            this.lblStatementsSubtitle.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblStatementsSubtitle.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblStatementsSubtitle.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.lblStatementsSubtitle.Name = "lblStatementsSubtitle";
            this.lblStatementsSubtitle.TabIndex = 26;
            this.lblStatementsSubtitle.Text = "Statements converted by Dravivia. Double-click one to open it.";
            // 
            // pnlStatementsArea
            // 
            this.pnlStatementsArea.Controls.Add(this.dgvStatements);
            this.pnlStatementsArea.Controls.Add(this.lblNoStatements);
            this.pnlStatementsArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStatementsArea.Margin = new System.Windows.Forms.Padding(0);
            this.pnlStatementsArea.Name = "pnlStatementsArea";
            // 
            // dgvStatements
            // 
            this.dgvStatements.AllowUserToAddRows = false;
            this.dgvStatements.AllowUserToDeleteRows = false;
            this.dgvStatements.AllowUserToResizeRows = false;
            this.dgvStatements.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvStatements.BackgroundColor = System.Drawing.Color.White;
            this.dgvStatements.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvStatements.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvStatements.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDocumentId,
            this.colFileName,
            this.colFileType,
            this.colStatus,
            this.colSize,
            this.colDate,
            this.colPages});
            this.dgvStatements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvStatements.GridColor = System.Drawing.Color.FromArgb(222, 226, 230);
            this.dgvStatements.MultiSelect = false;
            this.dgvStatements.Name = "dgvStatements";
            this.dgvStatements.TabIndex = 27;
            this.dgvStatements.ReadOnly = true;
            this.dgvStatements.RowHeadersVisible = false;
            this.dgvStatements.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvStatements.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnDocumentDoubleClick);
            this.dgvStatements.SelectionChanged += new System.EventHandler(this.OnSelectionChanged);
            // 
            // colDocumentId
            // 
            this.colDocumentId.FillWeight = 10F;
            this.colDocumentId.HeaderText = "Id";
            this.colDocumentId.Name = "colDocumentId";
            this.colDocumentId.ReadOnly = true;
            this.colDocumentId.Visible = false;
            // 
            // colFileName
            // 
            this.colFileName.FillWeight = 40F;
            this.colFileName.HeaderText = "File";
            this.colFileName.Name = "colFileName";
            this.colFileName.ReadOnly = true;
            // 
            // colFileType
            // 
            this.colFileType.FillWeight = 10F;
            this.colFileType.HeaderText = "Type";
            this.colFileType.Name = "colFileType";
            this.colFileType.ReadOnly = true;
            // 
            // colStatus
            // 
            this.colStatus.FillWeight = 18F;
            this.colStatus.HeaderText = "Status";
            this.colStatus.Name = "colStatus";
            this.colStatus.ReadOnly = true;
            // 
            // colSize
            // 
            this.colSize.FillWeight = 10F;
            this.colSize.HeaderText = "Size";
            this.colSize.Name = "colSize";
            this.colSize.ReadOnly = true;
            // 
            // colDate
            // 
            this.colDate.FillWeight = 20F;
            this.colDate.HeaderText = "Uploaded";
            this.colDate.Name = "colDate";
            this.colDate.ReadOnly = true;
            // 
            // colPages
            // 
            this.colPages.FillWeight = 8F;
            this.colPages.HeaderText = "Pages";
            this.colPages.Name = "colPages";
            this.colPages.ReadOnly = true;
            // 
            // lblNoStatements
            // 
            this.lblNoStatements.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblNoStatements.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblNoStatements.Name = "lblNoStatements";
            this.lblNoStatements.TabIndex = 28;
            this.lblNoStatements.Text = "Sign in to Dravivia to see your statements.";
            this.lblNoStatements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNoStatements.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblNoStatements.Visible = false;
            // 
            // flpPager
            // 
            this.flpPager.AutoSize = true;
            this.flpPager.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpPager.Controls.Add(this.btnPrevPage);
            this.flpPager.Controls.Add(this.lblPageInfo);
            this.flpPager.Controls.Add(this.btnNextPage);
            this.flpPager.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.flpPager.WrapContents = false;
            this.flpPager.Name = "flpPager";
            // 
            // btnPrevPage
            // 
            this.btnPrevPage.AutoSize = true;
            this.btnPrevPage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPrevPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrevPage.BackColor = System.Drawing.Color.White;
            this.btnPrevPage.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.btnPrevPage.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(222, 226, 230);
            this.btnPrevPage.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnPrevPage.Name = "btnPrevPage";
            this.btnPrevPage.TabIndex = 29;
            this.btnPrevPage.Text = "‹ Previous";
            this.btnPrevPage.UseVisualStyleBackColor = false;
            this.btnPrevPage.Click += new System.EventHandler(this.PreviewPreviousPageAsync);
            // 
            // lblPageInfo
            // 
            this.lblPageInfo.AutoSize = true;
            this.lblPageInfo.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblPageInfo.ForeColor = System.Drawing.Color.FromArgb(73, 80, 87);
            this.lblPageInfo.Margin = new System.Windows.Forms.Padding(6, 8, 6, 0);
            this.lblPageInfo.Name = "lblPageInfo";
            this.lblPageInfo.TabIndex = 30;
            this.lblPageInfo.Text = "";
            // 
            // btnNextPage
            // 
            this.btnNextPage.AutoSize = true;
            this.btnNextPage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNextPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNextPage.BackColor = System.Drawing.Color.White;
            this.btnNextPage.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.btnNextPage.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(222, 226, 230);
            this.btnNextPage.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnNextPage.Name = "btnNextPage";
            this.btnNextPage.TabIndex = 31;
            this.btnNextPage.Text = "Next ›";
            this.btnNextPage.UseVisualStyleBackColor = false;
            this.btnNextPage.Click += new System.EventHandler(this.PreviewNextPageAsync);
            // 
            // flpImportButtons
            // 
            this.flpImportButtons.AutoSize = true;
            this.flpImportButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpImportButtons.Controls.Add(this.btnCustomImport);
            this.flpImportButtons.Controls.Add(this.btnImportSelected);
            this.flpImportButtons.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.flpImportButtons.WrapContents = false;
            this.flpImportButtons.Name = "flpImportButtons";
            this.flpImportButtons.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            // 
            // btnCustomImport
            // 
            this.btnCustomImport.AutoSize = true;
            this.btnCustomImport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCustomImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCustomImport.BackColor = System.Drawing.Color.White;
            this.btnCustomImport.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.btnCustomImport.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(222, 226, 230);
            this.btnCustomImport.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnCustomImport.Name = "btnCustomImport";
            this.btnCustomImport.TabIndex = 32;
            this.btnCustomImport.Text = "Custom import…";
            this.btnCustomImport.UseVisualStyleBackColor = false;
            this.btnCustomImport.Click += new System.EventHandler(this.OnCustomImportClick);
            // 
            // btnImportSelected
            // 
            this.btnImportSelected.AutoSize = true;
            this.btnImportSelected.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnImportSelected.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportSelected.BackColor = System.Drawing.Color.FromArgb(37, 99, 235);
            this.btnImportSelected.ForeColor = System.Drawing.Color.White;
            this.btnImportSelected.FlatAppearance.BorderSize = 0;
            this.btnImportSelected.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnImportSelected.Name = "btnImportSelected";
            this.btnImportSelected.TabIndex = 33;
            this.btnImportSelected.Text = "Open and import";
            this.btnImportSelected.UseVisualStyleBackColor = false;
            this.btnImportSelected.Click += new System.EventHandler(this.OnImportSorted);
            // 
            // pnlFooter
            // 
            this.pnlFooter.Controls.Add(this.flpFooterLinks);
            this.pnlFooter.Controls.Add(this.lblVersion);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFooter.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.pnlFooter.Name = "pnlFooter";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblVersion.ForeColor = System.Drawing.Color.FromArgb(134, 142, 150);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.TabIndex = 34;
            this.lblVersion.Text = "";
            this.lblVersion.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // flpFooterLinks
            // 
            this.flpFooterLinks.AutoSize = true;
            this.flpFooterLinks.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpFooterLinks.Controls.Add(this.btnSignOut);
            this.flpFooterLinks.Controls.Add(this.btnUpdate);
            this.flpFooterLinks.Controls.Add(this.btnSettings);
            this.flpFooterLinks.Controls.Add(this.btnSupport);
            this.flpFooterLinks.Controls.Add(this.btnHelp);
            this.flpFooterLinks.Controls.Add(this.lnkVisitDravivia);
            this.flpFooterLinks.Dock = System.Windows.Forms.DockStyle.Right;
            this.flpFooterLinks.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpFooterLinks.WrapContents = false;
            this.flpFooterLinks.Name = "flpFooterLinks";
            // 
            // btnSignOut
            // 
            this.btnSignOut.AutoSize = true;
            this.btnSignOut.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSignOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSignOut.BackColor = System.Drawing.Color.White;
            this.btnSignOut.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.btnSignOut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(222, 226, 230);
            this.btnSignOut.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnSignOut.Name = "btnSignOut";
            this.btnSignOut.TabIndex = 35;
            this.btnSignOut.Text = "Sign in";
            this.btnSignOut.UseVisualStyleBackColor = false;
            this.btnSignOut.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.AutoSize = true;
            this.btnUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpdate.BackColor = System.Drawing.Color.White;
            this.btnUpdate.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.btnUpdate.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(222, 226, 230);
            this.btnUpdate.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.TabIndex = 36;
            this.btnUpdate.Text = "Check for updates";
            this.btnUpdate.UseVisualStyleBackColor = false;
            this.btnUpdate.Click += new System.EventHandler(this.mnuInstall_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.AutoSize = true;
            this.btnSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSettings.BackColor = System.Drawing.Color.White;
            this.btnSettings.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.btnSettings.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(222, 226, 230);
            this.btnSettings.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.TabIndex = 37;
            this.btnSettings.Text = "Settings";
            this.btnSettings.UseVisualStyleBackColor = false;
            this.btnSettings.Click += new System.EventHandler(this.mnuSettings_Click);
            // 
            // btnSupport
            // 
            this.btnSupport.AutoSize = true;
            this.btnSupport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSupport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSupport.BackColor = System.Drawing.Color.White;
            this.btnSupport.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.btnSupport.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(222, 226, 230);
            this.btnSupport.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnSupport.Name = "btnSupport";
            this.btnSupport.TabIndex = 38;
            this.btnSupport.Text = "WhatsApp support";
            this.btnSupport.UseVisualStyleBackColor = false;
            this.btnSupport.Click += new System.EventHandler(this.OnWhatsAppHelpClick);
            // 
            // btnHelp
            // 
            this.btnHelp.AutoSize = true;
            this.btnHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelp.BackColor = System.Drawing.Color.White;
            this.btnHelp.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.btnHelp.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(222, 226, 230);
            this.btnHelp.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.TabIndex = 39;
            this.btnHelp.Text = "Help videos";
            this.btnHelp.UseVisualStyleBackColor = false;
            this.btnHelp.Click += new System.EventHandler(this.OnDemoVideoClick);
            // 
            // lnkVisitDravivia
            // 
            this.lnkVisitDravivia.AutoSize = true;
            this.lnkVisitDravivia.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lnkVisitDravivia.LinkColor = System.Drawing.Color.FromArgb(37, 99, 235);
            this.lnkVisitDravivia.Margin = new System.Windows.Forms.Padding(3, 8, 12, 0);
            this.lnkVisitDravivia.Name = "lnkVisitDravivia";
            this.lnkVisitDravivia.TabIndex = 40;
            this.lnkVisitDravivia.TabStop = true;
            this.lnkVisitDravivia.Text = "Visit Dravivia";
            this.lnkVisitDravivia.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnVisitDraviviaLinkClicked);
            // 
            // progressPulse
            // 
            this.progressPulse.Interval = 300;
            this.progressPulse.Tick += new System.EventHandler(this.progressPulse_Tick);
            // 
            // conversionPollTimer
            // 
            this.conversionPollTimer.Interval = 3000;
            this.conversionPollTimer.Tick += new System.EventHandler(this.AutoFetchConversionStatusAsync);
            // 
            // frmSXDashboardv2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(243, 244, 246);
            this.ClientSize = new System.Drawing.Size(1180, 720);
            this.Controls.Add(this.pnlRoot);
            this.Controls.Add(this.mnuMain);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.Icon = global::ExcelToTally.Properties.Resources.icon;
            this.MainMenuStrip = this.mnuMain;
            this.MinimumSize = new System.Drawing.Size(1000, 640);
            this.Name = "frmSXDashboardv2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Dravivia";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSXDashboardv2_FormClosing);
            this.Load += new System.EventHandler(this.frmSXDashboardv2_Load);
            this.Shown += new System.EventHandler(this.frmSXDashboardv2_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStatements)).EndInit();
            this.flpFooterLinks.ResumeLayout(false);
            this.flpFooterLinks.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.pnlFooter.PerformLayout();
            this.flpImportButtons.ResumeLayout(false);
            this.flpImportButtons.PerformLayout();
            this.flpPager.ResumeLayout(false);
            this.flpPager.PerformLayout();
            this.pnlStatementsArea.ResumeLayout(false);
            this.tlpStatements.ResumeLayout(false);
            this.tlpStatements.PerformLayout();
            this.cardStatements.ResumeLayout(false);
            this.flpWorkButtons.ResumeLayout(false);
            this.flpWorkButtons.PerformLayout();
            this.tlpStatus.ResumeLayout(false);
            this.tlpStatus.PerformLayout();
            this.pnlStatus.ResumeLayout(false);
            this.tlpDropZoneContent.ResumeLayout(false);
            this.tlpDropZoneContent.PerformLayout();
            this.cardDropZone.ResumeLayout(false);
            this.pnlUploadArea.ResumeLayout(false);
            this.tlpUpload.ResumeLayout(false);
            this.tlpUpload.PerformLayout();
            this.cardUpload.ResumeLayout(false);
            this.tlpLeft.ResumeLayout(false);
            this.tlpBody.ResumeLayout(false);
            this.pnlBody.ResumeLayout(false);
            this.flpHeaderDetails.ResumeLayout(false);
            this.flpHeaderDetails.PerformLayout();
            this.flpHeader.ResumeLayout(false);
            this.flpHeader.PerformLayout();
            this.tlpRoot.ResumeLayout(false);
            this.pnlRoot.ResumeLayout(false);
            this.mnuMain.ResumeLayout(false);
            this.mnuMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
