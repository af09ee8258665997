using System.Data;

namespace ExcelToTally
{
    /// <summary>
    /// Converts auto entries, and every account type without a converter of its own: one voucher
    /// per row, "Debit" debited and "Credit" credited with "Amount" (columns SL NO, AUTO DATE,
    /// Voucher Select, Debit, Credit, Amount, Narration, VOUCHER NO#, REF NO). These are the rows
    /// payment vouchers have, so the payment conversion writes them.
    /// </summary>
    public class Auto_manager : AccountWithCount, IAccount
    {
        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            return new Payment_manager().ConvertToXml(table, info);
        }
    }
}
