/*
 * Turns lists of Tally ledgers, stock items and mismatches into DataTables whose columns are all
 * untyped text, for display or export. A null list gives an empty table that still has all its
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ExcelToTally
{
    public static class TallyValidationHelper
    {
        /// <summary>
        /// Ledger addresses are flattened into three columns; lines beyond the third are not
        /// copied. Optional text fields that are null become empty strings, and every value is
        /// trimmed.
        /// </summary>
        public static DataTable ConvertToTable(this List<TallyItem> ledgers)
        {
            var dataTable = new DataTable();
            dataTable.Columns.Add("Name");
            dataTable.Columns.Add("Group");
            dataTable.Columns.Add("GSTNo");
            dataTable.Columns.Add("PANNo");
            dataTable.Columns.Add("State");
            dataTable.Columns.Add("Country");
            dataTable.Columns.Add("RegistrationType");
            dataTable.Columns.Add("Address1");
            dataTable.Columns.Add("Address2");
            dataTable.Columns.Add("Address3");

            if (ledgers != null)
            {
                foreach (var tallyItem in ledgers)
                {
                    var row = dataTable.NewRow();
                    // Name and Group are trimmed directly, without a null fallback, so every item
                    // is expected to have both set, as the validation manager always does.
                    row["Name"] = tallyItem.Name.Trim();
                    row["Group"] = tallyItem.Group.Trim();
                    row["GSTNo"] = (tallyItem.GSTNo ?? "").Trim();
                    row["PANNo"] = (tallyItem.PANNo ?? "").Trim();
                    row["State"] = (tallyItem.State ?? "").Trim();
                    row["Country"] = (tallyItem.Country ?? "").Trim();
                    row["RegistrationType"] = (tallyItem.RegistrationType ?? "").Trim();
                    // Each address column is filled only when the list is long enough. A ledger
                    // with one line gets Address1, and Address2 and Address3 are left empty.
                    row["Address1"] = tallyItem.Address.Count > 0 ? tallyItem.Address[0].Trim() : "";
                    row["Address2"] = tallyItem.Address.Count > 1 ? tallyItem.Address[1].Trim() : "";
                    row["Address3"] = tallyItem.Address.Count > 2 ? tallyItem.Address[2].Trim() : "";
                    dataTable.Rows.Add(row);
                }
            }
            return dataTable;
        }

        /// <summary>
        /// The stock item's TaxRate is shown in a column named "Rate"; unit, HSN and rate fall back
        /// to empty when null.
        /// </summary>
        public static DataTable ConvertToStockItemTable(List<TallyItem> stockItems)
        {
            var dataTable = new DataTable();
            dataTable.Columns.Add("Name");
            dataTable.Columns.Add("Group");
            dataTable.Columns.Add("Unit");
            dataTable.Columns.Add("HSN");
            dataTable.Columns.Add("Rate");

            if (stockItems != null)
            {
                foreach (var tallyItem in stockItems)
                {
                    var row = dataTable.NewRow();
                    row["Name"] = tallyItem.Name.Trim();
                    row["Group"] = tallyItem.Group.Trim();
                    row["Unit"] = (tallyItem.Unit ?? "").Trim();
                    row["HSN"] = (tallyItem.HSN ?? "").Trim();
                    row["Rate"] = (tallyItem.TaxRate ?? "").Trim();
                    dataTable.Rows.Add(row);
                }
            }
            return dataTable;
        }

        /// <summary>
        /// Values are copied without trimming or a null fallback. The validation manager sets only
        /// ExcelLedgerName, so TallyLedgerName holds whatever the mismatch object carries by
        /// default.
        /// </summary>
        public static DataTable ConvertToTable(List<TallyMismatch> mismatches)
        {
            var dataTable = new DataTable();
            dataTable.Columns.Add("ExcelLedgerName");
            dataTable.Columns.Add("TallyLedgerName");

            if (mismatches != null)
            {
                foreach (var tallyItem in mismatches)
                {
                    var row = dataTable.NewRow();
                    row["ExcelLedgerName"] = tallyItem.ExcelLedgerName;
                    row["TallyLedgerName"] = tallyItem.TallyLedgerName;
                    dataTable.Rows.Add(row);
                }
            }
            return dataTable;
        }
    }
}
