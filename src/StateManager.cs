using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ExcelToTally
{
    /// <summary>
    /// Indian states as Tally spells them, and the GST numbers (GSTIN) that carry them: a GSTIN is
    /// the 2-digit state code, the 10-character PAN, an entity character, a default character and
    /// a check character, e.g. 27AAPFU0939F1ZV.
    /// </summary>
    public static class StateManager
    {
        /// <summary>
        /// GST state codes and the state names as the company screens list them.
        /// </summary>
        private static readonly Dictionary<string, string> StatesByCode = new Dictionary<string, string>
        {
            { "01", "Jammu & Kashmir" },
            { "02", "Himachal Pradesh" },
            { "03", "Punjab" },
            { "04", "Chandigarh" },
            { "05", "Uttarakhand" },
            { "06", "Haryana" },
            { "07", "Delhi" },
            { "08", "Rajasthan" },
            { "09", "Uttar Pradesh" },
            { "10", "Bihar" },
            { "11", "Sikkim" },
            { "12", "Arunachal Pradesh" },
            { "13", "Nagaland" },
            { "14", "Manipur" },
            { "15", "Mizoram" },
            { "16", "Tripura" },
            { "17", "Meghalaya" },
            { "18", "Assam" },
            { "19", "West Bengal" },
            { "20", "Jharkhand" },
            { "21", "Odisha" },
            { "22", "Chhattisgarh" },
            { "23", "Madhya Pradesh" },
            { "24", "Gujarat" },
            { "25", "Daman & Diu" },
            { "26", "Dadra & Nagar Haveli and Daman & Diu" },
            { "27", "Maharashtra" },
            { "28", "Andhra Pradesh" },
            { "29", "Karnataka" },
            { "30", "Goa" },
            { "31", "Lakshadweep" },
            { "32", "Kerala" },
            { "33", "Tamil Nadu" },
            { "34", "Puducherry" },
            { "35", "Andaman & Nicobar Islands" },
            { "36", "Telangana" },
            { "37", "Andhra Pradesh" },
            { "38", "Ladakh" }
        };

        /// <summary>
        /// State code digits, the PAN (five letters, four digits, a letter), then the entity,
        /// default and check characters.
        /// </summary>
        private static readonly Regex GstinFormat = new Regex("^[0-9]{2}[A-Z]{5}[0-9]{4}[A-Z][0-9A-Z]{3}$");

        private const string CodeCharacters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// What is wrong with a GSTIN, checked in this order: format, state code, check
        /// character. Case and outer spaces are forgiven.
        /// </summary>
        public static GstinProblem FindGSTINProblem(string gstin)
        {
            string value = (gstin ?? string.Empty).Trim().ToUpperInvariant();
            if (!GstinFormat.IsMatch(value))
                return GstinProblem.WrongFormat;
            if (!StatesByCode.ContainsKey(value.Substring(0, 2)))
                return GstinProblem.UnknownStateCode;
            if (value[14] != CheckCharacter(value))
                return GstinProblem.WrongCheckDigit;
            return GstinProblem.None;
        }

        /// <summary>
        /// The GSTIN check character: each of the first 14 characters counts 0-35, every second
        /// one doubled; the base-36 digits of the products are added, and the check character
        /// brings the sum up to a multiple of 36.
        /// </summary>
        private static char CheckCharacter(string gstin)
        {
            int sum = 0;
            for (int i = 0; i < 14; i++)
            {
                int product = CodeCharacters.IndexOf(gstin[i]) * (i % 2 == 0 ? 1 : 2);
                sum += product / 36 + product % 36;
            }
            return CodeCharacters[(36 - sum % 36) % 36];
        }

        /// <summary>
        /// True when the GSTIN has no problem at all.
        /// </summary>
        public static bool IsValidGSTIN(string gstin)
        {
            return FindGSTINProblem(gstin) == GstinProblem.None;
        }

        /// <summary>
        /// The typed GSTIN in upper case with everything but letters and digits taken out, so
        /// "27aapfu 0939-f1zv" gives "27AAPFU0939F1ZV". Null gives "".
        /// </summary>
        public static string NormalizeGSTIN(string gstin)
        {
            return new string((gstin ?? string.Empty).ToUpperInvariant()
                .Where(c => (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')).ToArray());
        }

        /// <summary>
        /// The normalised GSTIN, or "" when the cell holds no real GST number: text with no digit
        /// or no letter, such as "NA", "URP", "-" or "0". A mistyped number stays, so its problem
        /// can be shown.
        /// </summary>
        public static string CleanGSTIN(string gstin)
        {
            string value = NormalizeGSTIN(gstin);
            return value.Any(char.IsDigit) && value.Any(char.IsLetter) ? value : string.Empty;
        }

        /// <summary>
        /// The state of a valid GSTIN, from its first two digits; "" for a blank or bad one.
        /// </summary>
        public static string GetStateNameFromGSTIN(string gstin)
        {
            if (!IsValidGSTIN(gstin))
                return string.Empty;
            return StatesByCode[gstin.Trim().Substring(0, 2)];
        }

        /// <summary>
        /// The PAN inside a valid GSTIN (characters 3 to 12); "" for a blank or bad one.
        /// </summary>
        public static string ExtractPANFromGSTIN(string gstin)
        {
            if (!IsValidGSTIN(gstin))
                return string.Empty;
            return gstin.Trim().ToUpperInvariant().Substring(2, 10);
        }

        /// <summary>
        /// The state as Tally spells it when the text names one, ignoring case, spaces, digits and
        /// marks, with "and" for "&amp;": "jammu and kashmir" and "27-Maharashtra" are known.
        /// Other text comes back trimmed; blank gives "".
        /// </summary>
        public static string ToKnownStateName(string stateName)
        {
            string text = (stateName ?? string.Empty).Trim();
            string key = StateKey(text);
            return StatesByCode.Values.FirstOrDefault(state => key.Length > 0 && StateKey(state) == key) ?? text;
        }

        private static string StateKey(string name)
        {
            return new string(name.ToLowerInvariant().Replace("&", "and").Where(char.IsLetter).ToArray());
        }

        /// <summary>
        /// Every state name once, in alphabetical order, as the state pick lists show them.
        /// </summary>
        public static List<string> GetAllStateNames()
        {
            return StatesByCode.Values.Distinct().OrderBy(state => state, StringComparer.Ordinal).ToList();
        }

        /// <summary>
        /// The state of the company the app is connected to: its state name from Tally, else the
        /// state of its GSTIN; "" when neither is known.
        /// </summary>
        public static string GetConnectedCompanyState()
        {
            Company company = AppInfo.CurrentSelection?.Company;
            if (company == null)
                return string.Empty;
            string state = ToKnownStateName(company.StateName);
            return state.Length > 0 ? state : GetStateNameFromGSTIN(company.GSTNo);
        }
    }
}
