/*
 * Reads and writes one stored text value in the company file under the user's application-data
 * folder. FilePathManager supplies the path and FileWriteManager does the I/O. Neither method lets
 * an exception escape: each logs a warning and returns a neutral result.
 */
using System;

namespace ExcelToTally
{
    public class CompanyFileManager
    {
        public static string Read()
        {
            try
            {
                string filepath = FilePathManager.GetFilePath(FileType.Company, Environment.SpecialFolder.ApplicationData);

                return FileWriteManager.Read(filepath);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to read company file", LogLevel.Warning);
                // A failed read returns the same empty string as an empty stored value, so callers
                // cannot tell the two apart.
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns false when the write failed; the failure is logged as a warning.
        /// </summary>
        public static bool Write(string stateName)
        {
            try
            {
                string filepath = FilePathManager.GetFilePath(FileType.Company, Environment.SpecialFolder.ApplicationData);

                FileWriteManager.Write(stateName, filepath);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to write company file", LogLevel.Warning);
                return false;
            }

            return true;
        }
    }
}
