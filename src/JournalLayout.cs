using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// One ledger line of a journal entry, and the column its amount sits in.
    /// </summary>
    public class JournalLine
    {
        /// <summary>Name of the amount column in the source file.</summary>
        public string AmountColumn { get; set; }

        public JournalSide Side { get; set; }

        /// <summary>A ledger the user writes by hand.</summary>
        public string LedgerName { get; set; }

        /// <summary>Name of the column the line's ledger is printed in.</summary>
        public string LedgerColumn { get; set; }

        /// <summary>True when this line applies to the file.</summary>
        public bool IsUsed { get; set; }

        /// <summary>
        /// True when the file names the ledger in its own column.
        /// </summary>
        public bool TakesLedgerFromColumn
        {
            // An empty LedgerColumn means the line uses LedgerName instead.
            get { return !string.IsNullOrEmpty(LedgerColumn); }
        }
    }

    /// <summary>
    /// Where in the file each journal line is to be found.
    /// </summary>
    public class JournalLayout
    {
        /// <summary>
        /// Collections and Summary start non-null so callers can read them before any layout is
        /// found.
        /// </summary>
        public JournalLayout()
        {
            Lines = new List<JournalLine>();
            LineListColumns = new Dictionary<string, string>();
            Summary = string.Empty;
        }

        public List<JournalLine> Lines { get; set; }

        /// <summary>
        /// The columns found for a list of lines, keyed by the
        /// JournalFields.LineListFields names.
        /// </summary>
        public Dictionary<string, string> LineListColumns { get; set; }

        /// <summary>
        /// True when every line of the journal is one row of a list.
        /// </summary>
        public bool IsLineList { get; set; }

        public string Summary { get; set; }

        /// <summary>True when the lines came from the user, not our reading.</summary>
        public bool IsEditedByUser { get; set; }

        /// <summary>The lines that apply to this file.</summary>
        public List<JournalLine> UsedLines
        {
            // Builds a new list on each read, so changes to the result do not reach Lines.
            get { return Lines.Where(line => line.IsUsed).ToList(); }
        }
    }
}
