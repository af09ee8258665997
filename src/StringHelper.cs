using System;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Text helpers shared by the converters and screens: voucher ids, amount signs, invoice
    /// numbers, name similarity and counted wording.
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// The start of every REMOTEID this app writes; ExistingTallyVoucher.IsCreatedByApp looks
        /// for it to tell the app's own vouchers from those entered in Tally.
        /// </summary>
        private const string RemoteIdPrefix = "Talrero-ExcelToTally-";

        /// <summary>
        /// A new REMOTEID for one voucher or master: the app's prefix and a fresh GUID, so no two
        /// calls give the same id.
        /// </summary>
        public static string GetUniqueRemoteID()
        {
            return RemoteIdPrefix + Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The amount without its leading minus sign, so "-1,250.50" gives "1,250.50".
        /// </summary>
        public static string RemoveAmountMinusSign(string amount)
        {
            return (amount ?? string.Empty).Trim().TrimStart('-').Trim();
        }

        /// <summary>
        /// Puts <paramref name="sign"/> ("" or "-") in front of the amount. A minus in front of an
        /// amount that is already negative cancels out, so "-" and "-50" give "50", as the tax
        /// lines do by removing "--".
        /// </summary>
        public static string HanldeAmountWithSign(string amount, string sign)
        {
            string value = (amount ?? string.Empty).Trim();
            if (sign == "-" && value.StartsWith("-"))
                return value.Substring(1).Trim();
            return sign + value;
        }

        /// <summary>
        /// The invoice number as a reconciliation key: upper case, letters and digits only, and
        /// no leading zeros, so "inv/0012" in the books and "INV-0012" on the portal give the same
        /// key. Blank gives "".
        /// </summary>
        public static string NormalizeInvoiceNumber(string invoiceNumber)
        {
            string key = new string((invoiceNumber ?? string.Empty).ToUpperInvariant()
                .Where(c => (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')).ToArray());
            return key.TrimStart('0');
        }

        /// <summary>
        /// How alike two names are, from 0 to 100, ignoring case and outer spaces: 100 less the
        /// share of the longer name that must be edited (Levenshtein) to turn one into the other.
        /// A blank name matches nothing.
        /// </summary>
        public static double GetMatchPercentage(string first, string second)
        {
            string a = (first ?? string.Empty).Trim().ToUpperInvariant();
            string b = (second ?? string.Empty).Trim().ToUpperInvariant();
            if (a.Length == 0 || b.Length == 0)
                return 0;

            int[] previous = Enumerable.Range(0, b.Length + 1).ToArray();
            for (int i = 1; i <= a.Length; i++)
            {
                int[] current = new int[b.Length + 1];
                current[0] = i;
                for (int j = 1; j <= b.Length; j++)
                {
                    int cost = a[i - 1] == b[j - 1] ? 0 : 1;
                    current[j] = Math.Min(Math.Min(current[j - 1] + 1, previous[j] + 1), previous[j - 1] + cost);
                }
                previous = current;
            }

            return 100.0 * (1.0 - (double)previous[b.Length] / Math.Max(a.Length, b.Length));
        }

        /// <summary>
        /// The count with its word, plural unless the count is one: "1 row", "3 rows".
        /// </summary>
        public static string Pluralize(int count, string word)
        {
            return count + " " + word + (count == 1 ? string.Empty : "s");
        }

        /// <summary>
        /// A cell or text as Tally master text: DBNull and null give "", and a bare ampersand
        /// becomes "&amp;amp;" (one already written as "&amp;amp;" stays so). The stock item converters
        /// count on this when they fold the writer's second escaping back.
        /// </summary>
        public static string ToTallyString(this object value)
        {
            string text = value == null || value == DBNull.Value ? string.Empty : value.ToString();
            return text.Replace("&amp;", "&").Replace("&", "&amp;");
        }
    }
}
