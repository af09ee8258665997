/*
 * A plain data record for one bank suspense clearing entry: the text to search, a keyword,
 * conditions, a ledger name and a column index. Every value is stored through simple get/set
 * properties with no checks.
 */
namespace ExcelToTally
{
    public class BankSuspenseClearExRecord
    {
        private string searchText;
        private string keyword;
        private string conditions;
        private string ledger;
        /// <summary>
        /// Defaults to 0 until set, and no range check is made.
        /// </summary>
        private int columnIndex;

        public string SearchText
        {
            get { return searchText; }
            set { searchText = value; }
        }

        public string Keyword
        {
            get { return keyword; }
            set { keyword = value; }
        }

        public string Conditions
        {
            get { return conditions; }
            set { conditions = value; }
        }

        public string Ledger
        {
            get { return ledger; }
            set { ledger = value; }
        }

        public int ColumnIndex
        {
            get { return columnIndex; }
            set { columnIndex = value; }
        }
    }
}
