/*
 * Builds a string-typed import table of inventory vouchers from reviewed spreadsheet rows, with
 * one output row per item line. From fixes the column layout once, groups the rows by bill, skips
 * bills whose first row has no SL NO, and passes each remaining bill to AddBill. Each item row
 * copies its matching source columns, takes its goods ledger and value from ledger slot 2, and
 * packs its other ledger slots into LEDGER n / AMOUNT n pairs. Ledger lines from a bill's non-item
 * rows are added only to its last item row, and amounts in slots carrying the party sign are
 * negated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    public static class InventoryTable
    {
        /// <summary>
        /// Upper bound of LEDGER n / AMOUNT n column pairs on one output row; AddLedgerArguments
        /// throws when a row needs more.
        /// </summary>
        private const int MaxItemLedgers = 12;

        /// <summary>
        /// Highest ledger slot number that ReadPartyArguments scans in a source row.
        /// </summary>
        private const int MaxLedgers = 20;

        /// <summary>
        /// These 20 headers take ordinals 0 to 19, so the allocation pairs start at ordinal 20;
        /// IsItemExtraColumn relies on this array's length, and any insert here shifts that range.
        /// </summary>
        private static readonly string[] BaseColumns =
        {
            "AUTO DATE",
            "DATE",
            "Voucher Select",
            "VOUCHER NO#",
            "REF NO",
            "SL NO",
            "NARRATION",
            "GSTIN",
            "PARTY NAME",
            "TOTAL",
            "LEDGER NAME",
            "ITEM NAME",
            "HSN",
            "QTY",
            "ITEM UNIT",
            "RATE",
            "DISC %",
            "VALUE",
            "PUR TYPE",
            "GST RATE"
        };

        /// <summary>
        /// Headers placed after the allocation pairs; two of them come from the profile, so the
        /// party name and note number headers follow the voucher kind.
        /// </summary>
        private static string[] ExtraColumns(VoucherProfile profile)
        {
            return new[]
            {
                "SUPPLIER DATE", profile.PartyNameColumn, "ADDRESS 1", "ADDRESS 2", "COUNTRY", "STATE", "PLACE OF SUPPLY",
                "GST REGN TYPE", "PINCODE", "CONSIGNEE", "CADDRESS 1", "CADDRESS 2", "CSTATE", "CGSTIN", "CPINCODE",
                "GODOWN", "BATCH LOT NO", "COST CENTRE", "COST CATEGORY", "DESC 1", "DESC 2", "DESC 3", "DESC 4", "DESC 5",
                "RECEIPT NO", "RECEIPT DATE", "DOCUMENT NO", "DISPATCHED THROUGH", "DESTINATION", "CARRIER NAME",
                "LR NO", "LR DATE", "MOTOR VEHICLE NO", "ORDER NO", "ORDER DATE", "MODE OF PAYMENT", "OTHER REFERENCES",
                "TERMS OF DELIVERY", "REASON", profile.NoteNumberColumn, "BUYERS DATE", "SHIPPING BILL NO", "DATE1",
                "PORT CODE", "ACK NO", "ACK DATE", "IRN", "BILL TO PLACE", "SHIP TO PLACE", "COST CENTRE CLASS"
            };
        }

        public static DataTable From(DataTable reviewedRows, VoucherProfile profile)
        {
            var importTable = CreateColumns(profile);

            // The bill filter looks only at the first row of each group.
            foreach (var bill in VoucherBuilder.GroupByBill(reviewedRows).Where(bill => RowSteps.Text(bill.First(), "SL NO").Length > 0))
            {
                AddBill(importTable, bill, profile);
            }

            return importTable;
        }

        private static DataTable CreateColumns(VoucherProfile profile)
        {
            var table = new DataTable();
            foreach (var column in BaseColumns)
            {
                table.Columns.Add(column, typeof(string));
            }

            // Pairs are added interleaved (LEDGER 1, AMOUNT 1, LEDGER 2, ...), giving 24 columns
            // at ordinals 20 to 43.
            for (var index = 1; index <= MaxItemLedgers; index++)
            {
                table.Columns.Add(LedgerAllocationColumn(index), typeof(string));
                table.Columns.Add(AllocationAmountColumn(index), typeof(string));
            }

            foreach (var column in ExtraColumns(profile))
            {
                table.Columns.Add(column, typeof(string));
            }

            return table;
        }

        private static void AddBill(DataTable table, List<DataRow> billRows, VoucherProfile profile)
        {
            // Rows with a non-empty ITEM NAME are item lines; the rest are bill-level summary
            // rows.
            var items = billRows.Where(row => RowSteps.Text(row, "ITEM NAME").Length > 0).ToList();
            if (!items.Any())
            {
                throw new InvalidOperationException($"Bill {RowSteps.Text(billRows.First(), "SL NO")} has no item lines.");
            }

            // Summary rows are read from slot 2 because they have no goods ledger of their own,
            // while item rows start at slot 3 since their slot 2 feeds LEDGER NAME and VALUE.
            var summaryArguments = billRows.Where(row => RowSteps.Text(row, "ITEM NAME").Length == 0)
                .SelectMany(row => ReadPartyArguments(row, 2, profile))
                .ToList();

            for (var itemIndex = 0; itemIndex < items.Count; itemIndex++)
            {
                var ledgerArguments = ReadPartyArguments(items[itemIndex], 3, profile).ToList();
                // Summary ledgers go only on the last item row so each bill-level charge appears
                // once; with three items and one summary row listing a ledger at slot 2, only the
                // third output row carries it, after its own slot 3 and later ledgers.
                if (itemIndex == items.Count - 1)
                {
                    ledgerArguments.AddRange(summaryArguments);
                }
                table.Rows.Add(CreateRow(table, items[itemIndex], ledgerArguments));
            }
        }

        private static bool IsItemExtraColumn(DataColumn column)
        {
            var firstExtraIndex = BaseColumns.Length;
            // With 20 base columns and 12 pairs, ordinals 20 through 43 count as allocation
            // columns.
            return column.Ordinal >= firstExtraIndex && column.Ordinal < firstExtraIndex + (MaxItemLedgers * 2);
        }

        private static DataRow CreateRow(DataTable table, DataRow source, List<PartyLedgerArgument> ledgerArguments)
        {
            var row = table.NewRow();
            // Allocation columns are skipped so same-named source columns cannot prefill them;
            // they are written only from ledgerArguments. Columns the source lacks stay unset.
            foreach (DataColumn column in table.Columns.Cast<DataColumn>().Where(column => !IsItemExtraColumn(column) && RowSteps.Has(source, column.ColumnName)))
            {
                row[column] = RowSteps.Text(source, column.ColumnName);
            }

            // The bill's "second ledger" becomes the goods/sales allocation of each item row.
            row["LEDGER NAME"] = RowSteps.Text(source, VoucherFields.Ledger(2));
            // VALUE and RATE are assigned after the copy loop, so they replace whatever was copied
            // into those columns.
            row["VALUE"] = RowSteps.Text(source, VoucherFields.AmountAt(2));
            row["RATE"] = RateForTally(source);

            AddLedgerArguments(row, ledgerArguments);
            return row;
        }

        /// <summary>
        /// Keeps a non-empty RATE as given; otherwise divides the slot 2 amount by QTY and rounds
        /// to two places with halves away from zero, so 1000 over 3 gives 333.33 and 0.25 over 2
        /// gives 0.13. A zero quantity returns an empty string instead of dividing.
        /// </summary>
        private static string RateForTally(DataRow source)
        {
            var rate = RowSteps.Text(source, "RATE");
            if (rate.Length > 0)
            {
                return rate;
            }

            var quantity = RowSteps.Number(source, "QTY");
            if (quantity == 0)
            {
                return string.Empty;
            }

            var goodsAmount = RowSteps.Number(source, VoucherFields.AmountAt(2));
            return Math.Round(goodsAmount / quantity, 2, MidpointRounding.AwayFromZero).ToString();
        }

        /// <summary>
        /// Lazily yields one argument per slot from firstSlot to MaxLedgers whose ledger column
        /// exists and is non-empty; empty slots are skipped without ending the scan, so gaps are
        /// allowed. The amount is negated when the slot's sign column equals profile.PartySign, so
        /// 500 becomes -500.
        /// </summary>
        private static IEnumerable<PartyLedgerArgument> ReadPartyArguments(DataRow row, int firstSlot, VoucherProfile profile)
        {
            for (var slot = firstSlot; slot <= MaxLedgers; slot++)
            {
                var ledgerName = RowSteps.Has(row, VoucherFields.Ledger(slot)) ? RowSteps.Text(row, VoucherFields.Ledger(slot)) : string.Empty;
                if (ledgerName.Length == 0)
                {
                    continue;
                }

                var amount = RowSteps.Number(row, VoucherFields.AmountAt(slot));
                var isPartyRow = RowSteps.Has(row, VoucherFields.Sign(slot)) &&
                    RowSteps.Text(row, VoucherFields.Sign(slot)) == profile.PartySign;
                yield return new PartyLedgerArgument(ledgerName, isPartyRow ? -amount : amount);
            }
        }

        private static void AddLedgerArguments(DataRow row, List<PartyLedgerArgument> ledgerArguments)
        {
            // Checked before any write, so an overlong bill throws without a half-filled row; the
            // count includes summary ledgers appended to the last item.
            if (ledgerArguments.Count > MaxItemLedgers)
            {
                throw new InvalidOperationException($"Bill {row["SL NO"]} needs {ledgerArguments.Count} ledger lines on one item row, but Tally import allows only {MaxItemLedgers}.");
            }

            // Arguments fill pairs in order from 1; pairs past the count stay unset.
            for (var index = 0; index < ledgerArguments.Count; index++)
            {
                row[LedgerAllocationColumn(index + 1)] = ledgerArguments[index].LedgerName;
                row[AllocationAmountColumn(index + 1)] = ledgerArguments[index].Amount.ToString();
            }
        }

        private static string LedgerAllocationColumn(int number) => $"LEDGER {number}";

        private static string AllocationAmountColumn(int number) => $"AMOUNT {number}";

        /// <summary>
        /// Values are fixed at construction because the setters are private.
        /// </summary>
        private class PartyLedgerArgument
        {
            public PartyLedgerArgument(string ledgerName, decimal amount)
            {
                LedgerName = ledgerName;
                Amount = amount;
            }

            public string LedgerName { get; private set; }

            public decimal Amount { get; private set; }
        }

    }
}
