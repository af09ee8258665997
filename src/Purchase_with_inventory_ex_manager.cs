namespace ExcelToTally
{
    /// <summary>
    /// Purchase vouchers with stock items that also carry the e-way bill details of the row.
    /// </summary>
    public class Purchase_with_inventory_ex_manager : Purchase_with_inventory_manager
    {
        public Purchase_with_inventory_ex_manager()
        {
            AccountType = AccountType.Purchase_with_inventory_ex;
        }
    }
}
