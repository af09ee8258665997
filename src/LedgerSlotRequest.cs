namespace ExcelToTally
{
    using System;
    using System.Collections.Generic;

    /// <summary>Request for slots in PageCommandDynamicLedgerMap</summary>
    public class LedgerSlotRequest
    {
        /// <summary>
        /// The ledger targets that slots are made from.
        /// </summary>
        public List<LedgerTarget> Targets { get; set;} 
        public VoucherProfile Profile { get; set;} 

        /// <summary>Tax rates found (or unused major cess rates). If empty, no slot </summary>
        public List<Decimal> Rates { get; set;}

        /// <summary>If true, Rates become the base (taxable). Taxes then will be calculated.</summary>
        public bool IsBaseByRate { get; set; }

        /// <summary>If true, each rate row in Tax becomes required. Other taxes are suppressed.</summary>
        public bool IsTaxByRate { get; set; }

        /// <summary>If true, we create a ledger slot for the voucher total and set it 
        /// encompass the actual total</summary>
        public bool IsActualTotal { get; set; }

        // If null, all groups chosen.
        public Dictionary<string, string> ChosenNames {get; set;}
    }
}
