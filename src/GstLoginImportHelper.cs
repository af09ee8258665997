using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using ExcelManager;

namespace ExcelToTally
{
    /// <summary>
    /// Helper class for importing GST login data from Excel/CSV files
    /// </summary>
    public class GstLoginImportHelper
    {
        /// <summary>
        /// Reads column headers from Excel or CSV file
        /// </summary>
        /// <param name="filePath">Path to the file</param>
        /// <returns>List of column headers</returns>
        public static List<string> ReadFileHeaders(string filePath)
        {
            // Every failure path returns an empty list rather than null, so callers can bind the
            // result without a null check; the reason is logged, not thrown.
            try
            {
                if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                {
                    return new List<string>();
                }

                // The extension is lowercased before comparison, so ".CSV" and ".Xlsx" are
                // accepted; any other extension yields an empty list.
                string extension = Path.GetExtension(filePath).ToLower();
                
                if (extension == ".csv")
                {
                    return ReadCsvHeaders(filePath);
                }
                else if (extension == ".xlsx" || extension == ".xls")
                {
                    return ReadExcelHeaders(filePath);
                }
                
                return new List<string>();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error reading file headers", LogLevel.Warning);
                return new List<string>();
            }
        }

        /// <summary>
        /// Reads headers from CSV file
        /// </summary>
        /// <param name="filePath">Path to CSV file</param>
        /// <returns>List of column headers</returns>
        private static List<string> ReadCsvHeaders(string filePath)
        {
            try
            {
                using (var reader = new StreamReader(filePath))
                {
                    var headerLine = reader.ReadLine();
                    // An empty first line means no headers, even if later lines hold data.
                    if (string.IsNullOrEmpty(headerLine))
                    {
                        return new List<string>();
                    }

                    // The header line is split on every comma, with no quote handling, so a quoted
                    // header containing a comma becomes two columns. Surrounding whitespace and
                    // double quotes are stripped from each piece.
                    return headerLine.Split(',').Select(h => h.Trim().Trim('"')).ToList();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error reading CSV headers", LogLevel.Warning);
                return new List<string>();
            }
        }

        /// <summary>
        /// Reads headers from Excel file
        /// </summary>
        /// <param name="filePath">Path to Excel file</param>
        /// <returns>List of column headers</returns>
        private static List<string> ReadExcelHeaders(string filePath)
        {
            try
            {
                // First, get the first available sheet name dynamically
                string firstSheetName = GetFirstExcelSheetName(filePath);
                
                // A null sheet name means none of the OLE DB providers could open the file or it
                // reported no tables.
                if (string.IsNullOrEmpty(firstSheetName))
                {
                    Logger.LogException(new Exception("No sheets found in Excel file"), "Error reading Excel headers - no sheets found", LogLevel.Warning);
                    return new List<string>();
                }

                // Now read from the dynamically found sheet
                var dataSet = ExcelReader.ReadAnySheet(new ExcelReadInfo
                {
                    FilePath = filePath,
                    SheetName = firstSheetName,
                    HeaderRow = "1:1"  // Read only the first row to get headers
                }, 1);

                // The first row becomes the column names, so the returned headers are the
                // DataTable column names, not a data row.
                if (dataSet?.Tables?.Count > 0)
                {
                    var table = dataSet.Tables[0];
                    var headers = new List<string>();
                    
                    foreach (System.Data.DataColumn column in table.Columns)
                    {
                        headers.Add(column.ColumnName);
                    }
                    
                    return headers;
                }

                return new List<string>();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error reading Excel headers", LogLevel.Warning);
                return new List<string>();
            }
        }

        /// <summary>
        /// Reads all data from Excel or CSV file
        /// </summary>
        /// <param name="filePath">Path to the file</param>
        /// <param name="mapping">Column mapping configuration</param>
        /// <returns>DataTable with file data</returns>
        public static DataTable ReadFileData(string filePath, ColumnMapping mapping)
        {
            // Null is the "nothing read" signal here, unlike the header readers, which return an
            // empty list. The mapping argument is not used while reading; it matters only in
            // ExtractRecordFromRow.
            try
            {
                if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                {
                    return null;
                }

                string extension = Path.GetExtension(filePath).ToLower();
                
                if (extension == ".csv")
                {
                    return ReadCsvData(filePath);
                }
                else if (extension == ".xlsx" || extension == ".xls")
                {
                    return ReadExcelData(filePath);
                }
                
                return null;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error reading file data", LogLevel.Warning);
                return null;
            }
        }

        /// <summary>
        /// Reads data from CSV file
        /// </summary>
        /// <param name="filePath">Path to CSV file</param>
        /// <returns>DataTable with file data</returns>
        private static DataTable ReadCsvData(string filePath)
        {
            try
            {
                var dataTable = new DataTable();
                
                using (var reader = new StreamReader(filePath))
                {
                    // Read header
                    var headerLine = reader.ReadLine();
                    if (string.IsNullOrEmpty(headerLine))
                    {
                        return dataTable;
                    }

                    // The header uses the same naive comma split as ReadCsvHeaders, so column
                    // indices match the headers offered for mapping.
                    var headers = headerLine.Split(',').Select(h => h.Trim().Trim('"')).ToArray();
                    
                    // Create columns
                    foreach (var header in headers)
                    {
                        // A repeated or empty header name makes Columns.Add throw a
                        // DuplicateNameException, and the whole CSV read then returns null.
                        dataTable.Columns.Add(header);
                    }

                    // Read data rows
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Blank and whitespace-only lines are skipped, so they are not counted in
                        // TotalRecords.
                        if (!string.IsNullOrWhiteSpace(line))
                        {
                            var values = GenericImportHelper.SplitCsvLine(line).Select(v => v.Trim()).ToArray();
                            var row = dataTable.NewRow();
                            
                            // Extra values past the header count are dropped, and missing trailing
                            // values leave those cells DBNull. For example, 3 headers with
                            // "a,b,c,d" keeps a, b, c.
                            for (int i = 0; i < Math.Min(values.Length, dataTable.Columns.Count); i++)
                            {
                                row[i] = values[i];
                            }
                            
                            dataTable.Rows.Add(row);
                        }
                    }
                }

                return dataTable;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error reading CSV data", LogLevel.Warning);
                return null;
            }
        }

