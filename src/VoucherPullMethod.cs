namespace ExcelToTally
{
    /// <summary>
    /// Voucher pull methods: VoucherRegister is 0 and Collection is 1.
    /// </summary>
    public enum VoucherPullMethod
    {
        VoucherRegister,
        Collection
    }
}
