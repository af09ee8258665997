/*
 * Runs the dashboard's asynchronous commands: dropped or browsed files, copies of workbooks open
 * in Excel, sign-out, document paging and conversion-status polling. Dropped, browsed and copied
 * files all end in ProcessSelectedFileAsync. The timer tick handler shares currentConversionId and
 * isAutoFetching with StopConversionPolling: clearing the id makes every later tick return at
 * once, even if the timer fires again.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ExcelToTally
{
    public partial class frmSXDashboardv2 : BaseForm
    {
        /// <summary>
        /// The document whose conversion conversionPollTimer is watching; null when none is.
        /// </summary>
        private string currentConversionId;
        /// <summary>
        /// True while a status request is awaited, so a timer tick that fires during the await
        /// returns instead of sending a second request.
        /// </summary>
        private bool isAutoFetching;

        #region Drag & Drop

        private async void DropZone_DragDrop(object sender, DragEventArgs e)
        {
            // The colour is reset before the file is checked, so the drop zone returns to idle
            // even when the drop is rejected.
            cardDropZone.BackColor = ColourBgDropzoneIdle;
            var filePath = GetDraggedSupportedFilePath(e);
            if (string.IsNullOrEmpty(filePath))
                return;
            await ProcessSelectedFileAsync(filePath);
        }

        private async void OpenFileDialogAsync(object sender, EventArgs e)
        {
            var filePath = BrowseForStatementFile();
            if (string.IsNullOrEmpty(filePath))
                return;
            await ProcessSelectedFileAsync(filePath);
        }

        private async Task OpenWorkbookAsync(OpenWorkbook workbook)
        {
            var source = await PrepareExcelSourceAsync(workbook);
            // A null source means the copy failed; PrepareExcelSourceAsync has already logged why,
            // so only the user message is shown here.
            if (source == null)
            {
                ClearImportStatus();
                DialogService.ShowInfo("We could not read this file. If it is open in Excel, finish editing there (press Enter or close any open box) and try again.");
                return;
            }

            ReplaceExcelCopy(source);
            // The path of the prepared copy is processed, not the workbook's own file name.
            await ProcessSelectedFileAsync(source.ReadPath);
        }

        /// <summary>
        /// Copies a workbook that is open in Excel off the UI thread, as Excel can take a while to
        /// save the copy. Null when no copy could be made.
        /// </summary>
        private Task<ExcelSource> PrepareExcelSourceAsync(OpenWorkbook workbook)
        {
            return Task.Run(() =>
            {
                try
                {
                    // Runs on a thread-pool thread; any exception becomes a null result, so the
                    // awaiting caller never sees it thrown.
                    return ExcelSource.FromWorkbook(workbook.FileName, workbook.SheetName, App.ReadBuffer, null);
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, "Unable to copy the open workbook (SX dashboard v2)", LogLevel.Warning);
                    return null;
                }
            });
        }

        #endregion

        #region Back Navigation

        /// <summary>
        /// Back button command. When signed in, confirms and signs this computer out of
        /// Dravivia, then shows the signed-out view; otherwise shows the login.
        /// </summary>
        private async void btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                // When not signed in, the button only shows the login.
                if (!DraviViaSession.Current.IsAuthenticated)
                {
                    await EnsureLoginAsync();
                    return;
                }

                if (MessageBox.Show("Sign out of Dravivia on this computer?", "Confirm Sign Out",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;

                // Polling stops and the conversion id is cleared before signing out, so no tick
                // keeps asking about a conversion from the old session.
                StopConversionPolling();
                ClearImportStatus();

                await DraviViaSession.Current.SignOutFromThisComputerAsync();

                // Runs only after sign-out completes; if sign-out throws, the catch reports it and
                // the header is left as it was.
                ClearSessionHeader();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        #endregion

        #region Preview Navigation

        private async void RefreshPreview()
        {
            // Balances refresh before the current page reloads, and the page number stays the
            // same.
            await DraviViaSession.Current.RefreshBalancesAsync();
            await LoadDocumentsAsync(_currentPage);
        }

        private async void PreviewPreviousPageAsync(object sender, EventArgs e)
        {
            // Page numbers are 1-based; paging stops at page 1 and at _totalPages.
            if (_currentPage <= 1)
                return;
            await LoadDocumentsAsync(_currentPage - 1);
        }

        private async void PreviewNextPageAsync(object sender, EventArgs e)
        {
            if (_currentPage >= _totalPages)
                return;
            await LoadDocumentsAsync(_currentPage + 1);
        }

        #endregion

        #region Conversion Status

        private async void AutoFetchConversionStatusAsync(object sender, EventArgs e)
        {
            // Guard against concurrent polls: at most one poll runs at a time.
            // The flag resets on every exit path.
            if (isAutoFetching || string.IsNullOrEmpty(currentConversionId))
                return;
            isAutoFetching = true;
            try
            {
                var status = await DraviViaApiClient.GetConversionStatusAsync(currentConversionId);
                // A null status leaves the timer running, so the next tick asks again.
                if (status == null)
                    return;
                if (status.IsStillProcessing)
                {
                    ShowProcessingProgress(status.Progress);
                    lblDetail.Text = $"Reading your statement… {status.Progress}%";
                    return;
                }

                // The id is copied first because StopConversionPolling sets the field to null, and
                // the id is still needed to select and open the document.
                var conversionId = currentConversionId;
                StopConversionPolling();
                await DraviViaSession.Current.RefreshBalancesAsync();
                // The list goes back to page 1 whatever page was showing, and the finished
                // document's row is selected from that reload.
                await LoadDocumentsAsync(1);
                // A status that is neither still processing nor ready to import is a failure; the
                // message uses ErrorMessage and falls back to Status when it is null.
                if (!status.IsReadyToImport)
                {
                    ShowCanRetry($"Conversion failed. {status.ErrorMessage ?? status.Status}", isError: true);
                    return;
                }

                ShowCanRetry("Conversion finished — opening your data.", isError: false);
                SelectRow(conversionId);
                await ShowDocumentAsync(FindDocumentById(conversionId));
            }
            catch (DraviViaSessionExpiredException)
            {
                // On an expired session, polling and the import status are cleared before the
                // session handler runs, so no further ticks query the status.
                StopConversionPolling();
                ClearImportStatus();
                await HandleExpiredSessionAsync();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Unable to read the Dravivia conversion status (SX dashboard v2)", LogLevel.Warning);
                // Any other failure also stops polling, so the user must press Refresh to check
                // again.
                StopConversionPolling();
                ShowCanRetry("Unable to read the conversion status. Use Refresh to check again.", isError: true);
            }
            finally
            {
                // Runs on every exit, including the early returns and both catch paths, so later
                // ticks can poll again.
                isAutoFetching = false;
            }
        }

        private void StopConversionPolling()
        {
            conversionPollTimer.Stop();
            currentConversionId = null;
        }

        private async void ExportSelectedConversion()
        {
            try
            {
                // Download errors are caught here because an async void method has no caller that
                // could observe them.
                await DownloadExcelAsync(GetSelectedDocument(), false);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        #endregion
    }
}
