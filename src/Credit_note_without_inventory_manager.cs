/*
 * Reuses Purchase_without_inventory_manager unchanged, except that AccountType is switched to
 * Credit_note_without_inventory.
 */
namespace ExcelToTally
{
    public class Credit_note_without_inventory_manager : Purchase_without_inventory_manager
    {
        public Credit_note_without_inventory_manager()
        {
            this.AccountType = AccountType.Credit_note_without_inventory;
        }
    }
}
