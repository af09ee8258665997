/*
 * Keeps a LicenseV2Record as JSON at each path FilePathManager gives for FileType.LicenseV2. Save
 * writes to all of them and counts as successful if any one write succeeds. Load returns the first
 * existing file whose record has a non-empty Token. Delete removes each file on its own, logging
 * failures instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ExcelToTally
{
    public static class LicenseV2Store
    {
        private static List<string> Paths()
        {
            return FilePathManager.GetLicenseFilePaths(FileType.LicenseV2);
        }

        public static LicenseV2Record Load()
        {
            // Path order matters: an earlier file with a usable token wins, and later copies are
            // read only when earlier ones are missing, unreadable or have no token.
            foreach (var path in Paths())
            {
                if (!File.Exists(path))
                {
                    continue;
                }

                var record = JsonManager.Read<LicenseV2Record>(path, true);
                if (record != null && !string.IsNullOrEmpty(record.Token))
                {
                    return record;
                }
            }

            return null;
        }

        public static bool Save(LicenseV2Record record)
        {
            bool saved = false;

            foreach (var path in Paths())
            {
                // The non-short-circuit |= still calls TryWrite for every path after one succeeds,
                // so each location gets a copy.
                saved |= JsonManager.TryWrite(record, path, true);
            }

            if (!saved)
            {
                Logger.LogException(new InvalidOperationException("License token could not be saved to any storage location."),
                    "LicenseV2Store.Save failed", LogLevel.Error);
            }

            return saved;
        }

        public static void Delete()
        {
            foreach (var path in Paths())
            {
                try
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, "Failed to delete license token file at: " + path, LogLevel.Warning);
                }
            }
        }
    }

    public class LicenseV2Record
    {
        public string Token { get; set; }

        public List<SmartImportUsageEntry> PendingUsages { get; set; }

        public string LastRefreshAttempt { get; set; }

        public LicenseV2Record()
        {
            // A new record starts with an empty list, so PendingUsages is not null until something
            // sets it.
            PendingUsages = new List<SmartImportUsageEntry>();
        }
    }
}
