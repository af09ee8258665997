/*
 * Fetches the Tally ledgers or stock items as the alias table, chosen by account type, and shows
 * the matching form modally with the user's data.
 */
using System.Data;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class MatchingLedgerManager
    {
        public void Process(AccountType accountType, DataTable dataTable)
        {
            PullTallyDataManager pullTallyDataManager = new PullTallyDataManager(600000);

            // Any other account type leaves this as an empty table with no columns, and the form
            // still opens.
            DataTable dtAlias = new DataTable();
            if (accountType == AccountType.Matching_ledger_names)
            {
                dtAlias = pullTallyDataManager.GetLedgers().ConvertToTable();
            }
            else if (accountType == AccountType.Matching_item_names)
            {
                dtAlias = pullTallyDataManager.GetStockItems().ConvertToTable();
            }

            frmMatchingLedger form = new frmMatchingLedger();
            form.BringToFront();
            form.LoadTable(dataTable, dtAlias);
            form.ShowDialog();
        }
    }
}
