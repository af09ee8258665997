using System;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Drops the rows of a read sheet that hold nothing, before they are turned into vouchers or
    /// masters.
    /// </summary>
    public class EmptyRowFilter
    {
        /// <summary>
        /// Removes, for every account type alike, each row whose cells read from the sheet are all
        /// blank. Columns added with a default value (Voucher Select, Dr# Cr#n, Ledger n, ...) are
        /// filled on every row, so they do not make a row count as filled. Returns the same table.
        /// </summary>
        public DataTable Process(DataTable table, AccountType accountType)
        {
            DataColumn[] readColumns = table.Columns.Cast<DataColumn>()
                .Where(column => column.DefaultValue == DBNull.Value).ToArray();

            for (int i = table.Rows.Count - 1; i >= 0; i--)
            {
                DataRow row = table.Rows[i];
                if (readColumns.All(column => string.IsNullOrWhiteSpace(Convert.ToString(row[column]))))
                    table.Rows.RemoveAt(i);
            }

            return table;
        }
    }
}
