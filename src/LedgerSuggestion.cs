using System;

namespace ExcelToTally
{
    // Suggestion result for the settings UI.
    public class LedgerSuggestion
    {
        public string LedgerName { get; set; } = String.Empty;
        public string VoucherType { get; set; } = String.Empty;
        public int ConfidencePercent { get; set; }

        // A suggestion is only useful when a ledger was actually found.
        public bool HasSuggestion => !String.IsNullOrWhiteSpace(LedgerName);
    }
}
