using System.Collections.Generic;

namespace ExcelToTally
{
    //everything a batch run needs beyond the source file, gathered from one shared flow
    //so Excel and an open data table are imported exactly the same way
    public class ImportContext
    {
        //FIELD
        public string CompanyName { get; set; }
        //FIELD
        public string CompanyState { get; set; }
        //FIELD
        public string CompanyGstin { get; set; }
        //FIELD
        public string DefaultState { get; set; }
        //FIELD
        public VoucherLedgers Ledgers { get; set; }
        //FIELD
        public List<TallyItem> TallyLedgers { get; set; }
        //FIELD
        public bool MatchTaxLedgerByRate { get; set; }
        //FIELD
        public bool MatchBaseLedgerByRate { get; set; }
        //FIELD
        public bool UseActualTotal { get; set; }
        //FIELD
        public string FilePath { get; set; }
        //FIELD
        public string SheetName { get; set; }

        //CONS
        public ImportContext()
        {
            // Every text field starts empty rather than null, so callers can compare or
            // concatenate them without a null check.
            CompanyName = string.Empty;
            CompanyState = string.Empty;
            CompanyGstin = string.Empty;
            DefaultState = string.Empty;
            // The ledger choices and the list of ledgers always exist, so a run with nothing
            // configured sees empty values instead of failing on null.
            Ledgers = new VoucherLedgers();
            TallyLedgers = new List<TallyItem>();
        }
    }
}
