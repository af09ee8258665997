/*
 * Date order choices; Original, being zero, is the default value.
 */
namespace ExcelToTally
{
    public enum BankDateSortOrder
    {
        Original,
        OldestFirst,
        NewestFirst
    }
}
