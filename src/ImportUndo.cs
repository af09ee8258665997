using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace ExcelToTally
{
    public static class ImportUndo
    {
        /// <summary>
        /// Checks run from cheapest to costliest; the open-company check queries Tally over the
        /// network, so it runs last. Returns null when undo may proceed.
        /// </summary>
        public static string FindBlockingReason(ImportLogEntry entry)
        {
            if (!entry.CanUndo)
                return "This import cannot be undone.";

            // The undo file may have been deleted by the retention cleanup or from outside the
            // program.
            if (!File.Exists(entry.UndoXmlFilePath))
                return "The undo data for this import is no longer available.";

            var guardReason = UndoGuardReason(entry, UndoXmlOf(entry));
            if (guardReason != null)
                return guardReason;

            // The company must be both selected here and open in Tally, so that the delete goes to
            // the company the import went to.
            if (!IsCompanySelected(entry.Company))
                return $"Select {entry.Company} in the company list before undoing this import.";

            if (!IsCompanyOpenInTally(entry.Company))
                return $"TallyPrime is not running, or {entry.Company} is not open in it. Open the company in TallyPrime and try again.";

            return null; // Nothing is blocking the undo.
        }

        public static ImportUndoResult Run(ImportLogEntry entry)
        {
            var stopwatch = Stopwatch.StartNew(); // Start the stopwatch to measure the duration of the undo operation.
            
            var undo = UndoXmlOf(entry);                 // Parse the undo XML to get the vouchers/masters to be deleted.
            // Timeout of 600000 ms, which is ten minutes, allowing for large deletions.
            var response = TallyResponseParser.Parse(TallyODBCManager.SendRequest(undo.ToDeleteXml(), 600000, true)); // Send the delete request to Tally and parse the response.

            stopwatch.Stop();

            var result = new ImportUndoResult(response, stopwatch.Elapsed);
            // An undo that deleted nothing leaves the entry undoable, so it can be tried again.
            if (result.HasDeletedRecords) // If at least one record was deleted, mark the import as undone. But if nothing was deleted, it means the undo operation didn't have any effect, so don't mark it as undone.
                ImportHistory.MarkUndone(entry.LogId, response);

            return result;
        }

        private static TallyUndoXml UndoXmlOf(ImportLogEntry entry)
        {
            var savedXml = File.ReadAllText(entry.UndoXmlFilePath);
            return TallyUndoXml.TryParse(savedXml);
        }

        private static string UndoGuardReason(ImportLogEntry entry, TallyUndoXml undoXml)
        {
            if (undoXml == null || !undoXml.HasTargets)
                return "This import only changed records that already existed in Tally, so there is nothing to undo.";

            // Older entries are refused when the undo could reach masters that existed before the
            // import, unless the definition sets duplicates to be ignored.
            if (entry.IsLegacyEntry && !undoXml.TargetsOnlyIdentifiedVouchers && !undoXml.IgnoresDuplicates)
                return "This import combined into masters that already existed, so undo could delete records that were there before it.";

            return null;
        }

        private static bool IsCompanySelected(string companyName)
        {
            return string.Equals(AppInfo.CurrentSelection.CompanyName, companyName, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsCompanyOpenInTally(string companyName)
        {
            var selection = AppInfo.CurrentSelection;
            // Without a server and port, Tally cannot be asked, so the company counts as not open.
            if (selection.Company == null || string.IsNullOrEmpty(selection.Company.TallyServer) || string.IsNullOrEmpty(selection.Company.TallyPort))
                return false;

            return TallyConnectionManager.GetCompaniesFromConnection(selection.Company.TallyServer, selection.Company.TallyPort, true)
                                         .Any(openCompany => string.Equals(openCompany.Name, companyName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
