using System.Collections.Generic;

using System;
using System.Diagnostics;
using System.IO;

namespace ExcelToTally
{
    /// <summary>
    /// Information about a detected Tally instance.
    /// </summary>
    public class RunningTallyInfo
    {
        public string ExecutablePath { get; set; }
        public string Version        { get; set; }
        public string IniFilePath    { get; set; }
        public string OdbcPort    { get; set; }
        /// <summary>
        /// The "Tally Gateway Server" key in tally.ini: Tally's license gateway port,
        /// NOT an ODBC/DataAccess server.
        /// </summary>
        public string GatewayServerPort { get; set; }
        public string TallyServer { get; set; }
        public bool IsValid       { get; set; }
        public string WindowTitle { get; set; }
        public int    ProcessId   { get; set; }
    }
    /// <summary>
    /// Detects running Tally instances.
    ///
    /// Detection is WMI-only:
    ///   - Win32_Process 'tally.exe' gives every running instance, and ExecutablePath
    ///     comes straight from Windows, so a non-standard install folder does not matter.
    ///   - Paths are enumerated on every call, never cached.
    ///   - WMI/COM failures are swallowed and reported as an empty list.
    /// </summary>
    public static class RunningTallyDetector
    {
        /// <summary>
        /// Enumerates every running Tally instance via WMI.
        /// </summary>
        public static List<RunningTallyInfo> GetRunningTallyInstances()
        {
            var instances = new List<RunningTallyInfo>();

            TallyDiagnosticsManager.LogDebug("Executing Running Tally Query");
            var wmiResults = QueryTallyProcessesViaWmi();

            TallyDiagnosticsManager.LogDebug($"Query returned {wmiResults.Count} result(s)");

            if (wmiResults.Count == 0)
            {
                TallyDiagnosticsManager.LogDebug("No tally processes found via Query");
                return instances;
            }

            foreach (var wmi in wmiResults)
            {
                TallyDiagnosticsManager.LogDebug($"Found Tally process - PID: {wmi.ProcessId}, Path: {wmi.ExecutablePath}, Title: {wmi.WindowTitle}");

                // ExecutablePath is the exe, not the folder -- the tally.ini lookup
                // below expects the install folder.
                string installDir = wmi.InstallDirectory;
                string version    = GetTallyVersion(wmi.ExecutablePath, wmi.ProcessId);

                TallyDiagnosticsManager.LogDebug($"Creating RunningTallyInfo - InstallDir: {installDir}, Version: {version}, Title: {wmi.WindowTitle}");

                var info = new RunningTallyInfo
                {
                    ExecutablePath = installDir,
                    Version        = version,
                    IsValid        = true,
                    WindowTitle    = wmi.WindowTitle,
                    ProcessId      = wmi.ProcessId
                };
                // Must run after ExecutablePath is set to the folder; it also fills TallyServer
                // and falls back to port 9000 when tally.ini gives none.
                SetTallyIniData(info);

                TallyDiagnosticsManager.LogDebug($"RunningTallyInfo created - Server: {info.TallyServer}, Port: {info.OdbcPort}, GatewayServerPort: {info.GatewayServerPort}");

                instances.Add(info);
            }

            TallyDiagnosticsManager.LogDebug($"GetRunningTallyInstances completed - Found {instances.Count} running Tally instance(s)");
            return instances;
        }

        /// <summary>
        /// Queries WMI for all running tally.exe processes.
        /// Returns an empty list on any WMI access failure rather than throwing.
        /// </summary>
        private static List<WmiTallyProcess> QueryTallyProcessesViaWmi()
        {
            var results = new List<WmiTallyProcess>();

            try
            {
                // Only ProcessId and ExecutablePath are fetched; a process whose path Windows will
                // not report comes back with a null ExecutablePath and is skipped below.
                var searcher = new System.Management.ManagementObjectSearcher(
                    "SELECT ProcessId, ExecutablePath FROM Win32_Process WHERE Name = 'tally.exe'"
                );

                foreach (System.Management.ManagementObject mo in searcher.Get())
                {
                    // A failure on one process is logged and skipped so the other instances are
                    // still returned.
                    try
                    {
                        string execPath = mo["ExecutablePath"]?.ToString();
                        int pid = Convert.ToInt32(mo["ProcessId"]);

                        // Without a path there is no install folder to read tally.ini from, so the
                        // process is left out.
                        if (string.IsNullOrEmpty(execPath))
                            continue;

                        results.Add(new WmiTallyProcess
                        {
                            ProcessId = pid,
                            ExecutablePath = execPath,
                            InstallDirectory = Path.GetDirectoryName(execPath),
                            WindowTitle = GetTallyWindowTitle(pid)
                        });
                    }
                    catch (Exception innerEx)
                    {
                        Logger.LogException(
                            innerEx,
                            "Error reading Tally process information",
                            LogLevel.Warning
                        );
                    }
                }
            }
            catch (Exception ex)
            {
                TallyDiagnosticsManager.LogDebug("ERROR in WMI query for Tally processes: " + ex.GetType().Name + " - " + ex.Message);
                Logger.LogException(
                    ex,
                    "Error detecting running Tally processes",
                    LogLevel.Warning
                );
            }

            return results;
        }

