/*
 * This form edits a table of rules that pair a narration keyword with a ledger name and an
 * optional voucher type, and shows for each row the keyword's match count against the bank
 * statement passed in. The constructor builds suspenseTable from saved entities, or as an empty
 * schema, and fills Count for every row. Load binds the grid and only then starts change tracking.
 * Editing a narration cell queues a recount, and ledger and voucher cells get autocomplete from
 * the first column of their lookup tables. File import runs browse, column mapping, processing and
 * then appending rows. Apply turns the table back into entities in List and closes with
 * DialogResult.Yes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// AI Bank Suspense grid.
    /// Columns: Count (read-only, = number of Bank Statement Description values
    /// containing the narration keyword), Narration Keyword, Ledger Name,
    /// Voucher Type (optional).
    /// </summary>
    public class frmAlBankSuspense : BaseForm
    {
        /// <summary>
        /// Lookup tables for autocomplete. Only their first column's values are offered as
        /// suggestions.
        /// </summary>
        private readonly DataTable ledgerTable;
        private readonly DataTable voucherTable;
        /// <summary>
        /// The grid's data source and the only store of edits. It is not readonly because the
        /// constructor may replace the empty schema with a table built from saved entries.
        /// </summary>
        private DataTable suspenseTable;
        /// <summary>
        /// Passed unchanged to every CountNarrationMatches call, so all Count values are measured
        /// against this one statement.
        /// </summary>
        private readonly DataTable bankStatementTable;
        /// <summary>
        /// An empty string means no file is chosen. The Import button is enabled when a file is
        /// picked and disabled again by ResetImportControls.
        /// </summary>
        private string selectedFilePath;
        private List<BankSuspenseAiEntity> list;

        private IContainer components;
        private Grid dgvBankSuspense;
        private PrimaryButton btnApply;
        private Button btnDeleteSelected;
        private Panel panelImport;
        private GroupBox grpImport;
        private Button btnDownloadSample;
        private Button btnMapColumnsImport;
        private Label lblSelectedFile;
        private Button btnBrowseFile;
        private Label lblImportTitle;
        private DataGridViewTextBoxColumn colCount;
        private DataGridViewTextBoxColumn colNarrationKeyword;
        private DataGridViewTextBoxColumn colLedgerName;
        private DataGridViewTextBoxColumn colVoucherSelect;

        /// <summary>
        /// Set only in btnApply_Click. If the form closes any other way, it keeps its default null.
        /// The constructor parameter of the same name shadows the field and never assigns it.
        /// </summary>
        public List<BankSuspenseAiEntity> List
        {
            get { return list; }
            private set { list = value; }
        }

        /// <summary>
        /// Creates the form.
        /// list = previously saved AI entries (optional).
        /// bankStatement = the Bank Statement sheet data used for the match counts.
        /// </summary>
        public frmAlBankSuspense(
            DataTable ledger,
            DataTable voucher,
            List<BankSuspenseAiEntity> list,
            DataTable bankStatement)
        {
            InitializeComponent();
            selectedFilePath = string.Empty;
            ledgerTable = ledger;
            voucherTable = voucher;
            bankStatementTable = bankStatement;
            // The schema table is used when no saved list is given, so the grid still binds to the
            // expected columns.
            suspenseTable = AiBankSuspenseHelper.GetSchema();

            if (list != null)
            {
                suspenseTable = AiBankSuspenseHelper.GetTable(list);
                foreach (DataRow row in suspenseTable.Rows)
                {
                    // Count is recomputed for each loaded row here. A DBNull keyword becomes an
                    // empty string through ToString.
                    row["Count"] = BankSuspenseTable.CountNarrationMatches(bankStatementTable, row["NarrationKeyword"]?.ToString());
                }
            }
        }

        private void frmAlBankSuspense_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = Properties.Resources.icon;
                dgvBankSuspense.DataSource = suspenseTable;
                // Handlers are attached only after binding. That way the Count values written in
                // the constructor do not mark the form as changed.
                AttachChangeTracking();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void AttachChangeTracking()
        {
            suspenseTable.RowChanged += new DataRowChangeEventHandler(SuspenseTable_RowChanged);
            // Deletes use the same handler as changes. So any add, edit, delete, or Count refresh
            // sets ConfirmBeforeClose.
            suspenseTable.RowDeleted += new DataRowChangeEventHandler(SuspenseTable_RowChanged);
        }

        private void SuspenseTable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // ConfirmBeforeClose stays true until btnApply_Click clears it just before closing.
            ConfirmBeforeClose = true;
        }

        /// <summary>
        /// Only TextBox editors are handled; any other editing control returns at once.
        /// </summary>
        private void dgvBankSuspense_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                TextBox editor = e.Control as TextBox;
                if (editor == null)
                {
                    return;
                }

                // Selecting all lets typing replace the whole cell value.
                editor.SelectAll();

                DataTable source = GetSuggestionSource();
                if (source == null)
                {
                    // The grid reuses one TextBox editor across cells of text columns. Detaching
                    // here stops ledger or voucher suggestions from carrying over into the Count
                    // or narration columns.
                    SearchSuggestionPopup.DetachCurrentEditor();
                    return;
                }

                SearchSuggestionPopup.AttachTo(editor, DataColumnHelper.GetFirstColumnValues(source));
            }
            catch (Exception ex)
            {
                // A failure only logs a warning. The cell stays editable without suggestions.
                Logger.LogException(ex, "Failed to attach autocomplete suggestions", LogLevel.Warning);
            }
        }

        private DataTable GetSuggestionSource()
        {
            DataGridViewCell cell = dgvBankSuspense.CurrentCell;
            if (cell == null)
            {
                return null;
            }

            // The choice is made by column Name, not index. These strings must match the Name
            // values set in InitializeComponent.
            string columnName = dgvBankSuspense.Columns[cell.ColumnIndex].Name;
            if (columnName == "VoucherSelect") return voucherTable;
            if (columnName == "LedgerName") return ledgerTable;
            return null;
        }

        private void dgvBankSuspense_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only narration edits change the count, so edits to other columns and header events
            // are ignored.
            if (e.RowIndex < 0 || !IsNarrationColumn(e.ColumnIndex))
            {
                return;
            }

            // The recount is queued to run after this handler returns, not written to the bound
            // row while the grid is still raising CellValueChanged. The row index is captured now,
            // so RefreshCount checks it again.
            BeginInvoke(new Action(() => RefreshCount(e.RowIndex)));
        }

        private bool IsNarrationColumn(int columnIndex)
        {
            return columnIndex >= 0 && dgvBankSuspense.Columns[columnIndex].Name == "NarrationKeyword";
        }

        private void RefreshCount(int rowIndex)
        {
            try
            {
                // By the time the queued call runs, rows may have been deleted, so an out-of-range
                // index is dropped silently.
                if (rowIndex < 0 || rowIndex >= dgvBankSuspense.Rows.Count)
                {
                    return;
                }

                DataRowView rowView = dgvBankSuspense.Rows[rowIndex].DataBoundItem as DataRowView;
                // Rows without a DataRowView behind them have nothing to update.
                if (rowView == null)
                {
                    return;
                }

                string keyword = rowView.Row["NarrationKeyword"]?.ToString();
                // Writing Count raises RowChanged, so a recount alone also sets
                // ConfirmBeforeClose.
                rowView.Row["Count"] = BankSuspenseTable.CountNarrationMatches(bankStatementTable, keyword);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to refresh the narration match count", LogLevel.Warning);
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // Commits any cell still in edit mode, and any pending new row, so its value is in
            // suspenseTable before the entities are built.
            dgvBankSuspense.EndEdit();
            BindingContext[suspenseTable].EndCurrentEdit();
            // GetEntity converts whatever rows remain in suspenseTable after deletions and
            // imports.
            List = AiBankSuspenseHelper.GetEntity(suspenseTable);
            // Cleared first so the Close below does not prompt about unsaved changes.
            ConfirmBeforeClose = false;
            DialogResult = DialogResult.Yes;
            Close();
        }

        private void btnDeleteSelected_Click(object sender, EventArgs e)
        {
            // SelectedRows holds only fully selected rows. If just cells are selected, the list is
            // empty and the message is shown.
            List<DataRow> rows = GetSelectedRows();
            if (rows.Count == 0)
            {
                MessageBox.Show("Please select at least one record to delete.", "No Selection",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            DeleteRows(rows);
        }

        private void dgvBankSuspense_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete is ignored while a cell is being edited, so the key still removes text inside
            // the editor.
            if (e.KeyCode != Keys.Delete || dgvBankSuspense.IsCurrentCellInEditMode)
            {
                return;
            }

            List<DataRow> rows = GetSelectedRows();
            if (rows.Count == 0)
            {
                return;
            }

            // The key is marked handled only when rows will be deleted. Otherwise the grid's
            // default handling goes ahead.
            e.Handled = true;
            DeleteRows(rows);
        }

        private void DeleteRows(List<DataRow> rows)
        {
            try
            {
                // The default button is No, so pressing Enter does not delete.
                var answer = MessageBox.Show(string.Format("Are you sure want to delete {0} selected record(s)?", rows.Count),
                    "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (answer != DialogResult.Yes)
                {
                    return;
                }

                foreach (DataRow row in rows)
                {
                    // Each Remove raises RowDeleted, which sets ConfirmBeforeClose through the
                    // shared handler.
                    suspenseTable.Rows.Remove(row);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private List<DataRow> GetSelectedRows()
        {
            var rows = new List<DataRow>();
            foreach (DataGridViewRow gridRow in dgvBankSuspense.SelectedRows)
            {
                // The grid's placeholder row for new entries has no data row to delete, so it is
                // skipped.
                if (!gridRow.IsNewRow)
                {
                    DataRowView rowView = gridRow.DataBoundItem as DataRowView;
                    if (rowView != null)
                    {
                        rows.Add(rowView.Row);
                    }
                }
            }

            return rows;
        }

        private void btnBrowseFile_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    // The Excel filter is listed first, so it is the one the dialog starts on.
                    dialog.Filter = "Excel Files|*.xlsx;*.xls|CSV Files|*.csv|All Supported|*.xlsx;*.xls;*.csv";
                    dialog.Title = "Select Bank Suspense Import File";
                    dialog.RestoreDirectory = true;

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        selectedFilePath = dialog.FileName;
                        lblSelectedFile.Text = Path.GetFileName(selectedFilePath);
                        lblSelectedFile.ForeColor = Color.FromArgb(33, 37, 41);
                        // This is the only place the Import button is enabled.
                        btnMapColumnsImport.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void btnMapColumnsImport_Click(object sender, EventArgs e)
        {
            try
            {
                // This guard covers any call made while no file is selected.
                if (string.IsNullOrEmpty(selectedFilePath))
                {
                    MessageBox.Show("Please select a file first.", "No File Selected",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                List<string> headers = GenericImportHelper.ReadFileHeaders(selectedFilePath);
                if (headers == null || headers.Count == 0)
                {
                    MessageBox.Show("Unable to read headers from the selected file. Please ensure the file is valid and contains data.",
                        "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Field keys match suspenseTable column names. Narration keyword and ledger name
                // are flagged required (true), and voucher type is flagged optional (false).
                List<ImportFieldDefinition> fields = new List<ImportFieldDefinition>
                {
                    new ImportFieldDefinition("NarrationKeyword", "Narration Keyword", true, 50)
                    {
                        AutoMapKeywords = new List<string> { "narration", "keyword", "description", "text" }
                    },
                    new ImportFieldDefinition("LedgerName", "Ledger Name", true, 50)
                    {
                        AutoMapKeywords = new List<string> { "ledger", "account", "ledgername", "name" }
                    },
                    new ImportFieldDefinition("VoucherSelect", "Voucher Type", false, 50)
                    {
                        AutoMapKeywords = new List<string> { "voucher", "type", "vouchertype", "transaction" }
                    }
                };

                using (frmGenericColumnMapping mappingForm = new frmGenericColumnMapping(
                    "Bank Suspense Column Mapping", selectedFilePath, headers, fields))
                {
                    if (mappingForm.ShowDialog() == DialogResult.OK)
                    {
                        ProcessImport(mappingForm.Mapping);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void ProcessImport(GenericColumnMapping mapping)
        {
            try
            {
                // The first pass passes false. If duplicates appear, Yes reruns with true, No
                // keeps this first result, and Cancel returns without showing any results.
                GenericImportResult result = BankSuspenseImportProcessor.ProcessBankSuspenseImport(selectedFilePath, mapping, false);

                if (result.DuplicateKeys.Count > 0)
                {
                    string msg = $"Found {result.DuplicateKeys.Count} duplicate narration keywords:\n\n" +
                                string.Join("\n", result.DuplicateKeys.Take(5));
                    if (result.DuplicateKeys.Count > 5)
                    {
                        msg += $"\n... and {result.DuplicateKeys.Count - 5} more";
                    }
                    msg += "\n\nDo you want to overwrite existing records?";

                    DialogResult overwriteResult = MessageBox.Show(msg, "Duplicate Records Found",
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    if (overwriteResult == DialogResult.Yes)
                    {
                        result = BankSuspenseImportProcessor.ProcessBankSuspenseImport(selectedFilePath, mapping, true);
                    }
                    else if (overwriteResult == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                ShowImportResults(result);

                // Rows are added only when the import succeeded and imported at least one record.
                if (result.Success && result.SuccessfulImports > 0)
                {
                    // If "ImportedRecords" is missing or is not a List<BankSuspenseAiEntity>, an
                    // empty list is used. Nothing is added, but the controls are still reset.
                    var imported = result.CustomData.ContainsKey("ImportedRecords")
                        ? (result.CustomData["ImportedRecords"] as List<BankSuspenseAiEntity> ?? new List<BankSuspenseAiEntity>())
                        : new List<BankSuspenseAiEntity>();
                    AddImportedRecords(imported);
                    // After a successful import, another import needs a new Browse.
                    ResetImportControls();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void AddImportedRecords(List<BankSuspenseAiEntity> records)
        {
            try
            {
                foreach (BankSuspenseAiEntity record in records)
                {
                    DataRow row = suspenseTable.NewRow();
                    // Count is computed for each record before the row is added, using the same
                    // bank statement as the rest of the grid.
                    row["Count"] = BankSuspenseTable.CountNarrationMatches(bankStatementTable, record.NarrationKeyword);
                    // Null entity fields are stored as empty strings rather than DBNull.
                    row["NarrationKeyword"] = record.NarrationKeyword ?? string.Empty;
                    row["VoucherSelect"] = record.VoucherSelect ?? string.Empty;
                    row["LedgerName"] = record.LedgerName ?? string.Empty;
                    // Imported rows are appended to the existing rows. Each Add raises RowChanged
                    // and sets ConfirmBeforeClose.
                    suspenseTable.Rows.Add(row);
                }

                // Clearing and resetting DataSource rebinds the grid to the same table, so it
                // rebuilds its rows from the current data.
                dgvBankSuspense.DataSource = null;
                dgvBankSuspense.DataSource = suspenseTable;
                dgvBankSuspense.Refresh();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void ShowImportResults(GenericImportResult result)
        {
            try
            {
                string message = "Import Results:\n\n";
                message += $"Total Records Processed: {result.TotalRecords}\n";
                message += $"Successfully Imported: {result.SuccessfulImports}\n";
                message += $"Skipped Records: {result.SkippedRecords}\n";

                if (result.Errors.Count > 0)
                {
                    message += "\nErrors encountered:\n";
                    // Only the first five errors are listed. For example, 12 errors show five
                    // lines and then "... and 7 more errors".
                    message += string.Join("\n", result.Errors.Take(5));
                    if (result.Errors.Count > 5)
                    {
                        message += $"\n... and {result.Errors.Count - 5} more errors";
                    }
                    // The close-the-file hint is added whenever there is any error, whatever the
                    // error says.
                    message += "\n\nPossible solution:\n";
                    message += "Please close your Bank Suspense excel file and try to import again";
                }

                // The information icon needs both Success and zero errors. The title depends only
                // on Success, so a successful import with errors shows "Import Completed" with a
                // warning icon.
                MessageBoxIcon icon = result.Success && result.Errors.Count == 0
                    ? MessageBoxIcon.Information
                    : MessageBoxIcon.Warning;
                string title = result.Success ? "Import Completed" : "Import Completed with Issues";

                MessageBox.Show(message, title, MessageBoxButtons.OK, icon);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void ResetImportControls()
        {
            try
            {
                // Restores the same text and grey colour the label starts with in
                // InitializeComponent.
                selectedFilePath = string.Empty;
                lblSelectedFile.Text = "Select excel file";
                lblSelectedFile.ForeColor = Color.FromArgb(108, 117, 125);
                btnMapColumnsImport.Enabled = false;
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void btnDownloadSample_Click(object sender, EventArgs e)
        {
            try
            {
                // All sample-file work, including any dialog and any writing, happens in
                // BankSuspenseDataManager.
                BankSuspenseDataManager.DownloadSampleFile();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it is set and disposal is explicit.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each column's DataPropertyName must match a suspenseTable column name. Its Name must
        /// match the strings checked in GetSuggestionSource and IsNarrationColumn.
        /// AllowUserToAddRows adds the placeholder row that GetSelectedRows skips.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            this.dgvBankSuspense = new Grid();
            this.btnApply = new PrimaryButton();
            this.btnDeleteSelected = new Button();
            this.panelImport = new Panel();
            this.grpImport = new GroupBox();
            this.btnDownloadSample = new Button();
            this.btnMapColumnsImport = new Button();
            this.lblSelectedFile = new Label();
            this.btnBrowseFile = new Button();
            this.lblImportTitle = new Label();
            this.colCount = new DataGridViewTextBoxColumn();
            this.colNarrationKeyword = new DataGridViewTextBoxColumn();
            this.colLedgerName = new DataGridViewTextBoxColumn();
            this.colVoucherSelect = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.dgvBankSuspense)).BeginInit();
            this.panelImport.SuspendLayout();
            this.grpImport.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvBankSuspense
            // 
            this.dgvBankSuspense.AllowUserToAddRows = true;
            this.dgvBankSuspense.AllowUserToResizeColumns = false;
            this.dgvBankSuspense.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvBankSuspense.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvBankSuspense.Columns.AddRange(new DataGridViewColumn[] {
                this.colCount,
                this.colNarrationKeyword,
                this.colLedgerName,
                this.colVoucherSelect});
            this.dgvBankSuspense.Location = new Point(9, 8);
            this.dgvBankSuspense.Margin = new Padding(2);
            this.dgvBankSuspense.Name = "dgvBankSuspense";
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dgvBankSuspense.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dgvBankSuspense.RowHeadersWidth = 62;
            this.dgvBankSuspense.Size = new Size(742, 307);
            this.dgvBankSuspense.TabIndex = 0;
            this.dgvBankSuspense.CellValueChanged += new DataGridViewCellEventHandler(this.dgvBankSuspense_CellValueChanged);
            this.dgvBankSuspense.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dgvBankSuspense_EditingControlShowing);
            this.dgvBankSuspense.KeyDown += new KeyEventHandler(this.dgvBankSuspense_KeyDown);
            // 
            // btnApply
            // 
            this.btnApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnApply.Location = new Point(600, 318);
            this.btnApply.Margin = new Padding(2, 1, 2, 1);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(153, 36);
            this.btnApply.TabIndex = 29;
            this.btnApply.Text = "Apply";
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            // 
            // btnDeleteSelected
            // 
            this.btnDeleteSelected.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnDeleteSelected.BackColor = SystemColors.Control;
            this.btnDeleteSelected.FlatStyle = FlatStyle.Flat;
            this.btnDeleteSelected.Font = new Font("Segoe UI Symbol", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnDeleteSelected.Image = Properties.Resources.icons8_delete_22;
            this.btnDeleteSelected.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnDeleteSelected.Location = new Point(9, 323);
            this.btnDeleteSelected.Margin = new Padding(2, 1, 2, 1);
            this.btnDeleteSelected.Name = "btnDeleteSelected";
            this.btnDeleteSelected.Size = new Size(134, 29);
            this.btnDeleteSelected.TabIndex = 31;
            this.btnDeleteSelected.Text = "Delete Selected";
            this.btnDeleteSelected.TextAlign = ContentAlignment.MiddleRight;
            this.btnDeleteSelected.UseVisualStyleBackColor = false;
            this.btnDeleteSelected.Click += new EventHandler(this.btnDeleteSelected_Click);
            // 
            // panelImport
            // 
            this.panelImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelImport.BackColor = Color.White;
            this.panelImport.Controls.Add(this.btnDownloadSample);
            this.panelImport.Controls.Add(this.grpImport);
            this.panelImport.Controls.Add(this.lblImportTitle);
            this.panelImport.Location = new Point(9, 361);
            this.panelImport.Margin = new Padding(3, 4, 3, 4);
            this.panelImport.Name = "panelImport";
            this.panelImport.Size = new Size(742, 89);
            this.panelImport.TabIndex = 32;
            // 
            // grpImport
            // 
            this.grpImport.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpImport.Controls.Add(this.btnMapColumnsImport);
            this.grpImport.Controls.Add(this.lblSelectedFile);
            this.grpImport.Controls.Add(this.btnBrowseFile);
            this.grpImport.Location = new Point(2, 34);
            this.grpImport.Margin = new Padding(2, 3, 2, 3);
            this.grpImport.Name = "grpImport";
            this.grpImport.Padding = new Padding(2, 3, 2, 3);
            this.grpImport.Size = new Size(737, 53);
            this.grpImport.TabIndex = 1;
            this.grpImport.TabStop = false;
            // 
            // btnDownloadSample
            // 
            this.btnDownloadSample.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnDownloadSample.BackColor = Color.FromArgb(248, 249, 250);
            this.btnDownloadSample.Cursor = Cursors.Hand;
            this.btnDownloadSample.FlatAppearance.BorderColor = Color.FromArgb(206, 212, 218);
            this.btnDownloadSample.FlatAppearance.BorderSize = 1;
            this.btnDownloadSample.FlatAppearance.MouseDownBackColor = Color.FromArgb(222, 226, 230);
            this.btnDownloadSample.FlatAppearance.MouseOverBackColor = Color.FromArgb(233, 236, 239);
            this.btnDownloadSample.FlatStyle = FlatStyle.Flat;
            this.btnDownloadSample.Font = new Font("Segoe UI", 8.25F);
            this.btnDownloadSample.ForeColor = Color.FromArgb(73, 80, 87);
            this.btnDownloadSample.Location = new Point(620, 4);
            this.btnDownloadSample.Margin = new Padding(2, 3, 2, 3);
            this.btnDownloadSample.Name = "btnDownloadSample";
            this.btnDownloadSample.Size = new Size(119, 24);
            this.btnDownloadSample.TabIndex = 3;
            this.btnDownloadSample.Text = "Download Sample";
            this.btnDownloadSample.UseVisualStyleBackColor = false;
            this.btnDownloadSample.Click += new EventHandler(this.btnDownloadSample_Click);
            // 
            // btnMapColumnsImport
            // 
            this.btnMapColumnsImport.BackColor = Color.FromArgb(33, 150, 243);
            this.btnMapColumnsImport.Cursor = Cursors.Hand;
            this.btnMapColumnsImport.Enabled = false;
            this.btnMapColumnsImport.FlatAppearance.BorderSize = 0;
            this.btnMapColumnsImport.FlatStyle = FlatStyle.Flat;
            this.btnMapColumnsImport.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.btnMapColumnsImport.ForeColor = Color.White;
            this.btnMapColumnsImport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnMapColumnsImport.Location = new Point(619, 15);
            this.btnMapColumnsImport.Margin = new Padding(2, 3, 2, 3);
            this.btnMapColumnsImport.Name = "btnMapColumnsImport";
            this.btnMapColumnsImport.Size = new Size(110, 34);
            this.btnMapColumnsImport.TabIndex = 1;
            this.btnMapColumnsImport.Text = "Import";
            this.btnMapColumnsImport.UseVisualStyleBackColor = false;
            this.btnMapColumnsImport.Click += new EventHandler(this.btnMapColumnsImport_Click);
            // 
            // lblSelectedFile
            // 
            this.lblSelectedFile.AutoEllipsis = true;
            this.lblSelectedFile.AutoSize = false;
            this.lblSelectedFile.Font = new Font("Segoe UI", 10F);
            this.lblSelectedFile.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblSelectedFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblSelectedFile.Location = new Point(89, 22);
            this.lblSelectedFile.Margin = new Padding(2, 0, 2, 0);
            this.lblSelectedFile.Name = "lblSelectedFile";
            this.lblSelectedFile.Size = new Size(520, 21);
            this.lblSelectedFile.TextAlign = ContentAlignment.MiddleLeft;
            this.lblSelectedFile.TabIndex = 2;
            this.lblSelectedFile.Text = "Select excel file";
            // 
            // btnBrowseFile
            // 
            this.btnBrowseFile.BackColor = SystemColors.Control;
            this.btnBrowseFile.Cursor = Cursors.Hand;
            this.btnBrowseFile.FlatAppearance.BorderSize = 0;
            this.btnBrowseFile.FlatStyle = FlatStyle.Flat;
            this.btnBrowseFile.Font = new Font("Segoe UI", 10F);
            this.btnBrowseFile.ForeColor = Color.Black;
            this.btnBrowseFile.Location = new Point(5, 15);
            this.btnBrowseFile.Margin = new Padding(2, 3, 2, 3);
            this.btnBrowseFile.Name = "btnBrowseFile";
            this.btnBrowseFile.Size = new Size(76, 34);
            this.btnBrowseFile.TabIndex = 0;
            this.btnBrowseFile.Text = "Browse...";
            this.btnBrowseFile.UseVisualStyleBackColor = false;
            this.btnBrowseFile.Click += new EventHandler(this.btnBrowseFile_Click);
            // 
            // lblImportTitle
            // 
            this.lblImportTitle.AutoSize = true;
            this.lblImportTitle.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.lblImportTitle.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblImportTitle.Location = new Point(0, 2);
            this.lblImportTitle.Name = "lblImportTitle";
            this.lblImportTitle.Padding = new Padding(0, 0, 0, 5);
            this.lblImportTitle.Size = new Size(134, 26);
            this.lblImportTitle.TabIndex = 0;
            this.lblImportTitle.Text = "Import from File";
            // 
            // colCount
            // 
            this.colCount.DataPropertyName = "Count";
            this.colCount.FillWeight = 10F;
            this.colCount.HeaderText = "Count";
            this.colCount.Name = "Count";
            this.colCount.ReadOnly = true;
            // 
            // colNarrationKeyword
            // 
            this.colNarrationKeyword.DataPropertyName = "NarrationKeyword";
            this.colNarrationKeyword.FillWeight = 35F;
            this.colNarrationKeyword.HeaderText = "Narration Keyword";
            this.colNarrationKeyword.MinimumWidth = 8;
            this.colNarrationKeyword.Name = "NarrationKeyword";
            // 
            // colLedgerName
            // 
            this.colLedgerName.DataPropertyName = "LedgerName";
            this.colLedgerName.FillWeight = 20F;
            this.colLedgerName.HeaderText = "Ledger Name";
            this.colLedgerName.MinimumWidth = 8;
            this.colLedgerName.Name = "LedgerName";
            // 
            // colVoucherSelect
            // 
            this.colVoucherSelect.DataPropertyName = "VoucherSelect";
            this.colVoucherSelect.FillWeight = 25F;
            this.colVoucherSelect.HeaderText = "Voucher Type (Optional)";
            this.colVoucherSelect.MinimumWidth = 8;
            this.colVoucherSelect.Name = "VoucherSelect";
            // 
            // frmAlBankSuspense
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(760, 460);
            this.Controls.Add(this.panelImport);
            this.Controls.Add(this.btnDeleteSelected);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.dgvBankSuspense);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Margin = new Padding(2);
            this.Name = "frmAlBankSuspense";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Bank Suspense - AI ";
            this.Load += new EventHandler(this.frmAlBankSuspense_Load);
            ((ISupportInitialize)(this.dgvBankSuspense)).EndInit();
            this.panelImport.ResumeLayout(false);
            this.panelImport.PerformLayout();
            this.grpImport.ResumeLayout(false);
            this.grpImport.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
