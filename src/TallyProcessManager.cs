using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace ExcelToTally
{
    /// <summary>
    /// Manages Tally process operations like restart and launch
    /// </summary>
    public static class TallyProcessManager
    {
        /// <summary>
        /// Restarts Tally by closing and reopening it from the specified path
        /// </summary>
        public static bool RestartTally(string tallyPath)
        {
            try
            {
                // The path is not checked for null or empty here; an empty path falls through to
                // the catch and returns false.
                TallyDiagnosticsManager.LogDebug($"Stopping Tally process at path: {tallyPath}");

                // First, try to close Tally gracefully - ONLY from the specific path
                string tallyExePath = System.IO.Path.Combine(tallyPath, "tally.exe");

                // Get ALL Tally processes and filter by path
                var tallyProcesses = Process.GetProcessesByName("tally");

                foreach (var process in tallyProcesses)
                {
                    try
                    {
                        var processPath = GetProcessPath(process);

                        // Only close if it's from our specific path
                        if (processPath != null && processPath.Equals(tallyExePath, StringComparison.OrdinalIgnoreCase))
                        {
                            TallyDiagnosticsManager.LogDebug($"Stopping Tally process: {process.Id} at {processPath}");
                            process.CloseMainWindow();
                            // The window is asked to close first so the program can shut down on
                            // its own; Kill is used only after five seconds without exit.
                            process.WaitForExit(5000); // Wait up to 5 seconds

                            if (!process.HasExited)
                            {
                                process.Kill();
                            }
                        }
                        else
                        {
                            TallyDiagnosticsManager.LogDebug($"Skipping Tally process: {process.Id} (different path: {processPath ?? "unknown"})");
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one process is logged and the loop moves on to the rest.
                        TallyDiagnosticsManager.LogDebug($"Error stopping process: {ex.Message}");
                    }
                }

                // Wait a bit for Tally to fully close
                Thread.Sleep(2000);

                // Start Tally from the path
                if (System.IO.File.Exists(tallyExePath))
                {
                    TallyDiagnosticsManager.LogDebug($"Starting Tally from {tallyExePath}");
                    // Success means only that the process was started; a further five seconds are
                    // waited but readiness is not checked.
                    Process.Start(tallyExePath);

                    // Wait for Tally to start and initialize
                    Thread.Sleep(5000);
                    TallyDiagnosticsManager.LogDebug("Tally started, waiting for initialization...");

                    return true;
                }
                else
                {
                    TallyDiagnosticsManager.LogDebug("tally.exe not found");
                    return false;
                }
            }
            catch (Exception ex)
            {
                TallyDiagnosticsManager.LogDebug($"Error restarting Tally: {ex.Message}");
                Logger.LogException(ex, "Failed to restart Tally", LogLevel.Error);
                return false;
            }
        }

        /// <summary>
        /// Launches a single Tally installation
        /// </summary>
        public static bool LaunchSingleTally(TallyInstallation installation)
        {
            try
            {
                // Remote installations have no local executable to run, so they are rejected
                // together with a null or pathless installation.
                if (installation == null || installation.IsRemote || string.IsNullOrEmpty(installation.InstallPath))
                {
                    TallyDiagnosticsManager.LogDebug("Invalid installation or remote server");
                    return false;
                }

                string tallyExe = System.IO.Path.Combine(installation.InstallPath, "tally.exe");

                if (!System.IO.File.Exists(tallyExe))
                {
                    TallyDiagnosticsManager.LogDebug($"tally.exe not found at {tallyExe}");
                    return false;
                }

                TallyDiagnosticsManager.LogDebug($"Launching Tally: {installation.Name} from {tallyExe}");
                // A new copy is started even if one from this folder is already running.
                Process.Start(tallyExe);

                // Wait for Tally to start
                Thread.Sleep(2000);
                TallyDiagnosticsManager.LogDebug("Tally launched successfully");

                return true;
            }
            catch (Exception ex)
            {
                TallyDiagnosticsManager.LogDebug($"Error launching Tally: {ex.Message}");
                Logger.LogException(ex, "Failed to launch Tally", LogLevel.Error);
                return false;
            }
        }

        /// <summary>
        /// Gets the executable path of a process
        /// </summary>
        private static string GetProcessPath(Process process)
        {
            // Reading MainModule can throw for processes of another bitness or higher privilege;
            // such cases return null and count as not ours.
            try
            {
                // Use MainModule to get the executable path
                return process.MainModule?.FileName;
            }
            catch (Exception ex)
            {
                TallyDiagnosticsManager.LogDebug($"Could not get process path for PID {process.Id}: {ex.GetType().Name} - {ex.Message}");
                return null;
            }
        }
    }
}
