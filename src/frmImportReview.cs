/*
 * Shows an imported table for review before it goes to Tally, and lets the user correct it in
 * place: the grid is bound to the table's DefaultView, so the rows edited here are the request's
 * own table rows. Search text and the chosen issue focus both go through ImportReviewQuery into
 * DefaultView.RowFilter, and every filter change refreshes the row summary and the replace
 * preview. Voucher type can be pushed into rows from the top box, bulk replace, or export, all
 * through ApplyVoucherType, with _lastAppliedVoucher tracking what the top box last wrote. Export
 * runs its checks in order (pending edit, voucher fill, connection, voucher type, missing Ledger
 * 2) and closes with OK only when all pass.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ExcelToTally
{
    public partial class frmImportReview : BaseForm
    {
        /// <summary>
        /// ErrorBack and WarningBack colour the voucher type box when empty or filled, and
        /// ChangeBack marks the row summary while a filter is on; the others are text, accent and
        /// issue colours shared by cards, buttons and grid rows.
        /// </summary>
        private static readonly Color ErrorBack = Color.FromArgb(0xFF, 0xEB, 0xEE);
        private static readonly Color WarningBack = Color.FromArgb(0xFF, 0xF9, 0xE1);
        private static readonly Color ChangeBack = Color.FromArgb(0xFF, 0xF9, 0xC4);
        private static readonly Color PrimaryText = Color.FromArgb(0x34, 0x3A, 0x40);
        private static readonly Color SecondaryText = Color.FromArgb(0x6C, 0x75, 0x7D);
        private static readonly Color Accent = Color.FromArgb(0x21, 0x96, 0xF3);
        private static readonly Color AccentSoft = Color.FromArgb(0xE8, 0xF0, 0xFE);
        private static readonly Color BorderLight = Color.FromArgb(0xDD, 0xDD, 0xDD);
        private static readonly Color WarningAmber = Color.FromArgb(0xD6, 0x6A, 0x00);
        private static readonly Color WarningSoft = Color.FromArgb(0xFF, 0xF8, 0xE1);
        private static readonly Color ErrorColor = Color.FromArgb(0xDC, 0x35, 0x45);
        private static readonly Color ErrorSoft = Color.FromArgb(0xFD, 0xED, 0xED);
        private static readonly Color SuccessColor = Color.FromArgb(0x28, 0xA7, 0x45);

        private readonly ImportReviewRequest _request;
        private readonly DataTable _data;
        private readonly ImportReviewQuery _query;
        /// <summary>
        /// Bill keys used by the per-cell formatting to tint rows, so lookups stay constant time
        /// while the grid paints.
        /// </summary>
        private readonly HashSet<string> _reverseChargeKeys;
        private readonly HashSet<string> _notMatchingKeys;
        /// <summary>
        /// Bill key to the party name as written in Excel, read by the Party cell tooltip; a key
        /// repeated in RenamedParties makes ToDictionary throw in the constructor.
        /// </summary>
        private readonly Dictionary<string, string> _renamedByKey;
        private readonly ToolTip _toolTips = new ToolTip();
        private readonly string _ledgerTwoField = VoucherFields.Ledger(2);
        private readonly List<string> _namesForSuggestions;
        private bool _isConnected;
        /// <summary>
        /// Set only while ApplyRateLedger writes a row, so DataGridView_CellValueChanged skips that
        /// write.
        /// </summary>
        private bool _updatingGrid;
        /// <summary>
        /// The voucher text last pushed into rows from the top box; rows still holding it, or
        /// blank, are the ones a later change rewrites.
        /// </summary>
        private string _lastAppliedVoucher = string.Empty;

        public frmImportReview(ImportReviewRequest request)
        {
            // Controls must exist before anything below or Form_Load touches them.
            InitializeComponent();
            _request = request;
            _data = request.Table;
            // The query shares the same table and issue lists, and its Focus is changed later by
            // ShowFocus.
            _query = new ImportReviewQuery(
                _data,
                request.ReverseChargeBills,
                request.NotMatchingBills.Cast<BillReference>().ToList(),
                request.RenamedParties.Cast<BillReference>().ToList());
            _reverseChargeKeys = new HashSet<string>(
                request.ReverseChargeBills.Select(c => c.Key));
            _notMatchingKeys = new HashSet<string>(request.NotMatchingBills.Select(c => c.Key));
            _renamedByKey = request.RenamedParties.ToDictionary(c => c.Key, c => c.ExcelPartyName);
            _namesForSuggestions = request.Matcher.GetNames();
        }

        /// <summary>
        /// Order matters: the grid is bound before filters run so RefreshRowSummary reads a bound
        /// view, and the Tally lookup is awaited last so the form is usable while it runs. That
        /// lookup catches its own errors, so the catch here only sees the earlier steps.
        /// </summary>
        private async void Form_Load(object sender, EventArgs e)
        {
            try
            {
                WindowState = FormWindowState.Maximized;
                Icon = Properties.Resources.icon;
                RefreshConnection();
                RefreshPeriod();
                BindSearchBox();
                BindGrid();
                ShowVoucherTypeFromExcel();
                cmbReplaceLedger.SetSource(_namesForSuggestions);
                MatchHeight(btnClear, txtSearch);
                MatchHeight(btnReplace, cmbReplaceLedger);
                RefreshSummary();
                RefreshIssueButtons();
                ApplyFilters();
                await LoadVoucherTypesFromTallyAsync();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        private void RefreshConnection()
        {
            // Connected means the current selection has a non-empty formatted company name; a null
            // selection counts as not connected.
            string company = AppInfo.CurrentSelection == null
                ? string.Empty : AppInfo.CurrentSelection.CompanyNameFormatted;
            _isConnected = !string.IsNullOrEmpty(company);

            lblCompany.Text = _isConnected ? company : "Not connected";
            lblCompany.ForeColor = _isConnected ? PrimaryText : ErrorColor;
            pnlAccentCompany.BackColor = _isConnected ? Accent : ErrorColor;
            _toolTips.SetToolTip(lblCompany, lblCompany.Text);
            lblBackupNote.Text = _isConnected
                ? "Please keep a backup of your Tally data before you export."
                : "Open Tally and select your company on the dashboard, then try again.";
            lblBackupNote.ForeColor = _isConnected ? WarningAmber : ErrorColor;
            // Export stays disabled until connected, and Form_Load is the only caller shown here.
            btnExport.Enabled = _isConnected;
        }

        private void RefreshPeriod()
        {
            DataPeriod period = DataPeriod.From(_data);
            // With no dates the period card is hidden and its column set to 0%, so the other three
            // columns (32, 32, 13) share the width.
            pnlCardPeriod.Visible = period.HasDates;
            tblCards.ColumnStyles[2].Width = period.HasDates ? 23f : 0f;
            lblPeriod.Text = period.Text;
            _toolTips.SetToolTip(lblPeriod, period.Text);
        }

        private void BindSearchBox()
        {
            TextBoxPlaceholder.Set(txtSearch,
                "Search party, bill no, ledger, GSTIN…");
            // The same tips text is shown on the search box and on the help link.
            string searchTips = "Searches party, bill no, Ledger 2, GSTIN and narration.\r\n"
                + "a b  → rows containing both words\r\n"
                + "SAMPLE TRADERS#  → exact match\r\n"
                + "party:name  bill:no  ledger:name  gstin:no  rate:18#\r\n"
                + "name*  → starts with,  *name → ends with\r\n"
                + "a, b  → rows matching any of these\r\n"
                + "> 5000, < 20000  → taxable value";
            _toolTips.SetToolTip(txtSearch, searchTips);
            _toolTips.SetToolTip(lnkSearchHelp, searchTips);
        }

        private void BindGrid()
        {
            // Table columns are added first so the visibility pass below also covers them.
            AddMissingColumns();
            dgvData.DataSource = _data.DefaultView;
            foreach (DataGridViewColumn column in dgvData.Columns)
            {
                // Columns with no value in any row are hidden, including designer columns. Ledger 2
                // always stays visible so it can be filled in.
                column.Visible = column == colLedgerTwo || HasAnyValue(column.DataPropertyName);
            }
        }

        private void AddMissingColumns()
        {
            // Matched case-insensitively, so a table column "gstin" maps to the designer's GSTIN
            // column instead of adding a second one.
            var existing = new HashSet<string>(
                dgvData.Columns.Cast<DataGridViewColumn>().Select(c => c.DataPropertyName),
                StringComparer.OrdinalIgnoreCase);
            foreach (DataColumn column in _data.Columns)
            {
                if (existing.Contains(column.ColumnName)) continue;
                // Names use the table column's ordinal, which is unique per column in the table.
                dgvData.Columns.Add(new DataGridViewTextBoxColumn
                {
                    DataPropertyName = column.ColumnName,
                    HeaderText = column.ColumnName,
                    Name = "colData" + column.Ordinal,
                    ReadOnly = true
                });
            }
        }

        private bool HasAnyValue(string fieldName)
        {
            // A designer column whose field is not in the table counts as empty and is hidden.
            if (!_data.Columns.Contains(fieldName)) return false;
            return _data.Rows.Cast<DataRow>()
                .Any(row => RowSteps.Text(row, fieldName).Length > 0);
        }

        private void ShowVoucherTypeFromExcel()
        {
            // Only the first row decides the shown type; with no rows or a blank value the
            // profile's voucher type is shown instead.
            DataRow first = _data.Rows.Cast<DataRow>().FirstOrDefault();
            string fromExcel = first == null ? string.Empty
                : RowSteps.Text(first, "Voucher Select");
            cmbVoucherType.Text = fromExcel.Length > 0 ? fromExcel : _request.Profile.VoucherType;
            PaintVoucherTypeBox();
            // This holds the Excel value, not the box text. When Excel had no type, the next apply
            // sees a change from empty, and every blank row is filled with the profile default.
            _lastAppliedVoucher = fromExcel;
        }

        private async Task LoadVoucherTypesFromTallyAsync()
        {
            try
            {
                // The Tally call runs on a worker thread so the window stays responsive; after the
                // await the form may already be closed, hence the check.
                string[] names = await Task.Run(() => new PullTallyDataManager(600000)
                    .GetVoucherTypes().Select(v => v.Name).ToArray());
                if (IsDisposed || !IsHandleCreated) return;

                // The text is read before SetSource and written back after it, so whatever the
                // user typed during the load stays in each box.
                string typedHere = cmbVoucherType.Text;
                cmbVoucherType.SetSource(names);
                cmbVoucherType.Text = typedHere;

                string replaceTypedHere = cmbReplaceVoucher.Text;
                cmbReplaceVoucher.SetSource(names);
                cmbReplaceVoucher.Text = replaceTypedHere;
            }
            catch (Exception ex)
            {
                // A failure only leaves the boxes without suggestions; the user can still type a
                // type name.
                Logger.LogException(ex, "Failed to load voucher types from Tally", LogLevel.Warning);
            }
        }

        private void CmbVoucherType_Changed(object sender, EventArgs e)
        {
            // Selection, Enter and leaving the box all route here; the unchanged check in
            // ApplyVoucherTypeToGrid makes repeated calls write once.
            ApplyVoucherTypeToGrid();
        }

        private void CmbVoucherType_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) return;
            // The key is consumed, the type applied, and focus moved on to the search box.
            e.SuppressKeyPress = true;
            ApplyVoucherTypeToGrid();
            txtSearch.Focus();
        }

        private void LnkSearchHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (var form = new frmSearchHelp(SearchHelpContent.ImportReview))
            {
                form.ShowDialog(this);
            }
            txtSearch.Focus();
        }

        private void CmbVoucherType_Leave(object sender, EventArgs e)
        {
            ApplyVoucherTypeToGrid();
        }

        private void CmbVoucherType_TextChanged(object sender, EventArgs e)
        {
            // Typing only recolours the box; rows change on Enter, selection or leaving.
            PaintVoucherTypeBox();
        }

        private void PaintVoucherTypeBox()
        {
            cmbVoucherType.BackColor = VoucherTypeIsEmpty() ? ErrorBack : WarningBack;
        }

        private bool VoucherTypeIsEmpty()
        {
            return string.IsNullOrWhiteSpace(cmbVoucherType.Text);
        }

        private void ApplyVoucherTypeToGrid()
        {
            // Comparison is ordinal on the trimmed text, so "sales" after "Sales" counts as a
            // change.
            string text = cmbVoucherType.Text.Trim();
            bool unchanged = string.Equals(text, _lastAppliedVoucher, StringComparison.Ordinal);
            if (text.Length == 0 || unchanged || !_data.Columns.Contains("Voucher Select")) return;

            // The old value is kept for the row test, because _lastAppliedVoucher is overwritten
            // before the rows are enumerated.
            string previous = _lastAppliedVoucher;
            _lastAppliedVoucher = text;

            ApplyVoucherType(
                _data.Rows.Cast<DataRow>().Where(row => WasUntouched(row, previous)),
                text);
        }

        /// <summary>
        /// A row counts as untouched when it is blank or when it still holds the last applied
        /// type. A row the user set to some other type is left
        /// as it is. Example: previous "Sales", new "GST Sales". Rows holding "Sales" or blank
        /// change, and a row holding "Export" stays.
        /// </summary>
        private static bool WasUntouched(DataRow row, string previous)
        {
            string current = RowSteps.Text(row, "Voucher Select");
            return current.Length == 0 || current == previous;
        }

        /// <summary>
        /// Covers blanks the change-based apply skips. Example: first row "Sales", others blank;
        /// the box shows "Sales", which equals _lastAppliedVoucher, so ApplyVoucherTypeToGrid
        /// returns early and only this fills the blanks at export.
        /// </summary>
        private void FillEmptyVoucherTypes()
        {
            string typed = cmbVoucherType.Text.Trim();
            if (typed.Length == 0 || !_data.Columns.Contains("Voucher Select")) return;

            ApplyVoucherType(
                _data.Rows.Cast<DataRow>().Where(row => RowSteps.Text(row, "Voucher Select").Length == 0),
                typed);
        }

        private void ApplyVoucherType(IEnumerable<DataRow> rows, string voucherType)
        {
            foreach (DataRow row in rows)
            {
                // Rows already holding the type are skipped, so ConfirmBeforeClose is set only
                // when some row really changes.
                if (RowSteps.Text(row, "Voucher Select") == voucherType) continue;
                row["Voucher Select"] = voucherType;
                ConfirmBeforeClose = true;
            }
        }

        private void RefreshSummary()
        {
            // Whole-table totals regardless of the current filter; the Bills card also counts
            // every row.
            VoucherTotals totals = VoucherTotals.Of(_data.Rows.Cast<DataRow>(), _request.Profile);
            lblBills.Text = CountDistinctBills(_data.Rows.Cast<DataRow>()).ToString("N0");
            RefreshCheckLine(totals);
        }

        private static int CountDistinctBills(IEnumerable<DataRow> rows)
        {
            // Rows sharing a bill key count once. Example: five rows across two bills give 2.
            return rows.Select(row => BillReference.Of(row).Key).Distinct().Count();
        }

        private static string BreakdownText(VoucherTotals totals)
        {
            var parts = new List<string>
            {
                "Taxable " + totals.Taxable.ToString("N2"),
                "CGST " + totals.Cgst.ToString("N2"),
                "SGST " + totals.Sgst.ToString("N2"),
                "IGST " + totals.Igst.ToString("N2"),
                "Total Tax " + totals.TotalTax.ToString("N2")
            };
            // Cess and round off are listed only when nonzero; the other five parts always appear.
            if (totals.Cess != 0) parts.Add("Cess " + totals.Cess.ToString("N2"));
            if (totals.RoundOff != 0) parts.Add("Round off " + totals.RoundOff.ToString("N2"));
            return string.Join("   ·   ", parts);
        }

        private void RefreshCheckLine(VoucherTotals totals)
        {
            // Checks run in order: an imbalance hides the other messages, and not-matching bills
            // hide the success line.
            if (!totals.IsBalanced)
            {
                SetCheck("⚠  Lines are out by " + Math.Abs(totals.Difference).ToString("N2")
                    + " against the invoice totals", ErrorColor);
                return;
            }

            if (_request.NotMatchingBills.Any())
            {
                // Gaps are summed with sign, so opposite gaps offset. Example: gaps -10 and 4 sum
                // to -6, shown as "post 6.00 more".
                decimal value = _request.NotMatchingBills.Sum(c => c.Gap);
                string direction = value < 0 ? "more" : "less";
                SetCheck("⚠  " + _request.NotMatchingBills.Count + " bill(s) post "
                    + Math.Abs(value).ToString("N2") + " " + direction
                    + " than your Excel", WarningAmber);
                return;
            }

            SetCheck("✓  Every bill matches your Excel", SuccessColor);
        }

        private void SetCheck(string message, Color colour)
        {
            // The GSTIN note is appended to whichever message is shown.
            lblSummaryCheck.Text = message + GstinAdjustmentNote();
            lblSummaryCheck.ForeColor = colour;
        }

        private string GstinAdjustmentNote()
        {
            if (_request.ClearedGstinRows == 0) return string.Empty;
            return "   ·   " + _request.ClearedGstinRows
                + " rows had no real GST number, posted as unregistered";
        }

        private void RefreshIssueButtons()
        {
            // Counts come from the request lists, so they do not change with search or focus.
            btnReverseCharge.Text = "Reverse charge  " + _request.ReverseChargeBills.Count;
            btnReverseCharge.Visible = _request.ReverseChargeBills.Any();

            btnNotMatching.Text = "Not matching Excel  " + _request.NotMatchingBills.Count;
            btnNotMatching.Visible = _request.NotMatchingBills.Any();

            btnNameFromTally.Text = "Name from Tally  " + _request.RenamedParties.Count;
            btnNameFromTally.Visible = _request.RenamedParties.Any();

            // The All bills button and the Show label appear only when at least one issue button
            // does.
            bool anyIssue = btnReverseCharge.Visible || btnNotMatching.Visible
                || btnNameFromTally.Visible;
            lblShow.Visible = anyIssue;
            btnAllBills.Visible = anyIssue;

            StyleIssueButton(btnAllBills, _query.Focus == ReviewFocus.AllBills,
                Accent, AccentSoft);
            StyleIssueButton(btnReverseCharge, _query.Focus == ReviewFocus.ReverseCharge,
                WarningAmber, WarningSoft);
            StyleIssueButton(btnNotMatching, _query.Focus == ReviewFocus.NotMatchingInvoice,
                ErrorColor, ErrorSoft);
            StyleIssueButton(btnNameFromTally, _query.Focus == ReviewFocus.NameFromTally,
                Accent, AccentSoft);
        }

        private static void MatchHeight(Button button, Control withMatchingHeight)
        {
            button.Height = withMatchingHeight.Height;
        }

        private static void StyleIssueButton(Button button, bool isActive,
            Color activeColour, Color inactiveColour)
        {
            // Active buttons are filled with the colour and white text; inactive ones use the soft
            // fill with coloured text and a light border.
            button.BackColor = isActive ? activeColour : inactiveColour;
            button.ForeColor = isActive ? Color.White : activeColour;
            button.FlatAppearance.BorderColor = isActive ? activeColour : BorderLight;
        }

        private void BtnAllBills_Click(object sender, EventArgs e)
        {
            ShowFocus(ReviewFocus.AllBills);
        }

        private void BtnReverseCharge_Click(object sender, EventArgs e)
        {
            ShowFocus(ReviewFocus.ReverseCharge);
        }

        private void BtnNotMatching_Click(object sender, EventArgs e)
        {
            ShowFocus(ReviewFocus.NotMatchingInvoice);
        }

        private void BtnNameFromTally_Click(object sender, EventArgs e)
        {
            ShowFocus(ReviewFocus.NameFromTally);
        }

        private void DataGridView_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            // Only Party cells of bills in the renamed list get a tooltip, showing the Excel name
            // beside the Tally one.
            if (e.RowIndex < 0 || e.ColumnIndex != colParty.Index) return;
            DataRow row = (dgvData.Rows[e.RowIndex].DataBoundItem as DataRowView)?.Row;
            string alternateName;
            if (row == null || !_renamedByKey.TryGetValue(BillReference.Of(row).Key, out alternateName)) return;
            e.ToolTipText = "Your Excel says \"" + alternateName
                + "\". This is the Tally ledger with the same GST number.";
        }

        private void ShowFocus(ReviewFocus focus)
        {
            // Focus is set before restyling and filtering, since both read _query.Focus.
            _query.Focus = focus;
            RefreshIssueButtons();
            ApplyFilters();
        }

        private void TxtSearch_TextChanged(object sender, EventArgs e)
        {
            ApplyFilters();
        }

        private void BtnClear_Click(object sender, EventArgs e)
        {
            // Clearing raises TextChanged, which already filters once; ShowFocus then resets focus
            // and filters again.
            txtSearch.Clear();
            ShowFocus(ReviewFocus.AllBills);
            txtSearch.Focus();
        }

        private void ApplyFilters()
        {
            try
            {
                // A bad search makes building or setting the filter throw; the user is told, and
                // the summaries and replace preview are left as they were.
                _data.DefaultView.RowFilter = _query.BuildRowFilter(txtSearch.Text);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Could not apply the review search", LogLevel.Warning);
                DialogService.ShowInfo(
                    "Check your search text. Separate multiple conditions with a comma, for example: party name, > 5000");
                return;
            }
            RefreshRowSummary();
            RefreshReplaceScope();
        }

        private void RefreshRowSummary()
        {
            List<DataRow> visible = VisibleRows();
            VoucherTotals totals = VoucherTotals.Of(visible, _request.Profile);
            // Any non-empty RowFilter counts as filtered, including a focus-only filter with no
            // search text and the missing Ledger 2 filter.
            bool isFiltered = !string.IsNullOrEmpty(_data.DefaultView.RowFilter);
            string rows = isFiltered
                ? "Showing " + visible.Count + " of " + _data.Rows.Count + " rows"
                : _data.Rows.Count + " rows";
            int bills = CountDistinctBills(visible);
            var types = BillTypeCount.Of(visible);
            lblSummaryRows.Text = rows
                + "   ·   " + bills + (bills == 1 ? " bill" : " bills")
                + "   ·   B2B " + types.Business + "   ·   B2C " + types.Consumer;
            lblSummaryRows.BackColor = isFiltered ? ChangeBack : Color.Transparent;
            lblSummaryTaxes.Text = BreakdownText(totals);
            lblSummaryInvoiceTotal.Text = "Invoice total " + totals.InvoiceTotal.ToString("N2");
        }

        private List<DataRow> VisibleRows()
        {
            // Rows come back in the view's current order and filter.
            return _data.DefaultView.Cast<DataRowView>().Select(rowView => rowView.Row).ToList();
        }

        private List<DataRow> VisibleRowsWithLedgerTwo()
        {
            return VisibleRows().Where(HasRateLedgerTwo).ToList();
        }

        private bool HasRateLedgerTwo(DataRow row)
        {
            // Blank and exempt Ledger 2 rows are left out of ledger replace. Example: with exempt
            // ledger "Exempt", rows holding "" or "EXEMPT" are skipped.
            string ledger = RowSteps.Text(row, _ledgerTwoField);
            return ledger.Length > 0 && !IsExempt(ledger);
        }

        private bool IsExempt(string ledgerTwo)
        {
            // A blank exempt setting matches nothing, so every non-blank ledger counts as a rate
            // ledger.
            return !string.IsNullOrEmpty(_request.ExemptLedger)
                && string.Equals(ledgerTwo, _request.ExemptLedger, StringComparison.OrdinalIgnoreCase);
        }

        private void CmbReplaceLedger_Changed(object sender, EventArgs e)
        {
            RefreshReplaceScope();
        }

        private void CmbReplaceVoucher_Changed(object sender, EventArgs e)
        {
            RefreshReplaceScope();
        }

        private void RefreshReplaceScope()
        {
            // Rebuilt from both boxes on each change; with both blank the label is cleared.
            string ledgerTyped = cmbReplaceLedger.Text.Trim();
            string voucherTyped = cmbReplaceVoucher.Text.Trim();
            var valid = new List<string>();

            if (ledgerTyped.Length > 0)
            {
                // When both boxes are filled, each part uses its shorter phrase so the joined line
                // stays brief.
                valid.Add(ledgerScopeText(ledgerTyped, voucherTyped.Length > 0));
            }

            if (voucherTyped.Length > 0)
            {
                valid.Add(voucherScopeText(voucherTyped, ledgerTyped.Length > 0));
            }

            lblReplaceScope.Text = valid.Any() ? "Will change " + string.Join(", ", valid) : string.Empty;
        }

        private string ledgerScopeText(string ledgerTwo, bool alsoChangingVoucher)
        {
            List<DataRow> visible = VisibleRowsWithLedgerTwo();
            if (!alsoChangingVoucher)
            {
                return visible.Count + " visible row(s) to " + PreviewList(ledgerTwo, visible);
            }
            return "Ledger 2 on " + visible.Count + " row(s)";
        }

        private string voucherScopeText(string voucherType, bool alsoChangingLedger)
        {
            // Voucher type counts whole bills: every table row of a bill with any visible row.
            // Example: a bill with three rows, one visible, adds three rows.
            List<DataRow> bills = BillsMatchingVisibleRows();
            string phrase = CountDistinctBills(bills) + " bill(s) to " + voucherType;
            if (!alsoChangingLedger)
            {
                return bills.Count + " row(s) in " + phrase;
            }
            return phrase;
        }

        /// <summary>
        /// Up to three distinct final names are listed, each with that row's rate added (the
        /// exempt ledger as typed). Example:
        /// five names become "A, B, C …".
        /// </summary>
        private string PreviewList(string ledgerTwo, List<DataRow> rows)
        {
            // Each row adds its own rate to the typed name, so one typed ledger can preview
            // several names.
            var names = rows.Select(row => IsExempt(ledgerTwo) ? ledgerTwo : RateLedgerName.For(ledgerTwo, row)).Distinct().ToList();
            string shown = string.Join(", ", names.Take(3));
            return names.Count <= 3 ? shown : shown + " …";
        }

        private List<DataRow> BillsMatchingVisibleRows()
        {
            // Visible rows only pick the bills; the rows returned include hidden rows of those
            // bills, so every row of a bill gets the same type.
            var visibleBills = new HashSet<string>(
                VisibleRows().Select(row => BillReference.Of(row).Key));
            return _data.Rows.Cast<DataRow>()
                .Where(row => visibleBills.Contains(BillReference.Of(row).Key))
                .ToList();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Shared by both replace boxes; Enter runs the same replace as the button.
            if (e.KeyCode != Keys.Return) return;
            e.SuppressKeyPress = true;
            Replace();
        }

        private void BtnReplace_Click(object sender, EventArgs e)
        {
            Replace();
        }

        private void Replace()
        {
            string ledgerTwo = cmbReplaceLedger.Text.Trim();
            string voucherType = cmbReplaceVoucher.Text.Trim();

            // Nothing happens when both boxes are blank.
            if (ledgerTwo.Length == 0 && voucherType.Length == 0) return;

            // Rows are gathered before the confirm dialog, so the dialog count matches what gets
            // written.
            List<DataRow> ledgerRows = ledgerTwo.Length == 0
                ? new List<DataRow>() : VisibleRowsWithLedgerTwo();
            List<DataRow> voucherRows = voucherType.Length == 0
                ? new List<DataRow>() : BillsMatchingVisibleRows();

            // Example: only a ledger typed while every visible row has blank or exempt Ledger 2
            // gives two empty lists and this message.
            if (!ledgerRows.Any() && !voucherRows.Any())
            {
                DialogService.ShowInfo("There are no visible rows to replace. Change the search and try again.");
                return;
            }

            if (!ConfirmReplace(ledgerTwo, ledgerRows, voucherType, voucherRows))
            {
                return;
            }

            // Each row gets the typed ledger with that row's own rate added, so one replace can
            // produce several names. The exempt ledger is a whole name and is written as typed.
            foreach (DataRow row in ledgerRows)
            {
                row[_ledgerTwoField] = IsExempt(ledgerTwo) ? ledgerTwo : RateLedgerName.For(ledgerTwo, row);
            }

            ApplyVoucherType(voucherRows, voucherType);

            ConfirmBeforeClose = true;
            // Clearing the boxes empties the preview, and refiltering drops rows whose new values
            // no longer match the search.
            cmbReplaceLedger.Text = string.Empty;
            cmbReplaceVoucher.Text = string.Empty;
            ApplyFilters();
        }

        private List<DataRow> RowsMissingLedgerTwo()
        {
            var valueField = VoucherFields.AmountAt(2);
            // Only rows with a nonzero second amount need Ledger 2; blank ledgers on zero-amount
            // rows pass export.
            return _data.Rows.Cast<DataRow>().Where(row =>
                RowSteps.Text(row, this._ledgerTwoField).Length == 0
                && RowSteps.Number(row, valueField) != 0).ToList();
        }

        private void RevealRowsMissingLedgerTwo(int missingCount)
        {
            txtSearch.Clear();
            // ShowFocus applies the normal filter first, and the direct filter below then replaces
            // it; the field name is bracketed because it contains a space.
            ShowFocus(ReviewFocus.AllBills);
            _data.DefaultView.RowFilter = "[" + _ledgerTwoField + "] IS NULL OR ["
                + _ledgerTwoField + "] = ''";
            // Only the row summary is refreshed; the next search edit or focus change restores the
            // normal filter.
            RefreshRowSummary();

            DialogService.ShowInfo(missingCount + " row(s) have no Ledger 2. "
                + "They are shown now. Fill Ledger 2 on each of them, then export again.");
        }

        private bool ConfirmReplace(string ledgerTwo, List<DataRow> ledgerRows,
            string voucherType, List<DataRow> voucherRows)
        {
            string ledgerSummary = ledgerRows.Any() ? PreviewList(ledgerTwo, ledgerRows) : string.Empty;
            string voucherSummary = voucherRows.Any() ? voucherType : string.Empty;
            // Union counts distinct rows. Example: 4 ledger rows and 6 voucher rows with 3 shared
            // give 7.
            int rows = ledgerRows.Union(voucherRows).Count();

            using (var dialog = new frmConfirmBulkApply(
                txtSearch.Text.Trim(), ledgerSummary, voucherSummary, rows))
            {
                return dialog.ShowDialog(this) == DialogResult.OK;
            }
        }

        private void DataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            var editor = e.Control as TextBox;
            // Only the Ledger 2 text editor gets select-all and name suggestions; other columns
            // are read-only.
            if (editor == null || dgvData.CurrentCell.OwningColumn != colLedgerTwo) return;
            editor.SelectAll();
            SearchSuggestionPopup.AttachTo(editor, _namesForSuggestions);
        }

        private void DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only user edits of Ledger 2 on real rows are handled; the flag skips the write made
            // by ApplyRateLedger.
            if (_updatingGrid || e.RowIndex < 0 || dgvData.Columns[e.ColumnIndex] != colLedgerTwo) return;
            DataRow row = (dgvData.Rows[e.RowIndex].DataBoundItem as DataRowView)?.Row;
            if (row == null) return;
            ConfirmBeforeClose = true;
            ApplyRateLedger(row);
        }

        // Whatever was typed in Ledger 2 becomes that ledger with the invoice rate.
        // The exempt ledger is a whole ledger name, so it is left alone.
        private void ApplyRateLedger(DataRow row)
        {
            string leadLedger = RowSteps.Text(row, _ledgerTwoField);
            if (leadLedger.Length == 0 || IsExempt(leadLedger)) return;

            string ledger = RateLedgerName.For(leadLedger, row);
            if (ledger == leadLedger) return;

            _updatingGrid = true;
            row[_ledgerTwoField] = ledger;
            _updatingGrid = false;
        }

        private void DataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Ledger 2 is skipped so its own column colour stays; reverse charge wins when a bill
            // is in both lists.
            if (e.RowIndex < 0 || e.ColumnIndex == colLedgerTwo.Index) return;
            DataRow row = (dgvData.Rows[e.RowIndex].DataBoundItem as DataRowView)?.Row;
            if (row == null) return;

            string key = BillReference.Of(row).Key;
            if (_reverseChargeKeys.Contains(key))
            {
                e.CellStyle.BackColor = WarningSoft;
            }
            else if (_notMatchingKeys.Contains(key))
            {
                e.CellStyle.BackColor = ErrorSoft;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+Enter goes through the Export button so the same checks run.
            if (keyData == (Keys.Control | Keys.Enter))
            {
                btnExport.PerformClick();
                return true;
            }
            // F2 while a cell is being edited passes on to the grid; otherwise it jumps to the
            // search box and selects its text.
            if (keyData == Keys.F2 && !dgvData.IsCurrentCellInEditMode)
            {
                txtSearch.Focus();
                txtSearch.SelectAll();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void BtnExport_Click(object sender, EventArgs e)
        {
            // The pending cell edit is committed first so its value counts in the checks below.
            dgvData.EndEdit();
            // Both voucher fills run before the connection check, so rows can change even when
            // export then stops.
            ApplyVoucherTypeToGrid();
            FillEmptyVoucherTypes();
            if (!_isConnected) return;

            if (VoucherTypeIsEmpty())
            {
                DialogService.ShowInfo(
                    "Please choose the Tally voucher type. If it is not in the list, "
                    + "type its name exactly as it is in Tally.");
                cmbVoucherType.Focus();
                return;
            }

            List<DataRow> missingLedgerTwo = RowsMissingLedgerTwo();
            if (missingLedgerTwo.Any())
            {
                RevealRowsMissingLedgerTwo(missingLedgerTwo.Count);
                return;
            }

            // The filter is cleared so the table's default view shows every row once this form
            // closes with OK.
            _data.DefaultView.RowFilter = string.Empty;
            ConfirmBeforeClose = false;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Only closes; DialogResult is not set to OK here.
            Close();
        }
    }
}
