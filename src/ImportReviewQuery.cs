/*
 * Produces a DataTable row-filter expression for the import review grid. It combines a focus
 * clause, which limits rows to one of three bill lists, with a search clause built by
 * BankSuspenseQuickFilter from the typed text. The constructor cuts the default columns and prefix
 * map down to columns the table has before handing them on. Focus can change between calls, and
 * each BuildRowFilter call reads it afresh.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Builds the grid's row filter and which columns its quick filters search.
    /// Only the listed columns that the grid has are searched.
    /// </summary>
    public class ImportReviewQuery
    {
        private static readonly string[] Columns =
        {
            "PARTY NAME",
            "SL NO",
            VoucherFields.Ledger(2),
            "GSTIN",
            "Narration"
        };

        /// <summary>
        /// GST RATE is reachable only through its prefix here, since it is absent from Columns.
        /// </summary>
        private static readonly Dictionary<string, string> Prefixes =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "party:", "PARTY NAME" },
                { "bill:", "SL NO" },
                { "ledger:", VoucherFields.Ledger(2) },
                { "gstin:", "GSTIN" },
                { "rate:", "GST RATE" }
            };

        private readonly SearchColumns fields;
        /// <summary>
        /// The three lists are kept by reference, so later changes the caller makes to them show up
        /// in the next filter built.
        /// </summary>
        private readonly List<BillReference> reverseChargeBills;
        private readonly List<BillReference> notMatchingBills;
        private readonly List<BillReference> renamedPartyBills;

        private ReviewFocus focus;

        public ImportReviewQuery(
            DataTable table,
            List<BillReference> reverseChargeBills,
            List<BillReference> notMatchingBills,
            List<BillReference> renamedPartyBills)
        {
            this.reverseChargeBills = reverseChargeBills;
            this.notMatchingBills = notMatchingBills;
            this.renamedPartyBills = renamedPartyBills;
            fields = new SearchColumns
            {
                DefaultColumns = Columns.Where(table.Columns.Contains).ToList(),
                Prefixes = Prefixes
                    .Where(prefix => table.Columns.Contains(prefix.Value))
                    .ToDictionary(prefix => prefix.Key, prefix => prefix.Value),
                AmountColumn = VoucherFields.AmountAt(2),
                IsAmountNumeric = false
            };
        }

        public ReviewFocus Focus
        {
            get => focus;
            set => focus = value;
        }

        /// <summary>Joins the focus clause and the search clause, leaving out whichever is empty.</summary>
        public string BuildRowFilter(string searchText)
        {
            var clauses = new[]
            {
                FocusClause(),
                BankSuspenseQuickFilter.BuildSearchClause(searchText, fields)
            };

            // Empty clauses are dropped, so with no focus and blank search text the result is an
            // empty string.
            return string.Join(" AND ", clauses.Where(clause => !string.IsNullOrEmpty(clause)));
        }

        private string FocusClause()
        {
            switch (Focus)
            {
                case ReviewFocus.ReverseCharge:
                    return BillMembershipClause(reverseChargeBills);

                case ReviewFocus.NotMatchingInvoice:
                    return BillMembershipClause(notMatchingBills);

                case ReviewFocus.NameFromTally:
                    return BillMembershipClause(renamedPartyBills);

                // Any other focus value adds no restriction.
                default:
                    return string.Empty;
            }
        }

        private static string BillMembershipClause(List<BillReference> bills)
        {
            // An always-false expression makes a focus with no bills show no rows rather than
            // every row.
            if (!bills.Any())
                return "1 = 0";

            // A row matches only when both bill number and party equal one listed bill; bill 12 of
            // party A gives "(([SL NO] = '12' AND [PARTY NAME] = 'A'))".
            return "(" + string.Join(" OR ", bills.Select(bill =>
                "([SL NO] = '" + BankSuspenseQuickFilter.EscapeLiteralValue(bill.BillNumber) +
                "' AND [PARTY NAME] = '" + BankSuspenseQuickFilter.EscapeLiteralValue(bill.PartyName) +
                "')")) + ")";
        }
    }
}
