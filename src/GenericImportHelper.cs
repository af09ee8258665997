using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.OleDb;
using ExcelManager;

namespace ExcelToTally
{
    /// <summary>
    /// Generic field definition for import mapping
    /// </summary>
    public class ImportFieldDefinition
    {
        public string FieldName { get; set; }
        public string DisplayName { get; set; }
        public bool IsRequired { get; set; }
        public int MaxLength { get; set; }
        public List<string> AutoMapKeywords { get; set; }

        /// <summary>
        /// MaxLength defaults to 100 and IsRequired to true. AutoMapKeywords starts empty and is
        /// never null after construction.
        /// </summary>
        public ImportFieldDefinition(string fieldName, string displayName, bool isRequired = true, int maxLength = 100)
        {
            FieldName = fieldName;
            DisplayName = displayName;
            IsRequired = isRequired;
            MaxLength = maxLength;
            AutoMapKeywords = new List<string>();
        }
    }

    /// <summary>
    /// Generic column mapping configuration
    /// </summary>
    public class GenericColumnMapping
    {
        /// <summary>
        /// This maps a field name to a zero-based source column index. The keys are case-sensitive
        /// dictionary keys matched against ImportFieldDefinition.FieldName.
        /// </summary>
        public Dictionary<string, int> FieldMappings { get; set; }
        public List<string> SourceColumns { get; set; }
        public List<ImportFieldDefinition> RequiredFields { get; set; }

        public GenericColumnMapping()
        {
            FieldMappings = new Dictionary<string, int>();
            SourceColumns = new List<string>();
            RequiredFields = new List<ImportFieldDefinition>();
        }

        /// <summary>
        /// Gets the column index for a specific field
        /// </summary>
        public int GetColumnIndex(string fieldName)
        {
            // Unmapped fields report -1, the same "not mapped" value that IsValidMapping treats as
            // missing.
            return FieldMappings.ContainsKey(fieldName) ? FieldMappings[fieldName] : -1;
        }

        /// <summary>
        /// Sets the column mapping for a specific field
        /// </summary>
        public void SetColumnMapping(string fieldName, int columnIndex)
        {
            // Setting a field again overwrites its previous index. Storing a negative index makes
            // that field count as unmapped.
            FieldMappings[fieldName] = columnIndex;
        }

        /// <summary>
        /// Checks if all required fields are mapped
        /// </summary>
        public bool IsValidMapping()
        {
            // Only fields flagged IsRequired are checked, so a list with no required fields is
            // always a valid mapping. The indexes are not checked against SourceColumns.Count.
            return RequiredFields.Where(f => f.IsRequired).All(f => GetColumnIndex(f.FieldName) >= 0);
        }
    }

    /// <summary>
    /// Generic import result
    /// </summary>
    public class GenericImportResult
    {
        public bool Success { get; set; }
        public int TotalRecords { get; set; }
        public int SuccessfulImports { get; set; }
        public int SkippedRecords { get; set; }
        public List<string> Errors { get; set; }
        public List<string> DuplicateKeys { get; set; }
        public Dictionary<string, object> CustomData { get; set; }

        public GenericImportResult()
        {
            Errors = new List<string>();
            DuplicateKeys = new List<string>();
            CustomData = new Dictionary<string, object>();
        }

        /// <summary>
        /// Adds an error to the import result
        /// </summary>
        public void AddError(string error)
        {
            Errors.Add(error);
        }

        /// <summary>
        /// Adds an error with row number
        /// </summary>
        public void AddError(int rowNumber, string error)
        {
            // The row number is written as given, so callers must apply their own header offset,
            // as ProcessImport does with +2.
            Errors.Add($"Row {rowNumber}: {error}");
        }
    }
}
