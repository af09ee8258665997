using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using ExcelToTally;

namespace ExcelManager
{
    public class ExcelReader
    {
        // Distinctive phrases Access/Excel puts in its driver errors when the Microsoft
        // Access Database Engine (the ACE OLE DB provider) is missing from the PC.
        private static readonly string[] DriverMissingIndicators =
        {
            "provider is not registered",
            "installable ISAM"
        };

        // Phrases ACE puts in its errors when the sheet name the connector asked for no
        // longer exists (or cannot be addressed as written the way the file has it).
        private static readonly string[] SheetNotFoundIndicators =
        {
            "could not find the object",
            "Invalid bracketing"
        };

        /// <summary>
        /// Reads an Excel file and returns the data.
        /// Shows an error dialog if the read fails.
        /// </summary>
        public static DataSet Read(ExcelToTally.ExcelReadInfo info, int imex = 1)
        {
            // Without both sheet and header the query cannot be built, so the method returns null
            // after the dialog.
            if (string.IsNullOrEmpty(info.SheetName) || string.IsNullOrEmpty(info.HeaderRow))
            {
                frmShowError errorForm = new frmShowError("Unable to find sheet & header information, please contact support", "", ExcelToTally.ErrorType.None);
                errorForm.ShowDialog();
                return null;
            }

            string connectionString = GetConnectionString(info.FilePath, imex);
            string query = SelectSheet(info.SheetName, info.HeaderRow);
            string extraQuery = string.Empty;
            if (!string.IsNullOrEmpty(info.ExtraHeaderRow))
            {
                // The extra header range is read from the additional sheet when one is named, and
                // otherwise from the main sheet.
                extraQuery = SelectSheet(string.IsNullOrEmpty(info.AdditionalSheetName) ? info.SheetName : info.AdditionalSheetName, info.ExtraHeaderRow);
            }

            return ExecuteRead(connectionString, query, extraQuery, info.FilePath, true);
        }

        /// <summary>
        /// Attempts to read an Excel file without showing an error dialog on failure.
        /// Used when trying sheets in a loop and one failure is expected/tolerated.
        /// </summary>
        public static DataSet ReadWithoutErrorDialog(ExcelToTally.ExcelReadInfo info, int imex = 1)
        {
            // This method returns null silently, so callers looping over candidate sheets can move
            // on.
            if (string.IsNullOrEmpty(info.SheetName) || string.IsNullOrEmpty(info.HeaderRow))
            {
                return null;
            }

            string connectionString = GetConnectionString(info.FilePath, imex);
            string query = SelectSheet(info.SheetName, info.HeaderRow);
            return ExecuteRead(connectionString, query, string.Empty, info.FilePath, false);
        }

