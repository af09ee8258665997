/*
 * Runs an Excel-to-Tally import. It reads a workbook into a DataSet, applies per-account-type
 * preprocessing, trial filtering, a large-import confirmation and the validation dialogs, then
 * sends the table to Tally as XML and records the run in import history. All UI work goes through
 * the control in InvokeControl, whose opacity is set to 0 while other dialogs are shown and
 * restored when the run ends. Progress and record counts go out through optional callbacks.
 * ExportData stores the Tally response, duration and licence days in fields that ProcessCore reads
 * afterwards to show the result.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ExcelManager;

namespace ExcelToTally
{
    public class AccountFacade
    {
        /// <summary>
        /// Tally response text saved by ExportData only after a successful push; a non-empty value
        /// is what triggers the export result dialog.
        /// </summary>
        private string response;
        /// <summary>
        /// Licence balance days when there are 3 or fewer left, otherwise 0; set together with
        /// response and exportDuration.
        /// </summary>
        private int daysRemaining;
        private TimeSpan exportDuration;
        /// <summary>
        /// Form or control used to marshal UI calls; when null, every UI action runs directly on
        /// the calling thread.
        /// </summary>
        public Control InvokeControl { get; set; }
        /// <summary>
        /// Receives a percentage and a message; -1 marks a pre-export stage message. When set,
        /// export runs inline instead of inside the progress dialog.
        /// </summary>
        public Action<int, string> ProgressCallback { get; set; }
        public Action<int> RecordCountCallback { get; set; }
        /// <summary>
        /// Set by ExportData from ImportHistory.Record after every push attempt, failed ones
        /// included.
        /// </summary>
        public ImportLogEntry LastImport { get; private set; }

        /// <summary>
        /// A null control runs the action inline, and a disposed or handle-less control silently
        /// drops it. Otherwise the call goes through SafeInvoke.
        /// </summary>
        private void InvokeOnFormThread(Action action)
        {
            if (InvokeControl == null)
            {
                action();
                return;
            }

            if (InvokeControl.IsDisposed || !InvokeControl.IsHandleCreated)
                return;

            InvokeControl.SafeInvoke(action);
        }

        /// <summary>
        /// Uses the synchronous Invoke so the action's return value can be handed back to the
        /// worker thread. When the form is gone it returns default(T), which is false for bool and
        /// DialogResult.None for dialogs, so callers treat that as a refusal.
        /// </summary>
        private T InvokeOnFormThread<T>(Func<T> action)
        {
            if (InvokeControl == null)
                return action();

            if (InvokeControl.IsDisposed || !InvokeControl.IsHandleCreated)
                return default(T);

            if (InvokeControl.InvokeRequired)
            {
                var result = default(T);
                InvokeControl.Invoke((MethodInvoker)(() => { result = action(); }));
                return result;
            }

            return action();
        }

        /// <summary>
        /// Returns true without prompting when no warning is needed. Otherwise the form is made
        /// transparent while the question is asked, and it is restored only if the user continues;
        /// a cancelled run is left transparent until Process's finally block resets the opacity.
        /// </summary>
        private bool ConfirmLargeImportIfNeeded(int recordCount)
        {
            if (!LargeImportWarning.IsNeeded(recordCount))
                return true;

            BringFormToFront();
            var continueWork = InvokeOnFormThread(() => LargeImportWarning.ConfirmContinue(recordCount));
            if (continueWork)
                RestoreFormAfterResume();
            return continueWork;
        }

        private void NotifyRecordCount(DataTable dataTable)
        {
            if (RecordCountCallback != null && dataTable != null)
                RecordCountCallback(dataTable.Rows.Count);
        }

        /// <summary>
        /// Uses -1 as the percentage so receivers can tell a stage message from real export
        /// progress.
        /// </summary>
        private void ReportProgress(string stage)
        {
            if (ProgressCallback != null)
            {
                var messageProvider = new ProgressMessageProvider();
                ProgressCallback(-1, messageProvider.GetPreExportMessage(stage));
            }
        }

        /// <summary>
        /// Despite the name, this sets the form's opacity to 0. It is called before modal dialogs
        /// raised by other managers and undone by RestoreFormAfterResume or by the finally block in
        /// Process.
        /// </summary>
        private void BringFormToFront()
        {
            var form = InvokeControl as Form;
            if (form != null && !form.IsDisposed)
                InvokeOnFormThread(() => form.Opacity = 0);
        }

        /// <summary>
        /// TopMost is switched on and then off again to pull the window in front of others without
        /// leaving it permanently on top.
        /// </summary>
        private void RestoreFormAfterResume()
        {
            var form = InvokeControl as Form;
            if (form != null && !form.IsDisposed)
                InvokeOnFormThread(() =>
                {
                    form.Opacity = 1;
                    form.TopMost = true;
                    form.BringToFront();
                    form.Activate();
                    form.TopMost = false;
                    form.Refresh();
                });
        }

        /// <summary>
        /// Returns false when the file is missing or when any exception escapes reading or
        /// processing; both cases are reported to the user on the form thread.
        /// </summary>
        public bool Process(AccountType accountType, string fileName)
        {
            try
            {
                #region Get Excel Data as Data Table

                if (File.Exists(fileName))
                {
                    ReportProgress("ExcelReading");
                    ExcelReadInfo excelReadInfo = ExcelFileHelper.GetReaderInfo(accountType, fileName);
                    ExtraInfo extraInfo = new ExtraInfo { FilePath = fileName };
                    var dataSet = ExcelReader.Read(excelReadInfo, 1);
                    return Process(dataSet, accountType, extraInfo);
                }
                else
                {
                    InvokeOnFormThread(() => MessageBox.Show("File does not exists"));

                }
                #endregion Get Excel Data as Data Table
            }
            catch (Exception ex)
            {
                InvokeOnFormThread(() => ErrorHandler.HandleError(ex));
            }
            return false;
        }

        #region Private Methods
        /// <summary>
        /// Falls back to 1 when there is no usable form or the form is currently fully transparent.
        /// For example, a form left at opacity 0 by an earlier cancelled run is restored to 1, not
        /// 0.
        /// </summary>
        private double GetVisibleFormOpacity()
        {
            var form = InvokeControl as Form;
            if (form == null || form.IsDisposed || !form.IsHandleCreated)
                return 1;

            var currentOpacity = InvokeOnFormThread(() => form.Opacity);
            return currentOpacity > 0 ? currentOpacity : 1;
        }

        /// <summary>
        /// Does nothing when the opacity already matches; otherwise it applies it and activates the
        /// form so it is usable again.
        /// </summary>
        private void SetVisibleFormOpacity(double opacity)
        {
            var form = InvokeControl as Form;
            if (form == null || form.IsDisposed || form.Disposing)
                return;

            InvokeOnFormThread(() =>
            {
                if (form.Opacity == opacity)
                    return;

                form.Opacity = opacity;
                form.BringToFront();
                form.Activate();
            });
        }

        /// <summary>
        /// The finally block restores the opacity even when ProcessCore returns early or throws.
        /// </summary>
        public bool Process(DataSet dataSet, AccountType accountType, ExtraInfo info)
        {
            // Remember the form's opacity and restore it once the run finishes.
            var originalOpacity = GetVisibleFormOpacity();
            try
            {
                return ProcessCore(dataSet, accountType, info);
            }
            finally
            {
                SetVisibleFormOpacity(originalOpacity);
            }
        }

        /// <summary>
        /// Stages run in order: preprocessing, type-specific setup, trial filtering, large-import
        /// confirmation, whitespace checks, ledger validation or bank suspense handling, then
        /// export. Any stage can end the run with false.
        /// </summary>
        private bool ProcessCore(DataSet dataSet, AccountType accountType, ExtraInfo info)
        {
            IAccount account = null;
            if (dataSet == null || dataSet.Tables.Count == 0)
            {
                InvokeOnFormThread(() => ErrorHandler.HandleError(new InvalidOperationException("Unable to read excel file")));
                return false;
            }

            #region Initializing Account Object
            var table = dataSet.Tables[0];
            #endregion Initializing Account Object

            Cursor.Current = Cursors.Default;

            #region Extra Processing Excel
            ReportProgress("ExtraProcessing");
            ExtraTableProcessManager e = new ExtraTableProcessManager();
            // The table returned here replaces the first sheet for every later stage, so record
            // counts reflect the processed rows.
            table = e.Process(accountType, dataSet, info.FilePath);
            if (accountType == AccountType.Dravivia_Bank)
                table = new SXBankTransformer().Transform(table, info.BankLedgerName);
            NotifyRecordCount(table);
            #endregion Extra Processing Excel

            #region Handling Validation

            // Matching account types only run the matching dialog on the UI thread and report
            // success; nothing is exported.
            if (accountType == AccountType.Matching_ledger_names || accountType == AccountType.Matching_item_names)
            {
                return InvokeOnFormThread(() =>
                {
                    MatchingLedgerManager matchingLedgerManager = new MatchingLedgerManager();
                    matchingLedgerManager.Process(accountType, table);
                    return true;
                });
            }

            account = ExcelFileHelper.GetManager(accountType);

            // An empty table shows a notice but does not stop the pipeline.
            if (table.Rows.Count <= 0)
            {
                InvokeOnFormThread(() => DialogService.ShowInfo("No records found, please try adding records"));
            }
            switch (accountType)
            {
                case AccountType.Stock:
                    // Replaces the caller's info with a new object holding only Mode and ViewType
                    // read from the second sheet.
                    info = FindExtraInfo(dataSet);
                    break;
                case AccountType.Multiple_task_2:
                    // Reads column 7 of the first row of the second table; only the exact,
                    // case-sensitive text "Yes" turns single-entry mode on.
                    var similarvoucherno = dataSet.Tables[1].Rows[0][7].ToString();
                    info.IsSimilarVoucherNoSingleEntry = (similarvoucherno == "Yes") ? true : false;
                    break;

                case AccountType.Bank_3:
                case AccountType.Bank_4:
                    info.IsBankAllocationEnabled = AppInfo.AppSettings.IsBankAllocationEnabled;
                    break;
                default:
                    break;

            }
            #endregion Handling Validation

            #region Trial Version Check

            ReportProgress("Validation");
            // go for license version
            var trialVersionManager = new TrialVersionManager();
            // The trial manager may return a different table, so the confirmation below counts the
            // rows it returned.
            table = trialVersionManager.Process(table);
            if (!ConfirmLargeImportIfNeeded(table.Rows.Count))
                return false;

            var whitespaceValidationManager = new WhitespaceValidationManager();
            whitespaceValidationManager.Process(table, accountType);

            #endregion

            #region Ledger

            ReportProgress("LedgerDetection");
            // Starts as No so that export happens only after an explicit Yes from either branch.
            DialogResult result = DialogResult.No;

            var bankSuspenseManager = new BankSuspenseManager();
            bool IsCompleteValidationDone = false;
            // On the bank suspense path, only a Yes answer leads to full validation, on the
            // manager's own _table; any other answer ends the run.
            if (bankSuspenseManager.IsValid(accountType))
            {
                BringFormToFront();

                result = InvokeOnFormThread(() => bankSuspenseManager.Process(table, info, accountType));

                if (result == DialogResult.Yes)
                {
                    #region Ledger, Units, Item Validations

                    table = bankSuspenseManager._table;
                    if (!PerformCompleteImportValidation(accountType, table, account, info))
                        return false;
                    IsCompleteValidationDone = true;

                    #endregion Ledger, Units, Item Validations
                }

                if (!IsCompleteValidationDone)
                    return false;
            }
            else
            {
                if (!PerformCompleteImportValidation(accountType, table, account, info))
                    return false;

                // Runs that are already marked as reviewed skip the summary dialog and go straight
                // to export.
                result = info.IsReviewedBeforeExport ? DialogResult.Yes : DisplayValidationSummary(accountType, table);
            }

            #endregion Ledger

            #region Export or Report

            if (result == DialogResult.Yes)
            {
                RestoreFormAfterResume();
                NotifyRecordCount(table);

                bool status = false;

                // console mode
                if (ProgressCallback != null)
                {
                    // Console mode: export runs on the current thread with the caller's callback
                    // and no progress form.
                    status = ExportData(accountType, account, table, info, ProgressCallback, null);
                    // Show Tally response to user
                    if (status && !string.IsNullOrEmpty(response))
                    {
                        BringFormToFront();
                        InvokeOnFormThread(() => DialogService.ShowExportResult(ExportResult.ForExport(accountType, table.Rows.Count, response, exportDuration, daysRemaining, LastImport)));
                    }
                }
                else
                {
                    // form mode 
                    frmExportProgress frm = null;
                    // The lambda captures the variable frm, not its value, so it sees the dialog
                    // instance as long as the dialog invokes it after the constructor returns.
                    frm = new frmExportProgress((progressCallback) => ExportData(accountType, account, table, info, progressCallback, frm));
                    frm.SetRecordCount(table.Rows.Count);
                    // Success needs both an OK dialog result and the export result stored on the
                    // dialog.
                    status = frm.ShowDialog() == DialogResult.OK && frm.ExportResult;

                    // Show Tally response to user
                    if (status && !string.IsNullOrEmpty(response))
                    {
                        DialogService.ShowExportResult(ExportResult.ForExport(accountType, table.Rows.Count, response, exportDuration, daysRemaining, LastImport));
                    }
                }
                // Pending bank work is completed only after a successful export on the bank
                // suspense path.
                if (status && (bankSuspenseManager.IsValid(accountType)))
                {
                    PendingBankWorkManager.CompleteExport(accountType, info);
                }
                return status;
            }
            #endregion Export or Report



            return false;
        }

        /// <summary>
        /// Shows the summary modally on the UI thread. The callback given to SetTable hides the
        /// main form and raises the summary, and the dialog's result decides whether export
        /// proceeds.
        /// </summary>
        private DialogResult DisplayValidationSummary(AccountType accountType, DataTable table)
        {
            RestoreFormAfterResume();
            ReportProgress("ExportSummary");
            return InvokeOnFormThread(() =>
            {
                frmExportSummary parentForm = new frmExportSummary(accountType);
                parentForm.SetTable(table, () =>
                {
                    BringFormToFront();
                    parentForm.BringToFront();
                });
                return parentForm.ShowDialog();
            });
        }

        /// <summary>
        /// Reads Mode from column 1 and ViewType from column 4 of the first row of the second
        /// table; Mode is upper-cased.
        /// </summary>
        private ExtraInfo FindExtraInfo(DataSet ds)
        {
            return new ExtraInfo()
            {
                Mode = ds.Tables[1].Rows[0][1].ToString().ToUpper(),
                ViewType = ds.Tables[1].Rows[0][4].ToString()
            };
        }
        /// <summary>
        /// Import history is written before the success check, so failed pushes are logged too. The
        /// response, duration and days fields change only on success.
        /// </summary>
        private bool ExportData(AccountType accountType, IAccount account, DataTable table, ExtraInfo info, Action<int, string> progressCallback, Form form)
        {
            var importRun = new ImportRun
            {
                AccountType = accountType,
                FilePath = info.FilePath,
                RecordCount = table.Rows.Count,
                StartedAt = DateTime.Now
            };
            var pushStopwatch = System.Diagnostics.Stopwatch.StartNew();
            var success = SendToTally(importRun, account, table, info, progressCallback);
            pushStopwatch.Stop();

            if (progressCallback != null)
                progressCallback(85, "Saving Import History...");
            LastImport = ImportHistory.Record(importRun);

            if (!success)
                return false;

            // Entries marked for replacement are removed only after the new data has been
            // accepted, and the outcome is shown in a message box.
            if (info.TallyVouchersToReplace.Count > 0)
            {
                if (progressCallback != null)
                    progressCallback(90, "Removing replaced entries from Tally...");
                var replaceMessage = BankEntryReplacement.RemoveReplacedEntries(importRun.TallyResponse, table.Rows.Count, info.TallyVouchersToReplace);
                InvokeOnFormThread(() => MessageBox.Show(replaceMessage, "Replace existing entries"));
            }

            exportDuration = pushStopwatch.Elapsed;
            // For example, 2 balance days gives daysRemaining = 2, while 10 gives 0.
            daysRemaining = AppInfo.LicenseInfo.BalanceDays <= 3 ? AppInfo.LicenseInfo.BalanceDays : 0;
            response = importRun.TallyResponse;
            if (progressCallback != null)
                progressCallback(100, "Export complete!");
            return true;
        }

        /// <summary>
        /// Progress moves 0, 30, 50, 65, 75. Existing masters are captured before the push so the
        /// run records what Tally held beforehand. ProcessResponse receives a delegate that resends
        /// the same XML.
        /// </summary>
        private bool SendToTally(ImportRun importRun, IAccount account, DataTable table, ExtraInfo info, Action<int, string> progressCallback)
        {
            try
            {
                if (progressCallback != null)
                    progressCallback(0, "Generating Tally format data...");
                var requestXml = account.ConvertToXml(table, info);
                importRun.RequestXml = requestXml;

                if (progressCallback != null)
                    progressCallback(30, "Completed generating Tally data...");

                // Snapshot the masters that already exist in Tally before pushing.
                if (progressCallback != null)
                    progressCallback(50, "Checking existing masters in Tally...");
                importRun.MastersBeforePush = MasterSnapshot.ReadBeforePush(requestXml);

                if (progressCallback != null)
                    progressCallback(65, "Sending data to Tally...");
                var exportData = TallyODBCManager.SendRequest(requestXml, 600000, true);

                if (progressCallback != null)
                    progressCallback(75, "Processing Tally response...");
                var parsedResult = TallyResponseErrorHandler.ProcessResponse(exportData,
                    () => TallyODBCManager.SendRequest(requestXml, 600000, true));

                // Falls back to the raw reply when the parser produced no final response.
                importRun.TallyResponse = parsedResult.FinalResponse ?? exportData;
                importRun.ErrorMessage = parsedResult.Success ? null : parsedResult.ErrorMessage;
                return parsedResult.Success;
            }
            catch (Exception ex)
            {
                if (progressCallback != null)
                    progressCallback(0, "Export failed");
                InvokeOnFormThread(() => ErrorHandler.HandleError(ex));
                // The exception text is stored on the run so the history entry written by
                // ExportData records the failure.
                importRun.ErrorMessage = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Ledger, unit and stock item checks run in this order on the UI thread, and the first
        /// that returns false stops the run. Mismatch records from the ledger and stock item checks
        /// are written back into the table only after all three pass.
        /// </summary>
        private bool PerformCompleteImportValidation(AccountType accountType, DataTable table, IAccount account, ExtraInfo info)
        {
            BringFormToFront();
            #region Ledger Detection Manager

            LedgerDetectionManager ldm = new LedgerDetectionManager();

            bool processStatus = InvokeOnFormThread(() => ldm.Process(accountType, table, account, info));
            if (!processStatus)
            {
                return false;
            }

            #endregion Ledger Detection Manager

            #region Item Unit Detection Manager

            ItemUnitDetectionManager idmd = new ItemUnitDetectionManager();

            processStatus = InvokeOnFormThread(() => idmd.Process(accountType, table, info));
            if (!processStatus)
            {
                return false;
            }

            #endregion Item Unit Detection Manager

            #region Stock Item Detection Manager

            StockItemDetectionManager sidm = new StockItemDetectionManager();

            processStatus = InvokeOnFormThread(() => sidm.Process(accountType, table, account, info));
            if (!processStatus)
            {
                return false;
            }

            #endregion Stock Item Detection Manager

            MismatchTableUpdater.UpdateTable(ldm.MisMatchRecords, table);
            MismatchTableUpdater.UpdateTable(sidm.MisMatchRecords, table);

            return true;
        }
        #endregion Private Methods
    }
}
