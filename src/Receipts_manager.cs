/*
 * Payment conversion with AccountType Receipts, so the credit ledger entry is written first.
 */
using System.Windows.Forms;

namespace ExcelToTally
{
    public class Receipts_manager : Payment_manager
    {
        public Receipts_manager()
        {
            AccountType = AccountType.Receipts;
        }

    }
}
