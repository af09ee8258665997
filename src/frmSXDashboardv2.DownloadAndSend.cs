/*
 * Two flows move a statement out of the dashboard: saving a document's Excel download to a chosen
 * file, and sending a statement table into Tally. The send flow goes through
 * EnsureTallyReachableAsync, which may open the connection wizard and retry once.
 * ConfirmUploadAsync turns the duplicate-upload dialog's choice into one yes/no answer for its
 * caller. The reload-button helpers switch btnRefreshStatements between a disabled "…" glyph and
 * an enabled "Reload" label, and ask its parent to lay it out again.
 */
using ExcelToTally.Properties;
using System;
using System.Data;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ExcelToTally
{
    public partial class frmSXDashboardv2 : BaseForm
    {
        /// <summary>
        /// Shows the update notice on the UI thread through SafeInvoke only when a newer version
        /// exists. Any failure is logged as a warning and swallowed, so the dashboard keeps
        /// running.
        /// </summary>
        private void CheckForUpdatesFromDashboard()
        {
            try
            {
                if (!AppVersionManager.IsUpdateAvailable())
                {
                    return;
                }

                ControlExtensions.SafeInvoke(this, ApplyUpdateNotice);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error checking updates", LogLevel.Warning);
            }
        }

        private void SetReloadBusy()
        {
            // Busy and idle states differ only in Enabled and Text; SetReloadIdle undoes both.
            btnRefreshStatements.Enabled = false;
            btnRefreshStatements.Text = "…";
        }

        private void RestoreReloadButton()
        {
            RepositionDashboardReloadButton();
        }

        private void SetReloadIdle()
        {
            btnRefreshStatements.Enabled = true;
            btnRefreshStatements.Text = "Reload";
        }

        private void UpdateReloadButtonLayout()
        {
            RepositionDashboardReloadButton();
        }

        /// <summary>
        /// The reload button sits in the statements card's layout, which places it again after its
        /// text changes width.
        /// </summary>
        private void RepositionDashboardReloadButton()
        {
            btnRefreshStatements.Parent?.PerformLayout();
        }

        /// <summary>
        /// Returns true when no earlier upload is found (null or not a duplicate), or when the user
        /// picks UploadAnyway. ContactSupport and OpenEarlierResult act and then return false. Any
        /// other choice, such as closing the dialog, also returns false.
        /// </summary>
        private async Task<bool> ConfirmUploadAsync(string filePath)
        {
            DraviViaDuplicateUpload duplicate = await GetEarlierUploadAsync(filePath);

            if (duplicate == null || !duplicate.IsDuplicate)
            {
                return true;
            }

            DuplicateUploadChoice choice;

            using (frmSXDuplicateUpload dialog = new frmSXDuplicateUpload(duplicate, filePath))
            {
                dialog.ShowDialog(this);
                // The choice is read before the using block disposes the dialog.
                choice = dialog.Choice;
            }

            if (choice == DuplicateUploadChoice.ContactSupport)
            {
                OpenSupportChat(duplicate);
                return false;
            }

            if (choice == DuplicateUploadChoice.OpenEarlierResult)
            {
                await OpenEarlierResultAsync(duplicate);
                return false;
            }

            return choice == DuplicateUploadChoice.UploadAnyway;
        }

        /// <summary>
        /// Loads companies at most twice. If the first load fails, the user must agree to open the
        /// wizard and close it with OK before the second load. A declined prompt, a cancelled
        /// wizard or a second failure all return false. Only the second failure shows a message.
        /// </summary>
        private async Task<bool> EnsureTallyReachableAsync()
        {
            if (await LoadCompaniesForUploadAsync())
            {
                return true;
            }

            if (!ConfirmOpenTallyWizard())
            {
                return false;
            }

            if (frmTallyConnectionWizard.ShowDialogSingleton() != DialogResult.OK)
            {
                return false;
            }

            if (await LoadCompaniesForUploadAsync())
            {
                return true;
            }

            DialogService.ShowInfo("Tally is still not reachable, so nothing was sent. Open Tally, load your company, and try again.");
            return false;
        }

        private async Task DownloadExcelAsync(DraviViaDocument document, bool detectMissingEntries)
        {
            string savePath = PromptSaveLocation(document);

            // A cancelled save dialog ends here, before SetBusyState, so the outer finally never runs
            // for it.
            if (string.IsNullOrEmpty(savePath))
            {
                return;
            }

            // Defers HandleExpiredSessionAsync until after the inner catch blocks. Its await then
            // runs outside them but still inside the finally that clears the busy state.
            bool sessionExpired = false;

            try
            {
                try
                {
                    SetBusyState(true);
                    ShowImportStatus(document.DisplayFileName, "Downloading your Excel file…");

                    DraviViaDownload download = await DraviViaApiClient.DownloadExcelAsync(document.Id, detectMissingEntries);

                    // A null download, null content or zero bytes all count as empty. Nothing is
                    // written, so an existing file at savePath is left unchanged.
                    if (download == null || download.Content == null || download.Content.Length == 0)
                    {
                        ShowCanRetry("Dravivia returned an empty file for this document.", true);
                        return;
                    }

                    File.WriteAllBytes(savePath, download.Content);
                    ShowCanRetry("Saved to " + savePath, false);
                }
                catch (DraviViaSessionExpiredException)
                {
                    sessionExpired = true;
                }
                catch (DraviViaApiException ex)
                {
                    Logger.LogException(ex, "Unable to download the Dravivia document (SX dashboard v2)", LogLevel.Warning);
                    ShowCanRetry(ex.Message, true);
                }
                catch (Exception ex)
                {
                    // A file held open elsewhere gets its own message instead of the retry prompt.
                    // This return still passes through the outer finally.
                    if (FileAccessHelper.IsFileInUse(ex))
                    {
                        Logger.LogException(ex, "Excel file could not be saved because it is open in another program (SX dashboard v2)", LogLevel.Warning);
                        ClearImportStatus();
                        FileAccessHelper.ShowSaveFileInUseMessage(savePath);
                        return;
                    }

                    ShowCanRetry("Something went wrong while saving the Excel file.", true);
                    ErrorHandler.HandleError(ex, "", ErrorType.None);
                }

                if (sessionExpired)
                {
                    ClearImportStatus();
                    await HandleExpiredSessionAsync();
                }
            }
            finally
            {
                SetBusyState(false);
            }
        }

        private async Task SendStatementToTallyAsync(DataTable statementTable, DraviViaDocument document, BankRowRange rowRange)
        {
            try
            {
                // A null or empty table stops here, before the status is cleared or Tally is
                // contacted.
                if (statementTable == null || statementTable.Rows.Count == 0)
                {
                    ShowCanRetry("This statement has no rows to send to Tally.", true);
                    return;
                }

                ClearImportStatus();

                if (!await EnsureTallyReachableAsync())
                {
                    return;
                }

                // Sends the table only after Tally is confirmed reachable.
                ImportBankStatementToTally(statementTable, DraviViaImportHelper.BuildStatementFilePath(document), rowRange);
            }
            catch (Exception ex)
            {
                // This method sets no busy state, so errors only produce a retryable message and
                // go to ErrorHandler.
                ShowCanRetry("Something went wrong while preparing the statement for Tally.", true);
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }
    }
}
