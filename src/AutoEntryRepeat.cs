/*
 * Repeat intervals from daily to monthly, with implicit values 0 to 3.
 */
namespace ExcelToTally
{
    public enum AutoEntryRepeat
    {
        Daily,
        Weekly,
        Fortnightly,
        Monthly
    }
}
