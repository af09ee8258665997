/*
 * Read-only record of a voucher already in Tally: its id, voucher type name and date, plus checks
 * on that id.
 */
using System;

namespace ExcelToTally
{
    public class ExistingTallyVoucher
    {
        public string TallyId { get; }
        public string VoucherTypeName { get; }
        public DateTime Date { get; }

        public bool HasTallyId => !string.IsNullOrWhiteSpace(TallyId);
        /// <summary>
        /// The prefix test ignores case; a null, empty or whitespace id never counts as created by
        /// this app.
        /// </summary>
        public bool IsCreatedByApp => HasTallyId &&
            TallyId.StartsWith("Talrero-ExcelToTally-", StringComparison.OrdinalIgnoreCase);

        public ExistingTallyVoucher(string tallyId, string voucherTypeName, DateTime date)
        {
            TallyId = tallyId;
            VoucherTypeName = voucherTypeName;
            Date = date;
        }
    }
}
