/*
 * Decides at startup whether the application may run and in which licence mode, and answers
 * feature-gate questions from the loaded licence. Validate tries the newer licence manager first,
 * then the first existing paid file, then the first existing trial file, and otherwise shows a
 * welcome dialog. Paid and trial files are parsed as current JSON, as older JSON, or in an older
 * encrypted line format, and the result goes into AppInfo.LicenseInfo, which the feature checks
 * read. IsLicenseValid may save the licence through WriteProductKey, which picks paid or trial
 * storage from ApplicationMode, so the mode must be set before it runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;

namespace ExcelToTally
{
    public static class ValidationManager
    {
        /// <summary>
        /// A feature code that enables inventory on its own, in addition to any of the account
        /// types below.
        /// </summary>
        private const int InventoryFeature = 904;

        /// <summary>
        /// IsInventoryEnabled counts inventory as enabled when the licence lists any one of these
        /// account types, not all of them.
        /// </summary>
        internal static readonly AccountType[] InventoryRequiredAccounts =
        {
                AccountType.Sales_with_inventory,
                AccountType.Purchase_with_inventory,
                AccountType.Stock_item,
                AccountType.Stock_group
            };

        public static bool IsValid { get; private set; }
        public static string InvalidMessage { get; set; }
        public static bool IsClient { get; set; }
        public static bool IsDraviViaSignedIn { get; private set; }

        /// <summary>
        /// TrialLicense or PaidLicense after validation, or None after StartWithoutLicense; None
        /// unlocks the mode-based feature checks.
        /// </summary>
        public static LicenseType ApplicationMode { get; private set; }

        /// <summary>
        /// The mode TrialVersionManager caps: Demo is a run without a licence (StartWithoutLicense).
        /// </summary>
        public static class eApplicationMode
        {
            public const LicenseType Demo = LicenseType.None;
        }

        /// <summary>
        /// Lets ValidateLicence try an online renewal and revalidate only once per process;
        /// clearing it before the recursive call stops that call from renewing again.
        /// </summary>
        private static bool _ShowMessage;

        static ValidationManager()
        {
            IsValid = false;
            _ShowMessage = true;
        }


        /// <summary>
        /// Marks an unlicensed run: mode None unlocks the mode-based feature checks, while IsValid
        /// stays false.
        /// </summary>
        public static void StartWithoutLicense()
        {
            ApplicationMode = LicenseType.None;
            IsValid = false;
        }

        public static void SetDraviViaSignedIn(bool isSignedIn)
        {
            IsDraviViaSignedIn = isSignedIn;
        }

        /// <summary>
        /// Single-company setups and signed-in users always pass; otherwise only an unlicensed run
        /// or a licence listing BankSuspenseClear passes.
        /// </summary>
        public static bool IsBankSuspenseAllowed()
        {
            if (!Utilities.isMultiCompany)
                return true;
            if (IsDraviViaSignedIn)
                return true;
            return ApplicationMode == LicenseType.None ||
                   IsFeatureEnabled(AccountType.BankSuspenseClear);
        }

        public static bool IsSmartImportAllowed()
        {
           
            return ApplicationMode == LicenseType.None ||
                   IsFeatureEnabled(AccountType.SmartImport);
        }

        /// <summary>
        /// Uses the add-on access rules for Smart Entries rather than the licence feature list.
        /// </summary>
        public static bool IsSmartEntriesExportAllowed()
        {
           
            return AddOnAccess.ForSmartEntries().CanUse;
        }

        public static string SmartEntriesLockedMessage()
        {
            return AddOnAccessText.Detail(
                AddOnAccess.ForSmartEntries(),
                "Smart Entries");
        }

        /// <summary>
        /// Features holds account-type codes as ints, so the enum is cast, and a null list counts
        /// as disabled; AppInfo.LicenseInfo itself must not be null.
        /// </summary>
        public static bool IsFeatureEnabled(AccountType account)
        {
            return AppInfo.LicenseInfo.Features != null &&
                   AppInfo.LicenseInfo.Features.Contains((int)account);
        }

        /// <summary>
        /// Example: Features [904] or [(int)Stock_item] returns true and an empty list returns
        /// false, while mode None returns true without reading the licence.
        /// </summary>
        public static bool IsInventoryEnabled()
        {  
            if (ApplicationMode == LicenseType.None)
                return true;

            var features = AppInfo.LicenseInfo.Features;
            if (features == null)
                return false;

            return features.Contains(InventoryFeature) ||
                   InventoryRequiredAccounts.Any(feature => features.Contains((int)feature));
        }

        public static void Validate()
        {
            try
            {
                // Trial is the default mode while the newer manager runs; if that manager handles
                // the licence, the mode becomes paid, its validity and message are taken as they
                // are, and the file checks are skipped.
                ApplicationMode = LicenseType.TrialLicense;
                var outcome = LicenseV2Manager.Start();
                if (outcome.IsHandled)
                {
                    ApplicationMode = LicenseType.PaidLicense;
                    IsValid = outcome.IsValid;
                    InvalidMessage = outcome.Message;
                    return;
                }

                // FirstOrDefault(File.Exists) takes the first candidate path that exists, so a
                // paid file at any location wins over every trial file.
                var paidFile = FilePathManager.GetLicenseFilePaths(FileType.PaidLicense)
                    .FirstOrDefault(File.Exists);
                if (paidFile != null)
                {
                    IsValid = ValidateLicence(paidFile);
                }
                else
                {
                    var trialFile = FilePathManager.GetLicenseFilePaths(FileType.TrialLicense)
                        .FirstOrDefault(File.Exists);
                    if (trialFile != null)
                    {
                        IsValid = ValidateTrialLicence(trialFile);
                    }
                    else
                    {
                        // With no licence file at all, the dialog gets the roaming
                        // application-data trial path and ends the process unless it returns Yes,
                        // so the next line runs only after Yes.
                        var newTrialPath = FilePathManager.GetFilePath(FileType.TrialLicense, Environment.SpecialFolder.ApplicationData);
                        PromptWelcomeGateway(newTrialPath);
                        IsValid = true;
                    }
                }


                // Fallback for the file-based paths, where a reader may leave AppInfo.LicenseInfo
                // null, so later feature checks have an object to read; the licence-manager path
                // returns before this point.
                if (AppInfo.LicenseInfo == null)
                {
                    AppInfo.LicenseInfo = new NewLicenseInfo();
                }
            }
            catch (Exception exception)
            {
                // The exception is passed to ErrorHandler and not rethrown, so IsValid and
                // ApplicationMode keep whatever values were last set.
                ErrorHandler.HandleError(exception);
            }
        }

        public static void UpdateProductKey(string text)
        {
            var paidFilePathList = FilePathManager.GetLicenseFilePaths(FileType.PaidLicense);
            var persisted = false;
            foreach (var licenseFilePath in paidFilePathList)
            {
                // TryWrite sits on the left of || so that it still runs for every path after an
                // earlier success; one successful write is enough.
                persisted = FileWriteManager.TryWrite(text, licenseFilePath) || persisted;
            }

            if (!persisted)
            {
                Logger.LogException(
                    new InvalidOperationException("Manual product key could not be persisted to any storage location."),
                    "UpdateProductKey exhausted all storage locations");
                throw new InvalidOperationException(
                    "Something went wrong while saving your activation. Please reopen the application and try again.");
            }
        }

        public static bool WritePaidProductKey()
        {
            // Paid mode is set first so that WriteProductKey targets the paid-licence paths rather
            // than the trial ones.
            ApplicationMode = LicenseType.PaidLicense;
            return WriteProductKey();
        }

        /// <summary>
        /// Uses the same three-reader order as ValidateLicence, but sets no mode, adds no features
        /// and checks no dates; it returns null when no paid file exists or no reader returns a
        /// licence.
        /// </summary>
        public static NewLicenseInfo ReadPaidLicenseForAdoption()
        {
            var licenseFile = FilePathManager.GetLicenseFilePaths(FileType.PaidLicense)
                .FirstOrDefault(File.Exists);

            if (licenseFile == null)
                return null;

            return JsonManager.Read<NewLicenseInfo>(licenseFile)
                   ?? ReadOldJsonLicenseInfo(licenseFile)
                   ?? ReadOldLicenseInfo(licenseFile);
        }

        public static bool WriteProductKey()
        {
            // While the newer licence manager is active, it persists its own state and the file
            // writes are skipped.
            if (LicenseV2Manager.IsActive)
            {
                LicenseV2Manager.Persist();
                return true;
            }
            var fileType = ApplicationMode == LicenseType.PaidLicense ? FileType.PaidLicense : FileType.TrialLicense;
            var filePathList = FilePathManager.GetLicenseFilePaths(fileType);
            var persisted = false;
            foreach (var licenseFilePath in filePathList)
            {
                // Writes the current AppInfo.LicenseInfo, not any argument, as JSON to every
                // location for the mode; the call order keeps writing after a success.
                persisted = JsonManager.TryWrite(AppInfo.LicenseInfo, licenseFilePath) || persisted;
            }

            if (!persisted)
            {
                Logger.LogException(
                    new InvalidOperationException("License could not be persisted to any storage location."),
                    "WriteProductKey exhausted all storage locations");
            }

            return persisted;
        }

        #region Methods

        /// <summary>
        /// Follows the client key's ServerPath to the server key and accepts this machine only when
        /// an entry has its machine name and a RawKey equal to KeyGen.Get(). On success it copies
        /// the server's licence fields, switches to paid mode and marks the run as a client.
        /// </summary>
        private static bool TryClientValidation(string filePath)
        {
            var value = JsonManager.Read<ClientKey>(filePath);
            if (value != null)
            {
                var serverKeyValue = JsonManager.Read<ServerKey>(value.ServerPath);
                var clientUser = serverKeyValue.ClientUsers.FirstOrDefault(x => x.ClientPCName == Environment.MachineName);
                if (clientUser != null && clientUser.RawKey == KeyGen.Get())
                {
                    AppInfo.LicenseInfo.ClientID = serverKeyValue.ClientID;
                    AppInfo.LicenseInfo.ClientName = serverKeyValue.ClientName;
                    AppInfo.LicenseInfo.StartDate = serverKeyValue.StartDate;
                    AppInfo.LicenseInfo.ExpiryDate = serverKeyValue.ExpiryDate;
                    AppInfo.LicenseInfo.BalanceDays = serverKeyValue.BalanceDays;
                    AppInfo.LicenseInfo.Features = serverKeyValue.Features;
                    ApplicationMode = LicenseType.PaidLicense;
                    IsClient = true;
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Tries three readers in order, newest JSON, older JSON, then the line format, and returns
        /// true only when the dates, the local key check and the server binding all pass.
        /// </summary>
        private static bool ValidateLicence(string filePath)
        {
            var isFound = false;
            ApplicationMode = LicenseType.PaidLicense;
            var licenseInfo = JsonManager.Read<NewLicenseInfo>(filePath);
            if (licenseInfo == null)// is old paid user
            {
                licenseInfo = ReadOldJsonLicenseInfo(filePath);
            }

            if (licenseInfo == null)
            {
                licenseInfo = ReadOldLicenseInfo(filePath);
            }
            if (licenseInfo != null)
            {
                licenseInfo.Features.AddRange(new List<int> { (int)AccountType.Sales_Clear, (int)AccountType.Purchase_Clear, (int)AccountType.Inventory_Clear, (int)AccountType.Query_Import });
                // The licence is published before IsLicenseValid runs, because IsLicenseValid may
                // call WriteProductKey, and that method saves AppInfo.LicenseInfo.
                AppInfo.LicenseInfo = licenseInfo;
                isFound = IsLicenseValid(licenseInfo);
                if (isFound)
                {
                    // The key must pass the local KeyGen check and then be confirmed by the server
                    // for this ClientID; each failure sets its own message and rejects the
                    // licence.
                    if (KeyGen.Validate(licenseInfo.RawKey))
                    {
                        var webClientManager = new WebClientManager();
                        var isKeyMatched = webClientManager.ValidateKey(licenseInfo.RawKey, licenseInfo.ClientID);
                        if (!isKeyMatched)
                        {
                            InvalidMessage = "This subscription is already being used on another computer. Please contact support for help.";
                            return false;
                        }
                    }
                    else
                    {
                        InvalidMessage = "We couldn't verify your subscription on this computer. Please contact support for help.";
                        return false;
                    }


                    // With 30 or fewer days left, one online renewal is tried, and on success the
                    // file is read again from the start. Example: BalanceDays 12 with a successful
                    // renewal makes one recursive call, whose result is returned.
                    if (AppInfo.LicenseInfo.BalanceDays <= 30 && _ShowMessage)// Auto Renew
                    {
                        if (LicenseKeyActivation.CheckRenewal(licenseInfo.ClientID))
                        {
                            _ShowMessage = false;
                            return ValidateLicence(filePath);
                        }
                    }
                }
                else
                {
                    // An expired licence also gets one renewal attempt; otherwise InvalidMessage
                    // keeps the expiry text set by IsLicenseValid.
                    if (_ShowMessage)
                    {
                        if (LicenseKeyActivation.CheckRenewal(licenseInfo.ClientID))
                        {
                            _ShowMessage = false;
                            return ValidateLicence(filePath);
                        }
                    }
                    return false;
                }
            }
            else
            {
                InvalidMessage = "We couldn't verify your subscription. Please contact support for help.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Maps an older JSON licence into the current shape. The feature list is copied into a new
        /// list, or left empty when missing, and the smart-import fields keep their defaults.
        /// </summary>
        private static NewLicenseInfo ReadOldJsonLicenseInfo(string filePath)
        {
            var oldInfo = JsonManager.Read<OldLicenseInfo>(filePath);
            if (oldInfo == null) return null;
            var licenseInfo = new NewLicenseInfo
            {
                RawKey = oldInfo.RawKey,
                Features = oldInfo.Features?.ToList() ?? new List<int>(),
                StartDate = oldInfo.StartDate,
                LastStartDate = oldInfo.LastStartDate,
                BalanceDays = oldInfo.BalanceDays,
                ExpiryDate = oldInfo.ExpiryDate,
                ClientID = oldInfo.ClientID,
                ClientUID = oldInfo.ClientUID,
                ClientGuid = oldInfo.ClientGuid,
                ClientPCGuid = oldInfo.ClientPCGuid,
                ClientName = oldInfo.ClientName,
                Package = UpgradeOldPackage(oldInfo.Package)
            };
            return licenseInfo;
        }

        /// <summary>
        /// Only WithInventory maps to Premium and every other old value becomes Basic; Name is the
        /// new enum member's name, such as Premium.
        /// </summary>
        static Package UpgradeOldPackage(PackageOptionOld package)
        {
            var packageOption = PackageOption.Basic;
            if (package == PackageOptionOld.WithInventory)
            {
                packageOption = PackageOption.Premium;
            }
            return new Package
            {
                ID = (int)packageOption,
                Name = packageOption.ToString(),
            };
        }

        /// <summary>
        /// Reads a two-line encrypted trial file. Line one gives the last start date and remaining
        /// days, split on '|', and line two gives the client name, start date and expiry. Any other
        /// line count returns null, and a line with the wrong part count leaves its fields unset.
        /// </summary>
        private static NewLicenseInfo ReadOldTrialLicenseInfo(string filePath)
        {
            NewLicenseInfo licenseInfo = null;
            ApplicationMode = LicenseType.TrialLicense;
            var content = File.ReadAllLines(filePath);
            if (content.Length == 2)
            {
                licenseInfo = new NewLicenseInfo();
                var local = SecurityEngine.Decrypt(content[0]).Split('|');
                if (local.Length == 2)
                {
                    licenseInfo.LastStartDate = local[0];
                    licenseInfo.BalanceDays = Convert.ToInt32(local[1]);
                }

                var trial = SecurityEngine.Decrypt(content[1])?.Split('|');
                if (trial != null && trial.Length >= 3)
                {
                    licenseInfo.ClientName = trial[0];
                    licenseInfo.StartDate = trial[1];
                    licenseInfo.ExpiryDate = trial[2];
                }
            }
            return licenseInfo;
        }

        /// <summary>
        /// Reads a paid file of at least four encrypted lines: dates and days, then client ID,
        /// name, start and expiry, then the features, then the raw key. Fewer than four lines
        /// returns null.
        /// </summary>
        private static NewLicenseInfo ReadOldLicenseInfo(string filePath)
        {
            NewLicenseInfo licenseInfo = null;
            var lines = File.ReadAllLines(filePath);
            if (lines.Length >= 4)
            {
                licenseInfo = new NewLicenseInfo();
                var local = SecurityEngine.Decrypt(lines[0])?.Split('|');
                if (local.Length == 2)
                {
                    licenseInfo.LastStartDate = local[0];
                    licenseInfo.BalanceDays = Convert.ToInt32(local[1]);
                }
                var trial = SecurityEngine.Decrypt(lines[1])?.Split('|');
                if (trial != null && trial.Length >= 4)
                {
                    licenseInfo.ClientID = trial[0];
                    licenseInfo.ClientName = trial[1];
                    licenseInfo.StartDate = trial[2];
                    licenseInfo.ExpiryDate = trial[3];
                }
                var features = SecurityEngine.Decrypt(lines[2]);
                if (!string.IsNullOrEmpty(features))
                {
                    //Features:0,1,2,3,4,5,6,7
                    var arr = features.Split(',');
                    // Empty entries become 0, so "1,,3" gives [1, 0, 3]; a non-numeric entry makes
                    // int.Parse throw.
                    licenseInfo.Features = Array.ConvertAll(arr, s => !string.IsNullOrEmpty(s) ? int.Parse(s) : 0).ToList();
                }
                licenseInfo.RawKey = SecurityEngine.Decrypt(lines[3]);
            }
            return licenseInfo;
        }

        /// <summary>
        /// Returns true only for a JSON trial licence whose dates are still valid; when neither
        /// JSON read works, the older line format is loaded into AppInfo.LicenseInfo and the run is
        /// still rejected.
        /// </summary>
        private static bool ValidateTrialLicence(string filePath)
        {
            ApplicationMode = LicenseType.TrialLicense;
            // frmTrialActivation writes the trial encrypted; WriteProductKey rewrites it plain.
            AppInfo.LicenseInfo = JsonManager.Read<NewLicenseInfo>(filePath) ?? JsonManager.Read<NewLicenseInfo>(filePath, true);
            if (AppInfo.LicenseInfo != null)
            {
                if (IsLicenseValid(AppInfo.LicenseInfo))
                    return true;
            }
            else
            {
                if (AppInfo.LicenseInfo == null)
                    AppInfo.LicenseInfo = ReadOldTrialLicenseInfo(filePath);
                InvalidMessage = "We couldn't verify your subscription. Please contact support for help.";
            }
            return false;
        }

        /// <summary>
        /// Remaining days are BalanceDays minus the whole days since LastStartDate, raised to the
        /// days until ExpiryDate when that is larger. Example: BalanceDays 40, started 10 days ago,
        /// expiry 35 days away: 40 - 10 = 30, raised to 35.
        /// </summary>
        private static bool IsLicenseValid(LicenseInfo licenseInfo)
        {
            var lastStartDate = DateHelper.GetDateFromString(licenseInfo.LastStartDate);
            var daysPassed = (int)(DateTime.Now - lastStartDate).TotalDays;
            var balanceDays = licenseInfo.BalanceDays - daysPassed;


            var expiryDateDt = DateHelper.GetDateFromString(licenseInfo.ExpiryDate);
            var daysTilEnd = (expiryDateDt.Date - DateTime.Now.Date).TotalDays;
            if (balanceDays < daysTilEnd)
                balanceDays = Convert.ToInt32(daysTilEnd); // days left until expiry



            // Zero or fewer days rejects the licence, and the sign is flipped for the message; for
            // example, -3 gives "expired 3 day(s) ago".
            if (balanceDays <= 0)
            {
                balanceDays *= -1;
                InvalidMessage = $"Your subscription expired {balanceDays} day(s) ago. Please renew to continue.";
                return false;
            }
            // A changed count is saved with today as the new LastStartDate, so the next run
            // subtracts only the days that pass from now on.
            if (balanceDays != licenseInfo.BalanceDays)
            {
                licenseInfo.BalanceDays = balanceDays;
                licenseInfo.LastStartDate = DateHelper.GetDateAsString(DateTime.Now);
                WriteProductKey();
            }
            return true;
        }

        /// <summary>
        /// Clears the newer licence manager, then removes every paid and trial file and the data
        /// folders under local, roaming and common application data. Every step runs even after a
        /// failure, and the result is true only if everything was removed or was already absent.
        /// </summary>
        public static bool DeleteLicense()
        {
            LicenseV2Manager.Forget();
            var success = true;
            foreach (var file in FilePathManager.GetLicenseFilePaths(FileType.PaidLicense)
                         .Concat(FilePathManager.GetLicenseFilePaths(FileType.TrialLicense)))
            {
                success &= TryDeleteFile(file);
            }

            var sidecarFolders = new[]
            {
                FilePathManager.GetDataFolderPath(Environment.SpecialFolder.LocalApplicationData),
                FilePathManager.GetDataFolderPath(Environment.SpecialFolder.ApplicationData),
                FilePathManager.GetDataFolderPath(Environment.SpecialFolder.CommonApplicationData)
            };

            foreach (var folder in sidecarFolders)
            {
                success &= TryDeleteDirectory(folder);
            }

            return success;
        }

        /// <summary>
        /// A missing file counts as success; any exception is logged as a warning and returned as
        /// false rather than thrown.
        /// </summary>
        private static bool TryDeleteFile(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                    File.Delete(filePath);
                return true;
            }
            catch (Exception exception)
            {
                Logger.LogException(exception, "Failed to delete license file at: " + filePath, LogLevel.Warning);
                return false;
            }
        }

        /// <summary>
        /// Deletes the folder recursively with all its contents; a missing folder counts as
        /// success, and exceptions become a logged warning and false.
        /// </summary>
        private static bool TryDeleteDirectory(string directoryPath)
        {
            try
            {
                if (Directory.Exists(directoryPath))
                    Directory.Delete(directoryPath, true);
                return true;
            }
            catch (Exception exception)
            {
                Logger.LogException(exception, "Failed to delete data folder at: " + directoryPath, LogLevel.Warning);
                return false;
            }
        }

        /// <summary>
        /// Shows the dialog modally; any result other than Yes ends the process with exit code 0,
        /// so callers continue only after Yes.
        /// </summary>
        private static bool PromptWelcomeGateway(string filePath)
        {
            frmWelcomeGateway welcomeGateway = new frmWelcomeGateway(filePath);
            if (welcomeGateway.ShowDialog() != DialogResult.Yes)
            {
                Environment.Exit(0);
            }
            return false;
        }
        #endregion

    }
}
