using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    partial class frmImportReview
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private TableLayoutPanel tblCards;
        private Panel pnlCardCompany;
        private Panel pnlAccentCompany;
        private Label capCompany;
        private Label lblCompany;
        private Panel pnlCardVoucherType;
        private Panel pnlAccentVoucherType;
        private Label capVoucherType;
        private SearchableComboBox cmbVoucherType;
        private Panel pnlCardPeriod;
        private Panel pnlAccentPeriod;
        private Label capPeriod;
        private Label lblPeriod;
        private Panel pnlCardBills;
        private Panel pnlAccentBills;
        private Label capBills;
        private Label lblBills;
        private FlowLayoutPanel flpFilters;
        private LinkLabel lnkSearchHelp;
        private TextBox txtSearch;
        private Button btnClear;
        private Label lblShow;
        private Button btnAllBills;
        private Button btnReverseCharge;
        private Button btnNotMatching;
        private Button btnNameFromTally;
        private FlowLayoutPanel flpReplace;
        private Label lblReplaceCaption;
        private SearchableComboBox cmbReplaceLedger;
        private Label lblReplaceVoucherCaption;
        private SearchableComboBox cmbReplaceVoucher;
        private Button btnReplace;
        private Label lblReplaceScope;
        private Grid dgvData;
        private DataGridViewTextBoxColumn colBillNumber;
        private DataGridViewTextBoxColumn colDate;
        private DataGridViewTextBoxColumn colParty;
        private DataGridViewTextBoxColumn colGstin;
        private DataGridViewTextBoxColumn colRate;
        private DataGridViewTextBoxColumn colLedgerTwo;
        private DataGridViewTextBoxColumn colTaxable;
        private DataGridViewTextBoxColumn colCgst;
        private DataGridViewTextBoxColumn colSgst;
        private DataGridViewTextBoxColumn colIgst;
        private DataGridViewTextBoxColumn colCess;
        private DataGridViewTextBoxColumn colTotal;
        private DataGridViewTextBoxColumn colReverseCharge;
        private TableLayoutPanel tblButtons;
        private Button btnCancel;
        private Label lblBackupNote;
        private PrimaryButton btnExport;
        private TableLayoutPanel tblSummary;
        private Label lblSummaryRows;
        private Label lblSummaryTaxes;
        private Label lblSummaryInvoiceTotal;
        private Label lblSummaryCheck;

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
            this.tblCards = new TableLayoutPanel();
            this.pnlCardCompany = new Panel();
            this.pnlAccentCompany = new Panel();
            this.capCompany = new Label();
            this.lblCompany = new Label();
            this.pnlCardVoucherType = new Panel();
            this.pnlAccentVoucherType = new Panel();
            this.capVoucherType = new Label();
            this.cmbVoucherType = new SearchableComboBox();
            this.pnlCardPeriod = new Panel();
            this.pnlAccentPeriod = new Panel();
            this.capPeriod = new Label();
            this.lblPeriod = new Label();
            this.pnlCardBills = new Panel();
            this.pnlAccentBills = new Panel();
            this.capBills = new Label();
            this.lblBills = new Label();
            this.flpFilters = new FlowLayoutPanel();
            this.lnkSearchHelp = new LinkLabel();
            this.txtSearch = new TextBox();
            this.btnClear = new Button();
            this.lblShow = new Label();
            this.btnAllBills = new Button();
            this.btnReverseCharge = new Button();
            this.btnNotMatching = new Button();
            this.btnNameFromTally = new Button();
            this.flpReplace = new FlowLayoutPanel();
            this.lblReplaceCaption = new Label();
            this.cmbReplaceLedger = new SearchableComboBox();
            this.lblReplaceVoucherCaption = new Label();
            this.cmbReplaceVoucher = new SearchableComboBox();
            this.btnReplace = new Button();
            this.lblReplaceScope = new Label();
            this.dgvData = new Grid();
            this.colBillNumber = new DataGridViewTextBoxColumn();
            this.colDate = new DataGridViewTextBoxColumn();
            this.colParty = new DataGridViewTextBoxColumn();
            this.colGstin = new DataGridViewTextBoxColumn();
            this.colRate = new DataGridViewTextBoxColumn();
            this.colLedgerTwo = new DataGridViewTextBoxColumn();
            this.colTaxable = new DataGridViewTextBoxColumn();
            this.colCgst = new DataGridViewTextBoxColumn();
            this.colSgst = new DataGridViewTextBoxColumn();
            this.colIgst = new DataGridViewTextBoxColumn();
            this.colCess = new DataGridViewTextBoxColumn();
            this.colTotal = new DataGridViewTextBoxColumn();
            this.colReverseCharge = new DataGridViewTextBoxColumn();
            this.tblButtons = new TableLayoutPanel();
            this.btnCancel = new Button();
            this.lblBackupNote = new Label();
            this.btnExport = new PrimaryButton();
            this.tblSummary = new TableLayoutPanel();
            this.lblSummaryRows = new Label();
            this.lblSummaryTaxes = new Label();
            this.lblSummaryInvoiceTotal = new Label();
            this.lblSummaryCheck = new Label();
            this.tblCards.SuspendLayout();
            this.pnlCardCompany.SuspendLayout();
            this.pnlCardVoucherType.SuspendLayout();
            this.pnlCardPeriod.SuspendLayout();
            this.pnlCardBills.SuspendLayout();
            this.flpFilters.SuspendLayout();
            this.flpReplace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).BeginInit();
            this.tblButtons.SuspendLayout();
            this.tblSummary.SuspendLayout();
            this.SuspendLayout();
            //
            // tblCards
            //
            this.tblCards.ColumnCount = 4;
            this.tblCards.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 32F));
            this.tblCards.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 32F));
            this.tblCards.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 23F));
            this.tblCards.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 13F));
            this.tblCards.Controls.Add(this.pnlCardCompany, 0, 0);
            this.tblCards.Controls.Add(this.pnlCardVoucherType, 1, 0);
            this.tblCards.Controls.Add(this.pnlCardPeriod, 2, 0);
            this.tblCards.Controls.Add(this.pnlCardBills, 3, 0);
            this.tblCards.Dock = DockStyle.Top;
            this.tblCards.Name = "tblCards";
            this.tblCards.RowCount = 1;
            this.tblCards.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tblCards.Size = new Size(1184, 74);
            this.tblCards.TabIndex = 0;
            //
            // pnlCardCompany
            //
            this.pnlCardCompany.BackColor = Color.White;
            this.pnlCardCompany.BorderStyle = BorderStyle.FixedSingle;
            this.pnlCardCompany.Controls.Add(this.lblCompany);
            this.pnlCardCompany.Controls.Add(this.capCompany);
            this.pnlCardCompany.Controls.Add(this.pnlAccentCompany);
            this.pnlCardCompany.Dock = DockStyle.Fill;
            this.pnlCardCompany.Name = "pnlCardCompany";
            this.pnlCardCompany.Size = new Size(370, 68);
            //
            // pnlAccentCompany
            //
            this.pnlAccentCompany.BackColor = Color.FromArgb(33, 150, 243);
            this.pnlAccentCompany.Dock = DockStyle.Top;
            this.pnlAccentCompany.Name = "pnlAccentCompany";
            this.pnlAccentCompany.Size = new Size(368, 3);
            //
            // capCompany
            //
            this.capCompany.AutoSize = true;
            this.capCompany.Font = new Font("Segoe UI", 9.75F);
            this.capCompany.ForeColor = Color.FromArgb(108, 117, 125);
            this.capCompany.Location = new System.Drawing.Point(10, 9);
            this.capCompany.Name = "capCompany";
            this.capCompany.Text = "Connected company";
            //
            // lblCompany
            //
            this.lblCompany.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblCompany.AutoEllipsis = true;
            this.lblCompany.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Bold);
            this.lblCompany.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblCompany.Location = new System.Drawing.Point(10, 32);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new Size(348, 26);
            //
            // pnlCardVoucherType
            //
            this.pnlCardVoucherType.BackColor = Color.White;
            this.pnlCardVoucherType.BorderStyle = BorderStyle.FixedSingle;
            this.pnlCardVoucherType.Controls.Add(this.cmbVoucherType);
            this.pnlCardVoucherType.Controls.Add(this.capVoucherType);
            this.pnlCardVoucherType.Controls.Add(this.pnlAccentVoucherType);
            this.pnlCardVoucherType.Dock = DockStyle.Fill;
            this.pnlCardVoucherType.Name = "pnlCardVoucherType";
            this.pnlCardVoucherType.Size = new Size(370, 68);
            //
            // pnlAccentVoucherType
            //
            this.pnlAccentVoucherType.BackColor = Color.FromArgb(33, 150, 243);
            this.pnlAccentVoucherType.Dock = DockStyle.Top;
            this.pnlAccentVoucherType.Name = "pnlAccentVoucherType";
            this.pnlAccentVoucherType.Size = new Size(368, 3);
            //
            // capVoucherType
            //
            this.capVoucherType.AutoSize = true;
            this.capVoucherType.Font = new Font("Segoe UI", 9.75F);
            this.capVoucherType.ForeColor = Color.FromArgb(108, 117, 125);
            this.capVoucherType.Location = new System.Drawing.Point(10, 9);
            this.capVoucherType.Name = "capVoucherType";
            this.capVoucherType.Text = "Voucher type in Tally";
            //
            // cmbVoucherType
            //
            this.cmbVoucherType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmbVoucherType.BackColor = Color.FromArgb(255, 249, 225);
            this.cmbVoucherType.Font = new Font("Segoe UI Semibold", 10.8F, FontStyle.Bold);
            this.cmbVoucherType.Location = new System.Drawing.Point(10, 30);
            this.cmbVoucherType.Name = "cmbVoucherType";
            this.cmbVoucherType.Size = new Size(348, 31);
            this.cmbVoucherType.TabIndex = 1;
            this.cmbVoucherType.SelectedIndexChanged += new System.EventHandler(this.CmbVoucherType_Changed);
            this.cmbVoucherType.TextChanged += new System.EventHandler(this.CmbVoucherType_TextChanged);
            this.cmbVoucherType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmbVoucherType_KeyDown);
            this.cmbVoucherType.Leave += new System.EventHandler(this.CmbVoucherType_Leave);
            //
            // pnlCardPeriod
            //
            this.pnlCardPeriod.BackColor = Color.White;
            this.pnlCardPeriod.BorderStyle = BorderStyle.FixedSingle;
            this.pnlCardPeriod.Controls.Add(this.lblPeriod);
            this.pnlCardPeriod.Controls.Add(this.capPeriod);
            this.pnlCardPeriod.Controls.Add(this.pnlAccentPeriod);
            this.pnlCardPeriod.Dock = DockStyle.Fill;
            this.pnlCardPeriod.Name = "pnlCardPeriod";
            this.pnlCardPeriod.Size = new Size(266, 68);
            //
            // pnlAccentPeriod
            //
            this.pnlAccentPeriod.BackColor = Color.FromArgb(33, 150, 243);
            this.pnlAccentPeriod.Dock = DockStyle.Top;
            this.pnlAccentPeriod.Name = "pnlAccentPeriod";
            this.pnlAccentPeriod.Size = new Size(264, 3);
            //
            // capPeriod
            //
            this.capPeriod.AutoSize = true;
            this.capPeriod.Font = new Font("Segoe UI", 9.75F);
            this.capPeriod.ForeColor = Color.FromArgb(108, 117, 125);
            this.capPeriod.Location = new System.Drawing.Point(10, 9);
            this.capPeriod.Name = "capPeriod";
            this.capPeriod.Text = "Period";
            //
            // lblPeriod
            //
            this.lblPeriod.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblPeriod.AutoEllipsis = true;
            this.lblPeriod.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Bold);
            this.lblPeriod.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblPeriod.Location = new System.Drawing.Point(10, 32);
            this.lblPeriod.Name = "lblPeriod";
            this.lblPeriod.Size = new Size(244, 26);
            //
            // pnlCardBills
            //
            this.pnlCardBills.BackColor = Color.White;
            this.pnlCardBills.BorderStyle = BorderStyle.FixedSingle;
            this.pnlCardBills.Controls.Add(this.lblBills);
            this.pnlCardBills.Controls.Add(this.capBills);
            this.pnlCardBills.Controls.Add(this.pnlAccentBills);
            this.pnlCardBills.Dock = DockStyle.Fill;
            this.pnlCardBills.Name = "pnlCardBills";
            this.pnlCardBills.Size = new Size(150, 68);
            //
            // pnlAccentBills
            //
            this.pnlAccentBills.BackColor = Color.FromArgb(33, 150, 243);
            this.pnlAccentBills.Dock = DockStyle.Top;
            this.pnlAccentBills.Name = "pnlAccentBills";
            this.pnlAccentBills.Size = new Size(148, 3);
            //
            // capBills
            //
            this.capBills.AutoSize = true;
            this.capBills.Font = new Font("Segoe UI", 9.75F);
            this.capBills.ForeColor = Color.FromArgb(108, 117, 125);
            this.capBills.Location = new System.Drawing.Point(10, 9);
            this.capBills.Name = "capBills";
            this.capBills.Text = "Bills";
            //
            // lblBills
            //
            this.lblBills.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblBills.AutoEllipsis = true;
            this.lblBills.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Bold);
            this.lblBills.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblBills.Location = new System.Drawing.Point(10, 32);
            this.lblBills.Name = "lblBills";
            this.lblBills.Size = new Size(128, 26);
            this.lblBills.Text = "0";
            //
            // flpFilters
            //
            this.flpFilters.Controls.Add(this.lnkSearchHelp);
            this.flpFilters.Controls.Add(this.txtSearch);
            this.flpFilters.Controls.Add(this.btnClear);
            this.flpFilters.Controls.Add(this.lblShow);
            this.flpFilters.Controls.Add(this.btnAllBills);
            this.flpFilters.Controls.Add(this.btnReverseCharge);
            this.flpFilters.Controls.Add(this.btnNotMatching);
            this.flpFilters.Controls.Add(this.btnNameFromTally);
            this.flpFilters.Dock = DockStyle.Top;
            this.flpFilters.Name = "flpFilters";
            this.flpFilters.Padding = new Padding(0, 10, 0, 0);
            this.flpFilters.Size = new Size(1184, 46);
            this.flpFilters.TabIndex = 2;
            this.flpFilters.WrapContents = false;
            //
            // lnkSearchHelp
            //
            this.lnkSearchHelp.AutoSize = true;
            this.lnkSearchHelp.Font = new Font("Segoe UI", 9.75F);
            this.lnkSearchHelp.Margin = new Padding(3, 7, 3, 0);
            this.lnkSearchHelp.Name = "lnkSearchHelp";
            this.lnkSearchHelp.TabStop = false;
            this.lnkSearchHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LnkSearchHelp_LinkClicked);
            this.lnkSearchHelp.Text = "Search?";
            //
            // txtSearch
            //
            this.txtSearch.BackColor = Color.FromArgb(255, 249, 196);
            this.txtSearch.Font = new Font("Segoe UI", 10.2F);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new Size(340, 30);
            this.txtSearch.TabIndex = 2;
            this.txtSearch.TextChanged += new System.EventHandler(this.TxtSearch_TextChanged);
            //
            // btnClear
            //
            this.btnClear.BackColor = Color.White;
            this.btnClear.FlatAppearance.BorderColor = Color.FromArgb(221, 221, 221);
            this.btnClear.FlatStyle = FlatStyle.Flat;
            this.btnClear.Font = new Font("Segoe UI", 9.75F);
            this.btnClear.Margin = new Padding(3, 3, 24, 3);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(70, 30);
            this.btnClear.TabIndex = 3;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.BtnClear_Click);
            //
            // lblShow
            //
            this.lblShow.AutoSize = true;
            this.lblShow.Font = new Font("Segoe UI", 9.75F);
            this.lblShow.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblShow.Margin = new Padding(3, 8, 3, 0);
            this.lblShow.Name = "lblShow";
            this.lblShow.Text = "Show";
            //
            // btnAllBills
            //
            this.btnAllBills.AutoSize = true;
            this.btnAllBills.Cursor = Cursors.Hand;
            this.btnAllBills.FlatStyle = FlatStyle.Flat;
            this.btnAllBills.Font = new Font("Segoe UI", 9.75F);
            this.btnAllBills.Margin = new Padding(3, 2, 3, 3);
            this.btnAllBills.MinimumSize = new Size(0, 30);
            this.btnAllBills.Name = "btnAllBills";
            this.btnAllBills.TabIndex = 4;
            this.btnAllBills.Text = "All bills";
            this.btnAllBills.Click += new System.EventHandler(this.BtnAllBills_Click);
            //
            // btnReverseCharge
            //
            this.btnReverseCharge.AutoSize = true;
            this.btnReverseCharge.Cursor = Cursors.Hand;
            this.btnReverseCharge.FlatStyle = FlatStyle.Flat;
            this.btnReverseCharge.Font = new Font("Segoe UI", 9.75F);
            this.btnReverseCharge.Margin = new Padding(3, 2, 3, 3);
            this.btnReverseCharge.MinimumSize = new Size(0, 30);
            this.btnReverseCharge.Name = "btnReverseCharge";
            this.btnReverseCharge.TabIndex = 5;
            this.btnReverseCharge.Click += new System.EventHandler(this.BtnReverseCharge_Click);
            //
            // btnNotMatching
            //
            this.btnNotMatching.AutoSize = true;
            this.btnNotMatching.Cursor = Cursors.Hand;
            this.btnNotMatching.FlatStyle = FlatStyle.Flat;
            this.btnNotMatching.Font = new Font("Segoe UI", 9.75F);
            this.btnNotMatching.Margin = new Padding(3, 2, 3, 3);
            this.btnNotMatching.MinimumSize = new Size(0, 30);
            this.btnNotMatching.Name = "btnNotMatching";
            this.btnNotMatching.TabIndex = 6;
            this.btnNotMatching.Click += new System.EventHandler(this.BtnNotMatching_Click);
            //
            // btnNameFromTally
            //
            this.btnNameFromTally.AutoSize = true;
            this.btnNameFromTally.Cursor = Cursors.Hand;
            this.btnNameFromTally.FlatStyle = FlatStyle.Flat;
            this.btnNameFromTally.Font = new Font("Segoe UI", 9.75F);
            this.btnNameFromTally.Margin = new Padding(3, 2, 3, 3);
            this.btnNameFromTally.MinimumSize = new Size(0, 30);
            this.btnNameFromTally.Name = "btnNameFromTally";
            this.btnNameFromTally.TabIndex = 7;
            this.btnNameFromTally.Click += new System.EventHandler(this.BtnNameFromTally_Click);
            //
            // flpReplace
            //
            this.flpReplace.Controls.Add(this.lblReplaceCaption);
            this.flpReplace.Controls.Add(this.cmbReplaceLedger);
            this.flpReplace.Controls.Add(this.lblReplaceVoucherCaption);
            this.flpReplace.Controls.Add(this.cmbReplaceVoucher);
            this.flpReplace.Controls.Add(this.btnReplace);
            this.flpReplace.Controls.Add(this.lblReplaceScope);
            this.flpReplace.Dock = DockStyle.Top;
            this.flpReplace.Name = "flpReplace";
            this.flpReplace.Padding = new Padding(0, 2, 0, 6);
            this.flpReplace.Size = new Size(1184, 42);
            this.flpReplace.TabIndex = 7;
            this.flpReplace.WrapContents = false;
            //
            // lblReplaceCaption
            //
            this.lblReplaceCaption.AutoSize = true;
            this.lblReplaceCaption.Font = new Font("Segoe UI", 9.75F);
            this.lblReplaceCaption.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblReplaceCaption.Margin = new Padding(3, 8, 3, 0);
            this.lblReplaceCaption.Name = "lblReplaceCaption";
            this.lblReplaceCaption.Text = "Replace in visible rows   Ledger 2";
            //
            // cmbReplaceLedger
            //
            this.cmbReplaceLedger.Font = new Font("Segoe UI", 10.2F);
            this.cmbReplaceLedger.Name = "cmbReplaceLedger";
            this.cmbReplaceLedger.Size = new Size(280, 31);
            this.cmbReplaceLedger.TabIndex = 8;
            this.cmbReplaceLedger.TextChanged += new System.EventHandler(this.CmbReplaceLedger_Changed);
            this.cmbReplaceLedger.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            //
            // lblReplaceVoucherCaption
            //
            this.lblReplaceVoucherCaption.AutoSize = true;
            this.lblReplaceVoucherCaption.Font = new Font("Segoe UI", 9.75F);
            this.lblReplaceVoucherCaption.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblReplaceVoucherCaption.Margin = new Padding(14, 8, 3, 0);
            this.lblReplaceVoucherCaption.Name = "lblReplaceVoucherCaption";
            this.lblReplaceVoucherCaption.Text = "Voucher type";
            //
            // cmbReplaceVoucher
            //
            this.cmbReplaceVoucher.Font = new Font("Segoe UI", 10.2F);
            this.cmbReplaceVoucher.Name = "cmbReplaceVoucher";
            this.cmbReplaceVoucher.Size = new Size(200, 31);
            this.cmbReplaceVoucher.TabIndex = 9;
            this.cmbReplaceVoucher.TextChanged += new System.EventHandler(this.CmbReplaceVoucher_Changed);
            this.cmbReplaceVoucher.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            //
            // btnReplace
            //
            this.btnReplace.BackColor = Color.White;
            this.btnReplace.Cursor = Cursors.Hand;
            this.btnReplace.FlatAppearance.BorderColor = Color.FromArgb(33, 150, 243);
            this.btnReplace.FlatStyle = FlatStyle.Flat;
            this.btnReplace.Font = new Font("Segoe UI", 9.75F);
            this.btnReplace.ForeColor = Color.FromArgb(33, 150, 243);
            this.btnReplace.Margin = new Padding(3, 3, 3, 3);
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Size = new Size(90, 30);
            this.btnReplace.TabIndex = 10;
            this.btnReplace.Text = "Replace";
            this.btnReplace.UseVisualStyleBackColor = false;
            this.btnReplace.Click += new System.EventHandler(this.BtnReplace_Click);
            //
            // lblReplaceScope
            //
            this.lblReplaceScope.AutoSize = true;
            this.lblReplaceScope.Font = new Font("Segoe UI", 9.75F, FontStyle.Italic);
            this.lblReplaceScope.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblReplaceScope.Margin = new Padding(10, 8, 3, 0);
            this.lblReplaceScope.Name = "lblReplaceScope";
            //
            // dgvData
            //
            this.dgvData.AutoGenerateColumns = false;
            this.dgvData.Columns.AddRange(new DataGridViewColumn[] {
            this.colBillNumber,
            this.colDate,
            this.colParty,
            this.colGstin,
            this.colRate,
            this.colLedgerTwo,
            this.colTaxable,
            this.colCgst,
            this.colSgst,
            this.colIgst,
            this.colCess,
            this.colTotal,
            this.colReverseCharge});
            this.dgvData.Dock = DockStyle.Fill;
            this.dgvData.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            this.dgvData.Name = "dgvData";
            this.dgvData.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dgvData.TabIndex = 10;
            this.dgvData.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DataGridView_CellFormatting);
            this.dgvData.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.DataGridView_CellToolTipTextNeeded);
            this.dgvData.CellValueChanged += new DataGridViewCellEventHandler(this.DataGridView_CellValueChanged);
            this.dgvData.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.DataGridView_EditingControlShowing);
            //
            // colBillNumber
            //
            this.colBillNumber.DataPropertyName = "SL NO";
            this.colBillNumber.HeaderText = "Bill no";
            this.colBillNumber.Name = "colBillNumber";
            this.colBillNumber.ReadOnly = true;
            //
            // colDate
            //
            this.colDate.DataPropertyName = "Date";
            this.colDate.HeaderText = "Date";
            this.colDate.Name = "colDate";
            this.colDate.ReadOnly = true;
            //
            // colParty
            //
            this.colParty.DataPropertyName = "PARTY NAME";
            this.colParty.HeaderText = "Party";
            this.colParty.MinimumWidth = 160;
            this.colParty.Name = "colParty";
            this.colParty.ReadOnly = true;
            //
            // colGstin
            //
            this.colGstin.DataPropertyName = "GSTIN";
            this.colGstin.HeaderText = "GSTIN";
            this.colGstin.Name = "colGstin";
            this.colGstin.ReadOnly = true;
            //
            // colRate
            //
            DataGridViewCellStyle rateStyle = new DataGridViewCellStyle();
            rateStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colRate.DataPropertyName = "GST RATE";
            this.colRate.DefaultCellStyle = rateStyle;
            this.colRate.HeaderText = "GST %";
            this.colRate.Name = "colRate";
            this.colRate.ReadOnly = true;
            //
            // colLedgerTwo
            //
            DataGridViewCellStyle ledgerTwoStyle = new DataGridViewCellStyle();
            ledgerTwoStyle.BackColor = Color.FromArgb(240, 247, 255);
            this.colLedgerTwo.DataPropertyName = "Ledger 2";
            this.colLedgerTwo.DefaultCellStyle = ledgerTwoStyle;
            this.colLedgerTwo.HeaderText = "Ledger 2  ✎";
            this.colLedgerTwo.Name = "colLedgerTwo";
            this.colLedgerTwo.ToolTipText = "Type to change the ledger for this row. The GST rate is added to the name.";
            //
            // colTaxable
            //
            this.colTaxable.DataPropertyName = "Amount 2";
            this.colTaxable.DefaultCellStyle = rateStyle;
            this.colTaxable.HeaderText = "Taxable";
            this.colTaxable.Name = "colTaxable";
            this.colTaxable.ReadOnly = true;
            //
            // colCgst
            //
            this.colCgst.DataPropertyName = "Amount 3";
            this.colCgst.DefaultCellStyle = rateStyle;
            this.colCgst.HeaderText = "CGST";
            this.colCgst.Name = "colCgst";
            this.colCgst.ReadOnly = true;
            //
            // colSgst
            //
            this.colSgst.DataPropertyName = "Amount 4";
            this.colSgst.DefaultCellStyle = rateStyle;
            this.colSgst.HeaderText = "SGST";
            this.colSgst.Name = "colSgst";
            this.colSgst.ReadOnly = true;
            //
            // colIgst
            //
            this.colIgst.DataPropertyName = "Amount 5";
            this.colIgst.DefaultCellStyle = rateStyle;
            this.colIgst.HeaderText = "IGST";
            this.colIgst.Name = "colIgst";
            this.colIgst.ReadOnly = true;
            //
            // colCess
            //
            this.colCess.DataPropertyName = "Amount 6";
            this.colCess.DefaultCellStyle = rateStyle;
            this.colCess.HeaderText = "Cess";
            this.colCess.Name = "colCess";
            this.colCess.ReadOnly = true;
            //
            // colTotal
            //
            this.colTotal.DataPropertyName = "TOTAL";
            this.colTotal.DefaultCellStyle = rateStyle;
            this.colTotal.HeaderText = "Invoice total";
            this.colTotal.Name = "colTotal";
            this.colTotal.ReadOnly = true;
            //
            // colReverseCharge
            //
            this.colReverseCharge.DataPropertyName = "REVERSE CHARGE";
            this.colReverseCharge.HeaderText = "Reverse charge";
            this.colReverseCharge.Name = "colReverseCharge";
            this.colReverseCharge.ReadOnly = true;
            //
            // tblButtons
            //
            this.tblButtons.ColumnCount = 3;
            this.tblButtons.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tblButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tblButtons.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tblButtons.Controls.Add(this.btnCancel, 0, 0);
            this.tblButtons.Controls.Add(this.lblBackupNote, 1, 0);
            this.tblButtons.Controls.Add(this.btnExport, 2, 0);
            this.tblButtons.Dock = DockStyle.Bottom;
            this.tblButtons.Name = "tblButtons";
            this.tblButtons.RowCount = 1;
            this.tblButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tblButtons.Size = new Size(1184, 50);
            this.tblButtons.TabIndex = 11;
            //
            // btnCancel
            //
            this.btnCancel.Anchor = AnchorStyles.Left;
            this.btnCancel.BackColor = Color.FromArgb(158, 158, 158);
            this.btnCancel.Cursor = Cursors.Hand;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Font = new Font("Segoe UI", 9F);
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(140, 36);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Go back";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            //
            // lblBackupNote
            //
            this.lblBackupNote.Anchor = AnchorStyles.Right;
            this.lblBackupNote.AutoSize = true;
            this.lblBackupNote.Font = new Font("Segoe UI", 9.75F);
            this.lblBackupNote.Margin = new Padding(3, 0, 16, 0);
            this.lblBackupNote.Name = "lblBackupNote";
            //
            // btnExport
            //
            this.btnExport.Anchor = AnchorStyles.Right;
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(200, 36);
            this.btnExport.TabIndex = 13;
            this.btnExport.Text = "Export To Tally";
            this.btnExport.Click += new System.EventHandler(this.BtnExport_Click);
            //
            // tblSummary
            //
            this.tblSummary.ColumnCount = 4;
            this.tblSummary.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tblSummary.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tblSummary.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tblSummary.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tblSummary.Controls.Add(this.lblSummaryRows, 0, 0);
            this.tblSummary.Controls.Add(this.lblSummaryTaxes, 1, 0);
            this.tblSummary.Controls.Add(this.lblSummaryInvoiceTotal, 2, 0);
            this.tblSummary.Controls.Add(this.lblSummaryCheck, 3, 0);
            this.tblSummary.Dock = DockStyle.Bottom;
            this.tblSummary.Name = "tblSummary";
            this.tblSummary.RowCount = 1;
            this.tblSummary.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tblSummary.Size = new Size(1184, 30);
            this.tblSummary.TabIndex = 14;
            //
            // lblSummaryRows
            //
            this.lblSummaryRows.Anchor = AnchorStyles.Left;
            this.lblSummaryRows.AutoSize = true;
            this.lblSummaryRows.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold);
            this.lblSummaryRows.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblSummaryRows.Margin = new Padding(3, 0, 18, 0);
            this.lblSummaryRows.Name = "lblSummaryRows";
            //
            // lblSummaryTaxes
            //
            this.lblSummaryTaxes.Anchor = AnchorStyles.Left;
            this.lblSummaryTaxes.AutoSize = true;
            this.lblSummaryTaxes.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold);
            this.lblSummaryTaxes.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblSummaryTaxes.Margin = new Padding(3, 0, 18, 0);
            this.lblSummaryTaxes.Name = "lblSummaryTaxes";
            //
            // lblSummaryInvoiceTotal
            //
            this.lblSummaryInvoiceTotal.Anchor = AnchorStyles.Left;
            this.lblSummaryInvoiceTotal.AutoSize = true;
            this.lblSummaryInvoiceTotal.Font = new Font("Segoe UI Semibold", 10.2F, FontStyle.Bold);
            this.lblSummaryInvoiceTotal.ForeColor = Color.FromArgb(33, 150, 243);
            this.lblSummaryInvoiceTotal.Name = "lblSummaryInvoiceTotal";
            //
            // lblSummaryCheck
            //
            this.lblSummaryCheck.Anchor = AnchorStyles.Right;
            this.lblSummaryCheck.AutoSize = true;
            this.lblSummaryCheck.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold);
            this.lblSummaryCheck.Name = "lblSummaryCheck";
            //
            // frmImportReview
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1200, 700);
            this.Controls.Add(this.dgvData);
            this.Controls.Add(this.flpReplace);
            this.Controls.Add(this.flpFilters);
            this.Controls.Add(this.tblCards);
            this.Controls.Add(this.tblButtons);
            this.Controls.Add(this.tblSummary);
            this.MinimumSize = new Size(1000, 600);
            this.Name = "frmImportReview";
            this.Padding = new Padding(10, 8, 10, 4);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Review before exporting to Tally";
            this.Load += new System.EventHandler(this.Form_Load);
            this.tblCards.ResumeLayout(false);
            this.pnlCardCompany.ResumeLayout(false);
            this.pnlCardCompany.PerformLayout();
            this.pnlCardVoucherType.ResumeLayout(false);
            this.pnlCardVoucherType.PerformLayout();
            this.pnlCardPeriod.ResumeLayout(false);
            this.pnlCardPeriod.PerformLayout();
            this.pnlCardBills.ResumeLayout(false);
            this.pnlCardBills.PerformLayout();
            this.flpFilters.ResumeLayout(false);
            this.flpFilters.PerformLayout();
            this.flpReplace.ResumeLayout(false);
            this.flpReplace.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).EndInit();
            this.tblButtons.ResumeLayout(false);
            this.tblButtons.PerformLayout();
            this.tblSummary.ResumeLayout(false);
            this.tblSummary.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
