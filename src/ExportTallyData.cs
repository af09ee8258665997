using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    ///     Provides progress reporting phase constants for export operations
    /// </summary>
    public static class ExportPhase
    {
        /// <summary>
        ///     Reading, parsing and loading data from the source Excel sheet.
        /// </summary>
        public const string ExcelReading = "ExcelReading";

        /// <summary>
        ///     Extra processing steps applied to the loaded data.
        /// </summary>
        public const string ExtraProcessing = "ExtraProcessing";

        /// <summary>
        ///     Final validation before export
        /// </summary>
        public const string Validation = "Validation";

        /// <summary>
        ///     Ledger existence detection against Tally
        /// </summary>
        public const string LedgerDetection = "LedgerDetection";

        /// <summary>
        ///     Stock item detection against Tally
        /// </summary>
        public const string StockDetection = "StockDetection";

        /// <summary>
        ///     Bank-allocation / suspense preparation
        /// </summary>
        public const string BankSuspense = "BankSuspense";

        /// <summary>
        ///     Export summary calculation
        /// </summary>
        public const string ExportSummary = "ExportSummary";

        /// <summary>
        ///     XML generation and sending to Tally
        /// </summary>
        public const string ExportProgress = "ExportProgress";

        /// <summary>
        ///     Export completed
        /// </summary>
        public const string Done = "Done";
    }

    /// <summary>
    ///     Export workflow with progress tracking.
    /// </summary>
    public static class ExportPipelineRunner
    {
        /// <summary>
        ///     Runs a file-based export (AccountFacade.Process) with the standard progress popup.
        /// </summary>
        public static void Run(AccountType accountType, string fileName)
        {
            ProgressMessageProvider preExportProvider = new ProgressMessageProvider();
            AccountFacade export = new AccountFacade();

            frmExportProgress progressForm = null;
            // The form variable is declared first and assigned here because the lambda uses it;
            // the lambda runs only on the worker after ShowDialog, when the form is already set.
            progressForm = new frmExportProgress(progressCallback =>
            {
                // The facade gets the form as its invoke control and the record-count setter, so
                // it can reach the UI from the worker thread.
                export.InvokeControl = progressForm;
                export.ProgressCallback = progressCallback;
                export.RecordCountCallback = progressForm.SetRecordCount;
                return export.Process(accountType, fileName);
            }, preExportProvider);
            // This overload ignores the dialog outcome; errors are already reported by the form's
            // error handling.
            progressForm.ShowDialog();
        }

        /// <summary>
        ///     Runs the data set export (AccountFacade.Process) with the standard progress popup.
        /// </summary>
        public static bool Run(DataSet dataSet, AccountType accountType, ExtraInfo info)
        {
            ProgressMessageProvider preExportProvider = new ProgressMessageProvider();
            AccountFacade export = new AccountFacade();

            frmExportProgress progressForm = null;
            progressForm = new frmExportProgress(progressCallback =>
            {
                export.InvokeControl = progressForm;
                export.ProgressCallback = progressCallback;
                export.RecordCountCallback = progressForm.SetRecordCount;
                return export.Process(dataSet, accountType, info);
            }, preExportProvider);

            // Success needs both an OK dialog result and a true export result.
            return progressForm.ShowDialog() == DialogResult.OK && progressForm.ExportResult;
        }

        /// <summary>
        ///     Runs a caller-supplied multi-stage process inside the progress popup, handing it the
        ///     prepared AccountFacade and the progress callback.
        /// </summary>
        public static void RunMultiStage(Func<AccountFacade, Action<int, string>, bool> processAction)
        {
            ProgressMessageProvider preExportProvider = new ProgressMessageProvider();
            AccountFacade export = new AccountFacade();

            frmExportProgress progressForm = null;
            progressForm = new frmExportProgress(progressCallback =>
            {
                export.InvokeControl = progressForm;
                export.ProgressCallback = progressCallback;
                export.RecordCountCallback = progressForm.SetRecordCount;
                // The caller receives the same callback the facade uses, so both report progress
                // through the one form.
                return processAction(export, progressCallback);
            }, preExportProvider);
            progressForm.ShowDialog();
        }
    }
}
