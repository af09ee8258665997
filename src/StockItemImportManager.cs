/*
 * Describes how a spreadsheet of stock items is imported: it gives a display title, a fixed list
 * of header phrases, and a table of field mappings. Each mapping pairs a target column with a
 * prompt, a default value and the sheet headers that can feed it. Fixed-name derived fields are
 * appended after the asked-for fields. After mapping, ProcessAdditionalLogic works on a copy of
 * the data table, writes fixed GST and group values into five columns of every row, and returns
 * the copy with a count message, or reports failure and logs the exception.
 */
using System.Collections.Generic;
using System.Data;

namespace ExcelToTally
{
    public class StockItemImportManager : ImportManagerBase
    {
        /// <summary>
        /// Passes the stock-item account type to the base class; the class has no state of its own.
        /// </summary>
        public StockItemImportManager() : base(AccountType.Stock_item)
        {
        }

        public override string Title { get { return "Stock items"; } }

        /// <summary>
        /// Five lowercase header phrases. A new list is built on every read, so a caller that
        /// changes the returned list does not affect later reads.
        /// </summary>
        public override List<string> Signature
        {
            get
            {
                return new List<string>()
                {
                    "item name",
                    "units",
                    "hsn",
                    "under",
                    "stock item"
                };
            }
        }

        /// <summary>
        /// Builds 19 asked-for mappings and then appends 14 derived ones, giving 33 in total in
        /// that order. NAME is the only mapping whose third argument is true, and its default is
        /// empty. Under and the four GST settings default to the same values that
        /// ProcessAdditionalLogic writes later.
        /// </summary>
        public override List<FieldMapping> GetFieldMappings()
        {
            var mappings = new List<FieldMapping>
            {
                FieldMappings.AskWithDefault(
                    "NAME", 
                    "Name of the stock item", 
                    true,
                    string.Empty,
                    new[] { "item name", "product", "name", "description" }),
                FieldMappings.AskWithDefault(
                    "Under",
                    "Stock group",
                    false,
                    "Primary",
                    new[] { "under", "group", "stock group" }),
                FieldMappings.AskWithDefault(
                    "UNITS",
                    "Unit of measure",
                    false,
                    string.Empty,
                    new[] { "unit", "uom", "units" }),
                FieldMappings.AskWithDefault(
                    "HSN/SAC",
                    "HSN or SAC code",
                    false,
                    string.Empty,
                    new[] { "hsn", "sac", "hsn code" }),
                FieldMappings.AskWithDefault(
                    "INTEGRATED TAX",
                    "GST rate %",
                    false,
                    string.Empty,
                    new[] { "gst rate", "rate", "tax rate", "integrated tax" }),
                FieldMappings.AskWithDefault(
                    "Alias",
                    "Alternative name for the item",
                    false,
                    string.Empty,
                    new[] { "alias", "short name" }),
                FieldMappings.AskWithDefault(
                    "PART NO",
                    "Part number",
                    false,
                    string.Empty,
                    new[] { "part no", "part number", "sku", "code" }),
                FieldMappings.AskWithDefault(
                    "CATEGORY",
                    "Stock category",
                    false,
                    string.Empty,
                    new[] { "category" }),
                FieldMappings.AskWithDefault(
                    "QUANTITY",
                    "Opening quantity",
                    false,
                    string.Empty,
                    new[] { "opening quantity", "quantity", "qty" }),
                FieldMappings.AskWithDefault(
                    "RATE",
                    "Opening rate",
                    false,
                    string.Empty,
                    new[] { "opening rate", "rate", "price" }),
                FieldMappings.AskWithDefault(
                    "VALUE",
                    "Opening value",
                    false,
                    string.Empty,
                    new[] { "opening value", "value", "amount" }).AsAmount(),
                FieldMappings.AskWithDefault(
                    "GODOWN",
                    "Godown",
                    false,
                    string.Empty,
                    new[] { "godown", "warehouse", "location" }),
                FieldMappings.AskWithDefault(
                    "HSNDESC",
                    "HSN description",
                    false,
                    string.Empty,
                    new[] { "hsn description", "hsndesc" }),
                FieldMappings.AskWithDefault(
                    "CESS",
                    "Cess %",
                    false,
                    string.Empty,
                    new[] { "cess" }),
                FieldMappings.AskWithDefault(
                    "GST APPLICABLE",
                    "Is GST applicable",
                    false,
                    "Applicable",
                    new[] { "gst applicable" }),
                FieldMappings.AskWithDefault(
                    "TYPE OF SUPPLY",
                    "Type of supply",
                    false,
                    "Goods",
                    new[] { "type of supply", "supply" }),
                FieldMappings.AskWithDefault(
                    "GST TAXABILITY",
                    "GST taxability",
                    false,
                    "Taxable",
                    new[] { "taxability" }),
                FieldMappings.AskWithDefault(
                    "CALCULATION TYPE",
                    "Tax calculation type",
                    false,
                    "On Value",
                    new[] { "calculation type" }),
                FieldMappings.AskWithDefault(
                    "APPLICABLE FROM",
                    "Tax applicable from",
                    false,
                    string.Empty,
                    new[] { "applicable from", "effective from" })
            };

            // AddRange runs the lazy iterator once, so the derived mappings always come after
            // every asked-for mapping.
            mappings.AddRange(BuildGstHistoryMappings());

            return mappings;
        }

