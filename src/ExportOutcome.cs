namespace ExcelToTally
{
    /// <summary>
    /// NothingProcessed means zero rows were read, apart from rows read but partly failed.
    /// </summary>
    public enum ExportOutcome
    {
        Success,              // Everything returned OK
        CompletedWithErrors,  // OK but there were conversion errors
        NothingProcessed,     // Zero rows read
    }
}
