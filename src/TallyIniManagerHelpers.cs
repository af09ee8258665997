/*
 * Two plain data holders: one carries a progress update's status text, the installation concerned
 * and a completion flag; the other carries an auto-fix outcome, its message, a confirmation flag
 * and analyzed settings.
 */
using System;

namespace ExcelToTally
{
    public class DiagnosticProgressEventArgs : EventArgs
    {
        public string Status { get; set; }
        public TallyInstallation Installation { get; set; }
        public string InstallationStatus { get; set; }
        public bool IsComplete { get; set; }
    }

    public class AutoFixResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public bool RequiresUserConfirmation { get; set; }
        public TallyIniSettings IniSettings { get; set; }
    }
}
