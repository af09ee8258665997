using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Static helpers for reading a workbook into a DataTable. Failures are logged and turned into
    /// an empty list or null, so callers never see an exception.
    /// </summary>
    public class ExcelFileManager
    {
        /// <summary>
        /// Value passed to the reader when the sheet is read without a header row.
        /// </summary>
        public const int NoHeaderRow = 0;

        /// <summary>
        /// Get all sheet names from an Excel file
        /// </summary>
        /// <param name="filePath">Path to Excel file</param>
        /// <returns>List of sheet names</returns>
        public static List<string> GetExcelSheets(string filePath)
        {
            try
            {
                // Check if file exists
                if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                {
                    // A missing path gives an empty list rather than an error, the same as a file
                    // with no sheets.
                    return new List<string>();
                }

                return ReadSheetNames(filePath);
            }
            catch (Exception ex)
            {
                Logger.LogException("Error reading Excel sheets from " + filePath + ": " + ex.Message);
                return new List<string>();
            }
        }

        /// <summary>
        /// Lists the sheets of a workbook through an OleDb connection.
        /// </summary>
        private static List<string> ReadSheetNames(string filePath)
        {
            List<string> sheets = new List<string>();

            // A csv file has no sheets, so it is listed as a single sheet with this name.
            if (Path.GetExtension(filePath).ToLower() == ".csv")
            {
                return new List<string> { "Sheet1" };
            }

            try
            {
                // NoHeaderRow is used so the schema is read without taking the first row as column
                // names.
                using (OleDbConnection connection = new OleDbConnection(ExcelManager.ExcelReader.GetConnectionString(filePath, NoHeaderRow)))
                {
                    connection.Open();

                    // The schema's Tables rowset can list named ranges as well as worksheets;
                    // IsWorksheetTable keeps only the names ending in a dollar sign.
                    DataTable sheetTable = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                    foreach (DataRow row in sheetTable.Rows)
                    {
                        string tableName = row["TABLE_NAME"].ToString();
                        if (IsWorksheetTable(tableName))
                        {
                            sheets.Add(SheetFinder.CleanSheetName(tableName));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure partway through still returns the sheets gathered so far.
                Logger.LogException(ex, "Failed to get sheet names using OleDb for file: " + filePath, LogLevel.Warning);
            }

            return sheets;
        }

        private static bool IsWorksheetTable(string tableName)
        {
            // A sheet name with spaces or special characters comes back quoted, so the dollar sign
            // is followed by a closing quote.
            return tableName.EndsWith("$") || tableName.EndsWith("$'");
        }

        /// <summary>
        /// Get data from a specific Excel sheet with improved fault tolerance
        /// </summary>
        /// <param name="filePath">Path to Excel file</param>
        /// <param name="sheetName">Name of sheet to read</param>
        /// <param name="startRow">First row to include (1-based, inclusive)</param>
        /// <param name="endRow">Last row to include (-1 for all)</param>
        /// <param name="band">Header band to name the columns from, if any.</param>
        /// <returns>DataTable with sheet data, or null if error</returns>
        public static DataTable GetExcelData(string filePath, string sheetName, int startRow = 1, int endRow = -1, HeaderBand band = null)
        {
            try
            {
                // Check if file exists
                if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                {
                    return null;
                }

                // The sheet is read over the range A1:CV without a header row of its own.
                ExcelReadInfo info = new ExcelReadInfo
                {
                    FilePath = filePath,
                    SheetName = sheetName,
                    HeaderRow = "A1:CV",
                };
                // No header row here, so row 1 of the table is row 1 of the range, the header text
                // included; the header band is found later.
                DataSet dataSet = ExcelManager.ExcelReader.Read(info, NoHeaderRow);

                if (dataSet == null || dataSet.Tables.Count == 0)
                {
                    return null;
                }

                // Only the first table is used; one read yields one sheet.
                DataTable table = dataSet.Tables[0];

                // Put back the exact values of the numeric cells as the file holds them.
                ExactNumbers.Restore(table, filePath, sheetName);

                // Rename columns with Excel-style names
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    // Columns get position names A, B, C... before trimming, so a column keeps its
                    // letter even after columns to its right are dropped.
                    table.Columns[i].ColumnName = GetExcelColumnName(i);
                }

                // Drop the empty columns at the end of the range.
                TrimToUsedColumns(table);

                // Name the columns from the header band.
                HeaderFinder.ApplyNames(table, band);

                // Filter rows by range
                return FilterRowsByRange(table, startRow, endRow);
            }
            catch (Exception ex)
            {
                // Any failure gives null, the same as a missing file or an empty read, so callers
                // cannot tell the cases apart.
                Logger.LogException(ex, "Error reading Excel data from file: " + filePath + ", sheet: " + sheetName, LogLevel.Warning);
                return null;
            }
        }

        /// <summary>
        /// Drops the spare columns at the end of a sheet's range.
        /// </summary>
        private static void TrimToUsedColumns(DataTable sheet)
        {
            // Columns are removed from the far end backwards until one holds data.
            for (int column = sheet.Columns.Count - 1; column >= 0; column--)
            {
                // Stops at the first column from the right that holds data; empty columns to its
                // left stay, so letters still match positions.
                if (ColumnHasData(sheet, column))
                {
                    return;
                }

                // Removing from the end keeps the indexes of the columns not yet checked valid.
                sheet.Columns.RemoveAt(column);
            }
        }

        private static bool ColumnHasData(DataTable sheet, int column)
        {
            foreach (DataRow row in sheet.Rows)
            {
                // Whitespace-only and DBNull cells count as empty.
                if (!string.IsNullOrWhiteSpace(row[column].ToString()))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Works out where the data starts and ends inside a sheet's range, and reads
        /// the header band off the top of it when there is one.
        /// </summary>
        public static ExcelLayout DetectLayout(DataTable rawTable)
        {
            // Defaults for an empty table: no header and a RowCount of 0, since LastDataRow 0 is
            // below FirstDataRow 1.
            ExcelLayout layout = new ExcelLayout { Header = HeaderBand.None(), FirstDataRow = 1, LastDataRow = 0 };

            if (rawTable == null || rawTable.Rows.Count == 0)
            {
                return layout;
            }

            // The last populated row marks the bottom edge.
            layout.LastDataRow = LastPopulatedRow(rawTable);

            // The header search is limited to rows up to the last populated one, so trailing blank
            // rows cannot be taken for a header.
            layout.Header = HeaderFinder.Find(rawTable, layout.LastDataRow);

            // The data starts at the first populated row after the header band.
            layout.FirstDataRow = FirstPopulatedRow(rawTable, layout.Header.LastRow + 1, layout.LastDataRow);

            return layout;
        }

        /// <summary>
        /// Returns the first row with data from firstChecked to lastRow, all 1-based. If none has
        /// data, it returns the start row, so RowCount can still come out as 0.
        /// </summary>
        private static int FirstPopulatedRow(DataTable table, int firstChecked, int lastRow)
        {
            // A header ending at row 0 (none) makes firstChecked 1; Math.Max also guards against a
            // smaller value.
            for (int index = Math.Max(1, firstChecked); index <= lastRow; index++)
            {
                if (RowHasData(table.Rows[index - 1]))
                {
                    return index;
                }
            }

            return Math.Max(1, firstChecked);
        }

        private static int LastPopulatedRow(DataTable table)
        {
            // Work from the last row backwards; the first one with data in it is the last row.
            for (int index = table.Rows.Count; index >= 1; index--)
            {
                if (RowHasData(table.Rows[index - 1]))
                {
                    return index;
                }
            }

            // 0 means no row has data; DetectLayout treats that as an empty layout.
            return 0;
        }

        private static bool RowHasData(DataRow row)
        {
            return row.ItemArray.Any(value => !string.IsNullOrWhiteSpace(Convert.ToString(value)));
        }

        /// <summary>
        /// Build a copy that keeps <paramref name="rowCount"/> rows starting at the 1-based
        /// row <paramref name="firstRow"/>. The source table is left unchanged.
        /// </summary>
        public static DataTable TakeRows(DataTable table, int firstRow, int rowCount)
        {
            DataTable copy = table.Clone();
            // Rows before 1 are skipped yet still count toward rowCount. For example, firstRow 0
            // and rowCount 3 copies rows 1 and 2 only.
            for (int row = firstRow; row < firstRow + rowCount && row <= table.Rows.Count; row++)
            {
                if (row >= 1)
                {
                    // ImportRow copies the row's values and state; the source row stays in its own
                    // table.
                    copy.ImportRow(table.Rows[row - 1]);
                }
            }

            return copy;
        }

        /// <summary>
        /// Filter rows to only include specified range
        /// </summary>
        /// <param name="table">Source DataTable</param>
        /// <param name="startRow">Starting row (1-based)</param>
        /// <param name="endRow">End row (1-based, -1 for all)</param>
        /// <returns>Filtered DataTable</returns>
        private static DataTable FilterRowsByRange(DataTable table, int startRow, int endRow)
        {
            try
            {
                DataTable filteredTable = table.Clone();
                int start = startRow - 1; // Convert to 0-based index
                // -1 means through the last row. For example, startRow 3 and endRow -1 on 10 rows
                // give indexes 2 to 9.
                int end = endRow == -1 ? table.Rows.Count - 1 : endRow - 1; // Convert to 0-based index

                // Ensure indices are within bounds
                if (start < 0) start = 0;
                if (end >= table.Rows.Count) end = table.Rows.Count - 1;
                // A start past the end, or an empty table (end becomes -1), gives an empty table
                // with the same columns.
                if (start > end)
                {
                    return filteredTable; // Return empty table with same structure
                }

                // Copy rows within the specified range
                for (int i = start; i <= end; i++)
                {
                    if (i < table.Rows.Count)
                    {
                        DataRow newRow = filteredTable.NewRow();
                        newRow.ItemArray = table.Rows[i].ItemArray;
                        filteredTable.Rows.Add(newRow);
                    }
                }

                return filteredTable;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error filtering rows by range: " + startRow + "-" + endRow, LogLevel.Warning);
                // On failure an empty copy of the columns is returned, never the unfiltered table.
                return table?.Clone() ?? new DataTable(); // Return empty table on error
            }
        }

        /// <summary>
        /// Convert column index to Excel column name (A, B, C, ..., AA, AB, etc.)
        /// </summary>
        /// <param name="columnIndex">Zero-based column index</param>
        /// <returns>Excel column name</returns>
        public static string GetExcelColumnName(int columnIndex)
        {
            string columnName = "";
            while (columnIndex >= 0)
            {
                // Bijective base 26: there is no zero letter, so after each digit one is taken
                // off. For example, 0 gives A, 25 gives Z, 26 gives AA and 701 gives ZZ.
                columnName = (char)('A' + columnIndex % 26) + columnName;
                columnIndex = columnIndex / 26 - 1;
            }
            return columnName;
        }
    }

    /// <summary>
    /// Where the data starts and ends inside a sheet's range, and the header band above it.
    /// </summary>
    public class ExcelLayout
    {
        public HeaderBand Header { get; set; }

        /// <summary>
        /// FirstDataRow and LastDataRow are 1-based rows within the table, inclusive.
        /// </summary>
        public int FirstDataRow { get; set; }

        public int LastDataRow { get; set; }

        /// <summary>
        /// True when the header band has names for the columns.
        /// </summary>
        public bool HasHeaderRow
        {
            get
            {
                return Header != null && Header.HasNames;
            }
        }

        public int RowCount
        {
            get
            {
                // For example, rows 3 to 7 give 5; a last row above the first gives 0.
                return LastDataRow >= FirstDataRow ? LastDataRow - FirstDataRow + 1 : 0;
            }
        }

        public ExcelLayout()
        {
            Header = HeaderBand.None();
        }
    }
}
