using System;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Represents a request to pull vouchers from Tally
    /// </summary>
    public class VoucherPullRequest
    {
        /// <summary>
        /// How to pull vouchers (by ledger or party)
        /// </summary>
        public VoucherPullBy PullBy { get; }

        /// <summary>
        /// Name of ledger or party
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Start date for voucher pull
        /// </summary>
        public DateTime FromDate { get; }

        /// <summary>
        /// End date for voucher pull
        /// </summary>
        public DateTime ToDate { get; }

        /// <summary>
        /// Method to use (Pull or Count)
        /// </summary>
        public VoucherPullMethod Method { get; }

        /// <summary>
        /// Whether this is a pull by Ledger
        /// </summary>
        public bool IsLedgerPull => PullBy == VoucherPullBy.Ledger;

        /// <summary>
        /// All values are stored as given with no checks, so a FromDate later than ToDate or a null
        /// Name passes through to whatever builds the request.
        /// </summary>
        public VoucherPullRequest(VoucherPullBy pullBy, string name, DateTime fromDate, DateTime toDate, VoucherPullMethod method)
        {
            PullBy = pullBy;
            Name = name;
            FromDate = fromDate;
            ToDate = toDate;
            Method = method;
        }
    }
}
