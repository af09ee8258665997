/*
 * Suggests ledger matches for bank suspense entries from narration text. Process joins every row's
 * "Narration 1" value into one text, and CountRepeatedWords picks the words that occur more than
 * once. Each such word is searched in the ledger table's Name column, and a hit is appended to the
 * caller's list, which is also returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Linq.Expressions;

namespace ExcelToTally
{
    public class BankAIManager
    {
        private static string[] ExcludedWords = { "ltd", "neft", "upi" };
        public static List<BankSuspenseAiEntity> Process(DataTable dataTable, DataTable ledger, List<BankSuspenseAiEntity> list)
        {
            System.Text.StringBuilder paragraphContent = new System.Text.StringBuilder();
            foreach (DataRow row in dataTable.Rows)
            {
                paragraphContent.AppendLine(row["Narration 1"].ToString());
            }
            var repeatedKeywords = CountRepeatedWords(paragraphContent.ToString());
            foreach (var keyword in repeatedKeywords)
            {
                // The keyword contains only \w characters, so it holds no quote. The LIKE match
                // follows the ledger table's CaseSensitive setting, which matters because keywords
                // are lowercase.
                var ledgerDataRow = ledger.Select("Name LIKE '%" + keyword + "%'");
                if (ledgerDataRow.Length > 0)
                {
                    // Column 0 of the first matching row becomes the ledger name. The list is not
                    // checked for entries it already holds.
                    list.Add(new BankSuspenseAiEntity
                    {
                        LedgerName = ledgerDataRow[0][0].ToString(),
                        NarrationKeyword = keyword,
                        VoucherSelect = string.Empty
                    });
                }
            }

            return list;
        }
        public static List<string> CountRepeatedWords(string paragraph)
        {
            // For example, the lines "NEFT abc traders" and "UPI ABC traders 12345" give abc and
            // traders twice each. neft and upi occur once and 12345 is all digits, so the result
            // is abc, traders. Words shorter than three characters are dropped, and ties keep
            // first-appearance order.
            var words = System.Text.RegularExpressions.Regex.Matches(paragraph.ToLower(), @"\b\w+\b")
                .Cast<System.Text.RegularExpressions.Match>()
                .Select(m => m.Value)
                .Where(w => w.Length >= 3 && !System.Text.RegularExpressions.Regex.IsMatch(w, @"^\d+$")) // skip pure numeric words
                .GroupBy(w => w)
                .Where(g => g.Count() > 1)
                .OrderByDescending(g => g.Count());

            List<string> repeatedWords = new List<string>();
            foreach (var word in words)
            {
                // Excluded words are removed only after counting, so they never reach the ledger
                // search however often they repeat.
                if (!ExcludedWords.Contains(word.Key))
                {
                    repeatedWords.Add(word.Key);
                }
            }

            return repeatedWords;
        }
    }
}
