/*
 * Derives an eight-digit reset code from a client ID and a challenge using HMAC-SHA256 with a
 * fixed key. Both inputs are normalized first, so dashes, spaces and letter case do not change the
 * code.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ExcelToTally
{
    public static class ResetCodeCalculator
    {
        public static string Calculate(string clientId, string challenge)
        {
            string normalizedClientId = NormalizeClientId(clientId);
            string normalizedChallenge = NormalizeChallenge(challenge);
            // The inputs are joined with a bar, so "ABC" and "ABCD2345" give "ABC|ABCD2345".
            string data = normalizedClientId + "|" + normalizedChallenge;

            using (HMACSHA256 provider = new HMACSHA256(Encoding.UTF8.GetBytes("RESET_CODE_HMAC_KEY_PLACEHOLDER")))
            {
                byte[] hash = provider.ComputeHash(Encoding.UTF8.GetBytes(data));
                // The first four hash bytes are read as an unsigned integer and reduced to
                // 0–99999999. "D8" pads with zeros, so 1234 becomes "00001234".
                uint numericValue = BitConverter.ToUInt32(hash, 0) % 100000000u;
                return numericValue.ToString("D8");
            }
        }

        public static string NormalizeChallenge(string challenge)
        {
            if (string.IsNullOrWhiteSpace(challenge))
            {
                return string.Empty;
            }

            return challenge.Replace("-", "").Replace(" ", "").Trim().ToUpperInvariant();
        }

        public static string NormalizeResetCode(string resetCode)
        {
            if (string.IsNullOrWhiteSpace(resetCode))
            {
                return string.Empty;
            }

            return resetCode.Replace("-", "").Replace(" ", "").Trim();
        }

        /// <summary>
        /// A blank ID maps to the fixed text NOCLIENT, so a code can still be computed.
        /// </summary>
        private static string NormalizeClientId(string clientId)
        {
            if (string.IsNullOrWhiteSpace(clientId))
            {
                return "NOCLIENT";
            }

            return clientId.Trim().ToUpperInvariant();
        }
    }
}
