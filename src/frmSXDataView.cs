/*
 * Shows one processed document in a modal window with three tabs: the cleaned bank rows, the raw
 * cells as they were read, and the detected party ledgers, each fetched from the API client by the
 * document's Id. The cleaned tables load when the form is first shown, and again whenever the
 * missing-entry option changes; the raw and ledger data load only the first time their tab is
 * opened. The table selector, the date-sort order and the row-range boxes all reshape the cleaned
 * grid through one rebuild routine, and the raw grid follows the same table selection. No export
 * happens here: the buttons record the chosen action, options, row range and prepared tables in
 * the Requested* properties and close the dialog, so the caller acts on them.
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
    /// <summary>
    /// Modal view of a document's data after it has been processed: the columns detected and the
    /// cleaned rows we produced, a look at the raw cells as they were read, and the ledgers
    /// detected — switchable over tabs.
    /// </summary>
    public class frmSXDataView : BaseForm
    {
        // Colour used for rows flagged as possibly containing a missing entry — warm enough to
        // stand out, but soft enough not to distract from the rest of the table.
        private static readonly Color FlaggedRowColor = Color.FromArgb(255, 244, 206);

        /// <summary>
        /// Supplies the Id for every fetch and the name, size, page count and upload time shown in
        /// the header.
        /// </summary>
        private readonly DraviViaDocument _document;

        // Data fetched for the document; the raw cells and the ledgers are loaded the first
        // time their tab is opened.
        private DraviViaCleanedTables _tables;
        private DraviViaRawTables _rawTables;
        /// <summary>
        /// Null until the ledgers tab is first opened, or until a sorted download asks for the
        /// ledgers.
        /// </summary>
        private DraviViaLedgerSummary _ledgerSummary;

        /// <summary>The action the user chose before closing the view.</summary>
        public DraviViaDocumentAction RequestedAction { get; private set; }

        /// <summary>Whether rows that look like missing entries should be flagged — one of
        /// the options behind the "Download" export.</summary>
        public bool RequestedDetectMissingEntries { get; private set; }

        /// <summary>
        /// Set only after a fetch succeeds. A failed load leaves the flag false, so the fetch runs
        /// again the next time that tab is opened.
        /// </summary>
        private bool _rawDataLoaded;
        private bool _ledgersLoaded;

        // Guards against the Table combo-box's SelectedIndexChanged refiring while we
        // change its items or selection in code.
        private bool _suppressCboTableChanged;

        // The table selected before a date sort widened the view to all tables — restored
        // once the sort goes back to the original order.
        private int _scopedCleanedSelectionIndex;

        /// <summary>
        /// The serial-number span across every cleaned table, whatever table is selected.
        /// SetFormBusy uses it to enable the row boxes, and TryReadRowRange uses it to validate the
        /// typed range and to fill in a blank end row.
        /// </summary>
        private BankRowRange _availableCleanedRows = BankRowRange.All;
        /// <summary>
        /// Read through IsDateSorted. Every cleaned-table reload resets it to Original.
        /// </summary>
        private BankDateSortOrder _dateSortOrder = BankDateSortOrder.Original;

        /// <summary>The row range entered below the table, when one was entered.</summary>
        public BankRowRange RequestedRowRange { get; private set; }

        /// <summary>
        /// Every cleaned row in the current sort order, re-shapeable into a downloadable workbook.
        /// </summary>
        public DataTable RequestedStatementTable { get; private set; }

        /// <summary>The detected ledger groups — the same cells the Ledgers tab shows.</summary>
        public DataTable RequestedLedgerTable { get; private set; }

        private IContainer components;
        private Panel pnlHeader;
        private Label lblDocumentName;
        private Label lblDocumentMeta;
        private Panel pnlToolbar;
        private Label lblTableCaption;
        private ComboBox cboTable;
        private CheckBox chkDetectMissing;
        private Label lblDetectMissingHint;
        private Label lblTableCount;
        private TabControl tabData;
        private TabPage tabCleaned;
        private DataGridView dgvCleaned;
        private Label lblCleanedStatus;
        private TabPage tabRaw;
        private DataGridView dgvRaw;
        private Label lblRawStatus;
        private TabPage tabLedgers;
        private DataGridView dgvLedgers;
        private Label lblLedgersStatus;
        private Button btnSortByDate;
        private Panel pnlFooter;
        private Label lblTabHint;
        private Label lblRowRangeCaption;
        private TextBox txtStartRow;
        private Label lblRowRangeSeparator;
        private TextBox txtEndRow;
        private Button btnClose;
        private Button btnDownloadExcel;
        private PrimaryButton btnExportToTally;
        private Label lblRowRangeFrom;
        private Label lblRowRangeHint;

        /// <summary>
        /// RequestedAction starts as None and RequestedRowRange as All. A caller reading them after
        /// a Cancel close, or after the window is closed from its frame, sees no action and the
        /// whole statement.
        /// </summary>
        public frmSXDataView(DraviViaDocument document)
        {
            InitializeComponent();
            _document = document;
            RequestedAction = DraviViaDocumentAction.None;
            RequestedRowRange = BankRowRange.All;
        }

        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // Only sets text here. The data fetch waits for the Shown event.
                Text = "Document Data — " + _document.DisplayFileName;
                lblDocumentName.Text = _document.DisplayFileName;
                lblDocumentMeta.Text = BuildMetaText();
                lblTabHint.Text = "Columns detected and rows tidied up — this is what you download.";
                // Each tab keeps its loading message until its own data arrives. For the raw and
                // ledger tabs, that is not until the tab is opened.
                ShowCleanedStatus("Loading tables…");
                ShowRawStatus("Loading raw data…");
                ShowLedgersStatus("Loading detected ledgers…");
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        private async void Form_Shown(object sender, EventArgs e)
        {
            // Shown fires after the window first appears, so the user sees the loading message
            // while the fetch runs. This async void handler depends on LoadCleanedTablesAsync
            // catching its own exceptions.
            await LoadCleanedTablesAsync();
        }

        private string BuildMetaText()
        {
            // PageCount is nullable and shows as 0 when it has no value. The date format gives a
            // two-digit day, a short month name, a four-digit year and a 24-hour time.
            return string.Format("{0} · {1} · {2} page(s) · uploaded {3}",
                _document.FileTypeLabel,
                _document.DisplaySize,
                _document.PageCount.GetValueOrDefault(),
                _document.CreatedAt.ToString("dd MMM yyyy · HH:mm"));
        }

        /// <summary>Whether the rows are sorted by date rather than shown in their original order.</summary>
        private bool IsDateSorted
        {
            get { return _dateSortOrder != BankDateSortOrder.Original; }
        }

        private async System.Threading.Tasks.Task LoadCleanedTablesAsync()
        {
            try
            {
                // Marking the form busy disables the missing-entry checkbox, so its handler cannot
                // start a second load while this one is running.
                SetFormBusy(true);
                ShowCleanedStatus("Loading tables…");
                // The fetched rows start in their original order. Resetting also puts back any
                // single table that a date sort had widened to "All tables", before the new data
                // arrives.
                ResetDateSortOrder();

                // The checkbox state goes to the server, so the flagged rows depend on this fetch
                // and not on local filtering.
                _tables = await DraviViaApiClient.GetTablesAsync(_document.Id, chkDetectMissing.Checked);

                if (!HasLoadedTables())
                {
                    ShowCleanedStatus("No tables were found in this document.");
                    lblTableCount.Text = string.Empty;
                    // The finally block still runs after this return. With no tables, it leaves
                    // the sort button disabled.
                    return;
                }

                PopulateTableSelector();
                PopulateCleanedGrid();
            }
            catch (DraviViaSessionExpiredException)
            {
                ShowCleanedStatus("Your Dravivia session has expired. Please close this window and sign in again.");
            }
            catch (DraviViaApiException apiEx)
            {
                Logger.LogException(apiEx, "Unable to load Dravivia tables", LogLevel.Warning);
                ShowCleanedStatus(string.Concat(
                    "Failed to load tables.",
                    Environment.NewLine,
                    apiEx.Message));
            }
            catch (Exception ex)
            {
                // The three catch blocks are ordered most specific first. An expired session, an
                // API failure and any other error each give a different outcome.
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
            finally
            {
                SetFormBusy(false);
            }
        }

        private async System.Threading.Tasks.Task LoadRawDataAsync()
        {
            try
            {
                SetFormBusy(true);
                ShowRawStatus("Loading raw data…");
                _rawTables = await DraviViaApiClient.GetRawTablesAsync(_document.Id);
                // The flag is set before the grid is filled. If filling the grid throws, the data
                // is kept and is not fetched again.
                _rawDataLoaded = true;
                PopulateRawGrid();
            }
            catch (DraviViaSessionExpiredException)
            {
                ShowRawStatus("Your Dravivia session has expired. Please close this window and sign in again.");
            }
            catch (DraviViaApiException apiEx)
            {
                Logger.LogException(apiEx, "Unable to load Dravivia raw tables", LogLevel.Warning);
                ShowRawStatus(string.Concat(
                    "Failed to load raw data.",
                    Environment.NewLine,
                    apiEx.Message));
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
            finally
            {
                SetFormBusy(false);
            }
        }

        private async System.Threading.Tasks.Task LoadLedgersAsync()
        {
            try
            {
                SetFormBusy(true);
                ShowLedgersStatus("Loading detected ledgers…");
                _ledgerSummary = await DraviViaApiClient.GetLedgerSummaryAsync(_document.Id);
                _ledgersLoaded = true;
                // The grid shows whatever the summary holds. An empty summary gets the "no party
                // ledgers" message inside PopulateLedgersGrid.
                PopulateLedgersGrid();
            }
            catch (DraviViaSessionExpiredException)
            {
                ShowLedgersStatus("Your Dravivia session has expired. Please close this window and sign in again.");
            }
            catch (DraviViaApiException apiEx)
            {
                Logger.LogException(apiEx, "Unable to load Dravivia detected ledgers", LogLevel.Warning);
                ShowLedgersStatus(string.Concat(
                    "Failed to load detected ledgers.",
                    Environment.NewLine,
                    apiEx.Message));
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
            finally
            {
                SetFormBusy(false);
            }
        }

        /// <summary>Whether any cleaned tables have been loaded yet.</summary>
        private bool HasLoadedTables()
        {
            return _tables != null && _tables.Tables != null && _tables.Tables.Count > 0;
        }

        /// <summary>
        /// Fills the table selector once a document's cleaned tables have arrived — one entry per
        /// table, plus an "All tables" entry for everything combined. Skipped when the selector
        /// is already populated, so reloading the tables keeps the user's choice.
        /// </summary>
        private void PopulateTableSelector()
        {
            // Once the selector has entries, it is left alone. The "(n rows)" captions therefore
            // keep the counts from the first load.
            if (cboTable.Items.Count > 0)
            {
                return;
            }

            // Suppression stops adding items and setting SelectedIndex from firing
            // CboTable_SelectedIndexChanged. Without it, the grid would be rebuilt before, and
            // again by, the PopulateCleanedGrid call that follows in LoadCleanedTablesAsync.
            _suppressCboTableChanged = true;

            // Entry 0 is "All tables", and entry i+1 is table i. This is why the other methods
            // subtract 1 from SelectedIndex: selecting "Table 2" gives index 2, which maps to
            // _tables.Tables[1].
            cboTable.Items.Add("All tables");
            for (int i = 0; i < _tables.Tables.Count; i++)
            {
                DraviViaCleanedTable table = _tables.Tables[i];
                cboTable.Items.Add(string.Format("Table {0} ({1} rows)", i + 1, table.RowCount));
            }

            cboTable.SelectedIndex = 0;
            _suppressCboTableChanged = false;
        }

        /// <summary>Every loaded table, or an empty list when none were loaded.</summary>
        private List<DraviViaCleanedTable> AllCleanedTables()
        {
            if (!HasLoadedTables())
            {
                return new List<DraviViaCleanedTable>();
            }

            return _tables.Tables;
        }

        /// <summary>The loaded tables, or just the one the combo box has selected.</summary>
        private List<DraviViaCleanedTable> CleanedTablesInScope()
        {
            List<DraviViaCleanedTable> tables = AllCleanedTables();
            // SelectedIndex <= 0 covers both "All tables" (0) and no selection (-1). Both return
            // every table.
            if (tables.Count == 0 || cboTable.SelectedIndex <= 0)
            {
                return tables;
            }

            return new List<DraviViaCleanedTable> { tables[cboTable.SelectedIndex - 1] };
        }

        private List<DraviViaBankRow> AllCleanedBankRows()
        {
            // Always spans every table, whatever the selector shows. The row-range hint and both
            // exported statement tables are built from this list.
            return DraviViaBankRowSorter.Sort(AllCleanedTables(), _dateSortOrder);
        }

        private List<DraviViaBankRow> CleanedRowsInScope()
        {
            return DraviViaBankRowSorter.Sort(CleanedTablesInScope(), _dateSortOrder);
        }

        private List<DraviViaRawTable> CurrentRawTables()
        {
            if (_rawTables == null || _rawTables.Tables == null)
            {
                return new List<DraviViaRawTable>();
            }

            // With "All tables" selected, every raw table is shown in the order the server
            // returned them.
            if (cboTable.SelectedIndex <= 0)
            {
                return _rawTables.Tables;
            }

            // Raw tables are matched by their TableIndex value, not by list position. A cleaned
            // table with no raw counterpart yields an empty list, and PopulateRawGrid then shows
            // its "not available" message.
            int selectedTableIndex = _tables.Tables[cboTable.SelectedIndex - 1].TableIndex;
            return _rawTables.Tables.Where(table => table.TableIndex == selectedTableIndex).ToList();
        }

        private void PopulateCleanedGrid()
        {
            // The scope and sort order are read before the grid is cleared. Callers must change
            // the selector or the sort order first; RefreshSortedView widens the selection before
            // calling here.
            List<DraviViaBankRow> bankRows = CleanedRowsInScope();
            dgvCleaned.SuspendLayout();
            dgvCleaned.Rows.Clear();
            // Columns are rebuilt on each call from DraviViaBankColumns.All. AddCleanedRows relies
            // on that same order when it places the values.
            dgvCleaned.Columns.Clear();

            foreach (DraviViaCleanedColumn column in DraviViaBankColumns.All)
            {
                int columnIndex = dgvCleaned.Columns.Add(column.Key, column.Label);
                dgvCleaned.Columns[columnIndex].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgvCleaned.Columns[columnIndex].FillWeight = (float)column.FillWeight;
                dgvCleaned.Columns[columnIndex].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            AddCleanedRows(bankRows);

            dgvCleaned.ResumeLayout();
            // Must run after the rows are added, because the table-count label counts
            // dgvCleaned.Rows.
            UpdateSummaryLabel();
            // This refreshes _availableCleanedRows. When called during a load, the form is still
            // busy; the finally block's SetFormBusy(false) then uses the new range to enable the
            // row boxes.
            UpdateRowRangeInputs();
            ShowCleanedData();
        }

        /// <summary>
        /// Fills the row-range boxes with the serial numbers of the rows on show, and the hint
        /// beside them with the range available across every table.
        /// </summary>
        private void UpdateRowRangeInputs()
        {
            _availableCleanedRows = RowRangeOf(AllCleanedBankRows());
            BankRowRange visibleRows = RowRangeOf(CleanedRowsInScope());
            // For example, with serials 1–40 in table 1 and 41–75 in table 2, selecting Table 2
            // fills the boxes with 41 and 75, and the hint reads "of 1–75".
            txtStartRow.Text = visibleRows.IsLimited ? visibleRows.FirstSerialNumber.ToString() : string.Empty;
            txtEndRow.Text = visibleRows.IsLimited ? visibleRows.LastSerialNumber.ToString() : string.Empty;
            lblRowRangeHint.Text = _availableCleanedRows.IsLimited
                ? string.Format("of {0}–{1}", _availableCleanedRows.FirstSerialNumber, _availableCleanedRows.LastSerialNumber)
                : string.Empty;
        }

        private static BankRowRange RowRangeOf(List<DraviViaBankRow> bankRows)
        {
            // Serial numbers of zero or below are ignored. Only the smallest and largest remaining
            // values count, so gaps vanish: serials 3, 0, 9 and 5 give a range of 3 to 9.
            List<int> serialNumbers = bankRows
                .Select(bankRow => bankRow.SerialNumber)
                .Where(serialNumber => serialNumber > 0)
                .ToList();
            if (serialNumbers.Count == 0)
            {
                // No positive serial number at all yields BankRowRange.All.
                return BankRowRange.All;
            }

            return BankRowRange.Between(serialNumbers.Min(), serialNumbers.Max());
        }

        private void ResetDateSortOrder()
        {
            _dateSortOrder = BankDateSortOrder.Original;
            // The button caption comes from the sorter, so it always names the current order.
            btnSortByDate.Text = DraviViaBankRowSorter.Describe(_dateSortOrder);
            RestoreCleanedTableSelector();
        }

        private void RefreshSortedView()
        {
            btnSortByDate.Text = DraviViaBankRowSorter.Describe(_dateSortOrder);
            // A date sort widens to all tables before the grid is rebuilt. Going back to the
            // original order narrows again to the remembered table.
            if (IsDateSorted)
            {
                WidenToAllTables();
            }
            else
            {
                RestoreCleanedTableSelector();
            }
            // The argument is "not busy". The combo box stays disabled while date-sorted, and it
            // is enabled again only in the original order.
            SetTableSelectionEnabled(false);
            PopulateCleanedGrid();
        }

        /// <summary>Widens the view to all tables, remembering the one that was selected.</summary>
        private void WidenToAllTables()
        {
            // Nothing is remembered when "All tables" is already selected. A later restore then
            // leaves the selection alone.
            if (cboTable.SelectedIndex <= 0)
            {
                return;
            }

            _scopedCleanedSelectionIndex = cboTable.SelectedIndex;
            SelectTable(0);
        }

        /// <summary>Narrows back to whatever the table selector was last on.</summary>
        private void RestoreCleanedTableSelector()
        {
            if (_scopedCleanedSelectionIndex <= 0)
            {
                return;
            }

            // The bounds check guards against a remembered index that is past the current item
            // count.
            if (_scopedCleanedSelectionIndex < cboTable.Items.Count)
            {
                SelectTable(_scopedCleanedSelectionIndex);
            }
            // Clearing the memory makes a second restore a no-op. This matters because
            // ResetDateSortOrder calls this method on every cleaned-table reload.
            _scopedCleanedSelectionIndex = 0;
        }

        private void SelectTable(int index)
        {
            // The flag stops the grid from being rebuilt from the event handler. Callers rebuild
            // it themselves after choosing the index.
            _suppressCboTableChanged = true;
            cboTable.SelectedIndex = index;
            _suppressCboTableChanged = false;
        }

        private void BtnSortByDate_Click(object sender, EventArgs e)
        {
            try
            {
                if (!HasLoadedTables())
                {
                    return;
                }

                // The sorter decides the next order. Only Original counts as unsorted for
                // IsDateSorted.
                _dateSortOrder = DraviViaBankRowSorter.Next(_dateSortOrder);
                RefreshSortedView();

                if (_rawDataLoaded)
                {
                    // The raw grid follows the selector through CurrentRawTables. Widening or
                    // narrowing the selection changes which raw tables apply, so the raw grid is
                    // refilled only if it has already been loaded.
                    PopulateRawGrid();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Values are read in the order of DraviViaBankColumns.All, the same order
        /// PopulateCleanedGrid uses to add the columns.
        /// </summary>
        private void AddCleanedRows(List<DraviViaBankRow> bankRows)
        {
            foreach (DraviViaBankRow bankRow in bankRows)
            {
                object[] rowValues = DraviViaBankColumns.All
                    .Select(column => bankRow.ValueOf(column.Key))
                    .ToArray();
                // Rows.Add returns the new row's index, which is used to tint that row.
                int rowIndex = dgvCleaned.Rows.Add(rowValues);
                if (bankRow.IsMissingEntry)
                {
                    // Only rows the server marked as missing entries get the tint. Every other row
                    // keeps the grid's default background.
                    dgvCleaned.Rows[rowIndex].DefaultCellStyle.BackColor = FlaggedRowColor;
                }
            }
        }

        private void CboTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_suppressCboTableChanged)
            {
                return;
            }

            try
            {
                PopulateCleanedGrid();
                // Raw data not fetched yet is skipped here. It loads later with whatever selection
                // is current when the tab is opened.
                if (_rawDataLoaded)
                {
                    PopulateRawGrid();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        private void PopulateRawGrid()
        {
            List<DraviViaRawTable> rawTables = CurrentRawTables();
            // The status replaces the grid, but any rows already in dgvRaw are left in place and
            // hidden.
            if (rawTables.Count == 0)
            {
                ShowRawStatus("Raw data isn't available for this document.\r\n\r\nIt is kept only for recently converted documents, so older files show the cleaned table alone.");
                return;
            }

            dgvRaw.SuspendLayout();
            dgvRaw.Rows.Clear();
            dgvRaw.Columns.Clear();

            // The grid is as wide as the widest in-scope table. For example, tables with
            // ColumnCount 5 and 7 give seven columns, "Column 1" to "Column 7". Max is safe here
            // because the empty list was handled above.
            int widestRow = rawTables.Max(table => table.ColumnCount);
            for (int columnIndex = 0; columnIndex < widestRow; columnIndex++)
            {
                int addedIndex = dgvRaw.Columns.Add("rawColumn" + columnIndex, "Column " + (columnIndex + 1));
                dgvRaw.Columns[addedIndex].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvRaw.Columns[addedIndex].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            foreach (DraviViaRawTable table in rawTables)
            {
                AddRawTableRows(table, widestRow);
            }

            dgvRaw.ResumeLayout();
            ShowRawData();
        }

        private void AddRawTableRows(DraviViaRawTable table, int widestRow)
        {
            // A table with no rows adds nothing, but its ColumnCount has already counted toward
            // the grid width.
            if (table.Rows == null)
            {
                return;
            }

            foreach (string[] rawRow in table.Rows)
            {
                object[] cellValues = new object[widestRow];
                for (int columnIndex = 0; columnIndex < widestRow; columnIndex++)
                {
                    // Short rows are padded with empty strings, and cells past widestRow are
                    // dropped. With seven columns, a five-cell row ends with two blank cells.
                    cellValues[columnIndex] = columnIndex < rawRow.Length ? rawRow[columnIndex] : string.Empty;
                }
                dgvRaw.Rows.Add(cellValues);
            }
        }

        private async void TabData_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Runs before any lazy load, so the hint and toolbar match the new tab while its
                // data is still arriving.
                UpdateActionButtonsVisibility();

                // Each tab fetches at most once after a success. Reopening it shows the cached
                // data, and the cleaned tab never reloads from here.
                if (tabData.SelectedTab == tabRaw && !_rawDataLoaded)
                {
                    await LoadRawDataAsync();
                }
                else if (tabData.SelectedTab == tabLedgers && !_ledgersLoaded)
                {
                    await LoadLedgersAsync();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        private void UpdateActionButtonsVisibility()
        {
            // The missing-entry checkbox, its hint and the sort button act only on cleaned rows,
            // so they are hidden on the other tabs.
            bool cleanedTabIsActive = tabData.SelectedTab == tabCleaned;
            lblTabHint.Text = GetTabHint();
            chkDetectMissing.Visible = cleanedTabIsActive;
            lblDetectMissingHint.Visible = cleanedTabIsActive;
            btnSortByDate.Visible = cleanedTabIsActive;

            UpdateSummaryLabel();
        }

        private string GetTabHint()
        {
            if (tabData.SelectedTab == tabRaw)
            {
                return "The cells exactly as they were read from your file, before any cleaning.";
            }
            if (tabData.SelectedTab == tabLedgers)
            {
                return "Parties detected across the whole document.";
            }
            return "Columns detected and rows tidied up — this is what you download.";
        }

        private async void ChkDetectMissing_CheckedChanged(object sender, EventArgs e)
        {
            // Reloading from the server also resets any date sort, through ResetDateSortOrder
            // inside the load.
            await LoadCleanedTablesAsync();
        }

        private string BuildTableCountLabel()
        {
            if (!HasLoadedTables())
            {
                return string.Empty;
            }

            // The row count comes from the grid, so it counts the rows currently shown. For
            // example, "All tables" over tables of 40 and 35 rows reads "2 table(s) · 75 row(s)".
            return string.Format("{0} table(s) · {1} row(s)", CleanedTablesInScope().Count, dgvCleaned.Rows.Count);
        }

        /// <summary>
        /// Shows the party-ledger groups detected across the whole document, or a
        /// message when none were detected.
        /// </summary>
        private void PopulateLedgersGrid()
        {
            DataTable ledgerTable = DraviViaLedgerTableBuilder.Build(_ledgerSummary);
            // The summary label is updated before the empty check, so the ledger counts are
            // refreshed even when no groups are shown.
            UpdateSummaryLabel();

            if (ledgerTable.Rows.Count == 0)
            {
                ShowLedgersStatus("No party ledgers were detected in this document.\r\n\r\nParties are grouped from the narration text, so statements with short or unusual descriptions may not produce any groups.");
                return;
            }

            // Binding creates one grid column per DataTable column, named after it.
            // StyleLedgersGrid can only run once those columns exist, and it matches them by those
            // names.
            dgvLedgers.DataSource = ledgerTable;
            StyleLedgersGrid();
            ShowLedgersData();
        }

        private void StyleLedgersGrid()
        {
            foreach (DataGridViewColumn column in dgvLedgers.Columns)
            {
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                // The party name gets the widest share, weight 34 against 13 for each other
                // column, so narrations have room.
                column.FillWeight = column.Name == "Party Name" ? 34 : 13;

                if (IsLedgersAmountColumn(column))
                {
                    // N2 formats with two decimals and the current culture's grouping, so 1234.5
                    // shows as 1,234.50 under a culture that groups with commas.
                    column.DefaultCellStyle.Format = "N2";
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                else if (column.Name != "Party Name")
                {
                    // Every other column except the party name is also right-aligned, like the
                    // amounts.
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
            }
        }

        private static bool IsLedgersAmountColumn(DataGridViewColumn column)
        {
            return column.Name == "Total Debit" || column.Name == "Total Credit";
        }

        private void UpdateSummaryLabel()
        {
            lblTableCount.Text = tabData.SelectedTab == tabLedgers ? BuildLedgersSummaryText() : BuildTableCountLabel();
        }

        private string BuildLedgersSummaryText()
        {
            // An empty label is shown until a summary with groups has loaded.
            if (_ledgerSummary == null || !_ledgerSummary.HasGroups)
            {
                return string.Empty;
            }

            return string.Format("{0} party(s) · {1} transaction(s) · whole document", _ledgerSummary.TotalGroups, _ledgerSummary.TotalTransactionsGrouped);
        }

        private void ShowCleanedStatus(string message)
        {
            // The label and the grid are both docked to fill the same tab page, so only one of
            // them is visible at a time.
            lblCleanedStatus.Text = message;
            lblCleanedStatus.Visible = true;
            dgvCleaned.Visible = false;
        }

        private void ShowCleanedData()
        {
            lblCleanedStatus.Visible = false;
            dgvCleaned.Visible = true;
        }

        private void ShowRawStatus(string message)
        {
            lblRawStatus.Text = message;
            lblRawStatus.Visible = true;
            dgvRaw.Visible = false;
        }

        private void ShowRawData()
        {
            lblRawStatus.Visible = false;
            dgvRaw.Visible = true;
        }

        private void ShowLedgersStatus(string message)
        {
            lblLedgersStatus.Text = message;
            lblLedgersStatus.Visible = true;
            dgvLedgers.Visible = false;
        }

        private void ShowLedgersData()
        {
            lblLedgersStatus.Visible = false;
            dgvLedgers.Visible = true;
        }

        private void SetFormBusy(bool busy)
        {
            Cursor = busy ? Cursors.WaitCursor : Cursors.Default;
            SetTableSelectionEnabled(busy);
            // The checkbox reloads the cleaned tables, so it is never enabled while a load is
            // running; it is shown only on the Cleaned tab.
            chkDetectMissing.Enabled = !busy;
            // Sorting needs loaded tables, so this button stays disabled after an empty or failed
            // load.
            btnSortByDate.Enabled = !busy && HasLoadedTables();
            // The row boxes are enabled only when _availableCleanedRows reports a limited span.
            txtStartRow.Enabled = !busy && _availableCleanedRows.IsLimited;
            txtEndRow.Enabled = !busy && _availableCleanedRows.IsLimited;
            btnDownloadExcel.Enabled = !busy;
            btnExportToTally.Enabled = !busy;
        }

        /// <summary>
        /// A date sort always covers every table, so the table selector stays locked while
        /// the rows are sorted by date.
        /// </summary>
        private void SetTableSelectionEnabled(bool busy)
        {
            // The parameter means "busy": false enables the selector, unless the rows are
            // date-sorted.
            cboTable.Enabled = !busy && !IsDateSorted;
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            // Cancel leaves RequestedAction as None, as set in the constructor.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private async void BtnDownloadExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // In the original order, only the action and the missing-entry flag are recorded.
                // No tables are built here for the caller.
                if (!IsDateSorted)
                {
                    RequestedDetectMissingEntries = chkDetectMissing.Checked;
                    CloseWithDownload(DraviViaDocumentAction.DownloadExcel);
                    return;
                }
                if (!HasLoadedTables())
                {
                    DialogService.ShowInfo("There are no rows in this statement to download.");
                    return;
                }
                // A sorted download also carries the ledger table, so the ledgers are fetched
                // first if their tab was never opened.
                if (!_ledgersLoaded)
                {
                    await LoadLedgersAsync();
                }
                RequestedDetectMissingEntries = chkDetectMissing.Checked;
                // Built from every table in the current date order, whatever table the selector
                // shows.
                RequestedStatementTable = DraviViaBankTableBuilder.Build(AllCleanedBankRows());
                RequestedLedgerTable = DraviViaLedgerTableBuilder.Build(_ledgerSummary);
                CloseWithDownload(DraviViaDocumentAction.DownloadSortedExcel);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        private void BtnExportToTally_Click(object sender, EventArgs e)
        {
            if (!HasLoadedTables())
            {
                DialogService.ShowInfo("There are no rows in this statement to send to Tally.");
                return;
            }

            BankRowRange rowRange;
            // An invalid entry has already shown a message and focused the box, so the form stays
            // open.
            if (!TryReadRowRange(out rowRange))
            {
                return;
            }

            RequestedRowRange = rowRange;
            // The statement always covers every table. The chosen range travels separately in
            // RequestedRowRange.
            RequestedStatementTable = DraviViaBankTableBuilder.Build(AllCleanedBankRows());
            CloseWithDownload(DraviViaDocumentAction.ExportToTally);
        }

        private void CloseWithDownload(DraviViaDocumentAction action)
        {
            RequestedAction = action;
            // OK tells the caller that the Requested* properties hold a choice to act on.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Reads the serial-number range typed below the table. A range covering every
        /// available row comes back as the whole statement.
        /// </summary>
        private bool TryReadRowRange(out BankRowRange rowRange)
        {
            rowRange = BankRowRange.All;
            // Without a limited span, the boxes are not read and the whole statement is used.
            if (!_availableCleanedRows.IsLimited)
            {
                return true;
            }

            int startRow;
            // The start must parse as an integer of at least 1, so "0", "abc" and a blank box are
            // all rejected.
            if (!int.TryParse(txtStartRow.Text.Trim(), out startRow) || startRow < 1)
            {
                DialogService.ShowInfo("Please enter a start row of 1 or more.");
                txtStartRow.Focus();
                return false;
            }

            int endRow;
            if (!TryReadEndRow(startRow, out endRow))
            {
                return false;
            }

            // A typed range that reaches both ends of the span is collapsed to All. For example,
            // with 1–75 available, typing 1 and leaving the end blank gives an end of 75, which
            // covers everything and returns All; typing 10 to 20 gives Between(10, 20).
            rowRange = CoversAvailableRows(startRow, endRow) ? BankRowRange.All : BankRowRange.Between(startRow, endRow);
            return true;
        }

        private bool TryReadEndRow(int startRow, out int endRow)
        {
            // A blank end box means "up to the last available serial number".
            endRow = _availableCleanedRows.LastSerialNumber;
            if (string.IsNullOrWhiteSpace(txtEndRow.Text))
            {
                return true;
            }

            // The end must parse and be no smaller than the start. For example, a start of 10 and
            // an end of 5 is rejected.
            if (!int.TryParse(txtEndRow.Text.Trim(), out endRow) || endRow < startRow)
            {
                DialogService.ShowInfo("Please enter an end row that is not smaller than the start row.");
                txtEndRow.Focus();
                return false;
            }

            return true;
        }

        private bool CoversAvailableRows(int startRow, int endRow)
        {
            // The typed range may reach past the span. With 3–9 available, typing 1 to 12 still
            // counts as covering every row.
            return startRow <= _availableCleanedRows.FirstSerialNumber && endRow >= _availableCleanedRows.LastSerialNumber;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // Disposes the components container when it is set.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout. Docked controls are laid out from the last one added to the
        /// first: the footer claims the bottom edge, the header and then the toolbar claim the top,
        /// and tabData, added first, fills what remains. Changing the order of these Add calls
        /// changes which panel takes an edge first.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmSXDataView));
            DataGridViewCellStyle cleanedHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rawHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle ledgersHeaderStyle = new DataGridViewCellStyle();
            this.pnlHeader = new Panel();
            this.btnDownloadExcel = new Button();
            this.lblDocumentName = new Label();
            this.lblDocumentMeta = new Label();
            this.pnlToolbar = new Panel();
            this.lblTableCaption = new Label();
            this.cboTable = new ComboBox();
            this.chkDetectMissing = new CheckBox();
            this.lblDetectMissingHint = new Label();
            this.btnSortByDate = new Button();
            this.lblTableCount = new Label();
            this.tabData = new TabControl();
            this.tabCleaned = new TabPage();
            this.dgvCleaned = new DataGridView();
            this.lblCleanedStatus = new Label();
            this.tabRaw = new TabPage();
            this.dgvRaw = new DataGridView();
            this.tabLedgers = new TabPage();
            this.dgvLedgers = new DataGridView();
            this.lblLedgersStatus = new Label();
            this.lblRawStatus = new Label();
            this.pnlFooter = new Panel();
            this.lblRowRangeFrom = new Label();
            this.lblRowRangeHint = new Label();
            this.lblTabHint = new Label();
            this.lblRowRangeCaption = new Label();
            this.txtStartRow = new TextBox();
            this.lblRowRangeSeparator = new Label();
            this.txtEndRow = new TextBox();
            this.btnClose = new Button();
            this.btnExportToTally = new PrimaryButton();
            this.pnlHeader.SuspendLayout();
            this.pnlToolbar.SuspendLayout();
            this.tabData.SuspendLayout();
            this.tabCleaned.SuspendLayout();
            ((ISupportInitialize)this.dgvCleaned).BeginInit();
            this.tabRaw.SuspendLayout();
            ((ISupportInitialize)this.dgvRaw).BeginInit();
            this.tabLedgers.SuspendLayout();
            ((ISupportInitialize)this.dgvLedgers).BeginInit();
            this.pnlFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = Color.White;
            this.pnlHeader.Controls.Add(this.btnDownloadExcel);
            this.pnlHeader.Controls.Add(this.lblDocumentName);
            this.pnlHeader.Controls.Add(this.lblDocumentMeta);
            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Location = new Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Padding = new Padding(17, 10, 17, 9);
            this.pnlHeader.Size = new Size(943, 57);
            this.pnlHeader.TabIndex = 0;
            // 
            // btnDownloadExcel
            // 
            this.btnDownloadExcel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnDownloadExcel.BackColor = Color.FromArgb(33, 150, 243);
            this.btnDownloadExcel.Cursor = Cursors.Hand;
            this.btnDownloadExcel.FlatAppearance.BorderSize = 0;
            this.btnDownloadExcel.FlatAppearance.MouseDownBackColor = Color.FromArgb(21, 101, 192);
            this.btnDownloadExcel.FlatAppearance.MouseOverBackColor = Color.FromArgb(25, 118, 210);
            this.btnDownloadExcel.FlatStyle = FlatStyle.Popup;
            this.btnDownloadExcel.Font = new Font("Segoe UI Semibold", 10.2f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnDownloadExcel.ForeColor = Color.White;
            this.btnDownloadExcel.Location = new Point(780, 11);
            this.btnDownloadExcel.Name = "btnDownloadExcel";
            this.btnDownloadExcel.Padding = new Padding(9, 4, 9, 4);
            this.btnDownloadExcel.Size = new Size(146, 36);
            this.btnDownloadExcel.TabIndex = 2;
            this.btnDownloadExcel.Text = "Download Excel";
            this.btnDownloadExcel.UseVisualStyleBackColor = false;
            this.btnDownloadExcel.Click += new EventHandler(this.BtnDownloadExcel_Click);
            // 
            // lblDocumentName
            // 
            this.lblDocumentName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblDocumentName.AutoEllipsis = true;
            this.lblDocumentName.Font = new Font("Segoe UI", 14f, FontStyle.Bold);
            this.lblDocumentName.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblDocumentName.Location = new Point(15, 10);
            this.lblDocumentName.Name = "lblDocumentName";
            this.lblDocumentName.Size = new Size(746, 24);
            this.lblDocumentName.TabIndex = 0;
            this.lblDocumentName.Text = "Document data";
            // 
            // lblDocumentMeta
            // 
            this.lblDocumentMeta.AutoSize = true;
            this.lblDocumentMeta.Font = new Font("Segoe UI", 9f);
            this.lblDocumentMeta.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblDocumentMeta.Location = new Point(17, 36);
            this.lblDocumentMeta.Name = "lblDocumentMeta";
            this.lblDocumentMeta.Size = new Size(0, 15);
            this.lblDocumentMeta.TabIndex = 1;
            // 
            // pnlToolbar
            // 
            this.pnlToolbar.BackColor = Color.FromArgb(248, 249, 250);
            this.pnlToolbar.Controls.Add(this.lblTableCaption);
            this.pnlToolbar.Controls.Add(this.cboTable);
            this.pnlToolbar.Controls.Add(this.chkDetectMissing);
            this.pnlToolbar.Controls.Add(this.lblDetectMissingHint);
            this.pnlToolbar.Controls.Add(this.btnSortByDate);
            this.pnlToolbar.Controls.Add(this.lblTableCount);
            this.pnlToolbar.Dock = DockStyle.Top;
            this.pnlToolbar.Location = new Point(0, 57);
            this.pnlToolbar.Name = "pnlToolbar";
            this.pnlToolbar.Size = new Size(943, 50);
            this.pnlToolbar.TabIndex = 1;
            // 
            // lblTableCaption
            // 
            this.lblTableCaption.AutoSize = true;
            this.lblTableCaption.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.lblTableCaption.ForeColor = Color.FromArgb(110, 110, 110);
            this.lblTableCaption.Location = new Point(17, 17);
            this.lblTableCaption.Name = "lblTableCaption";
            this.lblTableCaption.Size = new Size(36, 15);
            this.lblTableCaption.TabIndex = 0;
            this.lblTableCaption.Text = "Table";
            // 
            // cboTable
            // 
            this.cboTable.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboTable.Font = new Font("Segoe UI", 9f);
            this.cboTable.FormattingEnabled = true;
            this.cboTable.Location = new Point(55, 14);
            this.cboTable.Name = "cboTable";
            this.cboTable.Size = new Size(163, 23);
            this.cboTable.TabIndex = 1;
            this.cboTable.SelectedIndexChanged += new EventHandler(this.CboTable_SelectedIndexChanged);
            // 
            // chkDetectMissing
            // 
            this.chkDetectMissing.AutoSize = true;
            this.chkDetectMissing.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.chkDetectMissing.ForeColor = Color.FromArgb(52, 58, 64);
            this.chkDetectMissing.Location = new Point(240, 9);
            this.chkDetectMissing.Name = "chkDetectMissing";
            this.chkDetectMissing.Size = new Size(151, 19);
            this.chkDetectMissing.TabIndex = 2;
            this.chkDetectMissing.Text = "Detect missing entries";
            this.chkDetectMissing.UseVisualStyleBackColor = true;
            this.chkDetectMissing.CheckedChanged += new EventHandler(this.ChkDetectMissing_CheckedChanged);
            // 
            // lblDetectMissingHint
            // 
            this.lblDetectMissingHint.AutoSize = true;
            this.lblDetectMissingHint.Font = new Font("Segoe UI", 8f);
            this.lblDetectMissingHint.ForeColor = Color.FromArgb(150, 150, 150);
            this.lblDetectMissingHint.Location = new Point(255, 27);
            this.lblDetectMissingHint.Name = "lblDetectMissingHint";
            this.lblDetectMissingHint.Size = new Size(411, 13);
            this.lblDetectMissingHint.TabIndex = 3;
            this.lblDetectMissingHint.Text = "Flags rows where a transaction looks missing.";
            // 
            // btnSortByDate
            // 
            this.btnSortByDate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSortByDate.BackColor = Color.White;
            this.btnSortByDate.Cursor = Cursors.Hand;
            this.btnSortByDate.FlatAppearance.BorderColor = Color.FromArgb(206, 212, 218);
            this.btnSortByDate.FlatAppearance.BorderSize = 1;
            this.btnSortByDate.FlatAppearance.MouseDownBackColor = Color.FromArgb(226, 230, 234);
            this.btnSortByDate.FlatAppearance.MouseOverBackColor = Color.FromArgb(241, 243, 245);
            this.btnSortByDate.FlatStyle = FlatStyle.Flat;
            this.btnSortByDate.Font = new Font("Segoe UI", 9f);
            this.btnSortByDate.ForeColor = Color.FromArgb(108, 117, 125);
            this.btnSortByDate.Location = new Point(776, 12);
            this.btnSortByDate.Name = "btnSortByDate";
            this.btnSortByDate.Padding = new Padding(6, 2, 6, 2);
            this.btnSortByDate.Size = new Size(150, 26);
            this.btnSortByDate.TabIndex = 4;
            this.btnSortByDate.Text = "Sort by Date";
            this.btnSortByDate.UseVisualStyleBackColor = false;
            this.btnSortByDate.Click += new EventHandler(this.BtnSortByDate_Click);
            // 
            // lblTableCount
            // 
            this.lblTableCount.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblTableCount.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.lblTableCount.ForeColor = Color.FromArgb(0, 95, 184);
            this.lblTableCount.Location = new Point(510, 17);
            this.lblTableCount.Name = "lblTableCount";
            this.lblTableCount.Size = new Size(240, 16);
            this.lblTableCount.TabIndex = 5;
            this.lblTableCount.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tabData
            // 
            this.tabData.Controls.Add(this.tabCleaned);
            this.tabData.Controls.Add(this.tabRaw);
            this.tabData.Controls.Add(this.tabLedgers);
            this.tabData.Dock = DockStyle.Fill;
            this.tabData.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold);
            this.tabData.Location = new Point(0, 107);
            this.tabData.Name = "tabData";
            this.tabData.Padding = new Point(14, 6);
            this.tabData.SelectedIndex = 0;
            this.tabData.Size = new Size(943, 445);
            this.tabData.TabIndex = 2;
            this.tabData.SelectedIndexChanged += new EventHandler(this.TabData_SelectedIndexChanged);
            // 
            // tabCleaned
            // 
            this.tabCleaned.BackColor = Color.White;
            this.tabCleaned.Controls.Add(this.dgvCleaned);
            this.tabCleaned.Controls.Add(this.lblCleanedStatus);
            this.tabCleaned.Location = new Point(4, 32);
            this.tabCleaned.Name = "tabCleaned";
            this.tabCleaned.Padding = new Padding(7);
            this.tabCleaned.Size = new Size(935, 409);
            this.tabCleaned.TabIndex = 0;
            this.tabCleaned.Text = "Cleaned Data";
            // 
            // dgvCleaned
            // 
            this.dgvCleaned.AllowUserToAddRows = false;
            this.dgvCleaned.AllowUserToDeleteRows = false;
            this.dgvCleaned.AllowUserToResizeRows = false;
            this.dgvCleaned.BackgroundColor = Color.White;
            this.dgvCleaned.BorderStyle = BorderStyle.FixedSingle;
            this.dgvCleaned.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            cleanedHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cleanedHeaderStyle.BackColor = SystemColors.Control;
            cleanedHeaderStyle.Font = new Font("Segoe UI", 11f, FontStyle.Bold);
            cleanedHeaderStyle.ForeColor = SystemColors.WindowText;
            cleanedHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            cleanedHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            cleanedHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dgvCleaned.ColumnHeadersDefaultCellStyle = cleanedHeaderStyle;
            this.dgvCleaned.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.dgvCleaned.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCleaned.Dock = DockStyle.Fill;
            this.dgvCleaned.EnableHeadersVisualStyles = false;
            this.dgvCleaned.Font = new Font("Segoe UI", 11f);
            this.dgvCleaned.Location = new Point(7, 7);
            this.dgvCleaned.Name = "dgvCleaned";
            this.dgvCleaned.ReadOnly = true;
            this.dgvCleaned.RowHeadersVisible = false;
            this.dgvCleaned.RowTemplate.Height = 38;
            this.dgvCleaned.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvCleaned.Size = new Size(921, 395);
            this.dgvCleaned.TabIndex = 0;
            // 
            // lblCleanedStatus
            // 
            this.lblCleanedStatus.Dock = DockStyle.Fill;
            this.lblCleanedStatus.Font = new Font("Segoe UI", 10.2f);
            this.lblCleanedStatus.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblCleanedStatus.Location = new Point(7, 7);
            this.lblCleanedStatus.Name = "lblCleanedStatus";
            this.lblCleanedStatus.Size = new Size(921, 395);
            this.lblCleanedStatus.TabIndex = 1;
            this.lblCleanedStatus.Text = "Loading tables…";
            this.lblCleanedStatus.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tabRaw
            // 
            this.tabRaw.BackColor = Color.White;
            this.tabRaw.Controls.Add(this.dgvRaw);
            this.tabRaw.Controls.Add(this.lblRawStatus);
            this.tabRaw.Location = new Point(4, 32);
            this.tabRaw.Name = "tabRaw";
            this.tabRaw.Padding = new Padding(7);
            this.tabRaw.Size = new Size(935, 409);
            this.tabRaw.TabIndex = 1;
            this.tabRaw.Text = "Raw Data";
            // 
            // dgvRaw
            // 
            this.dgvRaw.AllowUserToAddRows = false;
            this.dgvRaw.AllowUserToDeleteRows = false;
            this.dgvRaw.AllowUserToResizeRows = false;
            this.dgvRaw.BackgroundColor = Color.White;
            this.dgvRaw.BorderStyle = BorderStyle.FixedSingle;
            this.dgvRaw.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            rawHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rawHeaderStyle.BackColor = SystemColors.Control;
            rawHeaderStyle.Font = new Font("Segoe UI", 11f, FontStyle.Bold);
            rawHeaderStyle.ForeColor = SystemColors.WindowText;
            rawHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            rawHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            rawHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dgvRaw.ColumnHeadersDefaultCellStyle = rawHeaderStyle;
            this.dgvRaw.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.dgvRaw.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRaw.Dock = DockStyle.Fill;
            this.dgvRaw.EnableHeadersVisualStyles = false;
            this.dgvRaw.Font = new Font("Segoe UI", 11f);
            this.dgvRaw.Location = new Point(7, 7);
            this.dgvRaw.Name = "dgvRaw";
            this.dgvRaw.ReadOnly = true;
            this.dgvRaw.RowHeadersVisible = false;
            this.dgvRaw.RowTemplate.Height = 38;
            this.dgvRaw.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvRaw.Size = new Size(921, 395);
            this.dgvRaw.TabIndex = 0;
            // 
            // lblRawStatus
            // 
            this.lblRawStatus.Dock = DockStyle.Fill;
            this.lblRawStatus.Font = new Font("Segoe UI", 10.2f);
            this.lblRawStatus.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblRawStatus.Location = new Point(7, 7);
            this.lblRawStatus.Name = "lblRawStatus";
            this.lblRawStatus.Size = new Size(921, 395);
            this.lblRawStatus.TabIndex = 1;
            this.lblRawStatus.Text = "Loading raw data…";
            this.lblRawStatus.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tabLedgers
            // 
            this.tabLedgers.BackColor = Color.White;
            this.tabLedgers.Controls.Add(this.dgvLedgers);
            this.tabLedgers.Controls.Add(this.lblLedgersStatus);
            this.tabLedgers.Location = new Point(4, 32);
            this.tabLedgers.Name = "tabLedgers";
            this.tabLedgers.Padding = new Padding(7);
            this.tabLedgers.Size = new Size(935, 409);
            this.tabLedgers.TabIndex = 2;
            this.tabLedgers.Text = "Detected Ledgers";
            // 
            // dgvLedgers
            // 
            this.dgvLedgers.AllowUserToAddRows = false;
            this.dgvLedgers.AllowUserToDeleteRows = false;
            this.dgvLedgers.AllowUserToResizeRows = false;
            this.dgvLedgers.BackgroundColor = Color.White;
            this.dgvLedgers.BorderStyle = BorderStyle.FixedSingle;
            this.dgvLedgers.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            ledgersHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            ledgersHeaderStyle.BackColor = SystemColors.Control;
            ledgersHeaderStyle.Font = new Font("Segoe UI", 11f, FontStyle.Bold);
            ledgersHeaderStyle.ForeColor = SystemColors.WindowText;
            ledgersHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            ledgersHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            ledgersHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dgvLedgers.ColumnHeadersDefaultCellStyle = ledgersHeaderStyle;
            this.dgvLedgers.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.dgvLedgers.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLedgers.Dock = DockStyle.Fill;
            this.dgvLedgers.EnableHeadersVisualStyles = false;
            this.dgvLedgers.Font = new Font("Segoe UI", 11f);
            this.dgvLedgers.Location = new Point(7, 7);
            this.dgvLedgers.Name = "dgvLedgers";
            this.dgvLedgers.ReadOnly = true;
            this.dgvLedgers.RowHeadersVisible = false;
            this.dgvLedgers.RowTemplate.Height = 38;
            this.dgvLedgers.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvLedgers.Size = new Size(921, 395);
            this.dgvLedgers.TabIndex = 0;
            // 
            // lblLedgersStatus
            // 
            this.lblLedgersStatus.Dock = DockStyle.Fill;
            this.lblLedgersStatus.Font = new Font("Segoe UI", 10.2f);
            this.lblLedgersStatus.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblLedgersStatus.Location = new Point(7, 7);
            this.lblLedgersStatus.Name = "lblLedgersStatus";
            this.lblLedgersStatus.Size = new Size(921, 395);
            this.lblLedgersStatus.TabIndex = 1;
            this.lblLedgersStatus.Text = "Loading detected ledgers…";
            this.lblLedgersStatus.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = Color.White;
            this.pnlFooter.Controls.Add(this.lblRowRangeFrom);
            this.pnlFooter.Controls.Add(this.lblTabHint);
            this.pnlFooter.Controls.Add(this.lblRowRangeCaption);
            this.pnlFooter.Controls.Add(this.txtStartRow);
            this.pnlFooter.Controls.Add(this.lblRowRangeSeparator);
            this.pnlFooter.Controls.Add(this.txtEndRow);
            this.pnlFooter.Controls.Add(this.lblRowRangeHint);
            this.pnlFooter.Controls.Add(this.btnClose);
            this.pnlFooter.Controls.Add(this.btnExportToTally);
            this.pnlFooter.Dock = DockStyle.Bottom;
            this.pnlFooter.Location = new Point(0, 552);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new Size(943, 55);
            this.pnlFooter.TabIndex = 3;
            // 
            // lblRowRangeFrom
            // 
            this.lblRowRangeFrom.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblRowRangeFrom.Font = new Font("Segoe UI", 9f);
            this.lblRowRangeFrom.ForeColor = Color.FromArgb(110, 110, 110);
            this.lblRowRangeFrom.Location = new Point(519, 18);
            this.lblRowRangeFrom.Name = "lblRowRangeFrom";
            this.lblRowRangeFrom.Size = new Size(36, 15);
            this.lblRowRangeFrom.TabIndex = 8;
            this.lblRowRangeFrom.Text = "from";
            this.lblRowRangeFrom.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblTabHint
            // 
            this.lblTabHint.AutoEllipsis = true;
            this.lblTabHint.Font = new Font("Segoe UI", 8.5f);
            this.lblTabHint.ForeColor = Color.FromArgb(150, 150, 150);
            this.lblTabHint.Location = new Point(133, 19);
            this.lblTabHint.Name = "lblTabHint";
            this.lblTabHint.Size = new Size(283, 17);
            this.lblTabHint.TabIndex = 0;
            this.lblTabHint.Text = "tab hint";
            // 
            // lblRowRangeCaption
            // 
            this.lblRowRangeCaption.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblRowRangeCaption.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.lblRowRangeCaption.ForeColor = Color.FromArgb(110, 110, 110);
            this.lblRowRangeCaption.Location = new Point(426, 18);
            this.lblRowRangeCaption.Name = "lblRowRangeCaption";
            this.lblRowRangeCaption.Size = new Size(87, 15);
            this.lblRowRangeCaption.TabIndex = 1;
            this.lblRowRangeCaption.Text = "Rows (Sr No)";
            // 
            // txtStartRow
            // 
            this.txtStartRow.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtStartRow.Font = new Font("Segoe UI", 9f);
            this.txtStartRow.Location = new Point(561, 14);
            this.txtStartRow.Name = "txtStartRow";
            this.txtStartRow.Size = new Size(45, 23);
            this.txtStartRow.TabIndex = 2;
            this.txtStartRow.TextAlign = HorizontalAlignment.Center;
            // 
            // lblRowRangeSeparator
            // 
            this.lblRowRangeSeparator.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblRowRangeSeparator.Font = new Font("Segoe UI", 9f);
            this.lblRowRangeSeparator.ForeColor = Color.FromArgb(110, 110, 110);
            this.lblRowRangeSeparator.Location = new Point(609, 18);
            this.lblRowRangeSeparator.Name = "lblRowRangeSeparator";
            this.lblRowRangeSeparator.Size = new Size(30, 15);
            this.lblRowRangeSeparator.TabIndex = 3;
            this.lblRowRangeSeparator.Text = "to";
            this.lblRowRangeSeparator.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtEndRow
            // 
            this.txtEndRow.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtEndRow.Font = new Font("Segoe UI", 9f);
            this.txtEndRow.Location = new Point(634, 14);
            this.txtEndRow.Name = "txtEndRow";
            this.txtEndRow.Size = new Size(45, 23);
            this.txtEndRow.TabIndex = 4;
            this.txtEndRow.TextAlign = HorizontalAlignment.Center;
            // 
            // lblRowRangeHint
            // 
            this.lblRowRangeHint.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblRowRangeHint.Font = new Font("Segoe UI", 9f);
            this.lblRowRangeHint.ForeColor = Color.FromArgb(140, 140, 140);
            this.lblRowRangeHint.Location = new Point(683, 18);
            this.lblRowRangeHint.Name = "lblRowRangeHint";
            this.lblRowRangeHint.Size = new Size(60, 15);
            this.lblRowRangeHint.TabIndex = 5;
            this.lblRowRangeHint.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = Color.FromArgb(158, 158, 158);
            this.btnClose.Cursor = Cursors.Hand;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatAppearance.MouseDownBackColor = Color.FromArgb(108, 108, 108);
            this.btnClose.FlatAppearance.MouseOverBackColor = Color.FromArgb(133, 133, 133);
            this.btnClose.FlatStyle = FlatStyle.Popup;
            this.btnClose.Font = new Font("Segoe UI Semibold", 10.2f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnClose.ForeColor = Color.White;
            this.btnClose.Location = new Point(17, 9);
            this.btnClose.Name = "btnClose";
            this.btnClose.Padding = new Padding(9, 4, 9, 4);
            this.btnClose.Size = new Size(99, 36);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.BtnClose_Click);
            // 
            // btnExportToTally
            // 
            this.btnExportToTally.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnExportToTally.Location = new Point(748, 9);
            this.btnExportToTally.Name = "btnExportToTally";
            this.btnExportToTally.Size = new Size(178, 36);
            this.btnExportToTally.TabIndex = 6;
            this.btnExportToTally.Text = "Start Suspense Clear";
            this.btnExportToTally.Click += new EventHandler(this.BtnExportToTally_Click);
            // 
            // frmSXDataView
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(240, 248, 255);
            this.ClientSize = new Size(943, 607);
            this.Controls.Add(this.tabData);
            this.Controls.Add(this.pnlToolbar);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.pnlFooter);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MinimizeBox = false;
            this.MinimumSize = new Size(859, 560);
            this.Name = "frmSXDataView";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Document Data";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.Form_Load);
            this.Shown += new EventHandler(this.Form_Shown);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlToolbar.ResumeLayout(false);
            this.pnlToolbar.PerformLayout();
            this.tabData.ResumeLayout(false);
            this.tabCleaned.ResumeLayout(false);
            ((ISupportInitialize)this.dgvCleaned).EndInit();
            this.tabRaw.ResumeLayout(false);
            ((ISupportInitialize)this.dgvRaw).EndInit();
            this.tabLedgers.ResumeLayout(false);
            ((ISupportInitialize)this.dgvLedgers).EndInit();
            this.pnlFooter.ResumeLayout(false);
            this.pnlFooter.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
