/*
 * Holds running figures for a ledger: debit and credit each keep their own sum and count, and
 * TotalAmount adds the two sums rather than netting one against the other.
 */
namespace ExcelToTally
{
    public class AmountTotal
    {
        public decimal Total { get; set; }
        public int Count { get; set; }
    }

    public class LedgerTotal
    {
        public string LedgerName { get; set; }
        public AmountTotal Debit { get; private set; }
        public AmountTotal Credit { get; private set; }
        public int RowCount { get; set; }

        public decimal TotalAmount
        {
            get { return Debit.Total + Credit.Total; }
        }

        public LedgerTotal()
        {
            LedgerName = string.Empty;
            Debit = new AmountTotal();
            Credit = new AmountTotal();
        }
    }
}
