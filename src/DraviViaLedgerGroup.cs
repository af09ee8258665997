/*
 * Per-ledger-group figures: debit and credit counts, their decimal amount totals, and a
 * transaction total.
 */
namespace ExcelToTally
{
    public class DraviViaLedgerGroup
    {
        public string Name { get; set; }

        public int DebitCount { get; set; }

        public int CreditCount { get; set; }

        public decimal TotalDebitAmount { get; set; }

        public decimal TotalCreditAmount { get; set; }

        public int TotalTransactions { get; set; }
    }
}
