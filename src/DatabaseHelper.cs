namespace ExcelToTally
{
    /// <summary>
    /// Called when the credit and debit note as-invoice converters are made. The app keeps no
    /// database of its own (its data lives in JSON files and in Tally), so there are no tables to
    /// check or rows to write, and both calls do nothing.
    /// </summary>
    public static class DatabaseHelper
    {
        /// <summary>
        /// Nothing to check: the app has no database tables.
        /// </summary>
        public static void CheckForTables()
        {
        }

        /// <summary>
        /// Nothing to write: the app has no database rows.
        /// </summary>
        public static void InsertUpdate()
        {
        }
    }
}
