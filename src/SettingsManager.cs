using System;
using System.IO;

namespace ExcelToTally
{
    /// <summary>
    /// Reads and saves the program's settings (ssmssetting.json) and the mapping folder location
    /// (maploc.txt).
    /// </summary>
    public static class SettingsManager
    {
        /// <summary>
        /// Loads the settings into AppInfo.AppSettings (defaults when the file is missing or bad)
        /// and the saved mapping folder into FilePathManager.
        /// </summary>
        public static void ReadSetting()
        {
            AppInfo.AppSettings = JsonManager.Read<AppSettings>(FilePathManager.GetFilePath(FileType.Setting)) ?? new AppSettings();
            try
            {
                string locationFile = FilePathManager.GetFilePath(FileType.MappingLocation);
                if (File.Exists(locationFile))
                    FilePathManager.SetExcelTallyMappingFolder(File.ReadAllText(locationFile).Trim());
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to read the mapping folder location", LogLevel.Warning);
            }
        }

        /// <summary>
        /// Makes the given settings current and saves them.
        /// </summary>
        public static void UpdateSetting(AppSettings settings)
        {
            AppInfo.AppSettings = settings;
            JsonManager.Write(settings, FilePathManager.GetFilePath(FileType.Setting));
        }

        /// <summary>
        /// Saves the folder that holds the mapping, suspense and pending-work files, and uses it
        /// from now on.
        /// </summary>
        public static void UpdateMappingFolderPath(string path)
        {
            string locationFile = FilePathManager.GetFilePath(FileType.MappingLocation);
            Directory.CreateDirectory(Path.GetDirectoryName(locationFile));
            File.WriteAllText(locationFile, path ?? string.Empty);
            FilePathManager.SetExcelTallyMappingFolder(path);
        }
    }
}
