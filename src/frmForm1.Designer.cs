namespace ExcelToTally
{
    partial class frmForm1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblMainHeading = new System.Windows.Forms.Label();
            this.lblSubHeading = new System.Windows.Forms.Label();
            this.lblTallyStatus = new System.Windows.Forms.Label();
            this.btnReload = new System.Windows.Forms.Button();
            this.pnlEntry = new System.Windows.Forms.Panel();
            this.pnlEntryHeader = new System.Windows.Forms.Panel();
            this.lblEntryTitle = new System.Windows.Forms.Label();
            this.lblKeepHint = new System.Windows.Forms.Label();
            this.lblDate = new System.Windows.Forms.Label();
            this.dtpDate = new System.Windows.Forms.DateTimePicker();
            this.chkDate = new System.Windows.Forms.CheckBox();
            this.lblVoucher = new System.Windows.Forms.Label();
            this.cmbVoucher = new SearchableComboBox();
            this.chkVoucher = new System.Windows.Forms.CheckBox();
            this.lblDebit = new System.Windows.Forms.Label();
            this.cmbDebit = new SearchableComboBox();
            this.chkDebit = new System.Windows.Forms.CheckBox();
            this.lblCredit = new System.Windows.Forms.Label();
            this.cmbCredit = new SearchableComboBox();
            this.chkCredit = new System.Windows.Forms.CheckBox();
            this.lblAmount = new System.Windows.Forms.Label();
            this.txtAmount = new System.Windows.Forms.TextBox();
            this.chkAmount = new System.Windows.Forms.CheckBox();
            this.lblNarration = new System.Windows.Forms.Label();
            this.txtNarration = new System.Windows.Forms.TextBox();
            this.chkNarration = new System.Windows.Forms.CheckBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.pnlEntries = new System.Windows.Forms.Panel();
            this.pnlEntriesHeader = new System.Windows.Forms.Panel();
            this.lblEntriesTitle = new System.Windows.Forms.Label();
            this.lblEntryCount = new System.Windows.Forms.Label();
            this.dgvData = new Grid();
            this.Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Voucher = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Debit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Credit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Amount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Narration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VoucherNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RefNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblGridHint = new System.Windows.Forms.Label();
            this.lblBackupNote = new System.Windows.Forms.Label();
            this.btnExport = new PrimaryButton();
            this.contextGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlEntry.SuspendLayout();
            this.pnlEntryHeader.SuspendLayout();
            this.pnlEntries.SuspendLayout();
            this.pnlEntriesHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).BeginInit();
            this.contextGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewCellStyle1
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.Format = "N2";
            // 
            // lblMainHeading
            // 
            this.lblMainHeading.AutoSize = true;
            this.lblMainHeading.Font = new System.Drawing.Font("Segoe UI", 16.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMainHeading.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblMainHeading.Location = new System.Drawing.Point(12, 7);
            this.lblMainHeading.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMainHeading.Name = "lblMainHeading";
            this.lblMainHeading.Size = new System.Drawing.Size(218, 38);
            this.lblMainHeading.TabIndex = 0;
            this.lblMainHeading.Text = "Direct To Tally";
            // 
            // lblSubHeading
            // 
            this.lblSubHeading.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubHeading.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblSubHeading.Location = new System.Drawing.Point(12, 49);
            this.lblSubHeading.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSubHeading.Name = "lblSubHeading";
            this.lblSubHeading.Size = new System.Drawing.Size(700, 28);
            this.lblSubHeading.TabIndex = 1;
            this.lblSubHeading.Text = "Type Payment and Receipt entries, check them in the list, then send them to Tally.";
            // 
            // lblTallyStatus
            // 
            this.lblTallyStatus.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblTallyStatus.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTallyStatus.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblTallyStatus.Location = new System.Drawing.Point(716, 49);
            this.lblTallyStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTallyStatus.Name = "lblTallyStatus";
            this.lblTallyStatus.Size = new System.Drawing.Size(448, 32);
            this.lblTallyStatus.TabIndex = 2;
            this.lblTallyStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnReload
            // 
            this.btnReload.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnReload.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnReload.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnReload.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(158, 158, 158);
            this.btnReload.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(222, 226, 230);
            this.btnReload.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(233, 236, 239);
            this.btnReload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReload.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnReload.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.btnReload.Image = Properties.Resources.icons8_synchronize_16;
            this.btnReload.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReload.Location = new System.Drawing.Point(1004, 15);
            this.btnReload.Margin = new System.Windows.Forms.Padding(4);
            this.btnReload.Name = "btnReload";
            this.btnReload.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnReload.Size = new System.Drawing.Size(160, 28);
            this.btnReload.TabIndex = 3;
            this.btnReload.TabStop = false;
            this.btnReload.Text = "Reload from Tally";
            this.btnReload.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnReload.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnReload.UseVisualStyleBackColor = false;
            this.btnReload.Click += new System.EventHandler(this.btnReload_Click);
            // 
            // pnlEntry
            // 
            this.pnlEntry.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.pnlEntry.BackColor = System.Drawing.Color.White;
            this.pnlEntry.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlEntry.Controls.Add(this.pnlEntryHeader);
            this.pnlEntry.Controls.Add(this.lblKeepHint);
            this.pnlEntry.Controls.Add(this.lblDate);
            this.pnlEntry.Controls.Add(this.dtpDate);
            this.pnlEntry.Controls.Add(this.chkDate);
            this.pnlEntry.Controls.Add(this.lblVoucher);
            this.pnlEntry.Controls.Add(this.cmbVoucher);
            this.pnlEntry.Controls.Add(this.chkVoucher);
            this.pnlEntry.Controls.Add(this.lblDebit);
            this.pnlEntry.Controls.Add(this.cmbDebit);
            this.pnlEntry.Controls.Add(this.chkDebit);
            this.pnlEntry.Controls.Add(this.lblCredit);
            this.pnlEntry.Controls.Add(this.cmbCredit);
            this.pnlEntry.Controls.Add(this.chkCredit);
            this.pnlEntry.Controls.Add(this.lblAmount);
            this.pnlEntry.Controls.Add(this.txtAmount);
            this.pnlEntry.Controls.Add(this.chkAmount);
            this.pnlEntry.Controls.Add(this.lblNarration);
            this.pnlEntry.Controls.Add(this.txtNarration);
            this.pnlEntry.Controls.Add(this.chkNarration);
            this.pnlEntry.Controls.Add(this.btnAdd);
            this.pnlEntry.Location = new System.Drawing.Point(16, 88);
            this.pnlEntry.Margin = new System.Windows.Forms.Padding(4);
            this.pnlEntry.Name = "pnlEntry";
            this.pnlEntry.Size = new System.Drawing.Size(380, 566);
            this.pnlEntry.TabIndex = 4;
            // 
            // pnlEntryHeader
            // 
            this.pnlEntryHeader.BackColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.pnlEntryHeader.Controls.Add(this.lblEntryTitle);
            this.pnlEntryHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlEntryHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlEntryHeader.Name = "pnlEntryHeader";
            this.pnlEntryHeader.Size = new System.Drawing.Size(378, 36);
            this.pnlEntryHeader.TabIndex = 0;
            // 
            // lblEntryTitle
            // 
            this.lblEntryTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblEntryTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEntryTitle.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEntryTitle.ForeColor = System.Drawing.Color.White;
            this.lblEntryTitle.Name = "lblEntryTitle";
            this.lblEntryTitle.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.lblEntryTitle.Size = new System.Drawing.Size(378, 36);
            this.lblEntryTitle.TabIndex = 0;
            this.lblEntryTitle.Text = "New Entry";
            this.lblEntryTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblKeepHint
            // 
            this.lblKeepHint.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblKeepHint.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblKeepHint.Location = new System.Drawing.Point(16, 44);
            this.lblKeepHint.Name = "lblKeepHint";
            this.lblKeepHint.Size = new System.Drawing.Size(346, 36);
            this.lblKeepHint.TabIndex = 1;
            this.lblKeepHint.Text = "Tick the box beside a field to keep its value for the next entry.";
            // 
            // lblDate
            // 
            this.lblDate.AutoSize = true;
            this.lblDate.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDate.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblDate.Location = new System.Drawing.Point(13, 84);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(160, 22);
            this.lblDate.TabIndex = 22;
            this.lblDate.Text = "Date";
            // 
            // dtpDate
            // 
            this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDate.Font = new System.Drawing.Font("Segoe UI", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpDate.Location = new System.Drawing.Point(16, 110);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.TabIndex = 2;
            this.dtpDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleFieldKeyDown);
            this.dtpDate.Size = new System.Drawing.Size(300, 32);
            // 
            // chkDate
            // 
            this.chkDate.AutoSize = true;
            this.chkDate.Location = new System.Drawing.Point(334, 118);
            this.chkDate.Name = "chkDate";
            this.chkDate.Size = new System.Drawing.Size(18, 17);
            this.chkDate.TabIndex = 42;
            this.chkDate.TabStop = false;
            this.toolTip.SetToolTip(this.chkDate, "Keep this value for the next entry");
            this.chkDate.UseVisualStyleBackColor = true;
            // 
            // lblVoucher
            // 
            this.lblVoucher.AutoSize = true;
            this.lblVoucher.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVoucher.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblVoucher.Location = new System.Drawing.Point(13, 150);
            this.lblVoucher.Name = "lblVoucher";
            this.lblVoucher.Size = new System.Drawing.Size(160, 22);
            this.lblVoucher.TabIndex = 23;
            this.lblVoucher.Text = "Voucher type";
            // 
            // cmbVoucher
            // 
            this.cmbVoucher.FormattingEnabled = true;
            this.cmbVoucher.Font = new System.Drawing.Font("Segoe UI", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbVoucher.Location = new System.Drawing.Point(16, 176);
            this.cmbVoucher.Name = "cmbVoucher";
            this.cmbVoucher.TabIndex = 3;
            this.cmbVoucher.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleFieldKeyDown);
            this.cmbVoucher.Size = new System.Drawing.Size(300, 32);
            // 
            // chkVoucher
            // 
            this.chkVoucher.AutoSize = true;
            this.chkVoucher.Location = new System.Drawing.Point(334, 184);
            this.chkVoucher.Name = "chkVoucher";
            this.chkVoucher.Size = new System.Drawing.Size(18, 17);
            this.chkVoucher.TabIndex = 43;
            this.chkVoucher.TabStop = false;
            this.toolTip.SetToolTip(this.chkVoucher, "Keep this value for the next entry");
            this.chkVoucher.UseVisualStyleBackColor = true;
            // 
            // lblDebit
            // 
            this.lblDebit.AutoSize = true;
            this.lblDebit.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDebit.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblDebit.Location = new System.Drawing.Point(13, 216);
            this.lblDebit.Name = "lblDebit";
            this.lblDebit.Size = new System.Drawing.Size(160, 22);
            this.lblDebit.TabIndex = 24;
            this.lblDebit.Text = "Debit ledger (Dr)";
            // 
            // cmbDebit
            // 
            this.cmbDebit.FormattingEnabled = true;
            this.cmbDebit.Font = new System.Drawing.Font("Segoe UI", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbDebit.Location = new System.Drawing.Point(16, 242);
            this.cmbDebit.Name = "cmbDebit";
            this.cmbDebit.TabIndex = 4;
            this.cmbDebit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleFieldKeyDown);
            this.cmbDebit.Size = new System.Drawing.Size(300, 32);
            // 
            // chkDebit
            // 
            this.chkDebit.AutoSize = true;
            this.chkDebit.Location = new System.Drawing.Point(334, 250);
            this.chkDebit.Name = "chkDebit";
            this.chkDebit.Size = new System.Drawing.Size(18, 17);
            this.chkDebit.TabIndex = 44;
            this.chkDebit.TabStop = false;
            this.toolTip.SetToolTip(this.chkDebit, "Keep this value for the next entry");
            this.chkDebit.UseVisualStyleBackColor = true;
            // 
            // lblCredit
            // 
            this.lblCredit.AutoSize = true;
            this.lblCredit.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCredit.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblCredit.Location = new System.Drawing.Point(13, 282);
            this.lblCredit.Name = "lblCredit";
            this.lblCredit.Size = new System.Drawing.Size(160, 22);
            this.lblCredit.TabIndex = 25;
            this.lblCredit.Text = "Credit ledger (Cr)";
            // 
            // cmbCredit
            // 
            this.cmbCredit.FormattingEnabled = true;
            this.cmbCredit.Font = new System.Drawing.Font("Segoe UI", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbCredit.Location = new System.Drawing.Point(16, 308);
            this.cmbCredit.Name = "cmbCredit";
            this.cmbCredit.TabIndex = 5;
            this.cmbCredit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleFieldKeyDown);
            this.cmbCredit.Size = new System.Drawing.Size(300, 32);
            // 
            // chkCredit
            // 
            this.chkCredit.AutoSize = true;
            this.chkCredit.Location = new System.Drawing.Point(334, 316);
            this.chkCredit.Name = "chkCredit";
            this.chkCredit.Size = new System.Drawing.Size(18, 17);
            this.chkCredit.TabIndex = 45;
            this.chkCredit.TabStop = false;
            this.toolTip.SetToolTip(this.chkCredit, "Keep this value for the next entry");
            this.chkCredit.UseVisualStyleBackColor = true;
            // 
            // lblAmount
            // 
            this.lblAmount.AutoSize = true;
            this.lblAmount.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAmount.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblAmount.Location = new System.Drawing.Point(13, 348);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new System.Drawing.Size(160, 22);
            this.lblAmount.TabIndex = 26;
            this.lblAmount.Text = "Amount";
            // 
            // txtAmount
            // 
            this.txtAmount.Font = new System.Drawing.Font("Segoe UI", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAmount.Location = new System.Drawing.Point(16, 374);
            this.txtAmount.Name = "txtAmount";
            this.txtAmount.TabIndex = 6;
            this.txtAmount.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleFieldKeyDown);
            this.txtAmount.Size = new System.Drawing.Size(300, 32);
            // 
            // chkAmount
            // 
            this.chkAmount.AutoSize = true;
            this.chkAmount.Location = new System.Drawing.Point(334, 382);
            this.chkAmount.Name = "chkAmount";
            this.chkAmount.Size = new System.Drawing.Size(18, 17);
            this.chkAmount.TabIndex = 46;
            this.chkAmount.TabStop = false;
            this.toolTip.SetToolTip(this.chkAmount, "Keep this value for the next entry");
            this.chkAmount.UseVisualStyleBackColor = true;
            // 
            // lblNarration
            // 
            this.lblNarration.AutoSize = true;
            this.lblNarration.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNarration.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblNarration.Location = new System.Drawing.Point(13, 414);
            this.lblNarration.Name = "lblNarration";
            this.lblNarration.Size = new System.Drawing.Size(160, 22);
            this.lblNarration.TabIndex = 27;
            this.lblNarration.Text = "Narration (optional)";
            // 
            // txtNarration
            // 
            this.txtNarration.Multiline = true;
            this.txtNarration.Font = new System.Drawing.Font("Segoe UI", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNarration.Location = new System.Drawing.Point(16, 440);
            this.txtNarration.Name = "txtNarration";
            this.txtNarration.TabIndex = 7;
            this.txtNarration.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleFieldKeyDown);
            this.txtNarration.Size = new System.Drawing.Size(300, 56);
            // 
            // chkNarration
            // 
            this.chkNarration.AutoSize = true;
            this.chkNarration.Location = new System.Drawing.Point(334, 448);
            this.chkNarration.Name = "chkNarration";
            this.chkNarration.Size = new System.Drawing.Size(18, 17);
            this.chkNarration.TabIndex = 47;
            this.chkNarration.TabStop = false;
            this.toolTip.SetToolTip(this.chkNarration, "Keep this value for the next entry");
            this.chkNarration.UseVisualStyleBackColor = true;
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this.btnAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(25, 118, 210);
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.Font = new System.Drawing.Font("Segoe UI Semibold", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAdd.ForeColor = System.Drawing.Color.White;
            this.btnAdd.Location = new System.Drawing.Point(16, 512);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(300, 36);
            this.btnAdd.TabIndex = 8;
            this.btnAdd.Text = "Add to List";
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // pnlEntries
            // 
            this.pnlEntries.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pnlEntries.BackColor = System.Drawing.Color.White;
            this.pnlEntries.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlEntries.Controls.Add(this.dgvData);
            this.pnlEntries.Controls.Add(this.lblGridHint);
            this.pnlEntries.Controls.Add(this.lblBackupNote);
            this.pnlEntries.Controls.Add(this.btnExport);
            this.pnlEntries.Controls.Add(this.pnlEntriesHeader);
            this.pnlEntries.Location = new System.Drawing.Point(408, 88);
            this.pnlEntries.Margin = new System.Windows.Forms.Padding(4);
            this.pnlEntries.Name = "pnlEntries";
            this.pnlEntries.Size = new System.Drawing.Size(756, 566);
            this.pnlEntries.TabIndex = 5;
            // 
            // pnlEntriesHeader
            // 
            this.pnlEntriesHeader.BackColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.pnlEntriesHeader.Controls.Add(this.lblEntriesTitle);
            this.pnlEntriesHeader.Controls.Add(this.lblEntryCount);
            this.pnlEntriesHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlEntriesHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlEntriesHeader.Name = "pnlEntriesHeader";
            this.pnlEntriesHeader.Size = new System.Drawing.Size(754, 36);
            this.pnlEntriesHeader.TabIndex = 0;
            // 
            // lblEntriesTitle
            // 
            this.lblEntriesTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblEntriesTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblEntriesTitle.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEntriesTitle.ForeColor = System.Drawing.Color.White;
            this.lblEntriesTitle.Name = "lblEntriesTitle";
            this.lblEntriesTitle.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.lblEntriesTitle.Size = new System.Drawing.Size(554, 36);
            this.lblEntriesTitle.TabIndex = 0;
            this.lblEntriesTitle.Text = "Entries to send";
            this.lblEntriesTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblEntryCount
            // 
            this.lblEntryCount.BackColor = System.Drawing.Color.Transparent;
            this.lblEntryCount.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblEntryCount.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEntryCount.ForeColor = System.Drawing.Color.White;
            this.lblEntryCount.Name = "lblEntryCount";
            this.lblEntryCount.Padding = new System.Windows.Forms.Padding(0, 0, 12, 0);
            this.lblEntryCount.Size = new System.Drawing.Size(200, 36);
            this.lblEntryCount.TabIndex = 1;
            this.lblEntryCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dgvData
            // 
            this.dgvData.AllowUserToAddRows = false;
            this.dgvData.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.dgvData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Date,
            this.Voucher,
            this.Debit,
            this.Credit,
            this.Amount,
            this.Narration,
            this.VoucherNo,
            this.RefNo});
            this.dgvData.ContextMenuStrip = this.contextGrid;
            this.dgvData.Location = new System.Drawing.Point(14, 50);
            this.dgvData.Name = "dgvData";
            this.dgvData.Size = new System.Drawing.Size(726, 440);
            this.dgvData.TabIndex = 1;
            // 
            // Date
            // 
            this.Date.DataPropertyName = "AUTO DATE";
            this.Date.HeaderText = "Date";
            this.Date.Name = "Date";
            // 
            // Voucher
            // 
            this.Voucher.DataPropertyName = "Voucher Select";
            this.Voucher.HeaderText = "Voucher";
            this.Voucher.Name = "Voucher";
            // 
            // Debit
            // 
            this.Debit.DataPropertyName = "Debit";
            this.Debit.HeaderText = "Debit (Dr)";
            this.Debit.Name = "Debit";
            // 
            // Credit
            // 
            this.Credit.DataPropertyName = "Credit";
            this.Credit.HeaderText = "Credit (Cr)";
            this.Credit.Name = "Credit";
            // 
            // Amount
            // 
            this.Amount.DataPropertyName = "Amount";
            this.Amount.HeaderText = "Amount";
            this.Amount.Name = "Amount";
            this.Amount.DefaultCellStyle = dataGridViewCellStyle1;
            // 
            // Narration
            // 
            this.Narration.DataPropertyName = "Narration";
            this.Narration.HeaderText = "Narration";
            this.Narration.Name = "Narration";
            // 
            // VoucherNo
            // 
            this.VoucherNo.DataPropertyName = "VOUCHER NO#";
            this.VoucherNo.HeaderText = "VoucherNo";
            this.VoucherNo.Name = "VoucherNo";
            this.VoucherNo.Visible = false;
            // 
            // RefNo
            // 
            this.RefNo.DataPropertyName = "REF NO";
            this.RefNo.HeaderText = "RefNo";
            this.RefNo.Name = "RefNo";
            this.RefNo.Visible = false;
            // 
            // lblGridHint
            // 
            this.lblGridHint.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblGridHint.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGridHint.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblGridHint.Location = new System.Drawing.Point(14, 502);
            this.lblGridHint.Name = "lblGridHint";
            this.lblGridHint.Size = new System.Drawing.Size(500, 22);
            this.lblGridHint.TabIndex = 2;
            this.lblGridHint.Text = "Right-click a row to delete it.";
            // 
            // lblBackupNote
            // 
            this.lblBackupNote.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblBackupNote.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBackupNote.ForeColor = System.Drawing.Color.FromArgb(220, 53, 69);
            this.lblBackupNote.Location = new System.Drawing.Point(14, 528);
            this.lblBackupNote.Name = "lblBackupNote";
            this.lblBackupNote.Size = new System.Drawing.Size(500, 22);
            this.lblBackupNote.TabIndex = 3;
            this.lblBackupNote.Text = "Please back up your Tally data before you export.";
            // 
            // btnExport
            // 
            this.btnExport.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnExport.Location = new System.Drawing.Point(540, 514);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(200, 36);
            this.btnExport.TabIndex = 4;
            this.btnExport.Text = "Export To Tally";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // contextGrid
            // 
            this.contextGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem});
            this.contextGrid.Name = "contextGrid";
            this.contextGrid.Size = new System.Drawing.Size(123, 30);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(122, 26);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // frmForm1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(240, 248, 255);
            this.ClientSize = new System.Drawing.Size(1180, 670);
            this.Controls.Add(this.pnlEntries);
            this.Controls.Add(this.pnlEntry);
            this.Controls.Add(this.btnReload);
            this.Controls.Add(this.lblTallyStatus);
            this.Controls.Add(this.lblSubHeading);
            this.Controls.Add(this.lblMainHeading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmForm1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Direct To Tally";
            this.Load += new System.EventHandler(this.frmForm1_Load);
            this.pnlEntry.ResumeLayout(false);
            this.pnlEntry.PerformLayout();
            this.pnlEntryHeader.ResumeLayout(false);
            this.pnlEntries.ResumeLayout(false);
            this.pnlEntriesHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).EndInit();
            this.contextGrid.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label lblMainHeading;
        private System.Windows.Forms.Label lblSubHeading;
        private System.Windows.Forms.Label lblTallyStatus;
        private System.Windows.Forms.Button btnReload;
        private System.Windows.Forms.Panel pnlEntry;
        private System.Windows.Forms.Panel pnlEntryHeader;
        private System.Windows.Forms.Label lblEntryTitle;
        private System.Windows.Forms.Label lblKeepHint;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.DateTimePicker dtpDate;
        private System.Windows.Forms.CheckBox chkDate;
        private System.Windows.Forms.Label lblVoucher;
        private SearchableComboBox cmbVoucher;
        private System.Windows.Forms.CheckBox chkVoucher;
        private System.Windows.Forms.Label lblDebit;
        private SearchableComboBox cmbDebit;
        private System.Windows.Forms.CheckBox chkDebit;
        private System.Windows.Forms.Label lblCredit;
        private SearchableComboBox cmbCredit;
        private System.Windows.Forms.CheckBox chkCredit;
        private System.Windows.Forms.Label lblAmount;
        private System.Windows.Forms.TextBox txtAmount;
        private System.Windows.Forms.CheckBox chkAmount;
        private System.Windows.Forms.Label lblNarration;
        private System.Windows.Forms.TextBox txtNarration;
        private System.Windows.Forms.CheckBox chkNarration;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Panel pnlEntries;
        private System.Windows.Forms.Panel pnlEntriesHeader;
        private System.Windows.Forms.Label lblEntriesTitle;
        private System.Windows.Forms.Label lblEntryCount;
        private Grid dgvData;
        private System.Windows.Forms.DataGridViewTextBoxColumn Date;
        private System.Windows.Forms.DataGridViewTextBoxColumn Voucher;
        private System.Windows.Forms.DataGridViewTextBoxColumn Debit;
        private System.Windows.Forms.DataGridViewTextBoxColumn Credit;
        private System.Windows.Forms.DataGridViewTextBoxColumn Amount;
        private System.Windows.Forms.DataGridViewTextBoxColumn Narration;
        private System.Windows.Forms.DataGridViewTextBoxColumn VoucherNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn RefNo;
        private System.Windows.Forms.Label lblGridHint;
        private System.Windows.Forms.Label lblBackupNote;
        private PrimaryButton btnExport;
        private System.Windows.Forms.ContextMenuStrip contextGrid;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
