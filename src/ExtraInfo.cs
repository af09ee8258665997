/*
 * Carries the settings and state that go with an export request: the file, mode and view, bank
 * allocation settings, the draft's exported and newly exported row keys, the Tally vouchers to
 * replace and an optional source table. The constructor gives each list an empty instance and
 * leaves SourceTable null, so readers need no null check on the lists unless a caller assigns
 * null.
 */
using System.Collections.Generic;
using System.Data;

namespace ExcelToTally
{
    public class ExtraInfo
    {
        public string FilePath { get; set; }

        public string Mode { get; set; }
        public string ViewType { get; set; }

        public bool IsSimilarVoucherNoSingleEntry { get; set; }

        public bool IsBankAllocationEnabled { get; set; }
        public string BankLedgerName { get; set; }
        public string DraftId { get; set; }
        public List<string> ExportedRowKeys { get; set; }
        public List<string> NewlyExportedRowKeys { get; set; }
        public int RemainingRowCount { get; set; }
        public bool IsClearedOnlyExport { get; set; }
        public List<ExistingTallyVoucher> TallyVouchersToReplace { get; set; }
        public DataTable? SourceTable { get; set; }
        public bool IsReviewedBeforeExport { get; set; } = false;

        public ExtraInfo()
        {
            this.ExportedRowKeys = new List<string>();
            this.NewlyExportedRowKeys = new List<string>();
            this.TallyVouchersToReplace = new List<ExistingTallyVoucher>();
            this.SourceTable = null;
        }
    }
}
