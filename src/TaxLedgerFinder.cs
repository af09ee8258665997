/*
 * Chooses a tax ledger for a GST rate from a list of company ledgers, and collects the distinct
 * GST rates in mapped rows. Find keeps ledgers whose name holds the tax word, then narrows to
 * "duties" groups and to names with the side hint when any match. It then returns the shortest
 * name holding a number within 0.1 of the rate, or else the caller's ledger. GstRateFinder uses
 * the same tolerance to treat near rates as one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace ExcelToTally
{
    /// <summary>Finds the right CGST/SGST/IGST ledger by GST slab rate.</summary>
    public class TaxLedgerFinder
    {
        public const string CgstWord = "cgst";
        public const string SgstWord = "sgst";
        public const string IgstWord = "igst";
        public const string CessWord = "cess";

        /// <summary>
        /// For example, rate 9.05 matches a ledger named "CGST 9%" because the difference is 0.05.
        /// </summary>
        private const decimal RateTolerance = 0.1m;
        /// <summary>
        /// Matches each run of digits with an optional decimal part, so "SGST 2.5%" yields 2.5.
        /// </summary>
        private static readonly Regex LedgerRate = new Regex(@"\d+(\.\d+)?",
            RegexOptions.Compiled);

        private readonly List<TallyItem> _ledgers;
        private readonly string _sideHint;

        public TaxLedgerFinder(List<TallyItem> ledgers, string sideHint)
        {
            _ledgers = ledgers ?? new List<TallyItem>();
            _sideHint = sideHint ?? string.Empty;
        }

        public string Find(string taxWord, decimal rate, string chosenLedger)
        {
            // A zero or negative rate skips the search and keeps the caller's ledger.
            if (rate <= 0m)
                return chosenLedger;
            TallyItem found = Candidates(taxWord)
                .FirstOrDefault(ledger => HasRate(ledger.Name, rate));
            return found != null ? found.Name : chosenLedger;
        }

        /// <summary>Ledgers of the tax family, narrowed to duties groups and
        /// to the voucher's own side where any match, shortest name first.</summary>
        private List<TallyItem> Candidates(string taxWord)
        {
            List<TallyItem> all = _ledgers.Where(ledger => Contains(ledger.Name, taxWord)).ToList();
            List<TallyItem> duty = all.Where(ledger => Contains(ledger.Group, "duties")).ToList();
            // Each narrowing is applied only when it leaves at least one ledger, so a filter that
            // matches nothing never empties the list.
            if (duty.Any()) all = duty;

            List<TallyItem> sided = all.Where(ledger => Contains(ledger.Name, _sideHint)).ToList();
            if (sided.Any())
                all = sided;

            // Shorter names come first, so "IGST 18%" is tried before "IGST 18% Input".
            return all.OrderBy(ledger => ledger.Name.Length).ToList();
        }

        public static bool HasRate(string ledgerName, decimal rate)
        {
            // Any number in the name that is within tolerance is enough.
            foreach (Match match in LedgerRate.Matches(ledgerName))
            {
                decimal value;
                if (decimal.TryParse(match.Value, out value) && IsSameRate(value, rate))
                    return true;
            }
            return false;
        }

        public static bool MentionsRate(string ledgerName)
        {
            return LedgerRate.IsMatch(ledgerName);
        }

        public static bool IsSameRate(decimal firstRate, decimal secondRate)
        {
            return Math.Abs(firstRate - secondRate) <= RateTolerance;
        }

        private static bool Contains(string value, string word)
        {
            // An empty word matches nothing, so an empty side hint leaves the list as it was.
            return !string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(word) &&
                   value.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }

    /// <summary>Distinct GST RATE values of the mapped rows, in ascending order.</summary>
    public static class GstRateFinder
    {
        public static List<decimal> Find(DataTable mappedRows)
        {
            var rates = new List<decimal>();
            foreach (DataRow row in mappedRows.Rows)
            {
                decimal rate;
                // Only cells that parse as numbers are taken.
                if (!RowSteps.Has(row, "GST RATE") ||
                    !decimal.TryParse(RowSteps.Text(row, "GST RATE"), out rate))
                    continue;

                rate = Math.Round(rate, 2);
                // Negative rates are skipped, and so is a rate within 0.1 of one already kept. For
                // example, 5 followed by 5.05 keeps only 5.
                if (rate < 0m || rates.Any(knownRate => TaxLedgerFinder.IsSameRate(knownRate, rate)))
                    continue;

                rates.Add(rate);
            }
            return rates.OrderBy(rate => rate).ToList();
        }
    }
}
