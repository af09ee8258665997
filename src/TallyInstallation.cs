using System;

namespace ExcelToTally
{
    /// <summary>
    /// Represents a detected Tally installation
    /// </summary>
    public class TallyInstallation
    {
        /// <summary>
        /// Product name (TallyPrime, Tally.ERP 9, Tally Server)
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Installation directory path
        /// </summary>
        public string InstallPath { get; set; }

        /// <summary>
        /// Version string (e.g., "5.0", "7.2", "9.0")
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Server address (localhost, IP, or hostname)
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// Detected port (usually 9000)
        /// </summary>
        public string Port { get; set; }

        /// <summary>
        /// Whether tally.exe process is currently running
        /// </summary>
        public bool IsRunning { get; set; }

        /// <summary>
        /// Whether we successfully connected to this instance
        /// </summary>
        public bool IsConnectable { get; set; }

        /// <summary>
        /// Whether this is a remote server (not localhost)
        /// </summary>
        public bool IsRemote { get; set; }

        /// <summary>
        /// Date of last auto-fix attempt (to prevent repeated attempts)
        /// </summary>
        public string LastFixAttemptDate { get; set; }

        /// <summary>
        /// Version at which fix was last attempted
        /// </summary>
        public string LastFixAttemptVersion { get; set; }

        /// <summary>
        /// Process ID of running Tally instance (0 if not running)
        /// </summary>
        public int ProcessId { get; set; }

        /// <summary>
        /// Full connection URL ("server:port")
        /// </summary>
        public string ConnectionString => $"{Server}:{Port}";

        /// <summary>
        /// Check if we've already tried fixing this installation today
        /// </summary>
        public bool HasFixBeenAttemptedToday()
        {
            // Both date and app version must match, so a new app version allows one more fix
            // attempt on the same day. The yyyy-MM-dd text follows the local clock.
            return LastFixAttemptDate == DateTime.Now.ToString("yyyy-MM-dd") &&
                   LastFixAttemptVersion == AppInfo.LocalApplicationVersion;
        }

        /// <summary>
        /// Mark that we attempted to fix this installation
        /// </summary>
        public void MarkFixAttempted()
        {
            // This must be persisted through TallyInstallationsConfig for the once-a-day limit to
            // hold across restarts.
            LastFixAttemptDate = DateTime.Now.ToString("yyyy-MM-dd");
            LastFixAttemptVersion = AppInfo.LocalApplicationVersion;
        }
    }

    /// <summary>
    /// Configuration for persisting discovered Tally installations
    /// </summary>
    public class TallyInstallationsConfig
    {
        public System.Collections.Generic.List<TallyInstallation> Installations { get; set; }

        public TallyInstallationsConfig()
        {
            // Starts empty rather than null so callers can add or loop without a null check.
            Installations = new System.Collections.Generic.List<TallyInstallation>();
        }
    }

    /// <summary>
    /// Result of smart connection attempt
    /// </summary>
    public class SmartConnectionResult
    {
        public bool Success { get; set; }
        public string Server { get; set; }
        public string Port { get; set; }
        public string Message { get; set; }
        public bool PortChanged { get; set; }
        public bool TallyRestarted { get; set; }
    }

    /// <summary>
    /// Result of diagnostic analysis for Tally connection issues
    /// </summary>
    public class DiagnosticResult
    {
        public DiagnosticIssue PrimaryIssue { get; set; }
        public string HelpTitle { get; set; }
        public string HelpMessage { get; set; }
        public System.Collections.Generic.List<string> Steps { get; set; }
        public bool CanAutoFix { get; set; }
        public System.Collections.Generic.List<string> FixesApplied { get; set; }

        public DiagnosticResult()
        {
            // Both lists start empty so diagnostics can append steps and applied fixes straight
            // away.
            Steps = new System.Collections.Generic.List<string>();
            FixesApplied = new System.Collections.Generic.List<string>();
        }
    }
}
