using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// How a template measures up against a workbook.
    /// </summary>
    public class TemplateMatch
    {
        public AccountType AccountType { get; set; }
        public string Title { get; set; }
        public int Score { get; set; }
    }

    /// <summary>
    /// Works out which of the import templates a workbook holds.
    /// </summary>
    public static class TemplateDetector
    {
        /// <summary>Every template, most likely first for one workbook.</summary>
        public static List<TemplateMatch> Rank(List<string> columnNames, AccountType? preferred, string voucherType)
        {
            // Blank headers are dropped before matching, and every name is normalised once here so
            // Found can compare directly.
            var meaningful = columnNames.Where(name => !string.IsNullOrWhiteSpace(name)).Select(Normalise).ToList();

            // Ties in score fall back to title order so the ranking is stable between runs.
            return ImportManagerFactory.All()
                .Select(manager => new TemplateMatch
                {
                    AccountType = manager.AccountType,
                    Title = manager.Title,
                    Score = CountColumnsIn(manager.Signature, meaningful)
                          // Two for the template the user named, five for a
                          // template of the voucher type the user asked for.
                          + (manager.AccountType == preferred ? 2 : 0)
                          + (HasVoucherSheet(manager, voucherType) ? 5 : 0)
                })
                .OrderByDescending(match => match.Score)
                .ThenBy(match => match.Title)
                .ToList();
        }

        private static bool HasVoucherSheet(ImportManagerBase manager, string voucherType)
        {
            // A blank requested voucher type never earns the bonus; a manager's voucher type is
            // compared case-insensitively after trimming only the requested side.
            return !string.IsNullOrWhiteSpace(voucherType)
                && string.Equals(manager.VoucherType, voucherType.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The one to use, or null if nothing in the workbook is recognisable.</summary>
        public static TemplateMatch Best(List<string> columnNames, AccountType? preferred, string voucherType)
        {
            var ranked = Rank(columnNames, preferred, voucherType);
            var best = ranked.FirstOrDefault();

            // One shared column is noise - plenty of templates have a "Date" or
            // a "Remarks".
            if (best == null || best.Score < 2)
            {
                // Below two points the ranking is not trusted; the user's named template is used
                // if present, otherwise null. A voucher-type bonus alone (5) already clears this
                // bar.
                return ranked.FirstOrDefault(match => match.AccountType == preferred);
            }
            return best;
        }

        /// <summary>
        /// How many of the template's signature columns can be found among the
        /// workbook's column names.
        /// </summary>
        private static int CountColumnsIn(List<string> wanted, List<string> columnNames)
        {
            if (wanted == null || !wanted.Any())
            {
                return 0;
            }
            // Each signature word counts once however many columns contain it, and matching is by
            // substring, so "date" also matches "voucherdate".
            return wanted.Count(word => Found(Normalise(word), columnNames));
        }

        /// <summary>
        /// A word belongs to a column if its letters and digits, run together,
        /// appear in the column name.  Punctuation and spacing are ignored on
        /// both sides, so "From Ledger" and "From_Ledger" are the same.
        /// </summary>
        private static bool Found(string word, List<string> columnNames)
        {
            // A word that normalises to nothing, such as "-", never matches, rather than matching
            // every column through an empty substring.
            return word.Length > 0 && columnNames.Any(column => column.Contains(word));
        }

        private static string Normalise(string text)
        {
            // ToLower uses the current culture.
            return new string(text.Where(char.IsLetterOrDigit).ToArray()).ToLower();
        }
    }
}
