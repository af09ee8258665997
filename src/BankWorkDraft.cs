/*
 * Holds a saved bank work draft: its company, account type, ledger, source and saved Excel paths,
 * and the keys of rows already exported. Both exported-row getters read the key list, so the
 * constructor creates it empty.
 */
using System.Collections.Generic;
using ExcelToTally;

namespace ExcelToTally
{
    public class BankWorkDraft
    {

        public string DraftId { get; set; }

        public string CompanyName { get; set; }

        public AccountType AccountType { get; set; }

        public string BankLedgerName { get; set; }

        public string SourceFileName { get; set; }

        public string SavedExcelPath { get; set; }

        public string SavedAt { get; set; }

        public List<string> ExportedRowKeys { get; set; }

        public int RemainingRowCount { get; set; }

        /// <summary>
        /// Counted from ExportedRowKeys rather than stored, so a duplicate key counts twice;
        /// RemainingRowCount is set separately and is not checked against it.
        /// </summary>
        public int ExportedRowCount
        {
            get { return this.ExportedRowKeys.Count; }
        }

        public bool HasExportedRows
        {
            get { return this.ExportedRowKeys.Count > 0; }
        }


        public BankWorkDraft()
        {
            this.ExportedRowKeys = new List<string>();
        }
    }
}
