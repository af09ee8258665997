/*
 * Rewrites filter and match expressions that use the bracketed-column syntax of the suspense view.
 * RemoveRowStateClauses splits a filter at each top-level AND, drops the clauses that test
 * suspense, party-detected or ledger state, and rejoins the rest with AND. ScopeToPendingRows
 * appends the suspense-row clause to a match expression. ReadKeywordLabel pulls the first quoted
 * LIKE or equality value back out of an expression.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    public static class BankSuspenseRule
    {
        private static readonly string Ledger1Marker = "[Ledger 1]";
        private static readonly string Ledger2Marker = "[Ledger 2]";
        private static readonly string PartyDetectedMarker = "[Party Detected]";

        /// <summary>
        /// Example: [Voucher Select] = 'Receipt' AND [Party Detected] &lt;&gt; '' splits into two
        /// clauses. The second names Party Detected and is dropped, leaving [Voucher Select] =
        /// 'Receipt'. Blank input returns an empty string.
        /// </summary>
        public static string RemoveRowStateClauses(string rowFilter)
        {
            if (string.IsNullOrWhiteSpace(rowFilter))
                return string.Empty;

            var kept = SplitTopLevelClauses(rowFilter)
                .Where(clause => !IsRowStateClause(clause))
                .ToList();

            return string.Join(" AND ", kept);
        }

        /// <summary>
        /// Blank input returns empty rather than a bare suspense clause.
        /// </summary>
        public static string ScopeToPendingRows(string matchExpression)
        {
            if (string.IsNullOrWhiteSpace(matchExpression))
                return string.Empty;

            return matchExpression + " AND " + BankSuspenseQuickFilter.BuildSuspenseRowClause();
        }

        /// <summary>
        /// LIKE is tried first, and % wildcards are trimmed from both ends of its value. An
        /// equality is tried only if the LIKE value is missing or empty. Example: [Narration] LIKE
        /// '%RENT%' gives RENT.
        /// </summary>
        public static string ReadKeywordLabel(string matchExpression)
        {
            if (string.IsNullOrWhiteSpace(matchExpression))
                return string.Empty;

            string value = ExtractQuotedValueAfter(matchExpression, "LIKE '");
            if (!string.IsNullOrEmpty(value))
                return value.Trim('%');

            value = ExtractQuotedValueAfter(matchExpression, "= '");
            return value;
        }

        /// <summary>
        /// A reference to Suspense A/C or Party Detected always counts as row state. A Ledger 1 or
        /// Ledger 2 reference counts only when the clause does not also mention Narration, so such
        /// a clause is kept. The matches are case-insensitive substrings, so these words inside a
        /// quoted value also count.
        /// </summary>
        private static bool IsRowStateClause(string clause)
        {
            if (ReferencesAny(clause, "Suspense A/C"))
                return true;

            if (clause.IndexOf(PartyDetectedMarker, StringComparison.OrdinalIgnoreCase) >= 0)
                return true;

            if (TargetsLedger(clause))
            {
                return !ReferencesAny(clause, "Narration");
            }

            return false;
        }

        private static bool TargetsLedger(string clause)
        {
            return clause.IndexOf(Ledger1Marker, StringComparison.OrdinalIgnoreCase) >= 0
                || clause.IndexOf(Ledger2Marker, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static bool ReferencesAny(string clause, string name)
        {
            return clause.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Walks the text once. It toggles inString at each apostrophe and tracks parenthesis depth
        /// outside strings, and it cuts only at a case-sensitive space-AND-space at depth 0. A
        /// doubled apostrophe toggles twice, so the string state stays correct. Example: (A OR B)
        /// AND C gives (A OR B) and C.
        /// </summary>
        private static IEnumerable<string> SplitTopLevelClauses(string filter)
        {
            var clauses = new List<string>();
            int start = 0;
            int depth = 0;
            bool inString = false;

            for (int i = 0; i < filter.Length; i++)
            {
                char character = filter[i];

                if (character == '\'')
                    inString = !inString;
                else if (!inString)
                {
                    if (character == '(')
                        depth++;
                    else if (character == ')')
                        depth--;

                    if (depth == 0 && IsAndAt(filter, i))
                    {
                        clauses.Add(filter.Substring(start, i - start));
                        // Skips the rest of the separator; the loop's i++ then lands on the first
                        // character after it, where the next clause starts.
                        i += " AND ".Length - 1;
                        start = i + 1;
                    }
                }
            }

            clauses.Add(filter.Substring(start));
            // Trimming and dropping empty pieces keeps a leading, trailing or doubled AND from
            // producing blank clauses.
            return clauses.Select(clause => clause.Trim()).Where(clause => clause.Length > 0);
        }

        private static bool IsAndAt(string filter, int index)
        {
            return index + " AND ".Length <= filter.Length
                && string.Compare(filter, index, " AND ", 0, " AND ".Length, StringComparison.Ordinal) == 0;
        }

        /// <summary>
        /// Finds the first marker, ignoring case, and returns the text up to the next apostrophe. A
        /// missing marker or an unclosed quote gives an empty string, and a doubled apostrophe
        /// inside the value cuts it short at the first one.
        /// </summary>
        private static string ExtractQuotedValueAfter(string filter, string marker)
        {
            int start = filter.IndexOf(marker, StringComparison.OrdinalIgnoreCase);
            if (start < 0)
                return string.Empty;

            int valueStart = start + marker.Length;
            int valueEnd = filter.IndexOf('\'', valueStart);
            if (valueEnd < 0)
                return string.Empty;

            return filter.Substring(valueStart, valueEnd - valueStart);
        }
    }
}
