/*
 * Holds what RateColumnReader works out from column names: a RateColumnGroup ties one taxable
 * column and its rate to its CGST, SGST, IGST and cess column names, RateColumnLayout gathers the
 * groups together with the leftover columns, and TaxableLookalike records a neighbouring pair of
 * columns sharing a tax kind and rate.
 */
using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// One taxable column plus the tax columns that belong to its rate.
    /// </summary>
    public class RateColumnGroup
    {
        public RateColumnGroup(string taxableColumn, decimal rate)
        {
            TaxableColumn = taxableColumn;
            Rate = rate;
        }

        public string TaxableColumn { get; private set; }
        public decimal Rate { get; private set; }

        public string CgstColumn { get; set; }
        public string SgstColumn { get; set; }
        public string IgstColumn { get; set; }
        public string CessColumn { get; set; }

        public bool IsInterState { get { return IgstColumn != null; } }
        public bool IsLocal { get { return CgstColumn != null || SgstColumn != null; } }
        /// <summary>
        /// Each flag is only a null check on the column names, so a cess column alone makes
        /// HasTaxColumn true.
        /// </summary>
        public bool HasTaxColumn { get { return IsLocal || IsInterState || CessColumn != null; } }

        public IEnumerable<string> AmountColumns
        {
            get
            {
                // Names come out in the order taxable, CGST, SGST, IGST, cess with unset ones
                // skipped; a group with only an IGST column yields two names.
                return new[] { TaxableColumn, CgstColumn, SgstColumn, IgstColumn, CessColumn }
                    .Where(column => column != null);
            }
        }
    }

    public class RateColumnLayout
    {
        public RateColumnLayout()
        {
            // The lists are created here and the setters are private, so callers can add to them
            // without null checks.
            Groups = new List<RateColumnGroup>();
            UnmatchedColumns = new List<string>();
            OtherColumns = new List<string>();
        }

        public List<RateColumnGroup> Groups { get; private set; }
        public List<string> UnmatchedColumns { get; private set; }
        public List<string> OtherColumns { get; private set; }
    }

    /// <summary>
    /// A taxable-shaped column that is not a GST rate column.
    /// </summary>
    public class TaxableLookalike
    {
        public TaxableLookalike(string column, string taxColumn, decimal rate)
        {
            Column = column;
            TaxColumn = taxColumn;
            Rate = rate;
        }

        public string Column { get; private set; }
        public string TaxColumn { get; private set; }
        public decimal Rate { get; private set; }
    }
}
