using System;
using System.Collections.Generic;
using System.Data;

namespace ExcelToTally
{
    /// <summary>
    /// Import manager for stock groups
    /// </summary>
    public class StockGroupImportManager : ImportManagerBase
    {
        /// <summary>
        /// Initializes a new instance of the StockGroupImportManager class
        /// </summary>
        public StockGroupImportManager() : base(AccountType.Stock_group)
        {
        }

        /// <summary>
        /// Title shown to the user for this import type.
        /// </summary>
        public override string Title => "Stock groups";

        /// <summary>
        /// Header words that identify a stock group sheet.
        /// </summary>
        public override List<string> Signature => new List<string> { "group name", "under group", "quantities added" };

        /// <summary>
        /// Gets field mappings for stock groups
        /// </summary>
        /// <returns>Field mappings</returns>
        public override List<FieldMapping> GetFieldMappings()
        {
            var mappings = new List<FieldMapping>();

            // Only Group Name is mandatory; its empty default means a blank sheet cell stays
            // blank.
            mappings.Add(FieldMappings.AskWithDefault("Group Name", "Name of the stock group", true, string.Empty, new string[] { "group name", "stock group", "name" }));
            // The defaults here, "Primary" and "No", match the constants that
            // ProcessAdditionalLogic later fills into blank cells.
            mappings.Add(FieldMappings.AskWithDefault("Under Group", "Parent group", false, "Primary", new string[] { "under group", "under", "parent" }));
            mappings.Add(FieldMappings.AskWithDefault("Alias", "Alternative name for the group", false, string.Empty, new string[] { "alias", "short name" }));
            mappings.Add(FieldMappings.AskWithDefault("Quantities Added", "Add quantities of items in this group (Yes/No)", false, "No", new string[] { "quantities added", "addable" }));

            return mappings;
        }

        /// <summary>
        /// Processes additional logic for stock groups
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
                var processedData = data.Copy();

                foreach (DataRow row in processedData.Rows)
                {
                    // These fill only blank cells, so a parent group or "Yes" given in the sheet
                    // survives processing.
                    RowSteps.SetConstant(row, "Under Group", "Primary");
                    RowSteps.SetConstant(row, "Quantities Added", "No");
                }

                result.ProcessedData = processedData;
                result.Messages.Add($"Prepared {processedData.Rows.Count} stock groups");
                return result;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // The exception text reaches the user message, and full detail goes to the log.
                result.Messages.Add($"We could not prepare this data: {ex.Message}");
                Logger.LogException(ex, "Error preparing stock group import", LogLevel.Error);
                return result;
            }
        }
    }
}
