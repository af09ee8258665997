/*
 * Holds one mapping row as a plain mutable object: a count, a narration keyword, a voucher
 * selection and a ledger name, each with its own backing field and no validation.
 */
namespace ExcelToTally
{
    public class BankSuspenseAiEntity
    {
        private int _count;
        private string _narrationKeyword;
        private string _voucherSelect;
        private string _ledgerName;

        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        public string NarrationKeyword
        {
            get { return _narrationKeyword; }
            set { _narrationKeyword = value; }
        }

        public string VoucherSelect
        {
            get { return _voucherSelect; }
            set { _voucherSelect = value; }
        }

        public string LedgerName
        {
            get { return _ledgerName; }
            set { _ledgerName = value; }
        }
    }
}
