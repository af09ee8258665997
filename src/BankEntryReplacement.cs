using System;
using System.Collections.Generic;

namespace ExcelToTally
{
    /// <summary>
    /// The "Replace" branch of the already-imported flow. The import runs first and
    /// only then are the earlier vouchers removed, so a failure while deleting leaves
    /// the new entries standing and not a hole.
    /// </summary>
    public static class BankEntryReplacement
    {
        /// <summary>
        /// Decides whether the earlier entries may go, from the import's own response and
        /// the separate deletion's, and returns the sentence shown once the import is done.
        /// The earlier entries are removed only when the import had no errors and created
        /// every pushed voucher.
        /// </summary>
        public static string RemoveReplacedEntries(string pushResponseXml,
            int pushedVoucherCount, List<ExistingTallyVoucher> replacedVouchers)
        {
            TallyResponseData response = TallyResponseParser.Parse(pushResponseXml);

            // Uses ">=" so that creating more vouchers than were pushed still counts as complete;
            // any error at all blocks the removal.
            bool importCompleted = response.Errors == 0
                && response.TotalImported >= pushedVoucherCount;

            if (!importCompleted)
            {
                // Neither the earlier entries nor the new ones are deleted here; the message tells
                // the user how to undo the new ones.
                Logger.LogException(String.Format(
                    "Replace skipped: Tally created {0} of {1} vouchers with {2} errors",
                    response.TotalImported, pushedVoucherCount, response.Errors));

                return "Tally created " + response.TotalImported + " of " + pushedVoucherCount
                    + " new entries, so the " + replacedVouchers.Count
                    + " earlier entries were kept to avoid losing data. Some transactions"
                    + " may now appear twice; undo this import from Import History to"
                    + " remove the new entries, then try again.";
            }

            try
            {
                // A shortfall in deleted vouchers does not throw; it is reported as a partial
                // removal in the returned text.
                int deleted = TallyVoucherDelete.Delete(replacedVouchers).Deleted;
                // The earlier entries are deleted only here, after the push response showed every
                // voucher created, so a failed import never loses the old data.
                return deleted >= replacedVouchers.Count
                    ? "Replaced " + replacedVouchers.Count + " earlier entries in Tally with the new ones."
                    : "Removed " + deleted + " of " + replacedVouchers.Count
                        + " earlier entries. The rest are still in Tally, so those"
                        + " transactions appear twice; delete them in Tally.";
            }
            catch (Exception ex)
            {
                // The useful entries are already in Tally; do not report the whole import
                // as failed over an old entry that could not be removed.
                Logger.LogException(ex, "Could not remove the bank entries that were replaced",
                    LogLevel.Error);

                return "The new entries are in Tally, but the " + replacedVouchers.Count
                    + " earlier entries could not be removed (" + ex.Message
                    + "). Those transactions now appear twice; delete the earlier entries in Tally.";
            }
        }
    }
}
