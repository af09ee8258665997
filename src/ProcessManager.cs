/*
 * Opens external programs, folders and feature windows, and keeps a shared static list of
 * spreadsheet processes it has started. LaunchFile and the default branch of LaunchOption are the
 * only places that add to that list, and only after the feature-access check passes and the file
 * exists. CloseTrackedProcesses later walks the list to release the process handles. StartProcess,
 * RestartApplication and LaunchFile log failures and rethrow them, while OpenDirectory and
 * LaunchOption report failures to the user in dialogs and return normally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Manages external process launching and tracking.
    /// </summary>
    public class ProcessManager
    {
        /// <summary>
        /// Shared by every caller for the life of the application. The shown code only ever adds
        /// entries, so an ID here may belong to a process that has since exited.
        /// </summary>
        private static readonly List<ExPrcItem> _processesRunning = new List<ExPrcItem>();

        /// <summary>
        /// Returns the live list itself, so changes a caller makes through this property are seen
        /// by CloseTrackedProcesses.
        /// </summary>
        public static List<ExPrcItem> ProcessesRunning
        {
            get { return _processesRunning; }
        }

        /// <summary>
        /// Starts a process with the given file path.
        /// </summary>
        public static void StartProcess(string path)
        {
            // A null or empty path is logged as a warning and ignored, whereas a failed start
            // below is rethrown.
            if (string.IsNullOrEmpty(path))
            {
                Logger.LogException((Exception)null, "Attempted to start process with empty path", LogLevel.Warning);
                return;
            }

            try
            {
                Process.Start(new ProcessStartInfo(path));
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to start process: " + path, LogLevel.Error);
                // Rethrows after logging, so the caller decides how to report the failure.
                throw;
            }
        }

        /// <summary>
        /// Opens a directory in Windows Explorer.
        /// </summary>
        public static void OpenDirectory(string path)
        {
            // A missing folder and a failed Explorer launch both end in an information dialog, and
            // neither reaches the caller as an exception.
            if (Directory.Exists(path))
            {
                try
                {
                    Process.Start(new ProcessStartInfo() { Arguments = path, FileName = "explorer.exe" });
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, "Failed to open directory: " + path, LogLevel.Warning);
                    DialogService.ShowInfo("Unable to open directory!");
                }
            }
            else
            {
                DialogService.ShowInfo("Directory does not exist!");
            }
        }

        /// <summary>
        /// Restarts the application.
        /// </summary>
        public static void RestartApplication()
        {
            try
            {
                // The new instance is started before Exit is requested. If starting throws, Exit
                // is never reached and the current instance keeps running.
                Process.Start(Application.ExecutablePath);
                Application.Exit();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to restart application", LogLevel.Warning);
                throw;
            }
        }

        /// <summary>
        /// Launches the Excel file for the specified account type.
        /// </summary>
        public static void LaunchFile(AccountType accountType)
        {
            // When access is refused, the method returns without opening anything and without
            // showing a message of its own.
            if (!FeatureAccess.EnsureCanOpen(accountType))
                return;

            try
            {
                string filePath = FilePathManager.GetExcelFilePath(ExcelFileHelper.GetFileName(accountType));
                if (File.Exists(filePath))
                {
                    // Process.Start returns null when the shell hands the file to a program that
                    // is already running. Only a newly started process yields an ID that can be
                    // tracked.
                    Process process = Process.Start(filePath);
                    if (process != null)
                        _processesRunning.Add(new ExPrcItem { ProcessID = process.Id, FileName = filePath });
                }
                else
                {
                    DialogService.ShowInfo("File not found");
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, string.Format("Failed to launch file for AccountType: {0}", accountType), LogLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Launches a feature option based on account type.
        /// </summary>
        public static void LaunchOption(AccountType accountType)
        {
            if (!FeatureAccess.EnsureCanOpen(accountType))
                return;

            try
            {
                // Six account types open their own modal window, and ShowDialog blocks until that
                // window closes. Every other type falls through to opening its spreadsheet.
                if (accountType == AccountType.PendingBankingWork)
                {
                    frmPendingBankWork frmPBW = new frmPendingBankWork();
                    frmPBW.ShowDialog();
                }
                else if (accountType == AccountType.WooCommerce || accountType == AccountType.Shopify)
                {
                    frmeCommerce frmwoo = new frmeCommerce(accountType);
                    frmwoo.ShowDialog();
                }
                else if (accountType == AccountType.DirectToTally)
                {
                    frmForm1 frmf = new frmForm1();
                    frmf.ShowDialog();
                }
                else if (accountType == AccountType.GstR2bImport)
                {
                    frmGstr2a2bImport frmimp = new frmGstr2a2bImport();
                    frmimp.ShowDialog();
                }
                else if (accountType == AccountType.ManageGSTLogins)
                {
                    frmManageGSTLogin frmmgst = new frmManageGSTLogin();
                    frmmgst.ShowDialog();
                }
                else if (accountType == AccountType.LoginToGSTPortal)
                {
                    frmGSTLogin frmgstlog = new frmGSTLogin();
                    frmgstlog.ShowDialog();
                }
                else
                {
                    // Default: Open the Excel file for the account type
                    string filePath = FilePathManager.GetExcelFilePath(ExcelFileHelper.GetFileName(accountType));
                    if (File.Exists(filePath))
                    {
                        Process process = Process.Start(filePath);
                        if (process != null)
                            _processesRunning.Add(new ExPrcItem { ProcessID = process.Id, FileName = filePath });
                    }
                    else
                    {
                        // A missing spreadsheet here produces a restart prompt, whereas LaunchFile
                        // shows "File not found" for the same case.
                        DialogService.ShowInfo("Please restart the excel to tally software");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from any branch, including one thrown by a feature window, is
                // first checked against Office availability. It goes to ErrorHandler only when
                // Office is present, and nothing is rethrown.
                if (!ExcelFileHelper.IsOfficeInstalled())
                {
                    DialogService.ShowInfo("Microsoft Office is not available on this computer, please install Ms-Office");
                    return;
                }

                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Releases the process handles of all tracked processes.
        /// </summary>
        public static void CloseTrackedProcesses()
        {
            try
            {
                foreach (ExPrcItem ex in _processesRunning)
                {
                    Process pro = null;
                    // GetProcessById throws when no running process has that ID, for example after
                    // the user has closed the spreadsheet. Such entries are logged at Debug level
                    // and skipped.
                    try { pro = Process.GetProcessById(ex.ProcessID); }
                    catch (Exception procEx) { Logger.LogException(procEx, "Failed to get process by ID: " + ex.ProcessID, LogLevel.Debug); }

                    // Close frees only this object's handle. It does not end the external program,
                    // and the entry stays in the list.
                    if (pro != null)
                        pro.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to close processes", LogLevel.Warning);
            }
        }
    }

    /// <summary>
    /// Represents a tracked process.
    /// </summary>
    public class ExPrcItem
    {
        public int ProcessID { get; set; }
        public string FileName { get; set; }
    }
}
