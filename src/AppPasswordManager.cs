/*
 * Stores and checks an optional app password in AppInfo.AppSettings, and runs one lockout shared
 * by password entry and support reset codes. SetPassword saves a salted PBKDF2 hash together with
 * its salt and iteration count, IsPasswordCorrect recomputes the hash from those saved values, and
 * DisableLock clears them. TryUnlock and TryResetWithCode both refuse while a cooldown runs, and
 * both send failures to RecordFailedAttempt, so five bad tries of either kind start a 30-second
 * wait.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ExcelToTally
{
    public static class AppPasswordManager
    {
        public const int MinimumPasswordLength = 4;
        public const int ChallengeLength = 8;
        public const int ChallengeGroupLength = 4;

        /// <summary>
        /// True only when the flag is set and a hash is stored, so a flag left on with no hash does
        /// not lock the app.
        /// </summary>
        public static bool IsLockEnabled
        {
            get
            {
                AppSettings settings = AppInfo.AppSettings;
                return settings.IsPasswordLockEnabled && !string.IsNullOrEmpty(settings.PasswordHash);
            }
        }

        /// <summary>
        /// Every call draws a fresh 16-byte salt. The iteration count is saved beside the hash so
        /// IsPasswordCorrect derives with the same count. Setting a password also clears any
        /// failure count and cooldown.
        /// </summary>
        public static void SetPassword(string password)
        {
            AppSettings settings = AppInfo.AppSettings;
            byte[] salt = CreateRandomBytes(16);

            settings.PasswordSalt = Convert.ToBase64String(salt);
            settings.PasswordIterations = 20000;
            settings.PasswordHash = Convert.ToBase64String(ComputeHash(password, salt, settings.PasswordIterations));
            settings.IsPasswordLockEnabled = true;

            ResetFailedAttempts(settings);
            SettingsManager.UpdateSetting(settings);
        }

        public static void DisableLock()
        {
            AppSettings settings = AppInfo.AppSettings;

            settings.IsPasswordLockEnabled = false;
            settings.PasswordHash = null;
            settings.PasswordSalt = null;
            settings.PasswordIterations = 0;

            ResetFailedAttempts(settings);
            SettingsManager.UpdateSetting(settings);
        }

        /// <summary>
        /// Returns false when no hash or salt is stored, and hashes a null password as the empty
        /// string. The saved iteration count is reused so the 32-byte result can match the stored
        /// hash.
        /// </summary>
        public static bool IsPasswordCorrect(string password)
        {
            AppSettings settings = AppInfo.AppSettings;

            if (string.IsNullOrEmpty(settings.PasswordHash) || string.IsNullOrEmpty(settings.PasswordSalt))
            {
                return false;
            }

            byte[] salt = Convert.FromBase64String(settings.PasswordSalt);
            byte[] expectedHash = Convert.FromBase64String(settings.PasswordHash);
            byte[] enteredHash = ComputeHash(password ?? string.Empty, salt, settings.PasswordIterations);

            return ConstantTimeEquals(expectedHash, enteredHash);
        }

        /// <summary>
        /// While a cooldown runs, even the correct password is rejected, and that try is not
        /// counted as a failure. Success clears the counter and the cooldown.
        /// </summary>
        public static bool TryUnlock(string password)
        {
            if (GetRemainingCooldown() > TimeSpan.Zero)
            {
                return false;
            }

            if (IsPasswordCorrect(password))
            {
                ResetFailedAttempts(AppInfo.AppSettings);
                SettingsManager.UpdateSetting(AppInfo.AppSettings);
                return true;
            }

            RecordFailedAttempt();
            return false;
        }

        /// <summary>
        /// The stored value is in UTC ticks. Zero or less means no lockout, and a time already
        /// passed is clamped to zero.
        /// </summary>
        public static TimeSpan GetRemainingCooldown()
        {
            long lockedUntilUtcTicks = AppInfo.AppSettings.PasswordLockedUntilUtcTicks;
            if (lockedUntilUtcTicks <= 0)
            {
                return TimeSpan.Zero;
            }

            TimeSpan remaining = new DateTime(lockedUntilUtcTicks, DateTimeKind.Utc) - DateTime.UtcNow;
            return remaining > TimeSpan.Zero ? remaining : TimeSpan.Zero;
        }

        public static int GetRemainingFreeAttempts()
        {
            int remaining = 5 - AppInfo.AppSettings.PasswordFailedAttempts;
            return remaining > 0 ? remaining : 0;
        }

        /// <summary>
        /// The 32 allowed characters leave out I, O, 0 and 1. Since 256 is a multiple of 32, each
        /// byte maps evenly: byte 200 gives 200 % 32 = 8, which is the letter J.
        /// </summary>
        public static string CreateChallenge()
        {
            const string allowedCharacters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            byte[] randomBytes = CreateRandomBytes(ChallengeLength);
            char[] characters = new char[ChallengeLength];

            for (int i = 0; i < ChallengeLength; i++)
            {
                characters[i] = allowedCharacters[randomBytes[i] % allowedCharacters.Length];
            }

            return new string(characters);
        }

        /// <summary>
        /// Needs at least four characters, so "ABCD2345" becomes "ABCD-2345" for display.
        /// </summary>
        public static string FormatChallenge(string challenge)
        {
            return challenge.Substring(0, ChallengeGroupLength) + "-" + challenge.Substring(ChallengeGroupLength);
        }

        /// <summary>
        /// The challenge must be the one shown to the user. The entered code has its dashes and
        /// spaces stripped and is compared as UTF-8 bytes, so an empty or wrong-length entry fails.
        /// A correct code removes the password through DisableLock.
        /// </summary>
        public static bool TryResetWithCode(string challenge, string enteredResetCode)
        {
            if (GetRemainingCooldown() > TimeSpan.Zero)
            {
                return false;
            }

            string expectedResetCode = ResetCodeCalculator.Calculate(AppInfo.LicenseInfo.ClientID, challenge);
            string normalizedEnteredResetCode = ResetCodeCalculator.NormalizeResetCode(enteredResetCode);

            byte[] expectedBytes = Encoding.UTF8.GetBytes(expectedResetCode);
            byte[] enteredBytes = Encoding.UTF8.GetBytes(normalizedEnteredResetCode);

            if (!ConstantTimeEquals(expectedBytes, enteredBytes))
            {
                RecordFailedAttempt();
                return false;
            }

            DisableLock();
            return true;
        }

        private static void RecordFailedAttempt()
        {
            AppSettings settings = AppInfo.AppSettings;

            // The counter is only reset by a success, SetPassword or DisableLock, so once it
            // reaches five, every later failure starts a new 30-second wait.
            settings.PasswordFailedAttempts++;

            if (settings.PasswordFailedAttempts >= 5)
            {
                settings.PasswordLockedUntilUtcTicks = DateTime.UtcNow.AddSeconds(30).Ticks;
            }

            SettingsManager.UpdateSetting(settings);
        }

        private static void ResetFailedAttempts(AppSettings settings)
        {
            settings.PasswordFailedAttempts = 0;
            settings.PasswordLockedUntilUtcTicks = 0;
        }

        /// <summary>
        /// This constructor runs PBKDF2 with HMAC-SHA1, and GetBytes(32) takes a 32-byte key.
        /// </summary>
        private static byte[] ComputeHash(string password, byte[] salt, int iterations)
        {
            using (Rfc2898DeriveBytes derived = new Rfc2898DeriveBytes(password, salt, iterations))
            {
                return derived.GetBytes(32);
            }
        }

        private static byte[] CreateRandomBytes(int length)
        {
            byte[] bytes = new byte[length];

            using (RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider())
            {
                provider.GetBytes(bytes);
            }

            return bytes;
        }

        /// <summary>
        /// Returns early only when the lengths differ. Otherwise it folds every byte difference
        /// into one value, so the time taken does not depend on where the first mismatch is.
        /// </summary>
        private static bool ConstantTimeEquals(byte[] first, byte[] second)
        {
            if (first.Length != second.Length)
            {
                return false;
            }

            int difference = 0;

            for (int i = 0; i < first.Length; i++)
            {
                difference |= first[i] ^ second[i];
            }

            return difference == 0;
        }
    }
}
