/*
 * Shows a bank statement table in a grid so that suspense rows can be given ledgers, filtered,
 * checked against Tally and exported. LoadTable has to run before the form loads: it adds key and
 * helper columns, drops rows that were already exported, binds the grid and stores the ledger and
 * voucher type lists, and the Load handler then applies the saved mappings and the bank ledger.
 * Every filter change goes through ApplyFilter, which rebuilds the row filter on the table's
 * default view, rebinds it and recomputes the totals that read that same view. A Tally check
 * result is kept in ExistingEntriesDecision, which colours matched rows and is dropped once the
 * bank ledger name changes. Export_Click closes the form with Yes after the checks pass.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    public partial class frmBankSuspenseV2 : BaseForm
    {
        /// <summary>
        /// Both are set by LoadTable, and only their first column is read, to fill the bulk combos
        /// and the grid editor suggestions.
        /// </summary>
        DataTable ledgersTable, voucherTypesTable;
        /// <summary>
        /// Stays null until LoadTable gets a non-null table, so most methods below return early
        /// while it is null.
        /// </summary>
        public DataTable _table;
        /// <summary>
        /// Set only in Export_Click, and true only when the export prompt returns Yes.
        /// </summary>
        bool isClearedOnlyExport;
        public bool IsClearedOnlyExport
        {
            get
            {
                return isClearedOnlyExport;
            }

            private set
            {
                isClearedOnlyExport = value;
            }
        }
        /// <summary>
        /// Null means no check has been run, or the last check matched nothing; it changes only
        /// through SetExistingEntriesDecision, which also relabels the check button.
        /// </summary>
        ExistingEntriesDecision existingEntriesDecision;
        public ExistingEntriesDecision ExistingEntriesDecision
        {
            get
            {
                return existingEntriesDecision;
            }

            private set
            {
                existingEntriesDecision = value;
            }
        }
        BankSuspenseMappings mappings;
        ExtraInfo exportInfo;
        /// <summary>
        /// The constructor always overwrites this default with the caller's account type.
        /// </summary>
        AccountType bankAccountType = AccountType.Bank_1;
        static readonly Color BankLedgerEmptyColor = Color.FromArgb(255, 243, 205), BankLedgerFilledColor = Color.White, FilterActiveColor = Color.FromArgb(255, 249, 196), SearchIdleColor = Color.White, RowCountIdleColor = Color.Transparent, CardSelectedColor = Color.FromArgb(33, 150, 243), CardBorderColor = Color.FromArgb(222, 226, 230), CardIdleColor = Color.White, WarningCardColor = Color.FromArgb(255, 243, 224), SuccessCardColor = Color.FromArgb(232, 245, 233), CardBackColor = Color.White, HeaderTextColor = Color.FromArgb(108, 117, 125), NetZeroColor = Color.FromArgb(52, 58, 64), NetDebitColor = Color.FromArgb(198, 40, 40), NetCreditColor = Color.FromArgb(46, 125, 50);
        static readonly Color SOFT_SKY_BLUE = Color.FromArgb(240, 248, 255), ALERT_HOVER_TINT = Color.FromArgb(255, 236, 204), SOFT_ALERT = Color.FromArgb(255, 152, 0), SOFT_MUTED = Color.FromArgb(108, 117, 125), _selectionSoftTint = Color.FromArgb(227, 242, 253);
        static readonly Font BoldFont = new Font("Segoe UI", 9.75F, FontStyle.Bold), _idleSortGlyphFont = new Font("Segoe UI", 7F);
        readonly Dictionary<Panel, SummaryFilter> summaryFilters = new Dictionary<Panel, SummaryFilter>();
        readonly Dictionary<Panel, Panel> summaryCardAccents = new Dictionary<Panel, Panel>();
        readonly Dictionary<Panel, Label> summaryCardLabels = new Dictionary<Panel, Label>();
        readonly Dictionary<CheckBox, AmountRange> amountRangeChecks = new Dictionary<CheckBox, AmountRange>();
        readonly ToolTip toolTip = new ToolTip();
        readonly BankSuspenseQuery query = new BankSuspenseQuery();
        /// <summary>
        /// The expression last applied to the default view; empty means no filter, which
        /// HasRowFilter turns into the idle search and row count colours.
        /// </summary>
        string rowFilter = string.Empty;
        /// <summary>
        /// When true, Filter_Changed ignores control events, so code can set several filter
        /// controls without running ApplyFilter once for each.
        /// </summary>
        bool suppressFilter;
        LedgerDetectionEngine ledgerDetection;
        bool isRefreshing;
        SummaryFilter activeSummaryFilter;
        DataRow selectedRow;
        BankSuspenseCardMode activeSummary;
        string lastSearchText;
        static readonly Color InTallyRowBackColor = Color.FromArgb(232, 245, 233);
        static readonly Color SkippedRowForeColor = Color.Gray;
        bool isCheckingTally;
        int _detailsRefreshSuspendCount;
        readonly SuspenseClearHistory clearHistory = new SuspenseClearHistory();
        SuspenseClearSnapshot lastClearSnapshot;
        IContainer components;
        Grid grid;
        RoundedFlowPanel filterPanel;
        Label lblFilterTitle;
        Label lblAmountTitle;
        CheckBox chkAmountRange1;
        CheckBox chkAmountRange2;
        CheckBox chkAmountRange3;
        CheckBox chkAmountRange4;
        Label lblDirectionTitle;
        Panel pnlDirection;
        RadioButton rbAll;
        RadioButton rbDebit;
        RadioButton rbCredit;
        Button btnClearFilter;
        Button btnExportExcel;
        Button btnCheckInTally;
        LinkLabel lnkHelp;
        PrimaryButton btnExport;
        Label lblTotalCount;
        Label lblTotalCaption;
        Label lblYear;
        TextBox txtSearch;
        Label lblSearchCaption;
        Label lblRowCount;
        ComboBox cmbVoucherFilter;
        Label lblVoucherCaption;
        Label lblPendingCaption;
        Label lblClearedCount;
        Label lblPendingCount;
        Panel pnlHeader;
        TableLayoutPanel tlpSummary;
        Panel pnlTotalCard;
        Panel pnlPendingCard;
        Panel pnlClearedCard;
        Panel pnlPartyCard;
        Panel pnlTotalAccent;
        Panel pnlPendingAccent;
        Panel pnlClearedAccent;
        Panel pnlPartyAccent;
        Panel pnlProgress;
        Label lblClearedCaption;
        Label lblPartyCaption;
        Label lblPartyCount;
        Label lblProgressCaption;
        Label lblProgressPercent;
        ProgressBar progressCleared;
        Panel pnlBulkAssign;
        Label lblBulkLedgerCaption;
        TextBox txtBulkNarration;
        Label lblBulkNarrationCaption;
        LedgerTotalCards ledgerTotalCards;
        TextBox txtKeywords;
        Label lblKeywordsCaption;
        KeywordChips keywordChips;
        SearchableComboBox cmbBulkLedger;
        SearchableComboBox cmbBulkVoucherType;
        Label lblDebitTotal;
        Label lblCreditTotal;
        Label lblNetTotal;
        Label lblRemainingSuspense;
        Label lblClearedSuspense;
        Label lblCompany;
        Button btnApply;
        Button btnUndo;
        Button btnSaveMappings;
        Label lblBankLedgerCaption;
        SearchableComboBox cmbBankLedger;
        Button btnAutoDetect;
        TableLayoutPanel tlpBottom;
        Button btnClose;
        Button btnReset;
        TableLayoutPanel tlpMain;
        TableLayoutPanel tlpTop;
        Panel pnlBankLedger;
        TableLayoutPanel tlpTotals;
        Label lblBankLedgerHint;
        Label lblStep1;
        Label lblStep2;
        Label lblStep3;
        TableLayoutPanel tlpFilters;
        DataGridViewTextBoxColumn colSerialNo;
        DataGridViewTextBoxColumn colDate;
        DataGridViewTextBoxColumn colDescription;
        DataGridViewTextBoxColumn colReference;
        DataGridViewTextBoxColumn colAmount;
        DataGridViewTextBoxColumn colDrCr;
        DataGridViewTextBoxColumn colVoucherType;
        DataGridViewTextBoxColumn colLedger;
        DataGridViewTextBoxColumn colSuspenseStatus;
        DataGridViewTextBoxColumn colPartyDetected;
        DataGridViewTextBoxColumn colVoucherNumber;
        DataGridViewTextBoxColumn colNarration;
        DataGridViewTextBoxColumn colRowKey;
        /// <summary>
        /// exportInfo supplies the saved bank ledger name and the already exported row keys, which
        /// the Load handler and LoadTable read.
        /// </summary>
        public frmBankSuspenseV2(ExtraInfo extraInfo, AccountType accountType)
        {
            InitializeComponent();
            exportInfo = extraInfo;
            bankAccountType = accountType;
        }

        /// <summary>
        /// Runs after LoadTable: wires the cards and filter controls, loads the company's saved
        /// keywords into the table, and opens on the rows still pending.
        /// </summary>
        void frmBankSuspenseV2_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = Properties.Resources.icon;
                InitAmountRangeChecks();
                WireSummaryCards();
                InitQuickFilterChips();
                InitializeFilterTooltips();
                PrepareColumnsForSorting();
                // With no table, the controls are still wired but no data, mappings or bank ledger
                // steps run.
                if (_table == null)
                {
                    return;
                }

                // A resumed draft or a converted statement already names its bank ledger.
                cmbBankLedger.Text = exportInfo?.BankLedgerName ?? string.Empty;
                // LoadMappings assigns mappings and ledgerDetection, which stay null until this
                // call, so it runs before the steps that act on the table's ledgers; Export_Click
                // later saves the same mappings object.
                LoadMappings();
                ApplyBankLedger();
                SetSummaryFilter(SummaryFilter.Pending);
                RefreshBankLedgerPromptAndFocus();
                ConfirmBeforeClose = false;
                BringWindowToFront();
                // The returned task is discarded, so the Load handler finishes without waiting for
                // the bank ledger load.
                _ = LoadBankLedgerAsync();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to load bank suspense form", LogLevel.Error);
            }
        }

        /// <summary>
        /// Turning TopMost on and then off again raises the window above others once without
        /// leaving it always on top.
        /// </summary>
        void BringWindowToFront()
        {
            TopMost = true;
            BringToFront();
            Activate();
            TopMost = false;
        }
        /// <summary>
        /// Selecting the whole text lets a typed name replace the current one.
        /// </summary>
        void BankLedger_Enter(object sender, EventArgs e)
        {
            cmbBankLedger.SelectAll();
        }
        /// <summary>
        /// ApplyBankLedger is reached on a committed selection, on Return and on leaving the box,
        /// so the same name can be applied several times in a row.
        /// </summary>
        void BankLedger_SelectionCommitted(object sender, EventArgs e)
        {
            ApplyBankLedger();
        }
        void BankLedger_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                ApplyBankLedger();
            }
        }
        void BankLedger_Leave(object sender, EventArgs e)
        {
            ApplyBankLedger();
        }
        void BankLedger_TextChanged(object sender, EventArgs e)
        {
            RefreshBankLedgerPrompt();
        }
        void RefreshBankLedgerPromptAndFocus()
        {
            RefreshBankLedgerPrompt();
            if (IsBankLedgerEmpty())
            {
                cmbBankLedger.Focus();
            }
        }
        /// <summary>
        /// A blank or whitespace-only name gets the warning back colour and the hint label, which
        /// is brought to the front so no overlapping control hides it.
        /// </summary>
        void RefreshBankLedgerPrompt()
        {
            bool isEmpty = IsBankLedgerEmpty();
            cmbBankLedger.BackColor = isEmpty ? BankLedgerEmptyColor : BankLedgerFilledColor;
            lblBankLedgerHint.Visible = isEmpty;
            if (isEmpty)
            {
                lblBankLedgerHint.BringToFront();
            }
        }
        bool IsBankLedgerEmpty()
        {
            return string.IsNullOrWhiteSpace(cmbBankLedger.Text);
        }
        /// <summary>
        /// Any non-empty text passes, including text that is only whitespace; otherwise the message
        /// is shown, focus moves to the box and the caller stops.
        /// </summary>
        bool EnsureBankLedger(string message)
        {
            if (!string.IsNullOrEmpty(cmbBankLedger.Text))
            {
                return true;
            }

            DialogService.ShowInfo(message);
            cmbBankLedger.Focus();
            return false;
        }
        /// <summary>
        /// The decision check runs first, so a Tally match taken for another bank stops colouring
        /// rows before the mapping is applied and the details panel refreshed.
        /// </summary>
        void ApplyBankLedger()
        {
            if (_table == null || string.IsNullOrEmpty(cmbBankLedger.Text))
            {
                return;
            }
            ResetDecisionIfBankChanged();
            RunSilently(ApplyLedgerMapping);
            RefreshDetailsPanel();
            txtSearch.Focus();
        }
        void LoadMappings()
        {
            mappings = BankSuspenseMappings.LoadForCompany(AppInfo.CurrentSelection.CompanyName);
            mappings.ApplyTo(_table);
            LoadLedgerSources();
            UpdateSummary();
        }
        /// <summary>
        /// Relies on LoadTable having stored ledgersTable; the same name list feeds both the
        /// detection engine and the bulk ledger combo.
        /// </summary>
        void LoadLedgerSources()
        {
            List<string> ledgerNames = DataColumnHelper.GetFirstColumnValues(ledgersTable);
            ledgerDetection = new LedgerDetectionEngine(ledgerNames, mappings.AiRecords);
            cmbBulkLedger.SetSource(ledgerNames);
        }
        /// <summary>
        /// When no voucher types were passed, the bulk voucher type combo keeps its earlier source.
        /// </summary>
        void LoadVoucherTypeSource()
        {
            if (voucherTypesTable == null)
            {
                return;
            }

            cmbBulkVoucherType.SetSource(DataColumnHelper.GetFirstColumnValues(voucherTypesTable));
        }

        /// <summary>
        /// The key column has to exist before rows whose keys were already exported are removed,
        /// and the serial, party and amount sort columns are added after that removal, so they
        /// cover only the rows that remain.
        /// </summary>
        public void LoadTable(DataTable table, DataTable ledgers, DataTable voucherTypes)
        {
            try
            {
                // The company label and the cleared year are set even when the table is null.
                lblYear.Text = string.Empty;
                grid.AutoGenerateColumns = false;
                lblCompany.Text = AppInfo.CurrentSelection.CompanyNameFormatted;
                toolTip.SetToolTip(lblCompany, AppInfo.CurrentSelection.CompanyName);
                if (table == null)
                {
                    return;
                }

                _table = table;
                BankRowKeys.AddKeyColumn(_table);
                BankRowKeys.RemoveRowsWithKeys(_table, exportInfo?.ExportedRowKeys);
                BankSuspenseTable.AddSerialNumberColumn(_table);
                BankSuspenseTable.AddPartyDetectedColumn(_table);
                BankSuspenseTable.AddAmountSortColumn(_table);
                grid.DataSource = _table;
                ShowFinancialYear();

                ledgersTable = ledgers;
                voucherTypesTable = voucherTypes;
                BindVoucherFilter();
                LoadVoucherTypeSource();
                UpdateSummary();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to load bank suspense table", LogLevel.Error);
                DialogService.ShowInfo("Unable to load the transaction data. Please try again.");
            }
        }
        void BindVoucherFilter()
        {
            // ToTable with distinct set to true keeps one row per voucher value; for example,
            // values Payment, Receipt, Payment become All, Payment, Receipt once the All row is
            // inserted at index 0.
            DataTable voucherTypes = new DataView(_table).ToTable(true, "Voucher Select");
            // An empty table gets no All row, so the combo is left with no items and no selection.
            if (voucherTypes.Rows.Count > 0)
            {
                DataRow allRow = voucherTypes.NewRow();
                allRow["Voucher Select"] = "All";
                voucherTypes.Rows.InsertAt(allRow, 0);
            }

            // The display and value members are set before DataSource so that binding picks up the
            // right column at once.
            cmbVoucherFilter.DisplayMember = "Voucher Select";
            cmbVoucherFilter.ValueMember = "Voucher Select";
            cmbVoucherFilter.DataSource = voucherTypes;
            if (voucherTypes.Rows.Count > 0)
            {
                cmbVoucherFilter.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Cleared is derived as total minus pending; for example, 40 rows with 10 pending show 30
        /// cleared and 75%.
        /// </summary>
        void UpdateSummary()
            {
            if (_table == null)
            {
                return;
            }

            int total = _table.Rows.Count;
            int pending = BankSuspenseTable.CountPendingSuspense(_table);
            int cleared = total - pending;
            lblTotalCount.Text = total.ToString();
            lblPendingCount.Text = pending.ToString();
            lblClearedCount.Text = cleared.ToString();
            lblPartyCount.Text = BankSuspenseTable.CountPendingPartyDetected(_table).ToString();
            UpdateProgress(total, cleared);
            UpdateSuspenseTotals(pending);
            OnAmountSortRequested();
        }
        void UpdateProgress(int total, int cleared)
        {
            // Math.Round rounds halves to even, so 1 of 3 shows 33, 2 of 3 shows 67 and 1 of 8
            // (12.5) shows 12; no rows gives 0 rather than a division by zero.
            int percent = total > 0 ? (int)Math.Round((double)cleared / total * 100) : 0;
            // The clamp keeps the value within the progress bar's 0 to 100 range.
            percent = Math.Max(0, Math.Min(100, percent));
            progressCleared.Value = percent;
            lblProgressPercent.Text = percent.ToString() + "%";
        }

        void UpdateSuspenseTotals(int pending)
        {
            // Zero pending rows shows the done text; otherwise the pending suspense amount
            // follows, formatted with thousands separators and two decimals.
            lblRemainingSuspense.Text = pending == 0
                ? "✓  No Suspense Remaining"
                : "⚠  Remaining Suspense  " + BankSuspenseTable.SumPendingSuspenseAmount(_table).ToString("N2");

            lblClearedSuspense.Text = "Cleared Suspense  " + BankSuspenseTable.SumClearedSuspenseAmount(_table).ToString("N2");
            UpdateFilteredTotals();
        }

        void UpdateFilteredTotals()
        {
            if (_table == null)
            {
                return;
            }

            // Everything here reads the default view, which ApplyFilter binds to the grid, so the
            // counts and sums follow the rows the grid shows.
            lblRowCount.Text = string.Format("Rows: {0}", _table.DefaultView.Count);
            IEnumerable<DataRow> rows = _table.DefaultView.Cast<DataRowView>().Select(view => view.Row);
            AmountTotal debit = BankSuspenseTable.SumAmountByDirection(rows, "Dr");
            AmountTotal credit = BankSuspenseTable.SumAmountByDirection(rows, "Cr");
            ApplyFilterHighlight(HasRowFilter());
            lblDebitTotal.Text = "Debit  " + FormatAmountTotal(debit);
            lblCreditTotal.Text = "Credit  " + FormatAmountTotal(credit);
            // The net is debit minus credit; debit 5,000 and credit 7,500 give -2,500, shown as
            // "Net  2,500.00 Cr" in the credit colour.
            ShowNetTotal(debit.Total - credit.Total);
        }

        void ApplyFilterHighlight(bool isFiltered)
        {
            txtSearch.BackColor = isFiltered ? FilterActiveColor : SearchIdleColor;
            lblRowCount.BackColor = isFiltered ? FilterActiveColor : RowCountIdleColor;
        }

        static string FormatAmountTotal(AmountTotal amount)
        {
            return amount.Count.ToString() + "  ·  " + amount.Total.ToString("N2");
        }

        void ShowNetTotal(decimal net)
        {
            lblNetTotal.Text = "Net  " + Math.Abs(net).ToString("N2") + NetSuffix(net);
            lblNetTotal.ForeColor = NetColor(net);
        }

        /// <summary>
        /// A positive net is a debit and a negative one a credit; exactly zero gets no suffix and
        /// the neutral colour.
        /// </summary>
        static string NetSuffix(decimal net)
        {
            if (net > 0)
            {
                return " Dr";
            }
            if (net < 0)
            {
                return " Cr";
            }

            return string.Empty;
        }

        static Color NetColor(decimal net)
        {
            if (net > 0)
            {
                return NetDebitColor;
            }
            if (net < 0)
            {
                return NetCreditColor;
            }

            return NetZeroColor;
        }
        bool HasRowFilter()
{
    return !string.IsNullOrEmpty(rowFilter);
}
        /// <summary>
        /// Only the first row's AUTO DATE is read; months 1 to 3 fall in the year that started the
        /// previous April, so month 2 of year Y shows "Y-1 - Y" and month 5 shows "Y - Y+1".
        /// </summary>
        void ShowFinancialYear()
        {
            try
            {
                if (_table.Columns.Contains("AUTO DATE") && _table.Rows.Count > 0)
                {
                    DateTime firstDate = Convert.ToDateTime(_table.Rows[0]["AUTO DATE"]);
                    bool isJanToMar = firstDate.Month >= 1 && firstDate.Month <= 3;
                    lblYear.Text = isJanToMar ? string.Format("{0} - {1}", firstDate.Year - 1, firstDate.Year) : string.Format("{0} - {1}", firstDate.Year, firstDate.Year + 1);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to set year info label", LogLevel.Warning);
            }
        }
        void Export_Click(object sender, EventArgs e)
        {
            try
            {
                if (!EnsureBankLedger("Please select your Tally Bank Name, if Bank name is not available in Tally then type new Bank Name."))
                {
                    return;
                }

                // EndEdit commits any open cell edit so that the counts and mappings include it.
                grid.EndEdit();
                DialogResult choice = AskExportChoice();
                if (choice == DialogResult.Cancel)
                {
                    return;
                }

                // Yes means export only the cleared rows; No, which AskExportChoice also returns
                // when no choice is needed, means export every row.
                IsClearedOnlyExport = choice == DialogResult.Yes;
                if (AllExportRowsSkipped())
                {
                    DialogService.ShowInfo("Every row you are exporting is already in Tally, so there is nothing new to export. Use Check in Tally again and choose Export all to export them anyway.");
                    return;
                }

                // The bank name and the mappings are stored before DialogResult is set, because
                // setting it closes the modal form.
                exportInfo.BankLedgerName = cmbBankLedger.Text;
                mappings.Save();
                ConfirmBeforeClose = false;
                DialogResult = DialogResult.Yes;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to export bank suspense data", LogLevel.Error);
            }
        }
        /// <summary>
        /// Applies only when the decision is Skip, and compares the number of rows to skip with the
        /// number of rows included in the export; for example, 12 of 12 means nothing new would be
        /// sent.
        /// </summary>
        bool AllExportRowsSkipped()
        {
            if (ExistingEntriesDecision == null || ExistingEntriesDecision.Choice != ExistingEntriesChoice.Skip)
            {
                return false;
            }

            List<DataRow> rows = _table.Rows.Cast<DataRow>()
                .Where(IsRowIncludedInExport)
                .ToList();
            return BankPartialExport.CountRowsToSkip(rows, ExistingEntriesDecision.Match) == rows.Count;
        }

        /// <summary>
        /// If the amounts can't be read, the earlier decision stays; if nothing matched, it is
        /// cleared; otherwise the user is asked, and a cancelled dialog (null) keeps the earlier
        /// decision.
        /// </summary>
        void HandleTallyMatch(BankTallyMatch match)
        {
            if (match.CouldNotReadTallyAmounts)
            {
                DialogService.ShowInfo("Tally returned " + match.TallyVoucherCount.ToString() + " entries for " + match.Request.Name + " but their amounts could not be read, so they cannot be compared. Nothing was changed.");
                return;
            }

            if (match.MatchedCount == 0)
            {
                SetExistingEntriesDecision(null);
                DialogService.ShowInfo("None of the " + match.StatementRowCount.ToString() + " rows are in Tally yet for " + match.Request.Name + " (" + match.TallyVoucherCount.ToString() + " existing entries checked).");
                return;
            }

            ExistingEntriesDecision decision = frmExistingBankEntries.Ask(this, match);
            if (decision != null)
            {
                SetExistingEntriesDecision(decision);
            }
        }
        /// <summary>
        /// The grid is invalidated so that FormatExistingEntryRow repaints every row against the
        /// new decision.
        /// </summary>
        void SetExistingEntriesDecision(ExistingEntriesDecision decision)
        {
            ExistingEntriesDecision = decision;
            btnCheckInTally.Text = decision == null ? "Check in Tally" : DescribeDecision(decision);
            toolTip.SetToolTip(btnCheckInTally, decision == null ? "Find rows that are already in this bank ledger in Tally" : "Click to check Tally again");
            ArrangeFooterButtons();
            grid.Invalidate();
        }

        /// <summary>
        /// For example, 12 matches with Skip read "In Tally: 12 · Skip"; any choice other than Skip
        /// or Replace reads "Export all".
        /// </summary>
        static string DescribeDecision(ExistingEntriesDecision decision)
        {
            string prefix = "In Tally: " + decision.Match.MatchedCount.ToString() + " · ";
            switch (decision.Choice)
            {
                case ExistingEntriesChoice.Skip:
                    return prefix + "Skip";
                case ExistingEntriesChoice.Replace:
                    return prefix + "Replace";
                default:
                    return prefix + "Export all";
            }
        }
        /// <summary>
        /// Both buttons are disabled during a check so that an export can't start part way through
        /// it; afterwards the label is rebuilt from the current decision.
        /// </summary>
        void SetCheckingTally(bool checking)
        {
            isCheckingTally = checking;
            btnCheckInTally.Enabled = !checking;
            btnExport.Enabled = !checking;
            if (checking)
            {
                btnCheckInTally.Text = "Checking Tally…";
            }
            else
            {
                btnCheckInTally.Text = ExistingEntriesDecision == null ? "Check in Tally" : DescribeDecision(ExistingEntriesDecision);
            }

            ArrangeFooterButtons();
        }
        /// <summary>
        /// The names are compared without regard to case, so a name that differs only in case keeps
        /// the decision.
        /// </summary>
        void ResetDecisionIfBankChanged()
        {
            if (ExistingEntriesDecision != null && !string.Equals(ExistingEntriesDecision.Match.Request.Name, cmbBankLedger.Text, StringComparison.OrdinalIgnoreCase))
            {
                SetExistingEntriesDecision(null);
            }
        }
        /// <summary>
        /// Rows are matched on the RowKey column that LoadTable added; matched rows get the
        /// in-Tally tint, and with Skip their text is also greyed.
        /// </summary>
        void FormatExistingEntryRow(DataGridViewCellFormattingEventArgs args)
        {
            if (ExistingEntriesDecision == null)
            {
                return;
            }

            DataRowView rowView = grid.Rows[args.RowIndex].DataBoundItem as DataRowView;
            if (rowView == null || !ExistingEntriesDecision.Match.IsMatched(rowView["RowKey"].ToString()))
            {
                return;
            }

            args.CellStyle.BackColor = InTallyRowBackColor;
            if (ExistingEntriesDecision.Choice == ExistingEntriesChoice.Skip)
            {
                args.CellStyle.ForeColor = SkippedRowForeColor;
            }
        }
        /// <summary>
        /// The prompt is shown only when both cleared and pending rows exist; for example, 0
        /// pending or 0 cleared returns No, which means exporting all rows.
        /// </summary>
        DialogResult AskExportChoice()
        {
            int pending = BankSuspenseTable.CountPendingSuspense(_table);
            int cleared = _table.Rows.Count - pending;
            if (pending <= 0 || cleared <= 0)
            {
                return DialogResult.No;
            }

            return frmExportChoice.Ask(this, cleared, pending);
        }

        void ExportExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // The export follows the grid's current filter, sort, visible columns and column
                // order.
                DataTable export = BuildVisibleGridTable();
                if (export.Rows.Count == 0)
                {
                    DialogService.ShowInfo("There are no rows to export. Adjust your filters and try again.");
                    return;
                }

                ExcelSaveManager.Save(export, BuildExcelFileName());
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to export the bank suspense grid to Excel", LogLevel.Error);
                DialogService.ShowInfo("Unable to export the data to Excel. Please try again.");
            }
        }
        DataTable BuildVisibleGridTable()
        {
            // Only bound, visible columns are used, ordered by DisplayIndex so that the file
            // matches the columns as the user arranged them.
            List<DataGridViewColumn> columns = grid.Columns
                .Cast<DataGridViewColumn>()
                .Where(IsBoundVisibleColumn)
                .OrderBy(column => column.DisplayIndex)
                .ToList();
            // ToTable with distinct set to false keeps every filtered row, and its columns come
            // out in the order of the array, so renaming by index pairs each column with its own
            // header text.
            DataTable export = _table.DefaultView.ToTable(false, columns.Select(column => column.DataPropertyName).ToArray());
            for (int index = 0; index < columns.Count; index++)
            {
                export.Columns[index].ColumnName = columns[index].HeaderText;
            }

            return export;
        }
        string BuildExcelFileName()
        {
            // A year label "Y1 - Y2" becomes the suffix "_Y1-Y2"; without a year, only the company
            // name follows the prefix.
            string yearSuffix = string.IsNullOrWhiteSpace(lblYear.Text) ? string.Empty : "_"+ lblYear.Text.Replace(" ", string.Empty);
            return RemoveInvalidFileNameChars("BankSuspense_" + AppInfo.CurrentSelection.CompanyName + yearSuffix + ".xls");
        }

        /// <summary>
        /// Splitting on each invalid file name character and joining the pieces removes those
        /// characters, for example "A/B" becomes "AB".
        /// </summary>
        static string RemoveInvalidFileNameChars(string fileName)
        {
            return string.Concat(fileName.Split(System.IO.Path.GetInvalidFileNameChars()));
        }
        /// <summary>
        /// The VoucherSelect column suggests voucher types, any column whose name contains Ledger
        /// suggests ledgers, and other columns pass a null source.
        /// </summary>
        void Grid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                DataTable source = null;
                string columnName = grid.Columns[grid.CurrentCell.ColumnIndex].Name;
                if (columnName == "VoucherSelect")
                {
                    source = voucherTypesTable;
                }
                else if (columnName.Contains("Ledger"))
                {
                    source = ledgersTable;
                }

                // When the editor isn't a TextBox, the cast gives null, and the exception that
                // follows is caught and logged as a warning.
                TextBox editor = e.Control as TextBox;
                editor.SelectAll();
                SearchSuggestionPopup.AttachTo(editor, DataColumnHelper.GetFirstColumnValues(source));
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to load autocomplete suggestions", LogLevel.Warning);
            }
        }
        /// <summary>
        /// Events raised while suppressFilter is set are ignored, so the filter is not applied at
        /// that point.
        /// </summary>
        void Filter_Changed(object sender, EventArgs e)
        {
            if (suppressFilter)
            {
                return;
            }

            ApplyFilter();
        }

        /// <summary>
        /// The order matters: the expression is rebuilt and set on the view before binding, and the
        /// totals, chips, cards and undo buttons then read the rebound view.
        /// </summary>
        void ApplyFilter()
{
    try
    {
        // A pending cell edit is committed first; the grid keeps its editor across the rebind
        // and would write it into whichever row then sits in that place.
        grid.EndEdit();
        RefreshFilterExpression();
        DataView view = _table.DefaultView;
        view.RowFilter = rowFilter;
        BindView(view);
        UpdateFilteredTotals();
        keywordChips.RefreshSelection();
        HighlightSummaryCards();
        SyncPartyTally();
        SyncCardMode();
        UpdateApplyScopeHint();
        UpdateUndoRedoButtons();
    }
    catch (Exception ex)
    {
        Logger.LogException(ex, "Failed to apply table filter", LogLevel.Error);
        DialogService.ShowInfo("Check your search text. Separate multiple conditions with a comma, for example: salary, > 5000");
    }
}

        /// <summary>
        /// The amount sort is requested only when the table has an AmountSortKey column; rebinding
        /// the view resets the grid's headers, so the sort glyphs are drawn again afterwards.
        /// </summary>
        void BindView(DataView view)
        {
            bool hasAmountSort = _table != null && _table.Columns.Contains("AmountSortKey");
            view.Sort = query.BuildSort(hasAmountSort);
            grid.DataSource = view;
            ApplyHeaderSortGlyphs();
        }
    }
}
