/*
 * GSTIN problem kinds; None is zero and is the default value.
 */
namespace ExcelToTally
{
    public enum GstinProblem
    {
        None,
        WrongFormat,
        UnknownStateCode,
        WrongCheckDigit
    }
}
