using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Looks at the bills and items that have been worked out into columns,
    /// and decides which of them would Tally reject with the current settings.
    /// Each rejected bill or item is returned with the plain reason for it.
    /// </summary>
    public static class BillRowChecker
    {
        // The bill columns. Any row that fills even one of these in is a bill row.
        private static readonly string[] SheetColumns = new string[]
        {
            "SL NO", "PARTY NAME", "GSTIN", "Date"
        };

        /// <summary>
        /// Returns the bills and items in the table that Tally would reject.
        /// Each table row equals one Excel row; <paramref name="excelRows"/>
        /// holds the Excel number for each table row, for the coder to see.
        /// When <paramref name="hasInvoiceValue"/> is false the bills carry
        /// no invoice value of their own, and that is not a fault.
        /// </summary>
        public static List<RowProblem> Check(DataTable table,
            IList<int> excelRows, bool hasInvoiceValue)
        {
            List<RowProblem> problems = new List<RowProblem>();

            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];

                // A row with nothing in any of the bill columns is not a bill.
                if (!IsBillRow(row))
                    continue;

                // excelRows is indexed by table row, so it must have at least as many entries as
                // the table has rows, in the same order.
                problems.AddRange(FindBillProblems(row)
                    .Select(problem => MakeProblem(row, excelRows[i], problem)));
            }

            // Bills with a bad invoice value or more than one GST number.
            problems.AddRange(FindMismatchedBills(table, excelRows, hasInvoiceValue));

            // Bill problems are found per row first and per bill group after, so this sort is what
            // puts every problem back in spreadsheet order. OrderBy is stable, so problems on the
            // same row keep the order they were found in.
            return problems.OrderBy(problem => problem.ExcelRow).ToList();
        }

        /// <summary>
        /// Returns the items in the table that Tally would reject.
        /// A problem with a bill is not repeated against its items.
        /// </summary>
        public static List<RowProblem> CheckItems(DataTable table,
            IList<int> excelRows)
        {
            List<RowProblem> problems = new List<RowProblem>();

            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];

                // The same bill-row rule as Check, so items on rows with no bill column filled in
                // are skipped.
                if (!IsBillRow(row))
                    continue;

                problems.AddRange(FindItemProblems(row)
                    .Select(problem => MakeProblem(row, excelRows[i], problem)));
            }

            return problems;
        }

        /// <summary>Every fault with the bill on this row.</summary>
        private static IEnumerable<string> FindBillProblems(DataRow row)
        {
            if (Text(row, "SL NO").Length == 0)
                yield return "Bill number is missing";

            if (Text(row, "PARTY NAME").Length == 0)
                yield return "Party name is missing";

            string dateProblem = FindDateProblem(Text(row, "Date"));
            if (dateProblem != null)
                yield return dateProblem;

            string taxableProblem = FindAmountProblem(
                Text(row, "TAXABLE VALUE"), "Taxable value");
            if (taxableProblem != null)
                yield return taxableProblem;

            string gstProblem = FindGstinProblem(Gstin(row));
            if (gstProblem != null)
                yield return gstProblem;
        }

        /// <summary>Every fault with the item on this row.</summary>
        private static IEnumerable<string> FindItemProblems(DataRow row)
        {
            if (Text(row, "ITEM NAME").Length == 0)
                yield return "Item name is missing";

            string qtyProblem = FindAmountProblem(Text(row, "QTY"), "Quantity");
            if (qtyProblem != null)
                yield return qtyProblem;
        }

        /// <summary>True when the row has content in any of the bill columns.</summary>
        private static bool IsBillRow(DataRow row)
        {
            // One filled bill column is enough. A row with only a date still counts as a bill and
            // will be reported for a missing bill number and party name.
            return SheetColumns.Any(column => Text(row, column).Length > 0);
        }

        /// <summary>
        /// Every bill whose invoice value would be refused, and every bill
        /// whose rows carry more than one GST number. Bills without an
        /// invoice value of their own are not checked for one.
        /// </summary>
        private static IEnumerable<RowProblem> FindMismatchedBills(
            DataTable table, IList<int> excelRows, bool hasInvoiceValue)
        {
            foreach (List<int> group in BillGroups(table))
            {
                int first = group.First();
                DataRow row = table.Rows[first];

                // The invoice value is read only from the first row of the bill. A bill spread
                // over several rows is checked once, not once per row.
                string billProblem = hasInvoiceValue
                    ? FindAmountProblem(Text(row, "TOTAL"), "Invoice value")
                    : null;
                if (billProblem != null)
                    yield return MakeProblem(row, excelRows[first], billProblem);

                // A bill cannot hold two parties, so more than one GST number
                // must have got in by mistake (a mis-typed SL NO).
                List<string> gstins = group.Select(index => Gstin(table.Rows[index]))
                    .Where(gst => gst.Length > 0).Distinct().ToList();

                if (gstins.Count > 1)
                {
                    yield return MakeProblem(row, excelRows[first],
                        "This bill has more than one GST number: " +
                        string.Join(", ", gstins));
                }
            }
        }

        /// <summary>
        /// The indexes of the rows that carry a bill number, grouped by bill
        /// number and party name.
        /// </summary>
        private static IEnumerable<List<int>> BillGroups(DataTable table)
        {
            // Only rows with a bill number are grouped, so a row that has just a party name or a
            // date still gets its own problems but joins no bill. Rows with the same bill number
            // and different party names fall into different groups.
            return Enumerable.Range(0, table.Rows.Count)
                .Where(index => Text(table.Rows[index], "SL NO").Length > 0)
                .GroupBy(index => BillKey(table.Rows[index]))
                .Select(group => group.ToList());
        }

        /// <summary>The key that identifies the bill on this row.</summary>
        private static string BillKey(DataRow row)
        {
            return new BillReference
            {
                BillNumber = Text(row, "SL NO"),
                PartyName = Text(row, "PARTY NAME")
            }.Key;
        }

        /// <summary>
        /// Why a bill date would be refused, or null when it is a plausible one.
        /// </summary>
        public static string FindDateProblem(string date)
        {
            if (date.Length == 0)
                return "Bill date is missing";

            DateTime parsed;
            if (!DateHelper.TryReadDate(date, out parsed))
                return "Bill date \"" + date + "\" is not a date";

            // Parseable is not the same as plausible.
            if (!IsPlausibleBillDate(parsed))
                return "Bill date \"" + date +
                    "\" is not a real bill date. Check the day, month and year";

            return null;
        }

        /// <summary>
        /// A bill date worth keeping: in the year 2000 or later, and no later
        /// than a year from today (a bill dated a little ahead happens).
        /// </summary>
        private static bool IsPlausibleBillDate(DateTime date)
        {
            // The upper limit moves with today's date. A date that passes today can fail on a
            // later run only if it is more than a year ahead at that time. For example, on 10
            // March 2025 the last accepted date is 10 March 2026.
            return date.Year >= 2000 && date <= DateTime.Today.AddYears(1);
        }

        /// <summary>
        /// Why a typed GST number looks wrong, or null when it looks right
        /// or is empty.
        /// </summary>
        private static string FindGstinProblem(string cleaned)
        {
            // A missing GST number is not a fault, since a bill may be to a party without one.
            // Only a typed one is checked.
            if (cleaned.Length == 0)
                return null;

            switch (StateManager.FindGSTINProblem(cleaned))
            {
                case GstinProblem.WrongFormat:
                    return "GST number is not in the right format. It must be 15 " +
                        "characters, like 27ABCDE1234F1Z5";

                case GstinProblem.UnknownStateCode:
                    // The format check has already passed here, so the number is long enough to
                    // take its first two characters.
                    return "GST number starts with \"" + cleaned.Substring(0, 2) +
                        "\", which is not a state code";

                case GstinProblem.WrongCheckDigit:
                    return "GST number has a typing mistake: its last character does not match the rest";

                default:
                    return null;
            }
        }

        /// <summary>
        /// Why an amount would be refused, or null when it is a usable one:
        /// it must be present, a number, and not zero.
        /// </summary>
        public static string FindAmountProblem(string amount, string label)
        {
            if (amount.Length == 0)
                return label + " is missing";

            decimal value;
            // decimal.TryParse uses the current culture, so the thousands and decimal marks
            // accepted depend on the machine's settings.
            if (!decimal.TryParse(amount, out value))
                return label + " \"" + amount + "\" is not a number";

            // Only zero is refused. A negative amount passes this check.
            if (value == 0)
                return label + " is zero";

            return null;
        }

        /// <summary>The GSTIN typed on this row, tidied up.</summary>
        private static string Gstin(DataRow row)
        {
            return StateManager.CleanGSTIN(Text(row, "GSTIN"));
        }

        /// <summary>The text of a cell, or an empty string when the cell is missing.</summary>
        private static string Text(DataRow row, string column)
        {
            // A table without one of the named columns is read as if that cell were empty. A
            // missing column therefore shows up as "missing" on every row, not as an error.
            if (!RowSteps.Has(row, column))
                return string.Empty;

            return RowSteps.Text(row, column);
        }

        private static RowProblem MakeProblem(DataRow row, int excelRow, string problem)
        {
            return new RowProblem
            {
                ExcelRow = excelRow,
                BillNumber = Text(row, "SL NO"),
                PartyName = Text(row, "PARTY NAME"),
                Gstin = Gstin(row),
                Problem = problem
            };
        }
    }
}
