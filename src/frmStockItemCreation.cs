/*
 * Lets the user review stock items that are missing in Tally before they are created, and link
 * spreadsheet names to existing Tally stock items instead. The caller's new-item and mismatch
 * tables are bound to two grids. Linking a mismatch row to a known Tally item removes that name
 * from the new-item table, and clearing the link puts it back from a snapshot taken in the
 * constructor. Links saved per company in a JSON file are loaded on form load, and links from a
 * similarly named company can be re-applied. Next and Skip write the links back to that file; Next
 * also converts the remaining new items to XML and sends them to Tally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ExcelToTally.Properties;

namespace ExcelToTally
{
    /// <summary>
    /// The dialog result is Yes after the links are saved, with or without the Tally push. It is No
    /// on Cancel or when the push throws.
    /// </summary>
    public class frmStockItemCreation : BaseForm
    {
        #region Initialization

        /// <summary>
        /// Returns a copy of only the mismatch rows that got a Tally name. CopyToDataTable throws
        /// on an empty row set, so with no links a new table with no columns is returned instead.
        /// </summary>
        public DataTable MisMatchRecords
        {
            get
            {
                // Check if there are any resolved mappings
                var resolvedMappings = mismatchTable.Select("TallyLedgerName is not null AND TallyLedgerName <> '' ");
                if (resolvedMappings.Length > 0)
                {
                    return resolvedMappings.CopyToDataTable();
                }
                return new DataTable();
            }
        }

        List<TallyItem> tallyItems;
        /// <summary>
        /// newItems and mismatchTable are the tables passed in and are edited in place, until the
        /// reset entry in Apply swaps them for copies. originalNewItems and originalMismatches are
        /// snapshots used to restore single rows and to reset.
        /// </summary>
        DataTable newItems, mismatchTable, originalNewItems, originalMismatches;
        LedgerMismatchData mismatchData;
        /// <summary>
        /// Saved links for the company in use. It is null until a record is loaded, chosen through
        /// Apply, or created on save.
        /// </summary>
        MismatchesByCompany companyMismatches;
        DataTable stockGroups;
        /// <summary>
        /// Group value captured when a Group cell begins editing. CellValueChanged reads it to find
        /// the other rows to rename.
        /// </summary>
        string oldGroupName;
        AccountType selectedAccountType;
        private ExtraInfo extraInformation;
        private string applicableDate;

        /// <summary>
        /// The copies are taken before anything edits the tables, so the snapshots hold the data as
        /// received. The rename at the end applies to the caller's mismatch table itself.
        /// </summary>
        public frmStockItemCreation(DataTable newStockItems, List<TallyItem> tallyStockItems,
            DataTable mismatches, DataTable groups, AccountType accountType, ExtraInfo extraInfo,
            string applicableFromDate)
        {
            #region Setup

            oldGroupName = string.Empty;
            applicableDate = string.Empty;

            InitializeComponent();

            ConfirmBeforeClose = true;

            newItems = newStockItems;
            tallyItems = tallyStockItems;
            originalNewItems = newStockItems.Copy();

            originalMismatches = mismatches.Copy();
            mismatchTable = mismatches;
            mismatchTable.TableName = "TallyMisMatches";

            extraInformation = extraInfo;
            applicableDate = applicableFromDate;
            stockGroups = groups;
            selectedAccountType = accountType;

            #endregion
        }

        private void frmStockItemCreation_Load(object sender, EventArgs e)
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            #region Setup

            Icon = Resources.icon;
            dgvStockItems.AutoGenerateColumns = false;

            // For stock items, Next skips the Tally push. Its click handler is swapped for the
            // skip handler, so it only saves the links and returns Yes, and the separate Skip
            // button is hidden.
            if (selectedAccountType == AccountType.Stock_item)
            {
                btnCreate.Click -= new EventHandler(btnCreate_Click);
                btnCreate.Click += new EventHandler(btnSkip_Click);
                btnSkip.Visible = false;
            }

            lblSelectedCompany.Text = AppInfo.CurrentSelection.CompanyNameFormatted;

            dgvStockItems.DataSource = newItems;

            if (mismatchTable != null)
            {
                dgvMismatches.DataSource = mismatchTable;
            }

            // When Read returns null, an empty store is used instead, so later saves have a
            // Records list to add to.
            mismatchData = JsonManager.Read<LedgerMismatchData>(FilePathManager.GetStockItemMismatchFilePath(), false);
            if (mismatchData == null)
            {
                mismatchData = new LedgerMismatchData();
            }

            // Order matters here: ApplySavedMappings reads the companyMismatches value that
            // LoadSavedMismatches returns.
            companyMismatches = LoadSavedMismatches();

            ApplySavedMappings();

            //Added to show the dropdown properly
            Show();
            Focus();
            Activate();
            BringToFront();

            #endregion
        }

        /// <summary>
        /// Fills the dropdown with the reset entry and every saved company whose name scores at
        /// least 50 against the connected company. It preselects and returns only an exact name
        /// match, so a merely similar company is listed but not applied. With no similar company,
        /// the dropdown and Apply are hidden and null is returned.
        /// </summary>
        MismatchesByCompany LoadSavedMismatches()
        {
            var matchingCompanies = mismatchData.Records
                                    .Where(s => StringHelper.GetMatchPercentage(s.CompanyName,
                                        AppInfo.CurrentSelection.CompanyName) >= 50)
                                    .ToList();

            if (matchingCompanies.Count > 0)
            {
                cmbSuspenseCompany.Items.Add("Disable Suspense Clear");
                foreach (var record in matchingCompanies)
                {
                    cmbSuspenseCompany.Items.Add(record.CompanyName);
                }

                var selectedItem = mismatchData.Records.FirstOrDefault
                                                (s => s.CompanyName == AppInfo.CurrentSelection.CompanyName);

                if (selectedItem != null)
                {
                    cmbSuspenseCompany.SelectedItem = selectedItem.CompanyName;
                    return selectedItem;
                }
            }
            else
            {
                cmbSuspenseCompany.Visible = btnApplyMapping.Visible = false;
            }

            return null;
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted DataTable filter literal. For
        /// example, O'Neil becomes O''Neil; null stays null.
        /// </summary>
        static string EscapeFilterValue(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// ConfirmBeforeClose is cleared first, so the final Close() runs without a confirmation
        /// whichever branch set DialogResult. The links are written to disk before the push, so
        /// they are kept even when the push throws.
        /// </summary>
        void btnCreate_Click(object sender, EventArgs e)
        {
            ConfirmBeforeClose = false;
            try
            {
                SaveMismatchMappings();

                JsonManager.Write(mismatchData, FilePathManager.GetStockItemMismatchFilePath(), false);

                var totalRecords = newItems.Rows.Count;
                // Number of mismatch rows linked to a Tally name, reported alongside the created
                // count in the result dialog.
                var totalMatchingRecords = mismatchTable.CountRowsWithValue("TallyLedgerName");

                var stopWatch = Stopwatch.StartNew();
                var stockItemCreator = new StockItemManagerEx();
                stockItemCreator.ApplicableFromDate = applicableDate;
                // The XML is built from newItems as it stands, so it reflects rows removed by
                // links and groups renamed in the grid.
                var request = new ImportRun
                {
                    AccountType = AccountType.Stock_item,
                    FilePath = extraInformation?.FilePath,
                    RecordCount = totalRecords,
                    RequestXml = stockItemCreator.ConvertToXml(newItems, extraInformation),
                    StartedAt = DateTime.Now
                };

                ImportHistory.PushToTally(request, 600000);

                stopWatch.Stop();
                DialogService.ShowExportResult(
                ExportResult.ForCreation("Stock Item", totalRecords, request.TallyResponse, stopWatch.Elapsed, totalMatchingRecords));

                DialogResult = DialogResult.Yes;
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
                DialogResult = DialogResult.No;
            }
            Close();
        }

        void SaveMismatchMappings()
        {
            // Ends the grid's pending row edit, so the link typed last is in the table that
            // MisMatchRecords filters (Mono's grid does not end it when the grid loses focus).
            BindingContext[mismatchTable].EndCurrentEdit();
            // A similar company's record chosen through Apply stays that company's; the matches
            // go to this company's own record.
            if (companyMismatches?.CompanyName != AppInfo.CurrentSelection.CompanyName)
                companyMismatches = mismatchData.Records.FirstOrDefault(x => x.CompanyName == AppInfo.CurrentSelection.CompanyName);
            if (companyMismatches == null)
            {
                companyMismatches = new MismatchesByCompany();
                mismatchData.Records.Add(companyMismatches);
            }
            companyMismatches.CompanyName = AppInfo.CurrentSelection.CompanyName;

            // Only rows with a Tally name are stored. An entry for the same Excel name is
            // overwritten; otherwise a new one is added. A row whose link was cleared leaves any
            // saved entry as it was. DBNull cells become empty strings through ToString.
            foreach (DataRow record in mismatchTable.Rows)
            {
                var newRecord = new MismatchRecord();
                newRecord.TallyLedgerName = record["TallyLedgerName"].ToString();
                newRecord.ExcelLedgerName = record["ExcelLedgerName"].ToString();

                if (!string.IsNullOrEmpty(newRecord.TallyLedgerName))
                {
                    var existingRecord = companyMismatches.Records.FirstOrDefault(x => x.ExcelLedgerName == newRecord.ExcelLedgerName);

                    if (existingRecord != null)
                    {
                        existingRecord.TallyLedgerName = newRecord.TallyLedgerName;
                    }
                    else
                    {
                        companyMismatches.Records.Add(newRecord);
                    }
                }
            }
        }

        /// <summary>
        /// DialogResult is set to No, and ConfirmBeforeClose is left as it was.
        /// </summary>
        void btnCancle_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            Close();
        }

        /// <summary>
        /// Group suggestions come from the first column of stockGroups, and any other column keeps
        /// the plain editor. Failures only go to the debug log, so editing still works without
        /// suggestions.
        /// </summary>
        void dgvStockItems_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                if (dgvStockItems.CurrentCell.ColumnIndex != dgvStockItems.Columns["colGroup"].Index) return;
                TextBox editControl = e.Control as TextBox;
                editControl.SelectAll();
                SearchSuggestionPopup.AttachTo(editControl, stockGroups.GetFirstColumnValues());
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to set auto complete source for groups textbox", LogLevel.Debug);
            }
        }

        /// <summary>
        /// An empty box removes the filter; otherwise Name is matched as "contains", e.g. 'rod'
        /// gives [Name] LIKE '%rod%'. The grid is rebound to the table's DefaultView.
        /// </summary>
        void txtSearch_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (newItems != null)
                {
                    //Search an item based on name 
                    string filter = string.Empty;

                    if (!string.IsNullOrEmpty(txtSearch.Text))
                    {
                        filter = "[Name] LIKE '%" + EscapeFilterValue(txtSearch.Text) + "%'";
                    }

                    DataView dv = newItems.DefaultView;
                    dv.RowFilter = filter;
                    dgvStockItems.DataSource = dv;
                }

            }
            catch (Exception ex)
            {
                DialogService.ShowInfo(ex.ToString());
            }
        }

        /// <summary>
        /// This runs before the new value is committed, so oldGroupName holds the value that
        /// CellValueChanged needs to find the other rows that shared it.
        /// </summary>
        void dgvStockItems_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {

            try
            {
                //Store old Group value
                if (e.ColumnIndex >= 0 && dgvStockItems.Columns[e.ColumnIndex].DataPropertyName == "Group")
                {
                    //Existing name
                    oldGroupName = Convert.ToString(dgvStockItems.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to capture old group value", LogLevel.Debug);
            }

        }

        void dgvStockItems_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            //If applay to all group is checked then update all items belonging to that Old Group
            try
            {
                // Negative indexes come from header cells and are ignored.
                if (newItems == null || e.RowIndex < 0 || e.ColumnIndex < 0)
                {
                    return;
                }

                // Example: oldGroupName is 'Raw' and the user types 'Metals'. Every row whose
                // Group is 'Raw', limited to rows passing the current search, gets 'Metals'. The
                // edited row already holds the new value, so the filter does not match it.
                if (chkApplyToAll.Checked && dgvStockItems.Columns[e.ColumnIndex].DataPropertyName == "Group")
                {
                    //New Name
                    string newGroupName = Convert.ToString(dgvStockItems.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);

                    //Filter old name
                    string filter = "[Group] = '" + oldGroupName.Replace("'", "''") + "'";

                    if (!string.IsNullOrEmpty(txtSearch.Text))
                    {
                        filter += " AND [Name] LIKE '%" + EscapeFilterValue(txtSearch.Text) + "%'";
                    }

                    foreach (DataRow row in newItems.Select(filter))
                    {
                        row["Group"] = newGroupName;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Stores the links the same way as Next, but builds no XML and does not contact Tally.
        /// </summary>
        void btnSkip_Click(object sender, EventArgs e)
        {
            SaveMismatchMappings();

            JsonManager.Write(mismatchData, FilePathManager.GetStockItemMismatchFilePath(), false);

            //No need to send message and show progress bar for skip button
            ConfirmBeforeClose = false;
            DialogResult = DialogResult.Yes;
            Close();
        }

        /// <summary>
        /// Suggestions come from the Tally stock item names. Only the Tally Name column is
        /// editable, so this runs for that column.
        /// </summary>
        void dgvMismatches_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                // Source for Stock Item column in Mismatch
                TextBox editControl = e.Control as TextBox;
                editControl.SelectAll();
                SearchSuggestionPopup.AttachTo(editControl, tallyItems.Select(stockItem => stockItem.Name));
            }
            catch (Exception exception)
            {
                Logger.LogException(exception, "Failed to set auto complete source for stock items textbox", LogLevel.Debug);
            }
        }

        /// <summary>
        /// Keeps newItems in step with one edited link.
        /// </summary>
        void dgvMismatches_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                var mismatchRow = dgvMismatches.Rows[e.RowIndex];

                string tallyName = Convert.ToString(mismatchRow.Cells["TallyLedger"].Value);
                string excelName = Convert.ToString(mismatchRow.Cells["ExcelLedger"].Value);

                // The lookup is an exact, case-sensitive match against tallyItems. A known name
                // removes the first new-item row with that Excel name, since that item no longer
                // needs creating.
                if (!string.IsNullOrEmpty(tallyName))
                {
                    var tallyItem = tallyItems.FirstOrDefault(x => x.Name == tallyName);

                    if (tallyItem == null)
                    {
                        // The rejected name is blanked, and the row is handled as one with no
                        // match below.
                        mismatchRow.Cells[e.ColumnIndex].Value = string.Empty;
                        tallyName = string.Empty;
                    }
                    else
                    {
                        //Remove from the Stock item list
                        DataRow[] matchingRows = newItems.Select("Name='" + EscapeFilterValue(excelName) + "'");
                        if (matchingRows.Length > 0)
                        {
                            newItems.Rows.Remove(matchingRows[0]);
                        }
                    }
                }
                // The name is restored only when absent, so repeated clears add no duplicates.
                // Non-null values come from the constructor snapshot; without a snapshot row, only
                // Name is set. Example: linking 'Steel Rod' to 'MS Rod' removes it, and clearing
                // the link brings it back with its original Group and Unit.
                if (string.IsNullOrEmpty(tallyName) && !string.IsNullOrEmpty(excelName) &&
                    (newItems.Select("Name='" + EscapeFilterValue(excelName) + "'").Length == 0))
                {
                    // Check a corresponding ledger from the Stock items in Excel
                    DataRow[] originalRows = originalNewItems.Select("Name='" + EscapeFilterValue(excelName) + "'");
                    //Add to the Stock item list
                    DataRow newRow = newItems.NewRow();
                    newRow["Name"] = excelName;

                    if (originalRows.Length > 0)
                    {
                        foreach (DataColumn column in newItems.Columns)
                        {
                            if (column.ColumnName != "Name" &&
                                originalRows[0].Table.Columns.Contains(column.ColumnName) &&
                                originalRows[0][column.ColumnName] != DBNull.Value)
                            {
                                newRow[column.ColumnName] = originalRows[0][column.ColumnName];
                            }
                        }
                    }
                    newItems.Rows.Add(newRow);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to process stock item mapping", LogLevel.Warning);
            }
        }

        /// <summary>
        /// The first pass copies each saved Tally name into the first mismatch row with the same
        /// Excel name; saved entries with no such row are ignored. The second pass removes, for
        /// every linked row, the first matching row from newItems. Unlike CellEndEdit, saved names
        /// are not checked against tallyItems. Links already in the table stay unless a saved entry
        /// overwrites them.
        /// </summary>
        void ApplySavedMappings()
        {
            if (companyMismatches == null)
            {
                return;
            }

            foreach (MismatchRecord record in companyMismatches.Records)
            {
                var matchingRows = mismatchTable.Select("ExcelLedgerName='" + EscapeFilterValue(record.ExcelLedgerName) + "'");

                if (matchingRows.Length > 0)
                {
                    matchingRows[0]["TallyLedgerName"] = record.TallyLedgerName;
                }
            }

            foreach (DataRow row in mismatchTable.Rows)
            {
                if (!string.IsNullOrEmpty(row["TallyLedgerName"].ToString()))
                {
                    DataRow[] itemRows = newItems.Select("Name='" + EscapeFilterValue(row["ExcelLedgerName"].ToString()) + "'");
                    if (itemRows.Length > 0)
                    {
                        newItems.Rows.Remove(itemRows[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Choosing the reset entry drops every link and every removed row, including links typed
        /// by hand.
        /// </summary>
        void btnApplyMapping_Click(object sender, EventArgs e)
        {
            try
            {
                if (cmbSuspenseCompany.SelectedItem.ToString() == "Disable Suspense Clear")
                {
                    // Restores pre-mapping snapshots by replacing the fields; the grids are rebound
                    // because the fields now point to new tables.
                    mismatchTable = originalMismatches.Copy();
                    // From here on, newItems no longer refers to the table passed to the
                    // constructor.
                    newItems = originalNewItems.Copy();
                    dgvStockItems.DataSource = newItems;
                    dgvMismatches.DataSource = mismatchTable;
                }
                else
                {
                    // First throws if no saved company has this exact name; the catch below passes
                    // that exception to ErrorHandler.
                    var selectedRecord = mismatchData.Records.First(s => s.CompanyName == cmbSuspenseCompany.SelectedItem.ToString());
                    companyMismatches = selectedRecord;
                    ApplySavedMappings();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }
        #endregion

        #region Controls

        /// <summary>
        /// Releases the designer components, then the base form's resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-created controls. The colGroup column is looked up by name in
        /// dgvStockItems_EditingControlShowing, and the TallyLedger and ExcelLedger columns in
        /// dgvMismatches_CellEndEdit.
        /// </summary>
        PrimaryButton btnCreate;
        Button btnCancle;
        CheckBox chkApplyToAll;
        Label label2;
        TextBox txtSearch;
        GroupBox groupBox1;
        Label lblSelectedCompany;
        Label label3;
        Button btnSkip;
        Grid dgvMismatches;
        GroupBox groupBox2;
        Label label5;
        Button btnApplyMapping;
        DataGridViewTextBoxColumn ExcelLedger;
        DataGridViewTextBoxColumn TallyLedger;
        ComboBox cmbSuspenseCompany;
        DataGridViewTextBoxColumn colItemName;
        DataGridViewTextBoxColumn colGroup;
        DataGridViewTextBoxColumn colUnit;
        DataGridViewTextBoxColumn colHSN;
        DataGridViewTextBoxColumn colRate;
        private Grid dgvStockItems;
        private System.ComponentModel.IContainer components;
        private Label label4;
        private Label label1;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox groupBox3;

        /// <summary>
        /// Builds the layout: the item grid, search box and buttons on the left, and the link grid
        /// with the company dropdown on the right, in a two-column table. The columns bind by
        /// DataPropertyName to Name, Group, Unit, HSN and Rate, and to ExcelLedgerName and
        /// TallyLedgerName; Name and the Excel names are read-only. Escape triggers Cancel through
        /// CancelButton, and Apply to All starts checked.
        /// </summary>
        void InitializeComponent()
        {
            btnCreate = new PrimaryButton();
            btnCancle = new Button();
            chkApplyToAll = new CheckBox();
            label2 = new Label();
            txtSearch = new TextBox();
            groupBox1 = new GroupBox();
            lblSelectedCompany = new Label();
            label3 = new Label();
            label1 = new Label();
            btnSkip = new Button();
            dgvMismatches = new Grid();
            ExcelLedger = new DataGridViewTextBoxColumn();
            TallyLedger = new DataGridViewTextBoxColumn();
            groupBox2 = new GroupBox();
            label5 = new Label();
            cmbSuspenseCompany = new ComboBox();
            btnApplyMapping = new Button();
            colItemName = new DataGridViewTextBoxColumn();
            colGroup = new DataGridViewTextBoxColumn();
            colUnit = new DataGridViewTextBoxColumn();
            colHSN = new DataGridViewTextBoxColumn();
            colRate = new DataGridViewTextBoxColumn();
            dgvStockItems = new Grid();
            label4 = new Label();
            tableLayoutPanel1 = new TableLayoutPanel();
            groupBox3 = new GroupBox();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dgvMismatches)).BeginInit();
            groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dgvStockItems)).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            groupBox3.SuspendLayout();
            SuspendLayout();
            // 
            // btnCreate
            // 
            btnCreate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCreate.ImageAlign = ContentAlignment.MiddleLeft;
            btnCreate.Location = new Point(360, 355);
            btnCreate.Margin = new Padding(3, 2, 3, 2);
            btnCreate.Name = "btnCreate";
            btnCreate.Size = new Size(149, 36);
            btnCreate.TabIndex = 9;
            btnCreate.Tag = "5";
            btnCreate.Text = "Next";
            btnCreate.Click += new EventHandler(btnCreate_Click);
            // 
            // btnCancle
            // 
            btnCancle.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnCancle.DialogResult = DialogResult.Cancel;
            btnCancle.Font = new Font("Segoe UI Symbol", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnCancle.Location = new Point(6, 355);
            btnCancle.Margin = new Padding(3, 2, 3, 2);
            btnCancle.Name = "btnCancle";
            btnCancle.Size = new Size(78, 36);
            btnCancle.TabIndex = 10;
            btnCancle.Text = "Cancel";
            btnCancle.UseVisualStyleBackColor = true;
            btnCancle.Click += new EventHandler(btnCancle_Click);
            // 
            // chkApplyToAll
            // 
            chkApplyToAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            chkApplyToAll.AutoSize = true;
            chkApplyToAll.Checked = true;
            chkApplyToAll.CheckState = CheckState.Checked;
            chkApplyToAll.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkApplyToAll.Location = new Point(400, 28);
            chkApplyToAll.Margin = new Padding(3, 4, 3, 4);
            chkApplyToAll.Name = "chkApplyToAll";
            chkApplyToAll.Size = new Size(99, 23);
            chkApplyToAll.TabIndex = 14;
            chkApplyToAll.Text = "Apply to All";
            chkApplyToAll.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.BackColor = SystemColors.Control;
            label2.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label2.ForeColor = Color.Black;
            label2.Location = new Point(7, 28);
            label2.Margin = new Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new Size(49, 19);
            label2.TabIndex = 13;
            label2.Text = "Search";
            // 
            // txtSearch
            // 
            txtSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtSearch.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtSearch.Location = new Point(63, 24);
            txtSearch.Margin = new Padding(3, 4, 3, 4);
            txtSearch.Name = "txtSearch";
            txtSearch.Size = new Size(331, 26);
            txtSearch.TabIndex = 12;
            txtSearch.TextChanged += new EventHandler(txtSearch_TextChanged);
            // 
            // groupBox1
            // 
            groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox1.Controls.Add(lblSelectedCompany);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(label1);
            groupBox1.Location = new Point(12, 0);
            groupBox1.Margin = new Padding(3, 4, 3, 4);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new Padding(3, 4, 3, 4);
            groupBox1.Size = new Size(1044, 44);
            groupBox1.TabIndex = 17;
            groupBox1.TabStop = false;
            // 
            // lblSelectedCompany
            // 
            lblSelectedCompany.AutoSize = true;
            lblSelectedCompany.Font = new Font("Segoe UI", 10.8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblSelectedCompany.ForeColor = Color.FromArgb(33, 150, 243);
            lblSelectedCompany.Location = new Point(170, 16);
            lblSelectedCompany.Margin = new Padding(4, 0, 4, 0);
            lblSelectedCompany.Name = "lblSelectedCompany";
            lblSelectedCompany.Size = new Size(30, 20);
            lblSelectedCompany.TabIndex = 9;
            lblSelectedCompany.Text = "NA";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.BackColor = SystemColors.Control;
            label3.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label3.ForeColor = Color.Black;
            label3.Location = new Point(11, 17);
            label3.Margin = new Padding(4, 0, 4, 0);
            label3.Name = "label3";
            label3.Size = new Size(144, 17);
            label3.TabIndex = 4;
            label3.Text = "Connected Company -";
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label1.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label1.ForeColor = Color.FromArgb(108, 117, 125);
            label1.Location = new Point(299, 15);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new Size(738, 25);
            label1.TabIndex = 21;
            label1.Text = "You can match the below stock items according to Tally, software will automatically save it for your next use.";
            // 
            // btnSkip
            // 
            btnSkip.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSkip.DialogResult = DialogResult.Cancel;
            btnSkip.Font = new Font("Segoe UI Symbol", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnSkip.Location = new Point(215, 355);
            btnSkip.Margin = new Padding(3, 2, 3, 2);
            btnSkip.Name = "btnSkip";
            btnSkip.Size = new Size(139, 36);
            btnSkip.TabIndex = 18;
            btnSkip.Text = "Skip && Continue";
            btnSkip.UseVisualStyleBackColor = true;
            btnSkip.Click += new EventHandler(btnSkip_Click);
            // 
            // dgvMismatches
            // 
            dgvMismatches.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvMismatches.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvMismatches.Columns.AddRange(new DataGridViewColumn[] { ExcelLedger, TallyLedger });
            dgvMismatches.Location = new Point(7, 75);
            dgvMismatches.Margin = new Padding(4, 5, 4, 5);
            dgvMismatches.Name = "dgvMismatches";
            dgvMismatches.Size = new Size(502, 317);
            dgvMismatches.TabIndex = 19;
            dgvMismatches.CellEndEdit += new DataGridViewCellEventHandler(dgvMismatches_CellEndEdit);
            dgvMismatches.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dgvMismatches_EditingControlShowing);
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
            // groupBox2
            // 
            groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBox2.Controls.Add(label5);
            groupBox2.Controls.Add(cmbSuspenseCompany);
            groupBox2.Controls.Add(btnApplyMapping);
            groupBox2.Controls.Add(dgvMismatches);
            groupBox2.Location = new Point(525, 4);
            groupBox2.Margin = new Padding(3, 4, 3, 4);
            groupBox2.Name = "groupBox2";
            groupBox2.Padding = new Padding(3, 4, 3, 4);
            groupBox2.Size = new Size(516, 401);
            groupBox2.TabIndex = 20;
            groupBox2.TabStop = false;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.ForeColor = Color.FromArgb(52, 58, 64);
            label5.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label5.Location = new Point(1, 6);
            label5.Name = "label5";
            label5.Size = new Size(241, 21);
            label5.TabIndex = 22;
            label5.Text = "Match As Per Tally Stock Items";
            // 
            // cmbSuspenseCompany
            // 
            cmbSuspenseCompany.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSuspenseCompany.Font = new Font("Segoe UI", 11F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbSuspenseCompany.FormattingEnabled = true;
            cmbSuspenseCompany.Location = new Point(7, 37);
            cmbSuspenseCompany.Margin = new Padding(3, 5, 3, 5);
            cmbSuspenseCompany.Name = "cmbSuspenseCompany";
            cmbSuspenseCompany.Size = new Size(252, 28);
            cmbSuspenseCompany.TabIndex = 28;
            // 
            // btnApplyMapping
            // 
            btnApplyMapping.Font = new Font("Segoe UI Symbol", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnApplyMapping.Location = new Point(265, 37);
            btnApplyMapping.Margin = new Padding(3, 2, 3, 2);
            btnApplyMapping.Name = "btnApplyMapping";
            btnApplyMapping.Size = new Size(79, 29);
            btnApplyMapping.TabIndex = 23;
            btnApplyMapping.Text = "Apply";
            btnApplyMapping.UseVisualStyleBackColor = true;
            btnApplyMapping.Click += new EventHandler(btnApplyMapping_Click);
            // 
            // colItemName
            // 
            colItemName.DataPropertyName = "Name";
            colItemName.HeaderText = "Name";
            colItemName.Name = "colItemName";
            colItemName.ReadOnly = true;
            // 
            // colGroup
            // 
            colGroup.DataPropertyName = "Group";
            colGroup.HeaderText = "Group";
            colGroup.Name = "colGroup";
            // 
            // colUnit
            // 
            colUnit.DataPropertyName = "Unit";
            colUnit.HeaderText = "Unit";
            colUnit.Name = "colUnit";
            // 
            // colHSN
            // 
            colHSN.DataPropertyName = "HSN";
            colHSN.HeaderText = "HSN";
            colHSN.Name = "colHSN";
            // 
            // colRate
            // 
            colRate.DataPropertyName = "Rate";
            colRate.HeaderText = "Tax Rate";
            colRate.Name = "colRate";
            // 
            // dgvStockItems
            // 
            dgvStockItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvStockItems.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            dgvStockItems.Columns.AddRange(new DataGridViewColumn[] { colItemName, colGroup, colUnit, colHSN, colRate });
            dgvStockItems.Location = new Point(7, 58);
            dgvStockItems.Margin = new Padding(4, 5, 4, 5);
            dgvStockItems.Name = "dgvStockItems";
            dgvStockItems.Size = new Size(505, 290);
            dgvStockItems.TabIndex = 0;
            dgvStockItems.CellBeginEdit += new DataGridViewCellCancelEventHandler(dgvStockItems_CellBeginEdit);
            dgvStockItems.CellValueChanged += new DataGridViewCellEventHandler(dgvStockItems_CellValueChanged);
            dgvStockItems.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dgvStockItems_EditingControlShowing);
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.ForeColor = Color.FromArgb(52, 58, 64);
            label4.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label4.Location = new Point(3, 6);
            label4.Name = "label4";
            label4.Size = new Size(183, 21);
            label4.TabIndex = 21;
            label4.Text = "Create New Stock Item";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Controls.Add(groupBox3, 0, 0);
            tableLayoutPanel1.Controls.Add(groupBox2, 1, 0);
            tableLayoutPanel1.Location = new Point(12, 51);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Size = new Size(1044, 409);
            tableLayoutPanel1.TabIndex = 30;
            // 
            // groupBox3
            // 
            groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBox3.Controls.Add(label2);
            groupBox3.Controls.Add(txtSearch);
            groupBox3.Controls.Add(label4);
            groupBox3.Controls.Add(chkApplyToAll);
            groupBox3.Controls.Add(btnSkip);
            groupBox3.Controls.Add(btnCancle);
            groupBox3.Controls.Add(dgvStockItems);
            groupBox3.Controls.Add(btnCreate);
            groupBox3.Location = new Point(3, 3);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(516, 403);
            groupBox3.TabIndex = 31;
            groupBox3.TabStop = false;
            // 
            // frmStockItemCreation
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancle;
            ClientSize = new Size(1060, 470);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(groupBox1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(4, 5, 4, 5);
            Name = "frmStockItemCreation";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Missing Stock Item Creation";
            WindowState = FormWindowState.Maximized;
            Load += new EventHandler(frmStockItemCreation_Load);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(dgvMismatches)).EndInit();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(dgvStockItems)).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
