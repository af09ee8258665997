/*
 * Reuses Multiple_sales_manager unchanged apart from a ColumnCount of 20 and the
 * Journal_purchase_inventory account type.
 */
namespace ExcelToTally
{
    public class Journal_purchase_inventory_manager : Multiple_sales_manager
    {
        public Journal_purchase_inventory_manager() : base()
        {
            ColumnCount = 20;
            AccountType = ExcelToTally.AccountType.Journal_purchase_inventory;
        }
    }
}
