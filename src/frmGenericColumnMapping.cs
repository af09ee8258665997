/*
 * Shows a dialog where the user picks, for each import field definition, which source-file column
 * feeds it. The choices are kept in a GenericColumnMapping, which callers read through Mapping. On
 * Load the form fills one grid row per field and keeps that field's definition in the row's Tag.
 * It then reads a few preview rows and pre-selects columns by keyword. Each committed dropdown
 * change rebuilds the mapping from the grid, redraws the preview and recomputes whether OK is
 * enabled. OK re-checks required fields and duplicate columns before closing with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace ExcelToTally
{
    public class frmGenericColumnMapping : BaseForm
    {
        /// <summary>
        /// Created in the constructor and rebuilt from the grid's selections by UpdateMapping; it
        /// holds column positions within sourceColumns, not dropdown positions.
        /// </summary>
        private GenericColumnMapping mapping;
        /// <summary>
        /// Never null after the constructor, and the same list instance is handed to the mapping,
        /// so both see the same column order.
        /// </summary>
        private List<string> sourceColumns;
        private string filePath;
        /// <summary>
        /// Null until LoadPreviewData runs and empty after a load failure; in both cases
        /// UpdatePreview shows an empty grid.
        /// </summary>
        private List<DataRow> previewData;

        private System.ComponentModel.IContainer components;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox grpPreview;
        private DataGridView dgvPreview;
        private Label lblValidationMessage;
        private Button btnCancel;
        private PrimaryButton btnOK;
        private GroupBox grpMapping;
        private DataGridView dgvFieldMapping;
        private DataGridViewTextBoxColumn colFieldName;
        private DataGridViewComboBoxColumn colMapTo;

        public GenericColumnMapping Mapping => mapping;

        /// <summary>
        /// The field definitions are stored as given, and their order becomes the row order of both
        /// grids.
        /// </summary>
        public frmGenericColumnMapping(string title, string filePath, List<string> sourceColumns, List<ImportFieldDefinition> fieldDefinitions)
        {
            InitializeComponent();
            this.Text = title;
            this.filePath = filePath;
            this.sourceColumns = sourceColumns ?? new List<string>();
            
            mapping = new GenericColumnMapping
            {
                SourceColumns = this.sourceColumns,
                RequiredFields = fieldDefinitions
            };
        }

        /// <summary>
        /// Order matters: AutoMapColumns reads each field definition from the row Tag that
        /// SetupFieldMappingGrid sets, so the grid must be filled first.
        /// </summary>
        private void frmGenericColumnMapping_Load(object sender, EventArgs e)
        {
            try
            {
                this.Icon = ExcelToTally.Properties.Resources.icon;

                SetupFieldMappingGrid();
                LoadPreviewData();
                AutoMapColumns();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "");
            }
        }

        private void SetupFieldMappingGrid()
        {
            try
            {
                dgvFieldMapping.Rows.Clear();

                // Add dropdown options
                var columnOptions = new List<string> { "(Not Selected)" };
                // "(Not Selected)" sits at dropdown index 0, which offsets every real column by
                // one from sourceColumns; UpdateMapping therefore matches selections by name, not
                // by position.
                columnOptions.AddRange(sourceColumns);

                var colMapTo = (DataGridViewComboBoxColumn)dgvFieldMapping.Columns["colMapTo"];
                colMapTo.Items.Clear();
                colMapTo.Items.AddRange(columnOptions.ToArray());

                // Add fields to grid
                foreach (var field in mapping.RequiredFields)
                {
                    int rowIndex = dgvFieldMapping.Rows.Add();
                    var row = dgvFieldMapping.Rows[rowIndex];

                    // The asterisk only marks required fields for the user; matching and
                    // validation use the definition in Tag, never this text.
                    row.Cells["colFieldName"].Value = field.DisplayName + (field.IsRequired ? "*" : "");
                    // Keeping the definition on the cell lets later code recover it per row
                    // without a parallel list.
                    row.Cells["colFieldName"].Tag = field; // Store field definition
                    row.Cells["colMapTo"].Value = "(Not Selected)";
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "");
            }
        }

        private void AutoMapColumns()
        {
            try
            {
                // Try to automatically map columns based on keywords
                for (int i = 0; i < dgvFieldMapping.Rows.Count; i++)
                {
                    var row = dgvFieldMapping.Rows[i];
                    // The Tag cast yields null for a row without a definition, and such rows are
                    // skipped.
                    var fieldDef = row.Cells["colFieldName"].Tag as ImportFieldDefinition;

                    if (fieldDef != null)
                    {
                        for (int j = 0; j < sourceColumns.Count; j++)
                        {
                            string sourceCol = sourceColumns[j].ToLower();
                            // The first source column whose lower-cased name contains any keyword
                            // wins, because of the break. For example, keywords {"amount"} with
                            // columns ["Date","Net Amount","Amount"] pick "Net Amount". Two fields
                            // can land on the same column this way; the duplicate check in
                            // UpdateValidation catches that.
                            if (fieldDef.AutoMapKeywords.Any(keyword => sourceCol.Contains(keyword.ToLower())))
                            {
                                row.Cells["colMapTo"].Value = sourceColumns[j];
                                break;
                            }
                        }
                    }
                }

                // The mapping is rebuilt once, after every row has had its guess.
                UpdateMapping();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "");
            }
        }

        private void dgvFieldMapping_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Header cells report index -1 and are ignored.
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    UpdateMapping();
                    UpdatePreview();
                    UpdateValidation();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "");
            }
        }

        private void dgvFieldMapping_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A combo box cell normally commits only when focus leaves it; committing on the dirty
            // flag makes CellValueChanged fire as soon as an item is picked.
            if (dgvFieldMapping.IsCurrentCellDirty && dgvFieldMapping.CurrentCell is DataGridViewComboBoxCell)
                dgvFieldMapping.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void UpdateMapping()
        {
            try
            {
                // Clearing first makes a field switched back to "(Not Selected)" drop out of the
                // mapping instead of keeping its old column.
                mapping.FieldMappings.Clear();

                foreach (DataGridViewRow row in dgvFieldMapping.Rows)
                {
                    var fieldDef = row.Cells["colFieldName"].Tag as ImportFieldDefinition;
                    string selectedColumn = row.Cells["colMapTo"].Value?.ToString();

                    if (fieldDef != null && !string.IsNullOrEmpty(selectedColumn) && selectedColumn != "(Not Selected)")
                    {
                        // IndexOf returns the first match, so if two source columns share a header
                        // name, both selections map to the earlier index.
                        int columnIndex = sourceColumns.IndexOf(selectedColumn);
                        if (columnIndex >= 0)
                        {
                            mapping.SetColumnMapping(fieldDef.FieldName, columnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "");
            }
        }

        private void LoadPreviewData()
        {
            try
            {
                // Load first 3 rows for preview
                previewData = GenericImportHelper.GetPreviewData(filePath, 3);
                UpdatePreview();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "");
                previewData = new List<DataRow>();
            }
        }

        private void UpdatePreview()
        {
            try
            {
                // Columns are cleared as well as rows because they are rebuilt from the field list
                // on every call.
                dgvPreview.Rows.Clear();
                dgvPreview.Columns.Clear();

                if (previewData == null || previewData.Count == 0)
                    return;

                // Create columns based on mapped fields
                foreach (var field in mapping.RequiredFields)
                {
                    // The preview has one column per field, not per source column, so it shows
                    // what each field would receive.
                    dgvPreview.Columns.Add(field.FieldName, field.DisplayName);
                }

                // Adjust column widths
                if (dgvPreview.Columns.Count > 0)
                {
                    foreach (DataGridViewColumn col in dgvPreview.Columns)
                    {
                        // The width is split evenly with a 100 floor. For example, 3 fields give
                        // 377/3 = 125, while 5 fields give 75, which is raised to 100.
                        col.Width = Math.Max(100, 377 / dgvPreview.Columns.Count);
                    }
                }

                // Add preview rows
                foreach (DataRow row in previewData)
                {
                    var previewRow = new List<object>();
                    
                    foreach (var field in mapping.RequiredFields)
                    {
                        // The code treats a negative index as an unmapped field. GetCellValue uses
                        // the index directly on the preview row's table, so the table's column
                        // order must match sourceColumns.
                        int columnIndex = mapping.GetColumnIndex(field.FieldName);
                        string value = GetCellValue(row, columnIndex);
                        previewRow.Add(value);
                    }
                    
                    dgvPreview.Rows.Add(previewRow.ToArray());
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "");
            }
        }

        private string GetCellValue(DataRow row, int columnIndex)
        {
            try
            {
                if (columnIndex >= 0 && columnIndex < row.Table.Columns.Count)
                {
                    // Values are trimmed. A null or DBNull value shows as an empty string, which
                    // tells an empty cell apart from "(Not Mapped)".
                    return row[columnIndex]?.ToString()?.Trim() ?? "";
                }
                return "(Not Mapped)";
            }
            catch
            {
                // Any read failure shows as "(Error)" in that cell instead of stopping the rest of
                // the preview.
                return "(Error)";
            }
        }

        private void UpdateValidation()
        {
            try
            {
                bool isValid = mapping.IsValidMapping();
                btnOK.Enabled = isValid;

                if (!isValid)
                {
                    // Lists every required field that has no column, joined with commas, in
                    // field-definition order.
                    var missingFields = mapping.RequiredFields
                        .Where(f => f.IsRequired && mapping.GetColumnIndex(f.FieldName) < 0)
                        .Select(f => f.DisplayName);
                    
                    lblValidationMessage.Text = "Please map required fields: " + string.Join(", ", missingFields);
                    lblValidationMessage.ForeColor = Color.FromArgb(220, 53, 69);
                }
                else
                {
                    // Check for duplicate mappings
                    var mappedColumns = mapping.FieldMappings.Values.Where(v => v >= 0).ToList();
                    if (mappedColumns.Count != mappedColumns.Distinct().Count())
                    {
                        lblValidationMessage.Text = "Each column can only be mapped to one field";
                        lblValidationMessage.ForeColor = Color.FromArgb(220, 53, 69);
                        btnOK.Enabled = false;
                    }
                    else
                    {
                        lblValidationMessage.Text = "All required fields mapped successfully";
                        lblValidationMessage.ForeColor = Color.FromArgb(40, 167, 69);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "");
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The checks run again here so the user gets a message box explaining why the
                // dialog stays open.
                if (ValidateMapping())
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "");
            }
        }

        private bool ValidateMapping()
        {
            try
            {
                // Check if all required fields have column selected
                var requiredFields = mapping.RequiredFields.Where(f => f.IsRequired).ToList();
                
                foreach (var field in requiredFields)
                {
                    if (mapping.GetColumnIndex(field.FieldName) < 0)
                    {
                        // Only the first missing field is reported before returning.
                        MessageBox.Show($"Please select a column for {field.DisplayName}.", 
                                      "Validation Error", 
                                      MessageBoxButtons.OK, 
                                      MessageBoxIcon.Warning);
                        dgvFieldMapping.Focus();
                        return false;
                    }
                }

                // Check for duplicate mappings
                var mappedColumns = mapping.FieldMappings.Values.Where(v => v >= 0).ToList();
                if (mappedColumns.Count != mappedColumns.Distinct().Count())
                {
                    MessageBox.Show("Each field must be mapped to a different column.", 
                                  "Validation Error", 
                                  MessageBoxButtons.OK, 
                                  MessageBoxIcon.Warning);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "");
                // A failure during validation keeps the dialog open.
                return false;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "");
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                // The handlers ignore their arguments, so null sender and event args are enough
                // here.
                btnCancel_Click(null, null);
                return true;
            }
            else if (keyData == Keys.Enter && btnOK.Enabled)
            {
                btnOK_Click(null, null);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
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
        /// OK starts disabled here and is enabled only by UpdateValidation. The two grid events
        /// that drive live updates are wired in this method.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.lblValidationMessage = new Label();
            this.grpPreview = new GroupBox();
            this.dgvPreview = new DataGridView();
            this.lblSubtitle = new Label();
            this.lblTitle = new Label();
            this.btnOK = new PrimaryButton();
            this.btnCancel = new Button();
            this.grpMapping = new GroupBox();
            this.dgvFieldMapping = new DataGridView();
            this.colMapTo = new DataGridViewComboBoxColumn();
            this.colFieldName = new DataGridViewTextBoxColumn();
            this.grpPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.dgvPreview).BeginInit();
            this.grpMapping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.dgvFieldMapping).BeginInit();
            this.SuspendLayout();
            // 
            // lblValidationMessage
            // 
            this.lblValidationMessage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblValidationMessage.AutoSize = true;
            this.lblValidationMessage.Font = new Font("Segoe UI", 10.2f);
            this.lblValidationMessage.ForeColor = Color.FromArgb(220, 53, 69);
            this.lblValidationMessage.Location = new Point(114, 416);
            this.lblValidationMessage.Name = "lblValidationMessage";
            this.lblValidationMessage.Size = new Size(185, 19);
            this.lblValidationMessage.TabIndex = 4;
            this.lblValidationMessage.Text = "Please map all required fields";
            // 
            // grpPreview
            // 
            this.grpPreview.Controls.Add(this.dgvPreview);
            this.grpPreview.Font = new Font("Segoe UI", 10f, FontStyle.Bold);
            this.grpPreview.ForeColor = Color.FromArgb(52, 58, 64);
            this.grpPreview.Location = new Point(451, 8);
            this.grpPreview.Name = "grpPreview";
            this.grpPreview.Padding = new Padding(15, 12, 15, 16);
            this.grpPreview.Size = new Size(388, 392);
            this.grpPreview.TabIndex = 3;
            this.grpPreview.TabStop = false;
            this.grpPreview.Text = "Preview";
            // 
            // dgvPreview
            // 
            this.dgvPreview.AllowUserToAddRows = false;
            this.dgvPreview.AllowUserToDeleteRows = false;
            this.dgvPreview.AllowUserToResizeRows = false;
            this.dgvPreview.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvPreview.BackgroundColor = Color.White;
            this.dgvPreview.BorderStyle = BorderStyle.Fixed3D;
            this.dgvPreview.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPreview.Location = new Point(10, 25);
            this.dgvPreview.MultiSelect = false;
            this.dgvPreview.Name = "dgvPreview";
            this.dgvPreview.ReadOnly = true;
            this.dgvPreview.RowHeadersVisible = false;
            this.dgvPreview.RowHeadersWidth = 62;
            this.dgvPreview.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvPreview.Size = new Size(363, 351);
            this.dgvPreview.TabIndex = 0;
            // 
            // lblSubtitle
            // 
            this.lblSubtitle.AutoSize = true;
            this.lblSubtitle.Font = new Font("Segoe UI", 10.2f);
            this.lblSubtitle.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblSubtitle.Location = new Point(12, 43);
            this.lblSubtitle.Name = "lblSubtitle";
            this.lblSubtitle.Size = new Size(297, 19);
            this.lblSubtitle.TabIndex = 1;
            this.lblSubtitle.Text = "Select which columns contain the required data";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Segoe UI", 16.2f, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblTitle.Location = new Point(10, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(262, 30);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Map Columns to Import";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Enabled = false;
            this.btnOK.Location = new Point(728, 406);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(96, 36);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnCancel.BackColor = Color.FromArgb(158, 158, 158);
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Font = new Font("Segoe UI", 12f, FontStyle.Bold);
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.Location = new Point(12, 406);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(96, 36);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // grpMapping
            // 
            this.grpMapping.Controls.Add(this.dgvFieldMapping);
            this.grpMapping.Font = new Font("Segoe UI", 10f, FontStyle.Bold);
            this.grpMapping.ForeColor = Color.FromArgb(52, 58, 64);
            this.grpMapping.Location = new Point(12, 65);
            this.grpMapping.Name = "grpMapping";
            this.grpMapping.Padding = new Padding(13, 10, 13, 13);
            this.grpMapping.Size = new Size(433, 335);
            this.grpMapping.TabIndex = 2;
            this.grpMapping.TabStop = false;
            this.grpMapping.Text = "Column Mapping";
            // 
            // dgvFieldMapping
            // 
            this.dgvFieldMapping.AllowUserToAddRows = false;
            this.dgvFieldMapping.AllowUserToDeleteRows = false;
            this.dgvFieldMapping.AllowUserToResizeRows = false;
            this.dgvFieldMapping.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvFieldMapping.BackgroundColor = Color.White;
            this.dgvFieldMapping.BorderStyle = BorderStyle.Fixed3D;
            this.dgvFieldMapping.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFieldMapping.Columns.AddRange(new DataGridViewColumn[] { this.colFieldName, this.colMapTo });
            this.dgvFieldMapping.Location = new Point(13, 21);
            this.dgvFieldMapping.MultiSelect = false;
            this.dgvFieldMapping.Name = "dgvFieldMapping";
            this.dgvFieldMapping.RowHeadersVisible = false;
            this.dgvFieldMapping.RowHeadersWidth = 62;
            this.dgvFieldMapping.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvFieldMapping.Size = new Size(407, 298);
            this.dgvFieldMapping.TabIndex = 0;
            this.dgvFieldMapping.CellValueChanged += new DataGridViewCellEventHandler(this.dgvFieldMapping_CellValueChanged);
            this.dgvFieldMapping.CurrentCellDirtyStateChanged += new EventHandler(this.dgvFieldMapping_CurrentCellDirtyStateChanged);
            // 
            // colMapTo
            // 
            this.colMapTo.DataPropertyName = "MapTo";
            dataGridViewCellStyle1.Font = new Font("Segoe UI", 12f);
            this.colMapTo.DefaultCellStyle = dataGridViewCellStyle1;
            this.colMapTo.FillWeight = 55f;
            this.colMapTo.HeaderText = "Map To Column";
            this.colMapTo.MinimumWidth = 8;
            this.colMapTo.Name = "colMapTo";
            // 
            // colFieldName
            // 
            this.colFieldName.DataPropertyName = "FieldName";
            dataGridViewCellStyle2.Font = new Font("Segoe UI", 12f);
            dataGridViewCellStyle2.ForeColor = Color.FromArgb(33, 37, 41);
            this.colFieldName.DefaultCellStyle = dataGridViewCellStyle2;
            this.colFieldName.FillWeight = 45f;
            this.colFieldName.HeaderText = "Field Name";
            this.colFieldName.MinimumWidth = 8;
            this.colFieldName.Name = "colFieldName";
            this.colFieldName.ReadOnly = true;
            // 
            // frmGenericColumnMapping
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(240, 248, 255);
            this.ClientSize = new Size(849, 453);
            this.Controls.Add(this.grpMapping);
            this.Controls.Add(this.lblValidationMessage);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpPreview);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblSubtitle);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGenericColumnMapping";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Column Mapping";
            this.Load += new EventHandler(this.frmGenericColumnMapping_Load);
            this.grpPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.dgvPreview).EndInit();
            this.grpMapping.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.dgvFieldMapping).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
