/*
 * Validates journal rows read from a spreadsheet table, and supplies two small helpers for bills
 * and rate ledgers. Check groups table rows by their SL NO text and gathers every filled amount
 * slot from all rows in a group into one list of journal lines. Each problem found becomes a
 * RowProblem reported against the spreadsheet row of the group's first table row. Debit and credit
 * totals are compared only when every line has passed its own checks. BillReference matches rows
 * by exact bill number and party text, and RateLedgerName picks a ledger name from a typed name
 * and the row's tax rate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Checks journal rows before they are brought in:
    /// each line must be complete, and Debits must equal Credits.
    /// </summary>
    public static class JournalRowChecker
    {
        /// <summary>
        /// excelRows is indexed by table row position, so it needs an entry for each table row;
        /// each group reports against the entry of its first row. An empty table yields an empty
        /// list.
        /// </summary>
        public static List<RowProblem> Check(DataTable table, IList<int> excelRows)
        {
            var problems = new List<RowProblem>();
            foreach (List<int> rowIndexes in LineGroups(table))
            {
                DataRow first = table.Rows[rowIndexes.First()];
                // Lines from all rows of a group are pooled, so a bill spread over several rows is
                // balanced as a whole.
                List<JournalEntry> lines = rowIndexes.SelectMany(index => Lines(table.Rows[index])).ToList();
                problems.AddRange(LineProblems(first, lines)
                    .Select(problem => ProblemOn(first, excelRows[rowIndexes.First()], problem)));
            }
            return problems;
        }

        // A bill's journal lines are the rows that share the same SL NO.
        private static IEnumerable<List<int>> LineGroups(DataTable table)
        {
            // GroupBy keeps groups in order of first appearance, and the rows in a group need not
            // be adjacent. Rows with a blank or absent SL NO all fall into one group under the
            // empty string.
            return Enumerable.Range(0, table.Rows.Count)
                .GroupBy(index => Cell(table.Rows[index], "SL NO"))
                .Select(group => group.ToList());
        }

        private static IEnumerable<JournalEntry> Lines(DataRow row)
        {
            // A slot counts as a line only when its amount cell is non-blank. A ledger or side
            // without an amount is ignored, while an amount without a ledger still becomes a line
            // that LineIssue flags.
            for (int slot = 1; slot <= 20; slot++)
            {
                string amountText = Cell(row, JournalFields.AmountAt(slot));
                if (amountText.Length == 0)
                {
                    continue;
                }
                yield return new JournalEntry
                {
                    LedgerName = Cell(row, JournalFields.LedgerAt(slot)),
                    AmountText = amountText,
                    SideFlag = Cell(row, JournalFields.SideAt(slot)),
                };
            }
        }

        private static IEnumerable<string> LineProblems(DataRow firstRow, List<JournalEntry> lines)
        {
            // The date is read from the group's first row only, so dates on its later rows are not
            // checked.
            string dateProblem = BillRowChecker.FindDateProblem(Cell(firstRow, "Date"));
            if (dateProblem != null)
            {
                yield return dateProblem;
            }
            List<string> lineIssues = lines.SelectMany(LineIssue).ToList();
            foreach (string issue in lineIssues)
            {
                yield return issue;
            }
            if (lineIssues.Any())
            {
                yield break;               // lines are incomplete; no point totalling them
            }
            // This is reached only when every line has a ledger, a numeric amount and a valid
            // side. For example, 1000 Dr. and 900 Cr. give "Debits 1,000.00 and credits 900.00 do
            // not match (difference 100.00)"; the difference is negative when credits are larger.
            decimal debits = Total(lines, "Dr."), credits = Total(lines, "Cr.");
            if (debits != credits)
            {
                yield return "Debits " + Money(debits) + " and credits " + Money(credits) +
                    " do not match (difference " + Money(debits - credits) + ")";
            }
        }

        private static IEnumerable<string> LineIssue(JournalEntry line)
        {
            // Checks stop at the first failure, so each line gives at most one message, tested in
            // the order ledger, amount, side.
            if (line.LedgerName.Length == 0)
            {
                yield return "Ledger name is missing for amount " + line.AmountText;
                yield break;
            }
            decimal number;
            if (!JournalColumns.TryNumber(line.AmountText, out number))
            {
                yield return "Amount \"" + line.AmountText + "\" is not a number";
                yield break;
            }
            // The side must be exactly "Dr." or "Cr.", with the same case and trailing period,
            // because Total selects lines by those strings.
            if (line.SideFlag.Length == 0)
            {
                yield return "Dr or Cr is missing for amount " + line.AmountText;
            }
            else if (line.SideFlag != "Dr." && line.SideFlag != "Cr.")
            {
                yield return "\"" + line.SideFlag + "\" is not Dr or Cr";
            }
        }

        private static decimal Total(List<JournalEntry> lines, string sideFlag)
        {
            // Sum over no lines is 0, so a bill with lines on one side only is reported as a
            // mismatch against zero.
            return lines.Where(line => line.SideFlag == sideFlag).Sum(line => line.Amount);
        }

        /// <summary>
        /// N2 uses the current culture's separators and two decimal places.
        /// </summary>
        private static string Money(decimal amount) { return amount.ToString("N2"); }

        private static RowProblem ProblemOn(DataRow firstRow, int excelRow, string problem)
        {
            // PartyName is filled from the first ledger slot of the first row, and Gstin is left
            // empty.
            return new RowProblem
            {
                ExcelRow = excelRow,
                BillNumber = Cell(firstRow, "SL NO"),
                PartyName = Cell(firstRow, JournalFields.LedgerAt(1)),
                Gstin = string.Empty,
                Problem = problem,
            };
        }

        private static string Cell(DataRow row, string columnName)
        {
            // A column missing from the table reads as an empty string, so it behaves like a blank
            // cell.
            return RowSteps.Has(row, columnName) ? RowSteps.Text(row, columnName) : string.Empty;
        }
    }

    /// <summary>Identifies one bill by its number and party.</summary>
    public class BillReference
    {
        public string BillNumber { get; set; }
        public string PartyName { get; set; }
        /// <summary>
        /// For example, bill "12" and party "A" give the key "12|A".
        /// </summary>
        public string Key { get { return BillNumber + "|" + PartyName; } }

        public static BillReference Of(DataRow row)
        {
            // Unlike the checker's Cell helper, this reads both columns without first testing that
            // they exist.
            return new BillReference { BillNumber = RowSteps.Text(row, "SL NO"), PartyName = RowSteps.Text(row, "PARTY NAME") };
        }

        public static BillReference Of(RowProblem problem)
        {
            return new BillReference { BillNumber = problem.BillNumber, PartyName = problem.PartyName };
        }

        public bool IsSameBill(BillReference other)
        {
            // Both fields are compared as exact text, and a null reference is never the same bill.
            return other != null && BillNumber == other.BillNumber && PartyName == other.PartyName;
        }

        public bool Contains(DataRow row) { return IsSameBill(Of(row)); }
    }

    /// <summary>
    /// The ledger name for one row: the typed ledger name as it stands when it already
    /// mentions a rate, otherwise the base name for the row's rate.
    /// </summary>
    public static class RateLedgerName
    {
        /// <summary>
        /// One splitter instance is shared by every call to RateOf.
        /// </summary>
        private static readonly TaxSplitter Taxes = new TaxSplitter();

        public static string For(string ledgerName, DataRow row)
        {
            // A null name counts as empty, and surrounding spaces are trimmed before the checks.
            string typedName = (ledgerName ?? string.Empty).Trim();
            // An empty name, or one that already mentions a rate, is returned trimmed without
            // computing the row's rate.
            if (typedName.Length == 0 || TaxLedgerFinder.MentionsRate(typedName))
            {
                return typedName;
            }
            return LedgerMatcher.BaseNameForRate(typedName, RateOf(row));
        }

        /// <summary>The tax rate this row's taxable value is charged at.</summary>
        public static decimal RateOf(DataRow row)
        {
            decimal taxableValue = RowSteps.Number(row, "TAXABLE VALUE");
            return Taxes.Split(row, taxableValue, false).Rate;
        }
    }
}
