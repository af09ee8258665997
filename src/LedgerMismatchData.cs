/*
 * Holds ledger-name mismatches grouped by company: a LedgerMismatchData owns a list of
 * MismatchesByCompany, each of which pairs a company name with MismatchRecords. Each record holds
 * an Excel-side ledger name and a Tally-side ledger name.
 */
using System.Collections.Generic;

namespace ExcelToTally
{
    public class LedgerMismatchData
    {
        private List<MismatchesByCompany> _records;

        /// <summary>
        /// The constructor starts Records as an empty list, so a new instance can be added to
        /// straight away.
        /// </summary>
        public LedgerMismatchData()
        {
            Records = new List<MismatchesByCompany>();
        }

        public List<MismatchesByCompany> Records { get => _records; set => _records = value; }
    }

    public class MismatchesByCompany
    {
        private string _companyName;
        private List<MismatchRecord> _records;

        /// <summary>
        /// This also starts with an empty Records list, so each company group can take records as
        /// soon as it is created.
        /// </summary>
        public MismatchesByCompany()
        {
            Records = new List<MismatchRecord>();
        }

        public string CompanyName { get => _companyName; set => _companyName = value; }
        public List<MismatchRecord> Records { get => _records; set => _records = value; }
    }

    public class MismatchRecord
    {
        private string _excelLedger;
        private string _tallyLedger;

        public string ExcelLedgerName { get => _excelLedger; set => _excelLedger = value; }
        public string TallyLedgerName { get => _tallyLedger; set => _tallyLedger = value; }
    }
}
