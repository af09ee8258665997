/*
 * Writes rows of a DataTable back into an Excel sheet through the ACE OLE DB provider, and lists
 * the sheets of a workbook. Write opens one connection and transaction, and for each data row
 * inside the requested range it builds a parameterized UPDATE that sets the mapped sheet columns.
 * It finds the sheet row to update by a voucher number counted from 1 within that range.
 * GetSheetNames reads the workbook schema and cleans each name, or logs a warning and returns an
 * empty table on failure. Both methods build their connection string with GetCommandArgs.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;

namespace ExcelToTally
{
    public class ExcelWriter
    {
        /// <summary>
        /// fromIndex and toIndex are inclusive 1-based positions in dataTable.Rows; for example
        /// fromIndex 3 and toIndex 5 update rows 3, 4 and 5, matched to voucher numbers 1, 2 and 3.
        /// </summary>
        public static void Write(ExcelReadInfo excelInfo, DataTable mappingTable, DataTable dataTable, int fromIndex, int toIndex)
        {
            using (var excelConnection = new OleDbConnection(GetCommandArgs(excelInfo.FilePath)))
            {
                try
                {
                    // Open Excel Connection
                    excelConnection.Open();

                    // Create Dynamic Command Object
                    var excelCommand = new OleDbCommand();
                    excelCommand.Connection = excelConnection;
                    // The command carries the transaction so all updates are committed together at
                    // the end; an exception skips the Commit call.
                    excelCommand.Transaction = excelConnection.BeginTransaction(IsolationLevel.ReadCommitted);

                    // Update items in sheet row by row
                    var voucherNumber = 1;
                    // tableIndex counts every data row, while voucherNumber grows only for rows
                    // inside the range.
                    var tableIndex = 1;
                    foreach (DataRow row in dataTable.Rows)
                    {
                        if (tableIndex >= fromIndex && tableIndex <= toIndex)
                        {
                            // Build SQL query
                            var sqlQuery = new StringBuilder();
                            sqlQuery.Append("Update [" + excelInfo.SheetName + "$" + excelInfo.HeaderRow + "] set ");
                            // Parameters are cleared for each row because the same command object
                            // is reused for every update.
                            excelCommand.Parameters.Clear();

                            var fieldCount = 0;
                            // Each mapping row pairs a dataTable column (YourColumns) with the
                            // sheet column it updates (XlsToTallyColumn); blank mappings and blank
                            // cell values are skipped, so those sheet cells keep their values.
                            foreach (DataRow column in mappingTable.Rows)
                            {
                                var rKey = column["YourColumns"].ToString();
                                if (rKey != string.Empty)
                                {
                                    if (row[rKey].ToString() != string.Empty)
                                    {
                                        if (fieldCount != 0)
                                            sqlQuery.Append(" , ");

                                        sqlQuery.Append(string.Format("[{0}] = ? ", column["XlsToTallyColumn"]));
                                        // OLE DB binds ? placeholders by position, so parameters
                                        // must be added in the same order as their SET clauses.
                                        excelCommand.Parameters.AddWithValue("?", row[rKey].ToString());
                                        fieldCount++;
                                    }
                                }
                            }

                            // A row with nothing to set runs no query but still advances
                            // voucherNumber.
                            if (fieldCount > 0)
                            {
                                // The column named by MappingSheetType is compared with
                                // voucherNumber written into the text, not passed as a parameter.
                                sqlQuery.Append(string.Format(" Where [{0}]={1}", AppInfo.AppSettings.MappingSheetType, voucherNumber));

                                // Execute Query
                                excelCommand.CommandText = sqlQuery.ToString();
                                excelCommand.ExecuteNonQuery();
                            }
                            voucherNumber++;
                        }
                        tableIndex++;
                    }

                    // Commit transaction
                    excelCommand.Transaction.Commit();
                }

                finally
                {
                    // Clean up resources
                    excelConnection.Close();
                    // Dispose repeats what the using block already does on exit.
                    excelConnection.Dispose();
                }
            }
        }

        public static DataTable GetSheetNames(string filePath)
        {
            using (var excelConnection = new OleDbConnection(GetCommandArgs(filePath)))
            {
                try
                {
                    excelConnection.Open();
                    // The restriction array keeps only schema rows whose TABLE_TYPE is "TABLE".
                    var sheets = excelConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                    foreach (DataRow row in sheets.Rows)
                    {
                        // Sheet names come back with a '$' suffix, and in single quotes when they
                        // contain spaces; both are removed so the names can be shown and later
                        // passed back to Write as SheetName.
                        row["TABLE_NAME"] = SheetFinder.CleanSheetName(row["TABLE_NAME"].ToString());
                    }
                    return sheets;
                }
                catch (Exception exception)
                {
                    // Errors are logged as a warning rather than thrown.
                    Logger.LogException(exception, "Failed to get sheet names from: " + filePath, LogLevel.Warning);
                }
            }
            // Reached only after an exception, so callers get an empty table with no columns.
            return new DataTable();
        }

        private static string GetCommandArgs(string filePath)
        {
            // Extended Properties "Excel 8.0" selects the Excel 97-2003 workbook format.
            return "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filePath + ";Extended Properties=\"Excel 8.0;\"";
        }
    }
}
