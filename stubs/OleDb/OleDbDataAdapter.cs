// Stand-in for the Windows OLE DB provider (ACE/Jet), which Mono lacks: runs the one query the
// program sends, "select * from [Sheet$Range]" (also "['My Sheet$']" and, for the text driver,
// "[data.csv]"), and fills a table as the provider does: the range's first row as column names
// when HDR=Yes, F1…Fn otherwise, one column per column of the range, DBNull for empty cells, and
// column types as with IMEX=1.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    /// <summary>
    /// Fills tables from a sheet range of the connection's workbook.
    /// </summary>
    public class OleDbDataAdapter
    {
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet, string srcTable)
        {
            DataTable table = new DataTable(srcTable);
            int rows = Fill(table);
            dataSet.Tables.Add(table);
            return rows;
        }

        /// <summary>
        /// A range may give start cell and end cell ("A1:R250"), leave out the end row ("A3:BZ",
        /// to the last used row), give rows only ("1:99999", columns to the last used one), or be
        /// absent (the sheet's used range). Rows never run past the last used row.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            OleDbConnection connection = SelectCommand.Connection;
            Match query = Regex.Match(SelectCommand.CommandText, @"^\s*select\s+\*\s+from\s+\[(.*)\]\s*$", RegexOptions.IgnoreCase);
            if (!query.Success)
            {
                throw new NotSupportedException("The stand-in OLE DB provider runs only \"select * from [table]\": " + SelectCommand.CommandText);
            }

            string table = query.Groups[1].Value;
            Match quoted = Regex.Match(table, @"^'(.*)\$'$");
            int dollar = table.LastIndexOf('$');
            string sheetName = quoted.Success ? quoted.Groups[1].Value.Replace("''", "'") : dollar >= 0 ? table.Substring(0, dollar) : table;
            string range = quoted.Success || dollar < 0 ? string.Empty : table.Substring(dollar + 1);
            Match cells = Regex.Match(range, @"^([A-Za-z]*)(\d*)(?::([A-Za-z]*)(\d*))?$");
            // Without a "$" the name is a named range, which the stand-in does not read.
            List<object[]> rows = connection.FindSheet(cells.Success && (dollar >= 0 || connection.IsText) ? sheetName : null, table);

            int lastRow = rows.FindLastIndex(row => row.Any(value => value != null)) + 1;
            int lastColumn = rows.Select(row => Array.FindLastIndex(row, value => value != null) + 1).DefaultIfEmpty(0).Max();
            bool usedRange = range.Length == 0 && !connection.IsText && lastRow > 0;
            int firstRow = usedRange ? rows.FindIndex(row => row.Any(value => value != null)) + 1 : Number(cells.Groups[2].Value, 1);
            int firstColumn = usedRange ? rows.Where(row => row.Any(value => value != null)).Min(row => Array.FindIndex(row, value => value != null)) + 1 : Column(cells.Groups[1].Value, 1);
            int endColumn = Column(cells.Groups[3].Value, lastColumn);
            int endRow = Math.Min(Number(cells.Groups[4].Value, lastRow), lastRow);
            int dataRow = connection.HasHeaders ? firstRow + 1 : firstRow;

            Func<int, int, object> cell = (row, column) => row <= rows.Count && column <= rows[row - 1].Length ? rows[row - 1][column - 1] : null;
            for (int index = 0; index <= endColumn - firstColumn; index++)
            {
                object header = connection.HasHeaders ? cell(firstRow, firstColumn + index) : null;
                string name = header == null ? "F" + (index + 1) : Convert.ToString(header).Replace('.', '#');
                string unique = name;
                for (int suffix = 1; dataTable.Columns.Contains(unique); suffix++)
                {
                    unique = name + suffix;
                }
                Type[] kinds = Enumerable.Range(dataRow, Math.Max(endRow - dataRow + 1, 0))
                    .Select(row => cell(row, firstColumn + index)).Where(value => value != null)
                    .Select(value => value.GetType()).Distinct().ToArray();
                Type type = kinds.Length == 1 ? kinds[0] : kinds.Length == 2 && kinds.All(kind => kind == typeof(double) || kind == typeof(decimal)) ? typeof(double) : typeof(string);
                dataTable.Columns.Add(unique, type);
            }

            for (int row = dataRow; row <= endRow; row++)
            {
                dataTable.Rows.Add(Enumerable.Range(firstColumn, dataTable.Columns.Count).Select(column => cell(row, column) ?? DBNull.Value).ToArray());
            }
            // As the real adapter does (AcceptChangesDuringFill), filled rows are left unchanged.
            dataTable.AcceptChanges();
            return dataTable.Rows.Count;
        }

        /// <summary>
        /// The 1-based number of a column's letters ("A" is 1, "BZ" is 78), or the fallback when
        /// there are none.
        /// </summary>
        private static int Column(string letters, int fallback)
        {
            return letters.Length == 0 ? fallback : letters.ToUpperInvariant().Aggregate(0, (number, letter) => number * 26 + letter - 'A' + 1);
        }

        private static int Number(string digits, int fallback)
        {
            return digits.Length == 0 ? fallback : int.Parse(digits);
        }
    }
}
