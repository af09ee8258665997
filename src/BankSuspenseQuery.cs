/*
 * Keeps the current view state (summary choice, selected cleared ledger and party, amount sort and
 * a clickable header sort) and turns it into a filter string and a sort string. BuildRowFilter and
 * BuildDetectedPartiesFilter each assemble a list of clauses, drop the empty ones and join the
 * rest with AND. The text for the search, amount, suspense and cleared clauses comes from
 * BankSuspenseQuickFilter. BuildSort gives the header sort priority over the amount sort. Every
 * order except a sort on SrNo itself ends with SrNo ascending as a tie-breaker.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class BankSuspenseQuery
    {
        public SummaryFilter SummaryFilter { get; set; }
        public string ClearedLedgerName { get; set; }
        public string PartyName { get; set; }
        public AmountSortOrder AmountSort { get; set; }

        public string HeaderSortColumn { get; private set; }
        public SortOrder HeaderSortOrder { get; private set; }
        /// <summary>
        /// A header sort is active only when a direction is set and a column is named. The
        /// constructor leaves HeaderSortOrder at its default value, None, and ClearHeaderSort
        /// resets both, so no header sort is active until ToggleHeaderSort runs.
        /// </summary>
        public bool IsHeaderSortActive
        {
            get { return HeaderSortOrder != SortOrder.None && !string.IsNullOrEmpty(HeaderSortColumn); }
        }

        public BankSuspenseQuery()
        {
            HeaderSortColumn = string.Empty;
        }

        /// <summary>
        /// A click on the same column while it is ascending flips it to descending. Every other
        /// case starts ascending, including a new column or the same column already descending.
        /// Example: Date gives ASC, a second Date gives DESC, and a third Date gives ASC again.
        /// </summary>
        public void ToggleHeaderSort(string columnName)
        {
            bool ascending = HeaderSortColumn == columnName && HeaderSortOrder == SortOrder.Ascending;
            HeaderSortColumn = columnName;
            HeaderSortOrder = ascending ? SortOrder.Descending : SortOrder.Ascending;
        }

        public void ClearHeaderSort()
        {
            HeaderSortColumn = string.Empty;
            HeaderSortOrder = SortOrder.None;
        }

        /// <summary>
        /// Clauses appear in a fixed order: voucher, then the text search against Amount 1, then
        /// the summary clauses, then the amount ranges. If every clause comes back empty, the join
        /// yields an empty string.
        /// </summary>
        public string BuildRowFilter(string voucherFilter, string searchText, IEnumerable<AmountRange> amountRanges, bool isAmountNumeric)
        {
            var clauses = new List<string>
            {
                BuildVoucherClause(voucherFilter),
                BankSuspenseQuickFilter.BuildSearchClause(searchText, "Amount 1", isAmountNumeric)
            };

            clauses.AddRange(BuildSummaryClauses());
            clauses.Add(BankSuspenseQuickFilter.BuildAmountClause(amountRanges, "Amount 1", isAmountNumeric));

            return string.Join(" AND ", clauses.Where(clause => !string.IsNullOrEmpty(clause)));
        }

        /// <summary>
        /// Unlike BuildRowFilter, this ignores the search text, SummaryFilter and PartyName. It
        /// always limits the result to suspense rows that have a detected party, so its result does
        /// not change with the summary choice.
        /// </summary>
        public string BuildDetectedPartiesFilter(string voucherFilter, IEnumerable<AmountRange> amountRanges, bool isAmountNumeric)
        {
            var clauses = new List<string>
            {
                BuildVoucherClause(voucherFilter),
                "[Party Detected] <> ''",
                BankSuspenseQuickFilter.BuildSuspenseRowClause(),
                BankSuspenseQuickFilter.BuildAmountClause(amountRanges, "Amount 1", isAmountNumeric)
            };

            return string.Join(" AND ", clauses.Where(clause => !string.IsNullOrEmpty(clause)));
        }

        /// <summary>
        /// A null filter or the literal All adds no clause. Any other value goes through
        /// BankSuspenseQuickFilter.EscapeLiteralValue before it is wrapped in single quotes.
        /// </summary>
        private static string BuildVoucherClause(string voucherFilter)
        {
            if (voucherFilter == null || voucherFilter == "All")
                return string.Empty;

            return "[Voucher Select] = '" + BankSuspenseQuickFilter.EscapeLiteralValue(voucherFilter) + "'";
        }

        /// <summary>
        /// PartyDetected narrows to suspense rows with a detected party that equal PartyName.
        /// Pending narrows to suspense rows only. Cleared narrows to cleared rows in
        /// ClearedLedgerName. Any other value adds no clause.
        /// </summary>
        private IEnumerable<string> BuildSummaryClauses()
        {
            switch (SummaryFilter)
            {
                case SummaryFilter.PartyDetected:
                    return new[]
                    {
                        "[Party Detected] <> ''",
                        BankSuspenseQuickFilter.BuildSuspenseRowClause(),
                        BankSuspenseQuickFilter.BuildPartyEqualsClause(PartyName)
                    };
                case SummaryFilter.Pending:
                    return new[] { BankSuspenseQuickFilter.BuildSuspenseRowClause() };
                case SummaryFilter.Cleared:
                    return new[]
                    {
                        BankSuspenseQuickFilter.BuildClearedRowClause(),
                        BankSuspenseQuickFilter.BuildLedgerEqualsClause(ClearedLedgerName)
                    };
                default:
                    return Enumerable.Empty<string>();
            }
        }

        /// <summary>
        /// When canSortByAmount is false, a requested amount sort is skipped and control falls
        /// through to the party order or the plain SrNo order.
        /// </summary>
        public string BuildSort(bool canSortByAmount)
        {
            if (IsHeaderSortActive)
                return BuildHeaderSort();

            if (AmountSort == AmountSortOrder.HighToLow && canSortByAmount)
                return "[AmountSortKey] DESC, [SrNo] ASC";

            if (AmountSort == AmountSortOrder.LowToHigh && canSortByAmount)
                return "[AmountSortKey] ASC, [SrNo] ASC";

            if (SummaryFilter == SummaryFilter.PartyDetected)
                return "[Party Detected] ASC, [SrNo] ASC";

            return "[SrNo] ASC";
        }

        /// <summary>
        /// The column name is placed between brackets as given. Example: column Party Detected
        /// sorted descending yields [Party Detected] DESC, [SrNo] ASC.
        /// </summary>
        private string BuildHeaderSort()
        {
            string direction = HeaderSortOrder == SortOrder.Descending ? "DESC" : "ASC";
            string primary = "[" + HeaderSortColumn + "] " + direction;

            if (HeaderSortColumn == "SrNo")
                return primary;

            return primary + ", [SrNo] ASC";
        }
    }
}
