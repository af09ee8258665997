// Stand-in for the Windows OLE DB provider (ACE/Jet), which Mono lacks: a connection to one
// workbook (.xlsx, .xlsm, .xls), read through ExcelDataReader, or to a folder of CSV files (the
// Jet text driver). Sheets made by CREATE TABLE are written to the workbook, through ClosedXML,
// when the connection closes.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ClosedXML.Excel;
using ExcelDataReader;

namespace System.Data.OleDb
{
    /// <summary>
    /// An open workbook: the rows of each sheet as the file holds them, from A1 on.
    /// </summary>
    public class OleDbConnection : IDisposable
    {
        /// <summary>
        /// A number format with a currency sign makes a currency cell ("[$-409]" alone only
        /// names a locale).
        /// </summary>
        private static readonly Regex CurrencyFormat = new Regex(@"[€£¥₹]|\$(?!-)");

        private readonly Dictionary<string, List<object[]>> sheets = new Dictionary<string, List<object[]>>(StringComparer.OrdinalIgnoreCase);

        private bool isOpen;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder settings = new DbConnectionStringBuilder { ConnectionString = connectionString };
            DataSource = (string)settings["Data Source"];
            object properties;
            string extended = settings.TryGetValue("Extended Properties", out properties) ? (string)properties : string.Empty;
            // HDR=Yes is the provider's default.
            HasHeaders = !Regex.IsMatch(extended, @"HDR\s*=\s*No", RegexOptions.IgnoreCase);
            IsText = extended.TrimStart().StartsWith("text", StringComparison.OrdinalIgnoreCase);
        }

        internal string DataSource { get; }

        internal bool HasHeaders { get; }

        /// <summary>
        /// The text driver: Data Source is a folder and each CSV file in it is a table.
        /// </summary>
        internal bool IsText { get; }

        /// <summary>
        /// The sheets CREATE TABLE made, with the rows INSERT added, in order.
        /// </summary>
        internal List<DataTable> NewSheets { get; } = new List<DataTable>();

        /// <summary>
        /// Reads the workbook. A workbook that does not exist yet is made when the connection
        /// closes, from the sheets created on it.
        /// </summary>
        public void Open()
        {
            if (!IsText && File.Exists(DataSource))
            {
                using (Stream stream = OpenFile(DataSource))
                using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
                {
                    do
                    {
                        sheets[reader.Name] = ReadRows(reader);
                    }
                    while (reader.NextResult());
                }
            }
            isOpen = true;
        }

        public void Close()
        {
            if (isOpen && NewSheets.Count > 0)
            {
                WriteNewSheets();
            }
            isOpen = false;
        }

        public void Dispose()
        {
            Close();
        }

        public OleDbTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            return new OleDbTransaction();
        }

        /// <summary>
        /// Lists the sheets as the provider does: in alphabetical order, as "Name$", or quoted as
        /// "'My Sheet$'" when the name holds anything but letters, digits and underscores.
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            DataTable tables = new DataTable("Tables");
            tables.Columns.Add("TABLE_NAME", typeof(string));
            tables.Columns.Add("TABLE_TYPE", typeof(string));
            IEnumerable<string> names = sheets.Keys.Select(name => Regex.IsMatch(name, @"^[^\W\d]\w*$")
                ? name + "$"
                : "'" + name.Replace("'", "''") + "$'");
            foreach (string name in names.OrderBy(name => name, StringComparer.OrdinalIgnoreCase))
            {
                tables.Rows.Add(name, "TABLE");
            }
            return tables;
        }

        /// <summary>
        /// The rows of a sheet, or of a CSV file in the folder for the text driver; a null name
        /// is a table the stand-in cannot read. The error text is the provider's, which callers
        /// look for.
        /// </summary>
        internal List<object[]> FindSheet(string name, string table)
        {
            List<object[]> rows;
            string csvPath = IsText && name != null ? Path.Combine(DataSource, name) : null;
            if (csvPath != null && !sheets.ContainsKey(name) && File.Exists(csvPath))
            {
                using (Stream stream = OpenFile(csvPath))
                using (IExcelDataReader reader = ExcelReaderFactory.CreateCsvReader(stream, new ExcelReaderConfiguration { AutodetectSeparators = new[] { ',' } }))
                {
                    sheets[name] = ReadRows(reader);
                }
            }
            if (name == null || !sheets.TryGetValue(name, out rows))
            {
                throw new InvalidOperationException("The Microsoft Access database engine could not find the object '" + table + "'. Make sure the object exists and that you spell its name and the path name correctly.");
            }
            return rows;
        }

        private static Stream OpenFile(string path)
        {
            try
            {
                return File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }
            catch (IOException ex) when (ex.GetType() == typeof(IOException))
            {
                throw new InvalidOperationException("The Microsoft Access database engine cannot open or write to the file '" + path + "'. It is already opened exclusively by another user, or you need permission to view and write its data.", ex);
            }
        }

        /// <summary>
        /// Reads every row of the current sheet. Empty cells are null; numbers with a currency
        /// format become decimals to four places, as the provider's Currency type holds them.
        /// </summary>
        private static List<object[]> ReadRows(IExcelDataReader reader)
        {
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] row = new object[reader.FieldCount];
                for (int column = 0; column < row.Length; column++)
                {
                    object value = reader.GetValue(column);
                    if (value is double number && Math.Abs(number) < 1e15 && CurrencyFormat.IsMatch(reader.GetNumberFormatString(column) ?? string.Empty))
                    {
                        value = Math.Round((decimal)number, 4);
                    }
                    row[column] = value as string == string.Empty ? null : value;
                }
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// Adds the created sheets to the workbook (a new one when the file does not exist):
        /// the column names in the first row, then the inserted rows.
        /// </summary>
        private void WriteNewSheets()
        {
            using (XLWorkbook workbook = File.Exists(DataSource) ? new XLWorkbook(DataSource) : new XLWorkbook())
            {
                foreach (DataTable table in NewSheets)
                {
                    IXLWorksheet sheet = workbook.Worksheets.Add(table.TableName);
                    for (int column = 0; column < table.Columns.Count; column++)
                    {
                        sheet.Cell(1, column + 1).Value = table.Columns[column].ColumnName;
                        for (int row = 0; row < table.Rows.Count; row++)
                        {
                            sheet.Cell(row + 2, column + 1).Value = XLCellValue.FromObject(table.Rows[row][column]);
                        }
                    }
                }
                workbook.SaveAs(DataSource);
            }
            NewSheets.Clear();
        }
    }
}