        /// <summary>
        /// Reads data from Excel file
        /// </summary>
        /// <param name="filePath">Path to Excel file</param>
        /// <returns>DataTable with file data</returns>
        private static DataTable ReadExcelData(string filePath)
        {
            try
            {
                // First, get the first available sheet name dynamically
                string firstSheetName = GetFirstExcelSheetName(filePath);
                
                if (string.IsNullOrEmpty(firstSheetName))
                {
                    Logger.LogException(new Exception("No sheets found in Excel file"), "Error reading Excel data - no sheets found", LogLevel.Warning);
                    return null;
                }

                // Now read from the dynamically found sheet
                var dataSet = ExcelReader.ReadAnySheet(new ExcelReadInfo
                {
                    FilePath = filePath,
                    SheetName = firstSheetName,
                    HeaderRow = "1:99999"  // Read all rows to get all data
                }, 1);

                return dataSet?.Tables?.Count > 0 ? dataSet.Tables[0] : null;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error reading Excel data", LogLevel.Warning);
                return null;
            }
        }

        /// <summary>
        /// Processes the import of data from file using the specified mapping
        /// </summary>
        /// <param name="filePath">Path to the source file</param>
        /// <param name="mapping">Column mapping configuration</param>
        /// <param name="overwriteDuplicates">Whether to overwrite existing entries</param>
        /// <returns>Import result with details of the operation</returns>
        public static GstLoginImportResult ProcessImport(string filePath, ColumnMapping mapping, bool overwriteDuplicates = false)
        {
            var result = new GstLoginImportResult();
            
            try
            {
                // Read file data
                var fileData = ReadFileData(filePath, mapping);
                if (fileData == null || fileData.Rows.Count == 0)
                {
                    result.Errors.Add("No data found in the selected file.");
                    return result;
                }

                // Load existing data
                var existingData = GstLoginDataManager.LoadGstLoginsForWrite();
                // Client names are compared case-insensitively. This set holds existing names plus
                // names added during this run, so a repeated name inside the same file counts as a
                // duplicate of the earlier row.
                var existingNames = new HashSet<string>(existingData.Select(x => x.ClientName.ToLower()));

                // TotalRecords counts every data row read. Each row then adds to exactly one of
                // SuccessfulImports or SkippedRecords, except an overwrite whose FindIndex misses,
                // which adds to neither.
                result.TotalRecords = fileData.Rows.Count;

                // Process each row
                foreach (DataRow row in fileData.Rows)
                {
                    try
                    {
                        var record = ExtractRecordFromRow(row, mapping);
                        if (record == null)
                        {
                            result.SkippedRecords++;
                            continue;
                        }

                        // Validate record
                        var validationError = ValidateRecord(record);
                        if (!string.IsNullOrEmpty(validationError))
                        {
                            // The +2 turns the zero-based row index into the sheet line number:
                            // one for the header and one for one-based counting. Data row 0 is
                            // reported as "Row 2".
                            result.Errors.Add($"Row {fileData.Rows.IndexOf(row) + 2}: {validationError}");
                            result.SkippedRecords++;
                            continue;
                        }

                        // Check for duplicates
                        if (existingNames.Contains(record.ClientName.ToLower()))
                        {
                            // Overwritten records count as successful but are not added to
                            // ImportedRecords; that list holds only newly added clients.
                            if (overwriteDuplicates)
                            {
                                // Update existing record
                                var existingIndex = existingData.FindIndex(x => x.ClientName.Equals(record.ClientName, StringComparison.OrdinalIgnoreCase));
                                if (existingIndex >= 0)
                                {
                                    // The whole stored record is replaced, including its name
                                    // casing, with the imported values.
                                    existingData[existingIndex] = record;
                                    result.SuccessfulImports++;
                                }
                            }
                            else
                            {
                                result.DuplicateClientNames.Add(record.ClientName);
                                result.SkippedRecords++;
                            }
                        }
                        else
                        {
                            // Add new record
                            existingData.Add(record);
                            existingNames.Add(record.ClientName.ToLower());
                            result.ImportedRecords.Add(record);
                            result.SuccessfulImports++;
                        }
                    }
                    catch (Exception ex)
                    {
                        result.Errors.Add($"Row {fileData.Rows.IndexOf(row) + 2}: {ex.Message}");
                        result.SkippedRecords++;
                    }
                }

                // Save data if we have successful imports
                if (result.SuccessfulImports > 0)
                {
                    // Saving happens once, after all rows. Nothing is persisted when every row was
                    // skipped, and a save failure leaves Success false even though the counters
                    // still show imports.
                    result.Success = GstLoginDataManager.SaveGstLogins(existingData);
                    if (!result.Success)
                    {
                        result.Errors.Add("Failed to save imported data to storage.");
                    }
                }
                else
                {
                    // An import with zero successes is reported as successful, so callers must
                    // inspect Errors and SkippedRecords to detect a file where every row failed.
                    result.Success = true; // No data to save but process completed
                }
            }
            catch (Exception ex)
            {
                // An exception outside the row loop leaves Success at its default, and counters
                // reflect only the rows processed before the failure.
                result.Errors.Add("Import failed: " + ex.Message);
                Logger.LogException(ex, "Error processing GST login import", LogLevel.Warning);
            }

            return result;
        }

