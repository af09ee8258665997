/*
 * Reuses Multiple_sales_manager, setting ColumnCount to 20 and AccountType to Multiple_purchase.
 */
namespace ExcelToTally
{
    public class Journal_manager : Multiple_sales_manager
    {
        public Journal_manager() : base()
        {
            ColumnCount = 20;
            AccountType = ExcelToTally.AccountType.Multiple_purchase;
        }
    }
}
