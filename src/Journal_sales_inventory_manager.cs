namespace ExcelToTally
{
    /// <summary>
    /// Reuses the multi-column sales import with 20 columns under the journal sales inventory
    /// type.
    /// </summary>
    public class Journal_sales_inventory_manager : Multiple_sales_manager
    {
        public Journal_sales_inventory_manager() : base()
        {
            ColumnCount = 20;
            AccountType = ExcelToTally.AccountType.Journal_sales_inventory;
        }
    }
}
