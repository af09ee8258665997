using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Checks for a newer release and hands installing it to the vendor's updater, which replaces
    /// the program's files once the program has closed.
    /// </summary>
    public static class UpdateManager
    {
        private static readonly string UpdaterPath = Path.Combine(Path.GetTempPath(), "ExcelToTallyUpdater.exe");

        /// <summary>
        /// The "Updator" command: installs a newer release once the user agrees, or says that
        /// none was found.
        /// </summary>
        public static void StartUpdate()
        {
            bool available;
            try
            {
                available = AppVersionManager.IsUpdateAvailable();
            }
            catch (Exception ex)
            {
                // The version check throws when a version text is malformed.
                Logger.LogException(ex, "Update check failed", LogLevel.Warning);
                available = false;
            }

            if (!available)
            {
                DialogService.ShowInfo("No update could be found. Please make sure you are connected to the internet, or try again later.");
                return;
            }

            try
            {
                if (AppInfo.AvailableRelease == null || frmWhatsNew.ConfirmUpdate(null, AppInfo.AvailableRelease))
                    InstallUpdate();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "Could not install the update.");
            }
        }

        /// <summary>
        /// Downloads the updater, starts it on this installation's folder and closes the program.
        /// </summary>
        public static void InstallUpdate()
        {
            if (!DownloadManager.DownloadFile(AppConstants.UPDATER_DOWNLOAD_API_URL, UpdaterPath))
            {
                DialogService.ShowInfo("The update could not be downloaded. Please check your internet connection and try again.");
                return;
            }

            Process.Start(UpdaterPath, "\"" + Application.StartupPath + "\"");
            Application.Exit();
        }
    }
}
