/*
 * Configures Multiple_task_2_manager for sales without inventory: 30 columns, not a sales invoice,
 * and the matching account type.
 */
using System.Windows.Forms;

namespace ExcelToTally
{
    public class Sales_without_inventory_manager : Multiple_task_2_manager
    {
        public Sales_without_inventory_manager()
        {
            ColumnCount = 30;
            IsSalesInvoice = false;
            AccountType = AccountType.Sales_without_inventory;
        }
    }
}
