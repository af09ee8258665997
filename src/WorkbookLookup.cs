/*
 * Carries whether a workbook is open, its copy's file name and its open sheet.
 */
namespace ExcelToTally
{
    public class WorkbookLookup
    {
        public static readonly WorkbookLookup NotOpen = new WorkbookLookup();

        public bool IsOpen { get; set; }
        public string CopyFileName { get; set; }
        public string OpenSheetName { get; set; }
    }
}
