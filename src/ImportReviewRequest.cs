using System.Collections.Generic;
using System.Data;

namespace ExcelToTally
{
    /// <summary>Carries what the review window needs.</summary>
    public class ImportReviewRequest
    {
        public DataTable Table { get; set; }

        public VoucherProfile Profile { get; set; }

        /// <summary>Reverse-charge bills.</summary>
        public List<BillReference> ReverseChargeBills { get; set; }

        /// <summary>Rows whose GSTIN cell was cleared.</summary>
        public int ClearedGstinRows { get; set; }

        /// <summary>Renamed parties.</summary>
        public List<RenamedParty> RenamedParties { get; set; }

        /// <summary>Bill gaps over the whole sheet.</summary>
        public List<BillGap> NotMatchingBills { get; set; }

        public LedgerMatcher Matcher { get; set; }

        public string ExemptLedger { get; set; }
    }
}
