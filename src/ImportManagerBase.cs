namespace ExcelToTally
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    /// <summary>
    /// Base class for all import managers that handle Excel to Tally imports
    /// </summary>
    public abstract class ImportManagerBase
    {
        public AccountType AccountType { get; private set; }

        protected ImportManagerBase(AccountType accountType)
        {
            AccountType = accountType;
        }

        /// <summary>
        /// Gets the field mappings for this import type
        /// </summary>
        public abstract List<FieldMapping> GetFieldMappings();

        /// <summary>
        /// The title of this import type
        /// </summary>
        public abstract string Title { get; }

        /// <summary>
        /// Runs the import type's own processing over the data
        /// </summary>
        public abstract ProcessingResult ProcessAdditionalLogic(DataTable data, List<FieldMapping> mappings, ImportContext context);

        /// <summary>
        /// The signature of this import. Empty unless an import supplies one.
        /// </summary>
        public virtual List<string> Signature => new List<string>();

        /// <summary>
        /// The voucher type of this import. Blank unless an import supplies one.
        /// </summary>
        public virtual string VoucherType => string.Empty;

        /// <summary>
        /// The ledger targets of this import. Empty unless an import supplies them.
        /// </summary>
        public virtual List<LedgerTarget> GetLedgerTargets() => new List<LedgerTarget>();

        public virtual bool NeedsDefaultState => false;
        public virtual bool NeedsCompanyState => false;

        public virtual bool HasReviewScreen => false;

        /// <summary>
        /// Gets the column names (TDL variable names) that must contain data
        /// </summary>
        public virtual List<string> GetMandatoryFields()
        {
            return GetFieldMappings()
                .Where(field => field.IsMandatory)
                .Select(field => field.FieldName)
                .ToList();
        }

        /// <summary>
        /// Validates that the required fields are mapped to Excel columns
        /// </summary>
        public virtual ValidationResult ValidateData(DataTable data, List<FieldMapping> mappings)
        {
            ValidationResult result = new ValidationResult(true);

            // An empty range stops here, so the field checks below never add errors on top of this
            // one.
            if (data == null || data.Rows.Count == 0)
            {
                result.IsValid = false;
                result.Errors.Add("No rows found in the selected range.");
                return result;
            }

            // Anything marked mandatory that the user mapped to no column and
            // gave no value to.
            foreach (FieldMapping field in mappings.Where(field => field.IsMandatory && !field.HasValue))
            {
                result.IsValid = false;
                // FieldDescription is lowered to fit mid-sentence; a null description would throw
                // here.
                result.Errors.Add("Please tell us which column holds the " + field.FieldDescription.ToLower() + ".");
            }

            return result;
        }

        /// <summary>
        /// The rows that can't be turned into vouchers as they stand. None unless an
        /// import checks for them.
        /// </summary>
        public virtual List<RowProblem> FindRowProblems(DataTable mappedData, IList<int> excelRows, List<FieldMapping> mappings)
        {
            return new List<RowProblem>();
        }

        /// <summary>
        /// Looks at the top of the sheet to settle parts of the mapping. Does
        /// nothing unless an import reads it.
        /// </summary>
        public virtual void ReadLayout(DataTable sampleRows, List<FieldMapping> fields)
        {
        }

        /// <summary>
        /// Reads each mapped field out of the source rows, keeping the rows that
        /// hold any data together with the spreadsheet row each one came from.
        /// </summary>
        public virtual MappedRows MapRows(DataTable sourceRows, List<FieldMapping> fields, IList<int> excelRows)
        {
            // keptRows stays in step with keptData: entry i is the spreadsheet row that keptData
            // row i came from.
            List<int> keptRows = new List<int>();
            DataTable keptData = new DataTable();

            foreach (FieldMapping field in fields)
            {
                // Columns are named by FieldName, so two fields with the same FieldName would make
                // Add throw.
                keptData.Columns.Add(field.FieldName, typeof(string));
            }

            for (int index = 0; index < sourceRows.Rows.Count; index++)
            {
                DataRow source = sourceRows.Rows[index];
                DataRow kept = keptData.NewRow();
                bool hasData = false;

                foreach (FieldMapping field in fields)
                {
                    // A row counts as holding data when any mapped field yields a non-empty value.
                    string value = field.ReadFrom(source);
                    kept[field.FieldName] = value;
                    if (!string.IsNullOrEmpty(value))
                    {
                        hasData = true;
                    }
                }

                // A row with none of the mapped fields is left out.
                if (hasData)
                {
                    keptData.Rows.Add(kept);
                    // excelRows is read by the same index as sourceRows, so it must hold at least
                    // as many entries as there are source rows.
                    keptRows.Add(excelRows[index]);
                }
            }

            return new MappedRows(keptData, keptRows);
        }

        /// <summary>
        /// Prepares the reviewed rows for Tally; by default they go as they are
        /// </summary>
        public virtual DataTable PrepareForTally(DataTable reviewedRows) => reviewedRows;

        /// <summary>
        /// Gets the column order for the transformed DataTable
        /// </summary>
        public virtual List<string> GetColumnOrder()
        {
            return GetFieldMappings().Select(field => field.FieldName).ToList();
        }

        /// <summary>
        /// Transforms Excel rows into Tally rows in the column order
        /// Overriding class should handle creation of multiple ledger entries
        /// </summary>
        public virtual DataTable TransformData(DataTable sourceData, List<FieldMapping> mappings)
        {
            try
            {
                DataTable result = CreateOrderedDataTable();
                List<string> columnOrder = GetColumnOrder();
                foreach (DataRow sourceRow in sourceData.Rows)
                {
                    DataRow newRow = result.NewRow();
                    bool hasData = false;

                    foreach (string columnName in columnOrder)
                    {
                        // Mappings are found by exact FieldName; a column in the order with no
                        // mapping, no ExcelColumn, or a column missing from the source is left
                        // unset and does not count as data.
                        FieldMapping mapping = mappings.Find(m => m.FieldName == columnName);
                        if (mapping != null && !string.IsNullOrEmpty(mapping.ExcelColumn) &&
                            sourceData.Columns.Contains(mapping.ExcelColumn))
                        {
                            // Values are trimmed, so a cell holding only spaces counts as empty
                            // and does not keep the row.
                            string value = sourceRow[mapping.ExcelColumn]?.ToString()?.Trim() ?? "";
                            newRow[columnName] = value;
                            // Track if there's any meaningful data
                            if (!string.IsNullOrEmpty(value))
                            {
                                hasData = true;
                            }
                        }
                    }

                    // Only add rows that have some data
                    if (hasData)
                    {
                        result.Rows.Add(newRow);
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                // On any failure the untransformed source table is returned, with its own columns
                // rather than the ordered ones, and only the log records the error.
                Logger.LogException(ex, $"Error transforming data for {AccountType}", LogLevel.Error);
                return sourceData;
            }
        }

        protected virtual DataTable CreateOrderedDataTable()
        {
            DataTable table = new DataTable();
            // Columns follow GetColumnOrder, so the transformed table has one string column per
            // entry in that order.
            List<string> columnOrder = GetColumnOrder();
            foreach (string columnName in columnOrder)
            {
                table.Columns.Add(columnName, typeof(string));
            }

            return table;
        }

        /// <summary>
        /// Gets the default values for fields not mapped to Excel columns
        /// </summary>
        public virtual Dictionary<string, string> GetDefaultValues()
        {
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Fills fields left unmatched. Does nothing unless an import fills them.
        /// </summary>
        public virtual void FillUnmatchedFields(List<FieldMapping> fields)
        {
        }
    }
}
