/*
 * Two enums with explicit values 0–4: an add-on's access state and a status tone.
 */
namespace ExcelToTally
{
    public enum AddOnAccessState
    {
        Demo = 0,
        NotIncluded = 1,
        Limited = 2,
        UsedUp = 3,
        Full = 4
    }

    public enum AddOnStatusTone
    {
        None = 0,
        Available = 1,
        Demo = 2,
        ActionNeeded = 3,
        Blocked = 4
    }
}
