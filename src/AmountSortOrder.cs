/*
 * Three sort choices for amounts: serial order, descending, or ascending.
 */
namespace ExcelToTally
{
    public enum AmountSortOrder
    {
        SerialNumber,
        HighToLow,
        LowToHigh
    }
}
