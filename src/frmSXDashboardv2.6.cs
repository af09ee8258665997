using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ExcelToTally
{
    public partial class frmSXDashboardv2 : BaseForm
    {
        #region Drag & Drop

        private async void DropZone_DragDrop(object sender, DragEventArgs e)
        {
            DropZone.BackColor = DropZoneBackColor;
            var filePath = GetSingleDroppedFile(e);
            if (string.IsNullOrEmpty(filePath))
                return;
            await LoadFileFromPathAsync(filePath);
        }

        private async void OpenFileDialogAsync()
        {
            var filePath = BrowseExcelFile();
            if (string.IsNullOrEmpty(filePath))
                return;
            await LoadFileFromPathAsync(filePath);
        }

        private async Task OpenWorkbookAsync(OpenWorkbook workbook)
        {
            var source = await PrepareExcelSourceAsync(workbook);
            // A null source means the workbook could not be read; the dashboard is reset so no
            // half-loaded state remains.
            if (source == null)
            {
                ResetDashboardState();
                DialogService.ShowInfo("We could not read this file. If it is open in Excel, finish editing there (press Enter or close any open box) and try again.");
                return;
            }

            ApplySource(source);
            // The file is loaded from source.ReadPath, which may differ from the workbook's own
            // location.
            await LoadFileFromPathAsync(source.ReadPath);
        }

        #endregion

        #region Back Navigation

        /// <summary>
        /// Back button command. When signed in, confirms and signs this computer out of
        /// Dravivia, then navigates back; otherwise shows the login.
        /// </summary>
        private async void btnBack_Click()
        {
            try
            {
                // When not signed in, the Back button only shows the login and does not navigate.
                if (!DraviViaSession.Current.IsAuthenticated)
                {
                    await EnsureLoginAsync();
                    return;
                }

                // The default button is No, so pressing Enter at the prompt does not sign out.
                if (MessageBox.Show("Sign out of Dravivia on this computer?", "Confirm Sign Out",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;

                // Polling stops and the dashboard is cleared before sign-out so no poll runs
                // against a session being ended.
                StopConversionPolling();
                ResetDashboardState();

                await DraviViaSession.Current.SignOutFromThisComputerAsync();

                NavigateBack();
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
            await LoadPreviewAsync();
            // The preview is reloaded first, then the current page is drawn again.
            await RenderPreviewPageAsync(previewPage);
        }

        private async void PreviewPreviousPageAsync()
        {
            // Page numbers are 1-based; paging stops at page 1 and at previewPageCount.
            if (previewPage <= 1)
                return;
            await RenderPreviewPageAsync(previewPage - 1);
        }

        private async void PreviewNextPageAsync()
        {
            if (previewPage >= previewPageCount)
                return;
            await RenderPreviewPageAsync(previewPage + 1);
        }

        #endregion

        #region Conversion Status

        private async void AutoFetchConversionStatusAsync()
        {
            // Guard against concurrent polls: at most one poll runs at a time.
            // The flag resets on every exit path.
            if (isAutoFetching || string.IsNullOrEmpty(currentConversionId))
                return;
            isAutoFetching = true;
            try
            {
                var status = await DraviViaApiClient.GetConversionStatusAsync(currentConversionId);
                // A null status is treated as "no answer yet": polling continues and nothing on
                // screen changes.
                if (status == null)
                    return;
                // While processing, the poll returns and leaves polling running, so the next tick
                // asks again.
                if (status.IsStillProcessing)
                {
                    ApplyConversionStatusMessage(status.Progress);
                    lblConversionStatus.Text = $"Reading your statement… {status.Progress}%";
                    return;
                }

                // The id is captured before StopConversionPolling, which may clear
                // currentConversionId; the captured value is what the later select and import use.
                var conversionId = currentConversionId;
                StopConversionPolling();
                // The preview is loaded and shown on page 1 whether the conversion succeeded or
                // failed, so the user sees the result either way.
                await LoadPreviewAsync();
                await RenderPreviewPageAsync(1);
                if (!status.IsReadyToImport)
                {
                    UpdateConversionStatus($"Conversion failed. {status.ErrorMessage ?? status.Status}", isWarning: true);
                    return;
                }

                UpdateConversionStatus("Conversion finished — opening your data.", isWarning: false);
                // Selecting the conversion before importing keeps the list selection in step with
                // the data being imported.
                SelectConversion(conversionId);
                await ImportConversionAsync(FindConversion(conversionId));
            }
            catch (DraviViaSessionExpiredException)
            {
                StopConversionPolling();
                ResetDashboardState();
                await HandleSessionExpiredAsync();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Unable to read the Dravivia conversion status (SX dashboard v2)", LogLevel.Warning);
                StopConversionPolling();
                UpdateConversionStatus("Unable to read the conversion status. Use Refresh to check again.", isWarning: true);
            }
            finally
            {
                isAutoFetching = false;
            }
        }

        private async void ExportSelectedConversion()
        {
            try
            {
                await ExportFinalExcelAsync(GetSelectedConversion());
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        private async void ImportSelectedConversion()
        {
            try
            {
                await ImportConversionAsync(GetSelectedConversion());
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        #endregion
    }
}
