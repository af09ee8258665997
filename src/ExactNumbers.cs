/*
 * Reads the exact numeric values of an .xlsx worksheet through XlsxNumberReader and writes each
 * one over the matching cell of a decimal column in the DataTable, but only when it agrees with
 * the text shown there. Restore is the public entry point. It catches any exception, logs a
 * warning and leaves the table as it was given. Each cell is placed by subtracting the range's
 * top-left row and column, so table row 0, column 0 is that corner. ShouldReplace accepts a value
 * only within half a unit of the last digit shown.
 */
using System;
using System.Data;
using System.Globalization;

namespace ExcelToTally
{
    /// <summary>
    /// Puts back on numeric columns the value the worksheet holds, read off the raw
    /// workbook. A failure is logged and the value that was given stands.
    /// </summary>
    public static class ExactNumbers
    {
        private const decimal RATIO = 10M;

        private const decimal HALF_STEP = 0.5M;

        public static void Restore(DataTable sheet, string filePath, string sheetName)
        {
            try
            {
                TryRestore(sheet, filePath, sheetName);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, $"Could not read exact numbers from {filePath}, sheet {sheetName}. Using the values as Excel shows them.", LogLevel.Warning);
            }
        }

        private static void TryRestore(DataTable sheet, string excelPath, string worksheet)
        {
            if (!XlsxNumberReader.IsXlsxFile(excelPath))
            {
                return;
            }

            SheetNumbers numbers = XlsxNumberReader.Read(excelPath, worksheet);
            if (numbers == null)
            {
                return;
            }

            foreach (SheetNumber cell in numbers.Cells)
            {
                // Subtracting the corner turns the file's 1-based coordinates into 0-based table
                // indexes: cell row 5 in a range starting at row 3 lands on table row 2.
                Restore(sheet, cell.Row - numbers.FirstRow, cell.Column - numbers.FirstColumn, cell.Value);
            }
        }

        private static void Restore(DataTable sheet, int row, int column, decimal value)
        {
            // Cells that fall outside the table are ignored.
            if (row < 0 || row >= sheet.Rows.Count || column < 0 || column >= sheet.Columns.Count)
            {
                return;
            }

            // Text cells keep whatever text they hold.
            if (sheet.Columns[column].DataType != typeof(decimal))
            {
                return;
            }

            string given = Convert.ToString(sheet.Rows[row][column]).Trim();
            if (!ShouldReplace(value, given))
            {
                return;
            }

            sheet.Rows[row][column] = value.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The exact value replaces the shown one only when the two differ by no more than
        /// half a unit in the last digit shown.
        /// </summary>
        private static bool ShouldReplace(decimal exact, string given)
        {
            decimal shown;
            if (!decimal.TryParse(given, NumberStyles.Float | NumberStyles.AllowThousands | NumberStyles.AllowTrailingSign, CultureInfo.CurrentCulture, out shown))
            {
                return false;
            }

            // An equal value needs no write.
            if (exact == shown)
            {
                return false;
            }

            // For "1.23" the tolerance is 0.01, so the limit is 0.005: an exact 1.2345 differs by
            // 0.0045 and replaces it, while 1.24 differs by 0.01 and does not.
            return Math.Abs(exact - shown) <= Tolerance(given) * HALF_STEP;
        }

        private static decimal Tolerance(string value)
        {
            // Text after an E is the exponent. "1.2E3" has one fraction digit and exponent 3, so
            // its unit is 10^(3-1) = 100.
            string[] parts = value.ToUpperInvariant().Split('E');
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            int position = parts[0].IndexOf(separator, StringComparison.Ordinal);

            int fraction = position < 0 ? 0 : parts[0].Length - position - separator.Length;
            int exponent = 0;
            if (parts.Length > 1)
            {
                // An unparsable exponent leaves exponent at 0.
                int.TryParse(parts[1], NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out exponent);
            }

            return Power(exponent - fraction);
        }

        private static decimal Power(int exponent)
        {
            decimal result = 1M;
            // Multiplies or divides by ten |exponent| times, so Power(-2) is 0.01 and Power(0) is
            // 1.
            for (int step = 0; step < Math.Abs(exponent); step++)
            {
                result = exponent > 0 ? result * RATIO : result / RATIO;
            }

            return result;
        }
    }
}
