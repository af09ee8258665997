/*
 * Names the column headers and voucher-type text used when a bill's ledger lines become journal
 * rows, and maps a 1-based line number to the source columns holding that line's ledger, amount
 * and side.
 */
namespace ExcelToTally
{
    /// <summary>
    /// Mapping of a bill's party ledger/amount slots onto Tally's journal import
    /// columns.
    /// </summary>
    public static class JournalFields
    {
        public const int MostLinesInRow = 20;

        public const string VoucherType = "Journal";

        public const string LineLedger = "LINE LEDGER";
        public const string LineSide = "LINE DR CR";
        public const string LineAmount = "LINE AMOUNT";
        public const string LineDebit = "LINE DEBIT";
        public const string LineCredit = "LINE CREDIT";

        /// <summary>
        /// Lists the five line columns in a fixed order: ledger, side, amount, debit, credit.
        /// </summary>
        public static readonly string[] LineListFields = { LineLedger, LineSide, LineAmount, LineDebit, LineCredit };

        public static readonly string[] BlankDetailColumns =
        {
            "SUPPLIER NAME", "SUPPLIER DATE", "BUYERS DATE", "CREDIT NOTE NO", "REASON",
            "STATE", "COUNTRY", "ADDRESS 1", "ADDRESS 2", "ADDRESS 3", "ADDRESS 4",
            "GST REGN TYPE", "PINCODE", "GSTIN", "PLACE OF SUPPLY", "COST CENTRE CLASS"
        };

        // The supplier/party is the first ledger listed on the bill's rows.
        public static string LedgerAt(int line) => line == 1 ? "PARTY NAME" : VoucherFields.Ledger(line);
        public static string AmountAt(int line) => line == 1 ? "TOTAL" : VoucherFields.AmountAt(line);
        public static string SideAt(int line) => VoucherFields.Sign(line);
        /// <summary>
        /// Any side other than Debit maps to "Cr.".
        /// </summary>
        public static string Flag(JournalSide side) => side == JournalSide.Debit ? "Dr." : "Cr.";
    }
}
