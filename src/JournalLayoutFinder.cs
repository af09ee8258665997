using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Works out how the columns of a sheet are posted as journal lines: which
    /// ledgers are used, on which side, and from which columns their amounts come.
    /// Whatever is found is described in a summary so the user can check it.
    /// </summary>
    public static class JournalLayoutFinder
    {
        /// <summary>
        /// The amounts of a row must agree to within this.
        /// </summary>
        private const decimal Tolerance = 0.005M;

        private static readonly string[] LedgerWords = { "ledger", "particulars", "account", "head" };

        // A ledger line list may also name its ledgers in a party column.
        private static readonly string[] LedgerLineWords = { "ledger", "particulars", "account", "head", "party" };

        private static readonly string[] DebitWords = { "dr", "debit", "d", "by" };
        private static readonly string[] CreditWords = { "cr", "credit", "c", "to" };
        private static readonly string[] BalanceDebitWords = { "debit", "dr" };
        private static readonly string[] BalanceCreditWords = { "credit", "cr" };

        // Words that put an amount column on the credit side.
        private static readonly string[] PaidWords = { "credit", "cr", "paid", "payment", "bank", "cash", "receipt" };

        // Words naming the amount column of a ledger line list.
        private static readonly string[] AmountWords = { "amount", "amt", "value", "rs", "inr" };

        // Amount columns with one of these words are posted against the ledger
        // named in the party column.
        private static readonly string[] AccountColumnWords = { "net", "payable", "balance", "due", "party" };

        private static readonly string[] PartyWords = { "party", "supplier", "customer", "vendor", "transporter" };

        /// <summary>
        /// What to post a sheet as. The candidates are tried in order: ledger columns
        /// each followed by their amount column, then a list of ledger lines, then
        /// amount columns that add up to the largest one.
        /// </summary>
        public static JournalLayout Find(DataTable rows)
        {
            // NetColumns always returns a layout, so Find never returns null. A sheet that fits an
            // earlier candidate never reaches the later ones.
            return WideLayout(rows) ?? LedgerLines(rows) ?? NetColumns(rows);
        }

        /// <summary>
        /// The side named in a word, if it names one: "debit", "Dr" and
        /// "dr." all name the debit side, "CR" and "credit" the credit side.
        /// </summary>
        public static JournalSide? SideOf(string text)
        {
            // Digits, spaces and punctuation are stripped, so "Dr." becomes "dr". Null becomes
            // empty and names no side.
            string lowered = Letters(text);
            if (DebitWords.Contains(lowered))
            {
                return JournalSide.Debit;
            }
            if (CreditWords.Contains(lowered))
            {
                return JournalSide.Credit;
            }
            return null;
        }

        /// <summary>
        /// Ledger names are read per row from each ledger column, so LedgerName is left empty.
        /// </summary>
        private static JournalLayout WideLayout(DataTable rows)
        {
            List<string> amounts = JournalColumns.AmountColumns(rows);
            var lines = new List<JournalLine>();

            // Each ledger column has its amount column right after it.
            for (int i = 0; i < rows.Columns.Count - 1; i++)
            {
                string side = rows.Columns[i].ColumnName;
                string mate = rows.Columns[i + 1].ColumnName;
                if (JournalColumns.HasAnyWord(side, LedgerWords) && amounts.Contains(mate))
                {
                    lines.Add(new JournalLine
                    {
                        AmountColumn = mate,
                        LedgerColumn = side,
                        LedgerName = string.Empty,
                        IsUsed = true,
                    });
                }
            }

            // At least two ledger and amount pairs are needed, one debit and one credit, to make a
            // journal.
            if (lines.Count < 2)
            {
                return null;
            }

            for (int i = 0; i < lines.Count; i++)
            {
                // Only the first pair is debited. Every later pair is credited.
                lines[i].Side = i == 0 ? JournalSide.Debit : JournalSide.Credit;
            }

            return new JournalLayout
            {
                Lines = lines,
                Summary = "Each row is one journal: the ledger in \"" + lines[0].LedgerColumn
                          + "\" is debited and the other ledger columns are credited.",
            };
        }

        /// <summary>
        /// A sheet can be a list of ledger lines: a ledger column of the names with
        /// either a debit and a credit amount column, or a Dr|Cr column and one
        /// amount column, one voucher line per row.
        /// </summary>
        private static JournalLayout LedgerLines(DataTable rows)
        {
            List<string> texts = JournalColumns.TextColumns(rows);
            List<string> amounts = JournalColumns.AmountColumns(rows);
            // The words are tried in the order of LedgerLineWords, not the order of the columns. A
            // "ledger" column therefore wins over a "party" column even when the party column
            // comes first.
            string ledger = LedgerLineWords
                .Select(word => texts.FirstOrDefault(column => JournalColumns.HasAnyWord(column, new[] { word })))
                .FirstOrDefault(column => column != null);
            if (ledger == null)
            {
                return null;
            }

            string debit = amounts.FirstOrDefault(column => JournalColumns.HasAnyWord(column, BalanceDebitWords));
            string credit = amounts.FirstOrDefault(column => JournalColumns.HasAnyWord(column, BalanceCreditWords));
            // A separate debit and credit column is preferred over a side column with a single
            // amount.
            if (debit != null && credit != null)
            {
                return LineList(ledger, null, null, debit, credit,
                    "Each row is one ledger line: debits in \"" + debit + "\", credits in \"" + credit + "\".");
            }

            // The ledger column itself cannot also serve as the side column.
            string single = texts.FirstOrDefault(column => column != ledger && ColumnsAllDedicated(rows, column));
            string amount = amounts.FirstOrDefault(column => JournalColumns.HasAnyWord(column, AmountWords))
                            ?? (amounts.Count == 1 ? amounts[0] : null);
            if (single == null || amount == null)
            {
                return null;
            }

            return LineList(ledger, single, amount, null, null,
                "Each row is one ledger line: Dr or Cr in \"" + single + "\", amount in \"" + amount + "\".");
        }

        private static JournalLayout LineList(string ledger, string side, string amount, string debit, string credit, string summary)
        {
            return new JournalLayout
            {
                IsLineList = true,
                Summary = summary,
                LineListColumns =
                {
                    ["LINE LEDGER"] = ledger,
                    ["LINE DR CR"] = side ?? string.Empty,
                    ["LINE AMOUNT"] = amount ?? string.Empty,
                    ["LINE DEBIT"] = debit ?? string.Empty,
                    ["LINE CREDIT"] = credit ?? string.Empty,
                },
            };
        }

        /// <summary>
        /// Whether a text column names a side on most rows: it has non-blank rows and
        /// at least 80% of them are Dr, Cr, Debit or Credit.
        /// </summary>
        private static bool ColumnsAllDedicated(DataTable rows, string column)
        {
            List<string> cells = rows.Rows.Cast<DataRow>()
                .Select(row => JournalColumns.Text(row, column))
                .Where(text => text.Length > 0)
                .ToList();
            // The 80% is taken over non-blank cells only. With 10 non-blank cells, 8 must name a
            // side, and a column that is entirely blank never qualifies.
            return cells.Any() && cells.Count(text => SideOf(text) != null) >= cells.Count * 0.8;
        }

        private static JournalLayout NetColumns(DataTable rows)
        {
            List<string> amounts = JournalColumns.WithoutCopies(rows, JournalColumns.AmountColumns(rows));
            if (amounts.Count < 2)
            {
                return new JournalLayout
                {
                    Summary = "We could not find amount columns to post. Pick them under \"Journal lines\".",
                };
            }

            string totalColumn = TotalColumn(rows);
            // The amount column with the most value is the one the others must add up to.
            string dominant = amounts
                .OrderByDescending(column => rows.Rows.Cast<DataRow>().Sum(row => Math.Abs(JournalColumns.Number(row, column))))
                .First();
            List<string> used = amounts
                .Where(column => column != dominant)
                .ToList();
            // Above 13 columns the subset search would try more than 8191 masks over every row, so
            // sides are guessed from the names instead.
            if (used.Count > 13)
            {
                return OneColumnPerAmount(amounts, totalColumn);
            }

            ColumnMatch match = Match(rows, dominant, used);
            if (match == null)
            {
                return OneColumnPerAmount(amounts, totalColumn);
            }

            // A dominant column named like a payment goes on the credit side, and all the other
            // columns take the opposite side.
            JournalSide dominantSide = JournalColumns.HasAnyWord(dominant, PaidWords)
                ? JournalSide.Credit
                : JournalSide.Debit;
            var lines = new List<JournalLine> { Single(dominant, dominantSide, true, totalColumn) };
            lines.AddRange(used.Select(column => Single(column, dominantSide == JournalSide.Debit
                ? JournalSide.Credit
                : JournalSide.Debit, match.Columns.Contains(column), totalColumn)));
            return new JournalLayout
            {
                Summary = Describe(dominant, dominantSide, match, used),
                Lines = lines.OrderByDescending(line => line.IsUsed).ThenBy(line => line.Side).ToList(),
            };
        }

        /// <summary>
        /// The subset of the other columns whose sum equals the dominant column on the
        /// most rows; of equally good subsets the one with fewer columns wins. Nothing
        /// is returned unless at least 95% of the rows with amounts match.
        /// </summary>
        private static ColumnMatch Match(DataTable rows, string dominant, List<string> others)
        {
            var prepared = rows.Rows.Cast<DataRow>()
                .Select(row => new
                {
                    Total = JournalColumns.Number(row, dominant),
                    Parts = others.Select(column => JournalColumns.Number(row, column)).ToArray(),
                })
                .Where(row => row.Total != 0M || row.Parts.Any(part => part != 0M))
                .ToList();
            // With no rows holding amounts there is nothing to match, so the caller falls back to
            // guessing sides from the names.
            if (!prepared.Any())
            {
                return null;
            }

            ColumnMatch best = null;
            // Each mask from 1 to 2^n − 1 picks one non-empty subset of the other columns, with
            // bit i selecting others[i]. All of them are tried against every row, which is why
            // NetColumns stops at 13 columns.
            for (int signs = 1; signs < 1 << others.Count; signs++)
            {
                // A row matches when the chosen parts add up to the dominant amount within
                // Tolerance. For example, a total of 1180 with parts 1000 and 180 matches mask
                // 0b11. Parts are only ever added, never subtracted.
                int matching = prepared.Count(row => Math.Abs(row.Total - Signed(row.Parts, signs)) <= Tolerance);
                // This is the number of set bits, that is, how many columns the mask selects. For
                // example, mask 5 (binary 101) gives 2.
                int length = LongestRun(signs);
                // The comparisons are strict, so when two masks match the same rows with the same
                // number of columns, the lower mask found first is kept.
                if (best == null
                    || matching > best.MatchingRows
                    || (matching == best.MatchingRows && length < best.Columns.Count))
                {
                    List<string> matchingColumns = Enumerable.Range(0, others.Count)
                        .Where(index => (signs & (1 << index)) != 0)
                        .Select(index => others[index])
                        .ToList();
                    best = new ColumnMatch(matching, prepared.Count, matchingColumns);
                }
            }

            // At least 95% of the rows with amounts must match. With 100 such rows, 95 are needed.
            return best.MatchingRows >= best.TotalRows * 0.95 ? best : null;
        }

        private static decimal Signed(decimal[] parts, int signs)
        {
            decimal total = 0M;
            for (int i = 0; i < parts.Length; i++)
            {
                if ((signs & (1 << i)) != 0)
                {
                    total += parts[i];
                }
            }

            return total;
        }

        private static int LongestRun(int signs)
        {
            int count = 0;
            while (signs != 0)
            {
                count += signs & 1;
                signs >>= 1;
            }

            return count;
        }

        private static JournalLayout OneColumnPerAmount(IEnumerable<string> amounts, string totalColumn)
        {
            var layout = new JournalLayout
            {
                Summary = "We could not find columns where debits equal credits, so the sides below are guessed "
                          + "from the column names. Please check them.",
            };
            layout.Lines.AddRange(amounts.Select(column => Single(column,
                JournalColumns.HasAnyWord(column, PaidWords) ? JournalSide.Credit : JournalSide.Debit,
                true,
                totalColumn)));
            return layout;
        }

        private static JournalLine Single(string column, JournalSide side, bool isUsed, string totalColumn)
        {
            // An amount is posted against the party column only when the sheet has a party column
            // and the amount's header has a net, payable, balance, due or party word. Otherwise
            // the ledger comes from LedgerName, which is the trimmed header.
            bool balanced = totalColumn != null && JournalColumns.HasAnyWord(column, AccountColumnWords);
            return new JournalLine
            {
                AmountColumn = column,
                Side = side,
                IsUsed = isUsed,
                LedgerName = column.Trim(),
                LedgerColumn = balanced ? totalColumn : string.Empty,
            };
        }

        /// <summary>
        /// The party column of a sheet: the first text column with a party word and
        /// "name" in its header, otherwise the first with a party word.
        /// </summary>
        private static string TotalColumn(DataTable rows)
        {
            List<string> text = JournalColumns.TextColumns(rows);
            // A header with both a party word and "name" is preferred, so "Party Name" beats
            // "Party Code".
            return text.FirstOrDefault(column => JournalColumns.HasAnyWord(column, PartyWords)
                                                    && JournalColumns.HasAnyWord(column, new[] { "name" }))
                   ?? text.FirstOrDefault(column => JournalColumns.HasAnyWord(column, PartyWords));
        }

        private static string Describe(string dominant, JournalSide dominantSide, ColumnMatch match, List<string> used)
        {
            // Row counts are formatted with the current culture's group separators, for example
            // "1,234".
            string text = "Debits equal credits on " + match.MatchingRows.ToString("N0", CultureInfo.CurrentCulture)
                          + " of " + match.TotalRows.ToString("N0", CultureInfo.CurrentCulture) + " rows: "
                          + dominant + " (" + JournalFields.Flag(dominantSide)
                          + ") = " + string.Join(" + ", match.Columns) + ".";
            List<string> missed = used.Where(column => !match.Columns.Contains(column)).ToList();
            // Columns that are outside the matching subset are listed so the user can see what was
            // left out.
            return !missed.Any() ? text : text + " Left out: " + string.Join(", ", missed) + ".";
        }

        private static string Letters(string text)
        {
            return new string((text ?? string.Empty).ToLowerInvariant().Where(char.IsLetter).ToArray());
        }

        private class ColumnMatch
        {
            public ColumnMatch(int matchingRows, int totalRows, List<string> columns)
            {
                MatchingRows = matchingRows;
                TotalRows = totalRows;
                Columns = columns;
            }

            public int MatchingRows { get; private set; }

            public int TotalRows { get; private set; }

            public List<string> Columns { get; private set; }
        }
    }
}
