using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Finds Tally ledgers that correspond to the profile's well-known entries: the base
    /// sale/purchase ledger, the CGST/SGST/IGST/Cess ledgers, round-off and exempt. When
    /// nothing matches, the result is empty.
    /// </summary>
    public class LedgerMatcher
    {
        private const decimal IntraStateSplit = 2m;

        private readonly List<TallyItem> _ledgers;

        public LedgerMatcher(List<TallyItem> ledgers)
        {
            // A null list becomes an empty one, so every lookup below returns empty instead of
            // needing its own null check.
            _ledgers = ledgers ?? new List<TallyItem>();
        }

        public List<string> GetNames()
        {
            // The names come back in the order Tally supplied the ledgers.
            return _ledgers.Select(ledger => ledger.Name).ToList();
        }

        /// <summary>
        /// The name suggested for <paramref name="key"/> (Base, BaseLocal, BaseInter, Cgst,
        /// Sgst, Igst, Cess, RoundOff, Exempt) under the given profile.
        /// </summary>
        public static string SuggestFor(string key, VoucherProfile profile)
        {
            // A null profile yields an empty suggestion rather than a failure.
            return profile != null ? NameFor(key, profile) : string.Empty;
        }

        /// <summary>
        /// The rate-aware counterpart of <see cref="SuggestFor"/>: the base and tax ledgers
        /// carry the rate in their names.
        /// </summary>
        public static string SuggestForRate(string key, decimal gstRate, VoucherProfile profile)
        {
            return profile != null ? NameForRate(key, gstRate, profile) : string.Empty;
        }

        /// <summary>
        /// The name of the Tally ledger with exactly this name (case-insensitive), or empty
        /// when Tally has no such ledger.
        /// </summary>
        public string FindExactName(string ledgerName)
        {
            // When names differ only in case, the first one in list order wins, and its own casing
            // is returned.
            TallyItem ledger = _ledgers.FirstOrDefault(
                item => string.Equals(item.Name, ledgerName, StringComparison.OrdinalIgnoreCase));
            return ledger != null ? ledger.Name : string.Empty;
        }

        public string FindInTally(string key, VoucherProfile profile)
        {
            // Keys are matched case-sensitively, so "cgst" falls to the default and gives an empty
            // result.
            switch (key)
            {
                // An empty needed word never matches anything in Contains, so for "Base" the word
                // step leaves the candidates as they are.
                case "Base":      return PickBase(profile.BaseLedgerGroup, profile.VoucherType, string.Empty);
                case "BaseLocal": return PickBase(profile.BaseLedgerGroup, profile.VoucherType, "local");
                case "BaseInter": return PickBase(profile.BaseLedgerGroup, profile.VoucherType, "inter");
                case "Cgst":      return FindTax("cgst", profile.TaxLedgerHint);
                case "Sgst":      return FindTax("sgst", profile.TaxLedgerHint);
                case "Igst":      return FindTax("igst", profile.TaxLedgerHint);
                case "Cess":      return FindTax("cess", profile.TaxLedgerHint);
                case "RoundOff":  return FindByName("round");
                case "Exempt":    return FindExempt(profile);
                default:          return string.Empty;
            }
        }

        /// <summary>
        /// The GST-free ledger: among ledgers with "exempt" in their name, the ones in the
        /// base group, else the ones naming the voucher type.
        /// </summary>
        private string FindExempt(VoucherProfile profile)
        {
            var exemptMatches = _ledgers
                .Where(ledger => Contains(ledger.Name, "exempt"))
                .ToList();
            // When BaseLedgerGroup is null or empty, Contains matches nothing, and the lookup
            // falls back to names containing the voucher type.
            var groupMatch = exemptMatches.Where(ledger => Contains(ledger.Group, profile.BaseLedgerGroup)).ToList();
            return PreferShortest(groupMatch.Any()
                ? groupMatch
                : exemptMatches.Where(ledger => Contains(ledger.Name, profile.VoucherType)).ToList());
        }

        /// <summary>
        /// The rate-aware Tally match: the base ledger is the one in the profile's base group
        /// carrying this rate, and the tax ledgers are those found for this rate.
        /// </summary>
        public string FindInTallyForRate(string key, decimal gstRate, VoucherProfile profile)
        {
            // The rate-aware search covers only the base and the three GST ledgers; cess,
            // round-off and exempt return empty here.
            var taxes = new TaxLedgerFinder(_ledgers, profile.TaxLedgerHint);
            switch (key)
            {
                // All three base keys share one rate-based lookup, so local and inter-state get
                // the same ledger.
                case "Base":
                case "BaseLocal":
                case "BaseInter":
                    return PickBaseByRate(profile.BaseLedgerGroup, gstRate);
                case "Cgst":
                    // Intra-state GST is split evenly between CGST and SGST, e.g. 18 gives 9 each
                    // and 5 gives 2.5 each.
                    return taxes.Find("cgst", gstRate / 2, string.Empty);
                case "Sgst":
                    return taxes.Find("sgst", gstRate / 2, string.Empty);
                case "Igst":
                    return taxes.Find("igst", gstRate, string.Empty);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The profile's bare ledger names, nothing matched to Tally.
        /// </summary>
        private static string NameFor(string key, VoucherProfile profile)
        {
            switch (key)
            {
                case "Base":      return profile.BaseLedgerName;
                case "BaseLocal": return profile.LocalLedgerName;
                case "BaseInter": return profile.InterLedgerName;
                case "Cgst":      return Technique(profile, "CGST");
                case "Sgst":      return Technique(profile, "SGST");
                case "Igst":      return Technique(profile, "IGST");
                case "Cess":      return "Cess";
                case "RoundOff":  return "Round Off";
                // For a base name "Sales" this gives "Sales GST Exempted".
                case "Exempt":    return profile.BaseLedgerName + " GST Exempted";
                default:          return string.Empty;
            }
        }

        /// <summary>
        /// The rate-named suggestion: "BASE GST @ 18%", "CGST @ 9%"/"SGST @ 9%" and
        /// "IGST @ 18%"; any other key falls back to the bare name.
        /// </summary>
        private static string NameForRate(string key, decimal gstRate, VoucherProfile profile)
        {
            switch (key)
            {
                case "Base":      return BaseNameForRate(profile.BaseLedgerName, gstRate);
                case "BaseLocal": return BaseNameForRate(profile.LocalLedgerName, gstRate);
                case "BaseInter": return BaseNameForRate(profile.InterLedgerName, gstRate);
                // For a rate of 18 this gives the prefix followed by " CGST @ 9%".
                case "Cgst":      return Technique(profile, "CGST") + " @ " + Rate(gstRate / 2);
                case "Sgst":      return Technique(profile, "SGST") + " @ " + Rate(gstRate / 2);
                case "Igst":      return Technique(profile, "IGST") + " @ " + Rate(gstRate);
                // Cess, round-off and exempt names do not depend on the rate.
                default:          return NameFor(key, profile);
            }
        }

        private static string Technique(VoucherProfile profile, string tax)
        {
            // The prefix and the tax are always joined by one space, e.g. prefix "Output" gives
            // "Output CGST".
            return profile.TaxLedgerPrefix + " " + tax;
        }

        /// <summary>
        /// The rate-named base ledger, e.g. "SALE GST @ 18%".
        /// </summary>
        public static string BaseNameForRate(string ledgerName, decimal gstRate)
        {
            return ledgerName + " GST @ " + Rate(gstRate);
        }

        private static string Rate(decimal rate)
        {
            // "0.##" drops trailing zeros and rounds to two places, so 18 gives "18%", 2.5 gives
            // "2.5%" and 9.125 gives "9.13%". The decimal separator follows the current culture.
            return rate.ToString("0.##") + "%";
        }

        /// <summary>
        /// The base ledger for a rate: in the given group and carrying that rate in its name.
        /// </summary>
        private string PickBaseByRate(string group, decimal gstRate)
        {
            return PreferShortest(_ledgers
                .Where(ledger => Contains(ledger.Group, group))
                .Where(ledger => TaxLedgerFinder.HasRate(ledger.Name, gstRate))
                .ToList());
        }

        /// <summary>
        /// The base ledger: the base group's ledgers, else those naming the voucher type;
        /// narrowed to the needed word when any ledger has it, rate-less names preferred.
        /// </summary>
        private string PickBase(string group, string voucherType, string neededWord)
        {
            // Group matching is a case-insensitive substring test, so a group "Sales" also matches
            // "Sales Accounts".
            var candidates = _ledgers.Where(ledger => Contains(ledger.Group, group)).ToList();
            if (!candidates.Any())
            {
                // Only when no ledger sits in the group are names containing the voucher type
                // tried instead.
                candidates = _ledgers.Where(ledger => Contains(ledger.Name, voucherType)).ToList();
            }

            var wordMatches = candidates.Where(ledger => Contains(ledger.Name, neededWord)).ToList();
            // Each narrowing step applies only when it keeps at least one ledger, so a missing
            // word never empties the candidates.
            if (wordMatches.Any()) candidates = wordMatches;

            // Rate-less names come first so the generic ledger beats "Sales GST @ 18%". Among the
            // rest, the shortest name wins.
            return PreferShortest(PreferRateless(candidates));
        }

        /// <summary>The ledgers whose names carry no rate, or all of them when every one does.</summary>
        private static List<TallyItem> PreferRateless(List<TallyItem> candidates)
        {
            var rateless = candidates.Where(ledger => !TaxLedgerFinder.MentionsRate(ledger.Name)).ToList();
            // Falling back to all candidates keeps a result when every ledger carries a rate.
            return rateless.Any() ? rateless : candidates;
        }

        /// <summary>
        /// One of CGST / SGST / IGST / CESS: ledgers named for the tax, narrowed to the
        /// duties group and then to the hint when either has matches.
        /// </summary>
        private string FindTax(string tax, string hint)
        {
            List<TallyItem> byTax = _ledgers
                .Where(ledger => Contains(ledger.Name, tax))
                .ToList();
            // Without any ledger named for the tax, the narrowing steps have nothing to work on.
            if (!byTax.Any()) return string.Empty;

            List<TallyItem> taxGroup = byTax
                .Where(ledger => Contains(ledger.Group, "duties"))
                .ToList();
            // Ledgers in a "duties" group are preferred over same-named ledgers elsewhere.
            if (taxGroup.Any()) byTax = taxGroup;

            List<TallyItem> byTechnique = byTax
                .Where(ledger => Contains(ledger.Name, hint))
                .ToList();
            // An empty hint matches nothing, so it leaves the list unchanged.
            if (byTechnique.Any()) byTax = byTechnique;

            return PreferShortest(PreferRateless(byTax));
        }

        private string FindByName(string part)
        {
            return PreferShortest(_ledgers.Where(ledger => Contains(ledger.Name, part)).ToList());
        }

        private static string PreferShortest(List<TallyItem> candidates)
        {
            // Null and empty lists both give an empty name, which callers read as "no match".
            if (candidates == null || !candidates.Any()) return string.Empty;

            // OrderBy is stable, so among names of equal length the earliest in Tally's list wins.
            return candidates
                .OrderBy(ledger => ledger.Name.Length)
                .First().Name;
        }

        private static bool Contains(string text, string part)
        {
            // A null or empty part never matches. Callers rely on this to skip a filter whose
            // profile value is blank.
            return !string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(part)
                   && text.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
