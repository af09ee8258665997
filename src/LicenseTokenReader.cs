using System;
using System.Security.Cryptography;
using System.Text;
using System.Web.Script.Serialization;

namespace ExcelToTally
{
    public static class LicenseTokenReader
    {
        /// <summary>
        /// Returns the payload if the signature is valid, or null.
        /// Never throws on a bad token, so one corrupted file cannot crash the app.
        /// </summary>
        public static LicenseTokenPayload Read(string token, string sharedSecret)
        {
            // Both the token and the secret are required; without either there is nothing to
            // verify.
            if (string.IsNullOrEmpty(token) || string.IsNullOrEmpty(sharedSecret))
            {
                return null;
            }

            var parts = token.Split('.');
            // The token has exactly two parts, the payload and the signature, each encoded as
            // Base64Url.
            if (parts.Length != 2)
            {
                return null;
            }

            try
            {
                var payloadBytes = Base64UrlDecode(parts[0]);
                var signatureBytes = Base64UrlDecode(parts[1]);

                // The signature is checked against the raw payload bytes before any JSON is
                // parsed.
                if (!VerifySignature(payloadBytes, signatureBytes, sharedSecret))
                {
                    return null;
                }

                var payloadJson = Encoding.UTF8.GetString(payloadBytes);
                return new JavaScriptSerializer().Deserialize<LicenseTokenPayload>(payloadJson);
            }
            catch (FormatException)
            {
                return null;
            }
            catch (CryptographicException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        private static bool VerifySignature(byte[] payload, byte[] signature, string sharedSecret)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(sharedSecret)))
            {
                var expected = hmac.ComputeHash(payload);
                return ConstantTimeEquals(expected, signature);
            }
        }

        /// <summary>
        /// A plain loop rather than a comparison that leaves early, so a guessed
        /// signature cannot be sped up by timing how long the check takes to fail
        /// (a timing attack).
        /// </summary>
        private static bool ConstantTimeEquals(byte[] left, byte[] right)
        {
            // Returning early on a length mismatch only reveals the length, which the HMAC fixes
            // at 32 bytes.
            if (left.Length != right.Length)
            {
                return false;
            }

            int difference = 0;
            for (int i = 0; i < left.Length; i++)
            {
                difference |= left[i] ^ right[i];
            }
            return difference == 0;
        }

        private static byte[] Base64UrlDecode(string value)
        {
            string restored = value.Replace('-', '+').Replace('_', '/');
            // Adds padding up to a multiple of 4; for example, 22 characters get "==" to make 24.
            restored = restored.PadRight(restored.Length + (4 - restored.Length % 4) % 4, '=');

            return Convert.FromBase64String(restored);
        }
    }
}
