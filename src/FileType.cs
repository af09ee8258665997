/*
 * Kinds of stored file, numbered implicitly from 0 in declaration order, so inserting a member
 * shifts every later value; LicenseV2 is 17.
 */
namespace ExcelToTally
{
    public enum FileType
    {
        TrialLicense,
        PaidLicense,
        Setting,
        AppVersion,
        Mapping,
        Integration,
        SuspenseClear,
        LedgerMismatch,
        Company,
        QuickOptionConfig,
        Tutorial,
        GstLoginData,
        ExportHistory,
        MappingLocation,
        TallyInstallations,
        StockItemMismatch,
        DraviViaLogin,
        LicenseV2
    }
}
