/*
 * Diagnostic findings; None is zero, so it is the default value.
 */
namespace ExcelToTally
{
    public enum DiagnosticIssue
    {
        None,
        NoTallyInstalled,
        NoTallyRunning,
        ConnectionFailed,
        PortConflict,
        FirewallBlocked
    }
}
