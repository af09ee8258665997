namespace ExcelToTally
{
    /// <summary>
    /// Sales vouchers with stock items that also carry the e-way bill details of the row.
    /// </summary>
    public class Sales_with_inventory_ex_manager : Sales_with_inventory_manager
    {
        public Sales_with_inventory_ex_manager()
        {
            AccountType = AccountType.Sales_with_inventory_ex;
        }
    }
}
