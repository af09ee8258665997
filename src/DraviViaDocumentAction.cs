/*
 * Actions on a document; None is zero and is the default when unset.
 */
namespace ExcelToTally
{
    public enum DraviViaDocumentAction
    {
        None,
        DownloadExcel,
        DownloadSortedExcel,
        ExportToTally
    }
}
