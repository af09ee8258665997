using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;

namespace ExcelToTally
{
    /// <summary>
    /// Reads the transactions of a bank statement PDF into a table with the columns Date,
    /// Description, Reference No, Debit and Credit. A transaction is a line that starts with a
    /// date; lines below it without a date or an amount continue its description. The amounts
    /// of a line are placed under the Debit, Credit or Balance heading they sit nearest to; a
    /// statement without such headings is read by the change in the running balance.
    /// </summary>
    public static class BankStatementPdfReader
    {
        private static readonly Regex AmountPattern = new Regex(@"^\(?-?[\d,]*\d\.\d{2}\)?$");
        private static readonly Regex DatePattern = new Regex(@"^\d{1,2}[-/.][A-Za-z0-9]{2,3}[-/.]\d{2,4}$");

        /// <summary>One word of a line and the horizontal centre of the place it is printed.</summary>
        public class Word
        {
            public Word(string text, double center)
            {
                Text = text;
                Center = center;
            }

            public string Text { get; }
            public double Center { get; }
        }

        /// <summary>Reads every page of the PDF at <paramref name="path"/>.</summary>
        public static DataTable Read(string path)
        {
            var lines = new List<List<Word>>();
            using (PdfDocument document = PdfDocument.Open(path))
            {
                foreach (Page page in document.GetPages())
                    lines.AddRange(ReadLines(page));
            }
            return Parse(lines);
        }

        /// <summary>Groups a page's words into lines, top to bottom and left to right.</summary>
        private static IEnumerable<List<Word>> ReadLines(Page page)
        {
            // Words whose baselines lie within 3 points of each other are on one line.
            return page.GetWords()
                .GroupBy(word => Math.Round(word.BoundingBox.Bottom / 3))
                .OrderByDescending(line => line.Key)
                .Select(line => line.OrderBy(word => word.BoundingBox.Left)
                    .Select(word => new Word(word.Text, word.BoundingBox.Centroid.X))
                    .ToList());
        }

        /// <summary>Turns the lines of a statement into its transactions.</summary>
        public static DataTable Parse(IEnumerable<List<Word>> lines)
        {
            DataTable table = new DataTable { Columns = { "Date", "Description", "Reference No", "Debit", "Credit" } };
            Dictionary<string, double> headings = null;
            DataRow current = null;
            decimal? balance = null;

            foreach (List<Word> line in lines.Where(line => line.Count > 0))
            {
                if (headings == null && TryReadHeadings(line, out Dictionary<string, double> found))
                {
                    headings = found;
                    continue;
                }

                if (!IsDate(line[0].Text, out DateTime date))
                {
                    // Text in the description column under a transaction continues its description.
                    if (current != null && !line.Any(word => IsAmount(word.Text)) && IsUnderDescription(line[0], headings))
                        current["Description"] = (current["Description"] + " " + string.Join(" ", line.Select(word => word.Text))).Trim();
                    else
                        current = null;
                    continue;
                }

                current = AddTransaction(table, line, date, headings, ref balance);
            }

            return table;
        }

