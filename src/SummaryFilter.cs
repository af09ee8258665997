/*
 * Summary filters; None is zero, so an unset filter is None.
 */
namespace ExcelToTally
{
    public enum SummaryFilter
    {
        None,
        TotalTransactions,
        Cleared,
        Pending,
        PartyDetected
    }
}
