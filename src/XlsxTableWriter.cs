using System;
using System.Data;
using System.Globalization;
using System.Linq;
using ClosedXML.Excel;

namespace ExcelToTally
{
    /// <summary>
    /// Writes a table as a one-sheet .xlsx workbook, the "Tally Import Sheet" tab: the column
    /// names as the header row, then one row per table row.
    /// </summary>
    public static class XlsxTableWriter
    {
        private const string SheetName = "Tally Import Sheet";

        /// <summary>
        /// Cells are written as text, except in the named numeric columns, where a value that
        /// reads as a number (in the current culture) is written as a number. Empty values leave
        /// the cell empty.
        /// </summary>
        public static void Write(DataTable table, string path, string[] numericColumns)
        {
            using (XLWorkbook workbook = new XLWorkbook())
            {
                IXLWorksheet sheet = workbook.Worksheets.Add(SheetName);
                for (int column = 0; column < table.Columns.Count; column++)
                {
                    string name = table.Columns[column].ColumnName;
                    bool numeric = numericColumns.Contains(name);
                    sheet.Cell(1, column + 1).Value = name;
                    for (int row = 0; row < table.Rows.Count; row++)
                    {
                        sheet.Cell(row + 2, column + 1).Value = CellValue(Convert.ToString(table.Rows[row][column]), numeric);
                    }
                }
                workbook.SaveAs(path);
            }
        }

        private static XLCellValue CellValue(string text, bool numeric)
        {
            double number;
            if (numeric && double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out number))
            {
                return number;
            }
            return string.IsNullOrEmpty(text) ? Blank.Value : (XLCellValue)text;
        }
    }
}
