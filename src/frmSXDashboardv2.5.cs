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
        private async void LoadDashboard()
        {
            try
            {
                // The dashboard is drawn before the sign-in check, so an unauthenticated user sees
                // it behind the sign-in prompt rather than a blank form.
                this.hLhcDXMaaQ(this.gStcxPDHP0());
                if (!DraviViaSession.Current.IsAuthenticated)
                {
                    await this.VMmbAFiLMw();
                }
            }
            catch (Exception ex)
            {
                // async void has no caller to observe a fault, so every exception must be caught
                // here or it would surface on the UI thread.
                Logger.LogException(ex, "Error loading the Dravivia dashboard (SX dashboard v2)", LogLevel.Error);
            }
        }

        internal async Task ShowDocumentAsync(DraviViaDocument document)
        {
            // A null document is ignored, so callers need not check before passing a list
            // selection.
            if (document != null)
            {
                DraviViaDocumentAction action;
                BankRowRange rowRange;
                DataTable statementTable;
                DataTable ledgerTable;
                bool detectMissingEntries;
                using (frmSXDataView dataView = new frmSXDataView(document))
                {
                    // The requested values are read right after the modal dialog closes and before
                    // the using block disposes the view, because they cannot be read once it is
                    // gone.
                    dataView.ShowDialog(this);
                    action = dataView.RequestedAction;
                    rowRange = dataView.RequestedRowRange;
                    statementTable = dataView.RequestedStatementTable;
                    ledgerTable = dataView.RequestedLedgerTable;
                    detectMissingEntries = dataView.RequestedDetectMissingEntries;
                }
                // Closing the preview without choosing an action matches no branch and does
                // nothing.
                if (action == DraviViaDocumentAction.DownloadExcel)
                {
                    await this.Ymlb9sxDko(document, detectMissingEntries);
                }
                else if (action == DraviViaDocumentAction.DownloadSortedExcel)
                {
                    this.FlEbl6Hcjp(document, statementTable, ledgerTable);
                }
                else if (action == DraviViaDocumentAction.ExportToTally)
                {
                    await this.MjCb7tUgZG(document, statementTable, rowRange);
                }
            }
        }

        private async Task<bool> ConfirmConversionCreditsAsync(DraviViaUploadResult uploadResult)
        {
            // When the upload result has no page estimate, one page is assumed for the credit
            // check.
            DraviViaConversionCheck check = await DraviViaApiClient.CheckConversionAsync(uploadResult.EstimatedPages ?? 1);
            // A null check result lets the conversion go ahead, so a missing reply never blocks
            // the user; only an explicit CanConvert of false asks for confirmation.
            if (check == null || check.CanConvert)
            {
                return true;
            }
            // For example, a file needing 5 pages with 2 credits left reads "This file needs 5
            // page credit(s) but only 2 are left."
            string message = string.Format("This file needs {0} page credit(s) but only {1} are left.", check.RequiredPages, check.CreditBalance);
            return this.KqqOOgYp2j(message, "Not enough credits");
        }

        private async Task<bool> LoadCompaniesForUploadAsync()
        {
            bool result;
            // Companies are loaded on a worker thread so the form stays responsive; the await
            // resumes on the UI thread before the controls are touched.
            List<Company> companies = await Task.Run<List<Company>>(() => ExcelToTallyFormHelperMain4.LoadCompaniesOnly());
            if (companies.Count == 0)
            {
                this.XDVbdQWE71(false);
                result = false;
            }
            else
            {
                this.JaubkKfK1Y(companies);
                result = true;
            }
            return result;
        }

        private async Task LoadDocumentsAsync(int page)
        {
            try
            {
                try
                {
                    // Documents are requested 15 per page; page is passed through unchanged for
                    // the page display.
                    DraviViaDocumentPage documentPage = await DraviViaApiClient.GetDocumentsAsync(page, 15);
                    this.vGnOJ81088(documentPage, page);
                }
                catch (DraviViaSessionExpiredException)
                {
                    // An expired session sends the user back to sign in instead of showing an
                    // error.
                    await this.vv7b8JBXHy();
                }
                catch (DraviViaApiException apiException)
                {
                    Logger.LogException(apiException, "Unable to load Dravivia documents (SX dashboard v2)", LogLevel.Warning);
                    // Service errors carry a message meant for the user; other failures are only
                    // logged.
                    DialogService.ShowInfo(apiException.Message);
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, "Unable to load Dravivia documents (SX dashboard v2)", LogLevel.Error);
                }
            }
            finally
            {
                // Runs on success and on every failure path, so the loading state never stays
                // stuck.
                this.CaROeKPtah();
            }
        }

        private async Task HandleExpiredSessionAsync()
        {
            DraviViaSession.Current.Logout();
            this.zXaOBbZ4SM();
            DialogService.ShowInfo("Your Dravivia session has expired. Please sign in again.");
            await this.VMmbAFiLMw();
        }

        private async Task<DataTable> LoadStatementForSuspenseClearAsync(DraviViaDocument document)
        {
            try
            {
                this.iFVb0Bb5nZ(true);
                this.cStcZY9N40(document.DisplayFileName, "Preparing your statement…");
                DraviViaCleanedTables cleanedTables = await DraviViaApiClient.GetTablesAsync(document.Id, false);
                // Rows keep their original statement order, and a null table set is passed on as
                // null to the sorter.
                IEnumerable<DraviViaBankRow> rows = DraviViaBankRowSorter.Sort(cleanedTables?.Tables, BankDateSortOrder.Original);
                return DraviViaBankTableBuilder.Build(rows);
            }
            catch (DraviViaSessionExpiredException)
            {
                this.EyNcvw7PY2();
                await this.vv7b8JBXHy();
                // Null tells the caller that nothing should be done with the statement.
                return null;
            }
            catch (DraviViaApiException apiException)
            {
                Logger.LogException(apiException, "Unable to load the statement for suspense clear (SX dashboard v2)", LogLevel.Warning);
                this.cVxcPbBJrU(apiException.Message, true);
                return null;
            }
            finally
            {
                // The busy state is cleared even when an exception not caught here propagates.
                this.iFVb0Bb5nZ(false);
            }
        }

        private async Task<DraviViaDuplicateUpload> GetEarlierUploadAsync(string filePath)
        {
            DraviViaDuplicateUpload earlierUpload;
            FileInfo fileInfo = new FileInfo(filePath);
            try
            {
                this.iFVb0Bb5nZ(true);
                this.cStcZY9N40(fileInfo.Name, "Checking whether you already uploaded this file…");
                // An earlier upload is matched by file name and byte length only.
                earlierUpload = await DraviViaApiClient.GetEarlierUploadOfSameFileAsync(fileInfo.Name, fileInfo.Length);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Unable to check whether this statement was already uploaded", LogLevel.Warning);
                // Any failure of the check is treated as no earlier upload, so the new upload
                // still proceeds.
                earlierUpload = null;
            }
            finally
            {
                this.iFVb0Bb5nZ(false);
            }
            return earlierUpload;
        }

        private async Task ProcessSelectedFileAsync(string filePath)
        {
            bool isConvertedSheet;
            string fileName = Path.GetFileName(filePath);
            try
            {
                this.iFVb0Bb5nZ(true);
                this.cStcZY9N40(fileName, "Checking your file…");
                isConvertedSheet = DraviViaImportHelper.IsConvertedBankSheet(filePath);
            }
            finally
            {
                this.iFVb0Bb5nZ(false);
            }
            // A sheet that is already converted skips the upload and credit steps and is imported
            // locally over all rows.
            if (isConvertedSheet)
            {
                this.EyNcvw7PY2();
                if (await this.FVMbLe54Lo())
                {
                    this.NI4O4fwtZe(filePath, BankRowRange.All);
                }
            }
            else
            {
                // Each gate below clears the progress display before returning, so a cancelled
                // step leaves no stale status.
                if (!this.qEPOsZWNmb())
                {
                    this.EyNcvw7PY2();
                    return;
                }
                bool isExcelFile = DraviViaImportHelper.IsExcelFile(filePath);
                if (!this.tGiOX2AZkY(isExcelFile))
                {
                    this.EyNcvw7PY2();
                    return;
                }
                if (!(await this.URqcgXNgiW(filePath)))
                {
                    this.EyNcvw7PY2();
                    return;
                }
                await this.TVbO1SprNL(filePath, isExcelFile);
            }
        }

        private async Task OpenEarlierResultAsync(DraviViaDuplicateUpload earlierUpload)
        {
            try
            {
                this.iFVb0Bb5nZ(true);
                this.cStcZY9N40(earlierUpload.FileName, "Opening your earlier result…");
                DraviViaDocument document = await DraviViaApiClient.GetDocumentAsync(earlierUpload.EarlierDocumentId);
                // Progress is cleared before the preview opens, because the preview is a modal
                // dialog that blocks until closed.
                this.EyNcvw7PY2();
                await this.hNAb62XOYR(document);
            }
            catch (DraviViaSessionExpiredException)
            {
                this.EyNcvw7PY2();
                await this.vv7b8JBXHy();
            }
            catch (DraviViaApiException apiException)
            {
                Logger.LogException(apiException, "Unable to open the earlier Dravivia result", LogLevel.Warning);
                this.cVxcPbBJrU(apiException.Message, true);
            }
            finally
            {
                this.iFVb0Bb5nZ(false);
            }
        }
    }
}
