/*
 * Installation results; Success is zero, so it is the default.
 */
namespace ExcelToTally
{
    public enum InstallationResult
    {
        Success,
        Failed,
        Cancelled,
        NetworkError,
        PermissionDenied,
        AlreadyInstalled
    }
}
