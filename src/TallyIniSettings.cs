using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Represents settings from tally.ini configuration file
    /// </summary>
    public class TallyIniSettings
    {
        /// <summary>
        /// ODBC client-server setting (Yes, No, Only, Both)
        /// </summary>
        public string ClientServer { get; set; }

        /// <summary>
        /// Enable ODBC Server setting (Yes/No)
        /// </summary>
        public string EnableODBCServer { get; set; }

        /// <summary>
        /// Server port (usually 9000)
        /// </summary>
        public string ServerPort { get; set; }

        /// <summary>
        /// Load buffering setting
        /// </summary>
        public string LoadBuffering { get; set; }

        /// <summary>
        /// Ignore TCP timeout setting
        /// </summary>
        public string IgnoreTcpTimeout { get; set; }

        /// <summary>
        /// Whether settings need to be updated for HTTP connectivity
        /// </summary>
        public bool NeedsUpdate { get; set; }

        /// <summary>
        /// List of changes needed
        /// </summary>
        public List<string> RequiredChanges { get; set; }

        public TallyIniSettings()
        {
            RequiredChanges = new List<string>();
        }

        /// <summary>
        /// Check if ODBC is configured correctly
        /// </summary>
        public bool IsODBCConfigured()
        {
            // Both values must be set, and matching ignores case; a missing setting makes this
            // false rather than throwing.
            return ClientServer?.Equals("Both", StringComparison.OrdinalIgnoreCase) == true &&
                   EnableODBCServer?.Equals("Yes", StringComparison.OrdinalIgnoreCase) == true;
        }
    }
}
