using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Maps the columns of an account type's template (the Tally columns) to the columns of the
    /// user's own sheet, and saves the mapping by name (MappingFileManager).
    /// </summary>
    public partial class frmXlsMapping : BaseForm
    {
        private readonly AccountType _accountType;
        private readonly DataTable _template;

        /// <param name="template">The template sheet as read; its columns are the Tally columns.</param>
        public frmXlsMapping(AccountType accountType, DataTable template)
        {
            InitializeComponent();
            _accountType = accountType;
            _template = template;
        }

        private void frmXlsMapping_Load(object sender, EventArgs e)
        {
            Icon = Properties.Resources.icon;
            lblHeading.Text = "Column Mapping - " + AccountTypeManager.GetAccountTypeDisplayName(_accountType);
            txtMappingName.Text = AccountTypeManager.GetAccountTypeDisplayName(_accountType);
            txtSheetName.Text = _template.TableName;
            txtHeaderRow.Text = "1";

            // Each Tally column starts mapped to the column of the same name.
            foreach (DataColumn column in _template.Columns)
                gridMapping.Rows.Add(column.ColumnName, column.ColumnName);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                string name = txtMappingName.Text.Trim();
                if (name.Length == 0)
                {
                    lblError.Text = "Please enter a name for this mapping.";
                    return;
                }
                // MappingFileManager keeps the first mapping of a name and ignores later ones.
                if (MappingFileManager.Get().Any(m => m.MappingName == name))
                {
                    lblError.Text = "A mapping with this name already exists. Please choose another name.";
                    return;
                }

                gridMapping.EndEdit();
                var mapping = new Mapping
                {
                    CompanyName = AppInfo.CurrentSelection.CompanyName,
                    MappingName = name,
                    SheetName = txtSheetName.Text.Trim(),
                    HeaderRow = txtHeaderRow.Text.Trim(),
                    Column = txtColumns.Text.Trim(),
                    MappingList = gridMapping.Rows.Cast<DataGridViewRow>()
                        .Select(row => new mappingItem
                        {
                            XlsToTallyColumn = Convert.ToString(row.Cells[colTallyColumn.Index].Value),
                            YourColumns = Convert.ToString(row.Cells[colYourColumn.Index].Value)
                        })
                        .ToList()
                };

                MappingFileManager.Write(mapping);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }
    }
}
