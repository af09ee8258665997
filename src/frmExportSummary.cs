using System;
using System.Data;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Shows the rows about to be sent to Tally after the checks. Yes sends them; anything else
    /// stops the export.
    /// </summary>
    public partial class frmExportSummary : BaseForm
    {
        private readonly AccountType _accountType;
        private Action _onShown;

        public frmExportSummary(AccountType accountType)
        {
            InitializeComponent();
            _accountType = accountType;
        }

        /// <summary>
        /// Shows <paramref name="table"/>; <paramref name="onShown"/> runs once the window is on
        /// screen.
        /// </summary>
        public void SetTable(DataTable table, Action onShown)
        {
            _onShown = onShown;
            LoadTable(table);
        }

        public void LoadTable(DataTable table)
        {
            dgvRows.DataSource = table;
            string type = AccountTypeManager.GetAccountTypeDisplayName(_accountType);
            lblTitle.Text = type + " - ready to send to Tally";
            lblSummary.Text = StringHelper.Pluralize(table.Rows.Count, "row") + " checked and ready. Press \"Send to Tally\" to import them, or Cancel to stop.";
            btnSend.Enabled = table.Rows.Count > 0;
        }

        private void frmExportSummary_Load(object sender, EventArgs e)
        {
            Icon = Properties.Resources.icon;
        }

        private void frmExportSummary_Shown(object sender, EventArgs e)
        {
            _onShown?.Invoke();
        }
    }
}
