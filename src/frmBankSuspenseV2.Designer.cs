using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    partial class frmBankSuspenseV2
    {
        Button btnRedo;
        Button btnDelete;
        Button btnSavedKeywords;
        RadioButton rdoAmountSerial;
        RadioButton rdoAmountHighToLow;
        RadioButton rdoAmountLowToHigh;
        Panel pnlPartyRow;
        Label lblPartyHint;
        FlowLayoutPanel pnlFooter;
        Label lblLedgerCardSummary;
        Label lblApplyScope;
        LinkLabel lnkGuide;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grid = new Grid();
            this.colSerialNo = new DataGridViewTextBoxColumn();
            this.colDate = new DataGridViewTextBoxColumn();
            this.colNarration = new DataGridViewTextBoxColumn();
            this.colReference = new DataGridViewTextBoxColumn();
            this.colAmount = new DataGridViewTextBoxColumn();
            this.colDrCr = new DataGridViewTextBoxColumn();
            this.colVoucherType = new DataGridViewTextBoxColumn();
            this.colLedger = new DataGridViewTextBoxColumn();
            this.colPartyDetected = new DataGridViewTextBoxColumn();
            this.colVoucherNumber = new DataGridViewTextBoxColumn();
            this.colRowKey = new DataGridViewTextBoxColumn();
            this.pnlHeader = new Panel();
            this.lblCompany = new Label();
            this.lblYear = new Label();
            this.lnkGuide = new LinkLabel();
            this.pnlBankLedger = new Panel();
            this.lblBankLedgerCaption = new Label();
            this.cmbBankLedger = new SearchableComboBox();
            this.lblBankLedgerHint = new Label();
            this.tlpSummary = new TableLayoutPanel();
            this.pnlTotalCard = new Panel();
            this.pnlTotalAccent = new Panel();
            this.lblTotalCaption = new Label();
            this.lblTotalCount = new Label();
            this.pnlPendingCard = new Panel();
            this.pnlPendingAccent = new Panel();
            this.lblPendingCaption = new Label();
            this.lblPendingCount = new Label();
            this.pnlClearedCard = new Panel();
            this.pnlClearedAccent = new Panel();
            this.lblClearedCaption = new Label();
            this.lblClearedCount = new Label();
            this.pnlPartyCard = new Panel();
            this.pnlPartyAccent = new Panel();
            this.lblPartyCaption = new Label();
            this.lblPartyCount = new Label();
            this.pnlProgress = new Panel();
            this.lblProgressCaption = new Label();
            this.lblProgressPercent = new Label();
            this.progressCleared = new ProgressBar();
            this.filterPanel = new RoundedFlowPanel();
            this.lblSearchCaption = new Label();
            this.txtSearch = new TextBox();
            this.lnkHelp = new LinkLabel();
            this.lblVoucherCaption = new Label();
            this.cmbVoucherFilter = new ComboBox();
            this.lblAmountTitle = new Label();
            this.chkAmountRange1 = new CheckBox();
            this.chkAmountRange2 = new CheckBox();
            this.chkAmountRange3 = new CheckBox();
            this.chkAmountRange4 = new CheckBox();
            this.rdoAmountSerial = new RadioButton();
            this.rdoAmountHighToLow = new RadioButton();
            this.rdoAmountLowToHigh = new RadioButton();
            this.btnClearFilter = new Button();
            this.lblRowCount = new Label();
            this.pnlBulkAssign = new Panel();
            this.lblKeywordsCaption = new Label();
            this.lblBulkNarrationCaption = new Label();
            this.txtBulkNarration = new TextBox();
            this.keywordChips = new KeywordChips();
            this.txtKeywords = new TextBox();
            this.lblLedgerCardSummary = new Label();
            this.ledgerTotalCards = new LedgerTotalCards();
            this.pnlPartyRow = new Panel();
            this.lblPartyHint = new Label();
            this.tlpBottom = new TableLayoutPanel();
            this.lblBulkLedgerCaption = new Label();
            this.cmbBulkLedger = new SearchableComboBox();
            this.cmbBulkVoucherType = new SearchableComboBox();
            this.lblApplyScope = new Label();
            this.btnApply = new Button();
            this.btnSavedKeywords = new Button();
            this.btnAutoDetect = new Button();
            this.tlpTotals = new TableLayoutPanel();
            this.lblDebitTotal = new Label();
            this.lblCreditTotal = new Label();
            this.lblNetTotal = new Label();
            this.lblRemainingSuspense = new Label();
            this.lblClearedSuspense = new Label();
            this.pnlFooter = new FlowLayoutPanel();
            this.btnSaveMappings = new Button();
            this.btnDelete = new Button();
            this.btnExportExcel = new Button();
            this.btnCheckInTally = new Button();
            this.btnUndo = new Button();
            this.btnRedo = new Button();
            this.btnExport = new PrimaryButton();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.pnlHeader.SuspendLayout();
            this.pnlBankLedger.SuspendLayout();
            this.tlpSummary.SuspendLayout();
            this.filterPanel.SuspendLayout();
            this.pnlBulkAssign.SuspendLayout();
            this.tlpBottom.SuspendLayout();
            this.tlpTotals.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.grid.BackgroundColor = Color.White;
            this.grid.Columns.AddRange(new DataGridViewColumn[] {
                this.colSerialNo, this.colDate, this.colNarration, this.colReference, this.colAmount, this.colDrCr,
                this.colVoucherType, this.colLedger, this.colPartyDetected, this.colVoucherNumber, this.colRowKey});
            this.grid.Dock = DockStyle.Fill;
            this.grid.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            this.grid.Name = "grid";
            this.grid.RowHeadersVisible = false;
            this.grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grid.TabIndex = 2;
            this.grid.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.grid_CellBeginEdit);
            this.grid.CellEndEdit += new DataGridViewCellEventHandler(this.grid_CellEndEdit);
            this.grid.CellValueChanged += new DataGridViewCellEventHandler(this.dgvMain_CellDoubleClick);
            this.grid.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvMain_ReadOnlyCellEdit);
            this.grid.CellValidating += new DataGridViewCellValidatingEventHandler(this.OnDataGridViewCellValidating);
            this.grid.CellFormatting += new DataGridViewCellFormattingEventHandler(this.OnDataGridViewCellFormatting);
            this.grid.CellPainting += new DataGridViewCellPaintingEventHandler(this.OnHeaderPainting);
            this.grid.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.OnHeaderMouseClick);
            this.grid.CurrentCellChanged += new System.EventHandler(this.CardRefreshSummary_Click);
            this.grid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.Grid_EditingControlShowing);
            // 
            // grid columns
            // 
            this.colSerialNo.DataPropertyName = "SrNo";
            this.colSerialNo.FillWeight = 4F;
            this.colSerialNo.HeaderText = "Sr";
            this.colSerialNo.Name = "SrNo";
            this.colSerialNo.ReadOnly = true;
            this.colDate.DataPropertyName = "AUTO DATE";
            this.colDate.FillWeight = 8F;
            this.colDate.HeaderText = "Date";
            this.colDate.Name = "Date";
            this.colDate.ReadOnly = true;
            this.colNarration.DataPropertyName = "Narration";
            this.colNarration.FillWeight = 30F;
            this.colNarration.HeaderText = "Narration";
            this.colNarration.Name = "Narration";
            this.colNarration.ReadOnly = true;
            this.colReference.DataPropertyName = "REF NO";
            this.colReference.FillWeight = 8F;
            this.colReference.HeaderText = "Ref No";
            this.colReference.Name = "RefNo";
            this.colReference.ReadOnly = true;
            this.colAmount.DataPropertyName = "Amount 1";
            this.colAmount.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colAmount.FillWeight = 9F;
            this.colAmount.HeaderText = "Amount";
            this.colAmount.Name = "Amount1";
            this.colAmount.ReadOnly = true;
            this.colDrCr.DataPropertyName = "DR# CR# ";
            this.colDrCr.FillWeight = 5F;
            this.colDrCr.HeaderText = "Dr/Cr";
            this.colDrCr.Name = "DrCr1";
            this.colDrCr.ReadOnly = true;
            this.colVoucherType.DataPropertyName = "Voucher Select";
            this.colVoucherType.FillWeight = 9F;
            this.colVoucherType.HeaderText = "Voucher";
            this.colVoucherType.Name = "VoucherSelect";
            this.colLedger.DataPropertyName = "Ledger 1";
            this.colLedger.FillWeight = 18F;
            this.colLedger.HeaderText = "Ledger";
            this.colLedger.Name = "Ledger1";
            this.colPartyDetected.DataPropertyName = "Party Detected";
            this.colPartyDetected.FillWeight = 12F;
            this.colPartyDetected.HeaderText = "Party Detected";
            this.colPartyDetected.Name = "PartyDetected";
            this.colPartyDetected.ReadOnly = true;
            this.colVoucherNumber.DataPropertyName = "VOUCHER NO#";
            this.colVoucherNumber.HeaderText = "Voucher No";
            this.colVoucherNumber.Name = "VoucherNo";
            this.colVoucherNumber.ReadOnly = true;
            this.colVoucherNumber.Visible = false;
            this.colRowKey.DataPropertyName = "RowKey";
            this.colRowKey.HeaderText = "RowKey";
            this.colRowKey.Name = "RowKey";
            this.colRowKey.ReadOnly = true;
            this.colRowKey.Visible = false;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = Color.White;
            this.pnlHeader.Controls.Add(this.lblCompany);
            this.pnlHeader.Controls.Add(this.lblYear);
            this.pnlHeader.Controls.Add(this.lnkGuide);
            this.pnlHeader.Controls.Add(this.pnlBankLedger);
            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Size = new Size(1280, 62);
            this.pnlHeader.Name = "pnlHeader";
            this.lblCompany.AutoEllipsis = true;
            this.lblCompany.Font = BoldFont;
            this.lblCompany.Location = new Point(12, 8);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new Size(420, 22);
            this.lblYear.ForeColor = HeaderTextColor;
            this.lblYear.Location = new Point(12, 34);
            this.lblYear.Name = "lblYear";
            this.lblYear.Size = new Size(200, 20);
            this.lnkGuide.AutoSize = true;
            this.lnkGuide.Location = new Point(230, 36);
            this.lnkGuide.Name = "lnkGuide";
            this.lnkGuide.Text = "Guide";
            this.lnkGuide.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkGuide_LinkClicked);
            // 
            // pnlBankLedger
            // 
            this.pnlBankLedger.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pnlBankLedger.Controls.Add(this.lblBankLedgerHint);
            this.pnlBankLedger.Controls.Add(this.lblBankLedgerCaption);
            this.pnlBankLedger.Controls.Add(this.cmbBankLedger);
            this.pnlBankLedger.Location = new Point(760, 4);
            this.pnlBankLedger.Name = "pnlBankLedger";
            this.pnlBankLedger.Size = new Size(500, 56);
            this.lblBankLedgerCaption.AutoSize = true;
            this.lblBankLedgerCaption.Font = BoldFont;
            this.lblBankLedgerCaption.Location = new Point(0, 8);
            this.lblBankLedgerCaption.Name = "lblBankLedgerCaption";
            this.lblBankLedgerCaption.Text = "Bank Ledger";
            this.cmbBankLedger.Location = new Point(140, 5);
            this.cmbBankLedger.Name = "cmbBankLedger";
            this.cmbBankLedger.Size = new Size(350, 24);
            this.cmbBankLedger.TabIndex = 0;
            this.cmbBankLedger.Enter += new System.EventHandler(this.BankLedger_Enter);
            this.cmbBankLedger.Leave += new System.EventHandler(this.BankLedger_Leave);
            this.cmbBankLedger.KeyDown += new KeyEventHandler(this.BankLedger_KeyDown);
            this.cmbBankLedger.TextChanged += new System.EventHandler(this.BankLedger_TextChanged);
            this.cmbBankLedger.SelectionChangeCommitted += new System.EventHandler(this.BankLedger_SelectionCommitted);
            this.lblBankLedgerHint.AutoSize = true;
            this.lblBankLedgerHint.ForeColor = NetDebitColor;
            this.lblBankLedgerHint.Location = new Point(140, 34);
            this.lblBankLedgerHint.Name = "lblBankLedgerHint";
            this.lblBankLedgerHint.Text = "Select your bank ledger in Tally, or type a new name";
            // 
            // tlpSummary
            // 
            this.tlpSummary.ColumnCount = 5;
            for (int column = 0; column < 5; column++)
                this.tlpSummary.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tlpSummary.Controls.Add(this.pnlTotalCard, 0, 0);
            this.tlpSummary.Controls.Add(this.pnlPendingCard, 1, 0);
            this.tlpSummary.Controls.Add(this.pnlClearedCard, 2, 0);
            this.tlpSummary.Controls.Add(this.pnlPartyCard, 3, 0);
            this.tlpSummary.Controls.Add(this.pnlProgress, 4, 0);
            this.tlpSummary.Dock = DockStyle.Top;
            this.tlpSummary.Height = 76;
            this.tlpSummary.Name = "tlpSummary";
            this.tlpSummary.Padding = new Padding(6, 4, 6, 4);
            this.tlpSummary.RowCount = 1;
            this.tlpSummary.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            SetUpSummaryCard(this.pnlTotalCard, this.pnlTotalAccent, this.lblTotalCaption, this.lblTotalCount, "Total Transactions", "pnlTotalCard");
            SetUpSummaryCard(this.pnlPendingCard, this.pnlPendingAccent, this.lblPendingCaption, this.lblPendingCount, "Pending (Suspense A/C)", "pnlPendingCard");
            SetUpSummaryCard(this.pnlClearedCard, this.pnlClearedAccent, this.lblClearedCaption, this.lblClearedCount, "Cleared", "pnlClearedCard");
            SetUpSummaryCard(this.pnlPartyCard, this.pnlPartyAccent, this.lblPartyCaption, this.lblPartyCount, "Party Review", "pnlPartyCard");
            this.lblTotalCaption.Click += new System.EventHandler(this.cardTotalWrapper_Click);
            this.lblTotalCount.Click += new System.EventHandler(this.cardTotalWrapper_Click);
            this.lblPendingCaption.Click += new System.EventHandler(this.cardPendingWrapper_Click);
            this.lblPendingCount.Click += new System.EventHandler(this.cardPendingWrapper_Click);
            this.lblClearedCaption.Click += new System.EventHandler(this.cardClearedWrapper_Click);
            this.lblClearedCount.Click += new System.EventHandler(this.cardClearedWrapper_Click);
            this.lblPartyCaption.Click += new System.EventHandler(this.cardPartyReviewWrapper_Click);
            this.lblPartyCount.Click += new System.EventHandler(this.cardPartyReviewWrapper_Click);
            // 
            // pnlProgress
            // 
            this.pnlProgress.BackColor = CardBackColor;
            this.pnlProgress.Controls.Add(this.lblProgressCaption);
            this.pnlProgress.Controls.Add(this.lblProgressPercent);
            this.pnlProgress.Controls.Add(this.progressCleared);
            this.pnlProgress.Dock = DockStyle.Fill;
            this.pnlProgress.Name = "pnlProgress";
            this.lblProgressCaption.AutoSize = true;
            this.lblProgressCaption.ForeColor = SOFT_MUTED;
            this.lblProgressCaption.Location = new Point(10, 8);
            this.lblProgressCaption.Name = "lblProgressCaption";
            this.lblProgressCaption.Text = "Progress";
            this.lblProgressPercent.AutoSize = true;
            this.lblProgressPercent.Font = BoldFont;
            this.lblProgressPercent.Location = new Point(10, 26);
            this.lblProgressPercent.Name = "lblProgressPercent";
            this.progressCleared.Dock = DockStyle.Bottom;
            this.progressCleared.Height = 10;
            this.progressCleared.Name = "progressCleared";
            // 
            // filterPanel
            // 
            this.filterPanel.Controls.AddRange(new Control[] {
                this.lblSearchCaption, this.txtSearch, this.lnkHelp, this.lblVoucherCaption, this.cmbVoucherFilter,
                this.lblAmountTitle, this.chkAmountRange1, this.chkAmountRange2, this.chkAmountRange3, this.chkAmountRange4,
                this.rdoAmountSerial, this.rdoAmountHighToLow, this.rdoAmountLowToHigh, this.btnClearFilter, this.lblRowCount});
            this.filterPanel.Dock = DockStyle.Top;
            this.filterPanel.Height = 40;
            this.filterPanel.Name = "filterPanel";
            this.filterPanel.Padding = new Padding(6, 6, 6, 0);
            this.lblSearchCaption.AutoSize = true;
            this.lblSearchCaption.Margin = new Padding(3, 6, 0, 0);
            this.lblSearchCaption.Name = "lblSearchCaption";
            this.lblSearchCaption.Text = "Search";
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new Size(260, 23);
            this.txtSearch.TabIndex = 1;
            this.txtSearch.TextChanged += new System.EventHandler(this.Filter_Changed);
            this.lnkHelp.AutoSize = true;
            this.lnkHelp.Margin = new Padding(3, 6, 12, 0);
            this.lnkHelp.Name = "lnkHelp";
            this.lnkHelp.Text = "Search ?";
            this.lnkHelp.Click += new System.EventHandler(this.OnHelpLinkClicked);
            this.lblVoucherCaption.AutoSize = true;
            this.lblVoucherCaption.Margin = new Padding(3, 6, 0, 0);
            this.lblVoucherCaption.Name = "lblVoucherCaption";
            this.lblVoucherCaption.Text = "Voucher";
            this.cmbVoucherFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbVoucherFilter.Name = "cmbVoucherFilter";
            this.cmbVoucherFilter.Size = new Size(120, 23);
            this.cmbVoucherFilter.SelectedIndexChanged += new System.EventHandler(this.Filter_Changed);
            this.lblAmountTitle.AutoSize = true;
            this.lblAmountTitle.Margin = new Padding(12, 6, 0, 0);
            this.lblAmountTitle.Name = "lblAmountTitle";
            this.lblAmountTitle.Text = "Amount";
            SetUpFilterChip(this.chkAmountRange1, "chkAmountRange1", "< ₹100");
            SetUpFilterChip(this.chkAmountRange2, "chkAmountRange2", "₹100-1K");
            SetUpFilterChip(this.chkAmountRange3, "chkAmountRange3", "₹1K-10K");
            SetUpFilterChip(this.chkAmountRange4, "chkAmountRange4", "₹10K-1L");
            this.chkAmountRange1.CheckedChanged += new System.EventHandler(this.OnAmountRangeCheckedChanged);
            this.chkAmountRange2.CheckedChanged += new System.EventHandler(this.OnAmountRangeCheckedChanged);
            this.chkAmountRange3.CheckedChanged += new System.EventHandler(this.OnAmountRangeCheckedChanged);
            this.chkAmountRange4.CheckedChanged += new System.EventHandler(this.OnAmountRangeCheckedChanged);
            SetUpFilterChip(this.rdoAmountSerial, "rdoAmountSerial", "Sr No");
            SetUpFilterChip(this.rdoAmountHighToLow, "rdoAmountHighToLow", "High → Low");
            SetUpFilterChip(this.rdoAmountLowToHigh, "rdoAmountLowToHigh", "Low → High");
            this.rdoAmountSerial.Margin = new Padding(12, 2, 2, 2);
            this.rdoAmountSerial.Checked = true;
            this.rdoAmountSerial.CheckedChanged += new System.EventHandler(this.OnAmountSortCheckedChanged);
            this.rdoAmountHighToLow.CheckedChanged += new System.EventHandler(this.OnAmountSortCheckedChanged);
            this.rdoAmountLowToHigh.CheckedChanged += new System.EventHandler(this.OnAmountSortCheckedChanged);
            this.btnClearFilter.AutoSize = true;
            this.btnClearFilter.Margin = new Padding(12, 0, 3, 0);
            this.btnClearFilter.Name = "btnClearFilter";
            this.btnClearFilter.Text = "Clear";
            this.btnClearFilter.Click += new System.EventHandler(this.OnClearFilterClick);
            this.lblRowCount.AutoSize = true;
            this.lblRowCount.Margin = new Padding(12, 6, 0, 0);
            this.lblRowCount.Name = "lblRowCount";
            // 
            // pnlBulkAssign
            // 
            this.pnlBulkAssign.BackColor = Color.White;
            this.pnlBulkAssign.Controls.Add(this.ledgerTotalCards);
            this.pnlBulkAssign.Controls.Add(this.pnlPartyRow);
            this.pnlBulkAssign.Controls.Add(this.tlpBottom);
            this.pnlBulkAssign.Controls.Add(this.lblLedgerCardSummary);
            this.pnlBulkAssign.Controls.Add(this.txtKeywords);
            this.pnlBulkAssign.Controls.Add(this.keywordChips);
            this.pnlBulkAssign.Controls.Add(this.txtBulkNarration);
            this.pnlBulkAssign.Controls.Add(this.lblBulkNarrationCaption);
            this.pnlBulkAssign.Controls.Add(this.lblKeywordsCaption);
            this.pnlBulkAssign.Dock = DockStyle.Right;
            this.pnlBulkAssign.Name = "pnlBulkAssign";
            this.pnlBulkAssign.Padding = new Padding(8);
            this.pnlBulkAssign.Width = 360;
            this.lblKeywordsCaption.Dock = DockStyle.Top;
            this.lblKeywordsCaption.Font = BoldFont;
            this.lblKeywordsCaption.Height = 24;
            this.lblKeywordsCaption.Name = "lblKeywordsCaption";
            this.lblKeywordsCaption.Text = "Narration & Keywords";
            this.lblKeywordsCaption.UseMnemonic = false;
            this.lblBulkNarrationCaption.Dock = DockStyle.Top;
            this.lblBulkNarrationCaption.ForeColor = SOFT_MUTED;
            this.lblBulkNarrationCaption.Height = 18;
            this.lblBulkNarrationCaption.Name = "lblBulkNarrationCaption";
            this.lblBulkNarrationCaption.Text = "Narration of the selected row; click a keyword to search it";
            this.txtBulkNarration.Dock = DockStyle.Top;
            this.txtBulkNarration.Height = 60;
            this.txtBulkNarration.Multiline = true;
            this.txtBulkNarration.Name = "txtBulkNarration";
            this.txtBulkNarration.ReadOnly = true;
            this.keywordChips.Dock = DockStyle.Top;
            this.keywordChips.Height = 96;
            this.keywordChips.Name = "keywordChips";
            this.txtKeywords.Dock = DockStyle.Top;
            this.txtKeywords.Name = "txtKeywords";
            this.txtKeywords.Visible = false;
            this.txtKeywords.TextChanged += new System.EventHandler(this.OnCompanyFilterChanged);
            this.lblLedgerCardSummary.Dock = DockStyle.Top;
            this.lblLedgerCardSummary.ForeColor = SOFT_MUTED;
            this.lblLedgerCardSummary.Height = 22;
            this.lblLedgerCardSummary.Name = "lblLedgerCardSummary";
            this.lblLedgerCardSummary.Visible = false;
            this.ledgerTotalCards.Dock = DockStyle.Fill;
            this.ledgerTotalCards.Name = "ledgerTotalCards";
            this.ledgerTotalCards.Visible = false;
            // 
            // pnlPartyRow
            // 
            this.pnlPartyRow.Controls.Add(this.lblPartyHint);
            this.pnlPartyRow.Dock = DockStyle.Bottom;
            this.pnlPartyRow.Height = 40;
            this.pnlPartyRow.Name = "pnlPartyRow";
            this.pnlPartyRow.Visible = false;
            this.lblPartyHint.Dock = DockStyle.Fill;
            this.lblPartyHint.ForeColor = SOFT_MUTED;
            this.lblPartyHint.Name = "lblPartyHint";
            this.lblPartyHint.Text = "Click a party to see its rows; \"Use as ledger\" posts them to the party's name.";
            // 
            // tlpBottom
            // 
            this.tlpBottom.ColumnCount = 1;
            this.tlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpBottom.Controls.Add(this.lblBulkLedgerCaption, 0, 0);
            this.tlpBottom.Controls.Add(this.cmbBulkLedger, 0, 1);
            this.tlpBottom.Controls.Add(this.cmbBulkVoucherType, 0, 2);
            this.tlpBottom.Controls.Add(this.lblApplyScope, 0, 3);
            this.tlpBottom.Controls.Add(this.btnApply, 0, 4);
            this.tlpBottom.Controls.Add(this.btnSavedKeywords, 0, 5);
            this.tlpBottom.Controls.Add(this.btnAutoDetect, 0, 6);
            this.tlpBottom.Dock = DockStyle.Bottom;
            this.tlpBottom.Height = 230;
            this.tlpBottom.Name = "tlpBottom";
            this.tlpBottom.RowCount = 7;
            this.lblBulkLedgerCaption.AutoSize = true;
            this.lblBulkLedgerCaption.Font = BoldFont;
            this.lblBulkLedgerCaption.Name = "lblBulkLedgerCaption";
            this.lblBulkLedgerCaption.Text = "Ledger and voucher for the visible rows";
            this.cmbBulkLedger.Dock = DockStyle.Fill;
            this.cmbBulkLedger.Name = "cmbBulkLedger";
            this.cmbBulkLedger.TextChanged += new System.EventHandler(this.cmbLedger_TextChanged);
            this.cmbBulkLedger.KeyDown += new KeyEventHandler(this.ApplyInput_KeyDown);
            this.cmbBulkVoucherType.Dock = DockStyle.Fill;
            this.cmbBulkVoucherType.Name = "cmbBulkVoucherType";
            this.cmbBulkVoucherType.TextChanged += new System.EventHandler(this.cmbVoucher_TextChanged);
            this.cmbBulkVoucherType.KeyDown += new KeyEventHandler(this.ApplyInput_KeyDown);
            this.lblApplyScope.AutoSize = true;
            this.lblApplyScope.ForeColor = SOFT_MUTED;
            this.lblApplyScope.Name = "lblApplyScope";
            this.lblApplyScope.Visible = false;
            this.btnApply.Dock = DockStyle.Fill;
            this.btnApply.Name = "btnApply";
            this.btnApply.Text = "Apply";
            this.btnApply.Click += new System.EventHandler((sender, e) => ApplyLedgerAndVoucher());
            this.btnSavedKeywords.Dock = DockStyle.Fill;
            this.btnSavedKeywords.Name = "btnSavedKeywords";
            this.btnSavedKeywords.Text = "Saved Keywords";
            this.btnSavedKeywords.Click += new System.EventHandler(this.btnSavedKeywords_Click);
            this.btnAutoDetect.Dock = DockStyle.Fill;
            this.btnAutoDetect.Name = "btnAutoDetect";
            this.btnAutoDetect.Text = "Keyword Rules (AI)";
            this.btnAutoDetect.Click += new System.EventHandler(this.BtnAiAssist_Click);
            // 
            // tlpTotals
            // 
            this.tlpTotals.ColumnCount = 5;
            for (int column = 0; column < 5; column++)
                this.tlpTotals.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tlpTotals.Controls.Add(this.lblDebitTotal, 0, 0);
            this.tlpTotals.Controls.Add(this.lblCreditTotal, 1, 0);
            this.tlpTotals.Controls.Add(this.lblNetTotal, 2, 0);
            this.tlpTotals.Controls.Add(this.lblRemainingSuspense, 3, 0);
            this.tlpTotals.Controls.Add(this.lblClearedSuspense, 4, 0);
            this.tlpTotals.Dock = DockStyle.Bottom;
            this.tlpTotals.Height = 28;
            this.tlpTotals.Name = "tlpTotals";
            this.tlpTotals.RowCount = 1;
            foreach (Label total in new[] { this.lblDebitTotal, this.lblCreditTotal, this.lblNetTotal, this.lblRemainingSuspense, this.lblClearedSuspense })
            {
                total.Dock = DockStyle.Fill;
                total.TextAlign = ContentAlignment.MiddleLeft;
            }
            this.lblNetTotal.Font = BoldFont;
            // 
            // pnlFooter
            // 
            this.pnlFooter.Controls.AddRange(new Control[] {
                this.btnSaveMappings, this.btnDelete, this.btnExportExcel, this.btnCheckInTally, this.btnUndo, this.btnRedo, this.btnExport});
            this.pnlFooter.Dock = DockStyle.Bottom;
            this.pnlFooter.Height = 48;
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Padding = new Padding(8, 6, 8, 6);
            SetUpFooterButton(this.btnSaveMappings, "btnSaveMappings", "Save for later", 120);
            SetUpFooterButton(this.btnDelete, "btnDelete", "Delete rows", 110);
            SetUpFooterButton(this.btnExportExcel, "btnExportExcel", "Export to Excel", 120);
            SetUpFooterButton(this.btnCheckInTally, "btnCheckInTally", "Check in Tally", 170);
            SetUpFooterButton(this.btnUndo, "btnUndo", "Undo", 80);
            SetUpFooterButton(this.btnRedo, "btnRedo", "Redo", 80);
            SetUpFooterButton(this.btnExport, "btnExport", "Export to Tally", 150);
            this.btnSaveMappings.Click += new System.EventHandler(this.BtnSave_Click);
            this.btnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
            this.btnExportExcel.Click += new System.EventHandler(this.ExportExcel_Click);
            this.btnCheckInTally.Click += new System.EventHandler((sender, e) => CheckTallyAsync());
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            this.btnRedo.Click += new System.EventHandler(this.btnRedo_Click);
            this.btnExport.Click += new System.EventHandler(this.Export_Click);
            // 
            // frmBankSuspenseV2
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(248, 249, 250);
            this.ClientSize = new Size(1280, 760);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.pnlBulkAssign);
            this.Controls.Add(this.tlpTotals);
            this.Controls.Add(this.filterPanel);
            this.Controls.Add(this.tlpSummary);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.pnlFooter);
            this.Font = new Font("Segoe UI", 9F);
            this.MinimumSize = new Size(1000, 600);
            this.Name = "frmBankSuspenseV2";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Bank Suspense Clear";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmBankSuspenseV2_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlBankLedger.ResumeLayout(false);
            this.pnlBankLedger.PerformLayout();
            this.tlpSummary.ResumeLayout(false);
            this.filterPanel.ResumeLayout(false);
            this.filterPanel.PerformLayout();
            this.pnlBulkAssign.ResumeLayout(false);
            this.pnlBulkAssign.PerformLayout();
            this.tlpBottom.ResumeLayout(false);
            this.tlpBottom.PerformLayout();
            this.tlpTotals.ResumeLayout(false);
            this.pnlFooter.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private static void SetUpSummaryCard(Panel card, Panel accent, Label caption, Label count, string captionText, string name)
        {
            card.BackColor = CardBackColor;
            card.Controls.Add(count);
            card.Controls.Add(caption);
            card.Controls.Add(accent);
            card.Cursor = Cursors.Hand;
            card.Dock = DockStyle.Fill;
            card.Margin = new Padding(4);
            card.Name = name;
            accent.Dock = DockStyle.Top;
            accent.Height = 4;
            caption.AutoSize = true;
            caption.ForeColor = SOFT_MUTED;
            caption.Location = new Point(10, 10);
            caption.Text = captionText;
            count.AutoSize = true;
            count.Font = new Font("Segoe UI", 14F, FontStyle.Bold);
            count.Location = new Point(10, 28);
            count.Text = "0";
        }

        private static void SetUpFilterChip(ButtonBase chip, string name, string text)
        {
            if (chip is CheckBox check)
                check.Appearance = Appearance.Button;
            if (chip is RadioButton radio)
                radio.Appearance = Appearance.Button;
            chip.AutoSize = true;
            chip.FlatStyle = FlatStyle.Flat;
            chip.Margin = new Padding(2);
            chip.Name = name;
            chip.Text = text;
        }

        private static void SetUpFooterButton(Button button, string name, string text, int width)
        {
            button.Name = name;
            button.Size = new Size(width, 32);
            button.Text = text;
        }
    }
}
