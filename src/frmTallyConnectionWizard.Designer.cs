namespace ExcelToTally
{
    partial class frmTallyConnectionWizard
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblMainHeading = new System.Windows.Forms.Label();
            this.lblSubHeading = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabResults = new System.Windows.Forms.TabPage();
            this.panelResults = new System.Windows.Forms.Panel();
            this.lblResultsTitle = new System.Windows.Forms.Label();
            this.lvInstallations = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colServer = new System.Windows.Forms.ColumnHeader();
            this.colPort = new System.Windows.Forms.ColumnHeader();
            this.colRunning = new System.Windows.Forms.ColumnHeader();
            this.colConnection = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelHelp = new System.Windows.Forms.Panel();
            this.lblHelpTitle = new System.Windows.Forms.Label();
            this.lblHelpMessage = new System.Windows.Forms.Label();
            this.lblHelpSteps = new System.Windows.Forms.Label();
            this.tabRemote = new System.Windows.Forms.TabPage();
            this.panelRemote = new System.Windows.Forms.Panel();
            this.txtTallyName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblRemoteTitle = new System.Windows.Forms.Label();
            this.lblRemoteServer = new System.Windows.Forms.Label();
            this.txtRemoteServer = new System.Windows.Forms.TextBox();
            this.lblRemotePort = new System.Windows.Forms.Label();
            this.txtRemotePort = new System.Windows.Forms.TextBox();
            this.btnAddRemote = new ExcelToTally.PrimaryButton();
            this.btnTestRemote = new System.Windows.Forms.Button();
            this.panelScanning = new System.Windows.Forms.Panel();
            this.lblScanningStatus = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnCopyLogs = new System.Windows.Forms.Button();
            this.tabDataTest = new System.Windows.Forms.TabPage();
            this.panelDataTest = new System.Windows.Forms.Panel();
            this.lblDataTestTitle = new System.Windows.Forms.Label();
            this.lblDataTestCompanyLabel = new System.Windows.Forms.Label();
            this.cmbDataTestCompany = new System.Windows.Forms.ComboBox();
            this.lblDataTestTypeLabel = new System.Windows.Forms.Label();
            this.cmbDataTestType = new System.Windows.Forms.ComboBox();
            this.lblDataTestTimeoutLabel = new System.Windows.Forms.Label();
            this.nudDataTestTimeout = new System.Windows.Forms.NumericUpDown();
            this.btnDataTest = new System.Windows.Forms.Button();
            this.lblDataTestStatus = new System.Windows.Forms.Label();
            this.dgvDataTest = new System.Windows.Forms.DataGridView();
            this.panelDataTestError = new System.Windows.Forms.Panel();
            this.lblDataTestErrorMessage = new System.Windows.Forms.Label();
            this.btnToggleStackTrace = new System.Windows.Forms.Button();
            this.txtStackTrace = new System.Windows.Forms.TextBox();
            this.tabControl.SuspendLayout();
            this.tabResults.SuspendLayout();
            this.panelResults.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panelHelp.SuspendLayout();
            this.tabRemote.SuspendLayout();
            this.panelRemote.SuspendLayout();
            this.panelScanning.SuspendLayout();
            this.tabDataTest.SuspendLayout();
            this.panelDataTest.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDataTestTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDataTest)).BeginInit();
            this.panelDataTestError.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMainHeading
            // 
            this.lblMainHeading.AutoSize = true;
            this.lblMainHeading.Font = new System.Drawing.Font("Segoe UI", 20F, System.Drawing.FontStyle.Bold);
            this.lblMainHeading.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblMainHeading.Location = new System.Drawing.Point(7, -2);
            this.lblMainHeading.Name = "lblMainHeading";
            this.lblMainHeading.Size = new System.Drawing.Size(386, 37);
            this.lblMainHeading.TabIndex = 0;
            this.lblMainHeading.Text = "Tally Connection Diagnostics";
            // 
            // lblSubHeading
            // 
            this.lblSubHeading.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular);
            this.lblSubHeading.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblSubHeading.Location = new System.Drawing.Point(15, 39);
            this.lblSubHeading.Name = "lblSubHeading";
            this.lblSubHeading.Size = new System.Drawing.Size(650, 20);
            this.lblSubHeading.TabIndex = 1;
            this.lblSubHeading.Text = "Auto-detect, diagnose, and fix Tally connection issues";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabResults);
            this.tabControl.Controls.Add(this.tabRemote);
            this.tabControl.Controls.Add(this.tabDataTest);
            this.tabControl.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.tabControl.Location = new System.Drawing.Point(13, 61);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(658, 342);
            this.tabControl.TabIndex = 0;
            // 
            // tabResults
            // 
            this.tabResults.Controls.Add(this.panelResults);
            this.tabResults.Location = new System.Drawing.Point(4, 26);
            this.tabResults.Name = "tabResults";
            this.tabResults.Padding = new System.Windows.Forms.Padding(10);
            this.tabResults.Size = new System.Drawing.Size(650, 312);
            this.tabResults.TabIndex = 0;
            this.tabResults.Text = "Detected Installations";
            this.tabResults.UseVisualStyleBackColor = true;
            // 
            // panelResults
            // 
            this.panelResults.Controls.Add(this.lblResultsTitle);
            this.panelResults.Controls.Add(this.lvInstallations);
            this.panelResults.Controls.Add(this.panelHelp);
            this.panelResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelResults.Location = new System.Drawing.Point(10, 10);
            this.panelResults.Name = "panelResults";
            this.panelResults.Size = new System.Drawing.Size(630, 292);
            this.panelResults.TabIndex = 0;
            // 
            // lblResultsTitle
            // 
            this.lblResultsTitle.AutoSize = true;
            this.lblResultsTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblResultsTitle.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblResultsTitle.Location = new System.Drawing.Point(3, 5);
            this.lblResultsTitle.Name = "lblResultsTitle";
            this.lblResultsTitle.Size = new System.Drawing.Size(274, 21);
            this.lblResultsTitle.TabIndex = 0;
            this.lblResultsTitle.Text = "Found Tally Installations/Instances";
            // 
            // lvInstallations
            // 
            this.lvInstallations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colServer,
            this.colPort,
            this.colRunning,
            this.colConnection});
            this.lvInstallations.ContextMenuStrip = this.contextMenuStrip1;
            this.lvInstallations.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lvInstallations.FullRowSelect = true;
            this.lvInstallations.GridLines = true;
            this.lvInstallations.HideSelection = false;
            this.lvInstallations.Location = new System.Drawing.Point(3, 32);
            this.lvInstallations.MultiSelect = false;
            this.lvInstallations.Name = "lvInstallations";
            this.lvInstallations.Size = new System.Drawing.Size(624, 141);
            this.lvInstallations.TabIndex = 1;
            this.lvInstallations.UseCompatibleStateImageBehavior = false;
            this.lvInstallations.View = System.Windows.Forms.View.Details;
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 180;
            // 
            // colServer
            // 
            this.colServer.Text = "Server";
            this.colServer.Width = 150;
            // 
            // colPort
            // 
            this.colPort.Text = "Port";
            // 
            // colRunning
            // 
            this.colRunning.Text = "Running";
            this.colRunning.Width = 80;
            // 
            // colConnection
            // 
            this.colConnection.Text = "Connection";
            this.colConnection.Width = 100;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(108, 26);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.ContextMenuItemDelete_Click);
            // 
            // panelHelp
            // 
            this.panelHelp.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.panelHelp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelHelp.Controls.Add(this.lblHelpTitle);
            this.panelHelp.Controls.Add(this.lblHelpMessage);
            this.panelHelp.Controls.Add(this.lblHelpSteps);
            this.panelHelp.Location = new System.Drawing.Point(6, 179);
            this.panelHelp.Name = "panelHelp";
            this.panelHelp.Padding = new System.Windows.Forms.Padding(12);
            this.panelHelp.Size = new System.Drawing.Size(624, 110);
            this.panelHelp.TabIndex = 2;
            // 
            // lblHelpTitle
            // 
            this.lblHelpTitle.AutoSize = true;
            this.lblHelpTitle.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.lblHelpTitle.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblHelpTitle.Location = new System.Drawing.Point(12, 12);
            this.lblHelpTitle.Name = "lblHelpTitle";
            this.lblHelpTitle.Size = new System.Drawing.Size(131, 20);
            this.lblHelpTitle.TabIndex = 0;
            this.lblHelpTitle.Text = "Diagnostic Status";
            // 
            // lblHelpMessage
            // 
            this.lblHelpMessage.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblHelpMessage.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblHelpMessage.Location = new System.Drawing.Point(12, 35);
            this.lblHelpMessage.Name = "lblHelpMessage";
            this.lblHelpMessage.Size = new System.Drawing.Size(596, 20);
            this.lblHelpMessage.TabIndex = 1;
            this.lblHelpMessage.Text = "Click 'Diagnose & Fix' to start automatic diagnostics";
            // 
            // lblHelpSteps
            // 
            this.lblHelpSteps.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.lblHelpSteps.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblHelpSteps.Location = new System.Drawing.Point(12, 58);
            this.lblHelpSteps.Name = "lblHelpSteps";
            this.lblHelpSteps.Size = new System.Drawing.Size(596, 68);
            this.lblHelpSteps.TabIndex = 2;
            // 
            // tabRemote
            // 
            this.tabRemote.Controls.Add(this.panelRemote);
            this.tabRemote.Location = new System.Drawing.Point(4, 26);
            this.tabRemote.Name = "tabRemote";
            this.tabRemote.Padding = new System.Windows.Forms.Padding(10);
            this.tabRemote.Size = new System.Drawing.Size(650, 312);
            this.tabRemote.TabIndex = 1;
            this.tabRemote.Text = "Add Tally Manually";
            this.tabRemote.UseVisualStyleBackColor = true;
            // 
            // panelRemote
            // 
            this.panelRemote.Controls.Add(this.txtTallyName);
            this.panelRemote.Controls.Add(this.label1);
            this.panelRemote.Controls.Add(this.lblRemoteTitle);
            this.panelRemote.Controls.Add(this.lblRemoteServer);
            this.panelRemote.Controls.Add(this.txtRemoteServer);
            this.panelRemote.Controls.Add(this.lblRemotePort);
            this.panelRemote.Controls.Add(this.txtRemotePort);
            this.panelRemote.Controls.Add(this.btnAddRemote);
            this.panelRemote.Controls.Add(this.btnTestRemote);
            this.panelRemote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRemote.Location = new System.Drawing.Point(10, 10);
            this.panelRemote.Name = "panelRemote";
            this.panelRemote.Size = new System.Drawing.Size(630, 292);
            this.panelRemote.TabIndex = 0;
            // 
            // txtTallyName
            // 
            this.txtTallyName.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.txtTallyName.Location = new System.Drawing.Point(12, 53);
            this.txtTallyName.Name = "txtTallyName";
            this.txtTallyName.Size = new System.Drawing.Size(180, 29);
            this.txtTallyName.TabIndex = 8;
            this.txtTallyName.Text = "Tally Prime";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.label1.Location = new System.Drawing.Point(8, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 20);
            this.label1.TabIndex = 7;
            this.label1.Text = "Tally Name";
            // 
            // lblRemoteTitle
            // 
            this.lblRemoteTitle.AutoSize = true;
            this.lblRemoteTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblRemoteTitle.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblRemoteTitle.Location = new System.Drawing.Point(3, 5);
            this.lblRemoteTitle.Name = "lblRemoteTitle";
            this.lblRemoteTitle.Size = new System.Drawing.Size(210, 21);
            this.lblRemoteTitle.TabIndex = 0;
            this.lblRemoteTitle.Text = "Add Tally Server Manually";
            // 
            // lblRemoteServer
            // 
            this.lblRemoteServer.AutoSize = true;
            this.lblRemoteServer.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.lblRemoteServer.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblRemoteServer.Location = new System.Drawing.Point(194, 30);
            this.lblRemoteServer.Name = "lblRemoteServer";
            this.lblRemoteServer.Size = new System.Drawing.Size(83, 20);
            this.lblRemoteServer.TabIndex = 1;
            this.lblRemoteServer.Text = "Tally Server";
            // 
            // txtRemoteServer
            // 
            this.txtRemoteServer.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.txtRemoteServer.Location = new System.Drawing.Point(198, 53);
            this.txtRemoteServer.Name = "txtRemoteServer";
            this.txtRemoteServer.Size = new System.Drawing.Size(160, 29);
            this.txtRemoteServer.TabIndex = 2;
            this.txtRemoteServer.Text = "localhost";
            // 
            // lblRemotePort
            // 
            this.lblRemotePort.AutoSize = true;
            this.lblRemotePort.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.lblRemotePort.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblRemotePort.Location = new System.Drawing.Point(366, 30);
            this.lblRemotePort.Name = "lblRemotePort";
            this.lblRemotePort.Size = new System.Drawing.Size(38, 20);
            this.lblRemotePort.TabIndex = 3;
            this.lblRemotePort.Text = "Port:";
            // 
            // txtRemotePort
            // 
            this.txtRemotePort.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.txtRemotePort.Location = new System.Drawing.Point(364, 53);
            this.txtRemotePort.MaxLength = 5;
            this.txtRemotePort.Name = "txtRemotePort";
            this.txtRemotePort.Size = new System.Drawing.Size(90, 29);
            this.txtRemotePort.TabIndex = 4;
            this.txtRemotePort.Text = "9000";
            // 
            // btnAddRemote
            // 
            this.btnAddRemote.Location = new System.Drawing.Point(462, 49);
            this.btnAddRemote.Name = "btnAddRemote";
            this.btnAddRemote.Size = new System.Drawing.Size(155, 36);
            this.btnAddRemote.TabIndex = 5;
            this.btnAddRemote.Text = "Add to List";
            this.btnAddRemote.Click += new System.EventHandler(this.BtnAddToList_Click);
            // 
            // btnTestRemote
            // 
            this.btnTestRemote.BackColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnTestRemote.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnTestRemote.FlatAppearance.BorderSize = 0;
            this.btnTestRemote.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(23, 105, 170);
            this.btnTestRemote.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(28, 128, 207);
            this.btnTestRemote.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestRemote.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.btnTestRemote.ForeColor = System.Drawing.Color.White;
            this.btnTestRemote.Location = new System.Drawing.Point(12, 92);
            this.btnTestRemote.Name = "btnTestRemote";
            this.btnTestRemote.Size = new System.Drawing.Size(150, 38);
            this.btnTestRemote.TabIndex = 6;
            this.btnTestRemote.Text = "Test Connection";
            this.btnTestRemote.UseVisualStyleBackColor = false;
            this.btnTestRemote.Click += new System.EventHandler(this.BtnTestRemote_Click);
            // 
            // panelScanning
            // 
            this.panelScanning.Controls.Add(this.lblScanningStatus);
            this.panelScanning.Controls.Add(this.progressBar);
            this.panelScanning.Location = new System.Drawing.Point(14, 184);
            this.panelScanning.Name = "panelScanning";
            this.panelScanning.Size = new System.Drawing.Size(658, 100);
            this.panelScanning.TabIndex = 1;
            this.panelScanning.Visible = false;
            // 
            // lblScanningStatus
            // 
            this.lblScanningStatus.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblScanningStatus.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblScanningStatus.Location = new System.Drawing.Point(0, 10);
            this.lblScanningStatus.Name = "lblScanningStatus";
            this.lblScanningStatus.Size = new System.Drawing.Size(658, 25);
            this.lblScanningStatus.TabIndex = 0;
            this.lblScanningStatus.Text = "Scanning for Tally installations...";
            this.lblScanningStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(50, 45);
            this.progressBar.MarqueeAnimationSpeed = 30;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(558, 25);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.FromArgb(40, 167, 69);
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(28, 115, 48);
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(34, 139, 58);
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.Location = new System.Drawing.Point(534, 406);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(120, 33);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Next";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnCopyLogs
            // 
            this.btnCopyLogs.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnCopyLogs.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCopyLogs.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnCopyLogs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCopyLogs.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.btnCopyLogs.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnCopyLogs.Location = new System.Drawing.Point(27, 409);
            this.btnCopyLogs.Name = "btnCopyLogs";
            this.btnCopyLogs.Size = new System.Drawing.Size(200, 33);
            this.btnCopyLogs.TabIndex = 6;
            this.btnCopyLogs.Text = "Copy Diagnostic Logs";
            this.btnCopyLogs.UseVisualStyleBackColor = false;
            this.btnCopyLogs.Visible = false;
            this.btnCopyLogs.Click += new System.EventHandler(this.BtnCopyLogs_Click);
            // 
            // tabDataTest
            // 
            this.tabDataTest.Controls.Add(this.panelDataTest);
            this.tabDataTest.Location = new System.Drawing.Point(4, 26);
            this.tabDataTest.Name = "tabDataTest";
            this.tabDataTest.Padding = new System.Windows.Forms.Padding(10);
            this.tabDataTest.Size = new System.Drawing.Size(650, 312);
            this.tabDataTest.TabIndex = 2;
            this.tabDataTest.Text = "Data Test";
            this.tabDataTest.UseVisualStyleBackColor = true;
            this.tabDataTest.Enter += new System.EventHandler(this.TabDataTest_Enter);
            // 
            // panelDataTest
            // 
            this.panelDataTest.Controls.Add(this.lblDataTestTitle);
            this.panelDataTest.Controls.Add(this.lblDataTestCompanyLabel);
            this.panelDataTest.Controls.Add(this.cmbDataTestCompany);
            this.panelDataTest.Controls.Add(this.lblDataTestTypeLabel);
            this.panelDataTest.Controls.Add(this.cmbDataTestType);
            this.panelDataTest.Controls.Add(this.lblDataTestTimeoutLabel);
            this.panelDataTest.Controls.Add(this.nudDataTestTimeout);
            this.panelDataTest.Controls.Add(this.btnDataTest);
            this.panelDataTest.Controls.Add(this.lblDataTestStatus);
            this.panelDataTest.Controls.Add(this.dgvDataTest);
            this.panelDataTest.Controls.Add(this.panelDataTestError);
            this.panelDataTest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDataTest.Location = new System.Drawing.Point(10, 10);
            this.panelDataTest.Name = "panelDataTest";
            this.panelDataTest.Size = new System.Drawing.Size(630, 292);
            this.panelDataTest.TabIndex = 0;
            // 
            // lblDataTestTitle
            // 
            this.lblDataTestTitle.AutoSize = true;
            this.lblDataTestTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblDataTestTitle.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblDataTestTitle.Location = new System.Drawing.Point(3, 5);
            this.lblDataTestTitle.Name = "lblDataTestTitle";
            this.lblDataTestTitle.Size = new System.Drawing.Size(200, 21);
            this.lblDataTestTitle.TabIndex = 0;
            this.lblDataTestTitle.Text = "Test Tally Data";
            // 
            // lblDataTestCompanyLabel
            // 
            this.lblDataTestCompanyLabel.AutoSize = true;
            this.lblDataTestCompanyLabel.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.lblDataTestCompanyLabel.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblDataTestCompanyLabel.Location = new System.Drawing.Point(3, 32);
            this.lblDataTestCompanyLabel.Name = "lblDataTestCompanyLabel";
            this.lblDataTestCompanyLabel.Size = new System.Drawing.Size(75, 20);
            this.lblDataTestCompanyLabel.TabIndex = 1;
            this.lblDataTestCompanyLabel.Text = "Company:";
            // 
            // cmbDataTestCompany
            // 
            this.cmbDataTestCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataTestCompany.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.cmbDataTestCompany.FormattingEnabled = true;
            this.cmbDataTestCompany.Location = new System.Drawing.Point(3, 54);
            this.cmbDataTestCompany.Name = "cmbDataTestCompany";
            this.cmbDataTestCompany.Size = new System.Drawing.Size(310, 25);
            this.cmbDataTestCompany.TabIndex = 2;
            // 
            // lblDataTestTypeLabel
            // 
            this.lblDataTestTypeLabel.AutoSize = true;
            this.lblDataTestTypeLabel.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.lblDataTestTypeLabel.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblDataTestTypeLabel.Location = new System.Drawing.Point(322, 32);
            this.lblDataTestTypeLabel.Name = "lblDataTestTypeLabel";
            this.lblDataTestTypeLabel.Size = new System.Drawing.Size(79, 20);
            this.lblDataTestTypeLabel.TabIndex = 3;
            this.lblDataTestTypeLabel.Text = "Data Type:";
            // 
            // cmbDataTestType
            // 
            this.cmbDataTestType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataTestType.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.cmbDataTestType.FormattingEnabled = true;
            this.cmbDataTestType.Items.AddRange(new object[] {
            "Ledgers",
            "Stock Items",
            "Groups",
            "Units"});
            this.cmbDataTestType.Location = new System.Drawing.Point(322, 54);
            this.cmbDataTestType.Name = "cmbDataTestType";
            this.cmbDataTestType.Size = new System.Drawing.Size(140, 25);
            this.cmbDataTestType.TabIndex = 4;
            // 
            // lblDataTestTimeoutLabel
            // 
            this.lblDataTestTimeoutLabel.AutoSize = true;
            this.lblDataTestTimeoutLabel.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.lblDataTestTimeoutLabel.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblDataTestTimeoutLabel.Location = new System.Drawing.Point(470, 32);
            this.lblDataTestTimeoutLabel.Name = "lblDataTestTimeoutLabel";
            this.lblDataTestTimeoutLabel.Size = new System.Drawing.Size(90, 20);
            this.lblDataTestTimeoutLabel.TabIndex = 9;
            this.lblDataTestTimeoutLabel.Text = "Timeout (s):";
            // 
            // nudDataTestTimeout
            // 
            this.nudDataTestTimeout.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.nudDataTestTimeout.Location = new System.Drawing.Point(470, 54);
            this.nudDataTestTimeout.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.nudDataTestTimeout.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudDataTestTimeout.Name = "nudDataTestTimeout";
            this.nudDataTestTimeout.Size = new System.Drawing.Size(60, 25);
            this.nudDataTestTimeout.TabIndex = 10;
            this.nudDataTestTimeout.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // btnDataTest
            // 
            this.btnDataTest.BackColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnDataTest.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDataTest.FlatAppearance.BorderSize = 0;
            this.btnDataTest.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(23, 105, 170);
            this.btnDataTest.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(28, 128, 207);
            this.btnDataTest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDataTest.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.btnDataTest.ForeColor = System.Drawing.Color.White;
            this.btnDataTest.Location = new System.Drawing.Point(538, 50);
            this.btnDataTest.Name = "btnTestData";
            this.btnDataTest.Size = new System.Drawing.Size(130, 33);
            this.btnDataTest.TabIndex = 5;
            this.btnDataTest.Text = "Test";
            this.btnDataTest.UseVisualStyleBackColor = false;
            this.btnDataTest.Click += new System.EventHandler(this.BtnDataTest_Click);
            // 
            // lblDataTestStatus
            // 
            this.lblDataTestStatus.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblDataTestStatus.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblDataTestStatus.Location = new System.Drawing.Point(3, 90);
            this.lblDataTestStatus.Name = "lblDataTestStatus";
            this.lblDataTestStatus.Size = new System.Drawing.Size(621, 20);
            this.lblDataTestStatus.TabIndex = 6;
            this.lblDataTestStatus.Text = "Select a company and data type, then click Test.";
            // 
            // dgvDataTest
            // 
            this.dgvDataTest.AllowUserToAddRows = false;
            this.dgvDataTest.AllowUserToDeleteRows = false;
            this.dgvDataTest.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvDataTest.BackgroundColor = System.Drawing.Color.White;
            this.dgvDataTest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dgvDataTest.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDataTest.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.dgvDataTest.Location = new System.Drawing.Point(3, 115);
            this.dgvDataTest.Name = "dgvDataTest";
            this.dgvDataTest.ReadOnly = true;
            this.dgvDataTest.RowHeadersVisible = false;
            this.dgvDataTest.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDataTest.Size = new System.Drawing.Size(621, 170);
            this.dgvDataTest.TabIndex = 7;
            // 
            // panelDataTestError
            // 
            this.panelDataTestError.BackColor = System.Drawing.Color.FromArgb(255, 235, 238);
            this.panelDataTestError.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDataTestError.Controls.Add(this.lblDataTestErrorMessage);
            this.panelDataTestError.Controls.Add(this.btnToggleStackTrace);
            this.panelDataTestError.Controls.Add(this.txtStackTrace);
            this.panelDataTestError.Location = new System.Drawing.Point(3, 115);
            this.panelDataTestError.Name = "panelDataTestError";
            this.panelDataTestError.Padding = new System.Windows.Forms.Padding(10);
            this.panelDataTestError.Size = new System.Drawing.Size(621, 170);
            this.panelDataTestError.TabIndex = 8;
            this.panelDataTestError.Visible = false;
            // 
            // lblDataTestErrorMessage
            // 
            this.lblDataTestErrorMessage.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblDataTestErrorMessage.ForeColor = System.Drawing.Color.FromArgb(220, 53, 69);
            this.lblDataTestErrorMessage.Location = new System.Drawing.Point(10, 10);
            this.lblDataTestErrorMessage.Name = "lblDataTestErrorMessage";
            this.lblDataTestErrorMessage.Size = new System.Drawing.Size(597, 40);
            this.lblDataTestErrorMessage.TabIndex = 0;
            // 
            // btnToggleStackTrace
            // 
            this.btnToggleStackTrace.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnToggleStackTrace.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnToggleStackTrace.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnToggleStackTrace.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnToggleStackTrace.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.btnToggleStackTrace.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnToggleStackTrace.Location = new System.Drawing.Point(10, 55);
            this.btnToggleStackTrace.Name = "btnToggleStackTrace";
            this.btnToggleStackTrace.Size = new System.Drawing.Size(180, 26);
            this.btnToggleStackTrace.TabIndex = 1;
            this.btnToggleStackTrace.Text = "Show Stack Trace ▾";
            this.btnToggleStackTrace.UseVisualStyleBackColor = false;
            this.btnToggleStackTrace.Click += new System.EventHandler(this.BtnToggleStackTrace_Click);
            // 
            // txtStackTrace
            // 
            this.txtStackTrace.BackColor = System.Drawing.Color.FromArgb(255, 235, 238);
            this.txtStackTrace.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtStackTrace.Font = new System.Drawing.Font("Consolas", 9F);
            this.txtStackTrace.Location = new System.Drawing.Point(10, 88);
            this.txtStackTrace.Multiline = true;
            this.txtStackTrace.Name = "txtStackTrace";
            this.txtStackTrace.ReadOnly = true;
            this.txtStackTrace.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtStackTrace.Size = new System.Drawing.Size(597, 68);
            this.txtStackTrace.TabIndex = 2;
            this.txtStackTrace.Visible = false;
            // 
            // frmTallyConnectionWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(240, 248, 255);
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(678, 451);
            this.Controls.Add(this.panelScanning);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnCopyLogs);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblSubHeading);
            this.Controls.Add(this.lblMainHeading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTallyConnectionWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tally Connection Diagnostics";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmTallyConnectionWizard_FormClosing);
            this.Load += new System.EventHandler(this.FrmTallyConnectionWizard_Load);
            this.tabControl.ResumeLayout(false);
            this.tabResults.ResumeLayout(false);
            this.panelResults.ResumeLayout(false);
            this.panelResults.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panelHelp.ResumeLayout(false);
            this.panelHelp.PerformLayout();
            this.tabRemote.ResumeLayout(false);
            this.panelRemote.ResumeLayout(false);
            this.panelRemote.PerformLayout();
            this.panelScanning.ResumeLayout(false);
            this.tabDataTest.ResumeLayout(false);
            this.panelDataTest.ResumeLayout(false);
            this.panelDataTest.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDataTestTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDataTest)).EndInit();
            this.panelDataTestError.ResumeLayout(false);
            this.panelDataTestError.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblMainHeading;
        private System.Windows.Forms.Label lblSubHeading;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabResults;
        private System.Windows.Forms.Panel panelResults;
        private System.Windows.Forms.Label lblResultsTitle;
        private System.Windows.Forms.ListView lvInstallations;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colServer;
        private System.Windows.Forms.ColumnHeader colPort;
        private System.Windows.Forms.ColumnHeader colRunning;
        private System.Windows.Forms.ColumnHeader colConnection;
        private System.Windows.Forms.Panel panelHelp;
        private System.Windows.Forms.Label lblHelpTitle;
        private System.Windows.Forms.Label lblHelpMessage;
        private System.Windows.Forms.Label lblHelpSteps;
        private System.Windows.Forms.TabPage tabRemote;
        private System.Windows.Forms.Panel panelRemote;
        private System.Windows.Forms.Label lblRemoteTitle;
        private System.Windows.Forms.Label lblRemoteServer;
        private System.Windows.Forms.TextBox txtRemoteServer;
        private System.Windows.Forms.Label lblRemotePort;
        private System.Windows.Forms.TextBox txtRemotePort;
        private PrimaryButton btnAddRemote;
        private System.Windows.Forms.Button btnTestRemote;

        private System.Windows.Forms.Panel panelScanning;
        private System.Windows.Forms.Label lblScanningStatus;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnCopyLogs;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.TextBox txtTallyName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabDataTest;
        private System.Windows.Forms.Panel panelDataTest;
        private System.Windows.Forms.Label lblDataTestTitle;
        private System.Windows.Forms.Label lblDataTestCompanyLabel;
        private System.Windows.Forms.ComboBox cmbDataTestCompany;
        private System.Windows.Forms.Label lblDataTestTypeLabel;
        private System.Windows.Forms.ComboBox cmbDataTestType;
        private System.Windows.Forms.Label lblDataTestTimeoutLabel;
        private System.Windows.Forms.NumericUpDown nudDataTestTimeout;
        private System.Windows.Forms.Button btnDataTest;
        private System.Windows.Forms.Label lblDataTestStatus;
        private System.Windows.Forms.DataGridView dgvDataTest;
        private System.Windows.Forms.Panel panelDataTestError;
        private System.Windows.Forms.Label lblDataTestErrorMessage;
        private System.Windows.Forms.Button btnToggleStackTrace;
        private System.Windows.Forms.TextBox txtStackTrace;
    }
}
