/*
 * Pulls a counterparty name out of a bank narration string by trying progressively looser
 * strategies. Extract first cuts off any " | Ref:" tail and rejects narrations whose first three
 * words hold a charge word or banned phrase. It then tries a POS-specific word filter, then a
 * protocol-table lookup that reads one separator-delimited segment, and finally scores every
 * segment and keeps the one with the most words. The protocol and scan strategies clean candidates
 * through the same per-word filter, and all three apply the same four-character length check. The
 * result is never null; an empty string means no name was found.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Best-effort extraction of a human name from a cleaned narration.
    /// Returns the best name-like text when one can be distinguished from account/reference codes;
    /// returns an empty string when the narration is blank, starts with a charge/fee marker,
    /// or holds no name-like text.
    /// </summary>
    public static class PartyNameExtractor
    {
        /// <summary>
        /// Segment delimiters: the protocol and scan strategies split a narration on these, so
        /// "UPI/123/CR/RAVI KUMAR" becomes four segments. Spaces are not among them, so a
        /// multi-word name stays inside one segment.
        /// </summary>
        private static readonly char[] OuterSeparators = { '/', '-', '|', '*', ':', ';', '\\' };
        /// <summary>
        /// Word delimiters inside a segment; runs of spaces or tabs produce no empty words because
        /// empty entries are removed.
        /// </summary>
        private static readonly char[] WordSeparators = { ' ', '\t' };
        /// <summary>
        /// Trimmed only from the two ends of each word, so "(RAVI)," becomes "RAVI" while an inner
        /// apostrophe as in "D'SOUZA" is kept.
        /// </summary>
        private static readonly char[] EdgePunctuation = { ',', '.', '(', ')', '#', '"', '\'' };

        // Protocol/marketing/etc — strings that look name-like but are never a real person.
        private static readonly string[] BannedSubstrings = {
            "ATM", "ATW", "NFS", "CASH", "EMI", "MIN BAL", "SERVICE TAX", "ANNUAL FEE", "OPENING BALANCE", "CLOSING BALANCE"
        };
        /// <summary>
        /// Compared as whole words, ignoring case, against only the first three words of the
        /// narration; one hit makes Extract return an empty string, so "NEFT CHG REVERSAL" is
        /// rejected but a charge word in fourth place is not.
        /// </summary>
        private static readonly HashSet<string> BlockedWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "CHARGES", "CHARGE", "CHG", "CHGS", "INTEREST", "GST", "TDS", "FEE", "FEES", "PENALTY"
        };

        // Words that are server tags / payment protocols / generic connector words rather than
        // part of a person's name, even when they look like alphabetic tokens in the narration.
        private static readonly HashSet<string> StopWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "UPI", "NEFT", "IMPS", "RTGS", "ACH", "ECS", "NACH", "POS", "ATM", "TXN", "REF", "REFNO",
            "CHQ", "CHEQUE", "TRF", "TFR", "INB", "NETBANKING", "NEFTINW", "NEFTOUT", "INW", "OUT", "OUTW",
            "PAYMENT", "PAYMNT", "PMT", "TRANSFER", "CREDIT", "DEBIT", "COLLECTION", "MANDATE", "AUTOPAY",
            "BY", "TO", "FROM", "THE", "AND", "FOR", "VIA", "WDL", "DEP", "DEPOSIT",
            "MOBILE", "BANKING", "ONLINE", "SELF", "MISC", "OTHERS", "PURCHASE",
            "BIL", "BILLDESK", "RAZORPAY", "PAYU", "CCAVENUE"
        };

        // Bank-identifier strings that can slip through as standalone tokens (AXIS, IDFC, etc.)
        private static readonly HashSet<string> BankCodeWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "HDFC", "ICICI", "SBI", "AXIS", "KOTAK", "YESB", "IDFC", "PNB", "BOB", "CANARA", "UNION",
            "INDUSIND", "FEDERAL", "RBL", "IDBI", "UCO", "CBIN", "PAYTM", "PHONEPE", "GPAY", "AIRTEL",
            "OKAXIS", "OKHDFCBANK", "OKICICI", "OKSBI"
        };

        /// <summary>
        /// Whole-token payment handle such as "user.1@okaxis"; '@' is not a separator, so such
        /// tokens survive tokenising and are dropped here as words.
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex UpiRegex =
            new System.Text.RegularExpressions.Regex(@"^[A-Za-z0-9._-]+@[A-Za-z0-9.]+$", System.Text.RegularExpressions.RegexOptions.Compiled);
        /// <summary>
        /// Masked number: optional digits, at least two X in either case, optional digits, e.g.
        /// "XXXX1234" or "4xxx9". A bare "XX" also matches.
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex MaskedAccountRegex =
            new System.Text.RegularExpressions.Regex(@"^\d*X{2,}\d*$", System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        /// <summary>
        /// Reference-like token: up to six letters, then at least four digits, then any letters or
        /// digits, e.g. "TXN00451" or "123456AB"; "ABCDEFG1234" does not match because it starts
        /// with seven letters.
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex ReferenceNumberRegex =
            new System.Text.RegularExpressions.Regex(@"^[A-Za-z]{0,6}\d{4,}[A-Za-z0-9]*$", System.Text.RegularExpressions.RegexOptions.Compiled);
        /// <summary>
        /// Date-shaped token with '-', '/' or '.' separators, e.g. "12/05", "2024-01-31" or
        /// "3.4.24"; the third part is optional.
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex DateLikeRegex =
            new System.Text.RegularExpressions.Regex(@"^\d{1,4}[-/.]\d{1,2}([-/.]\d{1,4})?$", System.Text.RegularExpressions.RegexOptions.Compiled);

        /// <summary>
        /// Per-row entry from the protocol pattern table — Pattern is the protocol token and
        /// FieldIndex is the segment to read the counterparty name from. UPI and IMPS read
        /// index 3; the other protocols read index 2.
        /// </summary>
        private static readonly ProtocolPatternEntry[] ProtocolPatterns = new[]
        {
            new ProtocolPatternEntry("UPI", 3),
            new ProtocolPatternEntry("NEFT", 2),
            new ProtocolPatternEntry("IMPS", 3),
            new ProtocolPatternEntry("RTGS", 2),
            new ProtocolPatternEntry("NACH", 2),
            new ProtocolPatternEntry("ACH", 2),
            new ProtocolPatternEntry("ECS", 2),
            new ProtocolPatternEntry("CHQ", 2),
        };

        /// <summary>
        /// Pairs a protocol prefix with the zero-based segment index that TryExtractFromProtocol
        /// reads; both values are set once in the constructor and exposed through methods.
        /// </summary>
        private class ProtocolPatternEntry
        {
            private readonly string pattern;
            private readonly int fieldIndex;

            public ProtocolPatternEntry(string p, int i)
            {
                pattern = p;
                fieldIndex = i;
            }

            public string Pattern() { return pattern; }
            public int FieldIndex() { return fieldIndex; }
        }

        // ---------------------------------------------------------------------

        public static string Extract(string narration)
        {
            // Everything from the first " | Ref:" onward, in any case, is dropped before any
            // check, so text after that marker can neither yield nor block a name.
            string cleaned = StripNumberedMarker(narration);
            if (string.IsNullOrWhiteSpace(cleaned)) return string.Empty;
            if (IsBankOrCodeOnly(cleaned)) return string.Empty;

            // Order matters: POS narrations are tried before the protocol table. A null from
            // either strategy means "not applicable or nothing plausible" and hands control on;
            // only ScanForName returns the empty string, which keeps Extract's result non-null.
            string fromPos = TryExtractPos(cleaned);
            if (fromPos != null) return fromPos;

            string fromProtocol = TryExtractFromProtocol(cleaned);
            if (fromProtocol != null) return fromProtocol;

            return ScanForName(cleaned);
        }

        // ---------------------------------------------------------------------
        // Marker / blocklist filtering
        // ---------------------------------------------------------------------

        private static string StripNumberedMarker(string narration)
        {
            if (string.IsNullOrWhiteSpace(narration)) return string.Empty;
            int refIdx = narration.IndexOf(" | Ref:", StringComparison.OrdinalIgnoreCase);
            string body = refIdx >= 0 ? narration.Substring(0, refIdx) : narration;
            return body.Trim();
        }

        private static bool IsBankOrCodeOnly(string cleaned)
        {
            // Only the first three words are inspected, so a blocked word later in the narration
            // does not stop extraction.
            List<string> words = TokenizeWords(cleaned).Take(3).ToList();
            if (words.Any(BlockedWords.Contains)) return true;

            // Rejoining with single spaces normalises tabs and repeated spaces so two-word phrases
            // like "MIN BAL" can match. E.g. "ATM\tWDL 1234" becomes "ATM WDL 1234", which starts
            // with "ATM" at a boundary and is rejected; "CASHBACK OFFER" is kept because 'B'
            // follows "CASH".
            string normalised = string.Join(" ", words);
            return BannedSubstrings.Any(phrase => StartsAtWordBoundary(normalised, phrase));
        }

        private static bool StartsAtWordBoundary(string c, string e)
        {
            // True only when c begins with e ignoring case and the next character, if any, is not
            // a letter or digit: "UPI/..." matches "UPI", "UPIX" does not.
            if (!c.StartsWith(e, StringComparison.OrdinalIgnoreCase)) return false;
            return c.Length == e.Length || !char.IsLetterOrDigit(c[e.Length]);
        }

        private static string TryExtractPos(string cleaned)
        {
            List<string> words = TokenizeWords(cleaned).ToList();
            // Only narrations whose first word is exactly POS take this path; null passes control
            // to the protocol strategy.
            if (words.Count == 0 || !words[0].Equals("POS", StringComparison.OrdinalIgnoreCase))
                return null;

            // Leading masked-card and reference tokens are skipped; stop words and words without
            // letters (dates, numbers) or with reference numbers among the rest are then dropped.
            List<string> trailing = words.Skip(1).SkipWhile(IsMembershipCardPartialMask)
                .Where(word => !StopWords.Contains(word) && !ReferenceNumberRegex.IsMatch(word) && word.Any(char.IsLetter)).ToList();
            // With three or more surviving words the last one is dropped, e.g. "POS XXXX1234
            // AMAZON RETAIL MUMBAI" keeps "AMAZON RETAIL"; one or two words are kept whole.
            if (trailing.Count >= 3) trailing.RemoveAt(trailing.Count - 1);

            string candidate = string.Join(" ", trailing).Trim();
            // A result under four characters gives null, so the protocol and scan strategies still
            // get a try.
            return IsPlausiblePersonName(candidate) ? candidate : null;
        }

        private static bool IsMembershipCardPartialMask(string word)
        {
            // Accepts reference numbers as well as masks, so SkipWhile drops any leading run of
            // either kind right after POS.
            return MaskedAccountRegex.IsMatch(word) || ReferenceNumberRegex.IsMatch(word);
        }

        // ---------------------------------------------------------------------
        // Protocol narrations — name is read from the protocol's field index
        // ---------------------------------------------------------------------

        private static string TryExtractFromProtocol(string cleaned)
        {
            List<string> parts = SplitOuterSegments(cleaned);
            // Fewer than two segments means there is no field to read, so narrations without an
            // outer separator go straight to the scan.
            if (parts.Count < 2) return null;
            // Only the first segment is compared, at a word boundary: "UPI/..." and "NEFT CR-..."
            // match while "UPIREF/..." does not. None of the listed prefixes can match the same
            // segment as another.
            ProtocolPatternEntry matched = ProtocolPatterns.FirstOrDefault(entry => StartsAtWordBoundary(parts[0], entry.Pattern()));
            if (matched == null) return null;

            // E.g. "UPI/412345678901/CR/RAVI KUMAR/HDFC" reads index 3, "RAVI KUMAR", which
            // survives word cleaning and is returned. An index past the end reads as empty and
            // fails the length check.
            string primary = TrimAndCleanWords(ReadField(parts, matched.FieldIndex()));
            if (IsPlausiblePersonName(primary)) return primary;
            // When the fixed field is missing or implausible, the first plausible segment after
            // the protocol segment is used; null here lets Extract fall through to ScanForName.
            return FirstAlphabeticFieldFrom(parts);
        }

        private static string ReadField(List<string> parts, int index)
        {
            if (index < 0 || index >= parts.Count) return string.Empty;
            return parts[index];
        }

        private static string FirstAlphabeticFieldFrom(List<string> parts)
        {
            // parts[0] holds the protocol token and is skipped; the remaining segments are tried
            // in narration order.
            foreach (string segment in parts.Skip(1))
            {
                string candidate = TrimAndCleanWords(segment);
                if (IsPlausiblePersonName(candidate)) return candidate;
            }
            return null;
        }

        // ---------------------------------------------------------------------
        // Fall-through: scan every character run for the best name-like substring
        // ---------------------------------------------------------------------

        private static string ScanForName(string cleaned)
        {
            // Each segment is cleaned word by word, and only cleaned texts of at least four
            // characters stay as candidates.
            List<string> words = SplitOuterSegments(cleaned)
                .Select(TrimAndCleanWords)
                .Where(IsPlausiblePersonName)
                .ToList();

            // Most words wins, then the longer text; on a full tie the earlier segment stays first
            // because LINQ ordering is stable. E.g. "SHARMA" versus "RAVI KUMAR" gives "RAVI
            // KUMAR". No candidates give an empty string.
            return words
                .OrderByDescending(ScoreCandidate)
                .ThenByDescending(candidate => candidate.Length)
                .FirstOrDefault() ?? string.Empty;
        }

        private static string TrimAndCleanWords(string segment)
        {
            // Words are filtered one by one and rejoined with single spaces, so "RAVI 9876543210
            // KUMAR" becomes "RAVI KUMAR".
            IEnumerable<string> kept = TokenizeWords(segment).Where(IsAcceptableWord);
            return string.Join(" ", kept).Trim();
        }

        private static bool IsAcceptableWord(string word)
        {
            // Words under three characters are dropped even if alphabetic, so initials such as "K"
            // or "MR" vanish.
            if (word.Length < 3) return false;
            if (StopWords.Contains(word) || BankCodeWords.Contains(word)) return false;
            if (UpiRegex.IsMatch(word) || MaskedAccountRegex.IsMatch(word)) return false;
            if (DateLikeRegex.IsMatch(word) || ReferenceNumberRegex.IsMatch(word)) return false;
            // A word must hold at least one letter; a token like "1,234" that no regex matches
            // still fails here.
            return word.Any(char.IsLetter);
        }

        private static bool IsPlausiblePersonName(string candidate)
        {
            // Only a length test: four characters including spaces, so "RAVI" passes and "ABC"
            // fails.
            return !string.IsNullOrWhiteSpace(candidate) && candidate.Length >= 4;
        }

        private static int ScoreCandidate(string candidate)
        {
            // Word count of the cleaned candidate, used as ScanForName's primary ranking key.
            return TokenizeWords(candidate).Count();
        }

        // ---------------------------------------------------------------------
        // Tokenisation
        // ---------------------------------------------------------------------

        private static List<string> SplitOuterSegments(string cleaned)
        {
            // Trimming after the split can leave whitespace-only segments empty, which are then
            // removed; e.g. "NEFT / / RAVI" gives "NEFT" and "RAVI".
            return cleaned
                .Split(OuterSeparators, StringSplitOptions.RemoveEmptyEntries)
                .Select(segment => segment.Trim())
                .Where(segment => segment.Length > 0)
                .ToList();
        }

        private static IEnumerable<string> TokenizeWords(string c)
        {
            // Blank input yields an empty sequence without splitting.
            if (string.IsNullOrWhiteSpace(c)) return Enumerable.Empty<string>();
            return c.Split(WordSeparators, StringSplitOptions.RemoveEmptyEntries)
                .Select(word => word.Trim(EdgePunctuation))
                .Where(word => word.Length > 0);
        }
    }
}
