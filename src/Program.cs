#region Using Directives

using System;
using System.Windows.Forms;
using ExcelManager;
using System.IO;
using System.Runtime.ExceptionServices;

#endregion

namespace ExcelToTally
{
    static class Program
    {
        /// <summary>
        /// Switches the application into Dravivia mode.
        /// </summary>
        public static readonly bool UseDravivia = false;
        
        /// <summary>
        /// Application entry point.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Start(args);
        }

        /// <summary>
        /// Launches the Test Mode Selection form.
        /// </summary>
        public static void RunTestMode()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ExcelToTally.SettingsManager.ReadSetting();
            ExcelToTally.SuspenseClearMigrationHelper.MigrateSuspenseClearData();
            ExcelToTally.LedgerMismatchMigrationHelper.MigrateLedgerMismatchData();
            Application.Run(new frmTestMode());
        }

        /// <summary>
        /// Starts the UI or processes the command line arguments.
        /// </summary>
        public static void Start(string[] args)
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // A null args array fails this test and goes to ProcessArguments, where args[0]
                // throws; the general catch below then reports it. Only an empty array opens the
                // UI.
                if (args != null && args.Length == 0)
                {
                    LaunchUI();
                }
                else
                {
                    ProcessArguments(args);
                }
            }
            catch (UnauthorizedAccessException)
            {
                ErrorHandler.HandleError("License path not found, please restart and try again.", ErrorType.None);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Launches the UI application with no command line arguments
        /// </summary>
        private static void LaunchUI()
        {
            if (!EnsureNetFramework())
                return;

            // Abort startup if the date format does not match.
            if (!ExcelToTally.DateHelper.ValidateDateFormatOnStartup())
                return;

            // Licence setup comes before settings and migrations so they run with the validation
            // state already set.
            InitializeLicense();
            ExcelToTally.SettingsManager.ReadSetting();
            // Migrate legacy Data/SuspenseClear.txt into SQLite if missing.
            ExcelToTally.SuspenseClearMigrationHelper.MigrateSuspenseClearData();
            // Migrate legacy Data/LedgerMismatch.txt into SQLite if missing.
            ExcelToTally.LedgerMismatchMigrationHelper.MigrateLedgerMismatchData();
            // Handlers are attached only on the UI path, after migrations; a failure before this
            // point reaches the catch blocks in Start instead.
            AttachExceptionHandlers();

            if (!RunAuthenticationTest())
                return;

            // License valid and auth OK - proceed with application
            LaunchMainForm();
        }

        /// <summary>
        /// Shows the app lock dialog when the lock is enabled
        /// </summary>
        private static bool RunAuthenticationTest()
        {
            // The lock is bypassed entirely in Dravivia mode, whatever the stored lock setting.
            if (UseDravivia || !AppPasswordManager.IsLockEnabled)
                return true;

            using (var appLock = new frmAppLock())
            {
                // Cancelling or closing the lock dialog returns false, which ends startup without
                // opening a dashboard.
                return appLock.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// Validates the license, or starts without one in Dravivia mode
        /// </summary>
        private static void InitializeLicense()
        {
            if (UseDravivia)
            {
                ValidationManager.StartWithoutLicense();
                return;
            }

            ValidationManager.Validate();
        }

        /// <summary>
        /// Launches the appropriate main form based on license tier
        /// </summary>
        private static void LaunchMainForm()
        {
            if (Program.UseDravivia)
            {
                Application.Run(new frmSXDashboardv2());
            }
            else
            {
                Application.Run(new frmDashboard());
            }
        }

        /// <summary>
        /// Checks .NET Framework requirements and shows installer if needed
        /// </summary>
        private static bool EnsureNetFramework()
        {
            var detector = new NetFrameworkDetector();
            var info = detector.DetectFramework();

            if (info.IsInstalled && info.MeetsRequirement)
                return true;

            // Framework not installed or version too old - show installer
            using (var installer = new frmFrameworkInstaller(info))
            {
                installer.ShowDialog();
            }
            // Startup always stops after the installer dialog, whatever the user does in it; the
            // app must be launched again.
            return false;
        }

        /// <summary>
        /// Attaches global exception handlers for unhandled exceptions
        /// </summary>
        private static void AttachExceptionHandlers()
        {
            AppDomain.CurrentDomain.UnhandledException += (x, y) =>
            {
                var ex = y.ExceptionObject as Exception;
                // Only a missing-file exception gets the installer prompt; any other unhandled
                // exception passes through this handler untouched.
                if (ex is System.IO.FileNotFoundException)
                {
                    var typeInfo = new InvalidOperationException("Unable to load library, please install .Net framework");
                    ErrorHandler.HandleError(typeInfo, "", ErrorType.NetInstaller);
                }
            };
        }

        /// <summary>
        /// Processes command line arguments (non-UI mode)
        /// </summary>
        private static void ProcessArguments(string[] args)
        {
            // An unparseable first argument exits silently, before any licence check or settings
            // load.
            if (!Enum.TryParse(args[0], out AccountType accType))
                return;

            // Licence setup runs before the Updator branch so the updater also starts with
            // validation done, even though it skips settings and the IsValid check below.
            InitializeLicense();

            // Special case: Updator doesn't require full settings initialization
            if (accType == AccountType.Updator)
            {
                ExcelToTally.UpdateManager.StartUpdate();
                return;
            }

            // Excel-to-Tally import is unavailable in Dravivia mode. Show an informational
            // message instead of launching the import forms. The updater (handled above) is unaffected.
            if (UseDravivia)
            {
                DialogService.ShowInfo("Excel To Tally exports are not available in Dravivia. Please use the Dravivia screen to import your bank statement.");
                return;
            }

            // Checked only after InitializeLicense has run; an invalid licence exits without a
            // message here.
            if (!ValidationManager.IsValid)
                return;

            if (!FeatureAccess.EnsureCanOpen(accType))
                return;

            // Settings load and migrations come after the licence and feature checks, so a blocked
            // account type never touches the data store.
            ExcelToTally.SettingsManager.ReadSetting();
            // Migrate legacy Data/SuspenseClear.txt into SQLite if missing.
            ExcelToTally.SuspenseClearMigrationHelper.MigrateSuspenseClearData();
            // Migrate legacy Data/LedgerMismatch.txt into SQLite if missing.
            ExcelToTally.LedgerMismatchMigrationHelper.MigrateLedgerMismatchData();
            // CurrentSelection is set before the readiness check and the import forms, which run
            // against this selection.
            AppInfo.CurrentSelection = ExcelToTally.Logger.GetCurrentSelection();

            // Block before any mapping or file-loading form opens.
            if (!EnsureTallyReady())
                return;

            var k = FilePathManager.GetExcelFilePath(ExcelFileHelper.GetFileName(accType));

            // Exactly two arguments open the mapping form for the account type instead of
            // exporting; the second argument's value is never read, only counted. Three or more
            // fall through to the export pipeline.
            if (args.Length == 2)
            {
                var read = ExcelFileHelper.GetReaderInfo(accType, k);
                // The extra header row is cleared before reading so the mapping form sees the
                // sheet's own columns.
                read.ExtraHeaderRow = string.Empty;
                var dataSet = ExcelReader.Read(read, 1);
                // A missing or empty workbook ends the run without showing the mapping form.
                if (dataSet == null || dataSet.Tables.Count == 0)
                    return;

                var frm = new frmXlsMapping(accType, dataSet.Tables[0]);
                frm.ShowDialog();
                return;
            }

            // Normal argument processing: run the export pipeline, then add to Quick Links.
            ExcelToTally.ExportPipelineRunner.Run(accType, k);
            AddToQuickLinksFromDirectExport(accType);
        }

        /// <summary>
        /// Checks Tally readiness and informs the user when it is not ready
        /// </summary>
        private static bool EnsureTallyReady()
        {
            var readiness = TallyReadiness.Check();
            if (readiness.IsReady)
                return true;

            DialogService.ShowInfo(readiness.Message);
            return false;
        }

        /// <summary>
        /// Adds the given account type to the first available Quick Links slot when run from
        /// the command line (e.g. Bank). Called after a direct export to AccountType (no mapping form).
        /// Skips if already in Quick Links or if all slots are full. Errors are logged and do not block.
        /// </summary>
        private static void AddToQuickLinksFromDirectExport(AccountType accType)
        {
            try
            {
                // A type already in any Quick Links slot is not added again.
                if (ExcelToTally.QuickOptionManager.IsAccountTypeAlreadyAssigned(accType, 0))
                    return;

                var emptySlot = ExcelToTally.QuickOptionManager.GetNextAvailableSlot();
                // With all slots full the export still counts as done; nothing is added.
                if (emptySlot == null)
                    return;

                var displayName = ExcelToTally.AccountTypeManager.GetAccountTypeDisplayName(accType);
                ExcelToTally.QuickOptionManager.SaveSingleQuickOption(emptySlot.Value, displayName, accType);
            }
            catch (Exception ex)
            {
                ExcelToTally.Logger.LogException(ex, "Error adding to Quick Links", ExcelToTally.LogLevel.Debug);
            }
        }
    }
}
