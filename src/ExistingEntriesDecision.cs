/*
 * Pairs a match with the choice made about its existing entries; both are fixed at construction.
 */
namespace ExcelToTally
{
    public class ExistingEntriesDecision
    {
        public BankTallyMatch Match { get; }
        public ExistingEntriesChoice Choice { get; }

        public ExistingEntriesDecision(BankTallyMatch match, ExistingEntriesChoice choice)
        {
            Match = match;
            Choice = choice;
        }
    }
}