        private static DataRow AddTransaction(DataTable table, List<Word> line, DateTime date, Dictionary<string, double> headings, ref decimal? balance)
        {
            var description = new List<string>();
            var reference = new List<string>();
            decimal debit = 0, credit = 0;
            decimal? newBalance = null;
            var amounts = new List<Word>();

            // A second date next to the first is the value date.
            foreach (Word word in line.Skip(line.Count > 1 && IsDate(line[1].Text, out _) ? 2 : 1))
            {
                if (IsAmount(word.Text))
                    amounts.Add(word);
                else if (headings != null && headings.ContainsKey("reference") && Nearest(word, headings, "description", "reference") == "reference")
                    reference.Add(word.Text);
                else if (!IsDirectionMark(word.Text))
                    description.Add(word.Text);
            }

            if (headings != null && headings.ContainsKey("debit") && headings.ContainsKey("credit"))
            {
                foreach (Word amount in amounts)
                {
                    switch (Nearest(amount, headings, "debit", "credit", "balance"))
                    {
                        case "debit": debit = ParseAmount(amount.Text); break;
                        case "credit": credit = ParseAmount(amount.Text); break;
                        default: newBalance = ParseAmount(amount.Text); break;
                    }
                }
            }
            else if (amounts.Count > 0)
            {
                // Without headings the last of two amounts is the balance, and the balance's
                // change (or a Cr mark) tells a credit from a debit.
                decimal value = ParseAmount(amounts[0].Text);
                if (amounts.Count > 1)
                    newBalance = ParseAmount(amounts[amounts.Count - 1].Text);
                bool isCredit = balance.HasValue && newBalance.HasValue
                    ? newBalance.Value > balance.Value
                    : line.Any(word => word.Text.Equals("Cr", StringComparison.OrdinalIgnoreCase) || word.Text.Equals("Cr.", StringComparison.OrdinalIgnoreCase));
                if (isCredit)
                    credit = value;
                else
                    debit = value;
            }

            if (newBalance.HasValue)
                balance = newBalance;

            DataRow row = table.NewRow();
            row["Date"] = date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            row["Description"] = string.Join(" ", description);
            row["Reference No"] = string.Join(" ", reference);
            row["Debit"] = debit == 0 ? string.Empty : debit.ToString("0.00", CultureInfo.InvariantCulture);
            row["Credit"] = credit == 0 ? string.Empty : credit.ToString("0.00", CultureInfo.InvariantCulture);
            table.Rows.Add(row);
            return row;
        }

        /// <summary>
        /// A heading line names a date column and both a debit (or withdrawal) and a credit (or
        /// deposit) column; the centre of each heading word is kept.
        /// </summary>
        private static bool TryReadHeadings(List<Word> line, out Dictionary<string, double> headings)
        {
            headings = new Dictionary<string, double>();
            foreach (Word word in line)
            {
                string heading = HeadingOf(word.Text);
                if (heading != null && !headings.ContainsKey(heading))
                    headings[heading] = word.Center;
            }
            return headings.ContainsKey("date") && headings.ContainsKey("debit") && headings.ContainsKey("credit");
        }

        private static string HeadingOf(string text)
        {
            string word = text.Trim('.', ':', '(', ')').ToLowerInvariant();
            switch (word)
            {
                case "date": case "txn": return "date";
                case "narration": case "description": case "particulars": case "details": case "remarks": return "description";
                case "ref": case "reference": case "chq": case "cheque": return "reference";
                case "debit": case "withdrawal": case "withdrawals": case "dr": return "debit";
                case "credit": case "deposit": case "deposits": case "cr": return "credit";
                case "balance": return "balance";
                default: return null;
            }
        }

        private static string Nearest(Word word, Dictionary<string, double> headings, params string[] names)
        {
            return names.Where(headings.ContainsKey)
                .OrderBy(name => Math.Abs(headings[name] - word.Center))
                .FirstOrDefault();
        }

        private static bool IsUnderDescription(Word first, Dictionary<string, double> headings)
        {
            // Without headings any text line continues the description.
            if (headings == null || !headings.ContainsKey("description"))
                return true;
            return Nearest(first, headings, "date", "description", "debit", "credit", "balance") == "description"
                || first.Center > headings["date"] && first.Center < headings["debit"] && first.Center < headings["credit"];
        }

        private static bool IsDate(string text, out DateTime date)
        {
            date = DateTime.MinValue;
            return DatePattern.IsMatch(text) && DateHelper.TryReadDate(text, out date);
        }

        private static bool IsAmount(string text)
        {
            return AmountPattern.IsMatch(text);
        }

        private static bool IsDirectionMark(string text)
        {
            string mark = text.Trim('.').ToLowerInvariant();
            return mark == "cr" || mark == "dr";
        }

        private static decimal ParseAmount(string text)
        {
            decimal.TryParse(text.Trim('(', ')').Replace(",", string.Empty), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal amount);
            return Math.Abs(amount);
        }
    }
}
