namespace ExcelToTally
{
    /// <summary>
    /// What the licence allows of an add-on, worked out from the licence in AppInfo; the words
    /// for it come from AddOnAccessText.
    /// </summary>
    public class AddOnAccess
    {
        public AddOnAccessState State { get; private set; }

        /// <summary>
        /// True when the add-on has no feature of its own on the licence and rides on the Smart
        /// Excel Import package, sharing its sheet allowance.
        /// </summary>
        public bool IsSharedWithSmartExcel { get; private set; }

        public int SheetLimit { get; private set; }
        public int SheetsLeft { get; private set; }

        /// <summary>
        /// Whether entries may be posted to Tally. A demo posts (capped by TrialVersionManager)
        /// unless it rides on Smart Excel Import.
        /// </summary>
        public bool CanUse
        {
            get
            {
                return State == AddOnAccessState.Full
                    || State == AddOnAccessState.Limited
                    || (State == AddOnAccessState.Demo && !IsSharedWithSmartExcel);
            }
        }

        /// <summary>
        /// Smart Entries (direct entry, auto entries, e-commerce): its own feature gives full use;
        /// otherwise the Smart Excel Import feature lends its sheets; a run without a licence is a
        /// demo.
        /// </summary>
        public static AddOnAccess ForSmartEntries()
        {
            if (ValidationManager.ApplicationMode == ValidationManager.eApplicationMode.Demo)
            {
                return new AddOnAccess { State = AddOnAccessState.Demo };
            }

            if (ValidationManager.IsFeatureEnabled(AccountType.SmartEntries))
            {
                return new AddOnAccess { State = AddOnAccessState.Full };
            }

            if (!ValidationManager.IsFeatureEnabled(AccountType.SmartImport))
            {
                return new AddOnAccess { State = AddOnAccessState.NotIncluded };
            }

            var access = new AddOnAccess { IsSharedWithSmartExcel = true, State = AddOnAccessState.Full };
            if (SmartImportQuota.HasSheetLimit())
            {
                access.SheetLimit = AppInfo.LicenseInfo.SmartImportSheetLimit;
                access.SheetsLeft = SmartImportQuota.RemainingSheets();
                access.State = access.SheetsLeft > 0 ? AddOnAccessState.Limited : AddOnAccessState.UsedUp;
            }
            return access;
        }
    }
}
