/*
 * Builds the help text that explains the three posting choices, using example ledger names from
 * LedgerMatcher for the given voucher profile. Describe joins the three paragraphs with a blank
 * line between each.
 */
using System;

namespace ExcelToTally
{
    /// <summary>
    /// Explains the three posting choices to the accountant.
    /// </summary>
    public static class PostingChoiceHelp
    {
        /// <summary>
        /// Each ticked example names one ledger for each of these two rates.
        /// </summary>
        private const decimal LowExampleRate = 5;
        private const decimal HighExampleRate = 18;

        private static readonly string Break = Environment.NewLine + Environment.NewLine;

        public static string Describe(VoucherProfile profile)
        {
            // A null profile gives an empty string, since every later step reads the profile.
            if (profile == null)
                return string.Empty;

            return "How should we post it in Tally?" + Break +
                   SeparateChoice(profile) + Break +
                   SplitChoice(profile) + Break +
                   RoundChoice();
        }

        private static string SeparateChoice(VoucherProfile profile)
        {
            // Ticked examples ask for a ledger at a given rate; the unticked one asks with no
            // rate, for the same role.
            return "Separate " + profile.BaseLedgerLabel.ToLower() + " for each GST rate" + Environment.NewLine +
                   "Ticked: one ledger per rate, e.g. " + Example("BaseLocal", LowExampleRate, profile) + ", " + Example("BaseLocal", HighExampleRate, profile) + "." + Environment.NewLine +
                   "Not ticked: one ledger for every rate, e.g. " + LedgerMatcher.SuggestFor("BaseLocal", profile) + ".";
        }

        private static string SplitChoice(VoucherProfile profile)
        {
            // When not ticked, three ledgers are shown, one each for Cgst, Sgst and Igst.
            return "Separate GST ledger for each rate" + Environment.NewLine +
                   "Ticked: e.g. " + Example("Cgst", LowExampleRate, profile) + ", " + Example("Cgst", HighExampleRate, profile) + "." + Environment.NewLine +
                   "Not ticked: e.g. " + LedgerMatcher.SuggestFor("Cgst", profile) + ", " + LedgerMatcher.SuggestFor("Sgst", profile) + ", " + LedgerMatcher.SuggestFor("Igst", profile) + ".";
        }

        private static string RoundChoice()
        {
            // These figures are fixed: 11,763.30 rounds to 11,763.00, leaving 0.30 for Round Off.
            return "Round off (untick for exact amount)" + Environment.NewLine +
                   "Ticked: the total is rounded, e.g. 11,763.00, and the difference goes to Round Off." + Environment.NewLine +
                   "Not ticked: the party gets the exact total, e.g. 11,763.30.";
        }

        private static string Example(string role, decimal rate, VoucherProfile profile)
        {
            return LedgerMatcher.SuggestForRate(role, rate, profile);
        }
    }
}
