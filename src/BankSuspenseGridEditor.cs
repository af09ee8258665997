using System;
using System.Data;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Commits an inline edit of the bank suspense grid: only the Ledger 1 and Voucher Select
    /// cells are edited in place, and their value is kept trimmed.
    /// </summary>
    public static class BankSuspenseGridEditor
    {
        /// <summary>
        /// Trims the edited value into the row and hands the cell to <paramref name="rememberEdit"/>,
        /// which saves it as a keyword for rows with the same narration.
        /// </summary>
        public static void Edit(DataGridView grid, DataTable table, int rowIndex, int columnIndex, Action<int, int> rememberEdit)
        {
            string column = grid.Columns[columnIndex].DataPropertyName;
            if ((column != "Ledger 1" && column != "Voucher Select") || !table.Columns.Contains(column))
                return;
            if (!(grid.Rows[rowIndex].DataBoundItem is DataRowView view))
                return;

            string value = Convert.ToString(view[column]).Trim();
            if (value.Length == 0)
                return;
            if (!string.Equals(Convert.ToString(view[column]), value, StringComparison.Ordinal))
                view[column] = value;
            rememberEdit(rowIndex, columnIndex);
        }
    }
}
