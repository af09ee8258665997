using System;
using System.Data;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// The custom import of one converted statement: shows its rows, lets the user choose which
    /// column gives each row's party name, and hands the mapped rows back for Tally.
    /// </summary>
    public partial class frmImportDocData : BaseForm
    {
        private readonly string _documentId;
        private readonly DataTable _statementTable;

        public frmImportDocData(string documentName, string documentId, DataTable statementTable, BankRowRange rowRange, bool hasMissingEntries)
        {
            InitializeComponent();
            _documentId = documentId;
            _statementTable = statementTable;

            lblTitle.Text = documentName;
            lblRange.Text = rowRange.IsLimited
                ? string.Format("Rows with Sr No {0} to {1} will be sent to Tally.", rowRange.FirstSerialNumber, rowRange.LastSerialNumber)
                : "Every row will be sent to Tally.";
            lblMissingEntries.Visible = hasMissingEntries;
            cmbPartyColumn.Items.AddRange(new object[] { DraviViaBankTableBuilder.PartyNameColumn, "Description", "Reference No" });
            cmbPartyColumn.SelectedIndex = 0;
            dgvRows.DataSource = statementTable;
        }

        private void frmImportDocData_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = Properties.Resources.icon;
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// The column whose text becomes each row's party name; Party Name keeps what Dravivia
        /// detected.
        /// </summary>
        private string PartyColumnName
        {
            get { return (string)cmbPartyColumn.SelectedItem; }
        }

        /// <summary>
        /// A copy of the statement, named after its document, whose Party Name holds the chosen
        /// column's text. The shown table is left as it is.
        /// </summary>
        public DataSet GetMappedDataSet()
        {
            DataTable mapped = _statementTable.Copy();
            if (PartyColumnName != DraviViaBankTableBuilder.PartyNameColumn)
            {
                foreach (DataRow row in mapped.Rows)
                {
                    row[DraviViaBankTableBuilder.PartyNameColumn] = row[PartyColumnName];
                }
            }

            return new DataSet(_documentId) { Tables = { mapped } };
        }
    }
}
