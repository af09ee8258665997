namespace ExcelToTally
{
    /// <summary>
    /// What the side panel of the bank suspense screen shows: the current row's narration and
    /// keywords (Remaining), the cleared ledgers, or the parties detected in pending rows.
    /// </summary>
    public enum BankSuspenseCardMode
    {
        Remaining,
        Cleared,
        DetectedParties
    }
}
