/*
 * Reads and rewrites tally.ini in a given Tally folder so that Client Server is Both and Enable
 * ODBC Server is Yes, with ServerPort set only when a port is supplied. AnalyzeTallyIniSettings
 * parses key=value lines into a TallyIniSettings object and records each value that differs from
 * the target. UpdateTallyIniForODBC backs the file up, replaces matching lines in place and
 * appends any missing keys. Both methods skip blank and ';' lines and match keys
 * case-insensitively. Permission and security errors are logged and lead to an elevated-relaunch
 * prompt; other errors are only logged.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ExcelToTally
{
    /// <summary>
    /// Manages reading and modifying Tally Configuration (tally.ini)
    /// </summary>
    public static class TallyIniManager
    {
        /// <summary>
        /// Analyzes Tally Configuration for ODBC and Client-Server settings
        /// </summary>
        public static TallyIniSettings AnalyzeTallyIniSettings(string tallyPath)
        {
            // This object is returned on every early exit and after any caught exception, so
            // callers get a partly filled object rather than null. On those early exits the target
            // checks below never run, so NeedsUpdate and RequiredChanges stay at whatever the
            // constructor gave them.
            var settings = new TallyIniSettings();

            try
            {
                if (string.IsNullOrEmpty(tallyPath))
                {
                    TallyDiagnosticsManager.LogDebug("Tally path is empty, cannot analyze Tally Settings");
                    return settings;
                }

                string iniPath = Path.Combine(tallyPath, "tally.ini");

                if (!File.Exists(iniPath))
                {
                    TallyDiagnosticsManager.LogDebug($"Tally Configuration not found at {iniPath}");
                    return settings;
                }

                TallyDiagnosticsManager.LogDebug($"Analyzing Tally Configuration at {iniPath}");

                string[] lines = File.ReadAllLines(iniPath);

                foreach (string line in lines)
                {
                    // Trimming before the ';' test means indented comment lines are skipped too.
                    string trimmedLine = line.Trim();

                    // Skip empty lines and comments
                    if (string.IsNullOrEmpty(trimmedLine) || trimmedLine.StartsWith(";"))
                        continue;

                    // Parse key-value pairs
                    string[] parts = trimmedLine.Split(new[] { '=' }, 2);
                    // The split yields at most two parts, so any later '=' stays in the value: "A
                    // = b=c" gives key "A" and value "b=c". Lines with no '=' are ignored,
                    // including bracketed section headers.
                    if (parts.Length != 2)
                        continue;

                    string key = parts[0].Trim();
                    string value = parts[1].Trim();

                    // Check for Client Server setting
                    if (key.Equals("Client Server", StringComparison.OrdinalIgnoreCase))
                    {
                        // If a key appears more than once, each later line overwrites the stored
                        // value, so the last occurrence wins.
                        settings.ClientServer = value;
                        TallyDiagnosticsManager.LogDebug($"Found Client Server = {value}");
                    }
                    // Check for Enable ODBC Server
                    else if (key.Equals("Enable ODBC Server", StringComparison.OrdinalIgnoreCase))
                    {
                        settings.EnableODBCServer = value;
                        TallyDiagnosticsManager.LogDebug($"Found Enable ODBC Server = {value}");
                    }
                    // Check for Server Port
                    else if (key.Equals("ServerPort", StringComparison.OrdinalIgnoreCase))
                    {
                        settings.ServerPort = value;
                        TallyDiagnosticsManager.LogDebug($"Found ServerPort = {value}");
                    }
                    // Check for Load Buffering
                    else if (key.Equals("Load Buffering", StringComparison.OrdinalIgnoreCase))
                    {
                        // Load Buffering and Ignore Tcp Timeout are stored without logging. Like
                        // ServerPort, they never affect NeedsUpdate.
                        settings.LoadBuffering = value;
                    }
                    // Check for Ignore Tcp Timeout
                    else if (key.Equals("Ignore Tcp Timeout", StringComparison.OrdinalIgnoreCase))
                    {
                        settings.IgnoreTcpTimeout = value;
                    }
                }

                // Determine what needs to be changed
                if (settings.ClientServer?.Equals("Both", StringComparison.OrdinalIgnoreCase) != true)
                {
                    // The test "?.Equals(...) != true" treats a missing key (null) the same as a
                    // wrong value. For example, "No" records "Client Server: No -> Both", an
                    // absent key records "Not Set -> Both", and "both" passes because case is
                    // ignored.
                    settings.NeedsUpdate = true;
                    settings.RequiredChanges.Add($"Client Server: {settings.ClientServer ?? "Not Set"} -> Both");
                }

                // For External Access, we need Enable ODBC Server = Yes
                if (settings.EnableODBCServer?.Equals("Yes", StringComparison.OrdinalIgnoreCase) != true)
                {
                    // This uses the same null-or-mismatch rule as Client Server, so a value of
                    // "yes" needs no change.
                    settings.NeedsUpdate = true;
                    settings.RequiredChanges.Add($"Enable ODBC Server: {settings.EnableODBCServer ?? "Not Set"} -> Yes");
                }

                TallyDiagnosticsManager.LogDebug($"Analysis complete. Needs update: {settings.NeedsUpdate}");
            }
            catch (UnauthorizedAccessException ex)
            {
                TallyDiagnosticsManager.LogDebug($"Permission denied reading Tally Configuration: {ex.Message}");
                Logger.LogException(ex, "Permission denied reading Tally Configuration", LogLevel.Error);
                // After logging, an elevated relaunch is requested, then control falls through to
                // return the partly filled settings.
                SecurityHelper.PromptAndRelaunchAsAdmin("read Tally configuration file (tally.ini)");
            }
            catch (System.Security.SecurityException ex)
            {
                TallyDiagnosticsManager.LogDebug($"Security exception reading Tally Configuration: {ex.Message}");
                Logger.LogException(ex, "Security exception reading Tally Configuration", LogLevel.Error);
                SecurityHelper.PromptAndRelaunchAsAdmin("read Tally configuration file (tally.ini)");
            }
            catch (Exception ex)
            {
                TallyDiagnosticsManager.LogDebug($"Error analyzing Tally Configuration: {ex.Message}");
                // Any other failure, such as an I/O error, is only logged, with no elevation
                // prompt.
                Logger.LogException(ex, "Failed to analyze Tally Configuration", LogLevel.Error);
            }

            return settings;
        }

        /// <summary>
        /// Updates Tally Configuration to enable ODBC and proper client-server mode
        /// </summary>
        public static bool UpdateTallyIniForODBC(string tallyPath, string newPort = null)
        {
            try
            {
                // A missing path or file returns false here. In contrast, a file that already
                // matches the targets returns true further down.
                if (string.IsNullOrEmpty(tallyPath))
                {
                    TallyDiagnosticsManager.LogDebug("Tally path is empty, cannot update ini");
                    return false;
                }

                string iniPath = Path.Combine(tallyPath, "tally.ini");

                if (!File.Exists(iniPath))
                {
                    TallyDiagnosticsManager.LogDebug($"Tally Configuration not found at {iniPath}");
                    return false;
                }

                // Create backup
                string backupPath = iniPath + ".backup";
                try
                {
                    // Passing true overwrites any earlier .backup file, so only the copy taken
                    // just before this update survives.
                    File.Copy(iniPath, backupPath, true);
                    TallyDiagnosticsManager.LogDebug($"Created backup at {backupPath}");
                }
                catch (Exception backupEx)
                {
                    // A failed backup does not stop the update. The write below goes ahead with no
                    // copy to restore from.
                    TallyDiagnosticsManager.LogDebug($"Warning: Could not create backup: {backupEx.Message}");
                    // Continue even if backup fails
                }

                TallyDiagnosticsManager.LogDebug($"Updating Tally Configuration at {iniPath}");

                string[] lines = File.ReadAllLines(iniPath);

                bool changesMade = false;
                // These flags record whether each key appeared anywhere in the file. Keys never
                // seen are appended after the loop.
                bool hasClientServerLine = false;
                bool hasODBCLine = false;
                bool hasServerPortLine = false;

                // Update existing lines
                for (int i = 0; i < lines.Length; i++)
                {
                    string trimmedLine = lines[i].Trim();

                    if (string.IsNullOrEmpty(trimmedLine) || trimmedLine.StartsWith(";"))
                        continue;

                    string[] parts = trimmedLine.Split(new[] { '=' }, 2);
                    if (parts.Length != 2)
                        continue;

                    string key = parts[0].Trim();

                    if (key.Equals("Client Server", StringComparison.OrdinalIgnoreCase))
                    {
                        hasClientServerLine = true;
                        if (!parts[1].Trim().Equals("Both", StringComparison.OrdinalIgnoreCase))
                        {
                            // The whole line is replaced with canonical text, dropping its
                            // original spacing and case. For example, "client server=No" becomes
                            // "Client Server = Both". Every duplicate occurrence is rewritten this
                            // way.
                            lines[i] = "Client Server = Both";
                            changesMade = true;
                            TallyDiagnosticsManager.LogDebug("Updated Client Server = Both");
                        }
                    }
                    else if (key.Equals("Enable ODBC Server", StringComparison.OrdinalIgnoreCase))
                    {
                        hasODBCLine = true;
                        // The comparison ignores case, so "yes" is left untouched and does not
                        // count as a change.
                        if (!parts[1].Trim().Equals("Yes", StringComparison.OrdinalIgnoreCase))
                        {
                            lines[i] = "Enable ODBC Server = Yes";
                            changesMade = true;
                            TallyDiagnosticsManager.LogDebug("Updated Enable ODBC Server = Yes");
                        }
                    }
                    else if (key.Equals("ServerPort", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(newPort))
                    {
                        // ServerPort is matched only when newPort is given. Otherwise its line
                        // stays as it is and the flag stays false, which the append check also
                        // guards against.
                        hasServerPortLine = true;
                        // The trimmed value is compared ordinally and case-sensitively against
                        // newPort. For example, " 9000 " matches "9000", but "09000" does not.
                        if (!parts[1].Trim().Equals(newPort))
                        {
                            lines[i] = $"ServerPort = {newPort}";
                            changesMade = true;
                            TallyDiagnosticsManager.LogDebug($"Updated ServerPort = {newPort}");
                        }
                    }
                }

                // Convert to list for adding new lines
                var linesList = new List<string>(lines);

                // Add missing lines
                if (!hasClientServerLine)
                {
                    // Missing keys are appended at the very end of the file, after whatever
                    // section or line comes last.
                    linesList.Add("Client Server = Both");
                    changesMade = true;
                    TallyDiagnosticsManager.LogDebug("Added Client Server = Both");
                }

                if (!hasODBCLine)
                {
                    linesList.Add("Enable ODBC Server = Yes");
                    changesMade = true;
                    TallyDiagnosticsManager.LogDebug("Added Enable ODBC Server = Yes");
                }

                // Without a newPort, no ServerPort line is ever added, even if none exists.
                if (!hasServerPortLine && !string.IsNullOrEmpty(newPort))
                {
                    linesList.Add($"ServerPort = {newPort}");
                    changesMade = true;
                    TallyDiagnosticsManager.LogDebug($"Added ServerPort = {newPort}");
                }

                // Write back
                if (changesMade)
                {
                    // The whole file is rewritten only when something changed. This also keeps the
                    // line endings and content of an already correct file untouched.
                    File.WriteAllLines(iniPath, linesList);
                    TallyDiagnosticsManager.LogDebug("Tally Configuration updated successfully for Connection");
                    return true;
                }
                else
                {
                    TallyDiagnosticsManager.LogDebug("No changes needed in Tally Configuration");
                    // Both branches return true, so true means the file now holds the target
                    // values, and false means the update could not be done.
                    return true;
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                TallyDiagnosticsManager.LogDebug($"Permission denied writing Tally Configuration: {ex.Message}");
                Logger.LogException(ex, "Permission denied writing Tally Configuration", LogLevel.Error);
                SecurityHelper.PromptAndRelaunchAsAdmin("modify Tally configuration file (tally.ini)");
                // The update reports failure here after the elevation prompt. The caller decides
                // whether to retry.
                return false;
            }
            catch (System.Security.SecurityException ex)
            {
                TallyDiagnosticsManager.LogDebug($"Security exception writing Tally Configuration: {ex.Message}");
                Logger.LogException(ex, "Security exception writing Tally Configuration", LogLevel.Error);
                SecurityHelper.PromptAndRelaunchAsAdmin("modify Tally configuration file (tally.ini)");
                return false;
            }
            catch (Exception ex)
            {
                TallyDiagnosticsManager.LogDebug($"Error updating Tally Configuration for Connection: {ex.Message}");
                Logger.LogException(ex, "Failed to update Tally Configuration for Connection", LogLevel.Error);
                // Other exceptions, for example from a failed write, return false without
                // prompting for elevation.
                return false;
            }
        }

    }
}
