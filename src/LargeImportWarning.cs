using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// One place for the "this import is too big" warning, so every import
    /// asks the same question in the same way.
    /// </summary>
    public static class LargeImportWarning
    {
        /// <summary>
        /// The recommended maximum number of records in one import.
        /// </summary>
        public const int MAX_RECOMMENDED_RECORDS = 10000;

        public static bool IsNeeded(int recordCount)
        {
            // The check is strictly greater than, so exactly 10,000 records passes without a
            // warning.
            return recordCount > MAX_RECOMMENDED_RECORDS;
        }

        /// <summary>
        /// Asks whether to carry on. True only on an actual Yes.
        /// </summary>
        public static bool ConfirmContinue(int recordCount)
        {
            // "N0" adds thousands separators, so 12345 shows as "12,345" in the current culture.
            string message = "This import has " + recordCount.ToString("N0") + " records. "
                + "The recommended limit is " + MAX_RECOMMENDED_RECORDS.ToString("N0") + " records at one time.";

            string detail = "You can continue, but the import may fail and the system may become unresponsive, "
                + "because Tally does not support this many records at once and fails most of the time.";

            using (var form = new frmMessageBox("Large import", message, detail, "Continue", "Go back"))
            {
                // Closing the box, or any button other than Continue, returns false, so a
                // dismissed warning counts as going back.
                return form.ShowDialog() == DialogResult.Yes;
            }
        }
    }
}
