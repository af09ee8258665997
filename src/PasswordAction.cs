/*
 * Password actions: set, change, or disable; Set is zero.
 */
namespace ExcelToTally
{
    public enum PasswordAction
    {
        Set,
        Change,
        Disable,
    }
}
