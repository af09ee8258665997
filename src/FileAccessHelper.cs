using System;
using System.IO;

namespace ExcelToTally
{
    /// <summary>
    /// Detects files locked after export and shows a consistent user message.
    /// </summary>
    public static class FileAccessHelper
    {
        // Win32: ERROR_SHARING_VIOLATION / ERROR_LOCK_VIOLATION when file is open elsewhere.
        public static bool IsFileInUse(Exception exception)
        {
            // A null exception gives false.
            return IsFileLocked(exception);
        }

        private static bool IsFileLocked(Exception exception)
        {
            if (exception == null)
                return false;

            if (exception is IOException ioException && IsLockOrAccessIoException(ioException))
                return true;

            // The message test applies to every exception type, not only IOException. It is a
            // case-insensitive substring match.
            if (ContainsLockMessage(exception))
                return true;

            return false;
        }

        private static bool IsLockOrAccessIoException(IOException exception)
        {
            // The low 16 bits of HResult hold the Win32 code: 0x80070020 & 0xFFFF = 32 (sharing
            // violation), and 33 is a lock violation.
            int win32Code = exception.HResult & 0xFFFF;
            return win32Code == 32 || win32Code == 33;
        }

        private static bool ContainsLockMessage(Exception exception)
        {
            if (string.IsNullOrEmpty(exception.Message))
                return false;

            return exception.Message.IndexOf("already opened exclusively", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Standard prompt when an export file cannot be created or written because it is open.
        /// </summary>
        public static void ShowFileInUseMessage(string filePath)
        {
            // Only the file name is shown, not its folder.
            string fileName = Path.GetFileName(filePath);
            DialogService.ShowInfo(
                "The file " + fileName + " is currently open in another program." +
                Environment.NewLine + Environment.NewLine +
                "Please close it and try again.");
        }

        /// <summary>
        /// Message when a file cannot be saved because it is open in another program.
        /// </summary>
        public static void ShowSaveFileInUseMessage(string filePath)
        {
            string fileName = Path.GetFileName(filePath);
            DialogService.ShowInfo(
                "The file " + fileName + " is open in another program, so it cannot be saved." +
                Environment.NewLine + Environment.NewLine +
                "Please close it and save again.");
        }
    }
}
