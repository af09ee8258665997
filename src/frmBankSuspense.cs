/*
 * Lets the user replace "Suspense A/C" entries in a bank statement table with real ledgers and
 * voucher types, then save the rules and hand the table back for export. The caller constructs the
 * form and calls LoadTable before showing it, because the Load handler reads the table and ledgers
 * that LoadTable stores. On load, rules saved per company in a JSON file are replayed onto the
 * rows as row filters, and narration keyword records are applied. Grid edits under "Apply All
 * Records" spread to every row matching the current filter and become new saved rules. The shared
 * _filter string drives the grid view, those rules and bulk deletion, and the two bottom buttons
 * write the JSON and close with Yes (export) or No (save only).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class frmBankSuspense : BaseForm
    {
        /// <summary>
        /// Ledger names from the caller, used for autocomplete in the bank name box and in Ledger
        /// grid cells; the first column of each row is the suggestion.
        /// </summary>
        private DataTable _ledgers;

        /// <summary>
        /// Holds the same table reference as _ledgers, since LoadTable assigns both from one
        /// argument; "Disable Suspense Clear" restores _ledgers from a copy of it.
        /// </summary>
        private DataTable _originalLedgers;

        private DataTable _voucherTypes;

        /// <summary>
        /// The working statement table bound to the grid; every edit, filter, count and delete acts
        /// on it, and the caller can read it back through this public field.
        /// </summary>
        public DataTable _table;

        /// <summary>
        /// Snapshot copied in LoadTable before the SrNo column is added; "Disable Suspense Clear"
        /// rebuilds _table from a copy of it.
        /// </summary>
        private DataTable _originalTable;

        /// <summary>
        /// The whole contents of the suspense JSON file: one entry per company, each with its
        /// filter rules and keyword records.
        /// </summary>
        private BankSupenseData _suspenseData;

        /// <summary>
        /// The entry for the current company inside _suspenseData; records added here are written
        /// out because the entry is part of _suspenseData.Records.
        /// </summary>
        private BankSuspenseClearByCompany _companySuspense;

        private ExtraInfo _extraInfo;

        private AccountType _accountType;

        /// <summary>
        /// Suspense row count taken once in LoadTable; the "cleared" label is this baseline minus
        /// the rows still pending.
        /// </summary>
        private int _totalSuspense;

        /// <summary>
        /// Last row filter built by BuildFilter; it doubles as the saved rule text and as the
        /// selection used by Delete.
        /// </summary>
        private string _filter;

        private IContainer components;

        private DataGridView dgvData;

        private PrimaryButton btnExport;

        private Label lblTotalRecords;

        private Label lblTallyCon;

        private Label label1;

        private Label lblYearInfo;

        private TextBox txtSearch;

        private Label label2;

        private GroupBox groupBox1;

        private CheckBox chkApplyToAll;

        private Label lblRecords;

        private ComboBox cmbColumns;

        private Label label3;

        private Label label4;

        private Label label5;

        private Label lblSuspenseTotal;

        private Label lblSuspenseCleared;

        private Label lblSuspensePending;

        private GroupBox groupBox2;

        private Label lblSelectedCompany;

        private CheckBox chkHideSuspenseClear;

        private CheckBox chkBankAllocation;

        private Button btnClear;

        private ComboBox cmbSuspenseCompany;

        private Button btnClearSuspense;

        private Button btnSaveSuspenseClear;

        private Button btnDeleteSelected;

        private Label label6;

        private TextBox txtBankName;

        private Button btnConvertor;

        private CheckBox chkShowOnlySuspenseCleared;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;

        /// <summary>
        /// Read by the caller after the dialog closes; the check box starts checked in the
        /// designer.
        /// </summary>
        public bool IsBankAllocationIncluded => chkBankAllocation.Checked;

        public frmBankSuspense(ExtraInfo extraInfo, AccountType accountType)
        {
            // The default is overwritten by the argument a few lines below, so the caller's value
            // always wins.
            _accountType = AccountType.Bank_1;
            _filter = string.Empty;
            InitializeComponent();
            ConfirmBeforeClose = true;
            _extraInfo = extraInfo;
            _accountType = accountType;
        }

        private void frmBankSuspense_Load(object sender, EventArgs e)
        {
            try
            {
                WindowState = FormWindowState.Maximized;
                base.AutoSize = true;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                base.Icon = Properties.Resources.icon;
                // LostFocus pushes the typed bank name into every row's Ledger 2, and GotFocus
                // selects the text so a new name replaces it.
                txtBankName.LostFocus += txtBankName_LostFocus;
                txtBankName.GotFocus += txtBankName_GotFocus;
                LoadBankAutoComplete();
                // For this account type a bank ledger name passed in through extraInfo prefills
                // the box, but only when it is non-empty.
                if (_accountType == AccountType.Dravivia_Bank && !string.IsNullOrEmpty(_extraInfo?.BankLedgerName))
                {
                    txtBankName.Text = _extraInfo.BankLedgerName;
                }
                LoadSuspenseClearData();
                // The designer starts this box checked, so unchecking it raises CheckedChanged,
                // which runs FilterData and applies the first filter to the grid.
                chkShowOnlySuspenseCleared.Checked = false;
            }
            catch (Exception exception)
            {
                Logger.LogException(exception, "Failed to load bank suspense form", LogLevel.Error);
            }
        }

        private void txtBankName_GotFocus(object sender, EventArgs e)
        {
            txtBankName.SelectAll();
        }

        private void txtBankName_LostFocus(object sender, EventArgs e)
        {
            // Empty text leaves rows untouched; otherwise every row in the table gets the name,
            // including rows hidden by the current filter.
            if (!string.IsNullOrEmpty(txtBankName.Text))
            {
                foreach (DataRow row in _table.Rows)
                {
                    row["Ledger 2"] = txtBankName.Text;
                }
            }
        }

        private void txtBankName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter applies the bank name at once by reusing the LostFocus logic, so the user
                // need not leave the box.
                txtBankName_LostFocus(null, null);
            }
        }

        private void LoadBankAutoComplete()
        {
            AutoCompleteStringCollection autoCompleteStringCollection = new AutoCompleteStringCollection();
            for (int i = 0; i < _ledgers.Rows.Count; i++)
            {
                string ledgerName = _ledgers.Rows[i][0].ToString();
                if (!string.IsNullOrEmpty(ledgerName))
                {
                    autoCompleteStringCollection.Add(ledgerName);
                }
            }
            txtBankName.AutoCompleteMode = AutoCompleteMode.Suggest;
            txtBankName.AutoCompleteSource = AutoCompleteSource.CustomSource;
            txtBankName.AutoCompleteCustomSource = autoCompleteStringCollection;
        }

        private void LoadSuspenseClearData()
        {
            // A missing or unreadable file yields null, which is replaced by an empty container so
            // later code can always add to Records.
            _suspenseData = JsonManager.Read<BankSupenseData>(FilePathManager.GetSuspenseClearFilePath(), false);
            if (_suspenseData == null)
            {
                _suspenseData = new BankSupenseData();
            }
            _companySuspense = LoadSuspenseCompanies();
            // With no saved entry for this company a new one is created and registered in
            // _suspenseData, and the method returns early, so no rules, keyword records or count
            // refresh run on this path.
            if (_companySuspense == null)
            {
                _companySuspense = new BankSuspenseClearByCompany();
                _companySuspense.CompanyName = AppInfo.CurrentSelection.CompanyName;
                _suspenseData.Records.Add(_companySuspense);
                return;
            }
            foreach (BankSuspenseClearExRecord record in _companySuspense.Records)
            {
                // Each saved SearchText is a DataTable filter expression built earlier by
                // BuildFilter; the matching rows get the saved ledger or voucher in the saved
                // column.
                DataRow[] foundRows = _table.Select(record.SearchText);
                ApplyLedger(foundRows, record.Ledger, record.ColumnIndex);
            }
            ApplyAiRecords();
            UpdateSuspenseCounts();
        }

        /// <summary>
        /// Fills the company combo with a "Disable Suspense Clear" entry followed by every saved
        /// company name, then returns the saved entry whose name passes the 50% match check and
        /// also equals the current company name exactly, or null if none does.
        /// </summary>
        private BankSuspenseClearByCompany LoadSuspenseCompanies()
        {
            cmbSuspenseCompany.Items.Add("Disable Suspense Clear");
            foreach (BankSuspenseClearByCompany record in _suspenseData.Records)
            {
                cmbSuspenseCompany.Items.Add(record.CompanyName);
            }
            cmbSuspenseCompany.Visible = (btnClearSuspense.Visible = true);
            // The percentage filter narrows the list, but only an exact name match among the
            // survivors is selected and returned.
            List<BankSuspenseClearByCompany> list = _suspenseData.Records.Where((BankSuspenseClearByCompany x) => StringHelper.GetMatchPercentage(x.CompanyName, AppInfo.CurrentSelection.CompanyName) >= 50.0).ToList();
            if (list.Count > 0)
            {
                BankSuspenseClearByCompany bankSuspenseClearByCompany = list.FirstOrDefault((BankSuspenseClearByCompany x) => x.CompanyName == AppInfo.CurrentSelection.CompanyName);
                if (bankSuspenseClearByCompany != null)
                {
                    cmbSuspenseCompany.SelectedItem = bankSuspenseClearByCompany.CompanyName;
                    return bankSuspenseClearByCompany;
                }
            }
            return null;
        }

        /// <summary>
        /// Handles the Apply button: the first combo entry restores the untouched table and
        /// ledgers, and any other entry replays that company's saved rules onto the current table
        /// and makes that company the target for new rules.
        /// </summary>
        private void btnClearSuspense_Click(object sender, EventArgs e)
        {
            try
            {
                if (cmbSuspenseCompany.SelectedItem.ToString() == "Disable Suspense Clear")
                {
                    _table = _originalTable.Copy();
                    _ledgers = _originalLedgers.Copy();
                }
                else
                {
                    // First throws if no saved entry has this name; the exception is caught and
                    // logged below.
                    _companySuspense = _suspenseData.Records.First((BankSuspenseClearByCompany x) => x.CompanyName == cmbSuspenseCompany.SelectedItem.ToString());
                    foreach (BankSuspenseClearExRecord record in _companySuspense.Records)
                    {
                        DataRow[] array = _table.Select(record.SearchText);
                        if (array.Length != 0)
                        {
                            // ApplyLedger writes only for column indexes 1 and 3, so a stored 0 is
                            // moved to 1 (Ledger 1) and kept on the record, which is saved with
                            // the JSON later.
                            if (record.ColumnIndex == 0)
                            {
                                record.ColumnIndex = 1;
                            }
                            ApplyLedger(array, record.Ledger, record.ColumnIndex);
                        }
                    }
                }
                dgvData.DataSource = _table;
                dgvData.Refresh();
                UpdateSuspenseCounts();
            }
            catch (Exception exception)
            {
                Logger.LogException(exception, "Failed to handle bank name focus lost event", LogLevel.Warning);
            }
        }

        /// <summary>
        /// Must be called before the form is shown; it stores the tables, numbers the rows, binds
        /// the grid, sets the year label and takes the suspense baseline. A null table leaves the
        /// form empty.
        /// </summary>
        public void LoadTable(DataTable table, DataTable ledgers, DataTable voucherTypes)
        {
            try
            {
                lblYearInfo.Text = string.Empty;
                dgvData.AutoGenerateColumns = false;
                lblSelectedCompany.Text = AppInfo.CurrentSelection.CompanyNameFormatted;
                if (table != null)
                {
                    _table = table;
                    // The copy is taken before AddSerialNumbers, so the snapshot has no SrNo
                    // column.
                    _originalTable = table.Copy();
                    AddSerialNumbers();
                    dgvData.DataSource = _table;
                    lblTotalRecords.Text = "Total Records : " + table.Rows.Count;
                    SetYearInfo();
                    // The baseline is counted before any saved rules are applied in the Load
                    // handler, so rows cleared by those rules count as cleared.
                    _totalSuspense = CountSuspense();
                    lblSuspenseTotal.Text = _totalSuspense.ToString();
                    UpdateSuspenseCounts();
                    _ledgers = ledgers;
                    _originalLedgers = ledgers;
                    _voucherTypes = voucherTypes;
                    // The voucher number and serial number columns are shown only for Bank_5 and
                    // Bank_6.
                    if (_accountType != AccountType.Bank_5 && _accountType != AccountType.Bank_6)
                    {
                        dgvData.Columns["VoucherNo"].Visible = false;
                        dgvData.Columns["SrNo"].Visible = false;
                    }
                    LoadVoucherFilter();
                }
            }
            catch (Exception exception)
            {
                DialogService.ShowInfo(exception.ToString());
            }
        }

        /// <summary>
        /// Adds an integer SrNo column as the first column and numbers the rows 1, 2, 3… in their
        /// current order; for 4 rows the values are 1 to 4.
        /// </summary>
        private void AddSerialNumbers()
        {
            int ordinal = 1;
            DataColumn column = new DataColumn("SrNo", typeof(int));
            _table.Columns.Add(column);
            column.SetOrdinal(0);
            foreach (DataRow row in _table.Rows)
            {
                row["SrNo"] = ordinal;
                ordinal++;
            }
            _table.TableName = "BankSuspenseClear";
        }

        private void LoadVoucherFilter()
        {
            // Builds a one-column table of the distinct "Voucher Select" values; "All" goes on top
            // only when there is at least one value, and an empty table leaves the combo with
            // nothing selected.
            DataTable dataTable = new DataView(_table).ToTable(distinct: true, "Voucher Select");
            if (dataTable.Rows.Count > 0)
            {
                DataRow dataRow = dataTable.NewRow();
                dataRow["Voucher Select"] = "All";
                dataTable.Rows.InsertAt(dataRow, 0);
            }
            cmbColumns.DisplayMember = "Voucher Select";
            cmbColumns.ValueMember = "Voucher Select";
            cmbColumns.DataSource = dataTable;
            if (dataTable.Rows.Count > 0)
            {
                cmbColumns.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Counts rows whose Ledger 1 or Ledger 2 is exactly "Suspense A/C" or "SUSPENSE A/C"; a
        /// row matching in both columns counts once, since Select returns rows. A table without
        /// either column gives 0.
        /// </summary>
        private int CountSuspense()
        {
            string condition = string.Empty;
            if (_table.Columns.Contains("Ledger 1"))
            {
                condition = string.Concat(condition, "[Ledger 1] ='Suspense A/C' OR [Ledger 1] ='SUSPENSE A/C'");
            }
            if (_table.Columns.Contains("Ledger 2"))
            {
                if (!string.IsNullOrEmpty(condition))
                {
                    condition += " OR ";
                }
                condition += " [Ledger 2] ='Suspense A/C' OR [Ledger 2] ='SUSPENSE A/C'";
            }
            if (!string.IsNullOrEmpty(condition))
            {
                // Commits pending row edits first, which also marks every row Unchanged before the
                // selection runs.
                _table.AcceptChanges();
                return _table.Select(condition).Length;
            }
            return 0;
        }

        /// <summary>
        /// Pending is recounted from the table and cleared is derived from the baseline: a total of
        /// 12 with 5 still pending shows 7 cleared. An empty or missing table leaves the labels as
        /// they are.
        /// </summary>
        private void UpdateSuspenseCounts()
        {
            if (_table != null && _table.Rows.Count > 0)
            {
                int pending = CountSuspense();
                lblSuspensePending.Text = pending.ToString();
                lblSuspenseCleared.Text = (_totalSuspense - pending).ToString();
            }
        }

        /// <summary>
        /// Shows the April-to-March year span of the first row's AUTO DATE: a date in January to
        /// March of year Y gives "Y-1 - Y", and any later month gives "Y - Y+1". A bad date is
        /// logged and the label stays empty.
        /// </summary>
        private void SetYearInfo()
        {
            try
            {
                if (_table.Columns.Contains("AUTO DATE") && _table.Rows.Count > 0)
                {
                    DateTime dateTime = Convert.ToDateTime(_table.Rows[0]["AUTO DATE"]);
                    if (dateTime.Month >= 1 && dateTime.Month <= 3)
                    {
                        lblYearInfo.Text = $"{dateTime.Year - 1} - {dateTime.Year}";
                    }
                    else
                    {
                        lblYearInfo.Text = $"{dateTime.Year} - {dateTime.Year + 1}";
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.LogException(exception, "Failed to set year info label", LogLevel.Warning);
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // Export needs a bank name because that name fills Ledger 2 of every row.
                if (string.IsNullOrEmpty(txtBankName.Text))
                {
                    DialogService.ShowInfo("Please select your Tally Bank Name, if Bank name is not available in Tally then type new Bank Name.");
                    txtBankName.Focus();
                    return;
                }
                // Rules and keyword records for all companies are written first, then the Yes
                // result closes the modal form and tells the caller to export.
                JsonManager.Write(_suspenseData, FilePathManager.GetSuspenseClearFilePath(), false);
                base.DialogResult = DialogResult.Yes;
            }
            catch (Exception exception)
            {
                Logger.LogException(exception, "Failed to export bank suspense data", LogLevel.Error);
            }
        }

        /// <summary>
        /// Attaches autocomplete to the cell editor: the VoucherSelect column suggests voucher
        /// types and any column whose name contains "Ledger" suggests ledgers. In the designer only
        /// Ledger1 and VoucherSelect are editable, so those are the editors that get suggestions.
        /// </summary>
        private void dgvData_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                DataTable dataTable = null;
                string name = dgvData.Columns[dgvData.CurrentCell.ColumnIndex].Name;
                if (name == "VoucherSelect")
                {
                    dataTable = _voucherTypes;
                }
                else if (name.Contains("Ledger"))
                {
                    dataTable = _ledgers;
                }
                TextBox textBox = e.Control as TextBox;
                textBox.SelectAll();
                AutoCompleteStringCollection autoCompleteStringCollection = new AutoCompleteStringCollection();
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    string suggestion = dataTable.Rows[i][0].ToString();
                    if (!string.IsNullOrEmpty(suggestion))
                    {
                        autoCompleteStringCollection.Add(suggestion);
                    }
                }
                textBox.AutoCompleteMode = AutoCompleteMode.Suggest;
                textBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
                textBox.AutoCompleteCustomSource = autoCompleteStringCollection;
            }
            catch (Exception exception)
            {
                Logger.LogException(exception, "Failed to load autocomplete suggestions", LogLevel.Warning);
            }
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            FilterData();
        }

        /// <summary>
        /// Rebuilds _filter and applies it to the table's default view; a malformed expression
        /// throws here and the user is asked to check the search text.
        /// </summary>
        private void FilterData()
        {
            try
            {
                BuildFilter();
                DataView defaultView = _table.DefaultView;
                defaultView.RowFilter = _filter;
                dgvData.DataSource = defaultView;
                lblRecords.Text = $"Rows: {defaultView.Count}";
            }
            catch (Exception exception)
            {
                Logger.LogException(exception, "Failed to handle export button click", LogLevel.Error);
                DialogService.ShowInfo("Check your search text, please use comma for multiple conditions");
            }
        }

        /// <summary>
        /// Builds a DataTable filter from the search box, voucher combo and check boxes, joined
        /// with AND. If the text holds &lt;, &gt; or =, it is split on commas, and each part with
        /// an operator becomes an amount test on [AMOUNT 1]. For example "&gt; 500, =1200" gives
        /// "[AMOUNT 1] &gt; 500 AND [AMOUNT 1] = 1200".
        /// </summary>
        private void BuildFilter()
        {
            _filter = string.Empty;
            string searchText = txtSearch.Text;
            if (searchText.Contains("<") || searchText.Contains(">") || searchText.Contains("="))
            {
                string[] parts = searchText.Split(new char[1] { ',' });
                if (parts.Length != 0)
                {
                    foreach (string part in parts)
                    {
                        if (part.Contains(">"))
                        {
                            string amount = part.Replace('>', ' ').Trim();
                            if (!string.IsNullOrEmpty(amount))
                            {
                                // This appends, so conditions built from earlier parts are
                                // kept.
                                if (!string.IsNullOrEmpty(_filter))
                                {
                                    _filter += " AND ";
                                }
                                _filter = _filter + "[AMOUNT 1] > " + amount;
                            }
                        }
                        else if (part.Contains("<"))
                        {
                            string amount = part.Replace('<', ' ').Trim();
                            if (!string.IsNullOrEmpty(amount))
                            {
                                if (!string.IsNullOrEmpty(_filter))
                                {
                                    _filter += " AND ";
                                }
                                _filter = _filter + "[AMOUNT 1] < " + amount;
                            }
                        }
                        else if (part.Contains("="))
                        {
                            string amount = part.Replace('=', ' ').Trim();
                            if (!string.IsNullOrEmpty(amount))
                            {
                                if (!string.IsNullOrEmpty(_filter))
                                {
                                    _filter += " AND ";
                                }
                                _filter = _filter + "[AMOUNT 1] = " + amount;
                            }
                        }
                        // Every non-empty part is removed from the free text, including parts
                        // without an operator; so "> 500, rent" leaves only spaces and no
                        // narration search is added.
                        if (!string.IsNullOrEmpty(part))
                        {
                            searchText = searchText.Replace(part + ",", " ");
                            searchText = searchText.Replace(part, " ");
                        }
                    }
                }
            }
            if (cmbColumns.SelectedValue != null && cmbColumns.SelectedValue.ToString() != "All")
            {
                if (!string.IsNullOrEmpty(_filter))
                {
                    _filter += " AND ";
                }
                // Single quotes are doubled so a voucher name containing a quote stays inside the
                // string literal.
                _filter = _filter + "[Voucher Select] = '" + cmbColumns.SelectedValue.ToString().Replace("'", "''") + "'";
            }
            if (!string.IsNullOrEmpty(searchText.Trim()))
            {
                if (!string.IsNullOrEmpty(_filter))
                {
                    _filter += " AND ";
                }
                // The remaining text is matched anywhere in Narration or Ledger 1; "rent" adds a
                // condition true for rows whose narration or first ledger contains it.
                _filter = _filter + "( Narration LIKE '%" + searchText.Replace("'", "''") + "%'";
                _filter = _filter + "OR [Ledger 1] LIKE '%" + searchText.Replace("'", "''") + "%' )";
            }
            // "Hide Suspense Clear" keeps only rows that still contain "Suspense A/C" in either
            // ledger, so rows already cleared drop out of view.
            if (chkHideSuspenseClear.Checked)
            {
                if (!string.IsNullOrEmpty(_filter))
                {
                    _filter += " AND ";
                }
                _filter += " ([Ledger 1] LIKE '%SUSPENSE A/C%' OR [Ledger 2] LIKE '%SUSPENSE A/C%' OR [Ledger 1] LIKE '%Suspense A/C%' OR [Ledger 2] LIKE '%Suspense A/C%')";
            }
            else if (chkShowOnlySuspenseCleared.Checked)
            {
                // This assignment replaces the whole filter, so search text, amount and voucher
                // conditions are dropped while "Show Only Suspense Cleared" is on; only Ledger 1
                // is tested.
                _filter = " ([Ledger 1] NOT LIKE '%SUSPENSE A/C%' AND [Ledger 1] NOT LIKE '%Suspense A/C%' )";
            }
        }

        /// <summary>
        /// After a grid edit, with "Apply All Records" checked and a non-empty filter, the new
        /// value is written to every row matching the filter and remembered as a rule; then counts,
        /// view and voucher list are refreshed.
        /// </summary>
        private void dgvData_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (_table == null)
                {
                    return;
                }
                BuildFilter();
                if (chkApplyToAll.Checked && !string.IsNullOrEmpty(_filter))
                {
                    DataRow[] matchingRows = _table.Select(_filter);
                    if (matchingRows.Length != 0)
                    {
                        // A blank value is turned into "Suspense A/C", so clearing a cell under
                        // Apply All puts all matching rows back into suspense.
                        object ledger = dgvData.Rows[e.RowIndex].Cells[e.ColumnIndex].Value?.ToString();
                        if (string.IsNullOrEmpty(Convert.ToString(ledger).Trim()))
                        {
                            ledger = "Suspense A/C";
                        }
                        // e.ColumnIndex is the grid column, where index 1 binds to Ledger 1 and
                        // index 3 to Voucher Select in the designer's column order, matching the
                        // cases in ApplyLedger.
                        ApplyLedger(matchingRows, ledger.ToString(), e.ColumnIndex);
                        // A rule is stored only for a real ledger and only once per filter text; a
                        // second edit under the same filter changes the rows but keeps the first
                        // stored rule.
                        if (!string.IsNullOrEmpty(_filter) && ledger.ToString() != "Suspense A/C" && _companySuspense.Records.FirstOrDefault((BankSuspenseClearExRecord x) => x.SearchText == _filter) == null)
                        {
                            BankSuspenseClearExRecord bankSuspenseClearExRecord = new BankSuspenseClearExRecord();
                            bankSuspenseClearExRecord.SearchText = _filter;
                            bankSuspenseClearExRecord.Ledger = ledger.ToString();
                            bankSuspenseClearExRecord.ColumnIndex = e.ColumnIndex;
                            _companySuspense.Records.Add(bankSuspenseClearExRecord);
                        }
                    }
                }
                UpdateSuspenseCounts();
                FilterData();
                LoadVoucherFilter();
                // Deferred with BeginInvoke so the current cell moves only after the value-changed
                // event has finished.
                BeginInvoke(new Action(FocusFirstLedgerCell));
            }
            catch (Exception exception)
            {
                Logger.LogException(exception, "Failed to handle export button click", LogLevel.Error);
            }
        }

        /// <summary>
        /// Puts the cursor on the first row's Ledger1 cell; an empty grid or a missing column does
        /// nothing, and any error is ignored.
        /// </summary>
        private void FocusFirstLedgerCell()
        {
            try
            {
                if (dgvData.Rows.Count == 0)
                {
                    return;
                }
                int index = dgvData.Columns["Ledger1"]?.Index ?? (-1);
                if (index < 0)
                {
                    return;
                }
                dgvData.CurrentCell = dgvData.Rows[0].Cells[index];
                dgvData.Focus();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the value to Ledger 1 for column index 1 and to Voucher Select for index 3; any
        /// other index leaves the rows unchanged. For index 3 the value is a voucher type, despite
        /// the parameter name.
        /// </summary>
        private void ApplyLedger(DataRow[] foundRows, string Ledger, int ColumnIndex)
        {
            foreach (DataRow dataRow in foundRows)
            {
                switch (ColumnIndex)
                {
                    case 1:
                        dataRow["Ledger 1"] = Ledger;
                        break;
                    case 3:
                        dataRow["Voucher Select"] = Ledger;
                        break;
                }
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape asks first; answering No consumes the key and keeps the form open, while Yes
            // passes it to the base handling.
            if (keyData == Keys.Escape && MessageBox.Show("All entries will be erased, are you sure you want to exist??", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// The two view check boxes exclude each other: checking one unchecks the other, which
        /// raises that box's handler as well.
        /// </summary>
        private void chkShowOnlySuspenseCleared_CheckedChanged(object sender, EventArgs e)
        {
            if (chkShowOnlySuspenseCleared.Checked)
            {
                chkHideSuspenseClear.Checked = false;
            }
            FilterData();
        }

        private void chkHideSuspenseClear_CheckedChanged(object sender, EventArgs e)
        {
            if (chkHideSuspenseClear.Checked)
            {
                chkShowOnlySuspenseCleared.Checked = false;
            }
            FilterData();
        }

        private void cmbColumns_SelectedIndexChanged(object sender, EventArgs e)
        {
            FilterData();
        }

        private void btnDeleteSelected_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clearing the text raises TextChanged, which refilters the grid without a search
            // condition.
            txtSearch.Clear();
            txtSearch.Focus();
        }

        private void dgvData_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // An empty edit is cancelled, so the cell keeps its earlier value instead of becoming
            // blank.
            if (e.FormattedValue.ToString() == string.Empty)
            {
                dgvData.CancelEdit();
            }
        }

        private void btnSaveSuspenseClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Same bank name check as Export; here the No result closes the form after saving,
                // without exporting.
                if (string.IsNullOrEmpty(txtBankName.Text))
                {
                    DialogService.ShowInfo("Please enter the Bank Name");
                    txtBankName.Focus();
                    return;
                }
                JsonManager.Write(_suspenseData, FilePathManager.GetSuspenseClearFilePath(), false);
                base.DialogResult = DialogResult.No;
            }
            catch (Exception exception)
            {
                Logger.LogException(exception, "Failed to handle export button click", LogLevel.Error);
            }
        }

        /// <summary>
        /// Removes from the table every row matching the last built filter, after confirmation.
        /// DataTable.Select with an empty expression returns all rows, so with no filter active
        /// every row is deleted.
        /// </summary>
        private void btnDeleteSelected_Click_1(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure, you want to delete filtered records?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }
            DataRow[] array = _table.Select(_filter);
            for (int i = 0; i < array.Length; i++)
            {
                _table.Rows.Remove(array[i]);
            }
            dgvData.DataSource = _table;
            UpdateSuspenseCounts();
        }

        /// <summary>
        /// Opens the keyword dialog. The first time, the company's keyword list is seeded from the
        /// table; if the dialog returns Yes, its list replaces the saved one and is applied to the
        /// rows at once.
        /// </summary>
        private void btnConvertor_Click(object sender, EventArgs e)
        {
            try
            {
                if (_companySuspense.AIRecords.Count == 0)
                {
                    _companySuspense.AIRecords = BuildAiRecords();
                }
                frmAlBankSuspense frmAlBankSuspense = new frmAlBankSuspense(_ledgers, _voucherTypes, _companySuspense.AIRecords, _table);
                if (frmAlBankSuspense.ShowDialog() == DialogResult.Yes)
                {
                    _companySuspense.AIRecords = frmAlBankSuspense.List;
                    ApplyAiRecords();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Produces one record per distinct non-blank "Detected Ledger Name", compared without
        /// regard to case, and keeps the first spelling seen: "ABC" then "abc" yields one record
        /// "ABC". The ledger and voucher start empty, and a table without the column gives an empty
        /// list.
        /// </summary>
        private List<BankSuspenseAiEntity> BuildAiRecords()
        {
            List<BankSuspenseAiEntity> list = new List<BankSuspenseAiEntity>();
            if (!_table.Columns.Contains("Detected Ledger Name"))
            {
                return list;
            }
            HashSet<string> hashSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow row in _table.Rows)
            {
                string ledgerName = row["Detected Ledger Name"]?.ToString() ?? string.Empty;
                if (!string.IsNullOrWhiteSpace(ledgerName) && hashSet.Add(ledgerName))
                {
                    list.Add(new BankSuspenseAiEntity
                    {
                        NarrationKeyword = ledgerName,
                        LedgerName = string.Empty,
                        VoucherSelect = string.Empty
                    });
                }
            }
            return list;
        }

        /// <summary>
        /// For each row the keyword records are tried in list order, and the first keyword found in
        /// the lower-cased narration wins; later records are not checked even when the winner sets
        /// nothing. For narration "NEFT RENT MAY", a "rent" record is applied unless an earlier
        /// record such as "neft" matches first.
        /// </summary>
        private void ApplyAiRecords()
        {
            foreach (DataRow row in _table.Rows)
            {
                string narration = row["Narration"]?.ToString().ToLower() ?? string.Empty;
                foreach (BankSuspenseAiEntity aIRecord in _companySuspense.AIRecords)
                {
                    string narrationKeyword = aIRecord.NarrationKeyword ?? string.Empty;
                    if (!string.IsNullOrEmpty(narrationKeyword) && narration.ToLower().Trim().Contains(narrationKeyword.ToLower().Trim()))
                    {
                        // An empty LedgerName leaves Ledger 1 as it is, and an empty VoucherSelect
                        // leaves the voucher as it is.
                        if (!string.IsNullOrEmpty(aIRecord.LedgerName))
                        {
                            row["Ledger 1"] = aIRecord.LedgerName;
                        }
                        if (string.IsNullOrEmpty(aIRecord.VoucherSelect))
                        {
                            break;
                        }
                        row["Voucher Select"] = aIRecord.VoucherSelect;
                        break;
                    }
                }
            }
            UpdateSuspenseCounts();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Column Name values such as Ledger1, VoucherSelect, VoucherNo and SrNo
        /// are the names the code looks up, each DataPropertyName binds a column to a table column,
        /// and the order of AddRange fixes the column indexes 1 and 3 used by ApplyLedger. The view
        /// check boxes and "Apply All Records" start checked here.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            dgvData = new System.Windows.Forms.DataGridView();
            dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            btnExport = new ExcelToTally.PrimaryButton();
            lblTotalRecords = new System.Windows.Forms.Label();
            lblTallyCon = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            lblYearInfo = new System.Windows.Forms.Label();
            txtSearch = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            lblSelectedCompany = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            txtBankName = new System.Windows.Forms.TextBox();
            btnConvertor = new System.Windows.Forms.Button();
            chkApplyToAll = new System.Windows.Forms.CheckBox();
            lblRecords = new System.Windows.Forms.Label();
            cmbColumns = new System.Windows.Forms.ComboBox();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            lblSuspenseTotal = new System.Windows.Forms.Label();
            lblSuspenseCleared = new System.Windows.Forms.Label();
            lblSuspensePending = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            chkBankAllocation = new System.Windows.Forms.CheckBox();
            chkHideSuspenseClear = new System.Windows.Forms.CheckBox();
            btnClear = new System.Windows.Forms.Button();
            cmbSuspenseCompany = new System.Windows.Forms.ComboBox();
            btnClearSuspense = new System.Windows.Forms.Button();
            btnSaveSuspenseClear = new System.Windows.Forms.Button();
            btnDeleteSelected = new System.Windows.Forms.Button();
            chkShowOnlySuspenseCleared = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)dgvData).BeginInit();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            dgvData.AllowUserToAddRows = false;
            dgvData.AllowUserToDeleteRows = false;
            dgvData.AllowUserToOrderColumns = true;
            dataGridViewCellStyle.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            dgvData.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle;
            dgvData.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            dgvData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI Symbol", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            dgvData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvData.Columns.AddRange(dataGridViewTextBoxColumn1, dataGridViewTextBoxColumn2, dataGridViewTextBoxColumn3, dataGridViewTextBoxColumn4, dataGridViewTextBoxColumn5, dataGridViewTextBoxColumn6, dataGridViewTextBoxColumn7, dataGridViewTextBoxColumn8, dataGridViewTextBoxColumn9, dataGridViewTextBoxColumn10, dataGridViewTextBoxColumn11, dataGridViewTextBoxColumn12);
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI Symbol", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            dgvData.DefaultCellStyle = dataGridViewCellStyle3;
            dgvData.Location = new System.Drawing.Point(9, 97);
            dgvData.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            dgvData.Name = "dgvData";
            dgvData.RowHeadersVisible = false;
            dgvData.RowHeadersWidth = 62;
            dgvData.RowTemplate.Height = 28;
            dgvData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dgvData.Size = new System.Drawing.Size(1104, 333);
            dgvData.TabIndex = 0;
            dgvData.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(dgvData_CellValidating);
            dgvData.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(dgvData_CellValueChanged);
            dgvData.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(dgvData_EditingControlShowing);
            dataGridViewTextBoxColumn1.DataPropertyName = "SrNo";
            dataGridViewTextBoxColumn1.FillWeight = 3f;
            dataGridViewTextBoxColumn1.HeaderText = "SrNo";
            dataGridViewTextBoxColumn1.MinimumWidth = 8;
            dataGridViewTextBoxColumn1.Name = "SrNo";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            dataGridViewTextBoxColumn2.DataPropertyName = "Ledger 1";
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle4;
            dataGridViewTextBoxColumn2.FillWeight = 10f;
            dataGridViewTextBoxColumn2.HeaderText = "Ledger1";
            dataGridViewTextBoxColumn2.MinimumWidth = 8;
            dataGridViewTextBoxColumn2.Name = "Ledger1";
            dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewTextBoxColumn3.DataPropertyName = "Narration";
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle5;
            dataGridViewTextBoxColumn3.FillWeight = 20f;
            dataGridViewTextBoxColumn3.HeaderText = "Narration";
            dataGridViewTextBoxColumn3.MinimumWidth = 8;
            dataGridViewTextBoxColumn3.Name = "Narration";
            dataGridViewTextBoxColumn3.ReadOnly = true;
            dataGridViewTextBoxColumn4.DataPropertyName = "Voucher Select";
            dataGridViewTextBoxColumn4.FillWeight = 7f;
            dataGridViewTextBoxColumn4.HeaderText = "Voucher";
            dataGridViewTextBoxColumn4.MinimumWidth = 8;
            dataGridViewTextBoxColumn4.Name = "VoucherSelect";
            dataGridViewTextBoxColumn5.DataPropertyName = "AUTO DATE";
            dataGridViewTextBoxColumn5.FillWeight = 5f;
            dataGridViewTextBoxColumn5.HeaderText = "Date";
            dataGridViewTextBoxColumn5.MinimumWidth = 8;
            dataGridViewTextBoxColumn5.Name = "Date";
            dataGridViewTextBoxColumn5.ReadOnly = true;
            dataGridViewTextBoxColumn6.DataPropertyName = "DR# CR# ";
            dataGridViewTextBoxColumn6.FillWeight = 7f;
            dataGridViewTextBoxColumn6.HeaderText = "Dr Cr 1";
            dataGridViewTextBoxColumn6.MinimumWidth = 8;
            dataGridViewTextBoxColumn6.Name = "DrCr1";
            dataGridViewTextBoxColumn6.ReadOnly = true;
            dataGridViewTextBoxColumn6.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            dataGridViewTextBoxColumn7.DataPropertyName = "Amount 1";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewTextBoxColumn7.DefaultCellStyle = dataGridViewCellStyle6;
            dataGridViewTextBoxColumn7.FillWeight = 7f;
            dataGridViewTextBoxColumn7.HeaderText = "Amt 1";
            dataGridViewTextBoxColumn7.MinimumWidth = 8;
            dataGridViewTextBoxColumn7.Name = "Amount1";
            dataGridViewTextBoxColumn7.ReadOnly = true;
            dataGridViewTextBoxColumn8.DataPropertyName = "Ledger 2";
            dataGridViewTextBoxColumn8.FillWeight = 7f;
            dataGridViewTextBoxColumn8.HeaderText = "Ledger 2";
            dataGridViewTextBoxColumn8.MinimumWidth = 8;
            dataGridViewTextBoxColumn8.Name = "Ledger2";
            dataGridViewTextBoxColumn8.ReadOnly = true;
            dataGridViewTextBoxColumn9.DataPropertyName = "DR# CR# 1";
            dataGridViewTextBoxColumn9.FillWeight = 7f;
            dataGridViewTextBoxColumn9.HeaderText = "Cr Dr 2";
            dataGridViewTextBoxColumn9.MinimumWidth = 8;
            dataGridViewTextBoxColumn9.Name = "CrDr2";
            dataGridViewTextBoxColumn9.ReadOnly = true;
            dataGridViewTextBoxColumn10.DataPropertyName = "Amount 2";
            dataGridViewTextBoxColumn10.FillWeight = 7f;
            dataGridViewTextBoxColumn10.HeaderText = "Amt 2";
            dataGridViewTextBoxColumn10.MinimumWidth = 8;
            dataGridViewTextBoxColumn10.Name = "Amount2";
            dataGridViewTextBoxColumn10.ReadOnly = true;
            dataGridViewTextBoxColumn11.DataPropertyName = "VOUCHER NO#";
            dataGridViewTextBoxColumn11.FillWeight = 7f;
            dataGridViewTextBoxColumn11.HeaderText = "Voucher No";
            dataGridViewTextBoxColumn11.MinimumWidth = 8;
            dataGridViewTextBoxColumn11.Name = "VoucherNo";
            dataGridViewTextBoxColumn11.ReadOnly = true;
            dataGridViewTextBoxColumn12.DataPropertyName = "REF NO";
            dataGridViewTextBoxColumn12.FillWeight = 5f;
            dataGridViewTextBoxColumn12.HeaderText = "Ref No";
            dataGridViewTextBoxColumn12.MinimumWidth = 8;
            dataGridViewTextBoxColumn12.Name = "RefNo";
            dataGridViewTextBoxColumn12.ReadOnly = true;
            btnExport.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnExport.Location = new System.Drawing.Point(927, 490);
            btnExport.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            btnExport.Name = "btnExport";
            btnExport.Size = new System.Drawing.Size(185, 36);
            btnExport.TabIndex = 1;
            btnExport.Text = "Export To Tally";
            btnExport.Click += new System.EventHandler(btnExport_Click);
            lblTotalRecords.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            lblTotalRecords.AutoSize = true;
            lblTotalRecords.Font = new System.Drawing.Font("Segoe UI Symbol", 10.8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblTotalRecords.ForeColor = System.Drawing.Color.Red;
            lblTotalRecords.Location = new System.Drawing.Point(891, 15);
            lblTotalRecords.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblTotalRecords.Name = "lblTotalRecords";
            lblTotalRecords.Size = new System.Drawing.Size(118, 20);
            lblTotalRecords.TabIndex = 2;
            lblTotalRecords.Text = "Total Records ";
            lblTallyCon.AutoSize = true;
            lblTallyCon.BackColor = System.Drawing.SystemColors.Control;
            lblTallyCon.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblTallyCon.ForeColor = System.Drawing.Color.Black;
            lblTallyCon.Location = new System.Drawing.Point(5, 14);
            lblTallyCon.Name = "lblTallyCon";
            lblTallyCon.Size = new System.Drawing.Size(144, 17);
            lblTallyCon.TabIndex = 4;
            lblTallyCon.Text = "Connected Company -";
            label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            label1.AutoSize = true;
            label1.BackColor = System.Drawing.SystemColors.Control;
            label1.Font = new System.Drawing.Font("Segoe UI Semibold", 10.8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label1.ForeColor = System.Drawing.Color.Red;
            label1.Location = new System.Drawing.Point(121, 495);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(363, 20);
            label1.TabIndex = 6;
            label1.Text = "Note : Please backup your Tally data before import*";
            lblYearInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            lblYearInfo.AutoSize = true;
            lblYearInfo.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            lblYearInfo.Font = new System.Drawing.Font("Segoe UI Symbol", 10.2f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblYearInfo.ForeColor = System.Drawing.Color.Blue;
            lblYearInfo.Location = new System.Drawing.Point(444, 16);
            lblYearInfo.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblYearInfo.Name = "lblYearInfo";
            lblYearInfo.Size = new System.Drawing.Size(73, 19);
            lblYearInfo.TabIndex = 7;
            lblYearInfo.Text = "Year Info";
            lblYearInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            txtSearch.Font = new System.Drawing.Font("Segoe UI", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            txtSearch.Location = new System.Drawing.Point(187, 57);
            txtSearch.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            txtSearch.Name = "txtSearch";
            txtSearch.Size = new System.Drawing.Size(187, 29);
            txtSearch.TabIndex = 8;
            txtSearch.TextChanged += new System.EventHandler(txtSearch_TextChanged);
            label2.AutoSize = true;
            label2.BackColor = System.Drawing.SystemColors.Control;
            label2.Font = new System.Drawing.Font("Segoe UI", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label2.ForeColor = System.Drawing.Color.Black;
            label2.Location = new System.Drawing.Point(133, 60);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(49, 19);
            label2.TabIndex = 9;
            label2.Text = "Search";
            groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            groupBox1.Controls.Add(lblSelectedCompany);
            groupBox1.Controls.Add(lblYearInfo);
            groupBox1.Controls.Add(label6);
            groupBox1.Controls.Add(txtBankName);
            groupBox1.Controls.Add(lblTallyCon);
            groupBox1.Location = new System.Drawing.Point(9, 1);
            groupBox1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            groupBox1.Size = new System.Drawing.Size(1103, 47);
            groupBox1.TabIndex = 10;
            groupBox1.TabStop = false;
            lblSelectedCompany.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            lblSelectedCompany.AutoSize = true;
            lblSelectedCompany.BackColor = System.Drawing.SystemColors.Control;
            lblSelectedCompany.Font = new System.Drawing.Font("Segoe UI", 10.8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblSelectedCompany.ForeColor = System.Drawing.Color.Blue;
            lblSelectedCompany.Location = new System.Drawing.Point(155, 14);
            lblSelectedCompany.Name = "lblSelectedCompany";
            lblSelectedCompany.Size = new System.Drawing.Size(98, 20);
            lblSelectedCompany.TabIndex = 9;
            lblSelectedCompany.Text = "abc company";
            lblSelectedCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            label6.AutoSize = true;
            label6.BackColor = System.Drawing.SystemColors.Control;
            label6.Font = new System.Drawing.Font("Segoe UI", 10.8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label6.ForeColor = System.Drawing.Color.Black;
            label6.Location = new System.Drawing.Point(544, 16);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(90, 20);
            label6.TabIndex = 30;
            label6.Text = "Bank Name";
            txtBankName.Font = new System.Drawing.Font("Segoe UI", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            txtBankName.Location = new System.Drawing.Point(639, 11);
            txtBankName.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            txtBankName.Name = "txtBankName";
            txtBankName.Size = new System.Drawing.Size(304, 29);
            txtBankName.TabIndex = 31;
            txtBankName.KeyDown += new System.Windows.Forms.KeyEventHandler(txtBankName_KeyDown);
            btnConvertor.BackColor = System.Drawing.SystemColors.Control;
            btnConvertor.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            btnConvertor.Font = new System.Drawing.Font("Segoe UI Symbol", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnConvertor.Location = new System.Drawing.Point(8, 11);
            btnConvertor.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            btnConvertor.Name = "btnConvertor";
            btnConvertor.Size = new System.Drawing.Size(109, 29);
            btnConvertor.TabIndex = 31;
            btnConvertor.Text = "Convertor";
            btnConvertor.UseVisualStyleBackColor = false;
            btnConvertor.Click += new System.EventHandler(btnConvertor_Click);
            chkApplyToAll.AutoSize = true;
            chkApplyToAll.Checked = true;
            chkApplyToAll.CheckState = System.Windows.Forms.CheckState.Checked;
            chkApplyToAll.Font = new System.Drawing.Font("Segoe UI", 7.8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            chkApplyToAll.Location = new System.Drawing.Point(457, 53);
            chkApplyToAll.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            chkApplyToAll.Name = "chkApplyToAll";
            chkApplyToAll.Size = new System.Drawing.Size(115, 17);
            chkApplyToAll.TabIndex = 11;
            chkApplyToAll.Text = "Apply All Records";
            chkApplyToAll.UseVisualStyleBackColor = true;
            lblRecords.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            lblRecords.AutoSize = true;
            lblRecords.BackColor = System.Drawing.SystemColors.Control;
            lblRecords.Font = new System.Drawing.Font("Segoe UI", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblRecords.ForeColor = System.Drawing.Color.Black;
            lblRecords.Location = new System.Drawing.Point(1023, 57);
            lblRecords.Name = "lblRecords";
            lblRecords.Size = new System.Drawing.Size(72, 19);
            lblRecords.TabIndex = 12;
            lblRecords.Text = "Rows: 100";
            cmbColumns.Font = new System.Drawing.Font("Segoe UI", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            cmbColumns.FormattingEnabled = true;
            cmbColumns.Location = new System.Drawing.Point(9, 55);
            cmbColumns.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            cmbColumns.Name = "cmbColumns";
            cmbColumns.Size = new System.Drawing.Size(118, 29);
            cmbColumns.TabIndex = 13;
            cmbColumns.SelectedIndexChanged += new System.EventHandler(cmbColumns_SelectedIndexChanged);
            label3.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            label3.AutoSize = true;
            label3.BackColor = System.Drawing.SystemColors.Control;
            label3.Font = new System.Drawing.Font("Segoe UI", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label3.ForeColor = System.Drawing.Color.Black;
            label3.Location = new System.Drawing.Point(333, 16);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(105, 19);
            label3.TabIndex = 15;
            label3.Text = "Total Suspenses";
            label4.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            label4.AutoSize = true;
            label4.BackColor = System.Drawing.SystemColors.Control;
            label4.Font = new System.Drawing.Font("Segoe UI", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label4.ForeColor = System.Drawing.Color.Black;
            label4.Location = new System.Drawing.Point(465, 16);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(116, 19);
            label4.TabIndex = 16;
            label4.Text = "Suspense Cleared";
            label5.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            label5.AutoSize = true;
            label5.BackColor = System.Drawing.SystemColors.Control;
            label5.Font = new System.Drawing.Font("Segoe UI", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label5.ForeColor = System.Drawing.Color.Black;
            label5.Location = new System.Drawing.Point(622, 17);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(119, 19);
            label5.TabIndex = 17;
            label5.Text = "Pending Suspense";
            lblSuspenseTotal.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            lblSuspenseTotal.AutoSize = true;
            lblSuspenseTotal.BackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            lblSuspenseTotal.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblSuspenseTotal.ForeColor = System.Drawing.Color.Black;
            lblSuspenseTotal.Location = new System.Drawing.Point(440, 12);
            lblSuspenseTotal.Name = "lblSuspenseTotal";
            lblSuspenseTotal.Size = new System.Drawing.Size(23, 25);
            lblSuspenseTotal.TabIndex = 8;
            lblSuspenseTotal.Text = "0";
            lblSuspenseCleared.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            lblSuspenseCleared.AutoSize = true;
            lblSuspenseCleared.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            lblSuspenseCleared.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblSuspenseCleared.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            lblSuspenseCleared.Location = new System.Drawing.Point(588, 13);
            lblSuspenseCleared.Name = "lblSuspenseCleared";
            lblSuspenseCleared.Size = new System.Drawing.Size(23, 25);
            lblSuspenseCleared.TabIndex = 18;
            lblSuspenseCleared.Text = "0";
            lblSuspensePending.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            lblSuspensePending.AutoSize = true;
            lblSuspensePending.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            lblSuspensePending.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblSuspensePending.ForeColor = System.Drawing.Color.Red;
            lblSuspensePending.Location = new System.Drawing.Point(747, 13);
            lblSuspensePending.Name = "lblSuspensePending";
            lblSuspensePending.Size = new System.Drawing.Size(23, 25);
            lblSuspensePending.TabIndex = 19;
            lblSuspensePending.Text = "0";
            groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            groupBox2.Controls.Add(chkBankAllocation);
            groupBox2.Controls.Add(btnConvertor);
            groupBox2.Controls.Add(lblSuspenseTotal);
            groupBox2.Controls.Add(lblSuspensePending);
            groupBox2.Controls.Add(label5);
            groupBox2.Controls.Add(lblTotalRecords);
            groupBox2.Controls.Add(label3);
            groupBox2.Controls.Add(lblSuspenseCleared);
            groupBox2.Controls.Add(label4);
            groupBox2.Location = new System.Drawing.Point(9, 433);
            groupBox2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            groupBox2.Name = "groupBox2";
            groupBox2.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            groupBox2.Size = new System.Drawing.Size(1104, 47);
            groupBox2.TabIndex = 20;
            groupBox2.TabStop = false;
            chkBankAllocation.AutoSize = true;
            chkBankAllocation.Checked = true;
            chkBankAllocation.CheckState = System.Windows.Forms.CheckState.Checked;
            chkBankAllocation.Font = new System.Drawing.Font("Segoe UI", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            chkBankAllocation.Location = new System.Drawing.Point(128, 14);
            chkBankAllocation.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            chkBankAllocation.Name = "chkBankAllocation";
            chkBankAllocation.Size = new System.Drawing.Size(170, 23);
            chkBankAllocation.TabIndex = 20;
            chkBankAllocation.Text = "Include Bank Allocation";
            chkBankAllocation.UseVisualStyleBackColor = true;
            chkHideSuspenseClear.AutoSize = true;
            chkHideSuspenseClear.Checked = true;
            chkHideSuspenseClear.CheckState = System.Windows.Forms.CheckState.Checked;
            chkHideSuspenseClear.Font = new System.Drawing.Font("Segoe UI", 7.8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            chkHideSuspenseClear.Location = new System.Drawing.Point(457, 71);
            chkHideSuspenseClear.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            chkHideSuspenseClear.Name = "chkHideSuspenseClear";
            chkHideSuspenseClear.Size = new System.Drawing.Size(124, 17);
            chkHideSuspenseClear.TabIndex = 21;
            chkHideSuspenseClear.Text = "Hide Suspese Clear";
            chkHideSuspenseClear.UseVisualStyleBackColor = true;
            chkHideSuspenseClear.CheckedChanged += new System.EventHandler(chkHideSuspenseClear_CheckedChanged);
            btnClear.BackColor = System.Drawing.SystemColors.Control;
            btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnClear.Font = new System.Drawing.Font("Segoe UI Symbol", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnClear.Location = new System.Drawing.Point(378, 57);
            btnClear.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            btnClear.Name = "btnClear";
            btnClear.Size = new System.Drawing.Size(69, 29);
            btnClear.TabIndex = 26;
            btnClear.Text = "Clear";
            btnClear.UseVisualStyleBackColor = false;
            btnClear.Click += new System.EventHandler(btnClear_Click);
            cmbSuspenseCompany.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            cmbSuspenseCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbSuspenseCompany.Font = new System.Drawing.Font("Segoe UI", 11f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            cmbSuspenseCompany.FormattingEnabled = true;
            cmbSuspenseCompany.Location = new System.Drawing.Point(766, 54);
            cmbSuspenseCompany.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            cmbSuspenseCompany.Name = "cmbSuspenseCompany";
            cmbSuspenseCompany.Size = new System.Drawing.Size(166, 28);
            cmbSuspenseCompany.TabIndex = 27;
            btnClearSuspense.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnClearSuspense.BackColor = System.Drawing.SystemColors.Control;
            btnClearSuspense.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            btnClearSuspense.Font = new System.Drawing.Font("Segoe UI Symbol", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnClearSuspense.ForeColor = System.Drawing.Color.Black;
            btnClearSuspense.Location = new System.Drawing.Point(936, 54);
            btnClearSuspense.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            btnClearSuspense.Name = "btnClearSuspense";
            btnClearSuspense.Size = new System.Drawing.Size(82, 27);
            btnClearSuspense.TabIndex = 28;
            btnClearSuspense.Text = "Apply";
            btnClearSuspense.UseVisualStyleBackColor = false;
            btnClearSuspense.Click += new System.EventHandler(btnClearSuspense_Click);
            btnSaveSuspenseClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnSaveSuspenseClear.Font = new System.Drawing.Font("Segoe UI", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnSaveSuspenseClear.Location = new System.Drawing.Point(737, 490);
            btnSaveSuspenseClear.Margin = new System.Windows.Forms.Padding(2);
            btnSaveSuspenseClear.Name = "btnSaveSuspenseClear";
            btnSaveSuspenseClear.Size = new System.Drawing.Size(173, 36);
            btnSaveSuspenseClear.TabIndex = 29;
            btnSaveSuspenseClear.Text = "Save && Don't Export";
            btnSaveSuspenseClear.UseVisualStyleBackColor = true;
            btnSaveSuspenseClear.Click += new System.EventHandler(btnSaveSuspenseClear_Click);
            btnDeleteSelected.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnDeleteSelected.BackColor = System.Drawing.SystemColors.Control;
            btnDeleteSelected.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnDeleteSelected.Font = new System.Drawing.Font("Segoe UI Symbol", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnDeleteSelected.Location = new System.Drawing.Point(9, 490);
            btnDeleteSelected.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            btnDeleteSelected.Name = "btnDeleteSelected";
            btnDeleteSelected.Size = new System.Drawing.Size(91, 36);
            btnDeleteSelected.TabIndex = 30;
            btnDeleteSelected.Text = "Delete";
            btnDeleteSelected.UseVisualStyleBackColor = false;
            btnDeleteSelected.Click += new System.EventHandler(btnDeleteSelected_Click_1);
            chkShowOnlySuspenseCleared.AutoSize = true;
            chkShowOnlySuspenseCleared.Checked = true;
            chkShowOnlySuspenseCleared.CheckState = System.Windows.Forms.CheckState.Checked;
            chkShowOnlySuspenseCleared.Font = new System.Drawing.Font("Segoe UI", 7.8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            chkShowOnlySuspenseCleared.Location = new System.Drawing.Point(593, 54);
            chkShowOnlySuspenseCleared.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            chkShowOnlySuspenseCleared.Name = "chkShowOnlySuspenseCleared";
            chkShowOnlySuspenseCleared.Size = new System.Drawing.Size(169, 17);
            chkShowOnlySuspenseCleared.TabIndex = 31;
            chkShowOnlySuspenseCleared.Text = "Show Only Suspese Cleared";
            chkShowOnlySuspenseCleared.UseVisualStyleBackColor = true;
            chkShowOnlySuspenseCleared.CheckedChanged += new System.EventHandler(chkShowOnlySuspenseCleared_CheckedChanged);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(1117, 536);
            base.Controls.Add(chkShowOnlySuspenseCleared);
            base.Controls.Add(btnSaveSuspenseClear);
            base.Controls.Add(btnClearSuspense);
            base.Controls.Add(cmbSuspenseCompany);
            base.Controls.Add(btnDeleteSelected);
            base.Controls.Add(btnClear);
            base.Controls.Add(chkHideSuspenseClear);
            base.Controls.Add(lblRecords);
            base.Controls.Add(groupBox2);
            base.Controls.Add(cmbColumns);
            base.Controls.Add(chkApplyToAll);
            base.Controls.Add(groupBox1);
            base.Controls.Add(label2);
            base.Controls.Add(txtSearch);
            base.Controls.Add(label1);
            base.Controls.Add(btnExport);
            base.Controls.Add(dgvData);
            base.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            base.Name = "frmBankSuspense";
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Bank Suspense Clear Tool";
            base.Load += new System.EventHandler(frmBankSuspense_Load);
            ((System.ComponentModel.ISupportInitialize)dgvData).EndInit();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
