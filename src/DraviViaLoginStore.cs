using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web.Script.Serialization;

namespace ExcelToTally
{
    /// <summary>
    /// DPAPI-encrypted (current Windows account only) Dravivia login store.
    /// </summary>
    public static class DraviViaLoginStore
    {
        private static readonly string LoginFilePath = FilePathManager.GetFilePath(
            FileType.DraviViaLogin, Environment.SpecialFolder.ApplicationData);
        private static readonly object SyncRoot = new object();
        /// <summary>
        /// The same entropy bytes must be passed to both Protect and Unprotect; changing this
        /// string makes every saved login unreadable.
        /// </summary>
        private static readonly byte[] Entropy = Encoding.UTF8.GetBytes("DraviVia.SignIn.v1");

        /// <summary>
        /// Returns null when no file exists or nothing can be read; errors are logged, never
        /// thrown.
        /// </summary>
        public static DraviViaStoredLogin Load()
        {
            try
            {
                // The lock keeps a load, including its conversion and re-save, from interleaving
                // with Save or Clear.
                lock (SyncRoot)
                {
                    if (!File.Exists(LoginFilePath))
                        return null;

                    string fileContent = File.ReadAllText(LoginFilePath);

                    DraviViaStoredLogin storedLogin = DeserializeCurrentFormat(fileContent);
                    if (storedLogin != null)
                        return storedLogin;

                    // The file may have been saved by an older version that encrypted it
                    // with the shared SecurityEngine instead of DPAPI. Convert that file
                    // to the new format so nobody loses their login when updating.
                    return ConvertFromOlderVersion(fileContent);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error loading the saved Dravivia login", LogLevel.Warning);
                return null;
            }
        }

        /// <summary>
        /// Returns false instead of throwing when the login cannot be written.
        /// </summary>
        public static bool Save(DraviViaStoredLogin login)
        {
            try
            {
                lock (SyncRoot)
                {
                    return SaveUnlocked(login);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error saving the Dravivia login", LogLevel.Warning);
                return false;
            }
        }

        public static void Clear()
        {
            try
            {
                lock (SyncRoot)
                {
                    if (File.Exists(LoginFilePath))
                        File.Delete(LoginFilePath);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error clearing the saved Dravivia login", LogLevel.Warning);
            }
        }

        /// <summary>
        /// Current format: Base64 text of DPAPI-protected UTF-8 JSON, bound to the current Windows
        /// user.
        /// </summary>
        private static DraviViaStoredLogin DeserializeCurrentFormat(string fileContent)
        {
            try
            {
                byte[] cipherText = Convert.FromBase64String(fileContent);
                // Fails when another Windows account wrote the file, or when the file is in the
                // older format.
                byte[] plainText = ProtectedData.Unprotect(cipherText, Entropy, DataProtectionScope.CurrentUser);
                string json = Encoding.UTF8.GetString(plainText);
                return new JavaScriptSerializer().Deserialize<DraviViaStoredLogin>(json);
            }
            catch (Exception)
            {
                // Expected when the file was saved by an older version - this isn't an
                // error, ConvertFromOlderVersion() decides what to do next.
                return null;
            }
        }

        // Any failure to protect/serialize/write is an error, not "not found", so
        // it's allowed to throw.
        private static bool SaveUnlocked(DraviViaStoredLogin login)
        {
            string json = new JavaScriptSerializer().Serialize(login);
            byte[] plainText = Encoding.UTF8.GetBytes(json);
            byte[] cipherText = ProtectedData.Protect(plainText, Entropy, DataProtectionScope.CurrentUser);
            string base64 = Convert.ToBase64String(cipherText);

            // The settings folder may not exist on first use, and WriteAllText does not create it.
            string directory = Path.GetDirectoryName(LoginFilePath);
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            // The whole file is overwritten, so only one login is ever stored.
            File.WriteAllText(LoginFilePath, base64);
            return true;
        }

        // Reads a file saved encrypted with the shared SecurityEngine by an older
        // version and saves it again in this version's format.
        private static DraviViaStoredLogin ConvertFromOlderVersion(string fileContent)
        {
            DraviViaLoginSavedByOlderVersion olderVersion;
            try
            {
                // A file in neither format ends here, and Load then reports no saved login.
                string json = SecurityEngine.Decrypt(fileContent, true);
                olderVersion = new JavaScriptSerializer().Deserialize<DraviViaLoginSavedByOlderVersion>(json);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "The saved Dravivia login could not be read", LogLevel.Warning);
                return null;
            }

            if (olderVersion == null)
                return null;

            var convertedLogin = new DraviViaStoredLogin
            {
                Email = olderVersion.Email,
                AccessToken = olderVersion.AccessToken,
                RefreshToken = olderVersion.RefreshToken,
                KeepSignedIn = olderVersion.RememberPassword
            };

            // Called while Load already holds the lock. If this re-save throws, Load logs the
            // error and returns null even though the older file was read.
            SaveUnlocked(convertedLogin);
            return convertedLogin;
        }
    }
}
