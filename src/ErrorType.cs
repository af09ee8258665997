/*
 * Error categories; None is 0 and the others count upward from 1 to 3.
 */
namespace ExcelToTally
{
    public enum ErrorType
    {
        None = 0,
        Oledb,
        NetInstaller,
        TallyConnect,
    }
}
