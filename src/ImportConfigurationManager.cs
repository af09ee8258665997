using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Keeps the import setups and decides where they live.
    ///
    /// Each setup is one small JSON file in the import setup folder, named after the setup.
    /// Deleted setups go to a Deleted folder beside it.
    /// </summary>
    public class ImportConfigurationManager
    {
        /// <summary>
        /// How long a deleted setup is kept before it goes for good.
        /// </summary>
        public const int DaysDeletedSetupsAreKept = 30;

        /// <summary>
        /// Saves an import setup. The file name is the setup's name.
        /// </summary>
        /// <remarks>
        /// Writes to a temporary file and then swaps it in, rather than writing the real one
        /// in place, so a setup is never read part way through being written.
        /// </remarks>
        public static bool SaveConfiguration(ImportConfiguration configuration)
        {
            // A name that is empty or only spaces would give a file called just ".json", so such a
            // setup is refused before any file is touched.
            if (string.IsNullOrWhiteSpace(configuration.ConfigurationName))
                return false;

            // The path is worked out before the try so the failure log can name it.
            string path = ConfigurationPath(configuration.ConfigurationName);
            try
            {
                // The stamp is set on the object passed in, so the caller sees the new time even
                // if the write then fails.
                configuration.LastModified = DateTime.Now;
                //Keep the date the setup was first made and the date it was last run.
                ImportConfiguration existing = LoadConfiguration(configuration.ConfigurationName);
                if (existing != null)
                {
                    // The created date always comes from the file on disk, so a caller cannot
                    // reset it by saving a fresh object under an old name.
                    configuration.CreatedDate = existing.CreatedDate;
                    // A last-used date on the incoming setup wins; only a missing one is filled
                    // from disk, so a save never wipes when it was last run.
                    if (configuration.LastUsed == null)
                        configuration.LastUsed = existing.LastUsed;
                }

                WriteAtomically(configuration, path);
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to save import setup at: " + path, LogLevel.Error);
                return false;
            }
        }

        /// <summary>
        /// Returns the setup with this name, or null when there is no such setup.
        /// </summary>
        public static ImportConfiguration LoadConfiguration(string configurationName)
        {
            // Names go through SafeFileName, so "A/B" and "A_B" both load the same file.
            return JsonManager.Read<ImportConfiguration>(ConfigurationPath(configurationName));
        }

        /// <summary>
        /// Returns the setups that go with this account type, for the list on the import
        /// page.
        /// </summary>
        public static List<ImportConfiguration> GetConfigurations(AccountType accountType)
        {
            // Everything is read from disk on each call; nothing is cached, so a setup saved a
            // moment ago shows up at once.
            return GetAllConfigurations()
                .Where(configuration => configuration.AccountType == accountType)
                .ToList();
        }

        /// <summary>
        /// Returns the names of the setups that go with this account type, for the combo box.
        /// </summary>
        public static List<string> GetAvailableConfigurations(AccountType accountType)
        {
            return GetConfigurations(accountType).Select(configuration => configuration.ConfigurationName).ToList();
        }

        /// <summary>
        /// Returns every setup this machine can see, whatever type it is.
        /// </summary>
        public static List<ImportConfiguration> GetAllConfigurations()
        {
            string folderPath = FilePathManager.GetImportSetupFolderPath();
            return ReadAllIn(folderPath);
        }

        /// <summary>
        /// True when there is already a setup with this name. The name is the file name, so
        /// it has to be unique.
        /// </summary>
        public static bool IsNameTaken(string configurationName)
        {
            return File.Exists(ConfigurationPath(configurationName));
        }

        /// <summary>
        /// Returns the name when it is free, and the name with a number on the end when it
        /// is not, for a name the user typed in that is already in use.
        /// </summary>
        public static string UniqueName(string wantedName)
        {
            // Numbering starts at 2, so "Sales" becomes "Sales (2)", then "Sales (3)". Each try is
            // built from the trimmed original, not the last try, so suffixes never pile up as
            // "Sales (2) (3)".
            string name = wantedName.Trim();
            int number = 2;
            while (IsNameTaken(name))
            {
                name = string.Format("{0} ({1})", wantedName.Trim(), number);
                number++;
            }
            return name;
        }

        /// <summary>
        /// Records that a setup has just been run, for the list on the import page.
        ///
        /// Saved through the same swap the rest of the setup is saved through, so it is
        /// never read half-written.
        /// </summary>
        public static void MarkUsed(string configurationName)
        {
            string path = ConfigurationPath(configurationName);
            try
            {
                // A setup deleted since the screen listed it is quietly skipped rather than
                // written back.
                ImportConfiguration configuration = LoadConfiguration(configurationName);
                if (configuration == null)
                    return;

                configuration.LastUsed = DateTime.Now;
                WriteAtomically(configuration, path);
            }
            catch (Exception ex)
            {
                // Logged as a warning only; failing to record the run must not stop the import
                // that has just run.
                Logger.LogException(ex, "Failed to record when import setup was last used: " + path, LogLevel.Warning);
            }
        }

        /// <summary>
        /// Renames a setup, and its file with it.
        /// </summary>
        public static bool RenameConfiguration(string currentName, string newName)
        {
            ImportConfiguration configuration = LoadConfiguration(currentName);
            // Checked before the name-taken test, so a blank new name never reaches the file
            // system.
            if (configuration == null || string.IsNullOrWhiteSpace(newName))
                return false;

            //Renaming to the same name only differing in case is fine, it is the same file
            //on Windows.
            bool sameName = ConfigurationPath(currentName).Equals(ConfigurationPath(newName), StringComparison.OrdinalIgnoreCase);
            // Without the same-name test, a case-only rename would count as taken by its own file.
            if (!sameName && IsNameTaken(newName))
                return false;

            configuration.ConfigurationName = newName;
            // The new file is written before the old one is removed, so a failure part way leaves
            // the old setup in place rather than losing it.
            if (!SaveConfiguration(configuration))
                return false;

            // For a case-only rename the old path is the new file, and deleting it here would lose
            // the setup just saved.
            if (!sameName)
                DeleteConfiguration(currentName);
            return true;
        }

        /// <summary>
        /// Deletes a setup's file. Returns false when there is no such setup or it could
        /// not be deleted.
        /// </summary>
        public static bool DeleteConfiguration(string configurationName)
        {
            string path = ConfigurationPath(configurationName);
            try
            {
                if (!File.Exists(path))
                    return false;

                File.Delete(path);
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to delete import setup at: " + path, LogLevel.Error);
                return false;
            }
        }

        /// <summary>
        /// Moves a setup into the Deleted folder and keeps the date it was deleted on, so
        /// it can be worked out when it should come off for good.
        /// </summary>
        public static bool MoveToDeleted(string configurationName)
        {
            ImportConfiguration configuration = LoadConfiguration(configurationName);
            if (configuration == null)
                return false;

            string deletedPath = DeletedConfigurationPath(configurationName);
            try
            {
                configuration.DeletedOn = DateTime.Now;
                // The copy goes into Deleted first and the live file is removed only after it is
                // written, so a crash leaves two copies, never none. A setup already in Deleted
                // under the same name is overwritten.
                WriteAtomically(configuration, deletedPath);
                return DeleteConfiguration(configurationName);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to move import setup to deleted setups: " + deletedPath, LogLevel.Error);
                return false;
            }
        }

        /// <summary>
        /// Returns the deleted setups, taking off for good any that have been there longer
        /// than <see cref="DaysDeletedSetupsAreKept"/> days.
        /// </summary>
        public static List<ImportConfiguration> GetDeletedConfigurations()
        {
            // Old setups are cleared each time the list is asked for; nothing else runs this on a
            // schedule.
            RemoveOldDeletedConfigurations();
            return ReadAllIn(DeletedFolderPath());
        }

        /// <summary>
        /// Puts a deleted setup back, under a new name when its own name is taken now.
        /// Returns the name it came back under, or null when it could not be restored.
        /// </summary>
        public static string RestoreConfiguration(string configurationName)
        {
            string deletedPath = DeletedConfigurationPath(configurationName);
            ImportConfiguration configuration = JsonManager.Read<ImportConfiguration>(deletedPath);
            if (configuration == null)
                return null;

            // The restored setup takes a numbered name when a live setup has taken its own since
            // it was deleted.
            configuration.ConfigurationName = UniqueName(configuration.ConfigurationName);
            configuration.DeletedOn = null;
            if (!SaveConfiguration(configuration))
                return null;

            // The Deleted copy goes only after the save worked, so a failed restore can be tried
            // again.
            RemoveDeletedFile(deletedPath);
            return configuration.ConfigurationName;
        }

        /// <summary>
        /// The number of days a deleted setup has got before it goes for good.
        /// </summary>
        public static int DaysLeftBeforeRemoval(ImportConfiguration deletedConfiguration)
        {
            // With no delete date the full keeping time is given, so such a setup is never
            // cleared.
            if (deletedConfiguration.DeletedOn == null)
                return DaysDeletedSetupsAreKept;

            // Counted in whole calendar days from the day deleted: deleted any time on the 1st, 30
            // days, gone on the 31st. Math.Max keeps it at 0 once that day has passed.
            DateTime removalDate = deletedConfiguration.DeletedOn.Value.Date.AddDays(DaysDeletedSetupsAreKept);
            return Math.Max(0, (int)(removalDate - DateTime.Today).TotalDays);
        }

        /// <summary>
        /// Takes off for good any setup that has been in the Deleted folder longer than
        /// <see cref="DaysDeletedSetupsAreKept"/> days.
        ///
        /// A setup that will not read is taken off too, as it cannot be restored.
        /// </summary>
        private static void RemoveOldDeletedConfigurations()
        {
            foreach (string path in Directory.GetFiles(DeletedFolderPath(), "*.json"))
            {
                ImportConfiguration configuration = JsonManager.Read<ImportConfiguration>(path);
                // Zero means the removal day has come or passed.
                if (configuration == null || DaysLeftBeforeRemoval(configuration) == 0)
                    RemoveDeletedFile(path);
            }
        }

        private static List<ImportConfiguration> ReadAllIn(string folderPath)
        {
            List<ImportConfiguration> configurations = new List<ImportConfiguration>();
            foreach (string path in Directory.GetFiles(folderPath, "*.json"))
            {
                ImportConfiguration configuration = JsonManager.Read<ImportConfiguration>(path);
                // Files that will not read or have no name are left out of the list but stay on
                // disk.
                if (configuration != null && !string.IsNullOrWhiteSpace(configuration.ConfigurationName))
                    configurations.Add(configuration);
            }
            // Sorted ignoring case, so "alpha" and "Beta" list in the order a reader expects.
            return configurations.OrderBy(configuration => configuration.ConfigurationName, StringComparer.OrdinalIgnoreCase).ToList();
        }

        private static void RemoveDeletedFile(string path)
        {
            try
            {
                if (File.Exists(path))
                    File.Delete(path);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to remove import setup file: " + path, LogLevel.Warning);
            }
        }

        private static void WriteAtomically(ImportConfiguration configuration, string path)
        {
            // The temporary file sits beside the real one, so the swap stays on one volume.
            string tempPath = path + ".tmp";
            JsonManager.Write(configuration, tempPath);

            // File.Replace only works when the target exists; a first save has to use File.Move
            // instead.
            if (File.Exists(path))
                File.Replace(tempPath, path, null);
            else
                File.Move(tempPath, path);
        }

        private static string ConfigurationPath(string configurationName)
        {
            return Path.Combine(FilePathManager.GetImportSetupFolderPath(), SafeFileName(configurationName) + ".json");
        }

        private static string DeletedConfigurationPath(string configurationName)
        {
            return Path.Combine(DeletedFolderPath(), SafeFileName(configurationName) + ".json");
        }

        private static string DeletedFolderPath()
        {
            string folderPath = Path.Combine(FilePathManager.GetImportSetupFolderPath(), "Deleted");
            // Created on first use, so every caller can list or write the Deleted folder without
            // checking.
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);
            return folderPath;
        }

        private static string SafeFileName(string configurationName)
        {
            // Each character Windows forbids in a file name becomes "_", so a name with a slash or
            // colon still makes one flat file in the folder.
            foreach (char invalid in Path.GetInvalidFileNameChars())
                configurationName = configurationName.Replace(invalid, '_');
            return configurationName;
        }
    }
}
