/*
 * Supplies fixed help text for two search boxes: one over the bank suspense grid and one over
 * bills reviewed before they go to Tally. Each preset is a subtitle, an ordered list of SearchTip
 * entries and a footer note. Only the private constructor can build them, so no other combinations
 * can be created. The text only describes the search syntax; nothing here parses queries, so the
 * wording must be kept in step with how search really behaves.
 */
using System.Collections.Generic;

namespace ExcelToTally
{
    public sealed class SearchHelpContent
    {
        /// <summary>
        /// Setters are private, so the values are fixed once the constructor has run.
        /// </summary>
        public string Subtitle { get; private set; }
        public IReadOnlyList<SearchTip> Tips { get; private set; }
        public string FooterNote { get; private set; }

        /// <summary>
        /// Stores the given list reference as it is; each preset passes a new List every time.
        /// </summary>
        private SearchHelpContent(string subtitle, IReadOnlyList<SearchTip> tips, string footerNote)
        {
            Subtitle = subtitle;
            Tips = tips;
            FooterNote = footerNote;
        }

        /// <summary>
        /// Builds a new instance and a new list on every read, so callers never share one list.
        /// </summary>
        public static SearchHelpContent BankSuspense
        {
            get
            {
                // Tips are shown in the order listed. Each SearchTip takes three strings: the
                // syntax pattern, its explanation and an example. This set searches Narration by
                // default and offers the ledger:, narration: and party: column prefixes; # on
                // those columns means an equal-value match.
                return new SearchHelpContent(
                    "Ways to search and filter the suspense grid",
                    new List<SearchTip>
                    {
                        new SearchTip("text",
                            "Searches the Narration and matches wherever the text appears.",
                            "e.g.   salary"),
                        new SearchTip("text#",
                            "Exact match. The words must appear together exactly as written, and never inside a longer word.",
                            "e.g.   A B FABRICS#  finds A B FABRICS but not ALPHA FABRICS"),
                        new SearchTip("text*",
                            "Starts with. Matches values that begin with the text.",
                            "e.g.   UPI*"),
                        new SearchTip("*text",
                            "Ends with. Matches values that end with the text.",
                            "e.g.   *2024"),
                        new SearchTip("ledger:text",
                            "Searches the Ledger column instead of the Narration.",
                            "e.g.   ledger:HDFC"),
                        new SearchTip("narration:text",
                            "Searches the Narration column explicitly.",
                            "e.g.   narration:salary"),
                        new SearchTip("party:text",
                            "Searches the detected Party name. Useful on the Party Detected card.",
                            "e.g.   party:swiggy"),
                        new SearchTip("ledger:text#",
                            "On the Ledger and Party columns, # keeps only rows whose value equals the text exactly.",
                            "e.g.   ledger:HDFC Bank#"),
                        new SearchTip("text text",
                            "Narrow down. Keeps rows that contain every word, wherever each one appears.",
                            "e.g.   swiggy order"),
                        new SearchTip("text, text",
                            "Widen out. Keeps rows matching any one of the keywords.",
                            "e.g.   upi, swiggy"),
                        new SearchTip(">   <   =",
                            "Filter by amount. Use >= and <= too. An amount always narrows the rows the text found.",
                            "e.g.   salary, > 5000, < 20000")
                    },
                    "All searches ignore upper and lower case. Click a detected keyword to add it to the search, "
                    + "click it again to remove it. Combine any search with the direction and amount quick filters below the search box.");
            }
        }

        /// <summary>
        /// Has the same shape as BankSuspense, but for the bill review grid. Plain text searches
        /// five fields, the prefixes are party:, bill:, ledger:, gstin: and rate:, and there is no
        /// narration: prefix.
        /// </summary>
        public static SearchHelpContent ImportReview
        {
            get
            {
                // Here the amount operators filter the taxable value. The footer warns that
                // Replace Ledger 2 changes only the rows the current search shows, so that wording
                // must stay true if the replace behaviour changes.
                return new SearchHelpContent(
                    "Ways to search the bills before they go to Tally",
                    new List<SearchTip>
                    {
                        new SearchTip("text",
                            "Searches party, bill no, Ledger 2, GSTIN and narration, wherever the text appears.",
                            "e.g.   sunrise"),
                        new SearchTip("text#",
                            "Exact match. The words must appear together exactly as written, and never inside a longer word.",
                            "e.g.   A B FABRICS#  finds A B FABRICS but not ALPHA FABRICS"),
                        new SearchTip("text*",
                            "Starts with. Matches values that begin with the text.",
                            "e.g.   SUN*"),
                        new SearchTip("*text",
                            "Ends with. Matches values that end with the text.",
                            "e.g.   *25-26"),
                        new SearchTip("party:text",
                            "Searches only the Party column.",
                            "e.g.   party:sunrise"),
                        new SearchTip("bill:text",
                            "Searches only the Bill no column.",
                            "e.g.   bill:SUN-00249"),
                        new SearchTip("ledger:text",
                            "Searches only the Ledger 2 column.",
                            "e.g.   ledger:Purchase GST @ 28%#"),
                        new SearchTip("gstin:text",
                            "Searches only the GSTIN column.",
                            "e.g.   gstin:27ABCDE"),
                        new SearchTip("rate:number#",
                            "Keeps rows with this GST rate.",
                            "e.g.   rate:18#"),
                        new SearchTip("text text",
                            "Narrow down. Keeps rows that contain every word, wherever each one appears.",
                            "e.g.   sunrise 28%"),
                        new SearchTip("text, text",
                            "Widen out. Keeps rows matching any one of the keywords.",
                            "e.g.   sunrise, meadow"),
                        new SearchTip(">   <   =",
                            "Filter by taxable value. Use >= and <= too. An amount always narrows the rows the text found.",
                            "e.g.   sunrise, > 5000, < 20000")
                    },
                    "All searches ignore upper and lower case. Combine any search with the Show buttons next to the search box. "
                    + "\"Replace Ledger 2\" changes only the rows the search is showing.");
            }
        }
    }
}