        /// <summary>
        /// Extracts a GST login record from a data row
        /// </summary>
        /// <param name="row">DataRow containing the data</param>
        /// <param name="mapping">Column mapping configuration</param>
        /// <returns>GstLoginRecord or null if extraction fails</returns>
        private static GstLoginRecord ExtractRecordFromRow(DataRow row, ColumnMapping mapping)
        {
            try
            {
                var record = new GstLoginRecord();

                // Map client name
                if (mapping.ClientNameColumn >= 0 && mapping.ClientNameColumn < row.Table.Columns.Count)
                {
                    // A DBNull cell converts to an empty string, so a blank cell reaches
                    // validation as "" and fails the required check.
                    record.ClientName = row[mapping.ClientNameColumn]?.ToString()?.Trim() ?? "";
                }

                // Map GST User ID
                if (mapping.GstUserIdColumn >= 0 && mapping.GstUserIdColumn < row.Table.Columns.Count)
                {
                    record.GSTUserId = row[mapping.GstUserIdColumn]?.ToString()?.Trim() ?? "";
                }

                // Map GST Password
                if (mapping.GstPasswordColumn >= 0 && mapping.GstPasswordColumn < row.Table.Columns.Count)
                {
                    record.GSTPassword = row[mapping.GstPasswordColumn]?.ToString()?.Trim() ?? "";
                }

                return record;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error extracting record from row", LogLevel.Warning);
                return null;
            }
        }

        /// <summary>
        /// Validates a GST login record
        /// </summary>
        /// <param name="record">Record to validate</param>
        /// <returns>Validation error message or null if valid</returns>
        private static string ValidateRecord(GstLoginRecord record)
        {
            // The required checks run before the length checks, so the Length calls below never
            // see a null field. Each call returns only the first error found.
            if (string.IsNullOrWhiteSpace(record.ClientName))
            {
                return "Client Name is required.";
            }

            if (string.IsNullOrWhiteSpace(record.GSTUserId))
            {
                return "GST User ID is required.";
            }

            if (string.IsNullOrWhiteSpace(record.GSTPassword))
            {
                return "GST Password is required.";
            }

            // Check field lengths
            if (record.ClientName.Length > 100)
            {
                return "Client Name is too long (max 100 characters).";
            }

            if (record.GSTUserId.Length > 50)
            {
                return "GST User ID is too long (max 50 characters).";
            }

            if (record.GSTPassword.Length > 100)
            {
                return "GST Password is too long (max 100 characters).";
            }

            return null; // Record is valid
        }

