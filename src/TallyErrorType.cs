/*
 * Tally error kinds; Timeout, not Unknown, is the zero default.
 */
namespace ExcelToTally
{
    public enum TallyErrorType
    {
        Timeout,
        ConnectionFailed,
        InvalidAddress,
        InvalidResponse,
        Unknown
    }
}
