/*
 * Moves suspense-clearing data kept at older file locations into the file at the path
 * FilePathManager gives. MigrateSuspenseClearData loads the target first, then each legacy file
 * that exists, merges their company records into the target in location order, writes the result
 * and deletes only the legacy files whose data was merged. A target that exists but cannot be read
 * aborts the run before anything is written or deleted, and a failed write also skips deletion.
 * Every error ends in the top-level catch, which logs it instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.IO;

namespace ExcelToTally
{
    /// <summary>
    /// Helper class to handle migration of suspenseClear.json from old locations to new meta-data location
    /// </summary>
    public class SuspenseClearMigrationHelper
    {
        /// <summary>
        /// Merges any legacy suspenseClear.json data into the new standardized location
        /// </summary>
        public static void MigrateSuspenseClearData()
        {
            try
            {
                Logger.LogException(null, "Starting suspenseClear.json migration process", LogLevel.Info);
                
                // Get the target path
                string targetPath = FilePathManager.GetSuspenseClearFilePath();
                // LoadExistingTargetData, called next, throws for an existing but unreadable
                // target; the throw jumps to the outer catch, so no legacy file is merged, saved
                // or deleted in that run.
                Logger.LogException(null, "Target path: " + targetPath, LogLevel.Info);
                
                // Load existing target data or create new
                BankSupenseData existingData = LoadExistingTargetData(targetPath);
                
                // List potential legacy locations to check
                List<string> legacyLocations = GetLegacyLocationsList();
                
                // hasLegacyData turns true only when a legacy file loads with at least one company
                // record; migratedLocations lists exactly those files, and only they are deleted
                // later.
                bool hasLegacyData = false;
                List<string> migratedLocations = new List<string>();
                
                // Attempt to migrate from each legacy location
                foreach (string legacyLocation in legacyLocations)
                {
                    // Missing legacy files are skipped silently; a file that exists but is empty,
                    // unreadable or has no records is neither merged nor deleted.
                    if (File.Exists(legacyLocation))
                    {
                        Logger.LogException(null, "Found suspenseClear.json at legacy location: " + legacyLocation, LogLevel.Info);
                        
                        BankSupenseData legacyData = LoadLegacyData(legacyLocation);
                        if (legacyData != null && legacyData.Records != null && legacyData.Records.Count > 0)
                        {
                            Logger.LogException(null, string.Format("Loaded {0} company records from {1}", legacyData.Records.Count, legacyLocation), LogLevel.Info);
                            
                            // Merge legacy data with existing data
                            existingData = MergeDataIntoTarget(existingData, legacyData);
                            hasLegacyData = true;
                            migratedLocations.Add(legacyLocation);
                        }
                    }
                }
                
                // Save merged data to new location
                if (hasLegacyData || (existingData.Records != null && existingData.Records.Count > 0))
                {
                    // The target is also rewritten when no legacy data was found but it already
                    // holds records, so a run with nothing to migrate still writes the target file
                    // again.
                    SaveMergedDataToTarget(existingData, targetPath);
                    // Deletion happens only after the save returns; if SaveMergedDataToTarget
                    // throws, control jumps to the catch and every legacy file stays in place.
                    Logger.LogException(null, "Successfully saved merged data to " + targetPath, LogLevel.Info);

                    // Clean up legacy files after successful migration
                    CleanupLegacyFiles(migratedLocations);
                }
                else
                {
                    Logger.LogException(null, "No legacy data found to migrate", LogLevel.Info);
                }
                
                Logger.LogException(null, "Completed suspenseClear.json migration process", LogLevel.Info);
            }
            catch (Exception ex)
            {
                // Catches the rethrown unreadable-target and save failures along with any other
                // error; they are logged at Error level and not passed to the caller.
                Logger.LogException(ex, "Failed to migrate suspenseClear.json data", LogLevel.Error);
            }
        }

        /// <summary>
        /// Gets list of potential legacy suspenseClear.json locations
        /// </summary>
        private static List<string> GetLegacyLocationsList()
        {
            // Paths come in a fixed order, the AppData folder first and then the application's
            // startup folder; that order decides which legacy file's records win when both hold
            // the same search text.
            List<string> locations = new List<string>();
            
            // Each path is built in its own try, so failing to resolve one still lets the other be
            // checked.
            try
            {
                // Legacy location under AppData/Roaming/CISCO-Ex (for backward compatibility)
                string appDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                string legacyCheckCommandActive = Path.Combine(appDataPath, "CISCO-Ex", "META-DATA", "ASSEMBLY", "suspenseClear.json");
                locations.Add(legacyCheckCommandActive);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to get CISCO-Ex legacy path", LogLevel.Warning);
            }
            
            try
            {
                // Other potential legacy locations
                string appStartLegacy = Path.Combine(Application.StartupPath, "suspenseClear.json");
                locations.Add(appStartLegacy);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to get startup path", LogLevel.Warning);
            }
            
            return locations;
        }

        /// <summary>
        /// Loads existing target data or returns new empty data
        /// </summary>
        private static BankSupenseData LoadExistingTargetData(string targetPath)
        {
            // Existing but unreadable is handled differently from missing: missing gives an empty
            // container, while a read that returns null or throws is logged and rethrown.
            if (File.Exists(targetPath))
            {
                try
                {
                    Logger.LogException(null, "Loading existing data from target: " + targetPath, LogLevel.Info);

                    // Read using JsonManager
                    BankSupenseData targetData = JsonManager.Read<BankSupenseData>(targetPath, false);
                    if (targetData != null)
                    {
                        // A target whose Records list is null is still accepted here and logged as
                        // zero records; MergeDataIntoTarget creates the list later.
                        Logger.LogException(null, string.Format("Loaded {0} existing company records from target", targetData.Records?.Count ?? 0), LogLevel.Info);
                        return targetData;
                    }
                    // A null read is turned into an exception so it takes the same rethrow path as
                    // a parse failure.
                    throw new InvalidDataException("Unreadable target file " + targetPath);
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, "Failed to load existing target data from " + targetPath, LogLevel.Warning);
                    // Rethrown so an unreadable target file is not replaced with empty data
                    throw;
                }
            }
            
            // Reached only when the target file does not exist.
            return new BankSupenseData();
        }

        /// <summary>
        /// Attempts to load data from a legacy location
        /// </summary>
        private static BankSupenseData LoadLegacyData(string legacyPath)
        {
            try
            {
                // Read the file to determine if it's encrypted or plain JSON
                string fileContent = File.ReadAllText(legacyPath);
                
                // Try to deserialize as plain JSON first using JavaScriptSerializer
                try
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    BankSupenseData legacyData = serializer.Deserialize<BankSupenseData>(fileContent);
                    // A parse that succeeds but leaves Records null also falls through to
                    // decryption, not only a parse exception.
                    if (legacyData != null && legacyData.Records != null)
                    {
                        Logger.LogException(null, "Successfully read " + legacyPath + " as plain JSON", LogLevel.Info);
                        return legacyData;
                    }
                }
                catch
                {
                    // If JSON parse fails, try decrypting
                    Logger.LogException(null, "File " + legacyPath + " is not plain JSON, attempting decryption", LogLevel.Info);
                }
                
                // Try to decrypt the file content
                try
                {
                    // The raw text goes through SecurityEngine.Decrypt and is parsed again under
                    // the same Records check; any failure is logged and the method ends with null.
                    string decrypted = SecurityEngine.Decrypt(fileContent, true);
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    BankSupenseData legacyData = serializer.Deserialize<BankSupenseData>(decrypted);
                    if (legacyData != null && legacyData.Records != null)
                    {
                        Logger.LogException(null, "Successfully decrypted and read " + legacyPath, LogLevel.Info);
                        return legacyData;
                    }
                }
                catch (Exception decryptEx)
                {
                    Logger.LogException(decryptEx, "Failed to decrypt " + legacyPath, LogLevel.Warning);
                }
            }
            catch (Exception ex)
            {
                // Reached when reading the file itself fails; every failure path returns null,
                // which the caller treats like a file without records.
                Logger.LogException(ex, "Failed to load legacy data from " + legacyPath, LogLevel.Warning);
            }
            
            return null;
        }

        /// <summary>
        /// Merges legacy data into target data structure
        /// </summary>
        private static BankSupenseData MergeDataIntoTarget(BankSupenseData targetData, BankSupenseData legacyData)
        {
            // Ensure target structure exists
            if (targetData == null)
            {
                targetData = new BankSupenseData();
            }
            
            // A null legacy set or list leaves the target unchanged.
            if (legacyData == null || legacyData.Records == null)
                return targetData;
            
            if (targetData.Records == null)
            {
                targetData.Records = new List<BankSuspenseClearByCompany>();
            }
            
            // Merge company records
            foreach (var legacyCompanyRecord in legacyData.Records)
            {
                // Check if company already exists in target
                var existingCompany = targetData.Records.FirstOrDefault(c => 
                    c.CompanyName != null && legacyCompanyRecord.CompanyName != null &&
                    c.CompanyName.Trim().Equals(legacyCompanyRecord.CompanyName.Trim(), StringComparison.OrdinalIgnoreCase));
                
                // Companies match on names trimmed and compared ignoring case, so "Acme " and
                // "ACME" merge; a null name on either side never matches, so such a legacy company
                // is always appended as new.
                if (existingCompany != null)
                {
                    Logger.LogException(null, "Merging data for existing company: " + legacyCompanyRecord.CompanyName, LogLevel.Info);
                    
                    // Merge regular records
                    if (legacyCompanyRecord.Records != null)
                    {
                        if (existingCompany.Records == null)
                        {
                            existingCompany.Records = new List<BankSuspenseClearExRecord>();
                        }
                        
                        // Add non-duplicate records
                        foreach (var legacyRecord in legacyCompanyRecord.Records)
                        {
                            // Records deduplicate by trimmed, case-insensitive SearchText against
                            // the growing target list, so the target's record wins and repeats
                            // inside the legacy list are skipped too; a record with null
                            // SearchText is always added. E.g. target "rent" plus legacy "Rent "
                            // and "power" adds only "power".
                            if (!existingCompany.Records.Any(r => 
                                r.SearchText != null && legacyRecord.SearchText != null &&
                                r.SearchText.Trim().Equals(legacyRecord.SearchText.Trim(), StringComparison.OrdinalIgnoreCase)))
                            {
                                existingCompany.Records.Add(legacyRecord);
                                Logger.LogException(null, "  Added unique record: " + legacyRecord.SearchText, LogLevel.Info);
                            }
                        }
                    }
                    
                    // Merge AI records
                    if (legacyCompanyRecord.AIRecords != null)
                    {
                        if (existingCompany.AIRecords == null)
                        {
                            existingCompany.AIRecords = new List<BankSuspenseAiEntity>();
                        }
                        
                        // Add non-duplicate AI records
                        foreach (var legacyAiRecord in legacyCompanyRecord.AIRecords)
                        {
                            // AI records follow the same rule, keyed on NarrationKeyword instead
                            // of SearchText.
                            if (!existingCompany.AIRecords.Any(r => 
                                r.NarrationKeyword != null && legacyAiRecord.NarrationKeyword != null &&
                                r.NarrationKeyword.Trim().Equals(legacyAiRecord.NarrationKeyword.Trim(), StringComparison.OrdinalIgnoreCase)))
                            {
                                existingCompany.AIRecords.Add(legacyAiRecord);
                                Logger.LogException(null, "  Added unique AI record: " + legacyAiRecord.NarrationKeyword, LogLevel.Info);
                            }
                        }
                    }
                }
                else
                {
                    Logger.LogException(null, "Adding new company: " + legacyCompanyRecord.CompanyName, LogLevel.Info);
                    // An unmatched company is added with its lists as they are, without removing
                    // duplicates inside them; a later legacy location can then merge into it.
                    targetData.Records.Add(legacyCompanyRecord);
                }
            }
            
            return targetData;
        }

        /// <summary>
        /// Saves merged data to the target location. Legacy locations are cleaned up
        /// only after this method returns successfully — see CleanupLegacyFiles.
        /// </summary>
        private static void SaveMergedDataToTarget(BankSupenseData mergedData, string targetPath)
        {
            try
            {
                string targetDir = Path.GetDirectoryName(targetPath);
                // Creates the target folder on the first migration so the write does not fail on a
                // missing directory.
                if (!Directory.Exists(targetDir))
                {
                    Directory.CreateDirectory(targetDir);
                    Logger.LogException(null, "Created target directory: " + targetDir, LogLevel.Info);
                }

                JsonManager.Write(mergedData, targetPath, false);
                // The logged count is of companies, not of individual records.
                Logger.LogException(null, string.Format("Saved {0} company records to {1}", mergedData.Records?.Count ?? 0, targetPath), LogLevel.Info);
            }
            catch (Exception targetEx)
            {
                Logger.LogException(targetEx, "Failed to save data to target: " + targetPath, LogLevel.Error);
                // Rethrown so MigrateSuspenseClearData skips deleting legacy files when the target
                // could not be written.
                throw;
            }
        }

        /// <summary>
        /// Deletes each given path on its own: paths already gone are skipped, and a failure on one
        /// file is logged as a warning while the loop goes on with the rest.
        /// </summary>
        private static void CleanupLegacyFiles(List<string> legacyPaths)
        {
            foreach (string legacyPath in legacyPaths)
            {
                try
                {
                    if (File.Exists(legacyPath))
                    {
                        File.Delete(legacyPath);
                        Logger.LogException(null, "Deleted legacy file: " + legacyPath, LogLevel.Info);
                    }
                }
                catch (Exception cleanupEx)
                {
                    Logger.LogException(cleanupEx, "Failed to delete legacy file: " + legacyPath, LogLevel.Warning);
                }
            }
        }
    }
}
