namespace ExcelToTally
{
    /// <summary>
    /// The bank instrument layout: the day book's vouchers (one per "SL No", "Ledger n" slots),
    /// whose ledger lines carry the instrument details as bank allocations when bank allocation
    /// is on.
    /// </summary>
    public class Bank_4_manager : Day_book_manager
    {
        public Bank_4_manager()
        {
            AccountType = AccountType.Bank_4;
        }
    }
}
