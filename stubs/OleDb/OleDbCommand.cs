// Stand-in for the Windows OLE DB provider (ACE/Jet), which Mono lacks: a command on a workbook.
// It runs the two statements the program sends to write one, "CREATE TABLE [Sheet] ([Col] TYPE, …)"
// and "INSERT INTO [Sheet] ([Col], …) VALUES (?, …)"; the select is run by OleDbDataAdapter.
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    /// <summary>
    /// SQL text, the connection it runs on, and its positional parameters.
    /// </summary>
    public class OleDbCommand : IDisposable
    {
        public OleDbCommand()
        {
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbTransaction Transaction { get; set; }

        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        /// <summary>
        /// CREATE TABLE adds a sheet whose first row holds the column names; INSERT adds a row
        /// with the parameter values, in the order of the column list.
        /// </summary>
        public int ExecuteNonQuery()
        {
            Match create = Regex.Match(CommandText, @"^\s*CREATE\s+TABLE\s+\[(.+?)\]\s*\((.*)\)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (create.Success)
            {
                DataTable sheet = new DataTable(create.Groups[1].Value);
                foreach (Match column in Regex.Matches(create.Groups[2].Value, @"\[(.+?)\]\s*(\w+)"))
                {
                    string type = column.Groups[2].Value.ToUpperInvariant();
                    sheet.Columns.Add(column.Groups[1].Value, type == "INTEGER" ? typeof(int) : type == "DOUBLE" ? typeof(double) : typeof(string));
                }
                Connection.NewSheets.Add(sheet);
                return 0;
            }

            Match insert = Regex.Match(CommandText, @"^\s*INSERT\s+INTO\s+\[(.+?)\]\s*\((.*?)\)\s*VALUES", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (insert.Success)
            {
                DataTable sheet = Connection.NewSheets.FirstOrDefault(table => table.TableName == insert.Groups[1].Value);
                if (sheet == null)
                {
                    throw new NotSupportedException("The stand-in OLE DB provider inserts only into a sheet made by CREATE TABLE on the same connection: " + CommandText);
                }
                DataRow row = sheet.NewRow();
                MatchCollection columns = Regex.Matches(insert.Groups[2].Value, @"\[(.+?)\]");
                for (int index = 0; index < columns.Count; index++)
                {
                    row[columns[index].Groups[1].Value] = Parameters[index].Value ?? DBNull.Value;
                }
                sheet.Rows.Add(row);
                return 1;
            }

            throw new NotSupportedException("The stand-in OLE DB provider runs only CREATE TABLE and INSERT INTO: " + CommandText);
        }

        public void Dispose()
        {
        }
    }
}
