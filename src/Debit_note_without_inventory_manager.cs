/*
 * Inherits all behaviour from Sales_without_inventory_manager, only recording the debit note
 * account type after Init().
 */
namespace ExcelToTally
{
    public class Debit_note_without_inventory_manager : Sales_without_inventory_manager
    {
        public Debit_note_without_inventory_manager()
        {
            Init();
            AccountType = AccountType.Debit_note_without_inventory;
        }
    }
}
