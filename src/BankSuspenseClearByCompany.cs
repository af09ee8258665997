/*
 * Holds one company's bank suspense clearing data in two separate lists, rule records and AI
 * entity records. The constructor creates both lists empty, so callers can append to them at once.
 */
using System.Collections.Generic;

namespace ExcelToTally
{
    public class BankSuspenseClearByCompany
    {
        private string companyName;
        private List<BankSuspenseClearExRecord> records;
        private List<BankSuspenseAiEntity> aiRecords;

        public BankSuspenseClearByCompany()
        {
            Records = new List<BankSuspenseClearExRecord>();
            AIRecords = new List<BankSuspenseAiEntity>();
        }

        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        public string CompanyName
        {
            get { return companyName; }
            set { companyName = value; }
        }

        public List<BankSuspenseClearExRecord> Records
        {
            get { return records; }
            set { records = value; }
        }

        public List<BankSuspenseAiEntity> AIRecords
        {
            get { return aiRecords; }
            set { aiRecords = value; }
        }
    }
}
