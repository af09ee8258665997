/*
 * Carries a conversion pre-check: whether it can proceed, whether credits suffice, pages needed
 * and credit balance.
 */
namespace ExcelToTally
{
    public class DraviViaConversionCheck
    {
        public bool CanConvert { get; set; }

        public bool HasSufficientCredits { get; set; }

        public int RequiredPages { get; set; }

        public int CreditBalance { get; set; }
    }
}
