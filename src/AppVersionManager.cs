/*
 * Decides whether a newer release exists and records it in AppInfo. IsUpdateAvailable asks
 * ReleaseNotesManager first and stores the release only when it is newer. If no release comes
 * back, it falls back to a legacy check. That check calls ReadCurrentVersion and then
 * ReadServerVersion to fill AppInfo's local and server version strings, then compares them.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class AppVersionManager
    {
        public static bool IsUpdateAvailable()
        {
            var latest = ReleaseNotesManager.GetLatestRelease();
            if (latest != null)
            {
                var newer = ReleaseNotesManager.IsNewerThanInstalled(latest);
                // After each call, the field holds a release only when this call found it newer
                // than the installed one.
                AppInfo.AvailableRelease = newer ? latest : null;
                return newer;
            }
            // Fall back to the legacy version check when no release is returned.
            AppInfo.AvailableRelease = null;
            return IsUpdateAvailableLegacy();
        }

        private static bool IsUpdateAvailableLegacy()
        {
            ReadVersions();
            bool isUpdateAvailable = false;
            if (string.IsNullOrWhiteSpace(AppInfo.LocalApplicationVersion) || string.IsNullOrWhiteSpace(AppInfo.ServerApplicationVersion))
                return false;
            if (AppInfo.LocalApplicationVersion.Trim() != AppInfo.ServerApplicationVersion.Trim()
                    || AppInfo.LocalExcelVersion?.Trim() != AppInfo.ServerExcelVersion?.Trim())
            {
                // The Version constructor throws on malformed text.
                var localVersion = new Version(AppInfo.LocalApplicationVersion);
                var serverVersion = new Version(AppInfo.ServerApplicationVersion);
                if (serverVersion > localVersion)
                {
                    isUpdateAvailable = true;
                }
            }

            return isUpdateAvailable;
        }

        private static void ReadVersions()
        {
            ReadCurrentVersion();
            ReadServerVersion();
        }

        public static void ReadCurrentVersion()
        {
            AppInfo.LocalApplicationVersion = Application.ProductVersion;
            string localVersionFilePath = FilePathManager.GetFilePath(FileType.AppVersion, Environment.SpecialFolder.ApplicationData);
            if (!File.Exists(localVersionFilePath))
                return;

            // Read all text from the file
            string localVersionContent = File.ReadAllText(localVersionFilePath);
            if (string.IsNullOrEmpty(localVersionContent))
                return;

            // Split the content into application version and excel version
            string[] localFileVersions = localVersionContent.Split(',');
            // Exactly two comma-separated parts are required, and the first part is not used here.
            // For any other shape, or a missing or empty file, LocalExcelVersion keeps whatever
            // value it already held.
            if (localFileVersions.Length != 2)
                return;

            AppInfo.LocalExcelVersion = localFileVersions[1];
        }

        public static void ReadServerVersion()
        {
            // Read server application and excel versions
            string serverVersionContent = DownloadManager.GetAppVersion();
            if (string.IsNullOrEmpty(serverVersionContent))
                return;

            // Split the content into application version and excel version
            string[] serverFileVersions = serverVersionContent.Split(',');
            // Three or more parts are accepted and the extras ignored. On empty text or fewer
            // parts, the server versions keep their earlier values.
            if (serverFileVersions.Length < 2)
                return;

            AppInfo.ServerApplicationVersion = serverFileVersions[0].Trim();
            AppInfo.ServerExcelVersion = serverFileVersions[1].Trim();
        }
    }
}