        /// <summary>
        /// Gets the first sheet name from an Excel file dynamically
        /// </summary>
        /// <param name="filePath">Path to the Excel file</param>
        /// <returns>Name of the first sheet or null if not found</returns>
        private static string GetFirstExcelSheetName(string filePath)
        {
            try
            {
                // Try to get schema information using OleDb connection
                string extension = Path.GetExtension(filePath).ToLower();
                var connectionStrings = new List<string>();
                
                // Providers are tried in order until one opens the file, because the installed ACE
                // or Jet version varies by machine. A .csv or unknown extension leaves the list
                // empty, and the fallback below is used.
                if (extension == ".xlsx")
                {
                    connectionStrings.Add($"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={filePath};Extended Properties='Excel 12.0 Xml;HDR=NO;IMEX=1'");
                    connectionStrings.Add($"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={filePath};Extended Properties='Excel 12.0;HDR=NO;IMEX=1'");
                    connectionStrings.Add($"Provider=Microsoft.ACE.OLEDB.16.0;Data Source={filePath};Extended Properties='Excel 12.0 Xml;HDR=NO;IMEX=1'");
                }
                else if (extension == ".xls")
                {
                    connectionStrings.Add($"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={filePath};Extended Properties='Excel 8.0;HDR=NO;IMEX=1'");
                    connectionStrings.Add($"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={filePath};Extended Properties='Excel 8.0;HDR=NO;IMEX=1'");
                }
                
                foreach (string connectionString in connectionStrings)
                {
                    try
                    {
                        using (var connection = new OleDbConnection(connectionString))
                        {
                            connection.Open();
                            var schema = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                            
                            // The first row of the OLE DB schema is taken as the first sheet.
                            // Providers list tables alphabetically, so this may not be the
                            // leftmost tab, and named ranges can appear here too.
                            if (schema != null && schema.Rows.Count > 0)
                            {
                                // OLE DB names worksheets with a trailing "$", and quotes a name
                                // with spaces; both are removed because ExcelReader is given the
                                // bare sheet name.
                                string firstSheetName = SheetFinder.CleanSheetName(schema.Rows[0]["TABLE_NAME"].ToString());
                                return firstSheetName;
                            }
                        }
                    }
                    catch
                    {
                        // Continue to next connection string
                    }
                }
                
                throw new InvalidOperationException("No OLE DB provider could open the workbook.");
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error getting first Excel sheet name, trying fallback", LogLevel.Warning);
                
                // As a fallback, try the common sheet names
                var fallbackNames = new[] { "Sheet1", "Sheet", "Data", "Import", "Main", "Worksheet", "WorkSheet" };
                
                foreach (string fallbackName in fallbackNames)
                {
                    try
                    {
                        var testReadInfo = new ExcelReadInfo
                        {
                            FilePath = filePath,
                            SheetName = fallbackName,
                            HeaderRow = "1:1"
                        };
                        
                        var testDataSet = ExcelReader.ReadAnySheet(testReadInfo, 1);
                        if (testDataSet?.Tables?.Count > 0)
                        {
                            return fallbackName;
                        }
                    }
                    catch
                    {
                        // Continue to next fallback name
                    }
                }
                
                // The fallback always yields a name even when no probe succeeded, so the later
                // read fails inside its own try and returns null or empty.
                return "Sheet1"; // Final fallback
            }
        }

        /// <summary>
        /// Gets preview data from the file (first few rows)
        /// </summary>
        /// <param name="filePath">Path to the file</param>
        /// <param name="mapping">Column mapping configuration</param>
        /// <param name="maxRows">Maximum number of rows to preview</param>
        /// <returns>List of preview data rows</returns>
        public static List<DataRow> GetPreviewData(string filePath, ColumnMapping mapping, int maxRows = 3)
        {
            try
            {
                var fileData = ReadFileData(filePath, mapping);
                if (fileData == null || fileData.Rows.Count == 0)
                {
                    return new List<DataRow>();
                }

                // The preview rows still belong to the full DataTable, so the whole file is read
                // even when only maxRows rows are shown. A maxRows of zero or less yields an empty
                // list.
                return fileData.Rows.Cast<DataRow>().Take(maxRows).ToList();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error getting preview data", LogLevel.Warning);
                return new List<DataRow>();
            }
        }
    }
}
