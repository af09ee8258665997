/*
 * Licence kinds; None is 2, not zero, so the default value is TrialLicense.
 */
namespace ExcelToTally
{
    public enum LicenseType
    {
        TrialLicense = 0,
        PaidLicense,
        None,
    }
}
