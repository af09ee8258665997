/*
 * Sets ColumnCount to 30 and SkipLedgerAmount1Column on Multiple_task_2_manager, leaving
 * AccountType unchanged.
 */
namespace ExcelToTally
{
    public class Cost_centre_manager : Multiple_task_2_manager
    {
        public Cost_centre_manager()
        {
            ColumnCount = 30;
            SkipLedgerAmount1Column = true;
        }
    }
}
