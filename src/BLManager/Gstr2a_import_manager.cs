using System.Data;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using ExcelManager;

namespace ExcelToTally.BLManager
{
    public class Gstr2a_import_manager
    {
        public bool Process(ExcelReadInfo g2aInfo)
        {
            var gstrSet = ExcelReader.ReadAnySheet(g2aInfo, 1);

            if (gstrSet.Tables.Count == 0 || gstrSet.Tables[0].Rows.Count == 0)
                return false;

            var gstrTable = this.ExcelReadHandler(gstrSet.Tables[0]);

            #region "Removed Empty Rows"
            // Rows are walked from the end so RemoveAt does not shift the indices still to be
            // visited.
            for (int i = gstrTable.Rows.Count - 1; i >= 0; i--)
            {
                if (gstrTable.Rows[i].ItemArray.All(field => string.IsNullOrWhiteSpace(field?.ToString())))
                {
                    gstrTable.Rows.RemoveAt(i);
                }
            }

            // A row whose "Rate (%)" is blank or "-" is dropped only when the sheet has that
            // column; otherwise rows pass through unchecked.
            if (gstrTable.Columns.Contains("Rate (%)"))
            {
                for (int i = gstrTable.Rows.Count - 1; i >= 0; i--)
                {
                    var rate = gstrTable.Rows[i]["Rate (%)"]?.ToString();
                    if (string.IsNullOrWhiteSpace(rate) || rate == "-")
                    {
                        gstrTable.Rows.RemoveAt(i);
                    }
                }
            }
            #endregion

            // Nothing is saved when every row was removed; the caller reports failure then.
            if (gstrTable.Rows.Count > 0)
            {
                ExcelSaveManager.Save(gstrTable, "gstr2a-import_finf.xls");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Columns named F1, F2... get their name from the first data row, which is then removed.
        /// This assumes at least one row; Process returns before this for an empty table.
        /// </summary>
        private DataTable ExcelReadHandler(DataTable gstrTable)
        {
            bool renamed = false;
            // Fix Empty Header
            foreach (DataColumn column in gstrTable.Columns)
            {
                // Check if the column name matches any of the specified patterns
                var regex = new Regex(@"^F\d+$");
                if (regex.IsMatch(column.ColumnName))
                {
                    string newHeaderName = gstrTable.Rows[0][column.ColumnName].ToString();
                    // Check if the value is not empty
                    if (!string.IsNullOrEmpty(newHeaderName))
                    {
                        // Update the column header name with the value in the first row
                        column.ColumnName = newHeaderName;
                        renamed = true;
                    }
                }
            }

            // The first row is discarded only when it gave a column its name.
            if (renamed)
                gstrTable.Rows.RemoveAt(0);
            return gstrTable;

        }
    }
}
