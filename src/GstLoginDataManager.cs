/*
 * Keeps a list of client GST logins in one encrypted JSON file under the application data folder,
 * and offers load, save, add, update, delete, lookup and Excel export on that list. Add, update
 * and delete each read the whole list, change it in memory and write the whole list back, so a
 * record is addressed by its position in the stored order. Failures are logged as warnings and
 * turned into false, null or an empty list, so callers never see the exception. The file also
 * defines the models used when importing logins from a sheet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Model class for GST login records
    /// </summary>
    public class GstLoginRecord
    {
        public string ClientName { get; set; }
        public string GSTUserId { get; set; }
        /// <summary>
        /// Encryption applies to the stored file as a whole, not to this value, and ExportToExcel
        /// copies it into the sheet as it is.
        /// </summary>
        public string GSTPassword { get; set; }
    }

    /// <summary>
    /// Manager class for handling GST login data operations
    /// </summary>
    public class GstLoginDataManager
    {
        /// <summary>
        /// Resolved once, when the class is first used, and shared by every read and write below.
        /// </summary>
        private static readonly string DataFilePath =
            FilePathManager.GetFilePath(FileType.GstLoginData, Environment.SpecialFolder.ApplicationData);

        public static List<GstLoginRecord> LoadGstLogins()
        {
            try
            {
                var gstLogins = JsonManager.Read<List<GstLoginRecord>>(DataFilePath, useEncryption: true);
                // A null result from the reader becomes an empty list, so callers can loop over it
                // without a null check.
                return gstLogins ?? [];
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error loading GST login data", LogLevel.Warning);
                return [];
            }
        }

        /// <summary>
        /// For a load that is written back: a file that exists but cannot be read throws, so its
        /// logins are not overwritten with a list that lacks them.
        /// </summary>
        public static List<GstLoginRecord> LoadGstLoginsForWrite()
        {
            // A missing or zero-length file counts as having no logins yet and gives an empty
            // list; any other file that reads back as null throws instead.
            if (!File.Exists(DataFilePath) || new FileInfo(DataFilePath).Length == 0) return [];
            return JsonManager.Read<List<GstLoginRecord>>(DataFilePath, useEncryption: true)
                ?? throw new InvalidDataException("The GST login file could not be read.");
        }

        public static bool SaveGstLogins(List<GstLoginRecord> gstLogins)
        {
            try
            {
                // Returns whatever JsonManager.Write reports, and an exception becomes false.
                return JsonManager.Write(gstLogins, DataFilePath, useEncryption: true);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error saving GST login data", LogLevel.Warning);
                return false;
            }
        }

        public static bool AddGstLogin(GstLoginRecord record)
        {
            try
            {
                // Uses the strict load, so an existing but unreadable file throws into the catch
                // below and returns false before SaveGstLogins runs, leaving the stored logins in
                // place.
                var gstLogins = LoadGstLoginsForWrite();
                // No check for an existing client name, so duplicates can be stored;
                // GetGstLoginByClientName then returns only the first of them.
                gstLogins.Add(record);
                return SaveGstLogins(gstLogins);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error adding GST login record", LogLevel.Warning);
                return false;
            }
        }

        public static bool UpdateGstLogin(int index, GstLoginRecord updatedRecord)
        {
            try
            {
                // The index is a position in the order LoadGstLogins returns; an index outside the
                // list returns false without writing anything.
                var gstLogins = LoadGstLogins();
                if (index < 0 || index >= gstLogins.Count) return false;

                gstLogins[index] = updatedRecord;
                return SaveGstLogins(gstLogins);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error updating GST login record", LogLevel.Warning);
                return false;
            }
        }

        public static bool DeleteGstLogin(int index)
        {
            try
            {
                var gstLogins = LoadGstLogins();
                // With three records, index 2 removes the last one, while index 3 or -1 returns
                // false and the file is left untouched.
                if (index < 0 || index >= gstLogins.Count) return false;

                gstLogins.RemoveAt(index);
                return SaveGstLogins(gstLogins);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error deleting GST login record", LogLevel.Warning);
                return false;
            }
        }

        public static GstLoginRecord? GetGstLoginByClientName(string clientName)
        {
            try
            {
                var gstLogins = LoadGstLogins();
                // Matching is ordinal and ignores case, so "abc" finds "ABC". The first match is
                // returned, or null when none matches.
                return gstLogins.Find(x => string.Equals(x.ClientName, clientName, StringComparison.OrdinalIgnoreCase));
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error finding GST login by client name", LogLevel.Warning);
                return null;
            }
        }

        public static List<string> GetClientNames()
        {
            try
            {
                var gstLogins = LoadGstLogins();
                var clientNames = new List<string>();

                foreach (var login in gstLogins)
                {
                    // Null, empty and whitespace names are skipped, so this list can be shorter
                    // than the record list, and its positions need not match the indexes used by
                    // UpdateGstLogin and DeleteGstLogin.
                    if (!string.IsNullOrWhiteSpace(login.ClientName))
                    {
                        clientNames.Add(login.ClientName);
                    }
                }

                return clientNames;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error getting client names", LogLevel.Warning);
                return [];
            }
        }

        public static void ExportToExcel()
        {
            try
            {
                var gstLogins = LoadGstLogins();

                // An empty list shows an information box and returns without creating any file.
                if (gstLogins == null || gstLogins.Count == 0)
                {
                    _ = MessageBox.Show("No GST login records to export.", "Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // These column names are also the keys used to fill each row below, so a rename
                // has to change both places.
                var dataTable = new DataTable();
                _ = dataTable.Columns.Add("Client Name", typeof(string));
                _ = dataTable.Columns.Add("GST User ID", typeof(string));
                _ = dataTable.Columns.Add("GST Password", typeof(string));

                foreach (var login in gstLogins)
                {
                    var row = dataTable.NewRow();
                    row["Client Name"] = login.ClientName;
                    row["GST User ID"] = login.GSTUserId;
                    row["GST Password"] = login.GSTPassword;
                    dataTable.Rows.Add(row);
                }

                // Save with timestamp to avoid file locking issues
                string fileName = $"GST_Logins_{DateTime.Now:yyyy_MM_dd_HHmm}.xls";
                // The name carries the date down to the minute, so two exports in the same minute
                // share one name.
                ExcelSaveManager.Save(dataTable, fileName);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error exporting GST login data to Excel", LogLevel.Warning);
                _ = MessageBox.Show("Failed to export GST login data to Excel.", "Export Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Downloads a sample Excel file with GST login data structure
        /// </summary>
        public static void DownloadSampleFile()
        {
            // Builds the same three headers that ExportToExcel writes, filled with fixed example
            // rows instead of stored logins.
            try
            {
                // Create sample data with all three credentials
                var dataTable = new DataTable();
                _ = dataTable.Columns.Add("Client Name", typeof(string));
                _ = dataTable.Columns.Add("GST User ID", typeof(string));
                _ = dataTable.Columns.Add("GST Password", typeof(string));

                // Add sample rows
                var sampleData = new[]
                {
                    new { ClientName = "ABC Company Pvt Ltd", UserId = "abccompany@gst", Password = "Sample@123" },
                    new { ClientName = "XYZ Enterprises", UserId = "xyzent2024", Password = "Pass@456" },
                    new { ClientName = "Demo Industries", UserId = "demo_gst_user", Password = "Demo@789" }
                };

                foreach (var sample in sampleData)
                {
                    var row = dataTable.NewRow();
                    row["Client Name"] = sample.ClientName;
                    row["GST User ID"] = sample.UserId;
                    row["GST Password"] = sample.Password;
                    dataTable.Rows.Add(row);
                }

                // Use fixed filename for sample file
                string fileName = $"GST_Login_Sample_Template.xls";

                // Export using ExcelSaveManager
                ExcelSaveManager.Save(dataTable, fileName);

                // This text states the number of columns and example records, so it has to be kept
                // in step with the sample data above.
                DialogService.ShowInfo(
                    $"Sample file downloaded successfully.\n\n" +
                    $"The file contains:\n" +
                    $"• 3 columns: Client Name, GST User ID, GST Password\n" +
                    $"• 3 example records to guide you\n\n" +
                    $"You can modify this file and import it.");
            }
            catch (Exception ex)
            {
                // Unlike the other methods, which log a warning, this one sends the failure to
                // ErrorHandler with an empty message and ErrorType.None.
                ErrorHandler.HandleError(ex, string.Empty, ErrorType.None);
            }
        }
    }

    /// <summary>
    /// Model class for column mapping during import
    /// </summary>
    public class ColumnMapping
    {
        /// <summary>
        /// Each column position starts at -1, which lies outside any zero-based column index, until
        /// a mapping sets it.
        /// </summary>
        public int ClientNameColumn { get; set; } = -1;
        public int GstUserIdColumn { get; set; } = -1;
        public int GstPasswordColumn { get; set; } = -1;
        /// <summary>
        /// Starts as an empty list, so header names can be added without a null check.
        /// </summary>
        public List<string> SourceColumns { get; set; } = new List<string>();
    }

    /// <summary>
    /// Model class for import results
    /// </summary>
    public class GstLoginImportResult
    {
        public bool Success { get; set; }
        public int TotalRecords { get; set; }
        public int SuccessfulImports { get; set; }
        public int SkippedRecords { get; set; }
        /// <summary>
        /// The lists start empty, so import code can add errors, records and duplicate names
        /// directly. The counters start at zero and Success starts false until they are set.
        /// </summary>
        public List<string> Errors { get; set; } = [];
        public List<GstLoginRecord> ImportedRecords { get; set; } = [];
        public List<string> DuplicateClientNames { get; set; } = [];
    }
}
