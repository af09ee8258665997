/*
 * Side of a journal line: Debit is 0 and Credit is 1.
 */
namespace ExcelToTally
{
    public enum JournalSide
    {
        Debit,
        Credit
    }
}
