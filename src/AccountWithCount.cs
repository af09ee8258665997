namespace ExcelToTally
{
    /// <summary>
    /// Base of the voucher converters that read numbered ledger columns ("Ledger 1" / "Amount 1"
    /// / "Dr# Cr#1" and so on). ColumnCount is the highest slot a converter reads; the ledger
    /// check (LedgerValidationManager) reads it through this type to know how many "Ledger n"
    /// columns to look at.
    /// </summary>
    public class AccountWithCount
    {
        /// <summary>
        /// The highest ledger slot read from each row. Slots whose columns the sheet lacks are
        /// skipped, so this is an upper bound.
        /// </summary>
        public int ColumnCount { get; set; }

        /// <summary>
        /// Set by the converters whose sheets must be checked before they are sent.
        /// </summary>
        public bool IsValidationRequired { get; set; }

        /// <summary>
        /// Puts the shared flags back to their starting values (no check required). ColumnCount is
        /// left as the converter set it.
        /// </summary>
        protected void Init()
        {
            IsValidationRequired = false;
        }
    }
}
