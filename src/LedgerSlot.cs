namespace ExcelToTally
{
    using System;

    /// <summary>The value, entry, or placeholder of a ledger maps to a particular column of the file.</summary>
    public class LedgerSlot
    {
        /// <summary>Unique field name in the voucher profile.</summary>
        public string Key { get; private set; }

        /// <summary>If the ledger has rate, for situations like GST.</summary>
        public decimal? Rate { get; private set; }

        /// <summary>Text in the voucher, like "Tax", or the ledger name.</summary>
        public string Label { get; private set; }

        /// <summary>False, as in batch suspense.</summary>
        public bool IsRequired { get; private set; }
        public bool IsShown { get; private set; }

        /// <summary>Used only for UI and Excel. Description like "GST at 12%" in UI.</summary>
        public string Caption
        {
            get 
            {
                // Without a rate the caption is just the label; otherwise, for example, "GST at
                // 12%".
                if (Rate == null)
                {
                    return Label;
                }

                return Label + " at " + this.RateText;
            }
        }

        /// <summary>The Excel column that names this ledger on each row, or null when the ledger is one name for every row.</summary>
        public string Column { get; set; }

        /// <summary>Name of the ledger in ChartOfAccounts.</summary>
        public string LedgerName { get; set; }

        public LedgerSlot(LedgerTarget target, decimal? rate, bool isShown) 
        {
            this.Key = target.Key;
            this.Rate = rate;
            this.Label = target.Label;
            this.IsRequired = target.IsRequired;
            this.IsShown = isShown;
            // Starts empty, so a shown required slot counts as missing until a ledger is chosen.
            this.LedgerName = String.Empty;
        }

        public string Id
        {
            get { return this.Rate == null ? this.Key : this.Key + "@" + this.RateText; }
        }

        public string RateText
        {
            // Shows up to two decimals with no trailing zeros, so 12.00 gives "12%" and 2.5 gives
            // "2.5%".
            get { return this.Rate == null ? String.Empty : this.Rate.Value.ToString("0.##") + "%"; }
        }

        public bool IsMissing 
        {
            // Hidden or optional slots never count as missing; a name made only of spaces does.
            get { return this.IsShown && this.IsRequired && this.LedgerName.Trim().Length == 0; } 
        }
    }
}
