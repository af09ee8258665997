/*
 * Replaces names in a data table with Tally ledger names, using a mapping table of ExcelLedgerName
 * to TallyLedgerName rows.
 */
using System;
using System.Data;

namespace ExcelToTally
{
    public class MismatchTableUpdater
    {
        public static void UpdateTable(DataTable misMatchRecords, DataTable dataTable)
        {
            if (misMatchRecords == null || misMatchRecords.Rows.Count == 0) return;

            // Every string cell in every row is looked up, not only ledger columns, so any cell
            // whose whole text equals an ExcelLedgerName gets replaced.
            foreach (DataRow row in dataTable.Rows)
            {
                foreach (DataColumn col in dataTable.Columns)
                {
                    // A failure in one cell is logged as a warning, and the loop goes on to the
                    // next column.
                    try
                    {
                        if (col.DataType == typeof(string))
                        {
                            // Search in misMatchRecords where "ExcelLedgerName" matches
                            DataRow[] matches = misMatchRecords.Select($"ExcelLedgerName='{row[col]?.ToString().Replace("'", "''")}'");

                            if (matches.Length > 0)
                            {
                                // When several mapping rows share the name, only the first is
                                // used.
                                row[col] = matches[0]["TallyLedgerName"].ToString();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.LogException(e, "Failed to update name in column: " + col, LogLevel.Warning);
                    }
                }
            }
        }
    }
}
