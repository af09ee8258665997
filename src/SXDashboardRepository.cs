using System;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Loads everything the Dravivia dashboard needs: pending bank work, recent
    /// imports, and the converted statements on the server. Reads only — nothing
    /// converts or spends anything. Reports progress so the progress page can tick.
    /// </summary>
    public class SXDashboardRepository
    {
        private readonly Action<int, string> _progress;

        public SXDashboardRepository(Action<int, string> reportProgress) { _progress = reportProgress; }

        /// <summary>
        /// Loads the dashboard for the dashboard's progress window: each step's text goes to
        /// <paramref name="reportStatus"/>, and its percentage goes to <paramref name="reportProgress"/>
        /// as progress out of 100, before the text so the step's own text stays shown.
        /// </summary>
        public static SXDashboardData LoadDashboard(Action<string> reportStatus, Action<int, int> reportProgress)
        {
            return new SXDashboardRepository((percent, message) =>
            {
                reportProgress(percent, 100);
                reportStatus(message);
            }).Load();
        }

        public SXDashboardData Load()
        {
            var data = new SXDashboardData();

            Report(10, "Checking your pending bank work...");
            data.PendingWorkCount = CountPendingWork();

            Report(25, "Checking your recent imports...");
            data.RecentImportCount = CountRecentImports();

            Report(50, "Connecting to Dravivia...");
            RestoreSessionQuietly();

            if (DraviViaSession.Current.IsAuthenticated)
            {
                Report(80, "Loading your converted statements...");
                // Returns null when the fetch fails; Documents is only assigned when the session
                // is authenticated, so callers must handle both a missing and a null list.
                data.Documents = FetchDocuments();
            }

            Report(100, "Getting your dashboard ready...");
            return data;
        }

        /// <summary>
        /// A null callback is allowed; reporting is then skipped, so the loader can run without a
        /// progress page.
        /// </summary>
        private void Report(int percent, string message)
        {
            if (_progress != null) _progress(percent, message);
        }

        // --- Local reads: a counter failing must not hide the statements
        private int CountPendingWork()
        {
            try { return PendingBankWorkManager.LoadAll().Count; }
            catch (Exception ex) { Logger.LogException(ex, "Unable to read pending bank work while loading the Dravivia dashboard", LogLevel.Warning); return 0; }
        }

        private int CountRecentImports()
        {
            try { return ImportHistory.CountUndoable(); }
            catch (Exception ex) { Logger.LogException(ex, "Unable to read recent imports while loading the Dravivia dashboard", LogLevel.Warning); return 0; }
        }

        /// <summary>
        /// Must run before the authentication check in Load; otherwise a stored login would never
        /// be used and the statements would stay hidden.
        /// </summary>
        private void RestoreSessionQuietly()
        {
            // Best-effort restore of a stored login so the document list can load.
            try
            {
                if (DraviViaSession.Current.IsAuthenticated) return;
                if (!DraviViaSession.Current.HasStoredLogin) return;
                // Blocks the calling thread until the restore finishes, so Load must run off the
                // UI thread to keep the form responsive.
                DraviViaSession.Current.RestoreAsync().GetAwaiter().GetResult();
            }
            catch (Exception ex) { Logger.LogException(ex, "Unable to restore the Dravivia session while loading the dashboard", LogLevel.Warning); }
        }

        private DraviViaDocumentPage FetchDocuments()
        {
            // Only the first 15 documents are fetched; the dashboard shows a page, not the full
            // list.
            try { return DraviViaApiClient.GetDocumentsAsync(page: 1, pageSize: 15).GetAwaiter().GetResult(); }
            catch (Exception ex) { Logger.LogException(ex, "Unable to load Dravivia documents while loading the dashboard", LogLevel.Warning); return null; }
        }
    }
}
