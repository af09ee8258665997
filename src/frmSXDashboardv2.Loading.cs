/*
 * Drives the dashboard's loading and navigation: it applies saved dashboard data, gets the user
 * signed in to Dravivia, pages the statement list, opens a statement's data view and carries out
 * the action picked there, and routes a chosen file either straight into Tally or through sign-in,
 * conversion checks and upload. The `_isLoadingDocuments` flag is shared state:
 * `LoadDocumentsAsync` sets it and `IsDocumentListLoading` reads it. An expired session caught
 * anywhere goes to `HandleExpiredSessionAsync`, which signs out and prompts again. Steps that show
 * a busy state switch it off again in a `finally`.
 */
#region NAMESPACES
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
#endregion

namespace ExcelToTally
{
    public partial class frmSXDashboardv2 : BaseForm
    {
        /// <summary>
        /// Is true only while `LoadDocumentsAsync` runs. It is cleared in that method's `finally`,
        /// so a failed load does not leave drops refused.
        /// </summary>
        private bool _isLoadingDocuments;

        /// <summary>
        /// Because this is async void, nothing outside can observe a failure, so every exception is
        /// caught and only logged. Saved data is applied before the sign-in check, and the sign-in
        /// dialog appears only when no session is active.
        /// </summary>
        private async void LoadDashboard()
        {
            try
            {
                this.ApplyLoadedDashboard(this.LoadSXDashboardData());
                if (!DraviViaSession.Current.IsAuthenticated)
                {
                    await this.EnsureLoginAsync();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error loading the Dravivia dashboard (SX dashboard v2)", LogLevel.Error);
            }
        }

        /// <summary>
        /// A null document does nothing. The requested values are copied into locals inside the
        /// `using` block, so they can still be read after the data view is disposed. The action
        /// runs only after the dialog has closed. Any action other than the three handled here
        /// leaves the statement untouched.
        /// </summary>
        internal async Task ShowDocumentAsync(DraviViaDocument document)
        {
            if (document != null)
            {
                DraviViaDocumentAction action;
                BankRowRange rowRange;
                DataTable statementTable;
                DataTable ledgerTable;
                bool detectMissingEntries;
                using (frmSXDataView dataView = new frmSXDataView(document))
                {
                    dataView.ShowDialog(this);
                    action = dataView.RequestedAction;
                    rowRange = dataView.RequestedRowRange;
                    statementTable = dataView.RequestedStatementTable;
                    ledgerTable = dataView.RequestedLedgerTable;
                    detectMissingEntries = dataView.RequestedDetectMissingEntries;
                }
                if (action == DraviViaDocumentAction.DownloadExcel)
                {
                    await this.DownloadExcelAsync(document, detectMissingEntries);
                }
                else if (action == DraviViaDocumentAction.DownloadSortedExcel)
                {
                    this.SaveSavedBankImportToExcel(document, statementTable, ledgerTable);
                }
                else if (action == DraviViaDocumentAction.ExportToTally)
                {
                    await this.ImportDraviViaStatementToTallyAsync(document, statementTable, rowRange);
                }
            }
        }

        /// <summary>
        /// A missing page estimate is treated as 1 page. A null check result also lets the upload
        /// go ahead. Otherwise the message reads, for example, "needs 12 page credit(s) but only 5
        /// are left", and the return value depends on the purchase offer.
        /// </summary>
        private async Task<bool> ConfirmConversionCreditsAsync(DraviViaUploadResult uploadResult)
        {
            DraviViaConversionCheck check = await DraviViaApiClient.CheckConversionAsync(uploadResult.EstimatedPages ?? 1);
            if (check == null || check.CanConvert)
            {
                return true;
            }
            string message = string.Format("This file needs {0} page credit(s) but only {1} are left.", check.RequiredPages, check.CreditBalance);
            return this.ExplainConversionBudgetAndOfferPurchase(message, "Not enough credits");
        }

        private async Task<bool> LoadCompaniesForUploadAsync()
        {
            bool result;
            // The Tally lookup runs on a pool thread so the form stays responsive. An empty list
            // counts as Tally being unreachable: the connection status is marked down and false is
            // returned.
            List<Company> companies = await Task.Run<List<Company>>(() => LoadTallyCompaniesSafely());
            if (companies.Count == 0)
            {
                this.UpdateTallyConnectionStatus(false);
                result = false;
            }
            else
            {
                this.ApplyCompanyList(companies);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Error handling differs by type. An expired session leads to a fresh sign-in. An API
        /// error is logged as a warning and its message is shown. Any other error is only logged.
        /// In every case the `finally` clears the loading flag and refreshes the view.
        /// </summary>
        private async Task LoadDocumentsAsync(int page)
        {
            try
            {
                _isLoadingDocuments = true;
                try
                {
                    // Requests 15 statements per page.
                    DraviViaDocumentPage documentPage = await DraviViaApiClient.GetDocumentsAsync(page, 15);
                    this.RenderDocumentList(documentPage, page);
                }
                catch (DraviViaSessionExpiredException)
                {
                    await this.HandleExpiredSessionAsync();
                }
                catch (DraviViaApiException apiException)
                {
                    Logger.LogException(apiException, "Unable to load Dravivia documents (SX dashboard v2)", LogLevel.Warning);
                    DialogService.ShowInfo(apiException.Message);
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, "Unable to load Dravivia documents (SX dashboard v2)", LogLevel.Error);
                }
            }
            finally
            {
                _isLoadingDocuments = false;
                this.RefreshViewState();
            }
        }

        /// <summary>
        /// Drops made while a page of statements loads are refused.
        /// </summary>
        private bool IsDocumentListLoading()
        {
            return _isLoadingDocuments;
        }

        /// <summary>
        /// Shows the Dravivia sign-in when no session is active. After a sign-in the header and
        /// the first page of statements are loaded; a closed sign-in leaves the signed-out view.
        /// </summary>
        private async Task EnsureLoginAsync()
        {
            // Returns early when already signed in, so the dialog never appears over an active
            // session.
            if (DraviViaSession.Current.IsAuthenticated)
            {
                return;
            }

            using (frmSXLogin login = new frmSXLogin())
            {
                if (login.ShowDialog(this) != DialogResult.OK)
                {
                    // A cancelled or closed sign-in clears the header, and no statements are
                    // loaded.
                    this.ClearSessionHeader();
                    return;
                }
            }
            // Loads the first page only after a successful sign-in.
            await this.LoadDocumentsAsync(1);
        }

        private async Task HandleExpiredSessionAsync()
        {
            // Signing out must come first. Otherwise `EnsureLoginAsync` would see the session as
            // still authenticated and return without prompting.
            DraviViaSession.Current.Logout();
            this.ClearSessionHeader();
            DialogService.ShowInfo("Your Dravivia session has expired. Please sign in again.");
            await this.EnsureLoginAsync();
        }

        /// <summary>
        /// Returns null when the session has expired or the API fails, so callers must check for
        /// null. Rows keep their original date order. Other exceptions are not caught here,
        /// although the busy state is still reset.
        /// </summary>
        private async Task<DataTable> LoadStatementForSuspenseClearAsync(DraviViaDocument document)
        {
            try
            {
                this.SetBusyState(true);
                this.ShowImportStatus(document.DisplayFileName, "Preparing your statement…");
                DraviViaCleanedTables cleanedTables = await DraviViaApiClient.GetTablesAsync(document.Id, false);
                List<DraviViaBankRow> rows = DraviViaBankRowSorter.Sort(cleanedTables?.Tables, BankDateSortOrder.Original);
                return DraviViaBankTableBuilder.Build(rows);
            }
            catch (DraviViaSessionExpiredException)
            {
                this.ClearImportStatus();
                await this.HandleExpiredSessionAsync();
                return null;
            }
            catch (DraviViaApiException apiException)
            {
                Logger.LogException(apiException, "Unable to load the statement for suspense clear (SX dashboard v2)", LogLevel.Warning);
                this.ShowCanRetry(apiException.Message, true);
                return null;
            }
            finally
            {
                this.SetBusyState(false);
            }
        }

        /// <summary>
        /// Matches an earlier upload by file name and byte length only. Any failure is logged and
        /// treated as "no earlier upload", so this check never stops the flow.
        /// </summary>
        private async Task<DraviViaDuplicateUpload> GetEarlierUploadAsync(string filePath)
        {
            DraviViaDuplicateUpload earlierUpload;
            FileInfo fileInfo = new FileInfo(filePath);
            try
            {
                this.SetBusyState(true);
                this.ShowImportStatus(fileInfo.Name, "Checking whether you already uploaded this file…");
                earlierUpload = await DraviViaApiClient.GetEarlierUploadOfSameFileAsync(fileInfo.Name, fileInfo.Length);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Unable to check whether this statement was already uploaded", LogLevel.Warning);
                earlierUpload = null;
            }
            finally
            {
                this.SetBusyState(false);
            }
            return earlierUpload;
        }

        /// <summary>
        /// The busy state covers only the sheet check and is switched off before any dialog or
        /// further step.
        /// </summary>
        private async Task ProcessSelectedFileAsync(string filePath)
        {
            bool isConvertedSheet;
            string fileName = Path.GetFileName(filePath);
            try
            {
                this.SetBusyState(true);
                this.ShowImportStatus(fileName, "Checking your file…");
                isConvertedSheet = DraviViaImportHelper.IsConvertedBankSheet(filePath);
            }
            finally
            {
                this.SetBusyState(false);
            }
            // A sheet that is already converted skips Dravivia entirely and imports all rows into
            // Tally once Tally is reachable.
            if (isConvertedSheet)
            {
                this.ClearImportStatus();
                if (await this.EnsureTallyReachableAsync())
                {
                    this.ImportBankFileToTally(filePath, BankRowRange.All);
                }
            }
            else
            {
                // Each gate runs in order: sign-in, conversion permission, then user confirmation.
                // Whichever fails first clears the status and stops, and the upload happens only
                // after all three pass.
                if (!this.SignInIfRequired())
                {
                    this.ClearImportStatus();
                    return;
                }
                bool isExcelFile = DraviViaImportHelper.IsExcelFile(filePath);
                if (!this.EnsureStatementConversionAllowed(isExcelFile))
                {
                    this.ClearImportStatus();
                    return;
                }
                if (!(await this.ConfirmUploadAsync(filePath)))
                {
                    this.ClearImportStatus();
                    return;
                }
                await this.UploadBankStatementAsync(filePath, isExcelFile);
            }
        }

        /// <summary>
        /// The status is cleared before the data view opens. The busy state stays on until
        /// `ShowDocumentAsync` has finished, including any action chosen there, because it is reset
        /// only in the `finally`.
        /// </summary>
        private async Task OpenEarlierResultAsync(DraviViaDuplicateUpload earlierUpload)
        {
            try
            {
                this.SetBusyState(true);
                this.ShowImportStatus(earlierUpload.FileName, "Opening your earlier result…");
                DraviViaDocument document = await DraviViaApiClient.GetDocumentAsync(earlierUpload.EarlierDocumentId);
                this.ClearImportStatus();
                await this.ShowDocumentAsync(document);
            }
            catch (DraviViaSessionExpiredException)
            {
                this.ClearImportStatus();
                await this.HandleExpiredSessionAsync();
            }
            catch (DraviViaApiException apiException)
            {
                Logger.LogException(apiException, "Unable to open the earlier Dravivia result", LogLevel.Warning);
                this.ShowCanRetry(apiException.Message, true);
            }
            finally
            {
                this.SetBusyState(false);
            }
        }
    }
}
