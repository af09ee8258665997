namespace ExcelToTally
{
    partial class frmManageGSTLogin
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblSubTitle = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.txtGstPassword = new System.Windows.Forms.TextBox();
            this.lblGstPassword = new System.Windows.Forms.Label();
            this.txtGstUserId = new System.Windows.Forms.TextBox();
            this.lblGstUserId = new System.Windows.Forms.Label();
            this.txtClientName = new System.Windows.Forms.TextBox();
            this.lblClientName = new System.Windows.Forms.Label();
            this.panelGrid = new System.Windows.Forms.Panel();
            this.dgvGstLogins = new System.Windows.Forms.DataGridView();
            this.ClientName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GSTUserID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GSTPassword = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblGridTitle = new System.Windows.Forms.Label();
            this.btnExportToExcel = new System.Windows.Forms.Button();
            this.lblSecurityNote = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panelImport = new System.Windows.Forms.Panel();
            this.grpImport = new System.Windows.Forms.GroupBox();
            this.btnDownloadSample = new System.Windows.Forms.Button();
            this.btnMapColumnsImport = new System.Windows.Forms.Button();
            this.lblSelectedFile = new System.Windows.Forms.Label();
            this.btnBrowseFile = new System.Windows.Forms.Button();
            this.lblImportTitle = new System.Windows.Forms.Label();
            this.panelGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGstLogins)).BeginInit();
            this.panel1.SuspendLayout();
            this.panelImport.SuspendLayout();
            this.grpImport.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSubTitle
            // 
            this.lblSubTitle.AutoSize = true;
            this.lblSubTitle.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblSubTitle.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblSubTitle.Location = new System.Drawing.Point(10, 40);
            this.lblSubTitle.Name = "lblSubTitle";
            this.lblSubTitle.Size = new System.Drawing.Size(371, 19);
            this.lblSubTitle.TabIndex = 1;
            this.lblSubTitle.Text = "Add, edit, and manage GST portal login credentials securely";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Segoe UI", 16.2F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblTitle.Location = new System.Drawing.Point(9, 7);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(217, 30);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Manage GST Logins";
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(158, 158, 158);
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(582, 18);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.Color.FromArgb(40, 167, 69);
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnAdd.ForeColor = System.Drawing.Color.White;
            this.btnAdd.Location = new System.Drawing.Point(582, 55);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(100, 27);
            this.btnAdd.TabIndex = 6;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // txtGstPassword
            // 
            this.txtGstPassword.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtGstPassword.Location = new System.Drawing.Point(378, 55);
            this.txtGstPassword.Name = "txtGstPassword";
            this.txtGstPassword.Size = new System.Drawing.Size(200, 29);
            this.txtGstPassword.TabIndex = 5;
            // 
            // lblGstPassword
            // 
            this.lblGstPassword.AutoSize = true;
            this.lblGstPassword.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblGstPassword.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblGstPassword.Location = new System.Drawing.Point(375, 32);
            this.lblGstPassword.Name = "lblGstPassword";
            this.lblGstPassword.Size = new System.Drawing.Size(98, 19);
            this.lblGstPassword.TabIndex = 4;
            this.lblGstPassword.Text = "GST Password:";
            // 
            // txtGstUserId
            // 
            this.txtGstUserId.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtGstUserId.Location = new System.Drawing.Point(183, 55);
            this.txtGstUserId.Name = "txtGstUserId";
            this.txtGstUserId.Size = new System.Drawing.Size(191, 29);
            this.txtGstUserId.TabIndex = 3;
            // 
            // lblGstUserId
            // 
            this.lblGstUserId.AutoSize = true;
            this.lblGstUserId.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblGstUserId.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblGstUserId.Location = new System.Drawing.Point(180, 32);
            this.lblGstUserId.Name = "lblGstUserId";
            this.lblGstUserId.Size = new System.Drawing.Size(86, 19);
            this.lblGstUserId.TabIndex = 2;
            this.lblGstUserId.Text = "GST User ID:";
            // 
            // txtClientName
            // 
            this.txtClientName.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtClientName.Location = new System.Drawing.Point(14, 55);
            this.txtClientName.Name = "txtClientName";
            this.txtClientName.Size = new System.Drawing.Size(166, 29);
            this.txtClientName.TabIndex = 1;
            // 
            // lblClientName
            // 
            this.lblClientName.AutoSize = true;
            this.lblClientName.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblClientName.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblClientName.Location = new System.Drawing.Point(9, 31);
            this.lblClientName.Name = "lblClientName";
            this.lblClientName.Size = new System.Drawing.Size(87, 19);
            this.lblClientName.TabIndex = 0;
            this.lblClientName.Text = "Client Name:";
            // 
            // panelGrid
            // 
            this.panelGrid.BackColor = System.Drawing.Color.White;
            this.panelGrid.Controls.Add(this.dgvGstLogins);
            this.panelGrid.Controls.Add(this.lblGridTitle);
            this.panelGrid.Controls.Add(this.btnExportToExcel);
            this.panelGrid.Controls.Add(this.lblSecurityNote);
            this.panelGrid.Location = new System.Drawing.Point(9, 166);
            this.panelGrid.Name = "panelGrid";
            this.panelGrid.Size = new System.Drawing.Size(696, 274);
            this.panelGrid.TabIndex = 2;
            // 
            // dgvGstLogins
            // 
            this.dgvGstLogins.AllowUserToAddRows = false;
            this.dgvGstLogins.AllowUserToDeleteRows = false;
            this.dgvGstLogins.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvGstLogins.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI Semibold", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvGstLogins.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvGstLogins.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGstLogins.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ClientName,
            this.GSTUserID,
            this.GSTPassword});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvGstLogins.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvGstLogins.Location = new System.Drawing.Point(10, 38);
            this.dgvGstLogins.Name = "dgvGstLogins";
            this.dgvGstLogins.ReadOnly = true;
            this.dgvGstLogins.RowHeadersWidth = 62;
            this.dgvGstLogins.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvGstLogins.Size = new System.Drawing.Size(671, 232);
            this.dgvGstLogins.TabIndex = 1;
            // 
            // ClientName
            // 
            this.ClientName.DataPropertyName = "ClientName";
            this.ClientName.HeaderText = "ClientName";
            this.ClientName.MinimumWidth = 8;
            this.ClientName.Name = "ClientName";
            this.ClientName.ReadOnly = true;
            // 
            // GSTUserID
            // 
            this.GSTUserID.DataPropertyName = "GSTUserId";
            this.GSTUserID.HeaderText = "GSTUserID";
            this.GSTUserID.MinimumWidth = 8;
            this.GSTUserID.Name = "GSTUserID";
            this.GSTUserID.ReadOnly = true;
            // 
            // GSTPassword
            // 
            this.GSTPassword.DataPropertyName = "GSTPassword";
            this.GSTPassword.HeaderText = "GSTPassword";
            this.GSTPassword.MinimumWidth = 8;
            this.GSTPassword.Name = "GSTPassword";
            this.GSTPassword.ReadOnly = true;
            // 
            // lblGridTitle
            // 
            this.lblGridTitle.AutoSize = true;
            this.lblGridTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblGridTitle.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblGridTitle.Location = new System.Drawing.Point(10, 7);
            this.lblGridTitle.Name = "lblGridTitle";
            this.lblGridTitle.Size = new System.Drawing.Size(200, 21);
            this.lblGridTitle.TabIndex = 0;
            this.lblGridTitle.Text = "Saved GST Login Records";
            // 
            // btnExportToExcel
            // 
            this.btnExportToExcel.BackColor = System.Drawing.SystemColors.Control;
            this.btnExportToExcel.FlatAppearance.BorderSize = 0;
            this.btnExportToExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExportToExcel.Font = new System.Drawing.Font("Segoe UI Semibold", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExportToExcel.ForeColor = System.Drawing.Color.Black;
            this.btnExportToExcel.Location = new System.Drawing.Point(518, 7);
            this.btnExportToExcel.Name = "btnExportToExcel";
            this.btnExportToExcel.Size = new System.Drawing.Size(164, 24);
            this.btnExportToExcel.TabIndex = 2;
            this.btnExportToExcel.Text = "Export to Excel";
            this.btnExportToExcel.UseVisualStyleBackColor = false;
            this.btnExportToExcel.Click += new System.EventHandler(this.btnExportToExcel_Click);
            // 
            // lblSecurityNote
            // 
            this.lblSecurityNote.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSecurityNote.ForeColor = System.Drawing.Color.FromArgb(255, 128, 128);
            this.lblSecurityNote.Location = new System.Drawing.Point(9, 292);
            this.lblSecurityNote.Name = "lblSecurityNote";
            this.lblSecurityNote.Size = new System.Drawing.Size(671, 32);
            this.lblSecurityNote.TabIndex = 3;
            this.lblSecurityNote.Text = "🔒 Your GST login details are safe, they are saved only on your own computer";
            this.lblSecurityNote.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.txtClientName);
            this.panel1.Controls.Add(this.lblClientName);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.lblGstPassword);
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Controls.Add(this.txtGstUserId);
            this.panel1.Controls.Add(this.txtGstPassword);
            this.panel1.Controls.Add(this.lblGstUserId);
            this.panel1.Location = new System.Drawing.Point(9, 65);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(696, 94);
            this.panel1.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.label1.Size = new System.Drawing.Size(86, 25);
            this.label1.TabIndex = 0;
            this.label1.Text = "GST Login";
            // 
            // panelImport
            // 
            this.panelImport.BackColor = System.Drawing.Color.White;
            this.panelImport.Controls.Add(this.grpImport);
            this.panelImport.Controls.Add(this.lblImportTitle);
            this.panelImport.Location = new System.Drawing.Point(9, 443);
            this.panelImport.Name = "panelImport";
            this.panelImport.Size = new System.Drawing.Size(696, 84);
            this.panelImport.TabIndex = 3;
            // 
            // grpImport
            // 
            this.grpImport.Controls.Add(this.btnDownloadSample);
            this.grpImport.Controls.Add(this.btnMapColumnsImport);
            this.grpImport.Controls.Add(this.lblSelectedFile);
            this.grpImport.Controls.Add(this.btnBrowseFile);
            this.grpImport.Location = new System.Drawing.Point(10, 29);
            this.grpImport.Margin = new System.Windows.Forms.Padding(2);
            this.grpImport.Name = "grpImport";
            this.grpImport.Padding = new System.Windows.Forms.Padding(2);
            this.grpImport.Size = new System.Drawing.Size(671, 50);
            this.grpImport.TabIndex = 1;
            this.grpImport.TabStop = false;
            // 
            // btnDownloadSample
            // 
            this.btnDownloadSample.BackColor = System.Drawing.Color.FromArgb(76, 175, 80);
            this.btnDownloadSample.FlatAppearance.BorderSize = 0;
            this.btnDownloadSample.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDownloadSample.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnDownloadSample.ForeColor = System.Drawing.Color.White;
            this.btnDownloadSample.Location = new System.Drawing.Point(371, 15);
            this.btnDownloadSample.Margin = new System.Windows.Forms.Padding(2);
            this.btnDownloadSample.Name = "btnDownloadSample";
            this.btnDownloadSample.Size = new System.Drawing.Size(150, 28);
            this.btnDownloadSample.TabIndex = 3;
            this.btnDownloadSample.Text = "Download Sample";
            this.btnDownloadSample.UseVisualStyleBackColor = false;
            this.btnDownloadSample.Click += new System.EventHandler(this.btnDownloadSample_Click);
            // 
            // btnMapColumnsImport
            // 
            this.btnMapColumnsImport.BackColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnMapColumnsImport.Enabled = false;
            this.btnMapColumnsImport.FlatAppearance.BorderSize = 0;
            this.btnMapColumnsImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMapColumnsImport.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnMapColumnsImport.ForeColor = System.Drawing.Color.White;
            this.btnMapColumnsImport.Location = new System.Drawing.Point(526, 15);
            this.btnMapColumnsImport.Margin = new System.Windows.Forms.Padding(2);
            this.btnMapColumnsImport.Name = "btnMapColumnsImport";
            this.btnMapColumnsImport.Size = new System.Drawing.Size(138, 28);
            this.btnMapColumnsImport.TabIndex = 2;
            this.btnMapColumnsImport.Text = "Map && Import";
            this.btnMapColumnsImport.UseVisualStyleBackColor = false;
            this.btnMapColumnsImport.Click += new System.EventHandler(this.btnMapColumnsImport_Click);
            // 
            // lblSelectedFile
            // 
            this.lblSelectedFile.AutoSize = true;
            this.lblSelectedFile.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblSelectedFile.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblSelectedFile.Location = new System.Drawing.Point(76, 20);
            this.lblSelectedFile.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSelectedFile.Name = "lblSelectedFile";
            this.lblSelectedFile.Size = new System.Drawing.Size(101, 19);
            this.lblSelectedFile.TabIndex = 1;
            this.lblSelectedFile.Text = "No file selected";
            // 
            // btnBrowseFile
            // 
            this.btnBrowseFile.BackColor = System.Drawing.SystemColors.Control;
            this.btnBrowseFile.FlatAppearance.BorderSize = 0;
            this.btnBrowseFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseFile.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.btnBrowseFile.ForeColor = System.Drawing.Color.Black;
            this.btnBrowseFile.Location = new System.Drawing.Point(4, 13);
            this.btnBrowseFile.Margin = new System.Windows.Forms.Padding(2);
            this.btnBrowseFile.Name = "btnBrowseFile";
            this.btnBrowseFile.Size = new System.Drawing.Size(68, 30);
            this.btnBrowseFile.TabIndex = 0;
            this.btnBrowseFile.Text = "Browse...";
            this.btnBrowseFile.UseVisualStyleBackColor = false;
            this.btnBrowseFile.Click += new System.EventHandler(this.btnBrowseFile_Click);
            // 
            // lblImportTitle
            // 
            this.lblImportTitle.AutoSize = true;
            this.lblImportTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblImportTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblImportTitle.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblImportTitle.Location = new System.Drawing.Point(0, 0);
            this.lblImportTitle.Name = "lblImportTitle";
            this.lblImportTitle.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.lblImportTitle.Size = new System.Drawing.Size(134, 25);
            this.lblImportTitle.TabIndex = 0;
            this.lblImportTitle.Text = "Import from File";
            // 
            // frmManageGSTLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(715, 535);
            this.Controls.Add(this.panelImport);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblSubTitle);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.panelGrid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmManageGSTLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage GST Logins";
            this.Load += new System.EventHandler(this.frmManageGSTLogin_Load);
            this.panelGrid.ResumeLayout(false);
            this.panelGrid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGstLogins)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelImport.ResumeLayout(false);
            this.panelImport.PerformLayout();
            this.grpImport.ResumeLayout(false);
            this.grpImport.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblSubTitle;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox txtClientName;
        private System.Windows.Forms.Label lblClientName;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.TextBox txtGstPassword;
        private System.Windows.Forms.Label lblGstPassword;
        private System.Windows.Forms.TextBox txtGstUserId;
        private System.Windows.Forms.Label lblGstUserId;
        private System.Windows.Forms.Panel panelGrid;
        private System.Windows.Forms.DataGridView dgvGstLogins;
        private System.Windows.Forms.Label lblGridTitle;
        private System.Windows.Forms.Button btnExportToExcel;
        private System.Windows.Forms.Label lblSecurityNote;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClientName;
        private System.Windows.Forms.DataGridViewTextBoxColumn GSTUserID;
        private System.Windows.Forms.DataGridViewTextBoxColumn GSTPassword;
        private System.Windows.Forms.Panel panelImport;
        private System.Windows.Forms.Label lblImportTitle;
        private System.Windows.Forms.GroupBox grpImport;
        private System.Windows.Forms.Button btnBrowseFile;
        private System.Windows.Forms.Label lblSelectedFile;
        private System.Windows.Forms.Button btnMapColumnsImport;
        private System.Windows.Forms.Button btnDownloadSample;
    }
}
