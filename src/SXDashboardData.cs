/*
 * Holds two settable counts and a DraviViaDocumentPage of documents.
 */
namespace ExcelToTally
{
    public class SXDashboardData
    {
        public int PendingWorkCount { get; set; }
        public int RecentImportCount { get; set; }
        public DraviViaDocumentPage Documents { get; set; }
    }
}
