/*
 * Supplies the display text for the export progress popup: random lines for each pre-export phase,
 * friendlier replacements for known progress messages reported by the export, and rotating
 * secondary lines. All tables and the random generator are static and only read after type
 * initialization, so every instance draws from the same lists and an instance holds no state of
 * its own. The popup calls GetSubMessage on a timer while it waits, and GetExportMessage for each
 * status text the export reports.
 */
using System;
using System.Collections.Generic;

namespace ExcelToTally
{
    /// <summary>
    /// Provides varied, relatable messages and patterns for export progress
    /// to keep users engaged and make the extraction experience more interesting
    /// </summary>
    public class ProgressMessageProvider
    {
        /// <summary>
        /// One generator shared by all instances; each Next(n) call returns an index from 0 to n-1,
        /// so every pick lands inside the array it indexes.
        /// </summary>
        private static readonly Random _random = new Random();

        /// <summary>
        /// Keyed by the ExportPhase constants. ExportPhase.ExportProgress has no entry, so a
        /// request for it falls through to the generic fallback text.
        /// </summary>
        private static readonly Dictionary<string, string[]> _preExportMessages =
            new Dictionary<string, string[]>
            {
                { ExportPhase.ExcelReading, new[] {
                    "Reading your Excel data...",
                    "Loading spreadsheet — every row counts!",
                    "Picking up data from your Excel file...",
                    "Scanning your spreadsheet entries..."
                }},
                { ExportPhase.ExtraProcessing, new[] {
                    "Processing data transformations...",
                    "Preparing your entries for Tally...",
                    "Organizing data — almost like filing paperwork, but faster!"
                }},
                { ExportPhase.Validation, new[] {
                    "Validating entries...",
                    "Checking data quality — precision matters!",
                    "Running quality checks on your data..."
                }},
                { ExportPhase.BankSuspense, new[] {
                    "Checking bank allocation details...",
                    "Reviewing bank entries..."
                }},
                { ExportPhase.LedgerDetection, new[] {
                    "Matching ledger names with Tally...",
                    "Finding the right ledgers for your entries...",
                    "Cross-referencing ledgers — getting it right the first time!",
                    "Detecting stock items and ledgers..."
                }},
                { ExportPhase.StockDetection, new[] {
                    "Detecting stock items...",
                    "Matching inventory items with Tally...",
                    "Verifying stock item names..."
                }},
                { ExportPhase.ExportSummary, new[] {
                    "Preparing export summary...",
                    "Almost ready — reviewing the final numbers..."
                }},
                { ExportPhase.Done, new[] {
                    "Wrapping up...",
                    "Finishing touches..."
                }}
            };

        /// <summary>
        /// Keys must match a reported message exactly under the default case-sensitive comparison;
        /// for example "Export failed" is replaced, but "Export failed: timeout" finds no entry and
        /// is shown unchanged.
        /// </summary>
        private static readonly Dictionary<string, string> _exportMessageMap =
            new Dictionary<string, string>
            {
                { "Generating Tally format data...", "Preparing data for Tally..." },
                { "Completed generating Tally data...", "Data prepared — ready to send!" },
                { "Preparing to send data to Tally...", "Getting ready to connect with Tally..." },
                { "Sending data to Tally...", "Sending your entries to Tally — almost there!" },
                { "Data sent successfully", "Data delivered to Tally!" },
                { "Processing Tally response...", "Tally is processing your entries..." },
                { "Analyzing Tally response...", "Reviewing results from Tally..." },
                { "Saving export history...", "Saving history for easy undo if needed..." },
                { "Updating import logs...", "Updating records — keeping things tidy!" },
                { "Preparing results...", "Preparing your result summary..." },
                { "Export complete!", "All done — your books are updated!" },
                { "Export failed", "Something went wrong — let's take a look..." }
            };

        private static readonly string[] _subMessages = new[]
        {
            "Please wait while we work on this...",
            "This will take just a moment...",
            "Working behind the scenes...",
            "Hang tight, we're on it...",
            "Processing your data carefully...",
            "Making sure everything is accurate..."
        };

        public string GetPreExportMessage(string phase)
        {
            string[] messages;
            // A null phase makes TryGetValue throw ArgumentNullException; an unknown phase, such
            // as ExportPhase.ExportProgress, returns the fixed fallback below.
            if (_preExportMessages.TryGetValue(phase, out messages))
                return messages[_random.Next(messages.Length)];

            return "Processing...";
        }

        public string GetSubMessage()
        {
            // Picks are independent, so consecutive calls may return the same line.
            return _subMessages[_random.Next(_subMessages.Length)];
        }

        public string GetExportMessage(string originalMessage)
        {
            string mapped;
            // The null check must come first because a Dictionary lookup throws on a null key.
            if (originalMessage != null && _exportMessageMap.TryGetValue(originalMessage, out mapped))
                return mapped;

            // Not mapped — return null so the caller uses the original message as-is.
            return null;
        }
    }
}
