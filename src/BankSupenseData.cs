/*
 * Groups bank suspense clearing data by company, starting with an empty list.
 */
using System.Collections.Generic;

namespace ExcelToTally
{
    public class BankSupenseData
    {
        private List<BankSuspenseClearByCompany> records;

        public BankSupenseData()
        {
            Records = new List<BankSuspenseClearByCompany>();
        }

        public List<BankSuspenseClearByCompany> Records
        {
            get { return records; }
            // Replaces the whole list, so the constructor's empty list is not kept.
            set { records = value; }
        }
    }
}
