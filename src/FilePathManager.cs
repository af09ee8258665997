/*
 * Builds the file and folder paths the application uses, from three roots: per-user or
 * machine-wide special folders for settings and license files, the executable's startup folder for
 * Excel, backup and program paths, and a configurable mapping folder for import-related data. The
 * mapping folder is held in a static field set through SetExcelTallyMappingFolder and checked on
 * each read, falling back to a fixed default. The getters for subfolders of the mapping folder
 * create their directory when it is missing, so calling them has a side effect on disk. Paths are
 * only computed here; reading and writing are left to callers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ExcelToTally
{
    public class FilePathManager
    {
        /// <summary>
        /// Candidate roots for license files, in the order GetLicenseFilePaths returns them:
        /// per-user local, per-user roaming, then machine-wide.
        /// </summary>
        private static readonly Environment.SpecialFolder[] LicenseFolders =
        {
            Environment.SpecialFolder.LocalApplicationData,
            Environment.SpecialFolder.ApplicationData,
            Environment.SpecialFolder.CommonApplicationData
        };

        /// <summary>
        /// Retrieves the full file path for the specified file type, based on the given storage location.
        /// </summary>
        /// <param name="fileType">The type of file requested (determines file name).</param>
        /// <param name="specialFolder">Specifies where the file should be stored (ex: AppData, Program Files, etc.).</param>
        /// <returns>Full file path combining folder path and file name.</returns>
        public static string GetFilePath(FileType fileType,
            Environment.SpecialFolder specialFolder = Environment.SpecialFolder.ApplicationData)
        {
            // Every file type lives under the same three nested folders inside the chosen special
            // folder, e.g. "<AppData>\CALRANEX-Ex\META-DATA\ASSEMBLY\mapping.json".
            string folderPath = Path.Combine(
                Environment.GetFolderPath(specialFolder),
                "CALRANEX-Ex",
                "META-DATA",
                "ASSEMBLY"
            );

            // A file type with no case in GetFileName gives an empty name, and Path.Combine then
            // returns the bare folder path.
            string fileName = GetFileName(fileType);

            return Path.Combine(folderPath, fileName);
        }

        public static List<string> GetLicenseFilePaths(FileType fileType)
        {
            // Yields three paths, one per entry in LicenseFolders and in that order, each with the
            // same nested folders and file name, so callers can probe them in turn.
            return LicenseFolders.Select(folder => GetFilePath(fileType, folder)).ToList();
        }

        public static string GetFileName(FileType fileType)
        {
            // Stays empty for any FileType value not listed below, so the result should be checked
            // before it is used as a path.
            string fileName = string.Empty;

            switch (fileType)
            {
                case FileType.PaidLicense:
                    fileName = "ssmsexe.txt";
                    break;
                case FileType.TrialLicense:
                    fileName = "ssmsexetrial.txt";
                    break;
                case FileType.Setting:
                    fileName = "ssmssetting.json";
                    break;
                case FileType.AppVersion:
                    fileName = "ssmsappversion.txt";
                    break;
                case FileType.Mapping:
                    fileName = "mapping.json";
                    break;
                case FileType.Integration:
                    fileName = "integration.json";
                    break;
                case FileType.SuspenseClear:
                    fileName = "suspenseClear.json";
                    break;
                case FileType.LedgerMismatch:
                    fileName = "ledgerMismatch.json";
                    break;
                case FileType.Company:
                    fileName = "State.txt";
                    break;
                case FileType.QuickOptionConfig:
                    fileName = "quickOptionConfig.json";
                    break;
                case FileType.Tutorial:
                    fileName = "tutorial.json";
                    break;
                case FileType.GstLoginData:
                    fileName = "gstLoginData.json";
                    break;
                case FileType.ExportHistory:
                    fileName = "exportHistory.json";
                    break;
                case FileType.MappingLocation:
                    fileName = "maploc.txt";
                    break;
                case FileType.TallyInstallations:
                    fileName = "tallyInstallations.json";
                    break;
                case FileType.StockItemMismatch:
                    fileName = "stockItemMismatch.json";
                    break;
                case FileType.DraviViaLogin:
                    fileName = "draviViaLogin.json";
                    break;
                case FileType.LicenseV2:
                    fileName = "ssmsexe2.txt";
                    break;
            }
            return fileName;
        }

        /// <summary>
        /// Both constants name the same folder; the trailing separator on INSTALLATION_FOLDER makes
        /// no difference to Path.Combine.
        /// </summary>
        public const string DEFAULT_MAPPING_FOLDER = @"C:\EXCEL_TALLY";


        public const string INSTALLATION_FOLDER = @"C:\EXCEL_TALLY\";

        public static string Get_INSTALLATION_Folder_Path(string fileName)
        {
            return Path.Combine(INSTALLATION_FOLDER, fileName);
        }

        /// <summary>
        /// Returns the parent of the folders used by GetFilePath, and the root under which the Log
        /// and History folders are built.
        /// </summary>
        public static string GetDataFolderPath(Environment.SpecialFolder folder = Environment.SpecialFolder.ApplicationData)
        {
            string folderPath = Path.Combine(Environment.GetFolderPath(folder), "CALRANEX-Ex");

            return folderPath;
        }

        public static string GetExcelFilePath(string fileName)
        {
            return Path.Combine(GetExcelFolderPath(), fileName);
        }

        public static string GetBackupFolderPath()
        {
            return Path.Combine(GetExcelFolderPath(), "Backup");
        }

        public static string GetBackupFilePath(string fileName)
        {
            return Path.Combine(GetBackupFolderPath(), fileName);
        }

        public static string GetLogFolderPath()
        {
            return Path.Combine(GetDataFolderPath(), "Log");
        }

        public static string GetHistoryFolderPath()
        {
            return Path.Combine(GetDataFolderPath(), "History");
        }

        public static string GetLast5LogFolderPath()
        {
            return Path.Combine(GetDataFolderPath(), "Log","Last5");
        }

        /// <summary>
        /// Startup folder of the running executable, so Excel, backup and program paths sit beside
        /// the installed program rather than in a user data folder.
        /// </summary>
        public static string GetExcelFolderPath()
        {
            return System.Windows.Forms.Application.StartupPath;
        }

        public static string GetSoftwarePath()
        {
            return Path.Combine(GetExcelFolderPath(), "ExcelToTally.exe");
        }

        /// <summary>
        /// Cached mapping folder shared by all callers for the life of the process; null until
        /// SetExcelTallyMappingFolder is called.
        /// </summary>
        private static string ExcelTallyMappingFolder = null;
        public static string GetExcelTallyMappingFolder()
        {
            // An unset value or a folder that no longer exists both fall back to
            // DEFAULT_MAPPING_FOLDER, and the fallback is stored, so a missing custom folder is
            // forgotten after one read; the default itself is not checked for existence.
            if (string.IsNullOrEmpty(ExcelTallyMappingFolder))
            {
                ExcelTallyMappingFolder = DEFAULT_MAPPING_FOLDER;
            }
            else if (!Directory.Exists(ExcelTallyMappingFolder))
            {
                ExcelTallyMappingFolder = DEFAULT_MAPPING_FOLDER;
            }
            return ExcelTallyMappingFolder;
        }

        public static void SetExcelTallyMappingFolder(string path)
        {
            // No check is made here; the path is validated lazily by the next
            // GetExcelTallyMappingFolder call.
            ExcelTallyMappingFolder = path;
        }

        public static string GetSuspenseClearFilePath()
        {
            return Path.Combine(GetSuspenseClearFolderPath(), GetFileName(FileType.SuspenseClear));
        }

        public static string GetSuspenseClearFolderPath()
        {
            string folder = Path.Combine(GetExcelTallyMappingFolder(), "SuspenseClear");
            // Creating the folder on each request lets callers write into the returned path
            // directly; the same pattern repeats for the other mapping subfolders below.
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            return folder;
        }

        public static string GetPendingBankWorkFolderPath()
        {
            string folder = Path.Combine(GetExcelTallyMappingFolder(), "PendingBankWork");
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            return folder;
        }

        public static string GetImportSetupFolderPath()
        {
            string folder = Path.Combine(GetExcelTallyMappingFolder(), "ImportSetups");
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            return folder;
        }

        public static string GetDraviViaDownloadFolderPath()
        {
            string folder = Path.Combine(GetExcelTallyMappingFolder(), "DraviVia");
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            return folder;
        }

        public static string GetLedgerMappingFolderPath()
        {
            string folder = Path.Combine(GetExcelTallyMappingFolder(), "MappingFiles");
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            return folder;
        }

        public static string GetTallyLogPath()
        {
            // Returns an empty string at each stage that can fail: no selected company, a missing
            // server or port, or no installation found for that connection.
            Company selectedCompany = AppInfo.CurrentSelection?.Company;

            if(selectedCompany == null) { return string.Empty; }

            if (string.IsNullOrEmpty(selectedCompany.TallyServer) || string.IsNullOrEmpty(selectedCompany.TallyPort))
            {
                return string.Empty;
            }

            // The install folder is resolved from the selected company's server and port; the log
            // file name is then appended to that folder.
            string installationPath = TallyDiagnosticsManager.GetInstallPathByConnection(selectedCompany.TallyServer, selectedCompany.TallyPort);

            if (string.IsNullOrEmpty(installationPath))
            {
                return string.Empty;
            }
            
            return Path.Combine(installationPath,"tally.imp");
        }

        internal static string GetLedgerMismatchFilePath()
        {
            // Ledger and stock item mismatch files share the MappingFiles folder and differ only
            // by file name; the folder is created if missing.
            return Path.Combine(GetLedgerMappingFolderPath(), GetFileName(FileType.LedgerMismatch));
        }

        internal static string GetStockItemMismatchFilePath()
        {
            return Path.Combine(GetLedgerMappingFolderPath(), GetFileName(FileType.StockItemMismatch));
        }

    }
}
