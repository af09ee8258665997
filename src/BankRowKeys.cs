using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    //Builds "identity" keys for bank/cash book rows so this export can be told apart from a
    //previous one. The underlying value columns are the same in both exports, so a key has to
    //come from the same mapped values plus an occurrence counter - nearly identical rows in the
    //same company stay distinct as long as they appear in the same order in both exports.
    public static class BankRowKeys
    {
        //Standard value columns used to build the identity key.
        private static readonly string[] StandardValueColumns = new[]
        {
            "AUTO DATE", "DR# CR# ", "Amount 1", "Narration", "REF NO"
        };

        //Adds a RowKey column to the table, keeping any keys already assigned (the identity must not
        //change when rows are filtered or split afterwards).
        public static void AddKeyColumn(DataTable table)
        {
            // Keys already present are kept, since tables that are filtered or split later must
            // not be renumbered.
            if (table == null || table.Columns.Contains("RowKey")) return;

            DataColumn keyColumn = table.Columns.Add("RowKey", typeof(string));
            var occurrenceCounters = new Dictionary<string, int>();

            foreach (DataRow row in table.Rows)
            {
                string baseKey = BuildBaseKey(row);
                // A missing entry gives 0, so the first row with a base key gets #1 and each
                // repeat gets the next number.
                occurrenceCounters.TryGetValue(baseKey, out int occurrence);
                occurrenceCounters[baseKey] = occurrence + 1;

                // Example: two rows with equal values get "…|500|…#1" and "…#2"; this matches an
                // earlier export only if the rows come in the same order.
                row[keyColumn] = baseKey + "#" + (occurrence + 1);
            }
        }

        //Removes the rows whose keys are in the given set. Returns how many were removed.
        public static int RemoveRowsWithKeys(DataTable table, ICollection<string> keys)
        {
            // An empty key set removes nothing and does not need the RowKey column.
            if (table == null || keys == null || keys.Count == 0) return 0;

            var keySet = new HashSet<string>(keys);
            // Rows are collected first because removing them inside the loop over table.Rows would
            // change the collection being enumerated.
            List<DataRow> rowsToRemove = table.Rows.Cast<DataRow>().Where(row => keySet.Contains(GetKey(row))).ToList();

            foreach (DataRow row in rowsToRemove)
            {
                table.Rows.Remove(row);
            }
            return rowsToRemove.Count;
        }

        //Reads the keys assigned to a set of data rows (skipping any without a key).
        public static List<string> ReadKeys(IEnumerable<DataRow> rows)
        {
            return rows.Select(GetKey).Where(key => !string.IsNullOrEmpty(key)).ToList();
        }

        //Reads one row's key, or empty when the row has no key column.
        public static string GetKey(DataRow row)
        {
            // A DBNull value gives an empty string, so ReadKeys drops it like a row with no key
            // column.
            return row.Table.Columns.Contains("RowKey") ? (row["RowKey"]?.ToString() ?? string.Empty) : string.Empty;
        }

        //Uses whichever standard value columns the row has; restricted to columns actually
        //present so the same code path works across all bank export formats.
        private static string BuildBaseKey(DataRow row)
        {
            // Values are trimmed so extra spaces between exports give the same key. The joined
            // parts have no column names, so formats with different column sets give keys that
            // cannot be compared.
            IEnumerable<string> parts = StandardValueColumns.Where(columnName => row.Table.Columns.Contains(columnName)).Select(columnName => (row[columnName]?.ToString() ?? string.Empty).Trim());

            return string.Join("|", parts);
        }
    }
}
