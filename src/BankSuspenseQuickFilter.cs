using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ExcelToTally
{
    /// <summary>
    /// Turns quick-filter selections and search-box text into DataView RowFilter expressions. Every
    /// builder returns an empty string when it has nothing to add, and callers drop empty clauses
    /// before joining.
    /// </summary>
    public static class BankSuspenseQuickFilter
    {
        // The four amount tiers offered by the quick filter.
        private static readonly IReadOnlyList<AmountRange> DefaultAmountRanges = new List<AmountRange>
        {
            new AmountRange("< ₹100",    null,    100m),
            new AmountRange("₹100-1K",   100m,    1000m),
            new AmountRange("₹1K-10K",   1000m,   10000m),
            new AmountRange("₹10K-1L",   10000m,  100000m)
        };

        /// <summary>
        /// The prefix text is also used by BuildFieldSearchTerm and ReadFieldSearchTerm, so
        /// changing it changes how terms already in the search box are read back.
        /// </summary>
        public const string LedgerSearchPrefix = "ledger:";
        public const string PartySearchPrefix = "party:";

        /// <summary>
        /// A leading or trailing star limits a word search to an ends-with or starts-with match. A
        /// star inside the word stays literal, because EscapeLikeValue brackets it.
        /// </summary>
        private const char Wildcard = '*';
        /// <summary>
        /// A term ending in this marker asks for whole-cell equality instead of a LIKE search.
        /// </summary>
        private const char EqualsMarker = '#';

        // A term carrying one of these prefixes searches that single column only.
        private static readonly Dictionary<string, string> ColumnSearchPrefixes =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { LedgerSearchPrefix, "Ledger 1" },
                { PartySearchPrefix, "Party Detected" },
                { "narration:", "Narration" }
            };

        /// <summary>
        /// Order matters because the first prefix match wins. Two-character operators must come
        /// before their one-character prefixes, otherwise "&gt;=5" would be read as "&gt;" followed
        /// by "=5", which does not parse.
        /// </summary>
        private static readonly string[] AmountOperators = { ">=", "<=", ">", "<", "=" };

        // Characters that cannot be typed into a search term. The comma is the
        // clause-splitting delimiter; the rest are RowFilter operators.
        private static readonly char[] UnsafeSearchNameChars = { ',', '<', '>', '=' };

        /// <summary>
        /// The same shared list instance is handed to every caller.
        /// </summary>
        public static IReadOnlyList<AmountRange> AmountRanges
        {
            get { return DefaultAmountRanges; }
        }

        /// <summary>
        /// Builds a RowFilter clause for the selected tiers, OR-ing them together.
        /// Returns an empty string when nothing is selected so the caller can leave
        /// the existing text/suspense filters untouched.
        /// </summary>
        public static string BuildAmountClause(IEnumerable<AmountRange> selectedRanges, string amountColumn, bool isNumericColumn)
        {
            // Tiers are OR-ed, so selecting "< ₹100" and "₹1K-10K" gives rows in either band. A
            // tier with no bounds adds nothing.
            var clauses = selectedRanges
                .Select(range => BuildAmountClause(range, amountColumn, isNumericColumn))
                .Where(clause => !string.IsNullOrEmpty(clause))
                .ToList();

            // An empty selection yields no clause, which leaves the other filters unrestricted by
            // amount.
            if (clauses.Count == 0) return string.Empty;

            return "(" + string.Join(" OR ", clauses) + ")";
        }

        private static string BuildAmountClause(AmountRange range, string amountColumn, bool isNumericColumn)
        {
            string columnExpression = BuildAmountColumnExpression(amountColumn, isNumericColumn);
            var comparisons = new List<string>();
            // The minimum is inclusive and the maximum exclusive, so adjacent tiers share a
            // boundary without overlap. A value of exactly 1000 falls only in "₹1K-10K".
            if (range.MinInclusive.HasValue) comparisons.Add(columnExpression + " >= " + ToSqlNumber(range.MinInclusive.Value));
            if (range.MaxExclusive.HasValue) comparisons.Add(columnExpression + " < " + ToSqlNumber(range.MaxExclusive.Value));

            if (comparisons.Count == 0) return string.Empty;

            // For a text column the blank guard goes before the comparison, because AND would
            // otherwise still try to convert an empty cell.
            return WrapWithBlankGuardIfText(string.Join(" AND ", comparisons), amountColumn, isNumericColumn);
        }

        private static string BuildAmountColumnExpression(string amountColumn, bool isNumericColumn)
        {
            if (isNumericColumn)
            {
                return "[" + amountColumn + "]";
            }

            // A text column is converted so values compare numerically rather than
            // character by character.
            return "CONVERT([" + amountColumn + "], 'System.Double')";
        }

        // A blank text cell cannot be converted to a number, so it is excluded
        // before the comparison is made.
        private static string WrapWithBlankGuardIfText(string predicate, string amountColumn, bool isNumericColumn)
        {
            if (!isNumericColumn)
            {
                predicate = "[" + amountColumn + "] <> '' AND " + predicate;
            }
            return "(" + predicate + ")";
        }

        private static string ToSqlNumber(decimal value)
        {
            // Invariant culture keeps the decimal point a dot whatever the machine culture is, as
            // the RowFilter parser expects. 1234.5m becomes "1234.5".
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Escapes a literal value for a single-quoted string in a RowFilter clause.
        /// </summary>
        public static string EscapeLiteralValue(string value)
        {
            // Null is treated as empty, so the result is always a valid quoted literal body.
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Escapes a value for the inside of a LIKE '...' string. DataView has no
        /// ESCAPE clause, so bracket-escaping is the only way to make a name like
        /// "Rent A/C" or "50%" match its literal characters rather than acting as
        /// wildcards.
        /// </summary>
        public static string EscapeLikeValue(string value)
        {
            // Null is passed back as null here, unlike in EscapeLiteralValue.
            if (string.IsNullOrEmpty(value)) return value;

            var escaped = new StringBuilder(value.Length);
            foreach (char character in value)
            {
                switch (character)
                {
                    // A quote is doubled because the LIKE pattern still sits inside a
                    // single-quoted string.
                    case '\'':
                        escaped.Append("''");
                        break;
                    case '[':
                        escaped.Append("[[]");
                        break;
                    case ']':
                        escaped.Append("[]]");
                        break;
                    case '%':
                        escaped.Append("[%]");
                        break;
                    case '*':
                        escaped.Append("[*]");
                        break;
                    default:
                        escaped.Append(character);
                        break;
                }
            }
            return escaped.ToString();
        }

        private static IReadOnlyList<string> NormalizeSearchTerms(string searchText)
        {
            // Splits on commas only. Spaces inside a term are kept, so "ledger:Rent A/C" stays one
            // term. Blank pieces such as those from "a,,b" are dropped.
            if (string.IsNullOrWhiteSpace(searchText)) return new List<string>();
            return searchText.Split(',')
                .Select(term => term.Trim())
                .Where(term => term.Length > 0)
                .ToList();
        }

        private static string JoinSearchTerms(IEnumerable<string> terms)
        {
            return string.Join(", ", terms);
        }

        private static IReadOnlyList<string> NormalizePartyKeywords(string partyName)
        {
            if (string.IsNullOrWhiteSpace(partyName)) return new List<string>();
            // Splits a term into space-separated words, dropping runs of spaces.
            return partyName.Split(' ')
                .Select(word => word.Trim())
                .Where(word => word.Length > 0)
                .ToList();
        }

        private static string JoinPartyKeywords(IEnumerable<string> keywords)
        {
            return string.Join(" ", keywords);
        }

        /// <summary>
        /// Builds a RowFilter clause covering both the requested text term and any
        /// typed amount terms, sharing a single grid search box. Returns an empty
        /// string when no search terms are present.
        /// </summary>
        public static string BuildSearchClause(string searchText, string amountColumn, bool isAmountColumnNumeric)
        {
            // This is the grid with only Narration as the default column, using the built-in
            // ledger:, party: and narration: prefixes.
            return BuildSearchClause(searchText, new SearchColumns
            {
                DefaultColumns = new[] { "Narration" },
                Prefixes = ColumnSearchPrefixes,
                AmountColumn = amountColumn,
                IsAmountNumeric = isAmountColumnNumeric
            });
        }

        /// <summary>
        /// Columns-parameterised form: the caller names the default columns, the
        /// column prefixes and the amount column of its own grid.
        /// </summary>
        public static string BuildSearchClause(string searchText, SearchColumns columns)
        {
            // Text terms and amount terms come from the same comma-separated list and are handled
            // separately below.
            var terms = NormalizeSearchTerms(searchText);

            var clauses = new List<string>();

            // Like-search the text terms against their targeted columns.
            AddClause(clauses, ResolveTextSearch(
                terms.Where(term => !IsAmountTerm(term)), columns));

            // Comparison-search the amount terms against the amount column.
            foreach (string amountTerm in terms.Where(IsAmountTerm))
            {
                // An amount term that fails to parse adds nothing rather than breaking the filter.
                AddClause(clauses, BuildInlineAmountClause(amountTerm, columns.AmountColumn, columns.IsAmountNumeric));
            }

            return string.Join(" AND ", clauses);
        }

        private static void AddClause(List<string> clauses, string clause)
        {
            if (!string.IsNullOrEmpty(clause)) clauses.Add(clause);
        }

        private static string ResolveTextSearch(IEnumerable<string> textTerms, SearchColumns columns)
        {
            var clauses = textTerms
                .Select(term => BuildScopedTextClause(term, columns))
                .Where(clause => !string.IsNullOrEmpty(clause))
                .ToList();

            if (clauses.Count == 0) return string.Empty;
            // A single clause is returned without extra parentheses. The caller only AND-joins the
            // results, so the grouping is unaffected.
            if (clauses.Count == 1) return clauses[0];

            return "(" + string.Join(" OR ", clauses) + ")";
        }

        /// <summary>
        /// Detects whether a search term is a typed amount comparison (a comparison
        /// operator followed by a number), as opposed to a plain text search term.
        /// Returns false for an empty or null term.
        /// </summary>
        public static bool IsAmountTerm(string term)
        {
            return TryGetAmountOperator(term) != null;
        }

        private static string TryGetAmountOperator(string term)
        {
            if (string.IsNullOrWhiteSpace(term)) return null;

            string trimmed = term.Trim();
            // The term is trimmed first, so " >=5" still counts as an amount term.
            return AmountOperators.FirstOrDefault(amountOperator => trimmed.StartsWith(amountOperator, StringComparison.Ordinal));
        }

        /// <summary>
        /// Builds an inline amount-comparison clause such as "CONVERT([Dr/Cr], 'System.Double') &gt;= 50000"
        /// (reusing BuildAmountColumnExpression's CONVERT for a text column). Returns an empty
        /// string for any term that is not a valid amount comparison.
        /// </summary>
        private static string BuildInlineAmountClause(string term, string amountColumn, bool isAmountColumnNumeric)
        {
            string foundOperator = TryGetAmountOperator(term);
            if (foundOperator == null) return string.Empty;

            // A rupee sign is allowed anywhere in the number. ">= ₹50,000" reads as 50000, because
            // NumberStyles.Number accepts the thousands comma. This applies to direct callers;
            // search-box text has already been split on commas.
            string valueText = term.Trim().Substring(foundOperator.Length).Replace("₹", string.Empty).Trim();
            decimal value;
            // Anything that is not a number, such as ">abc", is treated as no clause and never as
            // a text search.
            if (!decimal.TryParse(valueText, NumberStyles.Number, CultureInfo.InvariantCulture, out value))
            {
                return string.Empty;
            }

            string columnExpression = BuildAmountColumnExpression(amountColumn, isAmountColumnNumeric);
            return WrapWithBlankGuardIfText(
                columnExpression + " " + foundOperator + " " + ToSqlNumber(value),
                amountColumn,
                isAmountColumnNumeric);
        }

        /// <summary>
        /// Toggles a single keyword in a comma-separated grid search text.
        /// If the keyword is already present (matched case-insensitively, ignoring any
        /// trailing comma the word carried), it is removed; otherwise it is appended.
        /// Typed amount terms are always carried over unchanged so the existing amount
        /// search behaviour is preserved.
        /// </summary>
        public static string ToggleSearchKeyword(string searchText, string keyword)
        {
            IReadOnlyList<string> allTerms = NormalizeSearchTerms(searchText);
            // The text terms are flattened into individual words; a word keeps the comma that
            // ended its term, so removing one word leaves the other terms as they were.
            var textWords = NormalizePartyKeywords(JoinSearchTerms(allTerms.Where(term => !IsAmountTerm(term)))).ToList();

            int existingIndex = textWords.FindIndex(word => MatchesKeyword(word, keyword));
            if (existingIndex >= 0)
            {
                textWords.RemoveAt(existingIndex);
            }
            else
            {
                // Only the first matching word is removed. A duplicate later in the text stays.
                // A new keyword goes in as its own term, so existing terms keep their meaning.
                var appendedTerms = allTerms.Where(term => !IsAmountTerm(term)).ToList();
                appendedTerms.Add(keyword.Trim());
                appendedTerms.AddRange(allTerms.Where(IsAmountTerm));
                return JoinSearchTerms(appendedTerms);
            }

            // TrimEnd removes a comma left on the last word so the rebuilt text does not end in an
            // empty term.
            var joinedTextWords = JoinPartyKeywords(textWords).TrimEnd(',');
            var result = new List<string>();
            AddClause(result, joinedTextWords);
            // Amount terms go back after the text words, keeping their original order.
            result.AddRange(allTerms.Where(IsAmountTerm));

            return JoinSearchTerms(result);
        }

        /// <summary>
        /// Tests whether a search clause already carries a given single keyword term
        /// (e.g. "Sales"). A multi-word narration ("Sales Invoice") is matched as its
        /// component words rather than as one whole token, mirroring how
        /// ToggleSearchKeyword normalises the search text into individual words.
        /// Returns false for a null/blank keyword rather than throwing.
        /// </summary>
        public static bool ContainsSearchKeyword(string searchText, string keyword)
        {
            if (string.IsNullOrWhiteSpace(keyword)) return false;

            return NormalizeSearchTerms(searchText)
                .Where(term => !IsAmountTerm(term))
                .SelectMany(NormalizePartyKeywords)
                .Any(word => MatchesKeyword(word, keyword));
        }

        private static bool MatchesKeyword(string token, string keyword)
        {
            // Commas stuck to a word are ignored, so "Sales," matches the keyword "Sales".
            return string.Equals(token.Trim(','), keyword.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds the clause for one text term against the search targets. A term
        /// that carries a column prefix searches that column alone; an unprefixed
        /// term falls back to the grid's own default columns.
        /// </summary>
        private static string BuildScopedTextClause(string searchTerm, SearchColumns columns)
        {
            // Prefixes are checked before any other interpretation, so "party:X#" becomes an exact
            // match on Party Detected.
            foreach (KeyValuePair<string, string> prefix in columns.Prefixes)
            {
                if (searchTerm.StartsWith(prefix.Key, StringComparison.OrdinalIgnoreCase))
                {
                    // A prefix with nothing after it produces no clause, because
                    // BuildWordAndClause returns empty for an empty term.
                    return BuildWordAndClause(
                        prefix.Value,
                        searchTerm.Substring(prefix.Key.Length).Trim());
                }
            }

            return BuildDefaultTextClause(columns.DefaultColumns, searchTerm);
        }

        private static string BuildDefaultTextClause(IReadOnlyList<string> defaultColumns, string searchTerm)
        {
            if (defaultColumns.Count == 1)
            {
                return BuildWordAndClause(defaultColumns[0], searchTerm);
            }

            // With several default columns, a row matches when any one of them does.
            var columnClauses = defaultColumns
                .Select(columnName => BuildWordAndClause(columnName, searchTerm))
                .Where(clause => !string.IsNullOrEmpty(clause))
                .ToList();

            if (columnClauses.Count == 0) return string.Empty;

            return "(" + string.Join(" OR ", columnClauses) + ")";
        }

        private static string BuildWordAndClause(string columnName, string searchTerm)
        {
            if (string.IsNullOrEmpty(searchTerm)) return string.Empty;

            // The exact marker is checked first, so "Rent A/C#" is matched as a whole value and
            // not split into words.
            if (IsWholeCellExactTerm(searchTerm))
            {
                return BuildWholeCellExactMatchClause(columnName, searchTerm);
            }

            if (IsMultiWordTerm(searchTerm))
            {
                return BuildTokenAndClause(columnName, searchTerm);
            }

            return BuildWholeWordSearchClause(columnName, searchTerm);
        }

        private static bool IsMultiWordTerm(string term)
        {
            // A term containing a star is never split into words. "rent *ac" is searched as a
            // single pattern.
            return term.IndexOf(Wildcard) < 0 && NormalizePartyKeywords(term).Count > 1;
        }

        private static bool IsWholeCellExactTerm(string term)
        {
            // A lone "#" is too short to count as an exact request and is searched as ordinary
            // text.
            return term.Length > 1 && term[term.Length - 1] == EqualsMarker;
        }

        private static string BuildWholeCellExactMatchClause(string columnName, string searchTerm)
        {
            string cleanedComparisonValue = searchTerm.Substring(0, searchTerm.Length - 1).Trim();
            if (string.IsNullOrEmpty(cleanedComparisonValue)) return string.Empty;

            // Narration cells hold free text, so "exact" here means the value appears as a
            // space-bounded run of words. Other columns need true equality.
            if (columnName == "Narration")
            {
                return BuildBoundaryNarrationMatchClause(columnName, cleanedComparisonValue);
            }

            return "[" + columnName + "] = '" + EscapeLiteralValue(cleanedComparisonValue) + "'";
        }

        private static string BuildBoundaryNarrationMatchClause(string columnName, string narrationValue)
        {
            string column = "[" + columnName + "]";
            string escapedNarrationValue = EscapeLikeValue(narrationValue);

            // There are four cases: the whole cell, the value at the start followed by a space,
            // the value at the end after a space, and the value in the middle surrounded by
            // spaces. "UPI#" matches "UPI 123" but not "UPIX".
            return "(" +
                column + " = '" + EscapeLiteralValue(narrationValue) + "' OR " +
                column + " LIKE '" + escapedNarrationValue + " %' OR " +
                column + " LIKE '% " + escapedNarrationValue + "' OR " +
                column + " LIKE '% " + escapedNarrationValue + " %')";
        }

        private static string BuildWholeWordSearchClause(string columnName, string wholeWordTerm)
        {
            bool isLeadingWildcard = wholeWordTerm.StartsWith(Wildcard.ToString(), StringComparison.Ordinal);
            bool isTrailingWildcard = wholeWordTerm.EndsWith(Wildcard.ToString(), StringComparison.Ordinal);
            string trimmed = wholeWordTerm.Trim(Wildcard);
            if (string.IsNullOrEmpty(trimmed)) return string.Empty;

            bool isWholeWordOnlySearch = !isLeadingWildcard && !isTrailingWildcard;

            // Despite the name, a term with no stars is a plain contains search ("%rent%") and not
            // a word-boundary match. "*rent" gives "%rent" and "rent*" gives "rent%".
            string pre = isWholeWordOnlySearch || isLeadingWildcard ? "%" : string.Empty;
            string post = isWholeWordOnlySearch || isTrailingWildcard ? "%" : string.Empty;

            return "[" + columnName + "] LIKE '" + pre + EscapeLikeValue(trimmed) + post + "'";
        }

        private static string BuildTokenAndClause(string columnName, string searchTerm)
        {
            var tokenClauses = NormalizePartyKeywords(searchTerm)
                .Select(token => BuildWholeWordSearchClause(columnName, token))
                .Where(clause => !string.IsNullOrEmpty(clause))
                .ToList();

            if (tokenClauses.Count == 0) return string.Empty;
            // Every word must appear somewhere in the cell, in any order. "rent office" matches
            // "office rent paid".
            return "(" + string.Join(" AND ", tokenClauses) + ")";
        }

        /// <summary>
        /// Clause matching rows whose Ledger is empty or a suspense account.
        /// </summary>
        public static string BuildSuspenseRowClause()
        {
            string ledgerColumn = "[Ledger 1]";
            string suspensePattern = "%Suspense A/C%";
            // NULL, whitespace-only and any ledger containing "Suspense A/C" all count as
            // suspense.
            return "(" + ledgerColumn + " IS NULL OR TRIM(" + ledgerColumn + ") = '' OR " +
                ledgerColumn + " LIKE '" + suspensePattern + "')";
        }

        /// <summary>
        /// Clause matching rows that are no longer in suspense.
        /// </summary>
        public static string BuildClearedRowClause()
        {
            // The IS NULL check inside the suspense clause means a NULL ledger is counted as
            // suspense and never as cleared.
            return "(NOT " + BuildSuspenseRowClause() + ")";
        }

        /// <summary>
        /// Clause matching rows whose Ledger equals the exact given value. Exact
        /// equality rather than a LIKE, so the ledger filter resolves to exactly the
        /// rows carrying that ledger. The suspense predicate is not included.
        /// </summary>
        public static string BuildLedgerEqualsClause(string ledgerName)
        {
            return BuildColumnEqualsClause("Ledger 1", ledgerName);
        }

        /// <summary>
        /// Clause matching rows whose Party Detected equals the exact given value.
        /// A blank party selects the rows where no party was detected.
        /// </summary>
        public static string BuildPartyEqualsClause(string partyName)
        {
            return BuildColumnEqualsClause("Party Detected", partyName);
        }

        private static string BuildColumnEqualsClause(string columnName, string value)
        {
            // Null means no filter. An empty string instead matches cells whose value is empty.
            if (value == null) return string.Empty;
            return "[" + columnName + "] = '" + EscapeLiteralValue(value) + "'";
        }

        /// <summary>
        /// Whether a ledger or party name can be typed into a keyword or search box.
        /// A value containing the clause delimiter or a RowFilter operator cannot be
        /// expressed as a search term.
        /// </summary>
        public static bool IsSearchableName(string name)
        {
            if (string.IsNullOrWhiteSpace(name)) return false;
            // The comma would split the name into separate terms. The other characters would make
            // IsAmountTerm treat a name that starts with them as an amount.
            return name.IndexOfAny(UnsafeSearchNameChars) < 0;
        }

        /// <summary>
        /// Renders an exact-match term for the search box. The trailing "#" is the
        /// EqualsMarker that BuildWholeCellExactMatchClause reads as an explicit
        /// equality request rather than a substring search.
        /// </summary>
        public static string BuildFieldSearchTerm(string searchPrefix, string value)
        {
            // The value is inserted as is. IsSearchableName tells whether it can be written this
            // way and still be read back as one term.
            return searchPrefix + value + EqualsMarker;
        }

        /// <summary>
        /// Reads back the exact value carried by a prefixed "#"-marked term, or
        /// null when no such term is present.
        /// </summary>
        public static string ReadFieldSearchTerm(string searchPrefix, string searchText)
        {
            foreach (string token in NormalizeSearchTerms(searchText))
            {
                // The prefix match ignores case, the same as in BuildScopedTextClause.
                if (!token.StartsWith(searchPrefix, StringComparison.OrdinalIgnoreCase)) continue;

                string value = token.Substring(searchPrefix.Length).Trim();
                // Terms without the marker are skipped, so a plain "ledger:rent" search returns
                // null here even though it is prefixed.
                if (value.Length <= 1 || value[value.Length - 1] != EqualsMarker) continue;

                return value.Substring(0, value.Length - 1).Trim();
            }

            return null;
        }
    }
}