        /// <summary>
        /// Reads the first sheet's actual name from an Excel file.
        /// Uses OleDbSchemaGuid.Tables on a simple connection - does not depend on
        /// HeaderRow, so it is safe to use before sheet detection.
        /// Returns null if the file cannot be read.
        /// </summary>
        public static string GetFirstSheetName(string filePath)
        {
            try
            {
                using (OleDbConnection conn = new OleDbConnection(GetConnectionString(filePath, 1)))
                {
                    conn.Open();
                    DataTable schema = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                    if (schema != null && schema.Rows.Count > 0)
                    {
                        // ACE reports worksheets with a trailing dollar sign, which is stripped
                        // here. For example, "Sheet1$" becomes "Sheet1". The first row is taken in
                        // the order the schema table returns.
                        return SheetFinder.CleanSheetName(schema.Rows[0]["TABLE_NAME"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to detect sheet name from: " + filePath, LogLevel.Warning);
            }
            return null;
        }

        /// <summary>
        /// Reads a sheet from an Excel file using info.HeaderRow, falling back to
        /// info.ExtraHeaderRow on the additional sheet if that read fails.
        /// CSV files are read through ReadCsv.
        /// </summary>
        public static DataSet ReadAnySheet(ExcelToTally.ExcelReadInfo info, int imex = 1)
        {
            if (Path.GetExtension(info.FilePath) == ".csv")
            {
                return ReadCsv(info);
            }

            string connectionString = GetConnectionString(info.FilePath, imex);
            string query = SelectSheet(info.SheetName, info.HeaderRow);

            // Suppress auto-show so the additional-header fallback below can run if the
            // first attempt fails - otherwise an error dialog would already be
            // open and the fallback's own dialog would stack on top of it.
            DataSet ds = ExecuteRead(connectionString, query, string.Empty, info.FilePath, false);
            // The fallback runs only when both the extra header and the additional sheet are set.
            // Its failure does show a dialog, so a failed fallback reports once.
            if (ds == null && !string.IsNullOrEmpty(info.ExtraHeaderRow) && !string.IsNullOrEmpty(info.AdditionalSheetName))
            {
                query = SelectSheet(info.AdditionalSheetName, info.ExtraHeaderRow);
                ds = ExecuteRead(connectionString, query, string.Empty, info.FilePath, true);
            }

            return ds;
        }

        /// <summary>
        /// Reads a CSV file by copying it to a temp folder and using OLEDB with CSV provider.
        /// Handles files that are locked by other programs.
        /// </summary>
        public static DataSet ReadCsv(ExcelToTally.ExcelReadInfo info)
        {
            if (!File.Exists(info.FilePath))
            {
                throw new FileNotFoundException("CSV file not found.", info.FilePath);
            }

            string tempFolder = Path.Combine(Path.GetTempPath(), "CsvReadTemp");
            Directory.CreateDirectory(tempFolder);
            // Every call copies to the same fixed path and overwrites the last copy, so concurrent
            // CSV reads would share one file.
            string tempFilePath = Path.Combine(tempFolder, "data.csv");

            // Copying first lets the read work on a snapshot. Only a file-in-use failure returns
            // null; any other copy error is rethrown.
            if (!TryCopyToTemp(info.FilePath, tempFilePath))
            {
                return null;
            }

            // For the text driver the Data Source is the folder, and the file name in the query
            // acts as the table.
            string csvConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + tempFolder + ";Extended Properties=\"text;HDR=Yes;FMT=Delimited\";";
            DataSet ds = new DataSet();

            using (OleDbConnection connection = new OleDbConnection(csvConnectionString))
            {
                connection.Open();

                // Open and Fill errors are not caught here and go to the caller.
                OleDbDataAdapter adapter = new OleDbDataAdapter("SELECT * FROM [data.csv]", connection);
                DataTable table = new DataTable();
                adapter.Fill(table);
                ds.Tables.Add(table);

                connection.Close();
            }

            try
            {
                // A leftover temp copy is only logged, because the data is already in the DataSet.
                File.Delete(tempFilePath);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to delete temp CSV file: " + tempFilePath, LogLevel.Debug);
            }

            return ds;
        }

        private static bool TryCopyToTemp(string sourcePath, string tempFilePath)
        {
            try
            {
                File.Copy(sourcePath, tempFilePath, true);
                return true;
            }
            catch (Exception ex)
            {
                if (!HandleFileInUse(ex, sourcePath)) throw;
                return false;
            }
        }

        private static DataSet ExecuteRead(string connectionString, string query, string extraQuery, string filePath, bool showErrorDialog = true)
        {
            string fileName = Path.GetFileName(filePath);

            try
            {
                DataSet ds = new DataSet();

                using (OleDbConnection connection = new OleDbConnection(connectionString))
                {
                    connection.Open();

                    OleDbDataAdapter adapter = new OleDbDataAdapter(query, connection);
                    // The main result is always "Table1". The extra query reuses the same adapter
                    // and connection and lands in "Table2" only when it is given.
                    adapter.Fill(ds, "Table1");

                    if (!string.IsNullOrEmpty(extraQuery))
                    {
                        adapter.SelectCommand.CommandText = extraQuery;
                        adapter.Fill(ds, "Table2");
                    }

                    connection.Close();
                }

                return ds;
            }
            catch (Exception ex)
            {
                // A file open in another program gets only the file-in-use message and null, never
                // the read-error dialog.
                if (HandleFileInUse(ex, filePath)) return null;

                string fullQuery = string.IsNullOrEmpty(extraQuery) ? query : query + " / " + extraQuery;
                // Failures are logged at Warning here and at Error below, so the same failure logs
                // differently depending on whether a caller can fall back.
                if (!showErrorDialog)
                {
                    // Caller handles fallback - log but do not show dialog (keeps log/UI views clean)
                    Logger.LogException(ex, "Excel read failed for file: " + fileName + ", query: " + fullQuery, LogLevel.Warning);
                    return null;
                }

                Logger.LogException(ex, "Excel read failed for file: " + fileName + ", query: " + fullQuery, LogLevel.Error);
                ShowReadError(ex, filePath, fullQuery);
            }

            return null;
        }

        public static string SelectSheet(string sheetName, string range)
        {
            if (HasOuterWhitespace(sheetName))
            {
                // A sheet name with leading or trailing whitespace is wrapped in single quotes,
                // with embedded quotes doubled, and the range is dropped so the whole sheet is
                // read. For example, " Sales" gives select * from [' Sales$'].
                return string.Format("select * from ['{0}$']", sheetName.Replace("'", "''"));
            }

            // The plain form appends the range right after the dollar sign. For example, "Sales"
            // with "A3:Z500" gives select * from [Sales$A3:Z500].
            return string.Format("select * from [{0}${1}]", sheetName, range);
        }

        private static bool HasOuterWhitespace(string sheetName)
        {
            return sheetName.Length > 0 && (char.IsWhiteSpace(sheetName[0]) || char.IsWhiteSpace(sheetName[sheetName.Length - 1]));
        }

        private static void ShowReadError(Exception exception, string filePath, string fullQuery)
        {
            // The Activate error type is chosen only for a missing driver, matching the install
            // prompt in the friendly message.
            ExcelToTally.ErrorType errorType = IsDriverMissing(exception) ? ExcelToTally.ErrorType.Oledb : ExcelToTally.ErrorType.None;
            string details = "File: " + filePath + Environment.NewLine +
                             "Query: " + fullQuery + Environment.NewLine +
                             "Error: " + exception.Message + Environment.NewLine + Environment.NewLine + exception;

            string friendly = GetFriendlyMessage(exception, Path.GetFileName(filePath));
            using (frmShowError frm = new frmShowError(details, friendly, errorType))
            {
                frm.ShowDialog();
            }
        }

        private static bool IsDriverMissing(Exception exception)
        {
            // This is a case-insensitive substring match on the provider's message. Any indicator
            // phrase counts as a missing driver.
            return DriverMissingIndicators.Any(message => exception.Message.IndexOf(message, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private static string GetFriendlyMessage(Exception exception, string fileName)
        {
            if (IsDriverMissing(exception))
            {
                return "The Excel reader (Microsoft Access Database Engine) is not installed on this PC. Click Activate to install it, then try again.";
            }

            if (SheetNotFoundIndicators.Any(message => exception.Message.IndexOf(message, StringComparison.OrdinalIgnoreCase) >= 0))
            {
                return "We could not find the sheet we asked for in " + fileName + ". It may have been renamed or deleted, or its name has characters Excel cannot read. The query below shows the exact sheet name.";
            }

            return "We could not read " + fileName + ". The details below show what went wrong.";
        }

        private static bool HandleFileInUse(Exception ex, string filePath)
        {
            // Exceptions that are not file-in-use return false, so the caller keeps its own error
            // handling.
            if (!ExcelToTally.FileAccessHelper.IsFileInUse(ex)) return false;

            ExcelToTally.Logger.LogException(ex, "Excel file is open in another program: " + filePath, ExcelToTally.LogLevel.Warning);
            ExcelToTally.FileAccessHelper.ShowFileInUseMessage(filePath);
            return true;
        }

        public static string GetConnectionString(string filePath, int imex = 0)
        {
            // Any imex other than 0 selects HDR=YES, so the first row of the range becomes the
            // column names. IMEX=1 is sent either way. The readers default to 1, but this method
            // defaults to 0.
            return imex == 0
                ? "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filePath + ";Extended Properties=\"Excel 8.0;HDR=No;IMEX=1\""
                : "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filePath + ";Extended Properties=\"Excel 8.0;HDR=YES;IMEX=1\"";
        }
    }
}
