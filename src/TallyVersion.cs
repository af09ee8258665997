/*
 * Tally versions with implicit values: None 0, TallyErp9 1, TallyPrime30 2, TallyPrime21 3.
 */
namespace ExcelToTally
{
    public enum TallyVersion
    {
        None,
        TallyErp9,
        TallyPrime30,
        TallyPrime21
    }
}
