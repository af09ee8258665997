using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    public class ImportSummary
    {

        public int ImportCount { get; private set; } // int ImportCount is the number of times the user has imported vouchers/masters 

        public int RecordsPushed { get; private set; } // int RecordsPushed is the number of records pushed to Tally

        public DateTime? LastImportAt { get; private set; } // DateTime LastImportAt is the last time an import was made


        /// <summary>
        /// ImportCount includes undone imports, while RecordsPushed leaves them out.
        /// </summary>
        public static ImportSummary From(List<ImportLogEntry> entries)
        {
            var summary = new ImportSummary
            {
                ImportCount = entries.Count
            };
            summary.RecordsPushed = entries.Where(entry => !entry.IsUndone)
                                           .Sum(entry => entry.ImportedRecords); // Sum of the number of records imported into Tally
            // Null for an empty list, because Max throws on an empty sequence.
            summary.LastImportAt = entries.Count > 0
                                   ? (DateTime?)entries.Max(entry => entry.Timestamp)
                                   : null;
            return summary;
        }
    }
}
