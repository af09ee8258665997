using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// The signed part of a V2 licence token, as LicenseTokenReader reads it once the signature
    /// checks out. Times are Unix seconds in UTC; 0 means not set.
    /// </summary>
    public class LicenseTokenPayload
    {
        public int ClientUID { get; set; }
        public int PCId { get; set; }

        /// <summary>
        /// The client's and the seat's GUIDs as hex text.
        /// </summary>
        public string ClientId { get; set; }
        public string ClientPCId { get; set; }

        public string Firm { get; set; }
        public int PlanId { get; set; }
        public string PlanName { get; set; }

        /// <summary>
        /// A line about the plan for the licence screen.
        /// </summary>
        public string Note { get; set; }

        /// <summary>
        /// The machine hashes the seat is bound to (see MachineFingerprint).
        /// </summary>
        public List<string> Machine { get; set; }

        public long IssuedAt { get; set; }

        /// <summary>
        /// How long the token may be used without a successful refresh.
        /// </summary>
        public long ValidUntil { get; set; }

        /// <summary>
        /// When the plan ends.
        /// </summary>
        public long ExpiresAt { get; set; }

        public SmartImportAllowance SmartImport { get; set; }

        public List<PlanFeature> Features { get; set; }

        public LicenseTokenPayload()
        {
            Machine = new List<string>();
            SmartImport = new SmartImportAllowance();
            Features = new List<PlanFeature>();
        }

        public DateTime IssuedAtUtc()
        {
            return FromUnix(IssuedAt);
        }

        public DateTime ValidUntilUtc()
        {
            return FromUnix(ValidUntil);
        }

        /// <summary>
        /// The plan's end in local time, or null when the token gives none.
        /// </summary>
        public DateTime? ExpiresOnLocal()
        {
            return ExpiresAt > 0 ? FromUnix(ExpiresAt).ToLocalTime() : (DateTime?)null;
        }

        /// <summary>
        /// The features of the plan still running at the given UTC time.
        /// </summary>
        public IEnumerable<int> ActiveFeatureIds(DateTime utcNow)
        {
            return ActiveFeatures(utcNow).Select(feature => feature.Id).Distinct();
        }

        public Dictionary<int, string> ActiveFeatureNames(DateTime utcNow)
        {
            var names = new Dictionary<int, string>();
            foreach (var feature in ActiveFeatures(utcNow))
            {
                names[feature.Id] = feature.Name;
            }
            return names;
        }

        private IEnumerable<PlanFeature> ActiveFeatures(DateTime utcNow)
        {
            // A feature with no end date runs as long as the plan does.
            return (Features ?? new List<PlanFeature>())
                .Where(feature => feature.Until == 0 || FromUnix(feature.Until) > utcNow);
        }

        private static DateTime FromUnix(long seconds)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds);
        }

        /// <summary>
        /// Smart Import sheets the plan allows and has used.
        /// </summary>
        public class SmartImportAllowance
        {
            public bool Unlimited { get; set; }
            public int Limit { get; set; }
            public int Used { get; set; }
        }

        /// <summary>
        /// One feature of the plan (an AccountType or feature number) and when it ends.
        /// </summary>
        public class PlanFeature
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public long Until { get; set; }
        }
    }
}
