using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ExcelToTally
{
    public static class MachineFingerprint
    {
        /*
         * A value reported when a component cannot be read. Treating these as real
         * would make every machine look the same and let one licence cover them all.
         */
        private static readonly HashSet<string> INVALID_VALUES = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "TO BE FILLED BY O.E.M.",
                "DEFAULT STRING",
                "SYSTEM SERIAL NUMBER",
                "NOT APPLICABLE",
                "N/A",
                "NONE",
                "0",
                "00000000",
                "123456789"
            };

        /// <summary>
        /// Every fingerprint this machine offers for a raw key, one per segment
        /// of a key joined with '|'.
        ///
        /// Ignores case, hashes the whole key when it does not have three segments,
        /// and skips invalid components instead of hashing them. Any one of these
        /// can be the value the token was issued against.
        /// </summary>
        public static List<string> Hashes(string rawKey)
        {
            // Upper-casing first means the case of a key never changes its hash.
            string normalized = rawKey.ToUpperInvariant();
            var segments = normalized.Split('|');

            if (segments.Length != 3)
            {
                // A key without exactly three segments is hashed as one whole value.
                return new List<string> { Sha256(normalized.Trim()) };
            }

            // Blank and placeholder segments are dropped, so a key like "A|NONE|B" gives two
            // hashes.
            var hashes = segments
                .Where(segment => segment.Trim().Length > 0 && !INVALID_VALUES.Contains(segment.Trim()))
                .Select(segment => Sha256(segment.Trim()))
                .ToList();

            // If every segment was dropped, the whole key is hashed instead, so the list is never
            // empty.
            if (hashes.Count == 0)
            {
                return new List<string> { Sha256(normalized.Trim()) };
            }

            return hashes;
        }

        /// <summary>
        /// True when any of this machine's fingerprints is among those a token allows.
        /// </summary>
        public static bool Matches(IEnumerable<string> tokenHashes, string rawKey)
        {
            if (tokenHashes == null || String.IsNullOrWhiteSpace(rawKey))
            {
                return false;
            }

            // A single hash in common is enough, so a machine still matches after one of its parts
            // changes.
            var allowed = new HashSet<string>(tokenHashes);
            return Hashes(rawKey).Any(allowed.Contains);
        }

        private static string Sha256(string value)
        {
            using (var sha = SHA256.Create())
            {
                // The hashes are compared as Base64 text, so they must be encoded the same way the
                // token encodes them.
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(value)));
            }
        }
    }
}
