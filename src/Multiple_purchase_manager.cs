/*
 * Inherits everything from Multiple_sales_manager, setting only ColumnCount to 20 and AccountType
 * to Multiple_purchase.
 */
using System.Windows.Forms;

namespace ExcelToTally
{
    public class Multiple_purchase_manager : Multiple_sales_manager
    {
        public Multiple_purchase_manager()
        {
            ColumnCount = 20;
            base.AccountType = AccountType.Multiple_purchase;
        }
    }
}
