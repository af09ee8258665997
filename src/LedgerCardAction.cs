/*
 * Two actions on a ledger card: move it back to suspense, or accept it as a ledger.
 */
namespace ExcelToTally
{
    public enum LedgerCardAction
    {
        MoveBackToSuspense,
        AcceptAsLedger
    }
}
