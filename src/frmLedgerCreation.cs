/*
 * A form for reviewing ledgers before they are sent to Tally. It shows two grids: ledgers still to
 * be created, and a table that links Excel ledger names to existing Tally ledgers. Giving a row a
 * valid Tally name removes that Excel name from the create list, and clearing the name puts it
 * back, rebuilt from a snapshot taken at construction. Links are loaded per company from a JSON
 * cache when the form loads and merged back into it before the form closes with Yes. The stat
 * cards are recalculated after every change that adds or removes rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Missing Ledger Creation form.
    /// Stat cards + flat header + two-panel layout + gray Cancel button.
    /// </summary>
    public class frmLedgerCreation : BaseForm
    {
        #region State fields
        /// <summary>
        /// Known Tally ledgers. They feed the name suggestions in the match grid and are the list a
        /// typed Tally name must appear in, compared exactly by Name.
        /// </summary>
        private List<TallyItem> _lstTallyLedgerItem;
        /// <summary>
        /// The caller's table of ledgers still to be created, edited in place. Rows leave it when
        /// linked and come back when the link is cleared.
        /// </summary>
        private DataTable _dtDataRecords;
        private DataTable _dtMismatches;
        /// <summary>
        /// A snapshot of the incoming ledgers, taken before any row is removed. It is the source
        /// for rebuilding a row whose link is cleared and for the reset option.
        /// </summary>
        private DataTable _dtAllExportedData;
        /// <summary>
        /// A snapshot of the mismatch table before stored links are applied, used by the reset
        /// option.
        /// </summary>
        private DataTable _dtCompanyMismatch;
        /// <summary>
        /// The link cache for every company, read from and written back to the ledger mismatch
        /// file.
        /// </summary>
        private LedgerMismatchData _mismatchData;
        /// <summary>
        /// The company record whose links were last applied. After Apply it may belong to a similar
        /// company rather than the selected one.
        /// </summary>
        private MismatchesByCompany _currentMismatchedData;
        private DataTable _dtGroupMaster;
        /// <summary>
        /// The Group value a cell held when its edit began, used to find the rows to update under
        /// Apply to All.
        /// </summary>
        private string oldValueForGroupChange = string.Empty;
        private AccountType _accountType;
        private ExtraInfo _extraInfo;
        #endregion

        #region Designer Variables
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tblRoot;
        private Panel pnlHeader;
        private TableLayoutPanel tblHeader;
        private Label lblCompanyCaption;
        private Label lblSelectedCompany;
        private Label lblHint;

        private TableLayoutPanel tblCards;
        private Panel pnlCardCreate;
        private Label capCreate;
        private Label lblToCreate;
        private Panel pnlAccentCreate;
        private Panel pnlCardMatched;
        private Label capMatched;
        private Label lblMatched;
        private Panel pnlAccentMatched;
        private Panel pnlCardTotal;
        private Label capTotal;
        private Label lblTotal;
        private Panel pnlAccentTotal;

        private TableLayoutPanel tblContent;
        private Panel pnlCreate;
        private TableLayoutPanel tblCreate;
        private Label lblCreateTitle;
        private TableLayoutPanel tblCreateTools;
        private Label lblSearchCaption;
        private TextBox txtSearch;
        private CheckBox chkApplyToAll;
        private Grid dgvLedgers;
        private DataGridViewTextBoxColumn ItemName;
        private DataGridViewTextBoxColumn Head;
        private DataGridViewTextBoxColumn colGSTNo;
        private DataGridViewTextBoxColumn colPANNo;
        private DataGridViewTextBoxColumn colState;
        private DataGridViewTextBoxColumn colCountry;
        private DataGridViewTextBoxColumn colRegistrationType;
        private DataGridViewTextBoxColumn colAddress1;
        private DataGridViewTextBoxColumn colAddress2;
        private DataGridViewTextBoxColumn colAddress3;

        private Panel pnlMatch;
        private TableLayoutPanel tblMatch;
        private Label lblMatchTitle;
        private TableLayoutPanel tblMatchTools;
        private ComboBox cmbSuspenseCompany;
        private Button btnApplyMapping;
        private Grid dgvMismatches;
        private DataGridViewTextBoxColumn ExcelLedger;
        private DataGridViewTextBoxColumn TallyLedger;

        private TableLayoutPanel tblFooter;
        private Button btnCancle;
        private Button btnSkip;
        private PrimaryButton btnCreate;
        #endregion

        #region Constructor
        /// <summary>
        /// newLedgers and mismatches are kept by reference, so removals and link edits change the
        /// caller's tables. The copies are taken before the form changes anything.
        /// </summary>
        public frmLedgerCreation(DataTable newLedgers,
                               List<TallyItem> tallyLedgers,
                               DataTable mismatches,
                               DataTable groups,
                               AccountType accountType,
                               ExtraInfo extraInfo)
        {
            InitializeComponent();
            ConfirmBeforeClose = true;
            _dtDataRecords = newLedgers;
            _lstTallyLedgerItem = tallyLedgers;
            _dtAllExportedData = newLedgers.Copy();
            _dtCompanyMismatch = mismatches.Copy();
            _dtMismatches = mismatches;
            _dtMismatches.TableName = "TallyMisMatches";
            _extraInfo = extraInfo;
            _dtGroupMaster = groups;
            _accountType = accountType;
        }
        #endregion

        #region Form Events
        /// <summary>
        /// The order matters: the grids are bound, then stored links are applied and the matching
        /// create rows removed, and only then are the cards counted, so the first counts already
        /// reflect those removals.
        /// </summary>
        private void frmLedgerCreation_Load(object sender, EventArgs e)
        {
            // Maximize so the Apply Mapping row and table is fully visible from the start.
            WindowState = FormWindowState.Maximized;
            dgvLedgers.AutoGenerateColumns = false;

            // For Ledger accounts, Next only saves the links and closes with Yes instead of
            // pushing XML to Tally. Skip is hidden because it would do the same thing.
            if (_accountType == AccountType.Ledger)
            {
                btnCreate.Click -= btnContinueWithMatchLedgres_Click;
                btnCreate.Click += BtnCreateNotMatched_Click;
                btnSkip.Visible = false;
            }

            lblSelectedCompany.Text = AppInfo.CurrentSelection.CompanyNameFormatted;
            BindGrids();

            // A null read result is replaced with a new cache object, so later code can always add
            // records to it.
            _mismatchData = JsonManager.Read<LedgerMismatchData>(FilePathManager.GetLedgerMismatchFilePath());
            if (_mismatchData == null)
                _mismatchData = new LedgerMismatchData();

            _currentMismatchedData = GetMismatchesByCompany();
            ReflectMismatchValues();
            UpdateStatCards();
            KeepInFront();
        }
        #endregion

        #region UI Setup
        /// <summary>
        /// Needed again after a reset because the reset replaces both table references. It binds
        /// the tables themselves, not a filtered view.
        /// </summary>
        private void BindGrids()
        {
            dgvLedgers.DataSource = _dtDataRecords;
            if (_dtMismatches != null)
                dgvMismatches.DataSource = _dtMismatches;
        }

        /// <summary>
        /// Setting TopMost briefly raises the window above other applications, and clearing it
        /// afterwards stops the form from staying on top.
        /// </summary>
        private void KeepInFront()
        {
            TopMost = true;
            this.BringToFront();
            Activate();
            TopMost = false;
        }

        /// <summary>
        /// Cards use full row counts, so a search filter does not change them. Example: 7 rows left
        /// to create and 3 mismatch rows with a Tally name show 7, 3 and a total of 10.
        /// </summary>
        private void UpdateStatCards()
        {
            int creating = _dtDataRecords.Rows.Count;
            int matched = GetMatchedCount();
            lblToCreate.Text = creating.ToString();
            lblMatched.Text = matched.ToString();
            lblTotal.Text = (creating + matched).ToString();
        }

        private int GetMatchedCount() => DataColumnHelper.CountRowsWithValue(_dtMismatches, "TallyLedgerName");

        /// <summary>
        /// Lists every cached company whose name scores at least 50 against the selected company,
        /// after a first reset entry. Only a record whose name equals the selected company exactly
        /// is preselected and returned. A merely similar company is listed but applied only through
        /// Apply. With no similar company the combo and Apply are hidden, and null is returned in
        /// every case without an exact match.
        /// </summary>
        private MismatchesByCompany GetMismatchesByCompany()
        {
            var mismatchList = _mismatchData.Records.Where(
                s => StringHelper.GetMatchPercentage(s.CompanyName,
                AppInfo.CurrentSelection.CompanyName) >= 50).ToList();

            if (mismatchList.Count > 0)
            {
                cmbSuspenseCompany.Items.Add("Disable Suspense Clear");
                foreach (var item in mismatchList)
                    cmbSuspenseCompany.Items.Add(item.CompanyName);

                var currMismatch = _mismatchData.Records.FirstOrDefault(
                    s => s.CompanyName == AppInfo.CurrentSelection.CompanyName);

                if (currMismatch != null)
                {
                    cmbSuspenseCompany.SelectedItem = currMismatch.CompanyName;
                    return currMismatch;
                }
            }
            else
            {
                // No company mismatch map to apply – hide that filter.
                cmbSuspenseCompany.Visible = btnApplyMapping.Visible = false;
            }
            return null;
        }

        /// <summary>
        /// The only editable column in this grid is Group, so this attaches group-name suggestions
        /// from the first column of the group master. If the editor is not a TextBox, the cast
        /// gives null and the resulting exception is only logged.
        /// </summary>
        private void EB1_EditingControlShowing(object sender,
                                DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                var txt = e.Control as TextBox;
                txt.SelectAll();
                SearchSuggestionPopup.AttachTo(txt, DataColumnHelper.GetFirstColumnValues(_dtGroupMaster));
            }
            catch (Exception exc)
            {
                Logger.LogException(exc, "Failed to set auto complete source for groups textbox", LogLevel.Debug);
            }
        }
        #endregion

        #region Operation Methods
        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted DataTable filter literal.
        /// Null becomes an empty literal.
        /// </summary>
        private static string EscapeFilterValue(string value) => (value ?? string.Empty).Replace("'", "''");

        /// <summary>
        /// Escapes text for a LIKE pattern: wildcard and bracket characters are wrapped in brackets
        /// so they match literally, and quotes are doubled. Example: 50%[A]'s becomes
        /// 50[%][[]A[]]''s.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            var sb = new StringBuilder();
            foreach (char ch in value ?? string.Empty)
            {
                if (ch == '*' || ch == '%' || ch == '[' || ch == ']')
                    sb.Append('[').Append(ch).Append(']');
                else if (ch == '\'')
                    sb.Append("''");
                else
                    sb.Append(ch);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Closes with No without saving links. The close still goes through the form's close
        /// confirmation, because ConfirmBeforeClose stays set.
        /// </summary>
        private void btnContinueCancle_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            Close();
        }

        /// <summary>
        /// Links are committed and written to disk before the push, so they are kept even if the
        /// push throws. The counts are taken before the push for the result dialog. Only the rows
        /// left in the create list are converted to XML. Any exception ends with No, and the form
        /// closes either way.
        /// </summary>
        private void btnContinueWithMatchLedgres_Click(object sender, EventArgs e)
        {
            ConfirmBeforeClose = false;
            try
            {
                CommitMismatchState();
                JsonManager.Write(_mismatchData, FilePathManager.GetLedgerMismatchFilePath());
                int recordCount = _dtDataRecords.Rows.Count;
                int matchedCountAtPush = GetMatchedCount();

                var stopwatch = Stopwatch.StartNew();
                var ledgerManager = new Ledger_manager_ex();
                var importRun = new ImportRun
                {
                    AccountType = AccountType.Ledger,
                    FilePath = _extraInfo?.FilePath,
                    RecordCount = recordCount,
                    RequestXml = ledgerManager.ConvertToXml(_dtDataRecords, _extraInfo),
                    StartedAt = DateTime.Now
                };
                ImportHistory.PushToTally(importRun, 600000);

                stopwatch.Stop();
                DialogService.ShowExportResult(
                    ExportResult.ForCreation("Ledger", recordCount, importRun.TallyResponse, stopwatch.Elapsed, matchedCountAtPush));
                DialogResult = DialogResult.Yes;
            }
            catch (Exception exc)
            {
                ErrorHandler.HandleError(exc);
                DialogResult = DialogResult.No;
            }
            Close();
        }

        /// <summary>
        /// Persist the current Tally mapping into the mismatch cache for the selected company.
        /// </summary>
        private void CommitMismatchState()
        {
            // Ends the grid's pending row edit, so the link typed last is in the table that
            // MisMatchRecords filters (Mono's grid does not end it when the grid loses focus).
            BindingContext[_dtMismatches].EndCurrentEdit();
            // A similar company's record applied through the list stays that company's; the links
            // go to this company's own record.
            if (_currentMismatchedData?.CompanyName != AppInfo.CurrentSelection.CompanyName)
                _currentMismatchedData = _mismatchData.Records.FirstOrDefault(x => x.CompanyName == AppInfo.CurrentSelection.CompanyName);
            // No record exists for this company yet, so a new one is added to the cache.
            if (_currentMismatchedData == null)
            {
                _currentMismatchedData = new MismatchesByCompany();
                _mismatchData.Records.Add(_currentMismatchedData);
            }

            _currentMismatchedData.CompanyName = AppInfo.CurrentSelection.CompanyName;
            // The merge only adds or overwrites links. Rows with a blank Tally name are skipped,
            // so clearing a link in the grid does not remove a stored one. Example: stored A→X,
            // with A blank and B→Y in the grid, gives stored A→X and B→Y.
            foreach (DataRow row in _dtMismatches.Rows)
            {
                var newRecord = new MismatchRecord
                {
                    TallyLedgerName = row["TallyLedgerName"].ToString(),
                    ExcelLedgerName = row["ExcelLedgerName"].ToString()
                };

                if (string.IsNullOrEmpty(newRecord.TallyLedgerName)) continue;
                var oldRecord = _currentMismatchedData.Records.FirstOrDefault(x => x.ExcelLedgerName == newRecord.ExcelLedgerName);
                if (oldRecord != null)
                    oldRecord.TallyLedgerName = newRecord.TallyLedgerName;
                else
                    _currentMismatchedData.Records.Add(newRecord);
            }
        }

        /// <summary>
        /// Filters the default view by a substring match on Name and binds the view. Empty text
        /// clears the filter. Any error is shown to the user rather than logged.
        /// </summary>
        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (_dtDataRecords == null) return;

                string filter = string.Empty;
                if (!string.IsNullOrEmpty(txtSearch.Text))
                    filter = $"[Name] LIKE '%{EscapeLikeValue(txtSearch.Text)}%'";

                DataView dv = _dtDataRecords.DefaultView;
                dv.RowFilter = filter;
                dgvLedgers.DataSource = dv;
            }
            catch (Exception ex)
            {
                DialogService.ShowInfo(ex.ToString());
            }
        }

        /// <summary>
        /// Remembers the Group value before editing starts, because CellValueChanged only sees the
        /// new value.
        /// </summary>
        private void dgvLedgers_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                if (e.ColumnIndex >= 0 && dgvLedgers.Columns[e.ColumnIndex].DataPropertyName == "Group")
                    oldValueForGroupChange =
                        Convert.ToString(dgvLedgers.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            }
            catch (Exception exc)
            {
                Logger.LogException(exc, "Failed to capture old group value", LogLevel.Debug);
            }
        }

        /// <summary>
        /// With Apply to All checked, a Group edit is copied to every table row that still has the
        /// old group. While a search is active, only rows whose Name matches the search are
        /// changed. Example: changing one row from Debtors to Creditors moves every other Debtors
        /// row too.
        /// </summary>
        private void dgvLedgers_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (_dtDataRecords == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;

                if (chkApplyToAll.Checked && dgvLedgers.Columns[e.ColumnIndex].DataPropertyName == "Group")
                {
                    string newValue = Convert.ToString(dgvLedgers.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                    string filter = "[Group] = '" + oldValueForGroupChange.Replace("'", "''") + "'";
                    if (!string.IsNullOrEmpty(txtSearch.Text))
                        filter += " AND [Name] LIKE '%" + EscapeLikeValue(txtSearch.Text) + "%'";

                    foreach (var item in _dtDataRecords.Select(filter))
                        item["Group"] = newValue;
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Saves links the same way as the push path, but closes with Yes without sending anything
        /// to Tally.
        /// </summary>
        private void BtnCreateNotMatched_Click(object sender, EventArgs e)
        {
            CommitMismatchState();
            JsonManager.Write(_mismatchData, FilePathManager.GetLedgerMismatchFilePath());
            ConfirmBeforeClose = false;
            DialogResult = DialogResult.Yes;
            Close();
        }

        /// <summary>
        /// Suggests Tally ledger names while a Tally Name cell is being edited. Failures are only
        /// logged.
        /// </summary>
        private void dgvMismatches_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                var txt = e.Control as TextBox;
                txt.SelectAll();
                SearchSuggestionPopup.AttachTo(txt, _lstTallyLedgerItem.Select(ledger => ledger.Name));
            }
            catch (Exception exc)
            {
                Logger.LogException(exc, "Failed to set auto complete source for ledgers textbox", LogLevel.Debug);
            }
        }

        /// <summary>
        /// A valid Tally name removes the first create row with the same Excel name. A blank or
        /// rejected name re-adds that Excel name to the create list if it is missing. The re-added
        /// row copies every non-null column the snapshot row has, and if no snapshot row exists it
        /// gets only Name. Example: clearing X for A brings A back with its Group, GSTIN and
        /// address.
        /// </summary>
        private void dgvMismatches_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                var currLedger = dgvMismatches.Rows[e.RowIndex];
                var tallyLedger = Convert.ToString(currLedger.Cells["TallyLedger"].Value);
                var excelLedger = Convert.ToString(currLedger.Cells["ExcelLedger"].Value);

                if (!string.IsNullOrEmpty(tallyLedger))
                {
                    // A Tally name that is not in the known ledger list is rejected by blanking
                    // the cell; the row is then handled as one with no link below.
                    if (_lstTallyLedgerItem.FirstOrDefault(x => x.Name == tallyLedger) == null)
                    {
                        currLedger.Cells[e.ColumnIndex].Value = string.Empty;
                        tallyLedger = string.Empty;
                    }
                    else
                    {
                        var dr = _dtDataRecords.Select("Name='" + EscapeFilterValue(excelLedger) + "'");
                        if (dr.Length > 0)
                            _dtDataRecords.Rows.Remove(dr[0]);
                    }
                }
                // This branch runs both for a cleared cell and for a name the check above just
                // rejected.
                if (string.IsNullOrEmpty(tallyLedger) && !string.IsNullOrEmpty(excelLedger)
                         && _dtDataRecords.Select("Name='" + EscapeFilterValue(excelLedger) + "'").Length == 0)
                {
                    var drItem = _dtAllExportedData.Select("Name='" + EscapeFilterValue(excelLedger) + "'");
                    var newRow = _dtDataRecords.NewRow();
                    newRow["Name"] = excelLedger;
                    if (drItem.Length > 0)
                    {
                        foreach (DataColumn col in _dtDataRecords.Columns)
                            if (col.ColumnName != "Name")
                                if (drItem[0].Table.Columns.Contains(col.ColumnName) && drItem[0][col.ColumnName] != DBNull.Value)
                                    newRow[col.ColumnName] = drItem[0][col.ColumnName];
                    }
                    _dtDataRecords.Rows.Add(newRow);
                }

                UpdateStatCards();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to process ledger mapping", LogLevel.Warning);
            }
        }

        /// <summary>
        /// Runs in two passes. First, each stored link is written onto the first mismatch row with
        /// that Excel name; stored names with no row are ignored. Second, every linked row removes
        /// its create row. Stored names are not checked against the Tally ledger list.
        /// </summary>
        private void ReflectMismatchValues()
        {
            if (_currentMismatchedData == null) return;

            foreach (var item in _currentMismatchedData.Records)
            {
                var dr = _dtMismatches.Select("ExcelLedgerName='" + EscapeFilterValue(item.ExcelLedgerName) + "'");
                if (dr.Length > 0)
                    dr[0]["TallyLedgerName"] = item.TallyLedgerName;
            }

            foreach (DataRow dataRow in _dtMismatches.Rows)
            {
                if (!string.IsNullOrEmpty(dataRow["TallyLedgerName"].ToString()))
                {
                    var dr = _dtDataRecords.Select("Name='" + EscapeFilterValue(dataRow["ExcelLedgerName"].ToString()) + "'");
                    if (dr.Length > 0)
                        _dtDataRecords.Rows.Remove(dr[0]);
                }
            }
        }

        /// <summary>
        /// Code behind Suspence Company - Mismatch/Matched/ledger records
        /// </summary>
        private void cmbSuspence_Click(object sender, EventArgs e)
        {
            try
            {
                // The reset entry swaps in fresh copies of both snapshots, so links made in the
                // grid and removals are undone. Because the copies are new tables, the caller's
                // tables keep whatever they held.
                if (cmbSuspenseCompany.SelectedItem.ToString() == "Disable Suspense Clear")
                {
                    _dtMismatches = _dtCompanyMismatch.Copy();
                    _dtDataRecords = _dtAllExportedData.Copy();

                    BindGrids();
                }
                else
                {
                    // Links from the chosen company are applied on top of the current tables, and
                    // links for Excel names absent from that record stay as they are. First throws
                    // if nothing is selected or the name is gone, and the error goes to
                    // ErrorHandler.
                    _currentMismatchedData = _mismatchData.Records.First(x => x.CompanyName == cmbSuspenseCompany.SelectedItem.ToString());

                    ReflectMismatchValues();
                }
                UpdateStatCards();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Returns only linked rows as a new table. When none are linked it returns an empty table
        /// with no columns, because CopyToDataTable throws on an empty sequence.
        /// </summary>
        public DataTable MisMatchRecords
        {
            get
            {
                var rows = _dtMismatches.Select("TallyLedgerName is not null AND TallyLedgerName <> '' ");
                return rows.Length > 0 ? rows.CopyToDataTable() : new DataTable();
            }
        }
        #endregion

        #region UI designer code
        /// <summary>
        /// Disposes the designer component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a root table with fixed-height header, card and footer rows around a
        /// content row that fills the rest and is split 58 to 42 between the two grids. It also
        /// wires the events. Next starts out bound to the push handler, which Load may replace.
        /// </summary>
        private void InitializeComponent()
        {
            tblRoot = new TableLayoutPanel();
            pnlHeader = new Panel();
            tblHeader = new TableLayoutPanel();
            lblCompanyCaption = new Label();
            lblSelectedCompany = new Label();
            lblHint = new Label();
            tblCards = new TableLayoutPanel();
            pnlCardCreate = new Panel();
            capCreate = new Label();
            lblToCreate = new Label();
            pnlAccentCreate = new Panel();
            pnlCardMatched = new Panel();
            capMatched = new Label();
            lblMatched = new Label();
            pnlAccentMatched = new Panel();
            pnlCardTotal = new Panel();
            capTotal = new Label();
            lblTotal = new Label();
            pnlAccentTotal = new Panel();
            tblContent = new TableLayoutPanel();
            pnlCreate = new Panel();
            tblCreate = new TableLayoutPanel();
            lblCreateTitle = new Label();
            tblCreateTools = new TableLayoutPanel();
            lblSearchCaption = new Label();
            txtSearch = new TextBox();
            chkApplyToAll = new CheckBox();
            dgvLedgers = new Grid();
            ItemName = new DataGridViewTextBoxColumn();
            Head = new DataGridViewTextBoxColumn();
            colGSTNo = new DataGridViewTextBoxColumn();
            colPANNo = new DataGridViewTextBoxColumn();
            colState = new DataGridViewTextBoxColumn();
            colCountry = new DataGridViewTextBoxColumn();
            colRegistrationType = new DataGridViewTextBoxColumn();
            colAddress1 = new DataGridViewTextBoxColumn();
            colAddress2 = new DataGridViewTextBoxColumn();
            colAddress3 = new DataGridViewTextBoxColumn();
            pnlMatch = new Panel();
            tblMatch = new TableLayoutPanel();
            lblMatchTitle = new Label();
            tblMatchTools = new TableLayoutPanel();
            cmbSuspenseCompany = new ComboBox();
            btnApplyMapping = new Button();
            dgvMismatches = new Grid();
            ExcelLedger = new DataGridViewTextBoxColumn();
            TallyLedger = new DataGridViewTextBoxColumn();
            tblFooter = new TableLayoutPanel();
            btnCancle = new Button();
            btnSkip = new Button();
            btnCreate = new PrimaryButton();
            tblRoot.SuspendLayout();
            pnlHeader.SuspendLayout();
            tblHeader.SuspendLayout();
            tblCards.SuspendLayout();
            pnlCardCreate.SuspendLayout();
            pnlCardMatched.SuspendLayout();
            pnlCardTotal.SuspendLayout();
            tblContent.SuspendLayout();
            pnlCreate.SuspendLayout();
            tblCreate.SuspendLayout();
            tblCreateTools.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvLedgers).BeginInit();
            pnlMatch.SuspendLayout();
            tblMatch.SuspendLayout();
            tblMatchTools.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvMismatches).BeginInit();
            tblFooter.SuspendLayout();
            SuspendLayout();
            // 
            // tblRoot
            // 
            tblRoot.ColumnCount = 1;
            tblRoot.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblRoot.Controls.Add(pnlHeader, 0, 0);
            tblRoot.Controls.Add(tblCards, 0, 1);
            tblRoot.Controls.Add(tblContent, 0, 2);
            tblRoot.Controls.Add(tblFooter, 0, 3);
            tblRoot.Dock = DockStyle.Fill;
            tblRoot.Location = new Point(0, 0);
            tblRoot.Name = "tblRoot";
            tblRoot.Padding = new Padding(14, 12, 14, 10);
            tblRoot.RowCount = 4;
            tblRoot.RowStyles.Add(new RowStyle(SizeType.Absolute, 46F));
            tblRoot.RowStyles.Add(new RowStyle(SizeType.Absolute, 76F));
            tblRoot.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tblRoot.RowStyles.Add(new RowStyle(SizeType.Absolute, 56F));
            tblRoot.Size = new Size(1100, 660);
            tblRoot.TabIndex = 0;
            // 
            // pnlHeader
            // 
            pnlHeader.BackColor = Color.White;
            pnlHeader.BorderStyle = BorderStyle.FixedSingle;
            pnlHeader.Controls.Add(tblHeader);
            pnlHeader.Dock = DockStyle.Fill;
            pnlHeader.Location = new Point(17, 15);
            pnlHeader.Margin = new Padding(0, 0, 0, 8);
            pnlHeader.Name = "pnlHeader";
            pnlHeader.Size = new Size(1066, 37);
            pnlHeader.TabIndex = 0;
            // 
            // tblHeader
            // 
            tblHeader.ColumnCount = 3;
            tblHeader.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tblHeader.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tblHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblHeader.Controls.Add(lblCompanyCaption, 0, 0);
            tblHeader.Controls.Add(lblSelectedCompany, 1, 0);
            tblHeader.Controls.Add(lblHint, 2, 0);
            tblHeader.Dock = DockStyle.Fill;
            tblHeader.Location = new Point(0, 0);
            tblHeader.Name = "tblHeader";
            tblHeader.Padding = new Padding(10, 0, 10, 0);
            tblHeader.RowCount = 1;
            tblHeader.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tblHeader.Size = new Size(1064, 35);
            tblHeader.TabIndex = 0;
            // 
            // lblCompanyCaption
            // 
            lblCompanyCaption.Anchor = AnchorStyles.Left;
            lblCompanyCaption.AutoSize = true;
            lblCompanyCaption.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblCompanyCaption.ForeColor = Color.FromArgb(52, 58, 64);
            lblCompanyCaption.Location = new Point(13, 9);
            lblCompanyCaption.Name = "lblCompanyCaption";
            lblCompanyCaption.Size = new Size(135, 17);
            lblCompanyCaption.TabIndex = 0;
            lblCompanyCaption.Text = "Connected Company";
            // 
            // lblSelectedCompany
            // 
            lblSelectedCompany.Anchor = AnchorStyles.Left;
            lblSelectedCompany.AutoSize = true;
            lblSelectedCompany.Font = new Font("Segoe UI", 10.8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblSelectedCompany.ForeColor = Color.FromArgb(33, 150, 243);
            lblSelectedCompany.Location = new Point(154, 7);
            lblSelectedCompany.Name = "lblSelectedCompany";
            lblSelectedCompany.Size = new Size(30, 20);
            lblSelectedCompany.TabIndex = 1;
            lblSelectedCompany.Text = "NA";
            // 
            // lblHint
            // 
            lblHint.Dock = DockStyle.Fill;
            lblHint.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblHint.ForeColor = Color.FromArgb(108, 117, 125);
            lblHint.Location = new Point(190, 0);
            lblHint.Name = "lblHint";
            lblHint.Size = new Size(864, 35);
            lblHint.TabIndex = 2;
            lblHint.Text = "Match a ledger to Tally and it moves out of the create list. Your matches are remembered for next time.";
            lblHint.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tblCards
            // 
            tblCards.ColumnCount = 3;
            tblCards.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            tblCards.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            tblCards.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334F));
            tblCards.Controls.Add(pnlCardCreate, 0, 0);
            tblCards.Controls.Add(pnlCardMatched, 1, 0);
            tblCards.Controls.Add(pnlCardTotal, 2, 0);
            tblCards.Dock = DockStyle.Fill;
            tblCards.Location = new Point(14, 58);
            tblCards.Margin = new Padding(0, 0, 0, 8);
            tblCards.Name = "tblCards";
            tblCards.RowCount = 1;
            tblCards.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tblCards.Size = new Size(1072, 68);
            tblCards.TabIndex = 1;
            // 
            // pnlCardCreate
            // 
            pnlCardCreate.BackColor = Color.White;
            pnlCardCreate.BorderStyle = BorderStyle.FixedSingle;
            pnlCardCreate.Controls.Add(capCreate);
            pnlCardCreate.Controls.Add(lblToCreate);
            pnlCardCreate.Controls.Add(pnlAccentCreate);
            pnlCardCreate.Dock = DockStyle.Fill;
            pnlCardCreate.Location = new Point(3, 3);
            pnlCardCreate.Name = "pnlCardCreate";
            pnlCardCreate.Size = new Size(351, 62);
            pnlCardCreate.TabIndex = 0;
            // 
            // capCreate
            // 
            capCreate.AutoSize = true;
            capCreate.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            capCreate.ForeColor = Color.FromArgb(108, 117, 125);
            capCreate.Location = new Point(12, 8);
            capCreate.Name = "capCreate";
            capCreate.Size = new Size(114, 17);
            capCreate.TabIndex = 0;
            capCreate.Text = "Ledgers to Create";
            // 
            // lblToCreate
            // 
            lblToCreate.AutoSize = true;
            lblToCreate.Font = new Font("Segoe UI Semibold", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblToCreate.ForeColor = Color.FromArgb(52, 58, 64);
            lblToCreate.Location = new Point(12, 27);
            lblToCreate.Name = "lblToCreate";
            lblToCreate.Size = new Size(23, 25);
            lblToCreate.TabIndex = 1;
            lblToCreate.Text = "0";
            // 
            // pnlAccentCreate
            // 
            pnlAccentCreate.BackColor = Color.FromArgb(255, 152, 0);
            pnlAccentCreate.Dock = DockStyle.Top;
            pnlAccentCreate.Location = new Point(0, 0);
            pnlAccentCreate.Name = "pnlAccentCreate";
            pnlAccentCreate.Size = new Size(349, 3);
            pnlAccentCreate.TabIndex = 2;
            // 
            // pnlCardMatched
            // 
            pnlCardMatched.BackColor = Color.White;
            pnlCardMatched.BorderStyle = BorderStyle.FixedSingle;
            pnlCardMatched.Controls.Add(capMatched);
            pnlCardMatched.Controls.Add(lblMatched);
            pnlCardMatched.Controls.Add(pnlAccentMatched);
            pnlCardMatched.Dock = DockStyle.Fill;
            pnlCardMatched.Location = new Point(360, 3);
            pnlCardMatched.Name = "pnlCardMatched";
            pnlCardMatched.Size = new Size(351, 62);
            pnlCardMatched.TabIndex = 1;
            // 
            // capMatched
            // 
            capMatched.AutoSize = true;
            capMatched.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            capMatched.ForeColor = Color.FromArgb(108, 117, 125);
            capMatched.Location = new Point(12, 8);
            capMatched.Name = "capMatched";
            capMatched.Size = new Size(111, 17);
            capMatched.TabIndex = 0;
            capMatched.Text = "Matched to Tally";
            // 
            // lblMatched
            // 
            lblMatched.AutoSize = true;
            lblMatched.Font = new Font("Segoe UI Semibold", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblMatched.ForeColor = Color.FromArgb(40, 167, 69);
            lblMatched.Location = new Point(12, 27);
            lblMatched.Name = "lblMatched";
            lblMatched.Size = new Size(23, 25);
            lblMatched.TabIndex = 1;
            lblMatched.Text = "0";
            // 
            // pnlAccentMatched
            // 
            pnlAccentMatched.BackColor = Color.FromArgb(40, 167, 69);
            pnlAccentMatched.Dock = DockStyle.Top;
            pnlAccentMatched.Location = new Point(0, 0);
            pnlAccentMatched.Name = "pnlAccentMatched";
            pnlAccentMatched.Size = new Size(349, 3);
            pnlAccentMatched.TabIndex = 2;
            // 
            // pnlCardTotal
            // 
            pnlCardTotal.BackColor = Color.White;
            pnlCardTotal.BorderStyle = BorderStyle.FixedSingle;
            pnlCardTotal.Controls.Add(capTotal);
            pnlCardTotal.Controls.Add(lblTotal);
            pnlCardTotal.Controls.Add(pnlAccentTotal);
            pnlCardTotal.Dock = DockStyle.Fill;
            pnlCardTotal.Location = new Point(717, 3);
            pnlCardTotal.Name = "pnlCardTotal";
            pnlCardTotal.Size = new Size(352, 62);
            pnlCardTotal.TabIndex = 2;
            // 
            // capTotal
            // 
            capTotal.AutoSize = true;
            capTotal.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            capTotal.ForeColor = Color.FromArgb(108, 117, 125);
            capTotal.Location = new Point(12, 8);
            capTotal.Name = "capTotal";
            capTotal.Size = new Size(102, 17);
            capTotal.TabIndex = 0;
            capTotal.Text = "Total Ledgers";
            // 
            // lblTotal
            // 
            lblTotal.AutoSize = true;
            lblTotal.Font = new Font("Segoe UI Semibold", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblTotal.ForeColor = Color.FromArgb(52, 58, 64);
            lblTotal.Location = new Point(12, 27);
            lblTotal.Name = "lblTotal";
            lblTotal.Size = new Size(23, 25);
            lblTotal.TabIndex = 1;
            lblTotal.Text = "0";
            // 
            // pnlAccentTotal
            // 
            pnlAccentTotal.BackColor = Color.FromArgb(33, 150, 243);
            pnlAccentTotal.Dock = DockStyle.Top;
            pnlAccentTotal.Location = new Point(0, 0);
            pnlAccentTotal.Name = "pnlAccentTotal";
            pnlAccentTotal.Size = new Size(350, 3);
            pnlAccentTotal.TabIndex = 2;
            // 
            // tblContent
            // 
            tblContent.ColumnCount = 2;
            tblContent.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 58F));
            tblContent.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 42F));
            tblContent.Controls.Add(pnlCreate, 0, 0);
            tblContent.Controls.Add(pnlMatch, 1, 0);
            tblContent.Dock = DockStyle.Fill;
            tblContent.Location = new Point(14, 134);
            tblContent.Margin = new Padding(0);
            tblContent.Name = "tblContent";
            tblContent.RowCount = 1;
            tblContent.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tblContent.Size = new Size(1072, 460);
            tblContent.TabIndex = 2;
            // 
            // pnlCreate
            // 
            pnlCreate.BackColor = Color.White;
            pnlCreate.BorderStyle = BorderStyle.FixedSingle;
            pnlCreate.Controls.Add(tblCreate);
            pnlCreate.Dock = DockStyle.Fill;
            pnlCreate.Location = new Point(0, 0);
            pnlCreate.Margin = new Padding(0, 0, 5, 0);
            pnlCreate.Name = "pnlCreate";
            pnlCreate.Padding = new Padding(10, 8, 10, 10);
            pnlCreate.Size = new Size(616, 460);
            pnlCreate.TabIndex = 0;
            // 
            // tblCreate
            // 
            tblCreate.ColumnCount = 1;
            tblCreate.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblCreate.Controls.Add(lblCreateTitle, 0, 0);
            tblCreate.Controls.Add(tblCreateTools, 0, 1);
            tblCreate.Controls.Add(dgvLedgers, 0, 2);
            tblCreate.Dock = DockStyle.Fill;
            tblCreate.Location = new Point(10, 8);
            tblCreate.Margin = new Padding(0);
            tblCreate.Name = "tblCreate";
            tblCreate.RowCount = 3;
            tblCreate.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            tblCreate.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tblCreate.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tblCreate.Size = new Size(594, 440);
            tblCreate.TabIndex = 0;
            // 
            // lblCreateTitle
            // 
            lblCreateTitle.Dock = DockStyle.Fill;
            lblCreateTitle.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblCreateTitle.ForeColor = Color.FromArgb(52, 58, 64);
            lblCreateTitle.Location = new Point(3, 0);
            lblCreateTitle.Margin = new Padding(3, 0, 3, 0);
            lblCreateTitle.Name = "lblCreateTitle";
            lblCreateTitle.Size = new Size(588, 28);
            lblCreateTitle.TabIndex = 0;
            lblCreateTitle.Text = "Create New Ledgers";
            lblCreateTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tblCreateTools
            // 
            tblCreateTools.ColumnCount = 3;
            tblCreateTools.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tblCreateTools.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblCreateTools.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tblCreateTools.Controls.Add(lblSearchCaption, 0, 0);
            tblCreateTools.Controls.Add(txtSearch, 1, 0);
            tblCreateTools.Controls.Add(chkApplyToAll, 2, 0);
            tblCreateTools.Dock = DockStyle.Fill;
            tblCreateTools.Location = new Point(0, 28);
            tblCreateTools.Margin = new Padding(0);
            tblCreateTools.Name = "tblCreateTools";
            tblCreateTools.RowCount = 1;
            tblCreateTools.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tblCreateTools.Size = new Size(594, 40);
            tblCreateTools.TabIndex = 1;
            // 
            // lblSearchCaption
            // 
            lblSearchCaption.Anchor = AnchorStyles.Left;
            lblSearchCaption.AutoSize = true;
            lblSearchCaption.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblSearchCaption.ForeColor = Color.FromArgb(52, 58, 64);
            lblSearchCaption.Location = new Point(3, 10);
            lblSearchCaption.Name = "lblSearchCaption";
            lblSearchCaption.Size = new Size(49, 19);
            lblSearchCaption.TabIndex = 0;
            lblSearchCaption.Text = "Search";
            // 
            // txtSearch
            // 
            txtSearch.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            txtSearch.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtSearch.Location = new Point(61, 6);
            txtSearch.Margin = new Padding(6, 3, 6, 3);
            txtSearch.Name = "txtSearch";
            txtSearch.Size = new Size(410, 26);
            txtSearch.TabIndex = 1;
            txtSearch.TextChanged += txtSearch_TextChanged;
            // 
            // chkApplyToAll
            // 
            chkApplyToAll.Anchor = AnchorStyles.Right;
            chkApplyToAll.AutoSize = true;
            chkApplyToAll.Checked = true;
            chkApplyToAll.CheckState = CheckState.Checked;
            chkApplyToAll.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkApplyToAll.ForeColor = Color.FromArgb(52, 58, 64);
            chkApplyToAll.Location = new Point(483, 8);
            chkApplyToAll.Name = "chkApplyToAll";
            chkApplyToAll.Size = new Size(108, 23);
            chkApplyToAll.TabIndex = 2;
            chkApplyToAll.Text = "Apply to All";
            chkApplyToAll.UseVisualStyleBackColor = true;
            // 
            // dgvLedgers
            // 
            dgvLedgers.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            dgvLedgers.Columns.AddRange(new DataGridViewColumn[] { ItemName, Head, colGSTNo, colPANNo, colState, colCountry, colRegistrationType, colAddress1, colAddress2, colAddress3 });
            dgvLedgers.Dock = DockStyle.Fill;
            dgvLedgers.Location = new Point(0, 68);
            dgvLedgers.Margin = new Padding(0);
            dgvLedgers.Name = "dgvLedgers";
            dgvLedgers.Size = new Size(594, 372);
            dgvLedgers.TabIndex = 2;
            dgvLedgers.CellBeginEdit += dgvLedgers_CellBeginEdit;
            dgvLedgers.CellValueChanged += dgvLedgers_CellValueChanged;
            dgvLedgers.EditingControlShowing += EB1_EditingControlShowing;
            // 
            // ItemName
            // 
            ItemName.DataPropertyName = "Name";
            ItemName.Frozen = true;
            ItemName.HeaderText = "Name";
            ItemName.Name = "ItemName";
            ItemName.ReadOnly = true;
            // 
            // Head
            // 
            Head.DataPropertyName = "Group";
            Head.HeaderText = "Group";
            Head.Name = "Head";
            // 
            // colGSTNo
            // 
            colGSTNo.DataPropertyName = "GSTNo";
            colGSTNo.HeaderText = "GSTIN";
            colGSTNo.Name = "colGSTNo";
            colGSTNo.ReadOnly = true;
            // 
            // colPANNo
            // 
            colPANNo.DataPropertyName = "PANNo";
            colPANNo.HeaderText = "PAN";
            colPANNo.Name = "colPANNo";
            colPANNo.ReadOnly = true;
            // 
            // colState
            // 
            colState.DataPropertyName = "State";
            colState.HeaderText = "State";
            colState.Name = "colState";
            colState.ReadOnly = true;
            // 
            // colCountry
            // 
            colCountry.DataPropertyName = "Country";
            colCountry.HeaderText = "Country";
            colCountry.Name = "colCountry";
            colCountry.ReadOnly = true;
            // 
            // colRegistrationType
            // 
            colRegistrationType.DataPropertyName = "RegistrationType";
            colRegistrationType.HeaderText = "Reg Type";
            colRegistrationType.Name = "colRegistrationType";
            colRegistrationType.ReadOnly = true;
            // 
            // colAddress1
            // 
            colAddress1.DataPropertyName = "Address1";
            colAddress1.HeaderText = "Address 1";
            colAddress1.Name = "colAddress1";
            colAddress1.ReadOnly = true;
            // 
            // colAddress2
            // 
            colAddress2.DataPropertyName = "Address2";
            colAddress2.HeaderText = "Address 2";
            colAddress2.Name = "colAddress2";
            colAddress2.ReadOnly = true;
            // 
            // colAddress3
            // 
            colAddress3.DataPropertyName = "Address3";
            colAddress3.HeaderText = "Address 3";
            colAddress3.Name = "colAddress3";
            colAddress3.ReadOnly = true;
            // 
            // pnlMatch
            // 
            pnlMatch.BackColor = Color.White;
            pnlMatch.BorderStyle = BorderStyle.FixedSingle;
            pnlMatch.Controls.Add(tblMatch);
            pnlMatch.Dock = DockStyle.Fill;
            pnlMatch.Location = new Point(626, 0);
            pnlMatch.Margin = new Padding(5, 0, 0, 0);
            pnlMatch.Name = "pnlMatch";
            pnlMatch.Padding = new Padding(10, 8, 10, 10);
            pnlMatch.Size = new Size(446, 460);
            pnlMatch.TabIndex = 1;
            // 
            // tblMatch
            // 
            tblMatch.ColumnCount = 1;
            tblMatch.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblMatch.Controls.Add(lblMatchTitle, 0, 0);
            tblMatch.Controls.Add(tblMatchTools, 0, 1);
            tblMatch.Controls.Add(dgvMismatches, 0, 2);
            tblMatch.Dock = DockStyle.Fill;
            tblMatch.Location = new Point(10, 8);
            tblMatch.Margin = new Padding(0);
            tblMatch.Name = "tblMatch";
            tblMatch.RowCount = 3;
            tblMatch.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            tblMatch.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tblMatch.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tblMatch.Size = new Size(424, 440);
            tblMatch.TabIndex = 0;
            // 
            // lblMatchTitle
            // 
            lblMatchTitle.Dock = DockStyle.Fill;
            lblMatchTitle.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblMatchTitle.ForeColor = Color.FromArgb(52, 58, 64);
            lblMatchTitle.Location = new Point(3, 0);
            lblMatchTitle.Margin = new Padding(3, 0, 3, 0);
            lblMatchTitle.Name = "lblMatchTitle";
            lblMatchTitle.Size = new Size(418, 28);
            lblMatchTitle.TabIndex = 0;
            lblMatchTitle.Text = "Match As Per Tally Ledgers";
            lblMatchTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tblMatchTools
            // 
            tblMatchTools.ColumnCount = 2;
            tblMatchTools.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblMatchTools.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 92F));
            tblMatchTools.Controls.Add(cmbSuspenseCompany, 0, 0);
            tblMatchTools.Controls.Add(btnApplyMapping, 1, 0);
            tblMatchTools.Dock = DockStyle.Fill;
            tblMatchTools.Location = new Point(0, 28);
            tblMatchTools.Margin = new Padding(0);
            tblMatchTools.Name = "tblMatchTools";
            tblMatchTools.RowCount = 1;
            tblMatchTools.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tblMatchTools.Size = new Size(424, 40);
            tblMatchTools.TabIndex = 1;
            // 
            // cmbSuspenseCompany
            // 
            cmbSuspenseCompany.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            cmbSuspenseCompany.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSuspenseCompany.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbSuspenseCompany.FormattingEnabled = true;
            cmbSuspenseCompany.Location = new Point(0, 6);
            cmbSuspenseCompany.Margin = new Padding(0, 3, 6, 3);
            cmbSuspenseCompany.Name = "cmbSuspenseCompany";
            cmbSuspenseCompany.Size = new Size(326, 27);
            cmbSuspenseCompany.TabIndex = 0;
            // 
            // btnApplyMapping
            // 
            btnApplyMapping.BackColor = Color.FromArgb(158, 158, 158);
            btnApplyMapping.Dock = DockStyle.Fill;
            btnApplyMapping.FlatAppearance.BorderSize = 0;
            btnApplyMapping.FlatAppearance.MouseDownBackColor = Color.FromArgb(108, 108, 108);
            btnApplyMapping.FlatAppearance.MouseOverBackColor = Color.FromArgb(133, 133, 133);
            btnApplyMapping.FlatStyle = FlatStyle.Flat;
            btnApplyMapping.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnApplyMapping.ForeColor = Color.White;
            btnApplyMapping.Location = new Point(332, 3);
            btnApplyMapping.Margin = new Padding(0, 3, 0, 3);
            btnApplyMapping.Name = "btnApplyMapping";
            btnApplyMapping.Size = new Size(92, 34);
            btnApplyMapping.TabIndex = 1;
            btnApplyMapping.Text = "Apply";
            btnApplyMapping.UseVisualStyleBackColor = false;
            btnApplyMapping.Click += cmbSuspence_Click;
            // 
            // dgvMismatches
            // 
            dgvMismatches.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvMismatches.Columns.AddRange(new DataGridViewColumn[] { ExcelLedger, TallyLedger });
            dgvMismatches.Dock = DockStyle.Fill;
            dgvMismatches.Location = new Point(0, 68);
            dgvMismatches.Margin = new Padding(0);
            dgvMismatches.Name = "dgvMismatches";
            dgvMismatches.Size = new Size(424, 372);
            dgvMismatches.TabIndex = 2;
            dgvMismatches.CellEndEdit += dgvMismatches_CellEndEdit;
            dgvMismatches.EditingControlShowing += dgvMismatches_EditingControlShowing;
            // 
            // ExcelLedger
            // 
            ExcelLedger.DataPropertyName = "ExcelLedgerName";
            ExcelLedger.HeaderText = "Xls Name";
            ExcelLedger.Name = "ExcelLedger";
            ExcelLedger.ReadOnly = true;
            // 
            // TallyLedger
            // 
            TallyLedger.DataPropertyName = "TallyLedgerName";
            TallyLedger.HeaderText = "Tally Name";
            TallyLedger.Name = "TallyLedger";
            // 
            // tblFooter
            // 
            tblFooter.ColumnCount = 4;
            tblFooter.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            tblFooter.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblFooter.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 170F));
            tblFooter.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            tblFooter.Controls.Add(btnCancle, 0, 0);
            tblFooter.Controls.Add(btnSkip, 2, 0);
            tblFooter.Controls.Add(btnCreate, 3, 0);
            tblFooter.Dock = DockStyle.Fill;
            tblFooter.Location = new Point(14, 594);
            tblFooter.Margin = new Padding(0);
            tblFooter.Name = "tblFooter";
            tblFooter.RowCount = 1;
            tblFooter.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tblFooter.Size = new Size(1072, 56);
            tblFooter.TabIndex = 3;
            // 
            // btnCancle
            // 
            btnCancle.BackColor = Color.FromArgb(158, 158, 158);
            btnCancle.Dock = DockStyle.Fill;
            btnCancle.FlatAppearance.BorderSize = 0;
            btnCancle.FlatAppearance.MouseDownBackColor = Color.FromArgb(108, 108, 108);
            btnCancle.FlatAppearance.MouseOverBackColor = Color.FromArgb(133, 133, 133);
            btnCancle.FlatStyle = FlatStyle.Flat;
            btnCancle.Font = new Font("Segoe UI Semibold", 10.2F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnCancle.ForeColor = Color.White;
            btnCancle.Location = new Point(0, 10);
            btnCancle.Margin = new Padding(0, 10, 0, 10);
            btnCancle.Name = "btnCancle";
            btnCancle.Size = new Size(110, 36);
            btnCancle.TabIndex = 0;
            btnCancle.Text = "Cancel";
            btnCancle.UseVisualStyleBackColor = false;
            btnCancle.Click += btnContinueCancle_Click;
            // 
            // btnSkip
            // 
            btnSkip.BackColor = Color.FromArgb(158, 158, 158);
            btnSkip.Dock = DockStyle.Fill;
            btnSkip.FlatAppearance.BorderSize = 0;
            btnSkip.FlatAppearance.MouseDownBackColor = Color.FromArgb(108, 108, 108);
            btnSkip.FlatAppearance.MouseOverBackColor = Color.FromArgb(133, 133, 133);
            btnSkip.FlatStyle = FlatStyle.Flat;
            btnSkip.Font = new Font("Segoe UI Semibold", 10.2F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnSkip.ForeColor = Color.White;
            btnSkip.Location = new Point(742, 10);
            btnSkip.Margin = new Padding(0, 10, 10, 10);
            btnSkip.Name = "btnSkip";
            btnSkip.Size = new Size(160, 36);
            btnSkip.TabIndex = 1;
            btnSkip.Text = "Skip && Continue";
            btnSkip.UseVisualStyleBackColor = false;
            btnSkip.Click += BtnCreateNotMatched_Click;
            // 
            // btnCreate
            // 
            btnCreate.Dock = DockStyle.Fill;
            btnCreate.Location = new Point(912, 10);
            btnCreate.Margin = new Padding(0, 10, 0, 10);
            btnCreate.Name = "btnCreate";
            btnCreate.Size = new Size(160, 36);
            btnCreate.TabIndex = 2;
            btnCreate.Tag = "5";
            btnCreate.Text = "Next";
            btnCreate.Click += btnContinueWithMatchLedgres_Click;
            // 
            // frmLedgerCreation
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(240, 248, 255);
            ClientSize = new Size(1100, 660);
            Controls.Add(tblRoot);
            MinimumSize = new Size(940, 560);
            Name = "frmLedgerCreation";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Missing Ledger Creation";
            Load += frmLedgerCreation_Load;
            tblRoot.ResumeLayout(false);
            pnlHeader.ResumeLayout(false);
            tblHeader.ResumeLayout(false);
            tblHeader.PerformLayout();
            tblCards.ResumeLayout(false);
            pnlCardCreate.ResumeLayout(false);
            pnlCardCreate.PerformLayout();
            pnlCardMatched.ResumeLayout(false);
            pnlCardMatched.PerformLayout();
            pnlCardTotal.ResumeLayout(false);
            pnlCardTotal.PerformLayout();
            tblContent.ResumeLayout(false);
            pnlCreate.ResumeLayout(false);
            tblCreate.ResumeLayout(false);
            tblCreateTools.ResumeLayout(false);
            tblCreateTools.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dgvLedgers).EndInit();
            pnlMatch.ResumeLayout(false);
            tblMatch.ResumeLayout(false);
            tblMatchTools.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgvMismatches).EndInit();
            tblFooter.ResumeLayout(false);
            ResumeLayout(false);
        }




    
    #endregion
    }
}
