/*
 * Reassigns the same ColumnCount, SkipLedgerAmount1Column and AccountType that
 * Cost_centre_multiple_manager's constructor already set.
 */
namespace ExcelToTally
{
    public class Cost_centre_4_manager : Cost_centre_multiple_manager
    {
        public Cost_centre_4_manager()
        {
            ColumnCount = 20;
            SkipLedgerAmount1Column = true;
            this.AccountType = AccountType.Cost_centre_multiple;
        }
    }
}
