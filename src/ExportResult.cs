/*
 * Summarizes one send to Tally for the result screen. Static factories build it for a master
 * creation or for an import and parse Tally's XML reply into counts. Read-only properties then
 * turn those counts into status, detail and duration text. After an import is undone, MarkUndone
 * swaps in the undo's response and duration, so later reads of the text properties describe the
 * removal. The detail text reads the company name from shared app state each time it is read.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class ExportResult
    {
        public string EntityName { get; private set; }
        public string ActionName { get; private set; }      // "creation" or "import"
        public int TotalSent { get; private set; }
        public TallyResponseData TallyResponse { get; private set; }
        public TimeSpan Duration { get; private set; }
        public int MatchedCount { get; private set; }
        public bool ShowsMatchedCount { get; private set; }
        public bool ShowsDeletedCount { get; private set; }
        public bool AllowsUndo { get; private set; }
        public bool IsUndone { get; private set; }
        public int ExpiryDays { get; private set; }
        public ImportLogEntry Import { get; private set; }
        private ExportResult() { }

        /// <summary>
        /// Creation results never show deleted counts or allow undo, and the matched count stays
        /// hidden unless the overload below is used.
        /// </summary>
        public static ExportResult ForCreation(string entityName, int totalSent, string responseXml, TimeSpan duration)
        {
            return new ExportResult
            {
                EntityName = entityName, ActionName = "creation",
                TotalSent = totalSent, TallyResponse = TallyResponseParser.Parse(responseXml),
                Duration = duration, ShowsMatchedCount = false,
                ShowsDeletedCount = false, AllowsUndo = false
            };
        }

        /// <summary>
        /// Showing the matched count lets OutcomeText report that everything was already mapped
        /// when nothing was sent.
        /// </summary>
        public static ExportResult ForCreation(string entityName, int totalSent, string responseXml, TimeSpan duration, int matchedCount)
        {
            ExportResult result = ForCreation(entityName, totalSent, responseXml, duration);
            result.MatchedCount = matchedCount;
            result.ShowsMatchedCount = true;
            return result;
        }

        /// <summary>
        /// Parses the XML reply, then defers to the overload that takes parsed response data.
        /// </summary>
        public static ExportResult ForExport(AccountType accountType, int totalSent, string responseXml, TimeSpan duration, int expiryDays, ImportLogEntry import)
        {
            return ForExport(accountType, totalSent, TallyResponseParser.Parse(responseXml), duration, expiryDays, import);
        }

        /// <summary>
        /// Undo is offered only when an import log entry exists and reports CanUndo; a null import
        /// leaves AllowsUndo false.
        /// </summary>
        public static ExportResult ForExport(AccountType accountType, int totalSent, TallyResponseData tallyResponse, TimeSpan duration, int expiryDays, ImportLogEntry import)
        {
            return new ExportResult
            {
                EntityName = AccountTypeManager.GetAccountTypeDisplayName(accountType), ActionName = "import",
                TotalSent = totalSent, TallyResponse = tallyResponse, Duration = duration,
                ShowsMatchedCount = false, ShowsDeletedCount = true,
                AllowsUndo = import?.CanUndo == true, ExpiryDays = expiryDays,
                Import = import
            };
        }

        public ExportOutcome Outcome
        {
            get
            {
                if (TallyResponse.Created == 0 && TallyResponse.Altered == 0 &&
                    TallyResponse.Deleted == 0 && TallyResponse.Ignored == 0 && TallyResponse.Errors == 0)
                    return ExportOutcome.NothingProcessed;
                // Any ignored record counts as a failure, so 10 created and 1 ignored gives
                // CompletedWithErrors.
                if (TallyResponse.Errors > 0 || TallyResponse.Ignored > 0)
                    return ExportOutcome.CompletedWithErrors;
                return ExportOutcome.Success;
            }
        }

        // Main status message — short and consistent
        public string OutcomeText
        {
            get
            {
                // Priority order: an undone result beats the all-matched message, which beats the
                // Tally counts.
                if (IsUndone) return "Undo completed";
                if (AllAlreadyMatched) return $"All {EntityName}s are mapped to Tally names";
                switch (Outcome)
                {
                    case ExportOutcome.CompletedWithErrors:
                        return $"{EntityName} {ActionName} completed with errors";
                    case ExportOutcome.NothingProcessed:
                        return $"No records were processed by Tally";
                    default:
                        return $"{EntityName} {ActionName} completed successfully";
                }
            }
        }

        // Secondary context — what actually happened to the data
        public string StatusDetailText
        {
            get
            {
                // The name is read fresh here, so it reflects the company selected now, not at
                // export time.
                string company = AppInfo.CurrentSelection.CompanyNameFormatted;
                if (IsUndone)
                    return $"{TallyResponse.Deleted} records removed from {company}";
                return $"{TotalSent} records sent to {company}";
            }
        }

        public string DurationText
        {
            get
            {
                if (Duration.TotalSeconds < 1)
                    return "Less than a second";
                // The format rounds to one decimal, so 42.37 seconds shows as "42.4 seconds".
                if (Duration.TotalSeconds < 60)
                    return $"{Duration.TotalSeconds:0.0} seconds";

                // Seconds is only the seconds part, and hours fold into minutes: 3700 seconds
                // gives "61 min 40 sec".
                return $"{(int)Duration.TotalMinutes} min {Duration.Seconds} sec";
            }
        }

        /// <summary>
        /// TotalSent and AllowsUndo keep their import values; only the counts and duration now
        /// describe the deletion.
        /// </summary>
        public void MarkUndone(ImportUndoResult undoResult)
        {
            TallyResponse = undoResult.Response;
            Duration = undoResult.Duration;
            ShowsDeletedCount = true;
            IsUndone = true;
        }

        /// <summary>
        /// True only when nothing new was sent but at least one entity already matched, for example
        /// TotalSent 0 and MatchedCount 5.
        /// </summary>
        private bool AllAlreadyMatched => TotalSent == 0 && ShowsMatchedCount && MatchedCount > 0;
    }
}
