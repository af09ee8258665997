/*
 * A second ClientStatus, separate from ExcelToTally.ClientStatus despite the shared name.
 */
namespace ExcelToTally.Helper
{
    public enum ClientStatus
    {
        None,
        Unregistered,
        Active
    }
}
