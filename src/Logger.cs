/*
 * Writes two monthly text logs into the log folder. The message-only LogException appends to a
 * plain import log, and the exception overload appends structured entries to an exception log. The
 * exception log is gated by the enabled setting and a minimum level, serialized by a static lock,
 * and moved aside once it exceeds 10 MB. The class also saves and restores the current selection
 * as JSON in the same folder, and opens logs or the folder through ProcessManager. Failures while
 * writing files are swallowed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;

namespace ExcelToTally
{
    public class Logger
    {
        /// <summary>
        /// Only the exception-log path takes this lock, so rotation and append there do not
        /// interleave across threads; Log writes the import log without it.
        /// </summary>
        private static readonly object _lockObject = new object();

        /// <summary>
        /// This overload writes to the import log through Log, not to the exception log. It skips
        /// both the enabled setting and the level filter.
        /// </summary>
        public static void LogException(string message)
        {
            StringBuilder msg = new StringBuilder();
            msg.AppendLine($"DateTime       - {DateTime.Now.ToString()}");
            msg.AppendLine($"Company Name   - {AppInfo.CurrentSelection.CompanyName}" );
            msg.AppendLine("Message - " + message);
            msg.AppendLine("-----------------------------------------");
            Log(msg.ToString());
        }

        /// <summary>
        /// contextData is written through ToString, so callers can pass a plain message string. The
        /// level defaults to Error.
        /// </summary>
        public static void LogException(Exception ex, object contextData, LogLevel logLevel = LogLevel.Error)
        {
            if (!AppInfo.AppSettings.IsExceptionLoggingEnabled)
                return;

            if (!ShouldLog(logLevel))
                return;

            try
            {
                lock (_lockObject)
                {
                    EnsureLogFolderExists();
                    
                    // The custom-message slot is passed empty, so contextData is the only
                    // caller-supplied text in the entry.
                    string logEntry = FormatExceptionEntry(ex, "", logLevel, contextData);
                    string logFilePath = GetExceptionLogFilePath();
                    // Rotation runs before the writer opens, so a file over the limit is renamed
                    // first and this entry starts a new file under the same name.
                    RotateLogIfNeeded(logFilePath);
                    
                    // Append mode with Encoding.UTF8 adds a byte-order mark only when the file is
                    // new.
                    using (StreamWriter writer = new StreamWriter(logFilePath, true, Encoding.UTF8))
                    {
                        writer.WriteLine(logEntry);
                        writer.Flush();
                    }
                }
            }
            catch { }
        }

        private static string FormatExceptionEntry(Exception ex, string customMessage, LogLevel logLevel, object contextData = null)
        {
            StringBuilder sb = new StringBuilder();
            string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            
            sb.AppendLine($"========================================");
            sb.AppendLine($"Timestamp: {timestamp}");
            sb.AppendLine($"Log Level: {logLevel}");
            
            if (ex != null)
            {
                sb.AppendLine($"Exception Type: {ex.GetType().FullName}");
            }
            
            sb.AppendLine($"Application: {Assembly.GetExecutingAssembly().GetName().Name}");
            sb.AppendLine($"Version: {Assembly.GetExecutingAssembly().GetName().Version}");
            
            if (!string.IsNullOrEmpty(AppInfo.CurrentSelection?.CompanyName))
            {
                sb.AppendLine($"Company Name: {AppInfo.CurrentSelection.CompanyName}");
            }
            
            if (!string.IsNullOrEmpty(customMessage))
            {
                sb.AppendLine($"Custom Message: {customMessage}");
            }
            
            if (ex != null)
            {
                sb.AppendLine($"Exception Message: {ex.Message}");
                
                if (ex.InnerException != null)
                {
                    sb.AppendLine($"Inner Exception: {ex.InnerException.GetType().FullName}");
                    sb.AppendLine($"Inner Exception Message: {ex.InnerException.Message}");
                }
                
                sb.AppendLine($"Stack Trace:");
                // StackTrace is null for an exception that was created but never thrown, which is
                // why the placeholder text is used.
                sb.AppendLine(ex.StackTrace ?? "No stack trace available");
            }
            
            if (contextData != null)
            {
                // ToString on an arbitrary object can throw; catching it here keeps the rest of
                // the entry.
                try
                {
                    sb.AppendLine($"Context Data: {contextData.ToString()}");
                }
                catch 
                { 
                    sb.AppendLine($"Context Data: (Unable to serialize)");
                }
            }
            
            sb.AppendLine($"========================================");
            sb.AppendLine();
            
            return sb.ToString();
        }

        private static bool ShouldLog(LogLevel logLevel)
        {
            LogLevel configuredLevel = GetConfiguredLogLevel();
            // The comparison uses the enum's numeric order. For example, with the setting parsed
            // as Warning, only levels whose value is at least Warning's are written.
            return logLevel >= configuredLevel;
        }

        private static LogLevel GetConfiguredLogLevel()
        {
            // Enum.TryParse is case-sensitive in this overload and also accepts numeric strings.
            // An empty, null or unrecognized setting falls back to Error.
            if (Enum.TryParse<LogLevel>(AppInfo.AppSettings.ExceptionLogLevel, out LogLevel level))
            { return level; }   
            return LogLevel.Error;
        }

        private static string GetExceptionLogFilePath()
        {
            // The name contains only year and month, so a new file starts each month.
            string filename = $"ExceptionLog_{DateTime.Now.ToString("yyyy-MM")}.txt";
            return Path.Combine(FilePathManager.GetLogFolderPath(), filename);
        }

        private static void RotateLogIfNeeded(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    FileInfo fileInfo = new FileInfo(filePath);
                    // The limit is 10 × 1024 × 1024 bytes. Size is checked only before a write, so
                    // the file can end up slightly past the limit.
                    if (fileInfo.Length > 10485760) // 10MB
                    {
                        // The backup keeps the monthly name and adds a suffix, giving
                        // ExceptionLog_yyyy-MM_backup_yyyyMMdd_HHmmss.txt.
                        string backupPath = filePath.Replace(".txt", $"_backup_{DateTime.Now:yyyyMMdd_HHmmss}.txt");
                        File.Move(filePath, backupPath);
                    }
                }
            }
            catch { }
        }

        public static void ShowExceptionLog()
        {
            // Only the current month's exception log is opened; nothing happens when it does not
            // exist yet.
            string logFilePath = GetExceptionLogFilePath();
            if (File.Exists(logFilePath))
            {
                ProcessManager.StartProcess(logFilePath);
            }
        }

        /// <summary>
        /// Stores the selection where GetCurrentSelection reads it back. A failure is written to
        /// the import log through the message overload.
        /// </summary>
        public static void LogCurrentSelection(CurrentSelection currentSelection)
        {
            try
            {
                EnsureLogFolderExists();

                string filepath = Path.Combine(FilePathManager.GetLogFolderPath(), "CurrentSelection.json");
                JsonManager.Write(currentSelection, filepath);
            }
            catch (Exception ex)
            {
                LogException(ex.ToString());
            }
        }

        public static CurrentSelection GetCurrentSelection()
        {
            try
            {
                string filepath = Path.Combine(FilePathManager.GetLogFolderPath(), "CurrentSelection.json");
                // Never returns null: a null read or any exception yields a fresh default
                // selection.
                return JsonManager.Read<CurrentSelection>(filepath) ?? new CurrentSelection();
            }
            catch (Exception)
            {
                return new CurrentSelection();
            }
        }

        public static void ShowLog()
        {
            string logFilePath = GetLogFilePath();

            if (File.Exists(logFilePath))
            {
                ProcessManager.StartProcess(logFilePath);
            }
        }

        public static void OpenFolder()
        {
            ProcessManager.StartProcess(FilePathManager.GetLogFolderPath());
        }

        private static void Log(string message)
        {
            try
            {
                EnsureLogFolderExists();

                // The two-argument StreamWriter writes UTF-8 without a byte-order mark, unlike the
                // exception log.
                using (StreamWriter writer = new StreamWriter(GetLogFilePath(), true))
                {
                    writer.WriteLine(message);
                    writer.Close();
                }
            }
            catch { }
        }

        private static void EnsureLogFolderExists()
        {
            // CreateDirectory also succeeds when the folder already exists, so a folder created in
            // between causes no error.
            if (!Directory.Exists(FilePathManager.GetLogFolderPath()))
                Directory.CreateDirectory(FilePathManager.GetLogFolderPath());
        }

        private static string GetLogFilePath()
        {
            // The month is not zero-padded, as in ImportLog_3_yyyy.txt, unlike the yyyy-MM name of
            // the exception log.
            string filename = $"ImportLog_{(DateTime.Now.Month.ToString() + "_" + DateTime.Now.Year.ToString())}.txt";
            return Path.Combine(FilePathManager.GetLogFolderPath(), filename);
        }
    }
}
