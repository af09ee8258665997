/*
 * Reads a CSV or Excel file into a DataTable and runs each row through a subclass's extract,
 * validate and duplicate hooks. New records are saved together in one call, and counts and errors
 * are reported in a GenericImportResult. GenericImportProcessor drives the per-row pipeline and
 * builds a first column mapping by matching field keywords against header names.
 * GenericImportHelper picks a reader by file extension: CSV text is parsed by hand, while Excel
 * goes through ExcelManager.ExcelReader once a sheet name is found by OLE DB schema lookup or by
 * probing common names. The file-reading helpers catch their own exceptions, log them and return
 * null or an empty list, so callers check for those values instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace ExcelToTally
{



    /// <summary>
    /// Subclasses supply the field list and the per-record hooks. ProcessImport calls
    /// GetExistingRecords once, then ExtractRecordFromRow, ValidateRecord and GetRecordKey for each
    /// row, HandleDuplicateRecord for duplicates when overwriting, and SaveRecords once at the end.
    /// </summary>
    public abstract class GenericImportProcessor<T> where T : class
    {
        /// <summary>
        /// Built once by the constructor; CreateMapping uses it both for keyword matching and as
        /// the mapping's RequiredFields.
        /// </summary>
        protected List<ImportFieldDefinition> FieldDefinitions { get; set; }

        protected GenericImportProcessor()
        {
            // The base constructor calls this virtual method before any derived constructor body
            // runs, so an override must build its list without relying on fields a derived
            // constructor would set.
            FieldDefinitions = DefineFields();
        }


        protected abstract List<ImportFieldDefinition> DefineFields();


        /// <summary>
        /// Returning null makes ProcessImport count the row as skipped without recording an error
        /// for it.
        /// </summary>
        protected abstract T ExtractRecordFromRow(DataRow row, GenericColumnMapping mapping);


        /// <summary>
        /// A null or empty string means the record is valid; any other text becomes that row's
        /// error and the row is skipped.
        /// </summary>
        protected abstract string ValidateRecord(T record);


        /// <summary>
        /// Receives only records that passed validation and were not duplicates, in file order; its
        /// return value becomes the import's Success flag.
        /// </summary>
        protected abstract bool SaveRecords(List<T> records);


        protected abstract List<T> GetExistingRecords();


        /// <summary>
        /// Keys are matched case-insensitively: ProcessImport lowercases them for its key set and
        /// uses OrdinalIgnoreCase when looking up the stored record.
        /// </summary>
        protected abstract string GetRecordKey(T record);


        /// <summary>
        /// ProcessImport calls this only when overwriting, and always passes true; returning true
        /// counts the row as imported, false as skipped.
        /// </summary>
        protected abstract bool HandleDuplicateRecord(T existingRecord, T newRecord, bool overwriteDuplicates);


        /// <summary>
        /// Each handled row adds one to either SuccessfulImports or SkippedRecords, so when the
        /// loop completes the two add up to TotalRecords.
        /// </summary>
        public GenericImportResult ProcessImport(string filePath, GenericColumnMapping mapping, bool overwriteDuplicates = false)
        {
            GenericImportResult result = new GenericImportResult();

            try
            {
                // Read file data
                DataTable dataTable = GenericImportHelper.ReadFileData(filePath);
                // Null covers a missing path, an unsupported extension and a read error, because
                // ReadFileData returns null in each of those cases.
                if (dataTable == null || dataTable.Rows.Count == 0)
                {
                    result.AddError("No data found in the selected file.");
                    return result;
                }

                // Load existing records for duplicate checking
                List<T> existingRecords = GetExistingRecords();
                // Keys are lowercased so that a stored "Acme" and an incoming "ACME" land on the
                // same set entry.
                var existingKeys = new HashSet<string>(existingRecords.Select(r => GetRecordKey(r).ToLower()));

                // Process each row
                List<T> recordsToSave = new List<T>();

                // This counts every data row, including rows that are later skipped.
                result.TotalRecords = dataTable.Rows.Count;

                foreach (DataRow row in dataTable.Rows)
                {
                    try
                    {
                        // Extract record from row
                        var record = ExtractRecordFromRow(row, mapping);
                        if (record == null)
                        {
                            result.SkippedRecords++;
                            continue;
                        }

                        // Validate record
                        string validationResult = ValidateRecord(record);
                        if (!string.IsNullOrEmpty(validationResult))
                        {
                            // IndexOf is zero-based, and adding 2 steps past one header line into
                            // one-based numbering, so the first data row (index 0) is reported as
                            // row 2.
                            result.AddError(dataTable.Rows.IndexOf(row) + 2, validationResult);
                            result.SkippedRecords++;
                            continue;
                        }

                        // Check for duplicates
                        var recordKey = GetRecordKey(record).ToLower();
                        if (existingKeys.Contains(recordKey))
                        {
                            if (overwriteDuplicates)
                            {
                                // Find existing record and update it
                                var existingRecord = existingRecords.FirstOrDefault(r =>
                                    GetRecordKey(r).Equals(GetRecordKey(record), StringComparison.OrdinalIgnoreCase));

                                // The update is written immediately for this row, before
                                // SaveRecords runs for the new records, so a later save failure
                                // does not undo overwrites already made.
                                if (existingRecord != null && HandleDuplicateRecord(existingRecord, record, true))
                                {
                                    result.SuccessfulImports++;
                                }
                                else
                                {
                                    result.SkippedRecords++;
                                }
                            }
                            else
                            {
                                // The key is reported in its original casing, not in the
                                // lowercased form used for matching.
                                result.DuplicateKeys.Add(GetRecordKey(record));
                                result.SkippedRecords++;
                            }
                            continue;
                        }

                        // Add to list for saving
                        recordsToSave.Add(record);
                        // Adding the key makes a later row with the same key in this file a
                        // duplicate. When overwriting, that later row is skipped, because
                        // existingRecords holds only stored records and FirstOrDefault finds
                        // nothing for it.
                        existingKeys.Add(recordKey);
                        result.SuccessfulImports++;
                    }
                    catch (Exception ex)
                    {
                        // An exception from any hook fails only this row, and the loop moves on to
                        // the next one.
                        result.AddError(dataTable.Rows.IndexOf(row) + 2, ex.Message);
                        result.SkippedRecords++;
                    }
                }

                // Save all valid records
                if (recordsToSave.Count > 0)
                {
                    // SuccessfulImports already counts the queued records and is not reduced if
                    // this save fails.
                    result.Success = SaveRecords(recordsToSave);
                    if (!result.Success)
                    {
                        result.AddError("Failed to save imported data to storage.");
                    }
                }
                else if (result.DuplicateKeys.Count == 0)
                {
                    // With nothing new to save, the import counts as successful when no
                    // duplicates were left unhandled (an overwrite pass leaves none), even if
                    // every row failed validation.
                    result.Success = true;
                }
            }
            catch (Exception ex)
            {
                // Reached when reading existing records or an earlier step throws; any counts made
                // before the failure stay in the result.
                result.AddError($"Import failed: {ex.Message}");
                Logger.LogException(ex, "Error processing generic import", LogLevel.Warning);
            }

            return result;
        }


        /// <summary>
        /// Fields are matched in FieldDefinitions order and columns from left to right. Each field
        /// takes the first column whose name contains any of its keywords, and a column already
        /// taken by another field can still be matched again.
        /// </summary>
        public GenericColumnMapping CreateMapping(List<string> sourceColumns)
        {
            var mapping = new GenericColumnMapping
            {
                SourceColumns = sourceColumns,
                RequiredFields = FieldDefinitions
            };

            // Auto-map columns based on keywords
            foreach (var field in FieldDefinitions)
            {
                for (int i = 0; i < sourceColumns.Count; i++)
                {
                    string columnName = sourceColumns[i].ToLower();
                    // Both sides are lowercased, so matching ignores case and works on substrings.
                    // For example, a column "Client ID" matches the keyword "client" and also the
                    // keyword "id", so two fields can map to index 0.
                    if (field.AutoMapKeywords.Any(keyword => columnName.Contains(keyword.ToLower())))
                    {
                        mapping.SetColumnMapping(field.FieldName, i);
                        break;
                    }
                }
            }

            return mapping;
        }
    }

    public static class GenericImportHelper
    {
        /// <summary>
        /// Returns an empty list for an empty path, an absent file, an extension other than .csv,
        /// .xlsx or .xls, or a read error; the extension check ignores case.
        /// </summary>
        public static List<string> ReadFileHeaders(string filePath)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                    return new List<string>();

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

        public static DataTable ReadFileData(string filePath)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                    return null;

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
        /// The whole file is read before the first maxRows rows are kept; a maxRows of zero or less
        /// gives an empty list.
        /// </summary>
        public static List<DataRow> GetPreviewData(string filePath, int maxRows = 10)
        {
            try
            {
                DataTable dataTable = ReadFileData(filePath);
                if (dataTable == null || dataTable.Rows.Count == 0)
                    return new List<DataRow>();

                return dataTable.Rows.Cast<DataRow>().Take(maxRows).ToList();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error getting preview data", LogLevel.Warning);
                return new List<DataRow>();
            }
        }

        #region Private Helper Methods

        private static List<string> ReadCsvHeaders(string filePath)
        {
            try
            {
                using (var reader = new StreamReader(filePath))
                {
                    string firstLine = reader.ReadLine();
                    if (string.IsNullOrEmpty(firstLine))
                        return new List<string>();

                    // The header line is split on every comma, including commas inside quotes, and
                    // each part is trimmed of spaces and then of quotes at its ends. For example,
                    // "Name, Full" becomes the two headers Name and Full.
                    return firstLine.Split(',').Select(header => header.Trim().Trim('"')).ToList();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error reading CSV headers", LogLevel.Warning);
                return new List<string>();
            }
        }

        private static List<string> ReadExcelHeaders(string filePath)
        {
            try
            {
                var sheetName = GetFirstExcelSheetName(filePath);

                if (string.IsNullOrEmpty(sheetName))
                {
                    Logger.LogException(new Exception("No sheets found in Excel file"), "Error reading Excel headers - no sheets found", LogLevel.Warning);
                    return new List<string>();
                }

                // Read headers from the header row (row 1:1)
                var result = ExcelManager.ExcelReader.ReadAnySheet(new ExcelReadInfo
                {
                    FilePath = filePath,
                    SheetName = sheetName,
                    HeaderRow = "1:1"
                }, 1);

                // Only the column names of the first returned table are used; any rows that table
                // holds are ignored.
                if (result?.Tables?.Count > 0)
                {
                    var table = result.Tables[0];
                    var headers = new List<string>();

                    foreach (DataColumn column in table.Columns)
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

        private static DataTable ReadCsvData(string filePath)
        {
            try
            {
                DataTable dataTable = new DataTable();

                using (var reader = new StreamReader(filePath))
                {
                    string headerLine = reader.ReadLine();
                    // An empty first line gives a table with no columns and no rows, which
                    // ProcessImport reports as no data.
                    if (string.IsNullOrEmpty(headerLine))
                        return dataTable;

                    // Add columns
                    foreach (string header in headerLine.Split(','))
                    {
                        // Headers are split the same way as in ReadCsvHeaders. A repeated header
                        // name makes Columns.Add throw DuplicateNameException, which the catch
                        // below turns into a null return.
                        dataTable.Columns.Add(header.Trim().Trim('"'));
                    }

                    // Read data
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Blank and whitespace-only lines are dropped here, so they are not
                        // counted in TotalRecords.
                        if (string.IsNullOrWhiteSpace(line)) continue;

                        // Trimming happens after SplitCsvLine has removed the quotes, so a quoted
                        // " x " is stored as x.
                        string[] values = SplitCsvLine(line).Select(value => value.Trim()).ToArray();
                        DataRow row = dataTable.NewRow();

                        // Values beyond the header count are dropped, and a short line leaves its
                        // trailing cells as DBNull.
                        for (int i = 0; i < Math.Min(values.Length, dataTable.Columns.Count); i++)
                        {
                            row[i] = values[i];
                        }

                        dataTable.Rows.Add(row);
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
        /// Splits one CSV line on commas outside double quotes; "" inside quotes is a literal quote
        /// </summary>
        internal static string[] SplitCsvLine(string line)
        {
            var values = new List<string>();
            var current = new System.Text.StringBuilder();
            bool inQuotes = false;

            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                // For example, a,"b,c","d""e" gives a, b,c and d"e. A quote in the middle of a
                // field toggles quoting and is dropped, so ab"c,d" yields the single value abc,d.
                if (c == '"')
                {
                    if (inQuotes && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        current.Append('"');
                        i++;
                    }
                    else
                    {
                        inQuotes = !inQuotes;
                    }
                }
                else if (c == ',' && !inQuotes)
                {
                    values.Add(current.ToString());
                    current.Clear();
                }
                else
                {
                    current.Append(c);
                }
            }

            // The last field is always added, so an empty line yields one empty value and a
            // trailing comma yields a trailing empty field.
            values.Add(current.ToString());
            return values.ToArray();
        }

        private static DataTable ReadExcelData(string filePath)
        {
            try
            {
                var sheetName = GetFirstExcelSheetName(filePath);

                if (string.IsNullOrEmpty(sheetName))
                {
                    Logger.LogException(new Exception("No sheets found in Excel file"), "Error reading Excel data - no sheets found", LogLevel.Warning);
                    return null;
                }

                var result = ExcelManager.ExcelReader.ReadAnySheet(new ExcelReadInfo
                {
                    FilePath = filePath,
                    SheetName = sheetName,
                    HeaderRow = "1:99999"
                }, 1);

                // Only the first table is returned, or null when the reader gives none.
                return result?.Tables?.Count > 0 ? result.Tables[0] : null;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error reading Excel data", LogLevel.Warning);
                return null;
            }
        }


        /// <summary>
        /// Walks the connection strings in order until one opens the workbook and lists at least
        /// one table, and returns the first listed name. Any failure goes to the catch block, which
        /// probes a fixed list of common sheet names and ends with "Sheet1".
        /// </summary>
        private static string GetFirstExcelSheetName(string filePath)
        {
            try
            {
                ReadCsvData(filePath);

                // Use OLEDB connection to get first sheet name
                string extension = Path.GetExtension(filePath).ToLower();
                var connectionStrings = new List<string>();

                // For .xlsx the ACE 12.0 provider is tried first with two property sets, then ACE
                // 16.0. For .xls, Jet 4.0 is tried first and then ACE 12.0; any other extension
                // leaves the list empty and goes straight to the fallback.
                if (extension == ".xlsx")
                {
                    connectionStrings.Add($@"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={filePath};Extended Properties='Excel 12.0 Xml;HDR=NO;IMEX=1'");
                    connectionStrings.Add($@"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={filePath};Extended Properties='Excel 12.0;HDR=NO;IMEX=1'");
                    connectionStrings.Add($@"Provider=Microsoft.ACE.OLEDB.16.0;Data Source={filePath};Extended Properties='Excel 12.0 Xml;HDR=NO;IMEX=1'");
                }
                else if (extension == ".xls")
                {
                    connectionStrings.Add($@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={filePath};Extended Properties='Excel 8.0;HDR=NO;IMEX=1'");
                    connectionStrings.Add($@"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={filePath};Extended Properties='Excel 8.0;HDR=NO;IMEX=1'");
                }

                foreach (var connectionString in connectionStrings)
                {
                    try
                    {
                        using (var connection = new System.Data.OleDb.OleDbConnection(connectionString))
                        {
                            connection.Open();

                            DataTable schemaTable = connection.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, null);

                            // A schema with no rows ends this attempt, and the loop tries the next
                            // connection string.
                            if (schemaTable != null && schemaTable.Rows.Count > 0)
                            {
                                // OLE DB lists tables in its own order, which may not match the
                                // order of the sheet tabs in the workbook.
                                // Remove the $ suffix that OLEDB adds, and the quotes around a
                                // name with spaces
                                string firstSheetName = SheetFinder.CleanSheetName(schemaTable.Rows[0]["TABLE_NAME"].ToString());

                                return firstSheetName;
                            }
                        }
                    }
                    catch
                    {
                        // Try next connection string
                        continue;
                    }
                }

                // When no provider could open the file, the common-sheet-name fallback below is
                // used.
                throw new InvalidOperationException("No OLE DB provider could open the workbook.");
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error getting first Excel sheet name, trying fallback", LogLevel.Warning);

                // Try common sheet names as fallback
                var commonSheetNames = new[] { "Sheet1", "Sheet", "Data", "Import", "Main", "Worksheet", "WorkSheet" };

                // A name is accepted as soon as reading its first row through ExcelReader returns
                // at least one table.
                foreach (var sheetName in commonSheetNames)
                {
                    try
                    {
                        ExcelReadInfo readInfo = new ExcelReadInfo();
                        readInfo.FilePath = filePath;
                        readInfo.SheetName = sheetName;
                        readInfo.HeaderRow = "1:1";

                        var testResult = ExcelManager.ExcelReader.ReadAnySheet(readInfo, 1);
                        if (testResult?.Tables?.Count > 0)
                        {
                            return sheetName;
                        }
                    }
                    catch
                    {
                        // Continue trying other sheet names
                        continue;
                    }
                }

                // Last resort: return a default
                return "Sheet1";
            }
        }

        #endregion
    }
}
