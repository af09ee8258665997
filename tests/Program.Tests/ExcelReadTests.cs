/*
 * Writes small workbooks and a CSV file with ClosedXML and reads them back through ExcelReader,
 * ExcelFileManager, ExcelFileHelper and XlsxTableWriter. The tests check column names, value
 * types, blank cells and how sheets are found. xUnit builds a new instance for each test, so each
 * test gets its own temporary folder, which the constructor creates and Dispose deletes with its
 * contents. The constructor also calls BehindLicenceCheck, so the static licence info and the
 * settings are set before any reader runs.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using ExcelManager;
using Xunit;

namespace ExcelToTally.Tests
{
    /// <summary>
    /// Workbooks and CSV files read as the program reads them (ExcelReader, ExcelFileManager),
    /// through the OLE DB provider (its stand-in off Windows).
    /// </summary>
    public class ExcelReadTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" form (32 hex digits, no dashes) keeps the folders of separate instances
        /// apart.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ExcelReadTests-" + Guid.NewGuid().ToString("N"));

        public ExcelReadTests()
        {
            Directory.CreateDirectory(folder);
            TallyStandInFixture.BehindLicenceCheck();
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>A sheet like a template: a title row, the header row at row 3, then data.</summary>
        private string WriteSalesWorkbook()
        {
            string path = Path.Combine(folder, "Sales.xlsx");
            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.AddWorksheet("Sales Register");
                sheet.Cell("A1").Value = "Sales of April";
                // Column B's header is left empty, so the reader has to make up a name for it. Row
                // 2 stays empty between the title and the header.
                string[] headers = { "PARTY NAME", "", "VOUCHER NO.", "Amount", "Date" };
                for (int i = 0; i < headers.Length; i++)
                    sheet.Cell(3, i + 1).Value = headers[i];
                sheet.Cell("A4").Value = "Acme"; sheet.Cell("C4").Value = "S-1"; sheet.Cell("D4").Value = 1500.5; sheet.Cell("E4").Value = new DateTime(2024, 4, 15);
                sheet.Cell("A5").Value = "Bolt"; sheet.Cell("C5").Value = "S-2"; sheet.Cell("D5").Value = 200; sheet.Cell("E5").Value = new DateTime(2024, 4, 16);
                // Row 6 is skipped and row 7 has no voucher number or date, which gives a fully
                // blank row and a row with gaps.
                sheet.Cell("A7").Value = "Crane"; sheet.Cell("D7").Value = 75;
                workbook.AddWorksheet("Notes").Cell("A1").Value = "x";
                workbook.SaveAs(path);
            }
            return path;
        }

        [Fact]
        public void TemplateRangeGivesHeaderNamesTypedValuesAndEmptyCellsAsNull()
        {
            string path = WriteSalesWorkbook();

            // HeaderRow "A3:E" is a range open at the bottom: the header is at row 3, columns run
            // from A to E, and rows run down to the last used one.
            DataTable table = ExcelReader.Read(new ExcelReadInfo { FilePath = path, SheetName = "Sales Register", HeaderRow = "A3:E" }).Tables[0];

            // The empty header becomes "F2", named by its column position, and the dot in "VOUCHER
            // NO." comes back as "#".
            Assert.Equal(new[] { "PARTY NAME", "F2", "VOUCHER NO#", "Amount", "Date" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // Rows run to the last used row, the blank row 6 included.
            Assert.Equal(4, table.Rows.Count);
            Assert.Equal(typeof(double), table.Columns["Amount"].DataType);
            Assert.Equal(new DateTime(2024, 4, 15), table.Rows[0]["Date"]);
            Assert.Equal(DBNull.Value, table.Rows[3]["VOUCHER NO#"]);
            Assert.True(table.Rows[2].ItemArray.All(value => value == DBNull.Value));

            // With "A3:E4" the range ends at row 4, so only one data row is read.
            DataTable firstRow = ExcelReader.Read(new ExcelReadInfo { FilePath = path, SheetName = "Sales Register", HeaderRow = "A3:E4" }).Tables[0];
            Assert.Equal("Acme", firstRow.Rows.Cast<DataRow>().Single()["PARTY NAME"]);
        }

        [Fact]
        public void SheetListAndHeaderlessReadNameColumnsByLetter()
        {
            string path = WriteSalesWorkbook();

            Assert.Equal(new[] { "Notes", "Sales Register" }, ExcelFileManager.GetExcelSheets(path).OrderBy(name => name));
            // Read with no header row (F1...), then named by column letter and cut to the used columns.
            DataTable raw = ExcelFileManager.GetExcelData(path, "Sales Register");
            Assert.Equal(new[] { "A", "B", "C", "D", "E" }, raw.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // With no header row, the title is index 0 and empty row 2 is index 1, so header row 3
            // is index 2.
            Assert.Equal("PARTY NAME", raw.Rows[2]["A"]);
        }

        [Fact]
        public void MissingSheetEndsInTheToleratedFailurePath()
        {
            string path = WriteSalesWorkbook();

            // A sheet that is not in the workbook makes ReadWithoutErrorDialog return null instead
            // of throwing.
            Assert.Null(ExcelReader.ReadWithoutErrorDialog(new ExcelReadInfo { FilePath = path, SheetName = "Purchase", HeaderRow = "A1:E" }));
        }

        [Fact]
        public void ABankStatementSheetNameWithASpaceIsFoundAndRead()
        {
            string path = Path.Combine(folder, "statement.xlsx");
            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.AddWorksheet("Bank Statement");
                sheet.Cell("A1").Value = "Date"; sheet.Cell("B1").Value = "Narration";
                sheet.Cell("A2").Value = "05-04-2024"; sheet.Cell("B2").Value = "NEFT ACME";
                workbook.SaveAs(path);
            }

            Assert.Equal("Bank Statement", ExcelReader.GetFirstSheetName(path));
            // GetBankReaderInfo gets only the account type and the path. The assert above shows
            // which sheet the read is expected to land on.
            DataSet read = ExcelReader.ReadWithoutErrorDialog(ExcelFileHelper.GetBankReaderInfo(AccountType.Dravivia_Bank, path));
            Assert.Equal("NEFT ACME", read.Tables[0].Rows[0]["Narration"]);
        }

        [Fact]
        public void CsvReadsWithItsHeaderRow()
        {
            string path = Path.Combine(folder, "orders.csv");
            // The quoted "1,180.00" holds a comma that must not split the field, and IN-2 has an
            // empty amount.
            File.WriteAllText(path, "Invoice Number,Invoice Amount,Ship To State\nIN-1,\"1,180.00\",Maharashtra\nIN-2,,Goa\n");

            DataTable table = ExcelReader.ReadCsv(new ExcelReadInfo { FilePath = path }).Tables[0];

            Assert.Equal(new[] { "Invoice Number", "Invoice Amount", "Ship To State" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // The amount stays text with its separator, while the empty field reads as DBNull.
            Assert.Equal("1,180.00", table.Rows[0]["Invoice Amount"]);
            Assert.Equal(DBNull.Value, table.Rows[1]["Invoice Amount"]);
        }

        [Fact]
        public void XlsxTableWriterOutputReadsBackWithItsNumbers()
        {
            var data = new DataTable();
            data.Columns.Add("Party");
            data.Columns.Add("Taxable Value");
            data.Rows.Add("Acme", "1000.50");
            string path = Path.Combine(folder, "Import.xlsx");

            // The third argument names the columns to write as numbers, so "1000.50" reads back as
            // the double 1000.5.
            XlsxTableWriter.Write(data, path, new[] { "Taxable Value" });

            DataTable table = ExcelReader.Read(new ExcelReadInfo { FilePath = path, SheetName = ExcelFileManager.GetExcelSheets(path).Single(), HeaderRow = "A1:B" }).Tables[0];
            Assert.Equal("Acme", table.Rows[0]["Party"]);
            Assert.Equal(1000.5, table.Rows[0]["Taxable Value"]);
        }
    }
}
