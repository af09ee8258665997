using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Reads a PDF bank statement and, on OK, hands back its transactions as
    /// <see cref="BankTable"/> in the Bank_1 layout, every row on Suspense A/C for the bank
    /// suspense screen to clear.
    /// </summary>
    public partial class frmBankPdfImport : BaseForm
    {
        private DataTable statement;

        public frmBankPdfImport()
        {
            InitializeComponent();
        }

        /// <summary>The statement in the Bank_1 layout; set when the dialog returns OK.</summary>
        public DataTable BankTable { get; private set; }

        private void frmBankPdfImport_Load(object sender, EventArgs e)
        {
            Icon = Properties.Resources.icon;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "PDF Files|*.pdf", Title = "Select Bank Statement PDF", RestoreDirectory = true })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                LoadStatement(dialog.FileName);
            }
        }

        private void LoadStatement(string path)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                statement = BankStatementPdfReader.Read(path);
                lblFile.Text = Path.GetFileName(path);
                dgvPreview.DataSource = statement;
                lblCount.Text = statement.Rows.Count == 0
                    ? "No transactions were found in this PDF."
                    : StringHelper.Pluralize(statement.Rows.Count, "transaction") + " found";
                btnImport.Enabled = statement.Rows.Count > 0;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to read the bank statement PDF", LogLevel.Error);
                DialogService.ShowInfo("Unable to read this PDF. It may be scanned or password protected.");
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            // The bank ledger is chosen on the suspense screen, which fills Ledger 2 from it.
            BankTable = new SXBankTransformer().Transform(statement, string.Empty);
            DialogResult = DialogResult.OK;
        }
    }
}
