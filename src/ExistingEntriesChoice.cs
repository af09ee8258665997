/*
 * How to treat existing entries; ExportAll is zero and is therefore the default.
 */
namespace ExcelToTally
{
    public enum ExistingEntriesChoice
    {
        ExportAll,
        Skip,
        Replace
    }
}
