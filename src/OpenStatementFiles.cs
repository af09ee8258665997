/*
 * Gathers open PDF paths and open Excel workbooks into one object, creatable only through FindAll
 * since the constructor is private.
 */
using System.Collections.Generic;

namespace ExcelToTally
{
    // The PDFs and Excel workbooks currently open, gathered together in one call.
    public class OpenStatementFiles
    {
        public List<string> PdfPaths { get; private set; }
        public List<OpenWorkbook> Workbooks { get; private set; }

        private OpenStatementFiles(List<string> pdfPaths, List<OpenWorkbook> workbooks)
        {
            PdfPaths = pdfPaths;
            Workbooks = workbooks;
        }

        public static OpenStatementFiles FindAll()
        {
            // A null workbook result becomes an empty list, so Workbooks is never null here.
            List<OpenWorkbook> workbooks = OpenExcelWorkbooks.FindAll() ?? new List<OpenWorkbook>();
            return new OpenStatementFiles(OpenPdfFiles.FindAll(), workbooks);
        }
    }
}
