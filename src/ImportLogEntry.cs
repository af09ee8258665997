/*
 * Holds the record of one import: what was imported, the counts, timing, voucher date range, the
 * Tally responses, and undo data. Each new entry gets a fresh GUID and the current local time, and
 * later property assignments can replace them. The members marked ScriptIgnore are computed from
 * the stored fields and are left out of JavaScriptSerializer output. Outcome and CanUndo both
 * depend on IsUndone and the record counts. CanUndo also depends on whether a TallyResponse was
 * stored.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Xml.Serialization;

using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class ImportLogEntry
    {
        public string LogId { get; set; }
        public DateTime Timestamp { get; set; }
        public AccountType AccountType { get; set; }
        public string AccountTypeDisplayName { get; set; }
        public string Company { get; set; }

        public int TotalRecords { get; set; }
        public int ImportedRecords { get; set; }
        public int FailedRecords { get; set; }

        public string FilePath { get; set; }
        public string FileName { get; set; }
        public string ErrorMessage { get; set; }

        public TimeSpan Duration { get; set; }

        public DateTime? FirstVoucherDate { get; set; }
        public DateTime? LastVoucherDate { get; set; }

        public TallyResponseData TallyResponse { get; set; }
        public string UndoXmlFilePath { get; set; }

        public bool IsUndone { get; set; }
        public DateTime? UndoneAt { get; set; }
        public TallyResponseData UndoResponse { get; set; }
        public List<ImportTransactionTotal> TransactionTotals { get; set; }
    /// <summary>
    /// LogId and Timestamp are set here only as defaults, so property setters that run afterward
    /// overwrite them.
    /// </summary>
    public ImportLogEntry()
        {
            this.LogId = Guid.NewGuid().ToString();
            this.Timestamp = DateTime.Now;
        }

        [ScriptIgnore]
        public string TemplateName
        {
            // When no display name is stored, the enum name is used with underscores replaced by
            // spaces. For example, Cost_centre_sales becomes "Cost centre sales".
            get { return this.AccountTypeDisplayName ?? this.AccountType.ToString().Replace("_", " "); }
        }

        [ScriptIgnore]
        public ImportOutcome Outcome
        {
            get
            {
                // The checks run in priority order. For example, Undone with 0 imported still
                // reports Undone, 0 imported with 0 failed reports Failed, and 5 imported with 2
                // failed reports Partial.
                if (IsUndone) return ImportOutcome.Undone;
                if (ImportedRecords == 0) return ImportOutcome.Failed;
                if (FailedRecords > 0) return ImportOutcome.Partial;
                return ImportOutcome.Completed;
            }
        }

        /// <summary>
        /// Checks if the import can be undone based on available undo XML and import status
        /// </summary>
        [ScriptIgnore]
        public bool CanUndo
        {
            get
            {
                // Must have undo XML file path (regardless of TallyResponse availability)
                bool hasUndoXml = !string.IsNullOrEmpty(this.UndoXmlFilePath);
                
                // An entry without a TallyResponse counts as legacy.
                bool isNotLegacy = !this.IsLegacyEntry;
                
                // Allow undo for legacy entries if import was fully successful (no failed records)
                bool isLegacyFullSuccess = this.IsLegacyEntry && this.FailedRecords == 0;
                
                // For example, with an undo path set, 10 imported and 1 failed, a non-legacy entry
                // can be undone, but a legacy entry cannot. Zero imported records or an entry
                // already undone always blocks undo.
                return hasUndoXml && 
                       !this.IsUndone && 
                       this.ImportedRecords > 0 && 
                       (isNotLegacy || isLegacyFullSuccess);
            }
        }

        /// <summary>
        /// Determines if this is a legacy entry that was imported without TallyResponse logging
        /// </summary>
        [ScriptIgnore]
        public bool IsLegacyEntry
        {
            get { return this.TallyResponse == null; }
        }
    }
}
