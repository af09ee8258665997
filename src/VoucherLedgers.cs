/*
 * Holds the ledger names chosen for one voucher in two stores: a dictionary for plain ledgers
 * keyed by the constants below, and a list of key-and-rate entries for tax ledgers, matched by
 * rate through TaxLedgerFinder.IsSameRate. Callers fill it with Set and SetForRate and read it
 * back through Get, GetForRate or the named properties, and reading an absent entry gives an empty
 * string rather than null.
 */
using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    // Resolved ledger names for one voucher: plain ledgers by key, and
    // tax ledgers by key and rate.
    public class VoucherLedgers
    {
        public const string BaseKey      = "Base";
        public const string BaseLocalKey = "BaseLocal";
        public const string BaseInterKey = "BaseInter";
        public const string CgstKey      = "Cgst";
        public const string SgstKey      = "Sgst";
        public const string IgstKey      = "Igst";
        public const string CessKey      = "Cess";
        public const string RoundOffKey  = "RoundOff";
        public const string ExemptKey    = "Exempt";

        /// <summary>
        /// Keys use the default case-sensitive string comparer, so "cgst" and CgstKey are separate
        /// entries.
        /// </summary>
        private readonly Dictionary<string, string> ledgers = new Dictionary<string, string>();
        private readonly List<RateLedger> rateLedgers = new List<RateLedger>();

        /// <summary>
        /// Because Set stores null as empty too, callers can test the result's length without a
        /// null check.
        /// </summary>
        public string Get(string key)
        {
            string value;
            if (!ledgers.TryGetValue(key, out value))
            {
                return string.Empty;
            }
            return value;
        }

        public void Set(string key, string value)
        {
            ledgers[key] = value ?? string.Empty;
        }

        public string GetForRate(string key, decimal rate)
        {
            // The list is scanned in order, and the first entry with the same key whose rate
            // IsSameRate accepts wins.
            var entry = rateLedgers.FirstOrDefault(item => item.Key == key && TaxLedgerFinder.IsSameRate(item.Rate, rate));
            if (entry != null)
            {
                return entry.Ledger;
            }
            return string.Empty;
        }

        public void SetForRate(string key, decimal rate, string ledger)
        {
            // Removing every matching entry first keeps one ledger per key and rate, so a repeat
            // call replaces the earlier ledger instead of leaving it ahead in the list for
            // GetForRate to find.
            rateLedgers.RemoveAll(item => item.Key == key && TaxLedgerFinder.IsSameRate(item.Rate, rate));
            rateLedgers.Add(new RateLedger(key, rate, ledger ?? string.Empty));
        }

        public string Base
        {
            get { return Get(BaseKey); }
        }

        public string BaseLocal
        {
            get { return Get(BaseLocalKey); }
        }

        public string BaseInter
        {
            get { return Get(BaseInterKey); }
        }

        public string Cgst
        {
            get { return Get(CgstKey); }
        }

        public string Sgst
        {
            get { return Get(SgstKey); }
        }

        public string Igst
        {
            get { return Get(IgstKey); }
        }

        public string Cess
        {
            get { return Get(CessKey); }
        }

        public string RoundOff
        {
            get { return Get(RoundOffKey); }
        }

        public string Exempt
        {
            get { return Get(ExemptKey); }
        }

        private class RateLedger
        {
            public string Key { get; private set; }
            public decimal Rate { get; private set; }
            public string Ledger { get; private set; }

            public RateLedger(string key, decimal rate, string ledger)
            {
                Key = key;
                Rate = rate;
                Ledger = ledger;
            }
        }
    }
}
