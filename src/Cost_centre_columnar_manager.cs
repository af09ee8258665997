/*
 * Sets ColumnCount to 20, sets SkipLedgerAmount1Column and selects the columnar cost centre
 * AccountType on Multiple_task_2_manager.
 */
namespace ExcelToTally
{
    public class Cost_centre_columnar_manager : Multiple_task_2_manager
    {
        public Cost_centre_columnar_manager()
        {
            ColumnCount = 20;
            SkipLedgerAmount1Column = true;
            this.AccountType = AccountType.Cost_centre_columnar;
        }
    }
}
