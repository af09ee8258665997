/*
 * Review focus choices; AllBills is zero and is therefore the default.
 */
namespace ExcelToTally
{
    public enum ReviewFocus
    {
        AllBills,
        ReverseCharge,
        NotMatchingInvoice,
        NameFromTally
    }
}
