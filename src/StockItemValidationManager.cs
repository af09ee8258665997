/*
 * Finds item names in an imported Excel table that do not exist in Tally. Process pulls Tally's
 * stock items, then reads names from the columns each supported account type uses, with unit, HSN
 * and tax rate for some layouts. Each name goes through AddIfNotExists. New names build up in two
 * instance lists, which NewStockItems and TallyMismatches expose as tables. Nothing clears these
 * lists after construction, so reusing one instance adds up results across calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    public class StockItemValidationManager
    {
        private List<TallyItem> _tallyItems;
        private List<TallyMismatch> _mismatches;
        /// <summary>
        /// Lists the same eight account types that Process handles, but Process does not consult
        /// this list.
        /// </summary>
        public List<AccountType> SupportedTypes;

        public StockItemValidationManager()
        {
            this.SupportedTypes = new List<AccountType>
            {
                    AccountType.Stock_item,
                    AccountType.Purchase_with_inventory,
                    AccountType.Sales_with_inventory,
                    AccountType.Credit_note_with_inventory,
                    AccountType.Debit_note_with_inventory,
                    AccountType.Debit_note_multiple,
                    AccountType.Credit_note_multiple,
                    AccountType.Stock_journal
            };

            this._tallyItems = new List<TallyItem>();
            this._mismatches = new List<TallyMismatch>();
        }

        /// <summary>
        /// Holds the Tally items fetched by the latest Process call, or an empty list when the pull
        /// returned nothing.
        /// </summary>
        private List<TallyItem> _tallyStockItems;
        public List<TallyItem> TallyStockItems
        {
            get => _tallyStockItems;
            private set => _tallyStockItems = value;
        }

        public DataTable NewStockItems => TallyValidationHelper.ConvertToStockItemTable(_tallyItems);
        public DataTable TallyMismatches => TallyValidationHelper.ConvertToTable(_mismatches);

        public DataTable Process(DataTable table, AccountType accountType, IAccount accountManager)
        {
            try
            {
                PullTallyDataManager pullTallyDataManager = new PullTallyDataManager(10 * (60 * 1000));
                List<TallyItem> stockItems = pullTallyDataManager.GetStockItems();
                // A null or empty pull becomes an empty list, so every name found in the table
                // counts as new.
                if (stockItems == null || stockItems.Count == 0)
                    stockItems = new List<TallyItem>();

                TallyStockItems = stockItems;
                switch (accountType)
                {
                    // DataTable column lookups ignore case, so a column named "Units" also matches
                    // "UNITS".
                    case AccountType.Stock_item:
                        // Excel file as Stock Item list
                        foreach (DataRow item in table.Rows)
                        {
                            string unit = table.Columns.Contains("UNITS") ? item["UNITS"].ToString() : string.Empty;
                            string hsn = table.Columns.Contains("HSN/SAC") ? item["HSN/SAC"].ToString() : string.Empty;
                            string taxRate = table.Columns.Contains("INTEGRATED TAX") ? item["INTEGRATED TAX"].ToString() : string.Empty;
                            // A missing NAME column throws and is logged and rethrown below; any
                            // items already added in the loop are kept.
                            AddIfNotExists(stockItems, item["NAME"].ToString(), unit, hsn, taxRate);
                        }
                        break;
                    case AccountType.Sales_with_inventory:
                    case AccountType.Purchase_with_inventory:
                    case AccountType.Credit_note_multiple:
                    case AccountType.Debit_note_multiple:
                    case AccountType.Credit_note_with_inventory:
                    case AccountType.Debit_note_with_inventory:
                        // Excel file as Stock Item in Sales/Purchase Sheet
                        if (table.Columns.Contains("Item NAME"))
                        {
                            // Sheets without an "Item NAME" column are skipped and yield no new
                            // items.
                            foreach (DataRow item in table.Rows)
                            {
                                string unit = table.Columns.Contains("Item Unit") ? item["Item Unit"].ToString() : string.Empty;
                                string hsn = table.Columns.Contains("HSN") ? item["HSN"].ToString() : string.Empty;
                                string taxRate = table.Columns.Contains("GST Rate") ? item["GST Rate"].ToString() : string.Empty;
                                AddIfNotExists(stockItems, item["Item NAME"].ToString(), unit, hsn, taxRate);
                            }
                        }
                        break;
                    case AccountType.Stock_journal:
                        if (table.Columns.Contains("STOCK ITEM IN"))
                        {
                            foreach (DataRow item in table.Rows)
                            {
                                AddIfNotExists(stockItems, item["STOCK ITEM IN"].ToString());
                            }
                        }
                        break;
                    // Unsupported account types return null before any row is read, the same
                    // result as finding nothing new.
                    default:
                        return null;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to validate stock items", LogLevel.Warning);
                throw;
            }

            // The table is built from every item this instance has collected so far, not only from
            // this call; null means none were collected.
            return (this._tallyItems.Count > 0) ? TallyValidationHelper.ConvertToStockItemTable(this._tallyItems) : null;
        }

        /// <summary>
        /// A name counts as existing when it matches a Tally item's Name or Alias ignoring case, or
        /// matches an already-collected new name exactly. For example, with Tally holding "Steel
        /// Rod", the rows "steel rod", "Bolt", "Bolt" add one "Bolt". Rows "Bolt" and "bolt" would
        /// add both.
        /// </summary>
        public void AddIfNotExists(List<TallyItem> stockItems, string stockItem, string unit = "", string hsn = "", string taxRate = "")
        {
            if (string.IsNullOrEmpty(stockItem))
                return;

            if (!stockItems.Any(s => s.Name.Equals(stockItem, StringComparison.OrdinalIgnoreCase)) &&
                !stockItems.Any(s1 => s1.Alias.Equals(stockItem, StringComparison.OrdinalIgnoreCase)) &&
                _tallyItems.Count(x => x.Name == stockItem) == 0)
            {
                this._tallyItems.Add(new TallyItem()
                {
                    Name = stockItem,
                    Group = string.Empty,
                    Unit = unit,
                    HSN = hsn,
                    TaxRate = taxRate
                });

                // Each new item gets a matching mismatch entry, so both lists keep the same length
                // and order.
                this._mismatches.Add(new TallyMismatch()
                {
                    ExcelLedgerName = stockItem
                });
            }
        }
    }
}
