/*
 * Finds Tally instances by merging a saved JSON list of installations with the Tally processes
 * running now. It tests each one by fetching its company list and can rewrite a failing local
 * instance's ODBC port, then waits for the user to restart Tally. It also builds help text and a
 * plain-text report. All state is static and shared: a lazily loaded config cache, a list of
 * applied fixes, a capped debug log and the list kept from the last wizard run.
 * RunDiagnosticsAsync drives the flow: detect, test, save, optionally fix, save again, then store
 * the result. GetDiagnosticHelp, GetDiagnosticReport and HasRunningButNotConnected read that
 * stored state afterwards. Progress reaches the UI only through OnProgressChanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;

namespace ExcelToTally
{
    public static class TallyDiagnosticsManager
    {
        /// <summary>
        /// Static event, so every handler receives a null sender. Per-installation updates come
        /// with a null Status and carry their meaning in InstallationStatus.
        /// </summary>
        public static event EventHandler<DiagnosticProgressEventArgs> OnProgressChanged;
        /// <summary>
        /// Wraps one progress step in event args and invokes the handlers on the calling thread.
        /// isComplete is set only by the final messages of RunDiagnosticsAsync.
        /// </summary>
        private static void RaiseProgress(string status, TallyInstallation installation = null, string installationStatus = null, bool isComplete = false)
        {
            OnProgressChanged?.Invoke(null, new DiagnosticProgressEventArgs
            {
                Status = status,
                Installation = installation,
                InstallationStatus = installationStatus,
                IsComplete = isComplete
            });
        }

        #region Diagnostics State

        /// <summary>
        /// Serializes detection and config writes. Monitor locks are re-entrant, so a save reached
        /// from inside detection on the same thread does not block itself.
        /// </summary>
        private static readonly object diagnosticsLock = new object();
        /// <summary>
        /// Cache filled on first use by GetCurrentConfig and replaced by SetTallyConnections. Its
        /// TallyInstallation objects are the same objects handed out by detection, so edits to a
        /// returned entry are also edits to the cache.
        /// </summary>
        private static TallyInstallationsConfig currentConfig = null;
        /// <summary>
        /// Messages for fixes that were verified by a successful reconnect. Cleared at the start of
        /// every wizard run and read by GetDiagnosticHelp and the report.
        /// </summary>
        private static List<string> lastDiagnosticFixes = new List<string>();
        /// <summary>
        /// Rolling debug log, trimmed to the newest 1200 entries by LogDebug.
        /// </summary>
        private static List<string> lastDiagnosticLogs = new List<string>();
        /// <summary>
        /// Null until a wizard run finishes. It is also set back to null at the start of each run,
        /// so readers see "nothing detected" while a run is in progress.
        /// </summary>
        private static List<TallyInstallation> lastDetectedInstallations = null;
        /// <summary>
        /// Holds the exception type and message of the last failed save, and is reset to null by
        /// the next successful save. The report uses it to explain why saved settings look out of
        /// date.
        /// </summary>
        private static string lastConfigSaveError = null;

        /// <summary>
        /// Returns a copy, so callers can enumerate it while a run adds new fixes.
        /// </summary>
        public static List<string> LastDiagnosticFixes => lastDiagnosticFixes.ToList();

        public static void ClearDiagnosticFixes()
        {
            lastDiagnosticFixes.Clear();
        }
        
        #endregion

        #region Public Methods

        /// <summary>
        /// True only when at least one instance is running and none of the running ones is
        /// connectable. For example, two running entries that both failed give true, and one
        /// running and connected entry gives false. Until a wizard run completes, the stored list
        /// is null and the result is false.
        /// </summary>
        public static bool HasRunningButNotConnected
        {
            get
            {
                if (lastDetectedInstallations == null) return false;
                return lastDetectedInstallations.Any(i => i.IsRunning) &&
                       !lastDetectedInstallations.Any(i => i.IsRunning && i.IsConnectable);
            }
        }

        /// <summary>
        /// Looks up a local, saved installation by its exact endpoint. It reads the cached config,
        /// which loads from disk on first use.
        /// </summary>
        public static string GetInstallPathByConnection(string server, string port)
        {
            var cfg = GetCurrentConfig();
            if (cfg?.Installations != null && !string.IsNullOrEmpty(server) && !string.IsNullOrEmpty(port))
            {
                foreach (var inst in cfg.Installations)
                {
                    // String == is ordinal and case-sensitive, so "localhost" does not match
                    // "LocalHost". Remote entries are skipped because their paths do not point to
                    // a local install.
                    if (!inst.IsRemote && !string.IsNullOrEmpty(inst.InstallPath) &&
                        inst.Server == server && inst.Port == port)
                    {
                        return inst.InstallPath;
                    }
                }
            }
            // Returns an empty string rather than null when nothing matches or when either
            // argument is empty.
            return string.Empty;
        }
        
        /// <summary>
        /// Sets the Tally connections explicitly, replacing the existing
        /// configuration and triggering an immediate save.
        /// </summary>
        public static void SetTallyConnections(List<TallyInstallation> installations)
        {
            var config = new TallyInstallationsConfig
            {
                Installations = installations
            };
            // The save runs first, but SaveInstallations catches its own errors. The cache is
            // therefore replaced even when the file could not be written, and the failure shows
            // only in the report.
            SaveInstallations(config);
            // The new config holds the caller's list itself. Later changes to that list, or to its
            // entries, change the cache too.
            currentConfig = config;
        }

        /// <summary>
        /// Lazy load. LoadInstallations returns an empty config instead of null on a missing or
        /// unreadable file, and that empty config stays cached, so the file is not read again until
        /// SetTallyConnections replaces the cache.
        /// </summary>
        private static TallyInstallationsConfig GetCurrentConfig()
        {
            if (currentConfig == null)
                currentConfig = LoadInstallations();
            return currentConfig;
        }

        /// <summary>
        /// Gets all running Tally instances and updates/synchronizes the current configuration.
        /// This method does not run the full diagnostics.
        /// </summary>
        public static List<TallyInstallation> GetConfiguredRunningInstances()
        {
            lock (diagnosticsLock)
            {
                // ToList copies only the list. The entries stay shared with the cached config, so
                // later status changes made by the wizard also appear in the cache.
                return GetConfiguredRunningInstancesInternal().ToList();
            }
        }

        /// <summary>
        /// Rebuilds the running status of the cached config in place from the process scan. The
        /// updates stay in memory and are written to disk only when a caller saves. Matching is by
        /// exact path string, so a path that differs only in case counts as a new installation.
        /// </summary>
        private static List<TallyInstallation> GetConfiguredRunningInstancesInternal()
        {
            LogDebug("=== GetConfiguredRunningInstances START ===");

            try
            {
                // Load saved configuration
                LogDebug("Loading saved configuration...");
                // Guards against a null cache or list, so the code below can always add to
                // config.Installations.
                var config = GetCurrentConfig() ?? new TallyInstallationsConfig();
                if (config.Installations == null)
                    config.Installations = new List<TallyInstallation>();

                LogDebug($"Configuration loaded - {config.Installations.Count} saved installation(s)");

                // Get all running Tally instances
                LogDebug("Detecting running Tally instances...");
                // The later branches treat a null scan result the same as an empty one.
                var runningInstances = RunningTallyDetector.GetRunningTallyInstances();
                LogDebug($"Running instances detected: {runningInstances?.Count ?? 0}");

                if (runningInstances != null && runningInstances.Count > 0)
                {
                    // Log details of running instances
                    foreach (var running in runningInstances)
                    {
                        LogDebug($"  Running: Title={running.WindowTitle}, Path={running.ExecutablePath}, Server={running.TallyServer}, Port={running.OdbcPort}");
                    }

                    // Update saved installations with currently running instances
                    if (config.Installations != null && config.Installations.Count > 0)
                    {
                        LogDebug("Matching saved installations with running instances...");

                        foreach (var installation in config.Installations)
                        {
                            // A remote entry, whose InstallPath is empty or "Remote", never equals
                            // a process path. It therefore always falls into the NO MATCH branch
                            // and is marked not running.
                            var runningInstance = runningInstances.FirstOrDefault(x => x.ExecutablePath == installation.InstallPath);
                            if (runningInstance != null)
                            {
                                LogDebug($"  MATCH: Saved '{installation.Name}' matches running instance at '{installation.InstallPath}' (PID: {runningInstance.ProcessId})");
                                // A matched entry takes the live window title, PID and ODBC port.
                                // Its Server is forced to localhost because the process runs on
                                // this machine.
                                installation.Name = runningInstance.WindowTitle;
                                installation.IsRunning = true;
                                installation.Server = "localhost";
                                installation.Port = runningInstance.OdbcPort;
                                installation.ProcessId = runningInstance.ProcessId;
                            }
                            else
                            {
                                LogDebug($"  NO MATCH: Saved '{installation.Name}' at '{installation.InstallPath}' is not running");
                                installation.IsRunning = false;
                                // IsConnectable is cleared here because another instance is
                                // running and this entry cannot be reached now. That differs from
                                // the no-process branch below, which keeps the saved IsConnectable
                                // value.
                                installation.IsConnectable = false;
                            }
                        }

                        // Also add any new running instance that's not in config
                        LogDebug("Checking for new running instances not in config...");
                        foreach (var running in runningInstances)
                        {
                            // Any running process whose path is not yet in the list is appended.
                            // Unlike matched entries, these keep the scanned TallyServer instead
                            // of localhost.
                            if (!config.Installations.Any(x => x.InstallPath == running.ExecutablePath))
                            {
                                LogDebug($"  NEW: Adding running instance '{running.WindowTitle}' at '{running.ExecutablePath}' (PID: {running.ProcessId}) to config");
                                config.Installations.Add(new TallyInstallation
                                {
                                    InstallPath = running.ExecutablePath,
                                    Name = running.WindowTitle,
                                    Server = running.TallyServer,
                                    Port = running.OdbcPort,
                                    IsRunning = true,
                                    ProcessId = running.ProcessId
                                });
                            }
                        }
                    }
                    else
                    {
                        // No saved config, create from running instances
                        LogDebug("No saved installations in config, adding all running instances...");
                        // A fresh list also replaces a null list in the cache. The existing-entry
                        // check below only matters when two scanned processes share a path: for
                        // example, processes with PIDs 100 and 200 at one path give a single entry
                        // that ends with PID 200.
                        config.Installations = new List<TallyInstallation>();
                        foreach (var running in runningInstances)
                        {
                            var existing = config.Installations.FirstOrDefault(x => x.InstallPath == running.ExecutablePath);
                            if (existing == null)
                            {
                                LogDebug($"  Adding: '{running.WindowTitle}' at '{running.ExecutablePath}' (PID: {running.ProcessId})");
                                config.Installations.Add(new TallyInstallation
                                {
                                    InstallPath = running.ExecutablePath,
                                    Name = running.WindowTitle,
                                    Server = running.TallyServer,
                                    Port = running.OdbcPort,
                                    IsRunning = true,
                                    ProcessId = running.ProcessId
                                });
                            }
                            else
                            {
                                LogDebug($"  Updating: '{running.WindowTitle}' at '{running.ExecutablePath}' (PID: {running.ProcessId})");
                                existing.IsRunning = true;
                                existing.Name = running.WindowTitle;
                                existing.Server = running.TallyServer;
                                existing.Port = running.OdbcPort;
                                existing.ProcessId = running.ProcessId;
                            }
                        }
                    }
                }
                else
                {
                    LogDebug("No running Tally instances found");
                    // No running instances - just return saved installations
                    LogDebug("Marking all saved installations as not running");
                    // Only IsRunning is reset, so IsConnectable survives from the saved file.
                    // GetDiagnosticHelp counts such entries as saved connections to restore.
                    foreach (var installation in config.Installations)
                    {
                        installation.IsRunning = false;
                    }
                }

                LogDebug($"=== GetConfiguredRunningInstances COMPLETE - Returning {config.Installations.Count} installation(s) ===");
                // Returns the cache's own list. The public wrapper copies it.
                return config.Installations;
            }
            catch (Exception ex)
            {
                LogDebug($"ERROR in GetConfiguredRunningInstances: {ex.GetType().Name} - {ex.Message}");
                if (ex.InnerException != null)
                {
                    LogDebug($"Inner exception: {ex.InnerException.GetType().Name} - {ex.InnerException.Message}");
                }
                // On an exception the caller gets an empty list, while any entries already changed
                // above stay changed in the cache.
                Logger.LogException(ex, "Error in auto-detect and connect", LogLevel.Warning);
            }

            LogDebug("=== GetConfiguredRunningInstances COMPLETE - Returning empty list ===");
            return new List<TallyInstallation>();
        }

        /// <summary>
        /// Builds a fresh list from running processes only, ignoring the saved config. The merge
        /// above stores RunningTallyInfo.ExecutablePath, which holds the install folder, as
        /// InstallPath; here its parent folder is stored.
        /// </summary>
        public static List<TallyInstallation> GetAllTallyInstallations()
        {
            var result = new List<TallyInstallation>();
            var foundPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            LogDebug("Scanning for running Tally instances...");

            var runningInstances = RunningTallyDetector.GetRunningTallyInstances();
            // Each running process becomes a new entry. ProcessId is left unset and the foundPaths
            // set is not read afterwards.
            foreach (var runningInfo in runningInstances)
            {
                // A missing window title falls back to a fixed display name.
                var installation = new TallyInstallation
                {
                    Name = runningInfo.WindowTitle ?? "Running Tally",
                    InstallPath = Path.GetDirectoryName(runningInfo.ExecutablePath),
                    Version = runningInfo.Version,
                    Server = runningInfo.TallyServer,
                    Port = runningInfo.OdbcPort,
                    IsRunning = true
                };

                result.Add(installation);
                if (!string.IsNullOrEmpty(installation.InstallPath))
                    foundPaths.Add(installation.InstallPath);
            }

            LogDebug($"Total installations found: {result.Count}");
            return result;
        }

        /// <summary>
        /// Groups every entry, not only the running ones, by Port. Two saved entries on the same
        /// port count as a conflict as soon as any entry is running. Entries with a null Port are
        /// not reported as a conflict.
        /// </summary>
        public static Dictionary<string, List<TallyInstallation>> DetectPortConflicts(List<TallyInstallation> installations)
        {
            // With no running entry the result is always empty, whatever the ports are. The list
            // itself must not be null because Count is called on it directly.
            if (installations.Count(i => i.IsRunning) > 0)
            {
                LogDebug("Checking for port conflicts...");
                // Example: entries on ports 9000, 9000 and 9001 give one key, "9000", with two
                // entries. A group of one is dropped.
                var result = installations
                    .GroupBy(i => i.Port)
                    .Where(g => g.Key != null && g.Count() > 1)
                    .ToDictionary(g => g.Key, g => g.ToList());
                if (result.Count > 0)
                    LogDebug($"Found {result.Count} port conflicts");
                else
                    LogDebug("No port conflicts detected");
                return result;
            }

            return new Dictionary<string, List<TallyInstallation>>();
        }

        #endregion

        #region SmartFetch

        /// <summary>
        /// Succeeds only when the fetch returns at least one company. Only the endpoint that worked
        /// is returned, and the company list is discarded. On failure Server and Port keep their
        /// defaults, so callers must check Success before copying them.
        /// </summary>
        public static SmartConnectionResult SmartFetchCompanies(TallyInstallation installation)
        {
            var result = new SmartConnectionResult();

            // Determine which ODBC port to use - prefer localhost for running instances
            string fetchServer = installation.IsRemote
                ? (installation.Server ?? "localhost")
                : "localhost";

            // An entry with no port is tried on 9000. The same default is used by the auto-fix as
            // the old port.
            string fetchPort = installation.Port ?? "9000";

            LogDebug("Fetching companies from " + fetchServer + ":" + fetchPort + " for " + installation.Name + "...");

            // The third argument asks for a silent fetch, as the inline note says, so a failing
            // instance adds only this method's debug lines.
            var companies = TallyConnectionManager.GetCompaniesFromConnection(
                fetchServer, fetchPort, true); // silent

            // A reachable instance that returns zero companies counts as a failure, the same as no
            // connection.
            if (companies != null && companies.Count > 0)
            {
                result.Success = true;
                result.Server = fetchServer;
                result.Port = fetchPort;
                result.Message = $"Fetched {companies.Count} company(ies) from {fetchServer}:{fetchPort}";
                LogDebug(result.Message);
                return result;
            }

            LogDebug("No companies returned from " + fetchServer + ":" + fetchPort);
            return result;
        }

        #endregion

        #region Persistence

        public static void SaveInstallations(TallyInstallationsConfig config)
        {
            try
            {
                var configPath = FilePathManager.GetFilePath(FileType.TallyInstallations, Environment.SpecialFolder.ApplicationData);
                // Only the write is locked. The path is resolved outside the lock, and the success
                // or failure bookkeeping after it is not locked.
                lock (diagnosticsLock)
                {
                    JsonManager.Write(config, configPath, false);
                }
                // Clears an older failure so the report stops showing it once a save works.
                lastConfigSaveError = null;
                LogDebug("Saved configuration to " + configPath);
            }
            catch (Exception ex)
            {
                // Stores the exception type and message for AppendSaveFailureIfAny. The exception
                // is logged and not rethrown.
                lastConfigSaveError = $"{ex.GetType().Name}: {ex.Message}";
                LogDebug("Error saving configuration: " + ex.Message);
                Logger.LogException(ex, "Failed to save Tally installations config", LogLevel.Error);
            }
        }

        public static TallyInstallationsConfig LoadInstallations()
        {
            try
            {
                var configPath = FilePathManager.GetFilePath(FileType.TallyInstallations, Environment.SpecialFolder.ApplicationData);
                LogDebug("Config file path: " + configPath);
                if (File.Exists(configPath))
                {
                    LogDebug("Config file exists, loading...");
                    // Reads the file without the lock, so a read at the same time as a
                    // SaveInstallations call is not serialized with it.
                    var config = JsonManager.Read<TallyInstallationsConfig>(configPath, false);
                    if (config != null)
                    {
                        // Mark installations without a local install path as remote.
                        if (config.Installations != null)
                        {
                            foreach (var inst in config.Installations)
                            {
                                if (!inst.IsRemote)
                                {
                                    // A local entry with no path, or the literal marker "Remote",
                                    // is switched to remote, so launching and auto-fix skip it and
                                    // SmartFetch uses its saved Server.
                                    if (string.IsNullOrEmpty(inst.InstallPath) || inst.InstallPath == "Remote")
                                    {
                                        inst.IsRemote = true;
                                    }
                                }
                            }
                        }

                        LogDebug($"Config loaded successfully - {config.Installations?.Count ?? 0} installation(s)");
                        return config;
                    }
                    LogDebug("Config file parsed but returned null");
                }
                else
                {
                    LogDebug("Config file does NOT exist at: " + configPath);
                }
            }
            catch (Exception ex)
            {
                LogDebug($"Error loading configuration: {ex.GetType().Name} - {ex.Message}");
                Logger.LogException(ex, "Failed to load Tally installations config", LogLevel.Error);
            }

            LogDebug("Returning new empty TallyInstallationsConfig");
            // Every failure path ends here with an empty config, so callers never get null from
            // this method.
            return new TallyInstallationsConfig();
        }

        /// <summary>
        /// Writes the whole cached config. Because entries are shared, this persists changes made
        /// to an installation object obtained from detection.
        /// </summary>
        private static void SaveCurrentInstallations()
        {
            var config = GetCurrentConfig();
            if (config != null)
            {
                SaveInstallations(config);
                LogDebug("Saved current installations to config");
            }
        }

        #endregion

        #region Diagnostic Help

        public static DiagnosticResult GetDiagnosticHelp(List<TallyInstallation> installations)
        {
            return GetDiagnosticHelp(installations, lastDiagnosticFixes);
        }

        /// <summary>
        /// Picks one primary issue by checking in order: no installations, nothing running, at
        /// least one running and connectable, port conflict, then connection failed. The first
        /// match wins. Example: two running entries on port 9000 with one connected report None,
        /// not PortConflict.
        /// </summary>
        public static DiagnosticResult GetDiagnosticHelp(List<TallyInstallation> installations, List<string> fixesApplied)
        {
            var result = new DiagnosticResult();
            
            // The fixes decide which success title is shown. The one-argument overload passes the
            // shared list from the last wizard run.
            if (fixesApplied != null && fixesApplied.Count > 0)
                result.FixesApplied.AddRange(fixesApplied);

            if (installations == null || installations.Count == 0)
            {
                result.PrimaryIssue = DiagnosticIssue.NoTallyInstalled;
                result.HelpTitle = "No Tally Installation Found";
                result.HelpMessage = "Could not detect any Tally installation on this computer.";
                result.Steps.Add("1. Install Tally Prime or Tally ERP 9");
                result.Steps.Add("2. Run this diagnostic again");
                result.Steps.Add("3. Or add a remote server manually");
                result.CanAutoFix = false;
                return result;
            }

            // runningCount counts every running entry. connectableCount counts only running
            // entries that also answered. savedCount counts connectable entries that are not
            // running, such as those kept by detection when no process was found.
            int runningCount = installations.Count(i => i.IsRunning);
            int connectableCount = installations.Count(i => i.IsRunning && i.IsConnectable);
            int savedCount = installations.Count(i => i.IsConnectable && !i.IsRunning);

            // No running Tally (but have saved connections)
            if (runningCount == 0)
            {
                result.PrimaryIssue = DiagnosticIssue.NoTallyRunning;
                result.HelpTitle = "Tally is Not Running";
                // Both branches give the same launch steps. Only the wording differs, depending on
                // whether earlier working settings exist.
                if (savedCount > 0)
                {
                    result.HelpMessage = "Tally is not running currently. Your previous connection settings are saved.";
                    result.Steps.Add("To restore connection:");
                    result.Steps.Add("1. Select a Tally installation from the list above");
                    result.Steps.Add("2. Click 'Launch Selected Tally' to start Tally");
                    result.Steps.Add("3. Wait for Tally to fully load");
                    result.Steps.Add("4. Click 'Diagnose & Fix' to verify connection");
                }
                else
                {
                    result.HelpMessage = "Tally is not running currently. Please start Tally to connect.";
                    result.Steps.Add("1. Select a Tally installation from the list above");
                    result.Steps.Add("2. Click 'Launch Selected Tally' to start Tally");
                    result.Steps.Add("3. Wait for Tally to fully load");
                    result.Steps.Add("4. Click 'Diagnose & Fix' to test connection");
                }
                // CanAutoFix is true here because the UI can launch a saved installation, even
                // though nothing is running.
                result.CanAutoFix = true;
                return result;
            }

            // All good
            if (connectableCount > 0)
            {
                result.PrimaryIssue = DiagnosticIssue.None;
                
                // Lists each verified fix, then a blank line, before the status line.
                if (result.FixesApplied.Count > 0)
                {
                    result.HelpTitle = "Connection Fixed Successfully";
                    result.HelpMessage = $"Connected to {connectableCount} Tally instance(s) after applying fixes.";
                    result.Steps.Add("Fixes applied:");
                    foreach (var fix in result.FixesApplied)
                        result.Steps.Add($"  • {fix}");
                    result.Steps.Add("");
                    result.Steps.Add("Current status: Connection is working properly.");
                }
                else
                {
                    result.HelpTitle = "Connection Successful";
                    result.HelpMessage = $"Connected to {connectableCount} Tally instance(s).";
                    result.Steps.Add("Your Tally connection is working properly.");
                }
                
                result.Steps.Add("Connection settings have been saved automatically.");
                result.CanAutoFix = false;
                return result;
            }

            // Port conflict
            var conflicts = DetectPortConflicts(installations);
            // Reached only when something is running and nothing running is connectable. The
            // conflict map groups all entries, so a stopped saved entry that shares a port with a
            // running one still counts.
            if (runningCount > 0 && conflicts.Count > 0)
            {
                result.PrimaryIssue = DiagnosticIssue.PortConflict;
                result.HelpTitle = "Port Conflict Detected";
                result.HelpMessage = "Multiple Tally installations are using the same port.";
                result.Steps.Add("1. Close one of the conflicting Tally instances");
                result.Steps.Add("2. Or change the port in Tally configuration");
                result.Steps.Add("3. Restart Tally and run diagnostics again");
                result.CanAutoFix = true;
                return result;
            }

            // Tally running but connection failed
            if (runningCount > 0)
            {
                // Every earlier branch has returned, so this is the remaining case where some
                // instance is running and none of them answered.
                result.PrimaryIssue = DiagnosticIssue.ConnectionFailed;
                result.HelpTitle = "Connection Failed";
                result.HelpMessage = "Tally is running but connection failed.";
                result.Steps.Add("1. Check if Tally is fully loaded (not on splash screen)");
                result.Steps.Add("2. Verify Tally's ODBC port in Gateway of Tally > Configure");
                result.Steps.Add("3. Check Windows Firewall - allow Tally through");
                result.Steps.Add("4. Try restarting Tally");
                result.Steps.Add("5. Click 'Diagnose & Fix' to auto-fix connection settings");
                result.CanAutoFix = true;
                return result;
            }

            return result;
        }

        #endregion

        #region Diagnostics Methods

        /// <summary>
        /// Tries to fix a failing local installation by moving it to a new ODBC port
        /// and waiting for the user to restart Tally.
        /// </summary>
        private static async Task DiagnoseSingleInstallationAuto(TallyInstallation inst, Func<string, bool> promptUserRestart = null)
        {
            // Remote servers are reported and left alone, because their tally.ini is not on this
            // machine.
            if (inst.IsRemote)
            {
                RaiseProgress($"Step 3/4: Cannot auto-fix remote server '{inst.Name}'. Please verify manually.", inst, "Cannot Fix (Remote)");
                return;
            }

            // Once a fix attempt has been recorded for this entry, the method reports and returns
            // without writing the ini again.
            if (inst.HasFixBeenAttemptedToday())
            {
                LogDebug($"Auto-fix already attempted today for '{inst.Name}'. Skipping.");
                RaiseProgress($"Step 3/4: Connection still failing for '{inst.Name}'. Please ensure Tally is restarted with companies open and ODBC Server enabled.", inst, "Fix Already Tried");
                return;
            }

            // An empty port is treated as 9000, matching the default in SmartFetchCompanies. It is
            // used only for logging.
            var oldPort = inst.Port ?? "9000";

            // Pick a new ODBC port
            var newPort = "90" + new Random().Next(10, 99).ToString();

            // Record the existing process ID of the running tally instance
            var oldPid = inst.ProcessId;

            // newPort is "90" followed by Random.Next(10, 99), which gives 10 to 98 because the
            // upper bound is exclusive, so the port runs from 9010 to 9098. A new Random per call
            // is seeded from the clock.
            LogDebug($"Auto-fix for '{inst.Name}': current port {oldPort}, new port {newPort}, PID {oldPid}");
            RaiseProgress($"Step 3/4: Updating connection settings for '{inst.Name}'...", inst, "Updating...");

            // 1. Write new port to tally.ini
            var iniSuccess = await Task.Run(() => TallyIniManager.UpdateTallyIniForODBC(inst.InstallPath, newPort));
            // When the ini update fails, the attempt is not recorded, so the next run tries again.
            if (!iniSuccess)
            {
                RaiseProgress($"Step 3/4: Failed to update connection settings for '{inst.Name}'.", inst, "Fix Failed");
                return;
            }

            // Record the successful fix attempt for today
            inst.MarkFixAttempted();
            // The attempt is recorded and saved before any prompt, so it stays on record even if
            // the user cancels the restart.
            SaveCurrentInstallations();

            LogDebug($"Connection settings updated for '{inst.Name}'. Asking user to restart Tally.");
            RaiseProgress($"Step 3/4: Connection updated for '{inst.Name}'. Please restart Tally.", inst, "Restart Needed");

            // With no prompt callback, the change takes effect only after a manual restart and a
            // later diagnostics run. The second message replaces the first.
            if (promptUserRestart == null)
            {
                RaiseProgress($"Step 3/4: Connection updated for '{inst.Name}'. Please restart Tally and run diagnostics again.", inst, "Restart Needed");
                return;
            }

            // Each pass first shows the main restart prompt. The callback returns true for Retry
            // and false for Cancel. A pass ends by cancelling, by continuing after a sub-prompt,
            // or by breaking after one connection test.
            while (true)
            {
                // The callback blocks this async method until the user answers, and every prompt
                // is counted as one step of the loop.
                if (!promptUserRestart($"Tally connection has been updated for '{inst.Name}'.\n\nPlease close Tally completely and reopen it, then click Retry."))
                {
                    LogDebug("User cancelled restart retry");
                    RaiseProgress($"Step 3/4: Fix pending for '{inst.Name}'. Please restart Tally and run diagnostics again.", inst, "Restart Pending");
                    return;
                }

                // Check if user closed and reopened Tally
                int newPid = await Task.Run(() => RunningTallyDetector.GetProcessIdForInstallPath(inst.InstallPath));

                LogDebug($"PID check for '{inst.Name}': original={oldPid}, current={newPid}");

                // A PID of 0 means no process was found for this install path. Choosing Retry goes
                // back to the main prompt, so the user sees two dialogs for that pass.
                if (newPid == 0)
                {
                    // Tally is closed entirely
                    LogDebug("Tally process not found. It may still be starting up.");
                    if (promptUserRestart("Tally is not running yet.\n\nPlease open Tally and wait for it to fully load, then click Retry."))
                    {
                        continue;
                    }
                    RaiseProgress($"Step 3/4: Fix pending for '{inst.Name}'. Please restart Tally and run diagnostics again.", inst, "Restart Pending");
                    return;
                }

                // The process was never restarted, so Tally has not re-read the ini. Testing now
                // would still use the old port.
                if (newPid == oldPid)
                {
                    LogDebug("Same PID detected — Tally was not restarted.");
                    if (promptUserRestart("Tally was not restarted (same process still running).\n\nPlease close Tally completely and reopen it, then click Retry."))
                    {
                        continue;
                    }
                    RaiseProgress($"Step 3/4: Fix pending for '{inst.Name}'. Please restart Tally and run diagnostics again.", inst, "Restart Pending");
                    return;
                }

                // Restart successful!
                LogDebug($"Tally restarted confirmed. New PID: {newPid}");
                // Storing the new PID means a later auto-fix on this entry compares against the
                // restarted process.
                inst.ProcessId = newPid; // Update to new PID

                // Reload fresh configuration
                RaiseProgress($"Step 3/4: Tally restarted. Reading fresh settings and testing connection...", inst, "Re-testing...");

                // The port is read back from tally.ini instead of using newPort, so the test uses
                // whatever the restarted Tally found in its ini. A null result makes SmartFetch
                // fall back to 9000.
                string freshPort = null;
                await Task.Run(() =>
                {
                    // A throwaway RunningTallyInfo that carries only the install path, so
                    // SetTallyIniData can fill in OdbcPort from that folder.
                    var tempInfo = new RunningTallyInfo { ExecutablePath = inst.InstallPath };
                    RunningTallyDetector.SetTallyIniData(tempInfo);
                    freshPort = tempInfo.OdbcPort;
                });

                LogDebug($"Fresh tally.ini port after restart: {freshPort}");

                // Step 4: Test connection to localhost with the fresh port
                inst.Port = freshPort;
                // Local entries are always fetched on localhost, so this only keeps the stored
                // value in line with what SmartFetch uses.
                inst.Server = "localhost";

                SmartConnectionResult result = null;
                await Task.Run(() =>
                {
                    result = SmartFetchCompanies(inst);
                });

                // Only a verified fetch marks the entry connectable and adds a fix message.
                // RunDiagnosticsAsync counts those two results to decide whether to save and
                // report success.
                if (result != null && result.Success)
                {
                    inst.IsConnectable = true;
                    inst.Server = result.Server;
                    inst.Port = result.Port;
                    SaveCurrentInstallations();
                    RaiseProgress(null, inst, "Fixed");
                    // This message later makes GetDiagnosticHelp show "Connection Fixed
                    // Successfully" and appears under Fixes Applied in the report.
                    lastDiagnosticFixes.Add($"Updated connection settings and verified restart ({inst.Name})");
                }
                else
                {
                    RaiseProgress($"Step 3/4: Connection still failing for '{inst.Name}'. Please ensure companies are open in Tally and ODBC Server is enabled (Gateway of Tally > Configure).", inst, "Fix Failed");
                }

                // After a restart is confirmed there is exactly one test, whether it passes or
                // fails. A failure is not retried here.
                break; // Exit loop
            }
        }

        #endregion

        #region Save Debug Log

        /// <summary>
        /// Entries use local time with no date. Once the list exceeds 1200 entries, the oldest are
        /// removed: at 1201 entries, RemoveRange(0, 1) drops the first one.
        /// </summary>
        public static void LogDebug(string message)
        {
            var logEntry = $"[{DateTime.Now:HH:mm:ss}] {message}";
            lastDiagnosticLogs.Add(logEntry);
            if (lastDiagnosticLogs.Count > 1200)
                lastDiagnosticLogs.RemoveRange(0, lastDiagnosticLogs.Count - 1200);
        }

        /// <summary>
        /// Every probe is inside one try block, so a throwing probe skips the remaining lines but
        /// still records the error.
        /// </summary>
        private static void LogEnvironmentSnapshot()
        {
            try
            {
                var assemblyVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                LogDebug($"App Version: {AppInfo.LocalApplicationVersion} (Assembly: {assemblyVersion})");
                LogDebug($"OS: {Environment.OSVersion}");
                LogDebug($"Machine: {Environment.MachineName}");
                LogDebug($"Admin: {SecurityHelper.IsUserAdministrator()}");
                LogDebug($".NET: {Environment.Version}");
                LogDebug($"64-bit OS: {Environment.Is64BitOperatingSystem}, 64-bit Process: {Environment.Is64BitProcess}");
            }
            catch (Exception ex)
            {
                LogDebug("Error collecting environment info: " + ex.Message);
            }
        }

        /// <summary>
        /// Dumps the raw saved JSON with its attributes and a write test. When the file is missing,
        /// it instead reports whether its folder can be written. Both paths end with the last save
        /// failure, if any.
        /// </summary>
        private static void AppendSavedConfigSection(StringBuilder sb)
        {
            sb.AppendLine("=== Saved Configuration (tallyInstallations.json) ===");
            try
            {
                var configPath = FilePathManager.GetFilePath(FileType.TallyInstallations, Environment.SpecialFolder.ApplicationData);
                sb.AppendLine("Path: " + configPath);
                if (!File.Exists(configPath))
                {
                    sb.AppendLine("File does not exist. The dashboard has no saved endpoints to connect to.");
                    sb.AppendLine($"FolderWritable: {IsDirectoryWritable(Path.GetDirectoryName(configPath))}");
                    AppendSaveFailureIfAny(sb);
                    sb.AppendLine();
                    return;
                }

                var attributes = File.GetAttributes(configPath);
                sb.AppendLine($"Attributes: {attributes}");
                // Checks write access without changing the file. This works only when the file
                // exists, which was checked above.
                sb.AppendLine($"Writable: {TryOpenForWrite(configPath)}");
                sb.AppendLine("Contents:");
                sb.AppendLine(File.ReadAllText(configPath));
            }
            catch (Exception ex)
            {
                sb.AppendLine("Could not read saved configuration: " + ex.GetType().Name + " - " + ex.Message);
            }
            AppendSaveFailureIfAny(sb);
            sb.AppendLine();
        }

        /// <summary>
        /// Adds nothing while the last save succeeded or no save was tried.
        /// </summary>
        private static void AppendSaveFailureIfAny(StringBuilder sb)
        {
            if (string.IsNullOrEmpty(lastConfigSaveError))
            {
                return;
            }
            sb.AppendLine("LAST SAVE FAILED: " + lastConfigSaveError);
            sb.AppendLine("Detected connection settings could not be persisted, so the dashboard keeps using the stale values above.");
        }

        private static bool TryOpenForWrite(string path)
        {
            try
            {
                // FileMode.Open with write access opens the existing file without truncating it or
                // writing to it. Sharing read access lets other readers keep going.
                using (File.Open(path, FileMode.Open, FileAccess.Write, FileShare.Read))
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Proves write access by creating an empty probe file and deleting it. If the delete
        /// throws, the result is false even though the write itself worked.
        /// </summary>
        private static bool IsDirectoryWritable(string directory)
        {
            if (string.IsNullOrEmpty(directory) || !Directory.Exists(directory))
            {
                return false;
            }
            var probe = Path.Combine(directory, "writeProbe.tmp");
            try
            {
                File.WriteAllText(probe, string.Empty);
                File.Delete(probe);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the report from state kept by the last wizard run and the shared logs. Before a
        /// run finishes, or during one, it shows the "No installations found" section.
        /// </summary>
        public static string GetDiagnosticReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("=== SmartTally Diagnostic Report ===");
            sb.AppendLine($"Generated: {DateTime.Now:yyyy-MM-dd HH:mm:ss}");
            sb.AppendLine();

            if (lastDetectedInstallations != null && lastDetectedInstallations.Count > 0)
            {
                sb.AppendLine($"=== Installations ({lastDetectedInstallations.Count} found) ===");
                for (int i = 0; i < lastDetectedInstallations.Count; i++)
                {
                    var inst = lastDetectedInstallations[i];
                    sb.AppendLine($"{i + 1}. {inst.Name} | {inst.InstallPath ?? "Remote"} | {inst.Server}:{inst.Port} | Running: {(inst.IsRunning ? "Yes" : "No")} | Connected: {(inst.IsConnectable ? "Yes" : "No")}");
                }
                sb.AppendLine();

                foreach (var inst in lastDetectedInstallations)
                {
                    // tally.ini is dumped only for local entries that were running. Remote and
                    // stopped entries show only their summary line.
                    if (!string.IsNullOrEmpty(inst.InstallPath) && inst.IsRunning)
                    {
                        try
                        {
                            var iniPath = Path.Combine(inst.InstallPath, "tally.ini");
                            if (File.Exists(iniPath))
                            {
                                sb.AppendLine($"=== tally.ini [{inst.Name}] ===");
                                var lines = File.ReadAllLines(iniPath);
                                foreach (var line in lines)
                                {
                                    var trimmed = line.Trim();
                                    // Blank lines and lines starting with a semicolon are left
                                    // out, keeping only the settings. Any read error for one ini
                                    // is ignored, and the report moves on.
                                    if (!string.IsNullOrEmpty(trimmed) && !trimmed.StartsWith(";"))
                                        sb.AppendLine(trimmed);
                                }
                                sb.AppendLine();
                            }
                        }
                        catch { }
                    }
                }
            }
            else
            {
                sb.AppendLine("=== No installations found ===");
                sb.AppendLine();
            }

            // The saved-config section appears whether or not anything was detected, since a
            // missing or unwritable file explains an empty list.
            AppendSavedConfigSection(sb);

            if (lastDiagnosticFixes.Count > 0)
            {
                sb.AppendLine("=== Fixes Applied ===");
                foreach (var fix in lastDiagnosticFixes)
                    sb.AppendLine("- " + fix);
                sb.AppendLine();
            }

            // The log comes last, oldest first, and includes the entries from every session still
            // within the 1200-line cap.
            sb.AppendLine("=== Diagnostic Log ===");
            foreach (var log in lastDiagnosticLogs)
                sb.AppendLine(log);

            return sb.ToString();
        }

        #endregion

        #region Diagnostics Wizard

        /// <summary>
        /// Launches Tally from the given installation path and waits for it to start.
        /// Returns true if Tally was launched.
        /// </summary>
        public static async Task<bool> LaunchAndDiagnoseAsync(TallyInstallation installation)
        {
            // Remote entries and entries with no path cannot be launched locally, so they return
            // false at once with no progress message.
            if (installation == null || installation.IsRemote || string.IsNullOrEmpty(installation.InstallPath))
                return false;
            
            RaiseProgress($"Opening '{installation.Name}'...");
            
            bool launched = false;
            await Task.Run(() =>
            {
                launched = TallyProcessManager.LaunchSingleTally(installation);
            });
            
            if (launched)
            {
                // Wait for Tally to fully initialize (splash screen)
                RaiseProgress($"Waiting for '{installation.Name}' to fully initialize (this may take a few seconds)...");
                // A fixed 8000 ms wait. This method does not check readiness and does not run
                // diagnostics, so the caller runs RunDiagnosticsAsync afterwards.
                await Task.Delay(8000);
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// One wizard pass: detect, test every candidate, save if anything connected, optionally
        /// auto-fix failing running entries, save again if a fix worked, then store the list for
        /// the help, report and status readers. promptUserRestart is used only when autoFix is
        /// true.
        /// </summary>
        public static async Task<List<TallyInstallation>> RunDiagnosticsAsync(bool autoFix = false, Func<string, bool> promptUserRestart = null)
        {
            var result = new List<TallyInstallation>();
            // Starting a run discards the previous run's fixes and stored list, so the help and
            // report never mix two sessions.
            lastDiagnosticFixes.Clear();
            lastDetectedInstallations = null;
            LogDebug("=== Diagnostics Wizard session started ===");
            LogEnvironmentSnapshot();

            // ------------------------------------------------
            // STEP 1: Automatic Detection
            // ------------------------------------------------
            RaiseProgress("Step 1/4: Detecting Tally installations on this computer...");
            // Detection takes the lock and scans processes, so it runs on the thread pool to keep
            // the caller's thread free.
            await Task.Run(() =>
            {
                result = TallyDiagnosticsManager.GetConfiguredRunningInstances();
            });

            // Guards against a null list, so the counts and the loop below are safe.
            if (result == null) result = new List<TallyInstallation>();

            // An empty result ends the run at once with completion set. The empty list is still
            // stored for the report.
            if (result.Count == 0)
            {
                RaiseProgress("No Tally installations detected. Please add Tally manually.", isComplete: true);
                lastDetectedInstallations = result;
                return result;
            }

            int runningCount = result.Count(i => i.IsRunning);
            RaiseProgress($"Step 2/4: Found {result.Count} installation(s), {runningCount} running. Testing connections...");

            // ------------------------------------------------
            // STEP 2: Connection Test (Fetch Companies)
            // ------------------------------------------------
            bool changed = false;
            // Remote entries are always tested, because detection marks them not running. Local
            // entries are tested only while running.
            foreach (var inst in result)
            {
                // Skip testing if local and not running
                if (!inst.IsRunning && !inst.IsRemote)
                {
                    // A null Status updates only this installation's row.
                    RaiseProgress(null, inst, "Not Running");
                    continue;
                }

                RaiseProgress($"Step 2/4: Connecting to {inst.Name} ({inst.Server}:{inst.Port})...", inst, "Fetching data...");

                SmartConnectionResult connResult = null;
                await Task.Run(() =>
                {
                    connResult = SmartFetchCompanies(inst);
                });

                // On success, the endpoint that worked replaces the stored one. On failure,
                // IsConnectable is cleared, so a connection that worked before but fails now is
                // not reported as connected.
                if (connResult != null && connResult.Success)
                {
                    inst.IsConnectable = true;
                    inst.Server = connResult.Server;
                    inst.Port = connResult.Port;
                    changed = true;
                    RaiseProgress(null, inst, "Connected");
                }
                else
                {
                    inst.IsConnectable = false;
                    RaiseProgress(null, inst, "Failed");
                }
            }

            // Saves only when at least one fetch succeeded. The whole list is written, including
            // new entries added during detection, and it replaces the cache.
            if (changed)
            {
                SetTallyConnections(result);
            }

            // ------------------------------------------------
            // STEP 3: Automatic Port Fix & Restart Management
            // ------------------------------------------------
            bool anyFixedSuccessfully = false;
            if (autoFix)
            {
                // Only local, running entries that failed are candidates.
                // DiagnoseSingleInstallationAuto reports remote entries as not fixable.
                var failedRunning = result.Where(i => i.IsRunning && !i.IsConnectable).ToList();
                if (failedRunning.Count > 0)
                {
                    RaiseProgress($"Step 3/4: {failedRunning.Count} connection(s) failed. Attempting auto-fix...");

                    // Fixes run one at a time, because each one may block on restart prompts for
                    // its own instance.
                    foreach (var inst in failedRunning)
                    {
                        await DiagnoseSingleInstallationAuto(inst, promptUserRestart);
                    }

                    // Check if any fix was marked successful
                    anyFixedSuccessfully = failedRunning.Count(i => i.IsConnectable) > 0;
                }
                else
                {
                    RaiseProgress("Step 3/4: All connections OK. No fixes needed.");
                }
            }

            // ------------------------------------------------
            // STEP 4: Save Configuration and Complete
            // ------------------------------------------------
            if (anyFixedSuccessfully)
            {
                // A second save persists the connectable flag and the port re-read after a
                // verified restart.
                SetTallyConnections(result);
                RaiseProgress($"Step 4/4: Diagnostics complete — connection issues fixed successfully!", isComplete: true);
            }
            else
            {
                // Counts connectable entries among all results. For example, 2 connected out of 3
                // gives "2 of 3 connected".
                int finalRunningCount = result.Count(i => i.IsConnectable);
                RaiseProgress($"Step 4/4: Diagnostics complete — {finalRunningCount} of {result.Count} connected.", isComplete: true);
            }

            // Stored only after every step, which is why HasRunningButNotConnected and the report
            // reflect only finished runs.
            lastDetectedInstallations = result;
            return result;
        }
        
        #endregion
    }
}
