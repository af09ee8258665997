namespace ExcelToTally
{
    partial class frmTestMode
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblFormTitle = new System.Windows.Forms.Label();
            this.lblAccountType = new System.Windows.Forms.Label();
            this.cmbAccountType = new System.Windows.Forms.ComboBox();
            this.grpExcelFile = new System.Windows.Forms.GroupBox();
            this.tbExcelName = new System.Windows.Forms.TextBox();
            this.lblExcel = new System.Windows.Forms.Label();
            this.btnBrowser = new System.Windows.Forms.Button();
            this.btnMapping = new System.Windows.Forms.Button();
            this.btnConvert = new PrimaryButton();
            this.lblCompany = new System.Windows.Forms.Label();
            this.cmbCompanies = new System.Windows.Forms.ComboBox();
            this.btnReloadCompany = new System.Windows.Forms.Button();
            this.grpGstr = new System.Windows.Forms.GroupBox();
            this.lblGstr2A = new System.Windows.Forms.Label();
            this.txt2A = new System.Windows.Forms.TextBox();
            this.btnBrowse2A = new System.Windows.Forms.Button();
            this.lblGstr2B = new System.Windows.Forms.Label();
            this.txt2B = new System.Windows.Forms.TextBox();
            this.btnBrowse2B = new System.Windows.Forms.Button();
            this.btnConvertGstr = new PrimaryButton();
            this.grpQuickActions = new System.Windows.Forms.GroupBox();
            this.btneCommerce = new System.Windows.Forms.Button();
            this.btnBankPdfToExcel = new System.Windows.Forms.Button();
            this.grpTallyVouchers = new System.Windows.Forms.GroupBox();
            this.lblPullName = new System.Windows.Forms.Label();
            this.lblPullBy = new System.Windows.Forms.Label();
            this.cmbPullBy = new System.Windows.Forms.ComboBox();
            this.cmbPullName = new SearchableComboBox();
            this.lblPullMethod = new System.Windows.Forms.Label();
            this.cmbPullMethod = new System.Windows.Forms.ComboBox();
            this.lblFromDate = new System.Windows.Forms.Label();
            this.dtpFromDate = new System.Windows.Forms.DateTimePicker();
            this.lblToDate = new System.Windows.Forms.Label();
            this.dtpToDate = new System.Windows.Forms.DateTimePicker();
            this.btnPullVouchers = new System.Windows.Forms.Button();
            this.grpExcelFile.SuspendLayout();
            this.grpGstr.SuspendLayout();
            this.grpQuickActions.SuspendLayout();
            this.grpTallyVouchers.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFormTitle
            // 
            this.lblFormTitle.AutoSize = true;
            this.lblFormTitle.Font = new System.Drawing.Font("Segoe UI", 16.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblFormTitle.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblFormTitle.Location = new System.Drawing.Point(20, 15);
            this.lblFormTitle.Name = "lblFormTitle";
            this.lblFormTitle.Size = new System.Drawing.Size(153, 38);
            this.lblFormTitle.TabIndex = 0;
            this.lblFormTitle.Text = "Test Mode";
            // 
            // lblAccountType
            // 
            this.lblAccountType.AutoSize = true;
            this.lblAccountType.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblAccountType.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblAccountType.Location = new System.Drawing.Point(20, 68);
            this.lblAccountType.Name = "lblAccountType";
            this.lblAccountType.Size = new System.Drawing.Size(120, 23);
            this.lblAccountType.TabIndex = 1;
            this.lblAccountType.Text = "Account Type:";
            // 
            // cmbAccountType
            // 
            this.cmbAccountType.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbAccountType.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbAccountType.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmbAccountType.FormattingEnabled = true;
            this.cmbAccountType.Location = new System.Drawing.Point(150, 64);
            this.cmbAccountType.Name = "cmbAccountType";
            this.cmbAccountType.Size = new System.Drawing.Size(540, 31);
            this.cmbAccountType.TabIndex = 2;
            this.cmbAccountType.SelectedIndexChanged += new System.EventHandler(this.CmbAccountType_SelectedIndexChanged);
            // 
            // grpExcelFile
            // 
            this.grpExcelFile.BackColor = System.Drawing.Color.White;
            this.grpExcelFile.Controls.Add(this.tbExcelName);
            this.grpExcelFile.Controls.Add(this.lblExcel);
            this.grpExcelFile.Controls.Add(this.btnBrowser);
            this.grpExcelFile.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.grpExcelFile.Location = new System.Drawing.Point(15, 108);
            this.grpExcelFile.Name = "grpExcelFile";
            this.grpExcelFile.Padding = new System.Windows.Forms.Padding(10, 8, 10, 8);
            this.grpExcelFile.Size = new System.Drawing.Size(690, 70);
            this.grpExcelFile.TabIndex = 3;
            this.grpExcelFile.TabStop = false;
            this.grpExcelFile.Text = "Excel File";
            // 
            // tbExcelName
            // 
            this.tbExcelName.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tbExcelName.Location = new System.Drawing.Point(70, 28);
            this.tbExcelName.Name = "tbExcelName";
            this.tbExcelName.Size = new System.Drawing.Size(500, 30);
            this.tbExcelName.TabIndex = 1;
            // 
            // lblExcel
            // 
            this.lblExcel.AutoSize = true;
            this.lblExcel.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblExcel.Location = new System.Drawing.Point(15, 31);
            this.lblExcel.Name = "lblExcel";
            this.lblExcel.Size = new System.Drawing.Size(42, 23);
            this.lblExcel.TabIndex = 0;
            this.lblExcel.Text = "File:";
            // 
            // btnBrowser
            // 
            this.btnBrowser.BackColor = System.Drawing.Color.FromArgb(158, 158, 158);
            this.btnBrowser.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBrowser.FlatAppearance.BorderSize = 0;
            this.btnBrowser.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(108, 108, 108);
            this.btnBrowser.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(133, 133, 133);
            this.btnBrowser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowser.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnBrowser.ForeColor = System.Drawing.Color.White;
            this.btnBrowser.Location = new System.Drawing.Point(580, 26);
            this.btnBrowser.Name = "btnBrowser";
            this.btnBrowser.Size = new System.Drawing.Size(95, 34);
            this.btnBrowser.TabIndex = 2;
            this.btnBrowser.Text = "Browse";
            this.btnBrowser.UseVisualStyleBackColor = false;
            this.btnBrowser.Click += new System.EventHandler(this.BtnExcelName_Click);
            // 
            // btnMapping
            // 
            this.btnMapping.BackColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnMapping.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMapping.FlatAppearance.BorderSize = 0;
            this.btnMapping.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this.btnMapping.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(25, 118, 210);
            this.btnMapping.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMapping.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.btnMapping.ForeColor = System.Drawing.Color.White;
            this.btnMapping.Location = new System.Drawing.Point(15, 190);
            this.btnMapping.Name = "btnMapping";
            this.btnMapping.Padding = new System.Windows.Forms.Padding(13, 0, 13, 0);
            this.btnMapping.Size = new System.Drawing.Size(155, 36);
            this.btnMapping.TabIndex = 4;
            this.btnMapping.Text = "Mapping";
            this.btnMapping.UseVisualStyleBackColor = false;
            this.btnMapping.Click += new System.EventHandler(this.BtnMapping_Click);
            // 
            // btnConvert
            // 
            this.btnConvert.Location = new System.Drawing.Point(180, 190);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(155, 36);
            this.btnConvert.TabIndex = 5;
            this.btnConvert.Text = "CONVERT";
            this.btnConvert.Click += new System.EventHandler(this.BtnConvert_Click);
            // 
            // lblCompany
            // 
            this.lblCompany.AutoSize = true;
            this.lblCompany.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCompany.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblCompany.Location = new System.Drawing.Point(20, 252);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new System.Drawing.Size(86, 23);
            this.lblCompany.TabIndex = 6;
            this.lblCompany.Text = "Company:";
            // 
            // cmbCompanies
            // 
            this.cmbCompanies.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCompanies.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmbCompanies.FormattingEnabled = true;
            this.cmbCompanies.Location = new System.Drawing.Point(115, 248);
            this.cmbCompanies.Name = "cmbCompanies";
            this.cmbCompanies.Size = new System.Drawing.Size(460, 31);
            this.cmbCompanies.TabIndex = 7;
            this.cmbCompanies.SelectedValueChanged += new System.EventHandler(this.CmbCompanies_SelectedValueChanged);
            // 
            // btnReloadCompany
            // 
            this.btnReloadCompany.BackColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnReloadCompany.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnReloadCompany.FlatAppearance.BorderSize = 0;
            this.btnReloadCompany.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this.btnReloadCompany.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(25, 118, 210);
            this.btnReloadCompany.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReloadCompany.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnReloadCompany.ForeColor = System.Drawing.Color.White;
            this.btnReloadCompany.Location = new System.Drawing.Point(585, 246);
            this.btnReloadCompany.Name = "btnReloadCompany";
            this.btnReloadCompany.Size = new System.Drawing.Size(120, 36);
            this.btnReloadCompany.TabIndex = 8;
            this.btnReloadCompany.Text = "Reload";
            this.btnReloadCompany.UseVisualStyleBackColor = false;
            this.btnReloadCompany.Click += new System.EventHandler(this.BtnReloadCompany_Click);
            // 
            // grpGstr
            // 
            this.grpGstr.BackColor = System.Drawing.Color.White;
            this.grpGstr.Controls.Add(this.lblGstr2A);
            this.grpGstr.Controls.Add(this.txt2A);
            this.grpGstr.Controls.Add(this.btnBrowse2A);
            this.grpGstr.Controls.Add(this.lblGstr2B);
            this.grpGstr.Controls.Add(this.txt2B);
            this.grpGstr.Controls.Add(this.btnBrowse2B);
            this.grpGstr.Controls.Add(this.btnConvertGstr);
            this.grpGstr.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.grpGstr.Location = new System.Drawing.Point(15, 298);
            this.grpGstr.Name = "grpGstr";
            this.grpGstr.Size = new System.Drawing.Size(690, 175);
            this.grpGstr.TabIndex = 9;
            this.grpGstr.TabStop = false;
            this.grpGstr.Text = "GSTR 2A / 2B Import";
            // 
            // lblGstr2A
            // 
            this.lblGstr2A.AutoSize = true;
            this.lblGstr2A.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblGstr2A.Location = new System.Drawing.Point(15, 38);
            this.lblGstr2A.Name = "lblGstr2A";
            this.lblGstr2A.Size = new System.Drawing.Size(78, 23);
            this.lblGstr2A.TabIndex = 0;
            this.lblGstr2A.Text = "GSTR 2A:";
            // 
            // txt2A
            // 
            this.txt2A.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt2A.Location = new System.Drawing.Point(105, 35);
            this.txt2A.Name = "txt2A";
            this.txt2A.Size = new System.Drawing.Size(465, 30);
            this.txt2A.TabIndex = 1;
            // 
            // btnBrowse2A
            // 
            this.btnBrowse2A.BackColor = System.Drawing.Color.FromArgb(158, 158, 158);
            this.btnBrowse2A.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBrowse2A.FlatAppearance.BorderSize = 0;
            this.btnBrowse2A.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(108, 108, 108);
            this.btnBrowse2A.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(133, 133, 133);
            this.btnBrowse2A.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowse2A.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnBrowse2A.ForeColor = System.Drawing.Color.White;
            this.btnBrowse2A.Location = new System.Drawing.Point(580, 33);
            this.btnBrowse2A.Name = "btnBrowse2A";
            this.btnBrowse2A.Size = new System.Drawing.Size(95, 34);
            this.btnBrowse2A.TabIndex = 2;
            this.btnBrowse2A.Text = "Browse";
            this.btnBrowse2A.UseVisualStyleBackColor = false;
            this.btnBrowse2A.Click += new System.EventHandler(this.BtnBrows2A_Click);
            // 
            // lblGstr2B
            // 
            this.lblGstr2B.AutoSize = true;
            this.lblGstr2B.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblGstr2B.Location = new System.Drawing.Point(15, 78);
            this.lblGstr2B.Name = "lblGstr2B";
            this.lblGstr2B.Size = new System.Drawing.Size(77, 23);
            this.lblGstr2B.TabIndex = 3;
            this.lblGstr2B.Text = "GSTR 2B:";
            // 
            // txt2B
            // 
            this.txt2B.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt2B.Location = new System.Drawing.Point(105, 75);
            this.txt2B.Name = "txt2B";
            this.txt2B.Size = new System.Drawing.Size(465, 30);
            this.txt2B.TabIndex = 4;
            // 
            // btnBrowse2B
            // 
            this.btnBrowse2B.BackColor = System.Drawing.Color.FromArgb(158, 158, 158);
            this.btnBrowse2B.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBrowse2B.FlatAppearance.BorderSize = 0;
            this.btnBrowse2B.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(108, 108, 108);
            this.btnBrowse2B.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(133, 133, 133);
            this.btnBrowse2B.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowse2B.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnBrowse2B.ForeColor = System.Drawing.Color.White;
            this.btnBrowse2B.Location = new System.Drawing.Point(580, 73);
            this.btnBrowse2B.Name = "btnBrowse2B";
            this.btnBrowse2B.Size = new System.Drawing.Size(95, 34);
            this.btnBrowse2B.TabIndex = 5;
            this.btnBrowse2B.Text = "Browse";
            this.btnBrowse2B.UseVisualStyleBackColor = false;
            this.btnBrowse2B.Click += new System.EventHandler(this.BtnBrows2B_Click);
            // 
            // btnConvertGstr
            // 
            this.btnConvertGstr.Location = new System.Drawing.Point(255, 124);
            this.btnConvertGstr.Name = "btnConvertGstr";
            this.btnConvertGstr.Size = new System.Drawing.Size(170, 36);
            this.btnConvertGstr.TabIndex = 6;
            this.btnConvertGstr.Text = "CONVERT";
            this.btnConvertGstr.Click += new System.EventHandler(this.BtnConvertGstr_Click);
            // 
            // grpQuickActions
            // 
            this.grpQuickActions.BackColor = System.Drawing.Color.White;
            this.grpQuickActions.Controls.Add(this.btneCommerce);
            this.grpQuickActions.Controls.Add(this.btnBankPdfToExcel);
            this.grpQuickActions.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.grpQuickActions.Location = new System.Drawing.Point(720, 108);
            this.grpQuickActions.Name = "grpQuickActions";
            this.grpQuickActions.Size = new System.Drawing.Size(215, 160);
            this.grpQuickActions.TabIndex = 10;
            this.grpQuickActions.TabStop = false;
            this.grpQuickActions.Text = "Quick Actions";
            // 
            // btneCommerce
            // 
            this.btneCommerce.BackColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btneCommerce.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btneCommerce.FlatAppearance.BorderSize = 0;
            this.btneCommerce.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this.btneCommerce.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(25, 118, 210);
            this.btneCommerce.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btneCommerce.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btneCommerce.ForeColor = System.Drawing.Color.White;
            this.btneCommerce.Location = new System.Drawing.Point(12, 35);
            this.btneCommerce.Name = "btneCommerce";
            this.btneCommerce.Size = new System.Drawing.Size(190, 46);
            this.btneCommerce.TabIndex = 0;
            this.btneCommerce.Text = "eCommerce";
            this.btneCommerce.UseVisualStyleBackColor = false;
            this.btneCommerce.Click += new System.EventHandler(this.SstDigital_Click);
            // 
            // btnBankPdfToExcel
            // 
            this.btnBankPdfToExcel.BackColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnBankPdfToExcel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBankPdfToExcel.FlatAppearance.BorderSize = 0;
            this.btnBankPdfToExcel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this.btnBankPdfToExcel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(25, 118, 210);
            this.btnBankPdfToExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBankPdfToExcel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnBankPdfToExcel.ForeColor = System.Drawing.Color.White;
            this.btnBankPdfToExcel.Location = new System.Drawing.Point(12, 95);
            this.btnBankPdfToExcel.Name = "btnBankPdfToExcel";
            this.btnBankPdfToExcel.Size = new System.Drawing.Size(190, 46);
            this.btnBankPdfToExcel.TabIndex = 1;
            this.btnBankPdfToExcel.Text = "Bank PDF to Excel";
            this.btnBankPdfToExcel.UseVisualStyleBackColor = false;
            this.btnBankPdfToExcel.Click += new System.EventHandler(this.BtnBankPdfToExcel_Click);
            // 
            // grpTallyVouchers
            // 
            this.grpTallyVouchers.BackColor = System.Drawing.Color.White;
            this.grpTallyVouchers.Controls.Add(this.lblPullBy);
            this.grpTallyVouchers.Controls.Add(this.cmbPullBy);
            this.grpTallyVouchers.Controls.Add(this.lblPullName);
            this.grpTallyVouchers.Controls.Add(this.cmbPullName);
            this.grpTallyVouchers.Controls.Add(this.lblPullMethod);
            this.grpTallyVouchers.Controls.Add(this.cmbPullMethod);
            this.grpTallyVouchers.Controls.Add(this.lblFromDate);
            this.grpTallyVouchers.Controls.Add(this.dtpFromDate);
            this.grpTallyVouchers.Controls.Add(this.lblToDate);
            this.grpTallyVouchers.Controls.Add(this.dtpToDate);
            this.grpTallyVouchers.Controls.Add(this.btnPullVouchers);
            this.grpTallyVouchers.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.grpTallyVouchers.Location = new System.Drawing.Point(15, 485);
            this.grpTallyVouchers.Name = "grpTallyVouchers";
            this.grpTallyVouchers.Size = new System.Drawing.Size(920, 158);
            this.grpTallyVouchers.TabIndex = 11;
            this.grpTallyVouchers.TabStop = false;
            this.grpTallyVouchers.Text = "Pull Vouchers from Tally";
            // 
            // lblPullBy
            // 
            this.lblPullBy.AutoSize = true;
            this.lblPullBy.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblPullBy.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblPullBy.Location = new System.Drawing.Point(15, 35);
            this.lblPullBy.Name = "lblPullBy";
            this.lblPullBy.Size = new System.Drawing.Size(67, 23);
            this.lblPullBy.TabIndex = 0;
            this.lblPullBy.Text = "Pull by:";
            // 
            // cmbPullBy
            // 
            this.cmbPullBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPullBy.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmbPullBy.FormattingEnabled = true;
            this.cmbPullBy.Location = new System.Drawing.Point(150, 31);
            this.cmbPullBy.Name = "cmbPullBy";
            this.cmbPullBy.Size = new System.Drawing.Size(220, 31);
            this.cmbPullBy.TabIndex = 1;
            this.cmbPullBy.SelectedIndexChanged += new System.EventHandler(this.cmbPullBy_SelectedIndexChanged);
            // 
            // lblPullName
            // 
            this.lblPullName.AutoSize = true;
            this.lblPullName.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblPullName.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblPullName.Location = new System.Drawing.Point(15, 75);
            this.lblPullName.Name = "lblPullName";
            this.lblPullName.Size = new System.Drawing.Size(115, 23);
            this.lblPullName.TabIndex = 4;
            this.lblPullName.Text = "Voucher Type:";
            // 
            // cmbPullName
            // 
            this.cmbPullName.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmbPullName.FormattingEnabled = true;
            this.cmbPullName.IntegralHeight = false;
            this.cmbPullName.Location = new System.Drawing.Point(150, 71);
            this.cmbPullName.Name = "cmbPullName";
            this.cmbPullName.Size = new System.Drawing.Size(540, 31);
            this.cmbPullName.TabIndex = 5;
            // 
            // lblPullMethod
            // 
            this.lblPullMethod.AutoSize = true;
            this.lblPullMethod.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblPullMethod.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblPullMethod.Location = new System.Drawing.Point(390, 35);
            this.lblPullMethod.Name = "lblPullMethod";
            this.lblPullMethod.Size = new System.Drawing.Size(72, 23);
            this.lblPullMethod.TabIndex = 2;
            this.lblPullMethod.Text = "Method:";
            // 
            // cmbPullMethod
            // 
            this.cmbPullMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPullMethod.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmbPullMethod.FormattingEnabled = true;
            this.cmbPullMethod.Location = new System.Drawing.Point(475, 31);
            this.cmbPullMethod.Name = "cmbPullMethod";
            this.cmbPullMethod.Size = new System.Drawing.Size(215, 31);
            this.cmbPullMethod.TabIndex = 3;
            // 
            // lblFromDate
            // 
            this.lblFromDate.AutoSize = true;
            this.lblFromDate.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblFromDate.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblFromDate.Location = new System.Drawing.Point(15, 115);
            this.lblFromDate.Name = "lblFromDate";
            this.lblFromDate.Size = new System.Drawing.Size(54, 23);
            this.lblFromDate.TabIndex = 6;
            this.lblFromDate.Text = "From:";
            // 
            // dtpFromDate
            // 
            this.dtpFromDate.CustomFormat = "dd-MMM-yyyy";
            this.dtpFromDate.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.dtpFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFromDate.Location = new System.Drawing.Point(150, 112);
            this.dtpFromDate.Name = "dtpFromDate";
            this.dtpFromDate.Size = new System.Drawing.Size(185, 30);
            this.dtpFromDate.TabIndex = 7;
            this.dtpFromDate.ValueChanged += new System.EventHandler(this.DtpFromDate_ValueChanged);
            // 
            // lblToDate
            // 
            this.lblToDate.AutoSize = true;
            this.lblToDate.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblToDate.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblToDate.Location = new System.Drawing.Point(390, 115);
            this.lblToDate.Name = "lblToDate";
            this.lblToDate.Size = new System.Drawing.Size(30, 23);
            this.lblToDate.TabIndex = 8;
            this.lblToDate.Text = "To:";
            // 
            // dtpToDate
            // 
            this.dtpToDate.CustomFormat = "dd-MMM-yyyy";
            this.dtpToDate.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.dtpToDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpToDate.Location = new System.Drawing.Point(475, 112);
            this.dtpToDate.Name = "dtpToDate";
            this.dtpToDate.Size = new System.Drawing.Size(185, 30);
            this.dtpToDate.TabIndex = 9;
            // 
            // btnPullVouchers
            // 
            this.btnPullVouchers.BackColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnPullVouchers.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPullVouchers.FlatAppearance.BorderSize = 0;
            this.btnPullVouchers.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this.btnPullVouchers.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(25, 118, 210);
            this.btnPullVouchers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPullVouchers.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnPullVouchers.ForeColor = System.Drawing.Color.White;
            this.btnPullVouchers.Location = new System.Drawing.Point(715, 66);
            this.btnPullVouchers.Name = "btnPullVouchers";
            this.btnPullVouchers.Size = new System.Drawing.Size(190, 46);
            this.btnPullVouchers.TabIndex = 10;
            this.btnPullVouchers.Text = "Pull Vouchers";
            this.btnPullVouchers.UseVisualStyleBackColor = false;
            this.btnPullVouchers.Click += new System.EventHandler(this.BtnFetchFromTally_Click);
            // 
            // frmTestMode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(240, 248, 255);
            this.ClientSize = new System.Drawing.Size(950, 655);
            this.Controls.Add(this.lblFormTitle);
            this.Controls.Add(this.lblAccountType);
            this.Controls.Add(this.cmbAccountType);
            this.Controls.Add(this.grpExcelFile);
            this.Controls.Add(this.btnMapping);
            this.Controls.Add(this.btnConvert);
            this.Controls.Add(this.lblCompany);
            this.Controls.Add(this.cmbCompanies);
            this.Controls.Add(this.btnReloadCompany);
            this.Controls.Add(this.grpGstr);
            this.Controls.Add(this.grpQuickActions);
            this.Controls.Add(this.grpTallyVouchers);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTestMode";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Test Mode";
            this.Load += new System.EventHandler(this.FrmTestMode_Load);
            this.grpExcelFile.ResumeLayout(false);
            this.grpExcelFile.PerformLayout();
            this.grpGstr.ResumeLayout(false);
            this.grpGstr.PerformLayout();
            this.grpQuickActions.ResumeLayout(false);
            this.grpTallyVouchers.ResumeLayout(false);
            this.grpTallyVouchers.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblFormTitle;
        private System.Windows.Forms.Label lblAccountType;
        private System.Windows.Forms.ComboBox cmbAccountType;
        private System.Windows.Forms.GroupBox grpExcelFile;
        private System.Windows.Forms.TextBox tbExcelName;
        private System.Windows.Forms.Label lblExcel;
        private System.Windows.Forms.Button btnBrowser;
        private System.Windows.Forms.Button btnMapping;
        private PrimaryButton btnConvert;
        private System.Windows.Forms.Label lblCompany;
        private System.Windows.Forms.ComboBox cmbCompanies;
        private System.Windows.Forms.Button btnReloadCompany;
        private System.Windows.Forms.GroupBox grpGstr;
        private System.Windows.Forms.Label lblGstr2A;
        private System.Windows.Forms.TextBox txt2A;
        private System.Windows.Forms.Button btnBrowse2A;
        private System.Windows.Forms.Label lblGstr2B;
        private System.Windows.Forms.TextBox txt2B;
        private System.Windows.Forms.Button btnBrowse2B;
        private PrimaryButton btnConvertGstr;
        private System.Windows.Forms.GroupBox grpQuickActions;
        private System.Windows.Forms.Button btneCommerce;
        private System.Windows.Forms.Button btnBankPdfToExcel;
        private System.Windows.Forms.GroupBox grpTallyVouchers;
        private System.Windows.Forms.Label lblPullName;
        private System.Windows.Forms.Label lblPullBy;
        private System.Windows.Forms.ComboBox cmbPullBy;
        private SearchableComboBox cmbPullName;
        private System.Windows.Forms.Label lblPullMethod;
        private System.Windows.Forms.ComboBox cmbPullMethod;
        private System.Windows.Forms.Label lblFromDate;
        private System.Windows.Forms.DateTimePicker dtpFromDate;
        private System.Windows.Forms.Label lblToDate;
        private System.Windows.Forms.DateTimePicker dtpToDate;
        private System.Windows.Forms.Button btnPullVouchers;
    }
}
