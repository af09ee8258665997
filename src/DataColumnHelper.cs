/*
 * Extension helpers that inspect a DataTable: whether a named column exists, how many rows hold a
 * non-blank value in it, and the non-blank values of its first column. A null table yields false,
 * zero or an empty list rather than an error.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ExcelToTally
{
    public static class DataColumnHelper
    {
        public static bool IsColumnPresent(this DataTable table, string columnName)
        {
            if (table == null || string.IsNullOrEmpty(columnName)) { return false; }

            return table.Columns.Contains(columnName);
        }

        public static int CountRowsWithValue(this DataTable table, string columnName)
        {
            if (!IsColumnPresent(table, columnName)) { return 0; }

            int count = 0;

            foreach (DataRow row in table.Rows)
            {
                // Convert.ToString turns DBNull into an empty string, so null cells, empty text
                // and whitespace-only text are all left uncounted.
                if (!string.IsNullOrWhiteSpace(Convert.ToString(row[columnName])))
                    count++;
            }

            return count;
        }

        public static List<string> GetFirstColumnValues(this DataTable table)
        {

            List<string> firstColumnValues = new List<string>();

            if (table == null || table.Columns.Count == 0) { return firstColumnValues; }

            foreach (DataRow row in table.Rows)
            {
                string value = row[0]?.ToString();

                if (!string.IsNullOrWhiteSpace(value))
                {
                    firstColumnValues.Add(value);
                }
            }

            return firstColumnValues;
        }
    }
}
