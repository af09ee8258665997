using System.Collections.Generic;

namespace ExcelToTally
{
    /// <summary>
    /// Confirms a change applied to many rows at once: shows the search that picked them, the
    /// ledger and voucher type to be written (either may be empty) and the row count. OK applies.
    /// </summary>
    public partial class frmConfirmBulkApply : BaseForm
    {
        public frmConfirmBulkApply(string searchText, string ledger, string voucherType, int rowCount)
        {
            InitializeComponent();
            var lines = new List<string> { "Apply to " + StringHelper.Pluralize(rowCount, "row") + "?", string.Empty };
            if (!string.IsNullOrWhiteSpace(searchText))
                lines.Add("Search:  " + searchText);
            if (!string.IsNullOrWhiteSpace(ledger))
                lines.Add("Ledger:  " + ledger);
            if (!string.IsNullOrWhiteSpace(voucherType))
                lines.Add("Voucher type:  " + voucherType);
            lblMessage.Text = string.Join("\r\n", lines);
        }
    }
}
