/*
 * Pairs a ledger name as it appears in Tally with the name found in the Excel sheet; both start
 * null.
 */
namespace ExcelToTally
{
    public class TallyMismatch
    {
        private string _tallyLedgerName;
        private string _excelLedgerName;

        public string TallyLedgerName
        {
            get { return _tallyLedgerName; }
            set { _tallyLedgerName = value; }
        }

        public string ExcelLedgerName
        {
            get { return _excelLedgerName; }
            set { _excelLedgerName = value; }
        }
    }
}
