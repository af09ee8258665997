using System;
using System.Data.OleDb;
using System.IO;
using Microsoft.Win32;

namespace ExcelToTally
{
    /// <summary>
    /// Makes sure what the program needs beside itself is in place: the installation folder and
    /// the ACE OLE DB provider that reads Excel files.
    /// </summary>
    public static class ApplicationPrerequisiteChecker
    {
        private const string AceProvider = "Microsoft.ACE.OLEDB.12.0";

        /// <summary>
        /// Creates the installation folder, and offers the provider's installer when the provider
        /// is missing.
        /// </summary>
        public static void EnsurePrerequisites()
        {
            Directory.CreateDirectory(FilePathManager.INSTALLATION_FOLDER);

            if (!IsExcelProviderInstalled())
            {
                using (var installer = new frmOleDbInstaller())
                {
                    installer.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Registered with Windows, or built into the program (stubs/OleDb, where Windows' OLE DB
        /// is not available).
        /// </summary>
        private static bool IsExcelProviderInstalled()
        {
            if (typeof(OleDbConnection).Assembly == typeof(ApplicationPrerequisiteChecker).Assembly)
                return true;

            try
            {
                using (var key = Registry.ClassesRoot.OpenSubKey(AceProvider))
                {
                    return key != null;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to look up the Excel provider", LogLevel.Debug);
                return false;
            }
        }
    }
}
