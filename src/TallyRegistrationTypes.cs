using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// The GST registration types as Tally names them, and the words a sheet may use for them.
    /// </summary>
    public static class TallyRegistrationTypes
    {
        public const string Unregistered = "Unregistered";

        private const string Regular = "Regular";

        /// <summary>
        /// Words a sheet may use, in lower-case letters only, and the Tally type each stands for.
        /// </summary>
        private static readonly Dictionary<string, string> TypesByWord = new Dictionary<string, string>
        {
            { "regular", Regular },
            { "registered", Regular },
            { "unregistered", Unregistered },
            { "composition", "Composition" },
            { "consumer", "Consumer" },
            { "unknown", "Unknown" }
        };

        /// <summary>
        /// "Regular" for a party with a valid GSTIN, "Unregistered" for one without.
        /// </summary>
        public static string For(bool hasValidGstin)
        {
            return hasValidGstin ? Regular : Unregistered;
        }

        /// <summary>
        /// The Tally spelling of a registration type typed in any case or with spaces or marks,
        /// e.g. "REGISTERED" gives "Regular" and "un-registered" gives "Unregistered". Other text
        /// comes back trimmed.
        /// </summary>
        public static string Normalise(string registrationType)
        {
            string text = (registrationType ?? string.Empty).Trim();
            string type;
            return TypesByWord.TryGetValue(new string(text.ToLowerInvariant().Where(char.IsLetter).ToArray()), out type)
                ? type
                : text;
        }
    }
}
