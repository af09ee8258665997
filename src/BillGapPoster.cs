/*
 * Adds an exempt ledger line to each bill whose gap qualifies, so the bill adds up to its invoice
 * value. For each gap, the bill's rows are found and the last one is cloned. The clone is stripped
 * of item, tax and extra-ledger values and filled with the gap as a zero-rate exempt amount on
 * ledger 2. It is then inserted right after that last row. Ledger 6 moves from the old last row
 * onto the new one, and the first row's TOTAL becomes the invoice value.
 */
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    public static class BillGapPoster
    {
        /// <summary>
        /// Columns blanked on the cloned row when present, so it carries no item, tax or ledger
        /// values copied from the anchor.
        /// </summary>
        private static readonly string[] BlankableRateColumns =
        {
            "TOTAL",
            "CGST",
            "SGST",
            "IGST",
            "CESS",
            "GST AMOUNT",
            "ITEM NAME",
            "QTY",
            "RATE",
            "LEDGER NAME",
        };

        public static void Post(
            DataTable table, System.Collections.Generic.IEnumerable<BillGap> gaps,
            string exemptLedger, VoucherProfile profile)
        {
            foreach (BillGap gap in gaps.Where(item => item.CanPostAsExempted))
            {
                Post(table, gap, exemptLedger, profile);
            }
        }

        private static void Post(
            DataTable table, BillGap gap, string exemptLedger,
            VoucherProfile profile)
        {
            // Rows matched by the gap; a gap that matches no rows is skipped and leaves the table
            // unchanged.
            var rows = table.Rows.Cast<DataRow>().Where(gap.Contains)
                .ToList();
            if (!rows.Any())
            {
                return;
            }

            DataRow anchor = rows.Last();
            DataRow ledger = table.NewRow();
            // Starts from the anchor's values, so every column not blanked below keeps the
            // anchor's value.
            ledger.ItemArray = anchor.ItemArray;
            ClearForExtraLedger(ledger);
            ledger["TAXABLE VALUE"] = gap.Gap.ToString();
            ledger["GST RATE"] = "0";
            ledger[VoucherFields.Ledger(2)] = exemptLedger;
            ledger[VoucherFields.AmountAt(2)] = gap.Gap.ToString();
            ledger[VoucherFields.Sign(2)] = profile.LineSign;
            // Runs after the clearing step, which would otherwise erase the moved ledger 6; ledger
            // 6 thus ends up on the bill's new last row.
            MoveLedger(anchor, ledger, 6);

            table.Rows.InsertAt(ledger, table.Rows.IndexOf(anchor) + 1);
            rows.First()["TOTAL"]
                = gap.InvoiceValue.ToString();
        }

        private static void MoveLedger(DataRow from, DataRow to, int number)
        {
            string[] columns =
            {
                VoucherFields.Ledger(number),
                VoucherFields.AmountAt(number),
                VoucherFields.Sign(number)
            };
            foreach (string column in columns
                                         .Where(column => RowSteps.Has(from, column)))
            {
                to[column] = from[column];
                from[column] = string.Empty;
            }
        }

        private static void ClearForExtraLedger(DataRow row)
        {
            foreach (string column in BlankableRateColumns)
            {
                Blank(row, column);
            }
            for (int number = 2; number <= 20;
                number++)
            {
                Blank(row, VoucherFields.Ledger(number));
                Blank(row, VoucherFields.AmountAt(number));
                Blank(row, VoucherFields.Sign(number));
            }
        }

        private static void Blank(DataRow row, string column)
        {
            if (RowSteps.Has(row, column))
            {
                row[column] = string.Empty;
            }
        }
    }
}
