using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Turns a spreadsheet that keeps its bills on ONE line by putting every GST rate in
    /// its own column - a "Rate-Wise" register - into one that keeps each bill on one
    /// line per rate, and hands it back as an ordinary Sales or Purchase sheet.
    ///
    /// Columns the reader cannot place are reported.  The user is asked whether
    /// lookalike columns should be read as taxable values; whatever stays unclear is
    /// left out and named in the note.
    ///
    /// The bill header columns are carried across to every generated line, and the first
    /// column, "Voucher Select", says whether the line is a Sales or a Purchase voucher.
    /// </summary>
    public static class RateWiseConverter
    {
        /// <summary>Names of the amount columns written on every generated line.</summary>
        public const string TaxableColumn = "Taxable Value";
        public const string RateColumn = "GST Rate";
        public const string CgstColumn = "CGST";
        public const string SgstColumn = "SGST";
        public const string IgstColumn = "IGST";
        public const string CessColumn = "Cess";
        private static readonly string[] SalesLedgerWords = { "CUSTOMER", "BUYER" };
        private static readonly string[] OutputColumns =
            { TaxableColumn, RateColumn, CgstColumn, SgstColumn, IgstColumn, CessColumn };

        public static SheetConversion Convert(DataTable rawSheet, UnclearColumnChoice choice)
        {
            if (rawSheet == null || rawSheet.Rows.Count == 0)
                return SheetConversion.Unchanged(rawSheet);

            var layout = ExcelFileManager.DetectLayout(rawSheet);
            if (!layout.HasHeaderRow)
                return SheetConversion.Unchanged(rawSheet);

            // Names are applied to a copy, so every early return can hand back the sheet exactly
            // as it was read.
            var table = rawSheet.Copy();
            HeaderFinder.ApplyNames(table, layout.Header);

            var columns = table.Columns.Cast<DataColumn>().Select(column => column.ColumnName).ToList();
            if (HeaderTypeDetector.Detect(columns) != HeaderType.ColumnPerGstRate)
                return SheetConversion.Unchanged(rawSheet);

            var layoutStrict = RateColumnReader.Read(columns);

            var rows = ExcelFileManager.TakeRows(table, layout.FirstDataRow, layout.RowCount)
                .Rows.Cast<DataRow>()
                .Where(row => HasBillText(row, layoutStrict))
                .ToList();
            var lookalikes = RateColumnReader.FindTaxableLookalikes(columns, layoutStrict);

            // Columns carrying amounts that the strict reading could not place.
            List<string> unmatchedStrict = UnmatchedAmountColumns(rows, layoutStrict);

            // On the first pass nothing is converted. The caller gets the unclear columns back and
            // calls again with the user's answer.
            if (unmatchedStrict.Any() && choice == UnclearColumnChoice.NotAsked)
            {
                // Only lookalikes that are unplaced and carry an amount are offered, since the
                // rest would change nothing.
                List<TaxableLookalike> offThisPass = lookalikes.Where(lookalike => unmatchedStrict.Contains(lookalike.Column)).ToList();
                return SheetConversion.WaitingForChoice(
                    rawSheet, unmatchedStrict, offThisPass, CleanablePassCoversAll(rows, offThisPass));
            }

            // Any answer other than ReadAsTaxable reads strictly, so unclear columns stay out and
            // are listed under "Left out".
            List<string> lenientTaxable = choice == UnclearColumnChoice.ReadAsTaxable
                ? lookalikes.Select(lookalike => lookalike.Column).ToList()
                : new List<string>();
            RateColumnLayout layoutActual = RateColumnReader.Read(columns, lenientTaxable);
            List<string> unmatchedFinal = UnmatchedAmountColumns(rows, layoutActual);
            // The note names only columns that were unclear before and were then taken as taxable.
            // A lookalike with no amounts is read but not mentioned.
            List<string> sharedTaxable = lenientTaxable.Where(unmatchedStrict.Contains).ToList();

            DataTable output = Build(rows, layoutActual);
            // The first output row holds the column names, so it is left out of the line count.
            string note = Describe(layoutActual, rows, output.Rows.Count - 1)
                          + UnclearAmountsNote(sharedTaxable, unmatchedFinal);

            return SheetConversion.Converted(output, note);
        }

        /// <summary>
        /// True when there are lookalikes and, counted as taxable, each one's amounts add up
        /// to its rate on every bill that carries an amount in it.
        /// </summary>
        private static bool CleanablePassCoversAll(List<DataRow> rows, List<TaxableLookalike> lookalikes)
        {
            // With no lookalikes this is false, so the user is never told an empty pass covers
            // everything.
            return lookalikes.Any() &&
                   lookalikes.All(lookalike => rows.Where(bill => CarriesAmount(bill, lookalike))
                                                   .All(bill => ArithmeticHolds(bill, lookalike)));
        }

        private static bool CarriesAmount(DataRow bill, TaxableLookalike lookalike)
        {
            // Bills with zero or blank in both columns are skipped, so a sparsely used column
            // still passes.
            return Amount(bill, lookalike.Column) != 0 || Amount(bill, lookalike.TaxColumn) != 0;
        }

        private static bool ArithmeticHolds(DataRow bill, TaxableLookalike lookalike)
        {
            decimal taxable = Amount(bill, lookalike.Column);
            decimal tax = Amount(bill, lookalike.TaxColumn);
            return ErrorWithin(taxable, tax, lookalike.Rate);
        }

        /// <summary>
        /// The columns the reader could not classify on its own that also carry an amount
        /// somewhere, dropping any with nothing in them and nowhere left to go wrong.
        /// </summary>
        private static List<string> UnmatchedAmountColumns(List<DataRow> bills, RateColumnLayout layout)
        {
            // A column that is empty or zero on every bill is dropped, so it is never asked about.
            return layout.UnmatchedColumns
                .Where(column => bills.Any(bill => Amount(bill, column) != 0))
                .ToList();
        }

        /// <summary>
        /// Rounding in the source file is routinely a rupee or so, so the tax matches the
        /// rate when it differs from taxable times rate by no more than one.
        /// </summary>
        private static bool ErrorWithin(decimal taxable, decimal tax, decimal rate)
        {
            // For example, taxable 1000 at 18% expects 180. A tax of 181 or 179 passes, but 181.01
            // fails.
            return Math.Abs(taxable * rate / 100 - tax) <= 1m;
        }

        // ------------------------------------------------------------------ note

        private static string UnclearAmountsNote(List<string> sharedTaxable, List<string> left)
        {
            string note = string.Empty;
            if (sharedTaxable.Any())
            {
                note += " Read as taxable value: " + string.Join(", ", sharedTaxable) + ".";
            }
            if (left.Any())
            {
                note += " Left out: " + string.Join(", ", left) + ".";
            }
            return note;
        }

        // ---------------------------------------------------------------- build

        private static DataTable Build(List<DataRow> bills, RateColumnLayout layout)
        {
            var carried = new List<string> { "Voucher Select" };
            carried.AddRange(layout.OtherColumns);
            carried.AddRange(OutputColumns);

            var output = new DataTable();
            for (int i = 0; i < carried.Count; i++)
                output.Columns.Add(ExcelFileManager.GetExcelColumnName(i), typeof(string));
            // The real names go into the first data row and the columns carry Excel letters, so
            // the result reads like a raw sheet whose header sits on row one.
            output.Rows.Add(carried.Cast<object>().ToArray());

            // A rate header naming a sale, or a customer/buyer column, means Sales;
            // anything else is taken as Purchase.
            string ourUse = IsOurOwnBill(layout) ? "Sales" : "Purchase";

            foreach (DataRow bill in bills)
            {
                // One line is made per rate group with any nonzero amount. A bill whose amounts
                // are all zero produces no lines at all.
                foreach (var group in layout.Groups.Where(group => HasAny(bill, group.AmountColumns)))
                {
                    output.Rows.Add(CarriedValues(bill, group, layout, ourUse));
                }
            }
            return output;
        }

        private static object[] CarriedValues(DataRow bill, RateColumnGroup group, RateColumnLayout layout, string ourUse)
        {
            // The values must follow the same order as the names in Build: voucher type, header
            // columns, then OutputColumns.
            var carried = new List<string> { ourUse };
            carried.AddRange(layout.OtherColumns.Select(column => AsText(bill, column)));
            carried.Add(AsText(bill, group.TaxableColumn));
            // The rate comes from the group itself, not from a cell, so every line of that group
            // carries the same rate text.
            carried.Add(FormatRate(group.Rate));
            carried.Add(AsText(bill, group.CgstColumn));
            carried.Add(AsText(bill, group.SgstColumn));
            carried.Add(AsText(bill, group.IgstColumn));
            carried.Add(AsText(bill, group.CessColumn));
            return carried.Cast<object>().ToArray();
        }

        /// <summary>
        /// A register is taken to be a Sales register when a taxable header mentions SALE
        /// or another column names a customer or buyer.
        /// </summary>
        private static bool IsOurOwnBill(RateColumnLayout layout)
        {
            // Matching is done on upper-cased text, so "Sales", "customer name" and "BUYER GSTIN"
            // all count.
            bool sell =
                layout.Groups.Any(group => group.TaxableColumn.ToUpperInvariant().Contains("SALE")) ||
                layout.OtherColumns.Any(column => SalesLedgerWords.Any(column.ToUpperInvariant().Contains));
            return sell;
        }

        // ------------------------------------------------------------- describe

        /// <summary>
        /// Says what was done and which rates were found, local, inter-state and exempt,
        /// together with how many bills became how many lines.
        /// </summary>
        private static string Describe(RateColumnLayout layout, List<DataRow> bills, int lines)
        {
            string intraState = RatesWhere(layout, group => IsIntraStateFigure(group, bills));
            string interState = RatesWhere(layout, group => IsInterStateFigure(group, bills));

            var parts = new List<string>();
            if (intraState.Length > 0)
                parts.Add("local " + intraState);
            if (interState.Length > 0)
                parts.Add("inter-state " + interState);
            if (layout.Groups.Any(IsExempt))
                parts.Add("exempt");

            return "✓ Your GST amounts were in separate columns for each rate (" + string.Join(" · ", parts) +
                   "). We turned " + bills.Count + " bills into " + lines + " lines, one for each GST rate.";
        }

        private static bool IsExempt(RateColumnGroup group)
        {
            // A group counts as exempt only when it has a zero rate and no tax column at all.
            return !group.HasTaxColumn && group.Rate == 0;
        }

        private static bool IsIntraStateFigure(RateColumnGroup group, List<DataRow> bills)
        {
            if (IsExempt(group))
                return false;
            if (!group.IsInterState)
                return true;
            // A group that can hold both IGST and CGST/SGST is listed as local only if some bill
            // actually uses CGST or SGST.
            return group.IsLocal && bills.Any(bill => HasAny(bill, new[] { group.CgstColumn, group.SgstColumn }));
        }

        private static bool IsInterStateFigure(RateColumnGroup group, List<DataRow> bills)
        {
            if (!group.IsInterState)
                return false;
            // Such a mixed group is listed as inter-state only if some bill has an IGST amount, so
            // it can appear under both headings.
            return !group.IsLocal || bills.Any(bill => Amount(bill, group.IgstColumn) != 0);
        }

        private static string RatesWhere(RateColumnLayout layout, Func<RateColumnGroup, bool> predicate)
        {
            // The same rate found in several groups is listed once. For example, two 18% groups
            // give "18%".
            return string.Join(", ", layout.Groups
                .Where(predicate)
                .Select(group => FormatRate(group.Rate) + "%")
                .Distinct());
        }

        // -------------------------------------------------------------- values

        private static bool HasBillText(DataRow bill, RateColumnLayout layout)
        {
            return layout.OtherColumns.Any(column => IsText(AsText(bill, column)));
        }

        private static bool IsText(string value)
        {
            decimal number;
            // Text that parses as a number is not counted as bill text, so a row of amounts alone
            // is not taken as a bill.
            return value.Length > 0 && !decimal.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out number);
        }

        private static bool HasAny(DataRow bill, IEnumerable<string> columns)
        {
            return columns.Any(column => Amount(bill, column) != 0);
        }

        private static decimal Amount(DataRow row, string column)
        {
            // Blank or unparseable text counts as zero. NumberStyles.Any in the current culture
            // also accepts thousands separators, currency symbols and parentheses.
            return decimal.TryParse(AsText(row, column), NumberStyles.Any, CultureInfo.CurrentCulture, out decimal amount) ? amount : 0;
        }

        private static string AsText(DataRow bill, string column)
        {
            // A group without a given tax column passes null here, and the cell comes out empty.
            if (column == null || !bill.Table.Columns.Contains(column))
                return string.Empty;
            return System.Convert.ToString(bill[column]).Trim();
        }

        private static string FormatRate(decimal rate)
        {
            // The format drops trailing zeros: 18 becomes "18", 12.50 becomes "12.5" and 0.25
            // stays "0.25".
            return rate.ToString("0.##", CultureInfo.CurrentCulture);
        }
    }
}
