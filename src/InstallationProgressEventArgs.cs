using System;

namespace ExcelToTally
{
    /// <summary>
    /// A step of a .NET Framework installation, raised by FrameworkInstallationManager.
    /// </summary>
    public class InstallationProgressEventArgs : EventArgs
    {
        /// <summary>
        /// 0 to 100.
        /// </summary>
        public int ProgressPercentage { get; set; }

        public string StatusMessage { get; set; }

        /// <summary>
        /// True on the last event, which carries the Result.
        /// </summary>
        public bool IsCompleted { get; set; }

        public InstallationResult Result { get; set; }
    }
}
