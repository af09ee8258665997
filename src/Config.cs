using System.Data;

namespace ExcelToTally
{
    /// <summary>
    /// Program-wide operations grouped by what they act on.
    /// </summary>
    public static class Config
    {
        /// <summary>Operations on the tables read from a workbook.</summary>
        public static class Excel
        {
            /// <summary>Removes the rows from the table that holds them, wherever it is shown.</summary>
            public static void DeleteRowGlobal(DataRow[] rows)
            {
                foreach (DataRow row in rows)
                {
                    if (row.RowState != DataRowState.Detached)
                        row.Table.Rows.Remove(row);
                }
            }
        }
    }
}