        /// <summary>
        /// Wraps each name from GetGstHistoryFieldNames in a derived mapping. The names keep the
        /// same order and are not filtered.
        /// </summary>
        private static IEnumerable<FieldMapping> BuildGstHistoryMappings()
        {
            foreach (var name in GetGstHistoryFieldNames())
            {
                yield return FieldMappings.Derived(name);
            }
        }

        /// <summary>
        /// Lists fourteen fixed column names, numbered variants included. Adding a name here adds a
        /// derived mapping with no other changes needed.
        /// </summary>
        private static IEnumerable<string> GetGstHistoryFieldNames()
        {
            yield return "MRP";
            yield return "ALTERNATE UNITS";
            yield return "WHERE";
            yield return "EQUAL TO";
            yield return "REPORTING UQC";
            yield return "APPLICABLE FROM1";
            yield return "RATE1";
            yield return "APPLICABLE FROM2";
            yield return "RATE2";
            yield return "COSTING";
            yield return "MARKET VALUATION";
            yield return "MAINTAIN BATCHES";
            yield return "TRACK MF DATE";
            yield return "EXPIRY DATES";
        }

        /// <summary>
        /// Starts from a success result. Only an exception thrown while copying or stepping through
        /// rows turns it into a failure, and in that case ProcessedData is not assigned here.
        /// </summary>
        public override ProcessingResult ProcessAdditionalLogic(DataTable data, List<FieldMapping> mappings, ImportContext context)
        {
            var result = new ProcessingResult(true);

            try
            {
                // DataTable.Copy duplicates both schema and rows, so the row steps below never
                // touch the caller's table.
                var operational = data.Copy();

                foreach (DataRow row in operational.Rows)
                {
                    // Each call writes the same value as the mapping default, so a value read from
                    // the sheet for these five columns is kept and the default is only filled in
                    // when blank.
                    RowSteps.SetConstant(row, "Under", "Primary");
                    // The order of these writes does not matter, because each one targets a
                    // different column of the same row.
                    RowSteps.SetConstant(row, "GST APPLICABLE", "Applicable");
                    RowSteps.SetConstant(row, "TYPE OF SUPPLY", "Goods");
                    RowSteps.SetConstant(row, "GST TAXABILITY", "Taxable");
                    RowSteps.SetConstant(row, "CALCULATION TYPE", "On Value");
                }

                result.ProcessedData = operational;
                // The count comes from the copied table. For example, a sheet with 12 rows yields
                // "Prepared 12 stock items", and an empty table still succeeds with "Prepared 0
                // stock items".
                result.Messages.Add($"Prepared {operational.Rows.Count} stock items");
                return result;
            }
            catch (System.Exception ex)
            {
                // The user gets a short message with the exception text, while the full exception
                // goes to the log at error level. Both happen before the failed result is
                // returned.
                result.Success = false;
                result.Messages.Add($"We could not prepare this data: {ex.Message}");
                Logger.LogException(ex, "Error preparing stock item import", LogLevel.Error);
                return result;
            }
        }
    }
}
