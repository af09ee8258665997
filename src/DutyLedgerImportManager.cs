/*
 * Describes the duties and taxes ledger import: a header signature, eight field mappings with
 * their sheet aliases, and a processing step. ProcessAdditionalLogic copies the incoming table and
 * passes each row to RowSteps.SetConstant for the Group column, whose name must match the mapping
 * declared in GetFieldMappings. Exceptions inside its try block become a failed ProcessingResult
 * with a message and a log entry.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ExcelToTally
{
    /// <summary>
    /// Manager for importing duties and taxes ledgers
    /// </summary>
    public class DutyLedgerImportManager : ImportManagerBase
    {
        /// <summary>
        /// Initializes a new instance of the DutyLedgerImportManager class
        /// </summary>
        public DutyLedgerImportManager() : base(AccountType.Ledger_duties_taxes)
        {
        }

        public override string Title => "Duties and taxes ledgers";

        /// <summary>
        /// Lowercase header phrases tied to this import; each of the four also appears among the
        /// aliases given in GetFieldMappings.
        /// </summary>
        public override List<string> Signature => new List<string> { "type of duty", "tax type", "rounding method", "percentage calculation" };

        /// <summary>
        /// Gets the field mappings for duty ledgers
        /// </summary>
        /// <returns>List of field mappings</returns>
        public override List<FieldMapping> GetFieldMappings()
        {
            // The order of the Add calls is the order of the list. The first four pass true as the
            // mandatory flag: name, group, duty type and tax type. The rest are optional.
            var mappings = new List<FieldMapping>();

            mappings.Add(FieldMappings.Ask("Ledger Name", "Name of the tax ledger", true, new string[] { "ledger name", "name" }));
            mappings.Add(FieldMappings.Ask("Group", "Ledger group", true, new string[] { "group", "under" }));
            mappings.Add(FieldMappings.Ask("Type Of Duty", "Type of duty", true, new string[] { "type of duty", "duty" }));
            mappings.Add(FieldMappings.Ask("Tax Type", "Tax type", true, new string[] { "tax type", "duty head" }));
            mappings.Add(FieldMappings.Ask("PERCENTAGE CALCULATION", "Tax rate in percent", false, new string[] { "percentage calculation", "rate", "percent" }));
            mappings.Add(FieldMappings.Ask("ALIAS", "Alternative name for the ledger", false, new string[] { "alias", "short name" }));
            mappings.Add(FieldMappings.Ask("ROUNDING METHOD", "Rounding method", false, new string[] { "rounding method" }));
            mappings.Add(FieldMappings.Ask("ROUNDING LIMIT", "Rounding limit", false, new string[] { "rounding limit" }));

            return mappings;
        }

        /// <summary>
        /// Processes duty-specific logic
        /// </summary>
        /// <param name="data">Input data</param>
        /// <param name="mappings">Field mappings</param>
        /// <param name="context">Import context</param>
        /// <returns>Processing result</returns>
        public override ProcessingResult ProcessAdditionalLogic(DataTable data, List<FieldMapping> mappings, ImportContext context)
        {
            var result = new ProcessingResult(true);
            try
            {
                // Copy duplicates the schema and rows, so the caller's table is not modified. A
                // null table throws here and ends in the failure branch.
                var processedData = data.Copy();

                foreach (DataRow row in processedData.Rows)
                {
                    // The column name "Group" must keep the spelling of the mandatory mapping
                    // above. RowSteps.SetConstant decides whether a cell already filled in the
                    // sheet is kept.
                    RowSteps.SetConstant(row, "Group", "Duties & Taxes");
                }

                result.ProcessedData = processedData;
                result.Messages.Add($"Prepared {processedData.Rows.Count} tax ledgers");
                return result;
            }
            catch (Exception ex)
            {
                // ProcessedData stays null on this path, so Success must be checked before the
                // data is used.
                result.Success = false;
                result.Messages.Add($"We could not prepare this data: {ex.Message}");
                Logger.LogException(ex, "Error preparing duties and taxes ledger import", LogLevel.Error);
                return result;
            }
        }
    }
}
