/*
 * Pull vouchers by voucher type (0) or by ledger (1).
 */
namespace ExcelToTally
{
    public enum VoucherPullBy
    {
        VoucherType,
        Ledger
    }
}
