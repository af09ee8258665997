/*
 * Configures the shared Multiple_task_2_manager conversion for purchases: 30 ledger columns,
 * non-sales-invoice mode and the Purchase_without_inventory account type.
 */
using System.Windows.Forms;

namespace ExcelToTally
{
    public class Purchase_without_inventory_manager : Multiple_task_2_manager
    {
        public Purchase_without_inventory_manager()
        {
            ColumnCount = 30;
            IsSalesInvoice = false;
            AccountType = AccountType.Purchase_without_inventory;
        }

    }
}
