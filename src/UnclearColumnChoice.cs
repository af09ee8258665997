/*
 * Choices for an unclear column; NotAsked is zero and is the default.
 */
namespace ExcelToTally
{
    public enum UnclearColumnChoice
    {
        NotAsked,
        ReadAsTaxable,
        LeaveOut
    }
}
