/*
 * Suggests a ledger for a bank narration by trying three strategies in a fixed order and returning
 * the first one that finds something. The first is an exact match of a caller-supplied ledger name
 * (95). The second is the longest stored keyword found inside the normalized narration (90). The
 * third scores word overlap between the narration and each known ledger name (82, 68 or 55). The
 * constructor filters the ledger names and keyword rules once, and later calls only read them.
 * When nothing matches, Detect returns an empty LedgerSuggestion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ExcelToTally
{
    /// <summary>
    /// Dictionary-first bank suspense ledger detection.
    ///
    /// Pipeline:
    /// 1) existing ledger → exact match against known ledger names
    /// 2) dictionary matching using the stored ledger keyword dictionary
    /// 3) dynamic narration parsing for unseen merchants / suppliers
    /// </summary>
    public class LedgerDetectionEngine
    {
        /// <summary>
        /// Channel words that bank narrations carry. They are removed from narration tokens in
        /// ExtractKeywords and in dynamic matching, but not from ledger-name tokens or from the
        /// dictionary substring match.
        /// </summary>
        private static readonly HashSet<string> TransactionChannelTokens = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "upi", "neft", "imps", "rtgs", "ach", "ecs", "nach", "pos", "atm", "txn", "ref", "refno", "chq", "trf", "tfr",
            "inb", "neftinw", "neftout"
        };

        /// <summary>
        /// Legal-form and filler words, stripped only from ledger names. For example, "Swiggy Foods
        /// Pvt Ltd" scores on [swiggy, foods], so suffixes that narrations rarely carry do not
        /// lower its match ratio.
        /// </summary>
        private static readonly HashSet<string> AuxiliaryLedgerTokens = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "the", "and", "ltd", "limited", "pvt", "private", "llp", "company", "corporation"
        };

        private readonly List<string> _ledgerNames;
        private readonly List<BankSuspenseAiEntity> _ledgerKeywordDictionary;

        public LedgerDetectionEngine(IEnumerable<string> ledgerNames, IEnumerable<BankSuspenseAiEntity> keywordRules)
        {
            // Names that differ only in case collapse to the first occurrence, so that is the
            // spelling TryDirectLedgerNameMatch returns. Names are not trimmed here, and only the
            // lookup input is trimmed later.
            _ledgerNames = (ledgerNames ?? Enumerable.Empty<string>())
                .Where(name => !string.IsNullOrWhiteSpace(name))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            // Rules lacking a keyword or ledger name are dropped here, so TryDictionaryMatch can
            // normalize NarrationKeyword and read LedgerName without null checks.
            _ledgerKeywordDictionary = (keywordRules ?? Enumerable.Empty<BankSuspenseAiEntity>())
                .Where(rule => rule != null &&
                               !string.IsNullOrWhiteSpace(rule.NarrationKeyword) &&
                               !string.IsNullOrWhiteSpace(rule.LedgerName))
                .ToList();
        }

        /// <summary>
        /// Returns the narration's meaningful words in first-seen order. Their original casing is
        /// kept because TokenizeOriginal does not lowercase, and repeats that differ only in case
        /// keep their first spelling. Example: "UPI/Swiggy/swiggy/12345" yields ["Swiggy"], because
        /// "UPI" is a channel word and "12345" is all digits.
        /// </summary>
        public IReadOnlyList<string> ExtractKeywords(string narration)
        {
            var result = new List<string>();
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (string token in TokenizeOriginal(narration))
            {
                if (!IsMeaningfulToken(token))
                    continue;

                if (TransactionChannelTokens.Contains(token))
                    continue;

                if (!seen.Add(token))
                    continue;

                result.Add(token);
            }

            return result;
        }

        public LedgerSuggestion Detect(string narration, string detectedLedgerName)
        {
            // Each strategy returns null when it finds nothing, so the chain stops at the first
            // non-null result. A higher-confidence strategy therefore wins even if a later one
            // would also match.
            return
                TryDirectLedgerNameMatch(detectedLedgerName) ??
                TryDictionaryMatch(narration) ??
                TryDynamicMerchantDetection(narration) ??
                new LedgerSuggestion();
        }

        private LedgerSuggestion TryDirectLedgerNameMatch(string detectedLedgerName)
        {
            if (string.IsNullOrWhiteSpace(detectedLedgerName))
                return null;

            string canonicalLedger = _ledgerNames.FirstOrDefault(name =>
                name.Equals(detectedLedgerName.Trim(), StringComparison.OrdinalIgnoreCase));

            if (canonicalLedger == null)
                return null;

            return new LedgerSuggestion
            {
                LedgerName = canonicalLedger,
                ConfidencePercent = 95
            };
        }

        private LedgerSuggestion TryDictionaryMatch(string narration)
        {
            // The narration and every keyword go through the same normalization, so "AMAZON*Pay"
            // contains the keyword "Amazon Pay" as "amazon pay". This match is a plain substring
            // test on the space-joined text, so word boundaries are not required.
            string normalizedNarration = NormalizeNarration(narration);
            if (normalizedNarration.Length == 0)
                return null;

            // Keywords are re-normalized on every call. The longest normalized keyword wins, and
            // among equal lengths the first rule in dictionary order is kept, because
            // OrderByDescending is a stable sort.
            var candidate = _ledgerKeywordDictionary
                .Select(rule => new
                {
                    Rule = rule,
                    Keyword = NormalizeNarration(rule.NarrationKeyword)
                })
                .Where(item => item.Keyword.Length > 0 && normalizedNarration.Contains(item.Keyword))
                .OrderByDescending(item => item.Keyword.Length)
                .FirstOrDefault();

            if (candidate == null)
                return null;

            return new LedgerSuggestion
            {
                LedgerName = candidate.Rule.LedgerName,
                VoucherType = candidate.Rule.VoucherSelect ?? string.Empty,
                ConfidencePercent = 90
            };
        }

        private LedgerSuggestion TryDynamicMerchantDetection(string narration)
        {
            var bestCandidate = GetRankedDynamicCandidates(narration).FirstOrDefault();
            if (bestCandidate == null)
                return null;

            return new LedgerSuggestion
            {
                LedgerName = bestCandidate.LedgerName,
                ConfidencePercent = CalculateConfidence(bestCandidate)
            };
        }

        private List<DynamicLedgerCandidate> GetRankedDynamicCandidates(string narration)
        {
            // Tokens here come from NormalizeToTokens, so they are lowercase, unlike the output of
            // ExtractKeywords.
            var narrationTokens = BuildMeaningfulTokenSet(narration);
            if (narrationTokens.Count == 0)
                return new List<DynamicLedgerCandidate>();

            var candidates = new List<DynamicLedgerCandidate>();

            foreach (string ledgerName in _ledgerNames)
            {
                DynamicLedgerCandidate candidate = ScoreLedgerCandidate(ledgerName, narrationTokens);
                if (candidate != null)
                    candidates.Add(candidate);
            }

            // Candidates are ordered by more matched ledger tokens first, then by higher match
            // ratio. List.Sort is not stable, so fully tied candidates can come back in either
            // order.
            candidates.Sort((left, right) =>
            {
                if (left.MatchedTokens.Count != right.MatchedTokens.Count)
                    return right.MatchedTokens.Count.CompareTo(left.MatchedTokens.Count);

                return right.MatchRatio.CompareTo(left.MatchRatio);
            });

            return candidates;
        }

        /// <summary>
        /// Example: ledger "Swiggy Foods Pvt Ltd" gives tokens [swiggy, foods]. Against the
        /// narration tokens {swiggy, order}, swiggy matches exactly and foods does not, so 1 token
        /// is matched, the ratio is 0.5, HasExactTokenMatch is true, and CalculateConfidence
        /// returns 68.
        /// </summary>
        private static DynamicLedgerCandidate ScoreLedgerCandidate(string ledgerName, HashSet<string> narrationTokens)
        {
            var ledgerTokens = TokenizeMerchantName(ledgerName);
            if (ledgerTokens.Count == 0)
                return null;

            var matchedTokens = new List<string>();
            bool hasExactTokenMatch = false;

            foreach (string ledgerToken in ledgerTokens)
            {
                if (narrationTokens.Contains(ledgerToken))
                {
                    matchedTokens.Add(ledgerToken);
                    hasExactTokenMatch = true;
                    continue;
                }

                // A fuzzy hit counts toward MatchedTokens and the ratio but does not set
                // HasExactTokenMatch. For example, the ledger token "amazon" fuzzy-matches the
                // narration token "amazonpay".
                bool fuzzyMatch = narrationTokens.Any(narrationToken => TokensMatch(ledgerToken, narrationToken));
                if (fuzzyMatch)
                    matchedTokens.Add(ledgerToken);
            }

            // A ledger sharing no token with the narration is not a candidate. A null return here
            // keeps it out of the ranked list.
            if (matchedTokens.Count == 0)
                return null;

            return new DynamicLedgerCandidate
            {
                LedgerName = ledgerName,
                MatchedTokens = matchedTokens,
                MatchRatio = (double)matchedTokens.Count / ledgerTokens.Count,
                HasExactTokenMatch = hasExactTokenMatch
            };
        }

        /// <summary>
        /// 82 requires every ledger token matched and at least two of them. A one-word ledger
        /// matched in full therefore gets 68 if the match was exact, or 55 if it was only fuzzy.
        /// Any other candidate with at least one exact token and half its tokens matched gets 68.
        /// </summary>
        private static int CalculateConfidence(DynamicLedgerCandidate candidate)
        {
            bool fullLedgerMatch = candidate.MatchRatio >= 1.0;
            bool hasMultipleMatchedTokens = candidate.MatchedTokens.Count >= 2;

            if (fullLedgerMatch && hasMultipleMatchedTokens)
                return 82;
            if (candidate.HasExactTokenMatch && candidate.MatchRatio >= 0.5)
                return 68;

            return 55;
        }

        /// <summary>
        /// Both tokens are lowercase, so ordinal Contains works. Either token may contain the
        /// other: "pay" and "amazonpay" match in both argument orders.
        /// </summary>
        private static bool TokensMatch(string ledgerToken, string narrationToken)
        {
            return narrationToken.Contains(ledgerToken) || ledgerToken.Contains(narrationToken);
        }

        private static HashSet<string> BuildMeaningfulTokenSet(string narration)
        {
            var tokens = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (string token in NormalizeToTokens(narration))
            {
                if (!IsMeaningfulToken(token))
                    continue;

                if (TransactionChannelTokens.Contains(token))
                    continue;

                tokens.Add(token);
            }

            return tokens;
        }

        private static List<string> TokenizeMerchantName(string ledgerName)
        {
            var tokens = new List<string>();

            foreach (string token in NormalizeToTokens(ledgerName))
            {
                if (!IsMeaningfulToken(token))
                    continue;

                if (AuxiliaryLedgerTokens.Contains(token))
                    continue;

                tokens.Add(token);
            }

            return tokens;
        }

        private static bool IsMeaningfulToken(string token)
        {
            // Tokens under three characters and pure numbers, such as reference or account digits,
            // never count as words. Mixed tokens like "abc123" are kept.
            return !string.IsNullOrWhiteSpace(token) &&
                   token.Length >= 3 &&
                   !token.All(char.IsDigit);
        }

        private static string NormalizeNarration(string narration)
        {
            return string.Join(" ", NormalizeToTokens(narration));
        }

        private static IEnumerable<string> NormalizeToTokens(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return Enumerable.Empty<string>();

            // The text is lowercased before the ASCII-only pattern runs. Accented or non-Latin
            // letters therefore become separators rather than token characters.
            string normalized = Regex.Replace(text.ToLowerInvariant(), @"[^a-z0-9]+", " ");
            return normalized.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static IEnumerable<string> TokenizeOriginal(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return Enumerable.Empty<string>();

            // Same splitting as NormalizeToTokens but without lowercasing, which lets
            // ExtractKeywords return words as written.
            string normalized = Regex.Replace(text, @"[^a-zA-Z0-9]+", " ");
            return normalized.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Scoring result for one ledger name. It is produced by ScoreLedgerCandidate, ranked in
        /// GetRankedDynamicCandidates, and turned into a confidence by CalculateConfidence.
        /// </summary>
        private class DynamicLedgerCandidate
        {
            public string LedgerName { get; set; }
            public List<string> MatchedTokens { get; set; }
            public double MatchRatio { get; set; }
            public bool HasExactTokenMatch { get; set; }
        }
    }
}
