/*
 * Imports GST login rows, each with a client name, user ID and password, through the generic
 * import pipeline. It declares the three fields and their auto-map keywords, reads each field by
 * its mapped column index, checks presence and length, and uses the client name as the duplicate
 * key. New records are appended to the stored list and saved in one call, while an overwrite
 * replaces a stored record at its list position. Static helpers wrap a fresh processor, and
 * GstLoginImportHelperExtensions adapts the older ColumnMapping and GstLoginImportResult types to
 * this pipeline.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{



    public class GstLoginImportProcessor : GenericImportProcessor<GstLoginRecord>
    {
        /// <summary>
        /// List order decides auto-mapping priority. For example, if a "User Name" column comes
        /// before the client column, ClientName takes it through "name", and a "GST Password"
        /// column placed before the user ID column matches GSTUserId through "gst".
        /// </summary>
        protected override List<ImportFieldDefinition> DefineFields()
        {
            return new List<ImportFieldDefinition>
            {
                new ImportFieldDefinition("ClientName", "Client Name", true, 100)
                {
                    AutoMapKeywords = new List<string> { "client", "company", "business", "name" }
                },
                new ImportFieldDefinition("GSTUserId", "GST User ID", true, 50)
                {
                    AutoMapKeywords = new List<string> { "user", "userid", "username", "gst", "id" }
                },
                new ImportFieldDefinition("GSTPassword", "GST Password", true, 100)
                {
                    AutoMapKeywords = new List<string> { "password", "pass", "pwd" }
                }
            };
        }

        /// <summary>
        /// A field whose index is negative or past the row's column count keeps the value a new
        /// GstLoginRecord starts with, and ValidateRecord then reports it as required if that value
        /// is null or blank.
        /// </summary>
        protected override GstLoginRecord ExtractRecordFromRow(DataRow row, GenericColumnMapping mapping)
        {
            try
            {
                var record = new GstLoginRecord();

                // Extract Client Name
                int clientNameIndex = mapping.GetColumnIndex("ClientName");
                if (clientNameIndex >= 0 && clientNameIndex < row.Table.Columns.Count)
                {
                    // An empty cell arrives as DBNull, whose ToString gives an empty string, so it
                    // reaches validation as blank and not as null.
                    record.ClientName = row[clientNameIndex]?.ToString()?.Trim() ?? "";
                }

                // Extract GST User ID
                int userIdIndex = mapping.GetColumnIndex("GSTUserId");
                if (userIdIndex >= 0 && userIdIndex < row.Table.Columns.Count)
                {
                    record.GSTUserId = row[userIdIndex]?.ToString()?.Trim() ?? "";
                }

                // Extract GST Password
                int passwordIndex = mapping.GetColumnIndex("GSTPassword");
                if (passwordIndex >= 0 && passwordIndex < row.Table.Columns.Count)
                {
                    record.GSTPassword = row[passwordIndex]?.ToString()?.Trim() ?? "";
                }

                return record;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error extracting GST login record from row", LogLevel.Warning);
                // Returning null makes the base pipeline skip the row without adding an error
                // message for it.
                return null;
            }
        }

        /// <summary>
        /// Checks run in order and the first failure is returned. The required checks come first,
        /// so the length checks below never see a null value.
        /// </summary>
        protected override string ValidateRecord(GstLoginRecord record)
        {
            if (string.IsNullOrWhiteSpace(record.ClientName))
                return "Client Name is required.";

            if (string.IsNullOrWhiteSpace(record.GSTUserId))
                return "GST User ID is required.";

            if (string.IsNullOrWhiteSpace(record.GSTPassword))
                return "GST Password is required.";

            // Additional validations
            if (record.ClientName.Length > 100)
                return "Client Name is too long (max 100 characters).";

            if (record.GSTUserId.Length > 50)
                return "GST User ID is too long (max 50 characters).";

            if (record.GSTPassword.Length > 100)
                return "GST Password is too long (max 100 characters).";

            return null; // Valid
        }

        /// <summary>
        /// The new records go after all stored ones, and the full list is written back in one call;
        /// any failure returns false, which the base records as a save error.
        /// </summary>
        protected override bool SaveRecords(List<GstLoginRecord> records)
        {
            try
            {
                // Load existing records
                var existingRecords = GstLoginDataManager.LoadGstLoginsForWrite();

                // Add new records
                existingRecords.AddRange(records);

                // Save all records
                return GstLoginDataManager.SaveGstLogins(existingRecords);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error saving GST login records", LogLevel.Warning);
                return false;
            }
        }

        protected override List<GstLoginRecord> GetExistingRecords()
        {
            return GstLoginDataManager.LoadGstLogins();
        }

        protected override string GetRecordKey(GstLoginRecord record)
        {
            // Because the base lowercases keys, "Acme Ltd" and "ACME LTD" count as the same
            // client.
            return record.ClientName; // Client name is the unique identifier
        }

        /// <summary>
        /// Reloads the stored list and finds the first entry whose client name matches, ignoring
        /// case. When overwriteDuplicates is false, or no entry matches, it returns false so the
        /// base counts the row as skipped.
        /// </summary>
        protected override bool HandleDuplicateRecord(GstLoginRecord existingRecord, GstLoginRecord newRecord, bool overwriteDuplicates)
        {
            try
            {
                if (overwriteDuplicates)
                {
                    // Update existing record with new data
                    var allRecords = GetExistingRecords();
                    int index = allRecords.FindIndex(r =>
                        r.ClientName.Equals(existingRecord.ClientName, StringComparison.OrdinalIgnoreCase));

                    if (index >= 0)
                    {
                        // The index comes from the LoadGstLogins order, so UpdateGstLogin must
                        // refer to records by that same order for the right record to be replaced.
                        return GstLoginDataManager.UpdateGstLogin(index, newRecord);
                    }
                }

                return false; // Don't update, treat as skip
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error handling duplicate GST login record", LogLevel.Warning);
                return false;
            }
        }

        #region Static Helper Methods

        /// <summary>
        /// Each call builds a new processor, whose constructor runs DefineFields again.
        /// </summary>
        public static GenericImportResult ProcessGstLoginImport(string filePath, GenericColumnMapping mapping, bool overwriteDuplicates = false)
        {
            var processor = new GstLoginImportProcessor();
            return processor.ProcessImport(filePath, mapping, overwriteDuplicates);
        }

        public static GenericColumnMapping CreateGstLoginMapping(List<string> sourceColumns)
        {
            var processor = new GstLoginImportProcessor();
            return processor.CreateMapping(sourceColumns);
        }

        #endregion
    }




    public static class GstLoginImportHelperExtensions
    {

        /// <summary>
        /// The legacy column indexes are copied straight into the generic mapping, so no keyword
        /// auto-mapping runs on this path and the field definitions carry no AutoMapKeywords.
        /// </summary>
        public static GstLoginImportResult ProcessImportWithGeneric(string filePath, ColumnMapping mapping, bool overwriteDuplicates = false)
        {

            var genericMapping = new GenericColumnMapping
            {
                SourceColumns = mapping.SourceColumns,
                RequiredFields = new List<ImportFieldDefinition>
                {
                    new ImportFieldDefinition("ClientName", "Client Name", true, 100),
                    new ImportFieldDefinition("GSTUserId", "GST User ID", true, 50),
                    new ImportFieldDefinition("GSTPassword", "GST Password", true, 100)
                }
            };

            genericMapping.SetColumnMapping("ClientName", mapping.ClientNameColumn);
            genericMapping.SetColumnMapping("GSTUserId", mapping.GstUserIdColumn);
            genericMapping.SetColumnMapping("GSTPassword", mapping.GstPasswordColumn);

            var genericResult = GstLoginImportProcessor.ProcessGstLoginImport(filePath, genericMapping, overwriteDuplicates);

            // Convert back to legacy result
            return new GstLoginImportResult
            {
                Success = genericResult.Success,
                TotalRecords = genericResult.TotalRecords,
                SuccessfulImports = genericResult.SuccessfulImports,
                SkippedRecords = genericResult.SkippedRecords,
                Errors = genericResult.Errors,
                DuplicateClientNames = genericResult.DuplicateKeys,
                ImportedRecords = genericResult.CustomData.ContainsKey("ImportedRecords")
                    ? genericResult.CustomData["ImportedRecords"] as List<GstLoginRecord> ?? new List<GstLoginRecord>()
                    : new List<GstLoginRecord>()
            };
        }
    }
}
