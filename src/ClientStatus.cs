/*
 * Client states; this ExcelToTally.ClientStatus is separate from the enum in the Helper namespace.
 */
namespace ExcelToTally
{
    public enum ClientStatus
    {
        None,
        CaptureClientInfo,
        Active,
        InActive,
        Blocked
    }
}