        /// <summary>
        /// Gets the Tally company name from the process window title.
        /// Window titles look like "CompanyName : Company Info".
        /// Best-effort -- returns an empty string if no window title is available.
        /// </summary>
        private static string GetTallyWindowTitle(int processId)
        {
            try
            {
                Process p = Process.GetProcessById(processId);
                if (!string.IsNullOrEmpty(p.MainWindowTitle))
                {
                    // Only the text before the first colon is kept, e.g. "Acme Ltd : Company Info"
                    // gives "Acme Ltd". Split always returns at least one part, so parts[0] is
                    // always present.
                    string[] parts = p.MainWindowTitle.Split(':');
                    if (parts.Length >= 1)
                        return parts[0].Trim();
                }
            }
            catch (Exception ex)
            {
                TallyDiagnosticsManager.LogDebug(string.Format("Could not get window title for PID {0}: {1} - {2}", processId, ex.GetType().Name, ex.Message));
            }
            return string.Empty;
        }

        /// <summary>
        /// Best-effort: returns an empty string when the exe is missing or its version cannot be
        /// read.
        /// </summary>
        private static string GetTallyVersion(string execPath, int processId)
        {
            try
            {
                if (File.Exists(execPath))
                {
                    string version = FileVersionInfo.GetVersionInfo(execPath).FileVersion;
                    TallyDiagnosticsManager.LogDebug($"Tally version for PID {processId}: {version}");
                    return version;
                }
                else
                {
                    TallyDiagnosticsManager.LogDebug("Tally executable not found at path: " + execPath);
                }
            }
            catch (Exception ex)
            {
                TallyDiagnosticsManager.LogDebug($"Error reading Tally version for PID {processId}: {ex.Message}");
                Logger.LogException(ex, "Error reading Tally version", LogLevel.Debug);
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the tally.ini file for the given executable path and updates parsed data into RunningTallyInfo.
        /// </summary>
        public static void SetTallyIniData(RunningTallyInfo info)
        {
            string iniFilePath = Path.Combine(info.ExecutablePath, "tally.ini");
            TallyDiagnosticsManager.LogDebug("Reading tally.ini from: " + iniFilePath);

            if (File.Exists(iniFilePath))
            {
                TallyDiagnosticsManager.LogDebug("tally.ini file exists, parsing settings...");
                var lines = File.ReadAllLines(iniFilePath);
                TallyDiagnosticsManager.LogDebug($"tally.ini has {lines.Length} lines");
                foreach (var line in lines)
                {
                    var temp = line.Trim();
                    // A prefix test, so any key that starts with "ServerPort" also matches; when
                    // several lines match, the last one wins.
                    if (temp.StartsWith("ServerPort", StringComparison.OrdinalIgnoreCase))
                    {
                        var parts = temp.Split('=');
                        // A line with more than one '=' is ignored, e.g. "ServerPort=9000=x".
                        if (parts.Length == 2)
                        {
                            info.OdbcPort = parts[1].Trim();
                            TallyDiagnosticsManager.LogDebug("Found ServerPort in tally.ini: " + info.OdbcPort);
                        }
                    }
                    // "Tally Gateway Server" is the license/gateway service, NOT the
                    // ODBC port -- capture it separately for diagnostics only, never for connections.
                    if (temp.StartsWith("Tally Gateway Server", StringComparison.OrdinalIgnoreCase))
                    {
                        var parts = temp.Split('=');
                        if (parts.Length == 2)
                        {
                            info.GatewayServerPort = parts[1].Trim();
                            TallyDiagnosticsManager.LogDebug("Found Tally Gateway Server in tally.ini: " + info.GatewayServerPort + " (license gateway, not ODBC)");
                        }
                    }
                }
            }
            else
            {
                TallyDiagnosticsManager.LogDebug("tally.ini NOT FOUND at: " + iniFilePath);
            }

            info.TallyServer = "localhost";

            // Also covers a ServerPort line with an empty value, e.g. "ServerPort=".
            if (string.IsNullOrEmpty(info.OdbcPort))
            {
                TallyDiagnosticsManager.LogDebug("OdbcPort is empty, defaulting to 9000");
                info.OdbcPort = "9000";
            }

            TallyDiagnosticsManager.LogDebug("Final settings - Server: " + info.TallyServer + ", Port: " + info.OdbcPort);
        }

        /// <summary>
        /// Returns the ProcessId of the *running* Tally instance whose install folder
        /// matches the given path, or 0 if that instance isn't running.
        /// </summary>
        public static int GetProcessIdForInstallPath(string installPath)
        {
            // Queries WMI afresh on every call; the comparison ignores case, so "C:\Tally" matches
            // "c:\tally".
            foreach (var wmi in QueryTallyProcessesViaWmi())
            {
                // When several instances share one folder, the first one WMI returns wins.
                if (wmi.InstallDirectory.Equals(installPath, StringComparison.OrdinalIgnoreCase))
                    return wmi.ProcessId;
            }
            return 0;
        }

        /// <summary>
        /// Internal helper class for WMI process information.
        /// </summary>
        private class WmiTallyProcess
        {
            public int ProcessId { get; set; }
            public string ExecutablePath { get; set; }
            public string InstallDirectory { get; set; }
            public string WindowTitle { get; set; }
        }
    }
}
