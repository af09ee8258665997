/*
 * Carries the data for one push to Tally: source, record count, request XML, raw response, error,
 * start time, and a masters snapshot taken beforehand.
 */
using System;

namespace ExcelToTally
{
    public class ImportRun
    {
        public AccountType AccountType { get; set; }
        public string FilePath { get; set; }
        public int RecordCount { get; set; }
        public string RequestXml { get; set; }
        public string TallyResponse { get; set; }
        public string ErrorMessage { get; set; }
        public DateTime StartedAt { get; set; }
        public MasterSnapshot MastersBeforePush { get; set; }
    }
}
