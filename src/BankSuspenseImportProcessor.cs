using System;
using System.Collections.Generic;
using System.Data;

namespace ExcelToTally
{
    /// <summary>
    /// Import processor for Bank Suspense rules
    /// </summary>
    public class BankSuspenseImportProcessor : GenericImportProcessor<BankSuspenseAiEntity>
    {
        /// <summary>
        /// Holds whatever the base class last handed to SaveRecords; stays an empty list if the
        /// import never reaches the save step.
        /// </summary>
        private List<BankSuspenseAiEntity> _importedRecords = new List<BankSuspenseAiEntity>();

        /// <summary>
        /// Define Bank Suspense specific fields
        /// </summary>
        protected override List<ImportFieldDefinition> DefineFields()
        {
            return new List<ImportFieldDefinition>
            {
                new ImportFieldDefinition(
                    fieldName: "NarrationKeyword",
                    displayName: "Narration Keyword",
                    isRequired: true,
                    maxLength: 100)
                {
                    // Keywords used by CreateMapping to guess which spreadsheet column feeds this
                    // field when the header names differ.
                    AutoMapKeywords = new List<string> { "narration", "keyword", "description", "text" }
                },
                new ImportFieldDefinition(
                    fieldName: "VoucherSelect",
                    displayName: "Voucher Type",
                    isRequired: true,
                    maxLength: 50)
                {
                    AutoMapKeywords = new List<string> { "voucher", "type", "vouchertype", "transaction" }
                },
                new ImportFieldDefinition(
                    fieldName: "LedgerName",
                    displayName: "Ledger Name",
                    isRequired: true,
                    maxLength: 100)
                {
                    AutoMapKeywords = new List<string> { "ledger", "account", "ledgername", "name" }
                }
            };
        }

        /// <summary>
        /// Extract a Bank Suspense record from DataRow
        /// </summary>
        protected override BankSuspenseAiEntity ExtractRecordFromRow(DataRow row, GenericColumnMapping mapping)
        {
            // Any failure on a single row is logged as a warning and yields null rather than
            // aborting the whole import.
            try
            {
                var entity = new BankSuspenseAiEntity();

                var narrationKeywordIndex = mapping.GetColumnIndex("NarrationKeyword");
                // An unmapped field or an index past the sheet's last column leaves the property
                // at its default instead of throwing.
                if (narrationKeywordIndex >= 0 && narrationKeywordIndex < row.Table.Columns.Count)
                {
                    // DBNull converts to an empty string, so blank cells become "" and are caught
                    // by ValidateRecord, not by a null check.
                    entity.NarrationKeyword = row[narrationKeywordIndex]?.ToString()?.Trim() ?? "";
                }

                var voucherSelectIndex = mapping.GetColumnIndex("VoucherSelect");
                if (voucherSelectIndex >= 0 && voucherSelectIndex < row.Table.Columns.Count)
                {
                    entity.VoucherSelect = row[voucherSelectIndex]?.ToString()?.Trim() ?? "";
                }

                var ledgerNameIndex = mapping.GetColumnIndex("LedgerName");
                if (ledgerNameIndex >= 0 && ledgerNameIndex < row.Table.Columns.Count)
                {
                    entity.LedgerName = row[ledgerNameIndex]?.ToString()?.Trim() ?? "";
                }

                return entity;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error extracting Bank Suspense record from row", LogLevel.Warning);
                return null;
            }
        }

        /// <summary>
        /// Validate Bank Suspense record
        /// </summary>
        protected override string ValidateRecord(BankSuspenseAiEntity record)
        {
            // VoucherSelect is declared mandatory in DefineFields but is not checked here, so a
            // blank voucher type still passes.
            if (string.IsNullOrWhiteSpace(record.NarrationKeyword))
            {
                return "Narration Keyword is required.";
            }

            if (string.IsNullOrWhiteSpace(record.LedgerName))
            {
                return "Ledger Name is required.";
            }

            return null; // No validation errors
        }

        /// <summary>
        /// Save imported records (store for later retrieval)
        /// </summary>
        protected override bool SaveRecords(List<BankSuspenseAiEntity> records)
        {
            // Replaces rather than appends, so only the records of the most recent ProcessImport
            // call are kept.
            _importedRecords = records;
            return true;
        }

        /// <summary>
        /// Get existing records (not needed for import preview - always returns empty)
        /// </summary>
        protected override List<BankSuspenseAiEntity> GetExistingRecords()
        {
            // Import preview doesn't need existing records, always return empty list
            return new List<BankSuspenseAiEntity>();
        }

        /// <summary>
        /// Get unique key for record
        /// </summary>
        protected override string GetRecordKey(BankSuspenseAiEntity record)
        {
            // Two rows with the same narration keyword produce the same key, whatever their ledger
            // or voucher type.
            return record.NarrationKeyword;
        }

        /// <summary>
        /// Handle duplicate records (no-op for import preview)
        /// </summary>
        protected override bool HandleDuplicateRecord(BankSuspenseAiEntity existingRecord, BankSuspenseAiEntity newRecord, bool overwriteDuplicates)
        {
            // Returning false for every duplicate means the overwriteDuplicates flag has no effect
            // on this processor.
            return false;
        }

        /// <summary>
        /// Static method to process Bank Suspense import (for import preview)
        /// </summary>
        public static GenericImportResult ProcessBankSuspenseImport(string filePath, GenericColumnMapping mapping, bool overwriteDuplicates = false)
        {
            // A fresh processor per call keeps _importedRecords from leaking between imports.
            var processor = new BankSuspenseImportProcessor();
            
            // Process import without saving to file system
            var result = processor.ProcessImport(filePath, mapping, overwriteDuplicates);
            
            // Store imported records in result
            var records = processor.GetImportedRecords();
            // Callers read the parsed rows from CustomData under this key; nothing is written to
            // the rules file here.
            result.CustomData["ImportedRecords"] = records;
            
            return result;
        }

        /// <summary>
        /// Get imported records (for import preview)
        /// </summary>
        private List<BankSuspenseAiEntity> GetImportedRecords()
        {
            return _importedRecords;
        }

        /// <summary>
        /// Create column mapping for Bank Suspense import
        /// </summary>
        public static GenericColumnMapping CreateBankSuspenseMapping(List<string> sourceColumns)
        {
            var processor = new BankSuspenseImportProcessor();
            return processor.CreateMapping(sourceColumns);
        }
    }
}
