namespace ExcelToTally
{
    /// <summary>
    /// One Smart Import use not yet reported to the licence service.
    /// </summary>
    public class SmartImportUsageEntry
    {
        public string UsageID { get; set; }
        public int SheetCount { get; set; }
        public string UsedOn { get; set; }
    }
}
