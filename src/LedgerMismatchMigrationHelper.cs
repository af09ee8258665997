using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Helper class to migrate ledgerMismatch.json data from all legacy locations to the standard %AppData%\META-DATA\ location
    /// </summary>
    public class LedgerMismatchMigrationHelper
    {
        /// <summary>
        /// Migrates ledgerMismatch.json data from all legacy locations to standard AppData location
        /// This will merge data from all found legacy files into the target location
        /// </summary>
        public static void MigrateLedgerMismatchData()
        {
            // Any failure below, including a rethrow from SaveMigratedData, is logged and
            // swallowed here, so the caller never sees it; when the save fails, DeleteLegacyFiles
            // is never reached and the legacy files stay in place.
            try
            {
                Logger.LogException(null, "Starting ledgerMismatch.json migration process", LogLevel.Info);

                // Get the standard target path
                string targetPath = FilePathManager.GetLedgerMismatchFilePath();

                Logger.LogException(null, $"Target path: {targetPath}", LogLevel.Info);

                // Load existing data from target if it exists
                LedgerMismatchData mergedData = LoadExistingTargetData(targetPath);

                // Find and load legacy files from other locations
                List<string> legacyPaths = GetAllLegacyPaths();
                List<string> readableLegacyPaths = new List<string>();
                // Set only when a legacy file gives at least one company record; a legacy file
                // that exists but is empty or unreadable leaves it false.
                bool dataFound = false;

                foreach (string legacyPath in legacyPaths)
                {
                    if (File.Exists(legacyPath))
                    {
                        Logger.LogException(null, $"Found ledgerMismatch.json at legacy location: {legacyPath}", LogLevel.Info);

                        LedgerMismatchData? legacyData = LoadLegacyData(legacyPath);
                        if (legacyData != null)
                        {
                            readableLegacyPaths.Add(legacyPath);
                        }
                        
                        // A file that loads with zero companies counts as nothing found, so on its
                        // own it neither triggers a save nor merges anything.
                        if (legacyData != null && legacyData.Records != null && legacyData.Records.Count > 0)
                        {
                            Logger.LogException(null, $"Loaded {legacyData.Records.Count} company records from {legacyPath}", LogLevel.Info);

                            // Merge this data into our merged data
                            mergedData = MergeLedgerMismatchData(mergedData, legacyData);
                            dataFound = true;
                        }
                    }
                }

                // Save merged data to target location if we found any data
                if (dataFound || (mergedData.Records != null && mergedData.Records.Count > 0))
                {
                    SaveMigratedData(mergedData, targetPath);
                    Logger.LogException(null, $"Successfully saved merged data to {targetPath}", LogLevel.Info);

                    // Delete the legacy files that were read after successful migration
                    DeleteLegacyFiles(readableLegacyPaths);
                }
                else
                {
                    Logger.LogException(null, "No legacy data found to migrate", LogLevel.Info);
                }

                Logger.LogException(null, "Completed ledgerMismatch.json migration process", LogLevel.Info);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to migrate ledgerMismatch.json data", LogLevel.Error);
            }
        }

        /// <summary>
        /// Gets all legacy paths where ledgerMismatch.json might be stored
        /// </summary>
        /// <returns>List of all possible legacy file paths</returns>
        private static List<string> GetAllLegacyPaths()
        {
            // The order of this list is the merge order, and the first file to supply a given
            // company or ledger name wins over later ones; the target file is merged first of all.
            var legacyPaths = new List<string>();

            try
            {
                // CISCO-Ex META-DATA ASSEMBLY path (oldest version)
                string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string ciscoExPath = Path.Combine(appData, "CISCO-Ex", "META-DATA", "ASSEMBLY", "ledgerMismatch.json");
                legacyPaths.Add(ciscoExPath);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to get CISCO-Ex legacy path", LogLevel.Warning);
            }

            try
            {
                // Startup path (Local or Roaming) - legacy location
                string startupPath = Path.Combine(Application.StartupPath, "ledgerMismatch.json");
                legacyPaths.Add(startupPath);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to get startup path", LogLevel.Warning);
            }

            try
            {
                // Installation folder path - legacy location (meta-data root, not subfolder)
                string installPath = Path.Combine(@"C:\EXCEL_TALLY\", "ledgerMismatch.json");
                legacyPaths.Add(installPath);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to get installation folder path", LogLevel.Warning);
            }

            return legacyPaths;
        }

        /// <summary>
        /// Loads existing data from the target location if it exists
        /// </summary>
        /// <param name="targetPath">Path to the target location</param>
        /// <returns>LedgerMismatchData object from target or new empty object</returns>
        private static LedgerMismatchData LoadExistingTargetData(string targetPath)
        {
            // A missing target gives an empty object; an unreadable one stops the migration, so it
            // is never overwritten.
            if (File.Exists(targetPath))
            {
                try
                {
                    Logger.LogException(null, $"Loading existing data from target: {targetPath}", LogLevel.Info);
                    LedgerMismatchData? data = JsonManager.Read<LedgerMismatchData>(targetPath, useEncryption: false);
                    if (data != null)
                    {
                        Logger.LogException(null, $"Loaded {data.Records?.Count ?? 0} existing company records from target", LogLevel.Info);
                        return data;
                    }
                    throw new InvalidDataException($"Unreadable target file {targetPath}");
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, $"Failed to load existing target data from {targetPath}", LogLevel.Warning);
                    throw;
                }
            }

            // Return empty object if no existing data
            return new LedgerMismatchData();
        }

        /// <summary>
        /// Loads data from a legacy file location
        /// </summary>
        /// <param name="legacyPath">Path to the legacy file</param>
        /// <returns>LedgerMismatchData object or null if failed to load</returns>
        private static LedgerMismatchData? LoadLegacyData(string legacyPath)
        {
            // Plain JSON is tried first, then decryption, and the same raw text feeds both
            // attempts; null is returned when both fail or when Records comes back null.
            try
            {
                // Try to load as plain JSON first
                string plainContent = File.ReadAllText(legacyPath);

                try
                {
                    var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                    LedgerMismatchData? data = serializer.Deserialize<LedgerMismatchData>(plainContent);
                    // A file that parses but has no Records list is not accepted here and drops
                    // through to the decryption attempt.
                    if (data != null && data.Records != null)
                    {
                        Logger.LogException(null, $"Successfully read {legacyPath} as plain JSON", LogLevel.Info);
                        return data;
                    }
                }
                catch
                {
                    // If plain read fails, try as encrypted
                    Logger.LogException(null, $"File {legacyPath} is not plain JSON, attempting decryption", LogLevel.Info);
                }

                // Try to decrypt the content (for legacy encrypted files)
                try
                {
                    string decryptedContent = SecurityEngine.Decrypt(plainContent, true);
                    var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                    LedgerMismatchData? data = serializer.Deserialize<LedgerMismatchData>(decryptedContent);
                    if (data != null && data.Records != null)
                    {
                        Logger.LogException(null, $"Successfully decrypted and read {legacyPath}", LogLevel.Info);
                        return data;
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, $"Failed to decrypt {legacyPath}", LogLevel.Warning);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, $"Failed to load legacy data from {legacyPath}", LogLevel.Warning);
            }

            return null;
        }

        /// <summary>
        /// Merges legacy data into the target data, combining records by company
        /// If the same company exists in both source and target, merge the records
        /// </summary>
        /// <param name="targetData">Target data object</param>
        /// <param name="sourceData">Source data object to merge from</param>
        /// <returns>Merged LedgerMismatchData object</returns>
        private static LedgerMismatchData MergeLedgerMismatchData(LedgerMismatchData targetData, LedgerMismatchData? sourceData)
        {
            // Company names are matched after trimming and ignoring case, so "Acme " and "ACME"
            // fold into one entry, and the target keeps its own spelling.
            if (targetData == null)
            {
                targetData = new LedgerMismatchData();
            }

            // A source company whose name is null never matches, because the lookup needs a
            // non-null target name and Equals(null) is false, so it is always added as a new
            // company, and several null-named companies can pile up.
            if (sourceData == null || sourceData.Records == null)
            {
                return targetData; // No data to merge
            }

            // Ensure target has a list
            if (targetData.Records == null)
            {
                targetData.Records = [];
            }

            // Process each company from the source
            foreach (var sourceCompany in sourceData.Records)
            {
                // Find matching company in target
                var existingCompany = targetData.Records.FirstOrDefault(c =>
                    c.CompanyName != null && 
                    c.CompanyName.Trim().Equals(sourceCompany.CompanyName?.Trim(), StringComparison.OrdinalIgnoreCase));

                // For a company already in the target, only ledger records whose trimmed,
                // case-insensitive ExcelLedgerName is new get added; when the name already exists
                // the target's TallyLedgerName is kept and the source mapping is dropped.
                if (existingCompany != null)
                {
                    // Company exists, merge the mismatch records
                    Logger.LogException(null, $"Merging data for existing company: {sourceCompany.CompanyName}", LogLevel.Info);

                    // Ensure existing company has a list for its records
                    if (sourceCompany.Records != null)
                    {
                        if (existingCompany.Records == null)
                        {
                            existingCompany.Records = [];
                        }

                        // Add records from source that don't already exist in target
                        foreach (var mismatchRecord in sourceCompany.Records)
                        {
                            // Check if this mismatch record already exists to avoid duplicates
                            var existingRecord = existingCompany.Records.Any(r =>
                                r.ExcelLedgerName != null &&
                                r.ExcelLedgerName.Trim().Equals(mismatchRecord.ExcelLedgerName?.Trim(), StringComparison.OrdinalIgnoreCase));

                            // Records with a null ExcelLedgerName never match, so each one is
                            // added every time it is merged.
                            if (!existingRecord)
                            {
                                existingCompany.Records.Add(mismatchRecord);
                                Logger.LogException(null, $"  Added unique record: {mismatchRecord.ExcelLedgerName} -> {mismatchRecord.TallyLedgerName}", LogLevel.Info);
                            }
                        }
                    }
                }
                else
                {
                    // Company doesn't exist in target, add the entire company object
                    Logger.LogException(null, $"Adding new company: {sourceCompany.CompanyName}", LogLevel.Info);
                    // The source company object itself is added, not a copy, so later merges can
                    // change it through targetData.
                    targetData.Records.Add(sourceCompany);
                }
            }

            return targetData;
        }

        /// <summary>
        /// Saves the merged data to the standard target location
        /// </summary>
        /// <param name="data">Data to save</param>
        /// <param name="targetPath">Path to save the data to</param>
        private static void SaveMigratedData(LedgerMismatchData data, string targetPath)
        {
            try
            {
                // Ensure directory exists
                string? targetDir = Path.GetDirectoryName(targetPath);
                // The directory check only makes sense when targetPath has a directory part.
                if (!Directory.Exists(targetDir))
                {
                    Directory.CreateDirectory(targetDir);
                    Logger.LogException(null, $"Created target directory: {targetDir}", LogLevel.Info);
                }

                // Save the data
                JsonManager.Write(data, targetPath, useEncryption: false);
                Logger.LogException(null, $"Saved {data.Records?.Count ?? 0} company records to {targetPath}", LogLevel.Info);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, $"Failed to save data to target: {targetPath}", LogLevel.Error);
                // The rethrow stops DeleteLegacyFiles from running, so no legacy data is removed
                // unless the write succeeded.
                throw; // Re-throw to indicate failure
            }
        }

        /// <summary>
        /// Deletes all legacy files after successful migration
        /// </summary>
        /// <param name="legacyPaths">List of legacy file paths to delete</param>
        private static void DeleteLegacyFiles(List<string> legacyPaths)
        {
            foreach (string legacyPath in legacyPaths)
            {
                // Each deletion fails on its own, so a locked file is logged and the rest are
                // still tried.
                try
                {
                    if (File.Exists(legacyPath))
                    {
                        File.Delete(legacyPath);
                        Logger.LogException(null, $"Deleted legacy file: {legacyPath}", LogLevel.Info);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, $"Failed to delete legacy file: {legacyPath}", LogLevel.Warning);
                }
            }
        }
    }
}
