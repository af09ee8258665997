using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace ExcelToTally
{
    /// <summary>
    /// Decides what each column of an invoice line item is - either taxable amount or one of
    /// the CGST/SGST/IGST/Cess columns of a rate group - from the column names alone.
    ///
    /// It works in one pass down the columns. A taxable column opens a group, and every tax
    /// column after it whose rate fits belongs to that group until the next one starts. Tax
    /// columns that come before any group wait for the next taxable column. Columns that still
    /// match no group are listed rather than silently dropped.
    /// </summary>
    public static class RateColumnReader
    {
        private enum TaxColumnKind
        {
            Other = 0,
            Taxable = 1,
            Cgst = 2,
            Sgst = 3,
            Igst = 4,
            Cess = 5,
            Ignore = 6,
            UnratedTax = 7
        }

        /// <summary>CGST and SGST each carry half of the group's rate.</summary>
        private const decimal halfRateDivisor = 2m;

        /// <summary>
        /// An exempt group has rate 0. It needs no tax column, so it is kept even without one.
        /// </summary>
        private const decimal taxExemptRate = 0m;

        /// <summary>Words that only a taxable-value column carries.</summary>
        private static readonly string[] taxWordsOfTaxableColumn = { "PURCHASE", "SALE", "TAXABLE", "VALUE" };

        /// <summary>
        /// Words that mark a tax column whose name carries no rate. Such a column cannot be
        /// placed in a group, so it closes the open one.
        /// </summary>
        private static readonly string[] taxWords =
            { "CGST", "SGST", "IGST", "UTGST", "CESS", "TOTALTAX", "TAXAMOUNT", "GSTAMOUNT", "TOTALGST" };

        /// <summary>
        /// Reads a rate from a column name: '18%', '18.00 %' and '18-00%' all read as 18.
        /// </summary>
        private static readonly Regex rateInColumnName = new Regex(@"(\d+(?:[.\-]\d{1,2})?)\s*%");

        /// <summary>
        /// Reads the columns of an invoice line item.
        /// </summary>
        public static RateColumnLayout Read(IEnumerable<string> columnNames)
        {
            // No columns are forced to taxable.
            return Read(columnNames, new List<string>());
        }

        /// <summary>
        /// Reads the columns of an item row. A named column is read as a taxable column unless
        /// its name marks it as a plain non-tax column.
        /// </summary>
        public static RateColumnLayout Read(IEnumerable<string> columnNames, List<string> columnsReadAsTaxable)
        {
            RateColumnLayout layout = new RateColumnLayout();
            List<string> pending = new List<string>();

            // null when there is no open group; a column that is neither taxable nor a rated
            // tax column closes the group.
            RateColumnGroup current = null;

            // Blank headers are skipped and leave the open group as it is.
            foreach (string name in columnNames.Where(n => !string.IsNullOrWhiteSpace(n)))
            {
                decimal rateInName;
                TaxColumnKind kind = ClassifyColumn(name, out rateInName);
                // A name the caller lists is forced to taxable only when its words already mark it
                // as something other than a plain column; a listed Other column stays Other.
                if (kind != TaxColumnKind.Other && columnsReadAsTaxable.Contains(name))
                    kind = TaxColumnKind.Taxable;

                // Rated totals are dropped without being reported and leave the open group open,
                // so tax columns after them can still join it.
                if (kind == TaxColumnKind.Ignore)
                    continue;

                // An unrated tax column cannot be tied to a rate, so like a plain column it
                // reports everything pending and closes the open group. Only a plain column is
                // listed in OtherColumns.
                if (kind == TaxColumnKind.Other || kind == TaxColumnKind.UnratedTax)
                {
                    if (kind == TaxColumnKind.Other)
                        layout.OtherColumns.Add(name);
                    AssignUnmatched(layout, pending);
                    current = null;
                }
                else if (kind == TaxColumnKind.Taxable)
                {
                    current = new RateColumnGroup(name, rateInName);
                    layout.Groups.Add(current);
                    // Pending columns are resolved only against the first taxable column after
                    // them; those that do not fit are reported at once, not carried to later
                    // groups.
                    ResolveUnmatched(current, pending, layout);
                }
                else if (!TryAssignTo(current, kind, rateInName, name))
                {
                    pending.Add(name);
                }
            }

            // Tax columns still pending at the end had no taxable column after them and are
            // reported.
            AssignUnmatched(layout, pending);
            // This runs after all columns are read, because a group can still gain tax columns up
            // to the point where it is closed.
            RemoveGroupsWithoutTaxColumns(layout);
            return layout;
        }

        private static void ResolveUnmatched(RateColumnGroup group, List<string> pending, RateColumnLayout layout)
        {
            // Tax columns that came before this group are tried against it; any that do not
            // fit are reported.
            foreach (string name in pending)
            {
                decimal rateInName;
                TaxColumnKind kind = ClassifyColumn(name, out rateInName);
                // Pending columns are checked without the local / inter-state rule that
                // TryAssignTo applies, so a pending IGST column can still join a group that
                // already has CGST.
                if (!TryAssignPending(group, kind, rateInName, name))
                    layout.UnmatchedColumns.Add(name);
            }
            pending.Clear();
        }

        private static void AssignUnmatched(RateColumnLayout layout, List<string> pending)
        {
            // A column with no group is not silently dropped - it is reported.
            layout.UnmatchedColumns.AddRange(pending);
            pending.Clear();
        }

        /// <summary>
        /// Finds pairs of neighbouring columns where the first could not be matched to a group
        /// and both are the same kind of tax column at the same rate, so the names alone cannot
        /// tell which of them is which.
        /// </summary>
        public static List<TaxableLookalike> FindTaxableLookalikes(List<string> columnNames, RateColumnLayout layout)
        {
            List<TaxableLookalike> lookalikes = new List<TaxableLookalike>();

            List<string> nonBlank = columnNames.Where(n => !string.IsNullOrWhiteSpace(n)).ToList();
            // Count - 1 stops one short of the end so that i + 1 stays in range; fewer than two
            // names gives no pairs.
            for (int i = 0; i < nonBlank.Count - 1; i++)
            {
                string taxable = nonBlank[i];
                string tax = nonBlank[i + 1];

                // Only a first column that was left unmatched is considered. If two neighbours are
                // the same tax kind at the same rate, one of them may really be the taxable value.
                if (!layout.UnmatchedColumns.Contains(taxable))
                    continue;

                decimal rateInTaxable;
                decimal rateInTax;
                TaxColumnKind taxableKind = ClassifyColumn(taxable, out rateInTaxable);
                TaxColumnKind taxKind = ClassifyColumn(tax, out rateInTax);

                // Taxable and plain columns cannot be lookalikes; ignored totals and unrated tax
                // columns can pair if their kinds and rates are equal.
                if (taxableKind == TaxColumnKind.Other || taxableKind == TaxColumnKind.Taxable
                    || taxKind != taxableKind || rateInTaxable != rateInTax)
                    continue;

                lookalikes.Add(new TaxableLookalike(taxable, tax, rateInTaxable));
            }

            return lookalikes;
        }

        /// <summary>
        /// Reads one column name. A name without a rate is classified on its words alone; a
        /// name with a rate is a taxable column, one of the tax columns, or a total to leave out.
        /// </summary>
        private static TaxColumnKind ClassifyColumn(string name, out decimal rateInName)
        {
            rateInName = 0m;
            string upper = name.ToUpperInvariant();

            if (!TryReadRateFromName(name, out rateInName))
                return ClassifyWords(upper);

            // Taxable words are checked before tax names, so a name such as 'Taxable Value 18%' is
            // never read as a tax column even if it also names a tax.
            if (taxWordsOfTaxableColumn.Any(upper.Contains))
                return TaxColumnKind.Taxable;

            // IGST is checked before CGST and SGST. Because of this order, a name carrying both is
            // always read as IGST.
            if (upper.Contains("IGST"))
                return TaxColumnKind.Igst;

            if (upper.Contains("CGST"))
                return TaxColumnKind.Cgst;

            if (upper.Contains("SGST") || upper.Contains("UTGST"))
                return TaxColumnKind.Sgst;

            if (upper.Contains("CESS"))
                return TaxColumnKind.Cess;

            // A rated name that is not a tax and holds TOTAL is a total, to be ignored; any other
            // rated name falls through to taxable.
            if (upper.Contains("TOTAL"))
                return TaxColumnKind.Ignore;

            return TaxColumnKind.Taxable;
        }

        /// <summary>
        /// Classifies a column that carries no rate, on its words alone. An exempt column is
        /// taxable; a column naming a tax is a tax column without a rate; anything else is a
        /// plain non-tax column.
        /// </summary>
        private static TaxColumnKind ClassifyWords(string upper)
        {
            // An exempt column has no rate in its name, so it opens a group at rate 0, which is
            // kept without tax columns.
            if (upper.Contains("EXEMPT"))
                return TaxColumnKind.Taxable;

            // Spaces and punctuation are stripped first, so 'Tax Amount' and 'GST-Amount' match
            // TAXAMOUNT and GSTAMOUNT.
            string letters = new string(upper.Where(char.IsLetter).ToArray());

            if (taxWords.Any(letters.Contains))
                return TaxColumnKind.UnratedTax;

            return TaxColumnKind.Other;
        }

        /// <summary>
        /// The rate printed in a column name - '5%', '12 %', '6.50%', '18-00%'.
        /// </summary>
        private static bool TryReadRateFromName(string name, out decimal rate)
        {
            rate = 0m;
            Match match = rateInColumnName.Match(name);
            if (!match.Success)
                return false;

            // A hyphen stands for the decimal point, so '18-00%' parses as 18.00 and '6-5%' as
            // 6.5. Invariant culture keeps a comma-decimal locale from misreading the dot.
            return decimal.TryParse(match.Groups[1].Value.Replace("-", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out rate);
        }

        /// <summary>
        /// Places a tax column that waited for a group into that group, if its rate fits.
        /// </summary>
        private static bool TryAssignPending(RateColumnGroup group, TaxColumnKind kind, decimal rate, string name)
        {
            // Example: a group at 18 takes CGST and SGST columns at 9 each. The comparison is
            // exact, so 9.00 matches but 9.01 does not.
            bool isHalfRate = rate == group.Rate / halfRateDivisor;
            if (kind == TaxColumnKind.Cgst && group.CgstColumn == null && isHalfRate)
                group.CgstColumn = name;
            else if (kind == TaxColumnKind.Sgst && group.SgstColumn == null && isHalfRate)
                group.SgstColumn = name;
            else if (kind == TaxColumnKind.Igst && group.IgstColumn == null && rate == group.Rate)
                group.IgstColumn = name;
            else if (kind == TaxColumnKind.Cess && group.CessColumn == null)
                group.CessColumn = name;
            else
                return false;

            return true;
        }

        /// <summary>
        /// Places a tax column into the open group, if there is one and its rate fits. An
        /// inter-state group takes no CGST/SGST and a local group takes no IGST.
        /// </summary>
        private static bool TryAssignTo(RateColumnGroup group, TaxColumnKind kind, decimal rate, string name)
        {
            // With no open group a tax column cannot be placed now; the caller keeps it pending
            // for the next taxable column.
            if (group == null)
                return false;

            bool isHalfRate = rate == group.Rate / halfRateDivisor;
            if (kind == TaxColumnKind.Cgst && group.CgstColumn == null && !group.IsInterState && isHalfRate)
                group.CgstColumn = name;
            else if (kind == TaxColumnKind.Sgst && group.SgstColumn == null && !group.IsInterState && isHalfRate)
                group.SgstColumn = name;
            else if (kind == TaxColumnKind.Igst && group.IgstColumn == null && !group.IsLocal && rate == group.Rate)
                group.IgstColumn = name;
            else if (kind == TaxColumnKind.Cess && group.CessColumn == null)
                group.CessColumn = name;
            else
                return false;

            return true;
        }

        private static void RemoveGroupsWithoutTaxColumns(RateColumnLayout layout)
        {
            // A group with a rate but no tax column is not a group; its taxable column is reported.
            foreach (RateColumnGroup group in layout.Groups.Where(g => !g.HasTaxColumn && g.Rate > taxExemptRate).ToList())
            {
                layout.Groups.Remove(group);
                layout.UnmatchedColumns.Add(group.TaxableColumn);
            }
        }
    }

    /// <summary>
    /// The outcome of reading a finance sheet's columns.
    /// </summary>
    public class SheetConversion
    {
        private SheetConversion(DataTable sheet)
        {
            Sheet = sheet;
            Summary = string.Empty;
            UnclearColumns = new List<string>();
            TaxableLookalikes = new List<TaxableLookalike>();
        }

        /// <summary>
        /// The sheet the conversion refers to.
        /// </summary>
        public DataTable Sheet { get; private set; }

        /// <summary>
        /// True when the sheet was rewritten.
        /// </summary>
        public bool IsConverted { get; private set; }

        /// <summary>
        /// True when the sheet is held for the operator to choose rather than rewritten.
        /// </summary>
        public bool NeedsChoice { get; private set; }

        public string Summary { get; private set; }

        /// <summary>
        /// Columns whose meaning could not be settled. The operator picks.
        /// </summary>
        public List<string> UnclearColumns { get; private set; }

        /// <summary>
        /// Pairs of neighbouring columns whose names cannot tell which of them is which.
        /// </summary>
        public List<TaxableLookalike> TaxableLookalikes { get; private set; }

        /// <summary>
        /// True when the sheet's amounts, not only the column names, show the lookalikes.
        /// </summary>
        public bool IsLookalikeProvenByAmounts { get; private set; }

        public static SheetConversion Unchanged(DataTable sheet)
        {
            return new SheetConversion(sheet);
        }

        public static SheetConversion Converted(DataTable sheet, string summary)
        {
            // Only a converted sheet carries a summary; the other outcomes keep an empty one.
            return new SheetConversion(sheet) { IsConverted = true, Summary = summary };
        }

        public static SheetConversion WaitingForChoice(DataTable sheet, List<string> unclearColumns,
            List<TaxableLookalike> lookalikes, bool isProvenByAmounts)
        {
            // The lists passed in are stored as given, without being copied.
            return new SheetConversion(sheet)
            {
                NeedsChoice = true,
                UnclearColumns = unclearColumns,
                TaxableLookalikes = lookalikes,
                IsLookalikeProvenByAmounts = isProvenByAmounts
            };
        }
    }
}
