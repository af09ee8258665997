/*
 * Log levels 1–5; zero, the default, matches no member.
 */
namespace ExcelToTally
{
    public enum LogLevel
    {
        Debug = 1,
        Info = 2,
        Warning = 3,
        Error = 4,
        Critical = 5
    }
}
