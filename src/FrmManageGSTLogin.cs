/*
 * Keeps a list of GST login records loaded from GstLoginDataManager, shows it in a read-only grid,
 * and lets the user add, update and delete records through the text boxes and a right-click menu,
 * import them from an Excel or CSV file through a column-mapping dialog, or export them. Every
 * change is written through GstLoginDataManager first; on success the form reloads the whole list
 * and rebinds the grid rather than patching rows. Two fields carry UI state between handlers:
 * editingRowIndex switches the Add button between adding and updating, and selectedFilePath, set
 * by Browse, gates the Map & Import step. On Load the list is read, the grid columns are rebuilt,
 * and then the data is bound, in that order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Form for managing multiple GST login records
    /// Allows adding, editing, and deleting GST login credentials for multiple clients
    /// </summary>
    public partial class frmManageGSTLogin : BaseForm
    {
        /// <summary>
        /// Replaced by each call to LoadGstLogins and used directly as the grid's DataSource; Edit
        /// and Delete treat a grid row index as an index into this list and pass the same index to
        /// GstLoginDataManager.
        /// </summary>
        private List<GstLoginRecord> gstLogins;
        /// <summary>
        /// -1 means add mode; any other value is the list index of the record loaded for editing.
        /// Edit sets it, and Cancel, a successful update, or deleting that same record set it back
        /// to -1.
        /// </summary>
        private int editingRowIndex = -1;
        /// <summary>
        /// Empty until Browse picks a file; Map &amp; Import refuses to run while it is empty, and
        /// it is cleared again after an import that adds at least one record.
        /// </summary>
        private string selectedFilePath = string.Empty;

        /// <summary>
        /// The designer builds the controls here; data loading waits for the Load event.
        /// </summary>
        public frmManageGSTLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters: the list must exist before binding, and the columns must be rebuilt
        /// before the DataSource is set, because automatic column generation is turned off. Any
        /// exception from these steps goes to ErrorHandler instead of leaving the Load event.
        /// </summary>
        private void frmManageGSTLogin_Load(object sender, EventArgs e)
        {
            try
            {
                // Set form icon
                this.Icon = ExcelToTally.Properties.Resources.icon;

                // Load existing GST logins
                LoadGstLogins();

                // Setup DataGridView
                SetupDataGridView();

                // Bind data
                BindDataGridView();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Loads GST logins from the data manager
        /// </summary>
        private void LoadGstLogins()
        {
            // Assigns a new list reference; the grid keeps showing the old list until
            // BindDataGridView runs, so every caller rebinds afterwards.
            gstLogins = GstLoginDataManager.LoadGstLogins();
        }

        /// <summary>
        /// Sets up the DataGridView columns and styling
        /// </summary>
        private void SetupDataGridView()
        {
            try
            {
                // Configure DataGridView
                dgvGstLogins.AutoGenerateColumns = false;
                // These settings repeat the designer's; AutoGenerateColumns is off so only the
                // three columns below appear, not one per public property of GstLoginRecord.
                dgvGstLogins.ReadOnly = true;
                dgvGstLogins.AllowUserToAddRows = false;
                dgvGstLogins.AllowUserToDeleteRows = false;
                dgvGstLogins.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                // With single selection, SelectedRows[0] in Edit and Delete is always the one
                // selected row.
                dgvGstLogins.MultiSelect = false;

                // Clear existing columns
                dgvGstLogins.Columns.Clear();

                // Add columns
                var clientNameColumn = new DataGridViewTextBoxColumn
                {
                    Name = "ClientName",
                    HeaderText = "Client Name",
                    DataPropertyName = "ClientName",
                    Width = 250,
                    AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill
                };

                // DataPropertyName has to match the GstLoginRecord property name exactly, or the
                // column stays empty after binding.
                var gstUserIdColumn = new DataGridViewTextBoxColumn
                {
                    Name = "GSTUserId",
                    HeaderText = "GST User ID",
                    DataPropertyName = "GSTUserId",
                    Width = 200
                };

                // Binds the stored password and shows it as plain text in the grid.
                var gstPasswordColumn = new DataGridViewTextBoxColumn
                {
                    Name = "GSTPassword",
                    HeaderText = "Password",
                    DataPropertyName = "GSTPassword",
                    Width = 150
                };

                // These replace the three designer columns removed by Columns.Clear, with
                // different header texts and widths.
                dgvGstLogins.Columns.AddRange(new DataGridViewColumn[]
                {
                    clientNameColumn, gstUserIdColumn, gstPasswordColumn
                });

                // Add context menu for Edit/Delete
                AddGridContextMenu();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Adds context menu to DataGridView for Edit/Delete operations
        /// </summary>
        private void AddGridContextMenu()
        {
            try
            {
                // Built again on each SetupDataGridView call. A right-click does not move the grid
                // selection, so both items act on the row already selected, not necessarily the
                // row under the cursor.
                var contextMenu = new ContextMenuStrip();
                contextMenu.Font = new Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
                contextMenu.BackColor = Color.White;
                contextMenu.ForeColor = Color.FromArgb(33, 37, 41);

                var editMenuItem = new ToolStripMenuItem("Edit");
                editMenuItem.Font = new Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
                editMenuItem.ForeColor = Color.FromArgb(33, 37, 41);
                editMenuItem.Click += EditMenuItem_Click;

                var deleteMenuItem = new ToolStripMenuItem("Delete");
                deleteMenuItem.Font = new Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
                deleteMenuItem.ForeColor = Color.FromArgb(220, 53, 69); // Red color for delete
                deleteMenuItem.Click += DeleteMenuItem_Click;

                contextMenu.Items.AddRange(new ToolStripItem[] { editMenuItem, deleteMenuItem });
                dgvGstLogins.ContextMenuStrip = contextMenu;
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Binds data to the DataGridView
        /// </summary>
        private void BindDataGridView()
        {
            try
            {
                // Clearing to null first makes the grid drop its rows and bind afresh even if the
                // same list instance is assigned again, since a plain List raises no change
                // events.
                dgvGstLogins.DataSource = null;
                dgvGstLogins.DataSource = gstLogins;
                dgvGstLogins.Refresh();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Handles Add button click
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Serves both add and update; editingRowIndex decides which, and the button text
            // ("Add" or "Update") tells the user which mode is active.
            try
            {
                // Stops on the first empty field or duplicate client name; the user has already
                // seen a warning, so nothing more is shown here.
                if (!ValidateInput())
                    return;

                // Values are trimmed only here; validation rejected whitespace-only input, so none
                // of the three can end up empty.
                var gstLogin = new GstLoginRecord
                {
                    ClientName = txtClientName.Text.Trim(),
                    GSTUserId = txtGstUserId.Text.Trim(),
                    GSTPassword = txtGstPassword.Text.Trim(),
                 };

                // The update path passes the index of the row chosen in Edit, so the new record
                // replaces that one.
                if (editingRowIndex >= 0)
                {
                    // Update existing record
                    if (GstLoginDataManager.UpdateGstLogin(editingRowIndex, gstLogin))
                    {
                        MessageBox.Show("GST login updated successfully.", "Success",
                                      MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Reloading from the data manager makes the grid show what was actually
                        // saved rather than the in-memory edit.
                        LoadGstLogins();
                        BindDataGridView();
                        ClearForm();
                        // Leaves edit mode so the next click adds a new record.
                        btnAdd.Text = "Add";
                        editingRowIndex = -1;
                    }
                    else
                    {
                        // On failure the text boxes and edit mode are kept, so the user can retry
                        // without retyping.
                        MessageBox.Show("Failed to update GST login.", "Error",
                                      MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // Add new record
                    if (GstLoginDataManager.AddGstLogin(gstLogin))
                    {
                        MessageBox.Show("GST login added successfully.", "Success",
                                      MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Same reload and rebind as after an update, but there is no edit state to
                        // reset.
                        LoadGstLogins();
                        BindDataGridView();
                        ClearForm();
                    }
                    else
                    {
                        // The typed values stay in the text boxes for another attempt.
                        MessageBox.Show("Failed to add GST login.", "Error",
                                      MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
           
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Validates input fields
        /// </summary>
        private bool ValidateInput()
        {
            // Fields are checked in screen order; the first empty one gets the warning and the
            // focus, and later checks are skipped.
            if (string.IsNullOrWhiteSpace(txtClientName.Text))
            {
                MessageBox.Show("Please enter a client name.", "Validation Error",
                              MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtClientName.Focus();
                return false;
            }

            if (string.IsNullOrWhiteSpace(txtGstUserId.Text))
            {
                MessageBox.Show("Please enter a GST User ID.", "Validation Error",
                              MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtGstUserId.Focus();
                return false;
            }

            if (string.IsNullOrWhiteSpace(txtGstPassword.Text))
            {
                MessageBox.Show("Please enter a GST Password.", "Validation Error",
                              MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtGstPassword.Focus();
                return false;
            }

            // Check for duplicate client names (excluding current record being edited)
            var existingRecord = gstLogins.FirstOrDefault(r =>
                r.ClientName.Equals(txtClientName.Text.Trim(), StringComparison.OrdinalIgnoreCase));

            // Names are compared to the trimmed input ignoring case. Example: while editing index
            // 2 "Acme", saving as "acme" finds index 2 itself and passes; saving as a name held at
            // index 0 fails. In add mode any match fails.
            if (existingRecord != null)
            {
                int existingIndex = gstLogins.IndexOf(existingRecord);
                if (editingRowIndex < 0 || existingIndex != editingRowIndex)
                {
                    MessageBox.Show("A GST login with this client name already exists.", "Validation Error",
                                  MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtClientName.Focus();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Clears the input form
        /// </summary>
        private void ClearForm()
        {
            // Clears only the text; callers that leave edit mode also reset btnAdd.Text and
            // editingRowIndex themselves.
            txtClientName.Clear();
            txtGstUserId.Clear();
            txtGstPassword.Clear();
            txtClientName.Focus();
        }

        /// <summary>
        /// Handles Edit menu item click
        /// </summary>
        private void EditMenuItem_Click(object sender, EventArgs e)
        {
            // Only loads the record into the text boxes; nothing is saved until the Update button
            // is clicked.
            try
            {
                if (dgvGstLogins.SelectedRows.Count > 0)
                {
                    int selectedIndex = dgvGstLogins.SelectedRows[0].Index;
                    // The bounds check covers a selection left over from an earlier binding that
                    // no longer maps to a list entry.
                    if (selectedIndex >= 0 && selectedIndex < gstLogins.Count)
                    {
                        var gstLogin = gstLogins[selectedIndex];

                        // Populate form with selected record
                        txtClientName.Text = gstLogin.ClientName;
                        txtGstUserId.Text = gstLogin.GSTUserId;
                        txtGstPassword.Text = gstLogin.GSTPassword;
                       

                        // Set edit mode
                        editingRowIndex = selectedIndex;
                        // The button label is the visible sign of edit mode; the next click calls
                        // UpdateGstLogin with editingRowIndex.
                        btnAdd.Text = "Update";
                        txtClientName.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Handles Delete menu item click
        /// </summary>
        private void DeleteMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvGstLogins.SelectedRows.Count > 0)
                {
                    int selectedIndex = dgvGstLogins.SelectedRows[0].Index;
                    if (selectedIndex >= 0 && selectedIndex < gstLogins.Count)
                    {
                        var gstLogin = gstLogins[selectedIndex];

                        // The client name in the prompt comes from the in-memory list at the
                        // selected index.
                        var result = MessageBox.Show(
                            $"Are you sure you want to delete the GST login for '{gstLogin.ClientName}'?",
                            "Confirm Delete",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question);

                        if (result == DialogResult.Yes)
                        {
                            // Deletes by position, so the stored record order must match the list
                            // order shown in the grid.
                            if (GstLoginDataManager.DeleteGstLogin(selectedIndex))
                            {
                                MessageBox.Show("GST login deleted successfully.", "Success",
                                              MessageBoxButtons.OK, MessageBoxIcon.Information);
                                // The grid is reloaded before editingRowIndex is adjusted; the
                                // adjustment below depends only on the two indexes.
                                LoadGstLogins();
                                BindDataGridView();

                                // If we were editing this record, clear the form
                                if (editingRowIndex == selectedIndex)
                                {
                                    // The record being edited is gone, so the form returns to add
                                    // mode.
                                    ClearForm();
                                    btnAdd.Text = "Add";
                                    editingRowIndex = -1;
                                }
                                else if (editingRowIndex > selectedIndex)
                                {
                                    // Later records move up one place. Example: editing index 3
                                    // and deleting index 1 makes the edit target index 2; deleting
                                    // index 5 leaves it at 3.
                                    editingRowIndex--;
                                }
                            }
                            else
                            {
                                MessageBox.Show("Failed to delete GST login.", "Error",
                                              MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Handles Cancel button click
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Drops an edit in progress without saving; nothing is written to the data manager.
            try
            {
                ClearForm();
                btnAdd.Text = "Add";
                editingRowIndex = -1;
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }


        /// <summary>
        /// Handles Close button click
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // ProcessCmdKey calls this for the Escape key.
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Handles Export to Excel button click
        /// </summary>
        private void btnExportToExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // The whole export is done by GstLoginDataManager; the success message appears
                // whenever the call returns without throwing.
                GstLoginDataManager.ExportToExcel();
                DialogService.ShowInfo("GST Logins are exported successfully.");

            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        #region Import Functionality

        /// <summary>
        /// Handles Browse button click for file selection
        /// </summary>
        private void btnBrowseFile_Click(object sender, EventArgs e)
        {
            try
            {
                // Supports .xlsx, .xls and .csv; RestoreDirectory puts the process's current
                // directory back once the dialog closes.
                using (var openFileDialog = new OpenFileDialog())
                {
                    openFileDialog.Filter = "Excel Files|*.xlsx;*.xls|CSV Files|*.csv|All Supported|*.xlsx;*.xls;*.csv";
                    openFileDialog.Title = "Select GST Login Import File";
                    openFileDialog.RestoreDirectory = true;

                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Cancelling the dialog keeps any earlier selection; a new pick replaces
                        // it and enables Map & Import.
                        selectedFilePath = openFileDialog.FileName;
                        lblSelectedFile.Text = Path.GetFileName(selectedFilePath);
                        lblSelectedFile.ForeColor = Color.FromArgb(33, 37, 41);
                        btnMapColumnsImport.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Handles Map Columns & Import button click using generic column mapping
        /// </summary>
        private void btnMapColumnsImport_Click(object sender, EventArgs e)
        {
            try
            {
                // Guards a click made before any file was picked or after a successful import has
                // reset the selection.
                if (string.IsNullOrEmpty(selectedFilePath))
                {
                    MessageBox.Show("Please select a file first.", "No File Selected",
                                  MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Read headers from the selected file
                var headers = GenericImportHelper.ReadFileHeaders(selectedFilePath);
                // A null or empty header list stops here, before the mapping dialog opens.
                if (headers == null || headers.Count == 0)
                {
                    MessageBox.Show("Unable to read headers from the selected file. Please ensure the file is valid and contains data.",
                                  "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Define required fields
                var requiredFields = new List<ImportFieldDefinition>
                {
                    new ImportFieldDefinition("ClientName", "Client Name", true, maxLength: 100)
                    {
                        // All three fields are required, with maximum lengths of 100, 50 and 100.
                        // The keyword lists go to frmGenericColumnMapping with each field to help
                        // it pair the fields with the file's headers.
                        AutoMapKeywords = new List<string> { "client", "company", "business", "name" }
                    },
                    new ImportFieldDefinition("GSTUserId", "GST User ID", true, maxLength: 50)
                    {
                        AutoMapKeywords = new List<string> { "user", "userid", "username", "gst", "id" }
                    },
                    new ImportFieldDefinition("GSTPassword", "GST Password", true, maxLength: 100)
                    {
                        AutoMapKeywords = new List<string> { "password", "pass", "pwd" }
                    }
                };

                // Get column mapping from user using smart mapping
                using (var mappingForm = new frmGenericColumnMapping(
                    "GST Login Column Mapping",
                    selectedFilePath,
                    headers,
                    requiredFields))
                {
                    // Only OK goes on to the import; the mapping form is disposed when the using
                    // block ends in either case.
                    if (mappingForm.ShowDialog() == DialogResult.OK)
                    {
                        PerformGenericImport(mappingForm.Mapping);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Performs the actual GST login import using generic processor
        /// </summary>
        private void PerformGenericImport(GenericColumnMapping mapping)
        {
            try
            {
                // The last argument is the overwrite flag; this first pass runs with it off, and
                // the result's DuplicateKeys are reported to the user as duplicate client names.
                var importResult = GstLoginImportProcessor.ProcessGstLoginImport(selectedFilePath, mapping, false);

                // Handle duplicates
                if (importResult.DuplicateKeys.Count > 0)
                {
                    // Lists at most five names; with 8 duplicates the message shows five and then
                    // "... and 3 more".
                    string duplicateMessage = $"Found {importResult.DuplicateKeys.Count} duplicate client names:\n\n";
                    duplicateMessage += string.Join("\n", importResult.DuplicateKeys.Take(5));
                    if (importResult.DuplicateKeys.Count > 5)
                        duplicateMessage += $"\n... and {importResult.DuplicateKeys.Count - 5} more";
                    duplicateMessage += "\n\nDo you want to overwrite existing records?";

                    var duplicateResult = MessageBox.Show(duplicateMessage, "Duplicate Records Found",
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    // Yes runs the whole import again with overwrite on and replaces importResult;
                    // No keeps the first-pass result and shows it; Cancel returns without showing
                    // any result.
                    if (duplicateResult == DialogResult.Yes)
                    {
                        importResult = GstLoginImportProcessor.ProcessGstLoginImport(selectedFilePath, mapping, true);
                    }
                    else if (duplicateResult == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                DisplayGenericImportResult(importResult);

                // The grid is refreshed and the file selection cleared only when the processor
                // reports success with at least one record imported; otherwise the file stays
                // selected for another attempt.
                if (importResult.Success && importResult.SuccessfulImports > 0)
                {
                    LoadGstLogins();
                    BindDataGridView();
                    ResetImportControls();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Performs the actual import operation
        /// </summary>
        private void PerformImport(ColumnMapping columnMapping)
        {
            try
            {
                // Same two-pass duplicate flow as PerformGenericImport, but it uses
                // GstLoginImportHelper with a ColumnMapping and reads DuplicateClientNames.
                var importResult = GstLoginImportHelper.ProcessImport(selectedFilePath, columnMapping, false);
                
                // Handle duplicates
                if (importResult.DuplicateClientNames.Count > 0)
                {
                    // At most five names are listed, followed by a count of the rest.
                    string duplicateMessage = $"Found {importResult.DuplicateClientNames.Count} duplicate client names:\n\n";
                    duplicateMessage += string.Join("\n", importResult.DuplicateClientNames.Take(5)); // Show first 5
                    if (importResult.DuplicateClientNames.Count > 5)
                        duplicateMessage += $"\n... and {importResult.DuplicateClientNames.Count - 5} more";
                    duplicateMessage += "\n\nDo you want to overwrite existing records?";
                    
                    var duplicateResult = MessageBox.Show(duplicateMessage, "Duplicate Records Found",
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    
                    // Yes re-runs the import with overwrite on; No shows the first-pass result;
                    // Cancel stops without a summary.
                    if (duplicateResult == DialogResult.Yes)
                    {
                        // Re-import with overwrite option
                        importResult = GstLoginImportHelper.ProcessImport(selectedFilePath, columnMapping, true);
                    }
                    else if (duplicateResult == DialogResult.Cancel)
                    {
                        return; // Cancel the entire import
                    }
                }

                // The summary is shown before the grid refresh, whatever the outcome.
                DisplayImportResult(importResult);

                // Refresh and reset need both Success and at least one imported record.
                if (importResult.Success && importResult.SuccessfulImports > 0)
                {
                    // Refresh the grid to show imported records
                    LoadGstLogins();
                    BindDataGridView();
                    ResetImportControls();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Displays the generic import result
        /// </summary>
        private void DisplayGenericImportResult(GenericImportResult importResult)
        {
            try
            {
                // Builds one text block from the three counts and up to five errors for a single
                // message box.
                string message = $"Import Results:\n\n";
                message += $"Total Records Processed: {importResult.TotalRecords}\n";
                message += $"Successfully Imported: {importResult.SuccessfulImports}\n";
                message += $"Skipped Records: {importResult.SkippedRecords}\n";

                if (importResult.Errors.Count > 0)
                {
                    message += $"\nErrors encountered:\n";
                    message += string.Join("\n", importResult.Errors.Take(5)); // Show first 5 errors
                    if (importResult.Errors.Count > 5)
                        message += $"\n... and {importResult.Errors.Count - 5} more errors";
                    // The hint about closing the file is added whenever there is at least one
                    // error, whatever the error is.
                    message += "\nPossible solution:\n";
                    message += "\nPlease close your 'GST ID password' excel file and try to import again";
                }

                // The icon and title use different rules: a run with Success true but two errors
                // gets the title "Import Completed" with a warning icon.
                var icon = importResult.Success && importResult.Errors.Count == 0 ?
                    MessageBoxIcon.Information : MessageBoxIcon.Warning;

                var title = importResult.Success ? "Import Completed" : "Import Completed with Issues";

                MessageBox.Show(message, title, MessageBoxButtons.OK, icon);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Displays the import result to the user
        /// </summary>
        private void DisplayImportResult(GstLoginImportResult importResult)
        {
            // Same layout as DisplayGenericImportResult but for GstLoginImportResult, and without
            // the close-the-file hint.
            try
            {
                string message = $"Import Results:\n\n";
                message += $"Total Records Processed: {importResult.TotalRecords}\n";
                message += $"Successfully Imported: {importResult.SuccessfulImports}\n";
                message += $"Skipped Records: {importResult.SkippedRecords}\n";

                if (importResult.Errors.Count > 0)
                {
                    message += $"\nErrors encountered:\n";
                    message += string.Join("\n", importResult.Errors.Take(5)); // Show first 5 errors
                    if (importResult.Errors.Count > 5)
                        message += $"\n... and {importResult.Errors.Count - 5} more errors";
                }

                var icon = importResult.Success && importResult.Errors.Count == 0 ?
                    MessageBoxIcon.Information : MessageBoxIcon.Warning;

                var title = importResult.Success ? "Import Completed" : "Import Completed with Issues";

                MessageBox.Show(message, title, MessageBoxButtons.OK, icon);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Resets the import controls
        /// </summary>
        private void ResetImportControls()
        {
            try
            {
                // Puts the import area back to its designer state: the placeholder text, the grey
                // color (108, 117, 125) and a disabled Map & Import button.
                selectedFilePath = string.Empty;
                lblSelectedFile.Text = "No file selected";
                lblSelectedFile.ForeColor = Color.FromArgb(108, 117, 125);
                btnMapColumnsImport.Enabled = false;
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Handles Download Sample button click
        /// </summary>
        private void btnDownloadSample_Click(object sender, EventArgs e)
        {
            try
            {
                // Creating and saving the sample file is left entirely to GstLoginDataManager.
                GstLoginDataManager.DownloadSampleFile();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        #endregion

        #region Event Handlers

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // ProcessCmdKey sees keys before the focused control, so Escape closes the form even
            // while a text box has focus; returning true marks the key as handled, and all other
            // keys go to the base class.
            if (keyData == Keys.Escape)
            {
                btnClose_Click(null, null);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion
    }
}
