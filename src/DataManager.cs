/*
 * Picks a row's date from the supplier or buyer date column and formats it through DateHelper.
 */
using System;
using System.Data;
using System.Linq;
using System.Security.Permissions;

namespace ExcelToTally
{
    public class DataManager
    {
        #region static methods

        public static string GetEffectiveDate(DataTable table, DataRow row)
        {
            string date = string.Empty;

            // The choice depends on the table's columns, not on the cell: if SUPPLIER DATE exists
            // it is used even when empty, otherwise BUYER DATE must exist or the indexer throws.
            if (table.Columns.Contains("SUPPLIER DATE"))
            {
                date = DateHelper.FormatDate(row["SUPPLIER DATE"].ToString());
            }
            else
            {
                date = DateHelper.FormatDate(row["BUYER DATE"].ToString());
            }

            return date;
        }
        #endregion

    }
}
