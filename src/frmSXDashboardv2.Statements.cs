/*
 * Handles the statement side of the dashboard. A chosen file is uploaded, and any password, sheet
 * or page-credit question is settled before the conversion starts and is handed to a poll timer.
 * Converted statements in the grid can then be imported into the accounting program or saved as a
 * spreadsheet. The current session's user, page credits and spreadsheet allowance drive the header
 * pills, the buy button and RefreshViewState, which most UI changes here end with so the enabled
 * state of the controls is worked out again. Companies for the dropdown are read on a background
 * task and applied on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ExcelToTally
{
    // The Dravivia dashboard: sign in, send statements, watch them convert,
    // then import the finished files into Tally.
    public partial class frmSXDashboardv2 : BaseForm
    {
        /// <summary>
        /// GetStatusColor picks among the four status colors. Each pill has its own normal fore and
        /// back pair and shares the low-usage pair, which it switches to at 25 or less. The buy
        /// button has a normal set and a low set of back, fore, hover and pressed colors, chosen
        /// together in UpdateUploadIconState.
        /// </summary>
        private static readonly Color failedStatusColor = Color.FromArgb(220, 53, 69);
        private static readonly Color processingStatusColor = Color.FromArgb(217, 119, 6);
        private static readonly Color pendingStatusColor = Color.FromArgb(134, 142, 150);
        private static readonly Color readyStatusColor = Color.FromArgb(40, 167, 69);
        private static readonly Color usageLowForeColor = Color.FromArgb(176, 42, 55);
        private static readonly Color usageLowBackColor = Color.FromArgb(253, 236, 238);
        private static readonly Color creditPillForeColor = Color.FromArgb(29, 78, 216);
        private static readonly Color creditPillBackColor = Color.FromArgb(232, 240, 254);
        private static readonly Color excelPillForeColor = Color.FromArgb(21, 128, 61);
        private static readonly Color excelPillBackColor = Color.FromArgb(232, 245, 236);
        private static readonly Color buyCreditsBackColor = Color.FromArgb(37, 99, 235);
        private static readonly Color buyCreditsForeColor = Color.White;
        private static readonly Color buyCreditsHoverColor = Color.FromArgb(29, 78, 216);
        private static readonly Color buyCreditsPressedColor = Color.FromArgb(30, 64, 175);
        private static readonly Color buyCreditsLowBackColor = Color.FromArgb(220, 53, 69);
        private static readonly Color buyCreditsLowForeColor = Color.White;
        private static readonly Color buyCreditsLowHoverColor = Color.FromArgb(200, 35, 51);
        private static readonly Color buyCreditsLowPressedColor = Color.FromArgb(176, 42, 55);
        /// <summary>
        /// The connected color marks a reachable program; the muted color is shared by the checking
        /// and not-found states.
        /// </summary>
        private static readonly Color tallyConnectedStatusColor = Color.FromArgb(40, 167, 69);
        private static readonly Color tallyMutedStatusColor = Color.FromArgb(134, 142, 150);

        /// <summary>
        /// SetBusyState sets this, as it does around the spreadsheet save. IsUploadInProgress reads
        /// it together with uploadingFileName, so the save also blocks uploads and imports.
        /// </summary>
        private bool operationInProgress;
        /// <summary>
        /// Holds the full path of the file being uploaded, not its display name, because
        /// BeginUploadExperience receives the path in its fileName parameter. A non-empty value
        /// marks an upload in progress; CompleteUploadExperience clears it.
        /// </summary>
        private string uploadingFileName;
        /// <summary>
        /// True while the company dropdown is rebound, so OnCompanyChanged ignores the selection
        /// events that rebinding raises.
        /// </summary>
        private bool isReloadingCompanies;
        /// <summary>
        /// Mirrors the state last shown on the status line. OpenTallySettings does nothing while it
        /// is true; it is false during a check, so the wizard can still open then.
        /// </summary>
        private bool tallyConnected;

        /// <summary>
        /// Returns false when the upload needs no password, meaning nothing was done. Otherwise it
        /// returns true whether the file was resent with a password or the prompt was cancelled,
        /// and a blank or whitespace entry counts as cancelled.
        /// </summary>
        private async Task<bool> TryHandleBankDocumentResultAsync(DraviViaUploadResult uploadResult)
        {
            if (!uploadResult.RequiresPassword)
                return false;

            var password = RequestDocumentPassword(uploadResult);
            if (string.IsNullOrWhiteSpace(password))
                return true;

            // Sends the same source file again, with the password for its conversion.
            await UploadBankStatementAsync(uploadResult.SourcePath, DraviViaImportHelper.IsExcelFile(uploadResult.SourcePath), password);
            return true;
        }

        private string RequestDocumentPassword(DraviViaUploadResult uploadResult)
        {
            // Returns null, the same as a cancelled dialog, when no password is asked for.
            if (!uploadResult.RequiresPassword)
                return null;

            // The input is masked. Only OK returns the typed text; any other way of closing
            // returns null.
            using (var passwordDialog = new frmInputDialog(
                "Password Required",
                "This PDF is password protected. Enter the password to continue.",
                maskInput: true))
            {
                return passwordDialog.ShowDialog(this) == DialogResult.OK
                    ? passwordDialog.InputText
                    : null;
            }
        }

        /// <summary>
        /// Returns false only when the user cancels the sheet dialog. With a null list or zero or
        /// one sheet it returns true with a null index, so no sheet index is sent; for example,
        /// three sheets open the dialog and one sheet does not.
        /// </summary>
        private bool TryChooseSheet(
            DraviViaUploadResult uploadResult,
            out int? selectedSheetIndex)
        {
            // Set first so that every return path leaves the out value defined.
            selectedSheetIndex = null;

            var hasSheetChoice = uploadResult.Sheets != null && uploadResult.Sheets.Count > 1;
            if (!hasSheetChoice)
                return true;

            using (var sheetDialog = new frmSXSheetSelect(uploadResult.Sheets))
            {
                if (sheetDialog.ShowDialog(this) != DialogResult.OK)
                    return false;

                selectedSheetIndex = sheetDialog.SelectedSheetIndex;
                return true;
            }
        }

        /// <summary>
        /// Uploads a statement, settles what the upload asks for (a password, a sheet, page
        /// credits), starts its conversion and leaves the conversion to the polling timer. A
        /// password given on a retry goes to the conversion, as the upload only finds that the
        /// file needs one. Failures are shown under the drop zone.
        /// </summary>
        private async Task UploadBankStatementAsync(string filePath, bool isExcelFile, string password = null)
        {
            var fileName = System.IO.Path.GetFileName(filePath);
            SelectSourceForPath(filePath);
            // Passes the full path as the in-progress marker and the bare name for display. The
            // pulse timer starts here and is stopped in the finally block on every path, early
            // returns included.
            BeginUploadExperience(filePath, fileName);
            try
            {
                var uploadResult = await DraviViaApiClient.UploadAsync(filePath);
                // A null result counts as a failure with a generic message and no error code.
                if (uploadResult == null || !uploadResult.Success)
                {
                    ShowUploadError(uploadResult?.ErrorMessage ?? "Dravivia request failed. Please try again.", uploadResult?.ErrorCode);
                    return;
                }

                // Kept on the result so that the password retry can resend the same file.
                uploadResult.SourcePath = filePath;
                // Only the first attempt asks for a password. On the retry the password is
                // non-null, so this branch is skipped and the password goes to
                // StartConversionAsync. The nested upload runs its own begin and complete cycle,
                // and this call's finally then runs CompleteUploadExperience a second time on an
                // already stopped timer and cleared path.
                if (password == null && uploadResult.RequiresPassword)
                {
                    ClearImportStatus();
                    await TryHandleBankDocumentResultAsync(uploadResult);
                    return;
                }

                // Two gates run in order: the sheet choice, then the page-credit confirmation for
                // non-spreadsheet files only. Because of the short-circuit, a cancelled sheet
                // dialog never leads to the credit prompt, and spreadsheets never ask about
                // credits. Either refusal clears the status and returns without starting a
                // conversion.
                if (!TryChooseSheet(uploadResult, out var selectedSheetIndex)
                    || (!isExcelFile && !await ConfirmConversionCreditsAsync(uploadResult)))
                {
                    ClearImportStatus();
                    return;
                }

                // The conversion runs on the server and this method does not wait for it.
                // currentConversionId is set before the poll timer starts, and the timer carries
                // the conversion on from here.
                await DraviViaApiClient.StartConversionAsync(uploadResult.DocumentId, password, selectedSheetIndex);
                ShowImportStatus(fileName, "Converting your statement…");
                currentConversionId = uploadResult.DocumentId;
                conversionPollTimer.Start();
            }
            catch (DraviViaSessionExpiredException)
            {
                ClearImportStatus();
                await HandleExpiredSessionAsync();
            }
            catch (DraviViaApiException apiException)
            {
                Logger.LogException(apiException, "Unable to upload the statement to Dravivia (SX dashboard v2)", LogLevel.Warning);
                ShowUploadError(apiException.Message, apiException.ErrorCode);
            }
            catch (Exception exception)
            {
                Logger.LogException(exception, "Unable to upload the statement to Dravivia (SX dashboard v2)", LogLevel.Error);
                ShowCanRetry("Unable to reach Dravivia. Please check your internet connection and try again.", isError: true);
            }
            finally
            {
                CompleteUploadExperience();
            }
        }

        /// <summary>
        /// A used-up Excel allowance offers the purchase page; any other error is shown with the
        /// retry button.
        /// </summary>
        private void ShowUploadError(string message, string errorCode)
        {
            if (IsExcelAllowanceExhausted(errorCode))
            {
                ClearImportStatus();
                // The server's capability message is preferred over the fixed text, the same way
                // EnsureExcelUploadAllowed chooses it.
                ExplainConversionBudgetAndOfferPurchase(BuildExcelCapacityMessage(), "Out of Excel file conversions");
                return;
            }

            ShowCanRetry(message, isError: true);
        }

        /// <summary>
        /// Moves the upload bar on while the file is sent; it stops short of full, as the upload's
        /// length is not known.
        /// </summary>
        private void progressPulse_Tick(object sender, EventArgs e)
        {
            // Starting from 0, each tick adds 5 (0, 5, … 85, 90). At 90 the check fails, so the
            // bar holds there until the upload ends, after 18 ticks.
            if (progressBarImport.Value < 90)
                ShowProcessingProgress(progressBarImport.Value + 5);
        }

        /// <summary>
        /// The path is stored before RefreshViewState runs, so IsUploadInProgress already reports
        /// true and browsing, the drop zone and the import buttons are disabled.
        /// </summary>
        private void BeginUploadExperience(string fileName, string displayName)
        {
            this.uploadingFileName = fileName;
            ShowImportStatus(displayName, "Reading your statement…");
            ShowProcessingProgress(0);
            progressPulse.Start();
            RefreshViewState();
        }

        // Restores the normal upload controls once a statement finishes.
        private void CompleteUploadExperience()
        {
            this.progressPulse.Stop();
            this.uploadingFileName = null;
            RefreshViewState();
        }

        private bool IsUploadInProgress()
        {
            // Either the busy flag or a non-empty upload path counts, so an upload and a save each
            // lock the same controls.
            return this.operationInProgress || !string.IsNullOrEmpty(this.uploadingFileName);
        }

        // Imports a bank statement file into Tally.
        private void ImportBankFileToTally(string filePath, BankRowRange rowRange)
        {
            try
            {
                // Import returns whether the statement went in, and false leaves the screen
                // unchanged. Exceptions go to the shared error handler instead of the status line.
                HandleImportResult(BankImportHelper.Import(string.Empty, filePath, rowRange, this));
            }
            catch (Exception exception)
            {
                ErrorHandler.HandleError(exception, "", ErrorType.None);
            }
        }

        // Imports already loaded statement rows into Tally.
        private void ImportBankStatementToTally(DataTable statementTable, string fileName, BankRowRange rowRange)
        {
            try
            {
                // Same as ImportBankFileToTally, but with rows already in memory, so no file is
                // read.
                HandleImportResult(BankImportHelper.Import(string.Empty, statementTable, fileName, rowRange, this));
            }
            catch (Exception exception)
            {
                ErrorHandler.HandleError(exception, "", ErrorType.None);
            }
        }

        private void HandleImportResult(bool imported)
        {
            // A false result means nothing was imported, so there is no success message and no
            // refresh.
            if (!imported)
                return;

            ShowImportSucceeded();
            RefreshAfterImport();
        }

        private void ShowImportSucceeded()
        {
            ShowCanRetry("The statement was sent to Tally.", isError: false);
        }

        /// <summary>
        /// An import changes the pending work, the import history and the statement's status on
        /// the server, so all three are read again.
        /// </summary>
        private void RefreshAfterImport()
        {
            UpdatePendingWorkCount();
            UpdateRecentImportCount();
            // Started without being awaited, so this method returns before the list is reloaded.
            RefreshDashboardAsync();
        }

        /// <summary>
        /// Loads the selected statement in its original order and opens it in the custom import
        /// dialog. A failed load has already been reported when the table comes back null.
        /// </summary>
        private async Task OpenCustomStatementImportAsync()
        {
            var document = GetSelectedDocument();
            if (document == null)
                return;

            try
            {
                var statementTable = await LoadStatementForSuspenseClearAsync(document);
                if (statementTable == null)
                    return;

                // The status is cleared before the modal import dialog opens, and the whole
                // statement is offered because the range is All.
                ClearImportStatus();
                await ImportDraviViaStatementToTallyAsync(document, statementTable, BankRowRange.All);
            }
            catch (Exception exception)
            {
                // The status is cleared on failure too, so no loading message stays behind.
                ClearImportStatus();
                ErrorHandler.HandleError(exception, "", ErrorType.None);
            }
        }

        private void RenderDocumentList(DraviViaDocumentPage result, int requestedPage)
        {
            UpdateSessionHeader();

            // With a null result the header has still been updated above, and the existing rows
            // and paging are kept.
            if (result == null)
            {
                RefreshViewState();
                return;
            }

            // A null item list becomes empty, which shows the empty-state label.
            this._documents = result.Items ?? new List<DraviViaDocument>();
            // A page number of 0 or less falls back to the page that was requested, and TotalPages
            // is raised to at least 1. For example, Page 2, TotalPages 5 and TotalCount 48 read
            // "Page 2 of 5 · 48 documents".
            this._currentPage = result.Page > 0 ? result.Page : requestedPage;
            this._totalPages = Math.Max(result.TotalPages, 1);

            RenderDocumentRows();
            lblPageInfo.Text = $"Page {this._currentPage} of {this._totalPages} · {result.TotalCount} documents";
        }

        private void RenderDocumentRows()
        {
            // Rows are rebuilt from _documents each time. The id is kept in its own cell so that
            // GetSelectedDocument and SelectRow can read it back; the date uses day, short month,
            // year and 24-hour time.
            dgvStatements.Rows.Clear();

            foreach (var document in this._documents)
            {
                var rowIndex = dgvStatements.Rows.Add(
                    document.Id,
                    document.DisplayFileName,
                    document.FileTypeLabel,
                    document.DisplayStatus,
                    document.DisplaySize,
                    document.CreatedAt.ToString("dd MMM yyyy · HH:mm"),
                    document.PageCount);

                // Only the status cell is colored.
                dgvStatements.Rows[rowIndex].Cells[colStatus.Index].Style.ForeColor = GetStatusColor(document);
            }

            // Visibility is set before the first row is selected, and selecting ends with
            // RefreshViewState so the buttons follow the new row.
            ApplyDocumentListVisibility();
            SelectFirstDocumentIfAny();
        }

        private void ApplyDocumentListVisibility()
        {
            var hasDocuments = dgvStatements.Rows.Count > 0;
            dgvStatements.Visible = hasDocuments;
            lblNoStatements.Visible = !hasDocuments;
            // The empty text depends on sign-in, so a signed-out user is told to sign in rather
            // than to upload.
            lblNoStatements.Text = DraviViaSession.Current.IsAuthenticated
                ? "Upload a bank statement on the left to get started."
                : "Sign in to Dravivia to see your statements.";
        }

        private void SelectFirstDocumentIfAny()
        {
            if (dgvStatements.Rows.Count == 0)
            {
                RefreshViewState();
                return;
            }

            // Both the selection and the current cell are set, because GetSelectedDocument reads
            // CurrentRow, which follows CurrentCell.
            dgvStatements.Rows[0].Selected = true;
            dgvStatements.CurrentCell = dgvStatements.Rows[0].Cells[colFileName.Index];
            RefreshViewState();
        }

        private Color GetStatusColor(DraviViaDocument document)
        {
            // The order settles overlaps: a failed document shows as failed even if it also
            // reports still processing, and ready applies only after the other checks pass.
            if (DraviViaDocumentStatus.HasFailed(document.Status))
                return failedStatusColor;
            if (document.IsStillProcessing)
                return processingStatusColor;
            if (!document.IsReadyToImport)
                return pendingStatusColor;

            return readyStatusColor;
        }

        // Updates the header with the signed-in email and identifier.
        private void UpdateSessionHeader()
        {
            // No user means signed out, so the list, header and pills are reset instead.
            var user = DraviViaSession.Current.User;
            if (user == null)
            {
                ClearSessionHeader();
                return;
            }

            lblAccount.Text = "Signed in as " + user.Email;
            btnSignOut.Text = "Sign out";
            ShowUploadUserVisual(user);
            ShowHeaderPageCredits();
            ShowHeaderExcelCapability();
            // Counts as low when either budget, page credits or spreadsheet files, is at 25 or
            // fewer.
            UpdateUploadIconState(IsUsageLow());
            RefreshViewState();
        }

        // Shows the business user's simple number alongside the other usage pills.
        private void ShowUploadUserVisual(DraviViaUser user)
        {
            // A zero or negative number hides the pill instead of showing "User ID 0".
            if (user.UserNumber <= 0)
            {
                lblUserId.Visible = false;
                return;
            }

            lblUserId.Text = "User ID " + user.UserNumber.ToString();
            lblUserId.Visible = true;
        }

        // Shows the page credit balance pill.
        private void ShowHeaderPageCredits()
        {
            var pageCredits = DraviViaSession.Current.Credits;
            // An unknown balance hides the pill, while HasCredits treats the same unknown balance
            // as having credits.
            if (pageCredits == null)
            {
                lblCreditBalance.Visible = false;
                return;
            }

            var isLow = IsCreditBalanceLow();
            // The singular is used only for exactly 1: 1 gives "◆ 1 page credit" and 0 gives "◆ 0
            // page credits".
            lblCreditBalance.Text = pageCredits.AvailablePages == 1
                ? "◆ 1 page credit"
                : $"◆ {pageCredits.AvailablePages} page credits";
            // 25 or fewer uses the low pair and 26 uses the normal one.
            lblCreditBalance.ForeColor = isLow
                ? usageLowForeColor
                : creditPillForeColor;
            lblCreditBalance.BackColor = isLow
                ? usageLowBackColor
                : creditPillBackColor;
            lblCreditBalance.Visible = true;
        }

        // True when either the page credits or the Excel allowance is running low.
        private bool IsUsageLow()
        {
            return IsCreditBalanceLow() || IsExcelAllowanceLow();
        }

        private bool IsCreditBalanceLow()
        {
            var pageCredits = DraviViaSession.Current.Credits;
            // A null balance is never low; 25 counts as low and 26 does not.
            return pageCredits != null && pageCredits.AvailablePages <= 25;
        }

        private bool IsExcelAllowanceLow()
        {
            var capability = DraviViaSession.Current.ExcelCapability;
            // An unlimited plan is never low whatever RemainingFiles holds, and a null capability
            // is not low either.
            return capability != null
                && !capability.HasUnlimitedFiles
                && capability.RemainingFiles <= 25;
        }

        private void ShowHeaderExcelCapability()
        {
            var capability = DraviViaSession.Current.ExcelCapability;
            if (capability == null)
            {
                lblExcelCapability.Visible = false;
                return;
            }

            var isLow = IsExcelAllowanceLow();
            lblExcelCapability.Text = FormatExcelCapability(capability);
            lblExcelCapability.ForeColor = isLow
                ? usageLowForeColor
                : excelPillForeColor;
            lblExcelCapability.BackColor = isLow
                ? usageLowBackColor
                : excelPillBackColor;
            lblExcelCapability.Visible = true;
        }

        // Describes the Excel allowance as unlimited or as the number of files left.
        private string FormatExcelCapability(DraviViaExcelCapability capability)
        {
            // Unlimited is checked first so its count is never shown; exactly 1 file reads in the
            // singular.
            if (capability.HasUnlimitedFiles)
                return "▦ Excel unlimited";

            return capability.RemainingFiles == 1
                ? "▦ 1 Excel file"
                : $"▦ {capability.RemainingFiles} Excel files";
        }

        // Styles the buy-credits button by whether usage is running low and shows it.
        private void UpdateUploadIconState(bool usageLow)
        {
            // The resting, hover and pressed colors switch together so the button keeps one
            // palette across mouse states. Each header update makes it visible.
            btnBuyCredits.BackColor = usageLow
                ? buyCreditsLowBackColor
                : buyCreditsBackColor;
            btnBuyCredits.ForeColor = usageLow ? buyCreditsLowForeColor : buyCreditsForeColor;
            btnBuyCredits.FlatAppearance.MouseOverBackColor = usageLow
                ? buyCreditsLowHoverColor
                : buyCreditsHoverColor;
            btnBuyCredits.FlatAppearance.MouseDownBackColor = usageLow
                ? buyCreditsLowPressedColor
                : buyCreditsPressedColor;
            btnBuyCredits.Visible = true;
        }

        private void HideUploadIdPill()
        {
            // Hides all three pills and the buy button together, as the signed-out header shows
            // none of them.
            this.lblUserId.Visible = false;
            this.lblCreditBalance.Visible = false;
            this.lblExcelCapability.Visible = false;
            this.btnBuyCredits.Visible = false;
        }

        // True when page credits remain or the balance is not known.
        private bool HasCredits()
        {
            var pageCredits = DraviViaSession.Current.Credits;
            // Null means the balance is unknown, and uploads are not blocked on it; a balance of 0
            // or less returns false.
            return pageCredits == null || pageCredits.AvailablePages > 0;
        }

        // Allows uploads only for unrestricted plans or capabilities with remaining uses.
        private bool HasExcelCapacity()
        {
            var capability = DraviViaSession.Current.ExcelCapability;
            // Same rule as HasCredits: an unknown capability counts as capacity left.
            return capability == null || capability.HasFilesLeft;
        }

        // Keeps the usable statement view closed only when both budgets are unavailable.
        private bool HasNoStatementAccess()
        {
            // A signed-out user never counts as having no access, so browsing stays enabled.
            // Access is lost only when a signed-in user has both budgets reported as used up.
            return DraviViaSession.Current.IsAuthenticated
                && !HasCredits()
                && !HasExcelCapacity();
        }

        // Uses plan or credit balances to gate new conversions.
        private bool EnsureStatementConversionAllowed(bool isExcelUpload)
        {
            // Spreadsheets are gated by the file allowance and other files by page credits;
            // neither path checks the other budget.
            return isExcelUpload ? EnsureExcelUploadAllowed() : EnsureCreditsAvailable();
        }

        // Shows an out-of-credits popup and offers to open the purchase page.
        private bool EnsureCreditsAvailable()
        {
            if (HasCredits())
                return true;

            // The purchase offer returns false whichever button is pressed, so a spent balance
            // blocks this conversion even after the purchase page opens.
            return ExplainConversionBudgetAndOfferPurchase(
                "You have no page credits left, so Dravivia cannot convert PDF statements."
                + Environment.NewLine + Environment.NewLine
                + "Buy page credits to convert new statements and to work with the statements you have already converted.",
                "Out of page credits");
        }

        // Shows an out-of-Excel-conversions popup and offers to open the purchase page.
        private bool EnsureExcelUploadAllowed()
        {
            if (HasExcelCapacity())
                return true;

            return ExplainConversionBudgetAndOfferPurchase(
                BuildExcelCapacityMessage(),
                "Out of Excel file conversions");
        }

        // Uses the server's Excel capability message when there is one.
        private string BuildExcelCapacityMessage()
        {
            var capability = DraviViaSession.Current.ExcelCapability;
            // Falls back to the fixed text when there is no capability or its message is blank.
            if (capability == null || string.IsNullOrWhiteSpace(capability.Message))
                return "You have used all the Excel file conversions on your plan.";

            return capability.Message;
        }

        // Offers the purchase page when a conversion budget cannot be used.
        private bool ExplainConversionBudgetAndOfferPurchase(string message, string title)
        {
            var response = MessageBox.Show(
                message + Environment.NewLine + Environment.NewLine + "Would you like to buy more credits now?",
                title,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning);

            // Yes opens the purchase page through ProcessManager; No just closes the box.
            if (response == DialogResult.Yes)
                ProcessManager.StartProcess("https://app.statement-portal.example/app/purchase");

            return false;
        }

        private void OnBuyCreditsClick(object sender, EventArgs e)
        {
            ProcessManager.StartProcess("https://app.statement-portal.example/app/purchase");
        }

        private void OnHelpVideoLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProcessManager.StartProcess("https://www.youtube.com/watch?v=EX3TWuAS4BI");
        }

        // Clears the signed-in user details from the header and usage pills.
        private void ClearSessionHeader()
        {
            this._documents = new List<DraviViaDocument>();
            this._currentPage = 1;
            this._totalPages = 1;
            dgvStatements.Rows.Clear();
            lblAccount.Text = "Sign in to see your converted statements";
            lblPageInfo.Text = string.Empty;
            btnSignOut.Text = "Sign in";
            HideUploadIdPill();
            ApplyDocumentListVisibility();
            RefreshViewState();
        }

        /// <summary>
        /// Rebuilds the enabled state of each statement control from the current state, so callers
        /// change state and then call this.
        /// </summary>
        private void RefreshViewState()
        {
            var uploadRunning = IsUploadInProgress();
            var hasSession = DraviViaSession.Current.IsAuthenticated;
            var noStatementAccess = HasNoStatementAccess();
            var canUseStatements = hasSession && !noStatementAccess;
            var selectedDocument = GetSelectedDocument();

            // Browsing and the drop zone stay enabled when signed out, since noStatementAccess is
            // false without a session. The refresh button needs a session.
            btnBrowse.Enabled = !uploadRunning && !noStatementAccess;
            cardDropZone.Enabled = !uploadRunning && !noStatementAccess;
            btnRefreshStatements.Enabled = !uploadRunning && hasSession;
            dgvStatements.Enabled = canUseStatements;
            // With _currentPage 1 and _totalPages 3, Previous is off and Next is on; on page 3 it
            // is the reverse.
            btnPrevPage.Enabled = canUseStatements && this._currentPage > 1;
            btnNextPage.Enabled = canUseStatements && this._currentPage < this._totalPages;

            // Both import buttons need no upload or save running, usable access, a selected row
            // whose id is in _documents, and a document that is ready to import.
            var canImportStatement = !uploadRunning
                && canUseStatements
                && selectedDocument != null
                && selectedDocument.IsReadyToImport;
            btnImportSelected.Enabled = canImportStatement;
            btnCustomImport.Enabled = canImportStatement;

            this.lblPickOrDrop.Text = GetUploadHintText();
        }

        private string GetUploadHintText()
        {
            // "&&" shows as one ampersand, because the label treats a single one as a mnemonic
            // marker.
            if (!DraviViaSession.Current.IsAuthenticated)
                return "Drag && drop your bank statement here";

            // Signed out or with page credits, the normal hint shows. With credits spent but files
            // left the spreadsheet hint shows, and with both spent the purchase hint shows.
            if (HasCredits())
                return "Drag && drop your bank statement here";

            if (HasExcelCapacity())
                return "No page credits left — you can still upload Excel sheets";

            return "No credits left — buy credits to continue";
        }

        private bool SignInIfRequired()
        {
            if (DraviViaSession.Current.IsAuthenticated)
                return true;

            DialogService.ShowInfo("Please sign in to Dravivia before uploading a statement.");
            return false;
        }

        private DraviViaDocument GetSelectedDocument()
        {
            // No current row, or a header index, gives null.
            if (dgvStatements.CurrentRow == null || dgvStatements.CurrentRow.Index < 0)
                return null;

            // The grid holds only the id and the document comes from _documents, so an id missing
            // from the current page gives null.
            return FindDocumentById(dgvStatements.CurrentRow.Cells[colDocumentId.Index].Value?.ToString());
        }

        private DraviViaDocument FindDocumentById(string documentId)
        {
            // Uses an exact, case-sensitive match, and the first match wins if ids repeat.
            return this._documents.FirstOrDefault(document => document.Id == documentId);
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            RefreshViewState();
        }

        private void SelectRow(string documentId)
        {
            // Finds the row by its stored id; if none matches, the selection and the controls are
            // left unchanged.
            foreach (DataGridViewRow row in dgvStatements.Rows)
            {
                if (row.Cells[colDocumentId.Index].Value?.ToString() != documentId)
                    continue;

                row.Selected = true;
                dgvStatements.CurrentCell = row.Cells[colFileName.Index];
                RefreshViewState();
                return;
            }
        }

        private void OnDocumentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header double-clicks (row -1) are ignored, and the import button's enabled state is
            // the gate, so a double-click obeys the same rules as the button.
            if (e.RowIndex < 0 || !btnImportSelected.Enabled)
                return;

            OnImportSorted(sender, EventArgs.Empty);
        }

        // Imports the selected statement.
        private async void OnImportSorted(object sender, EventArgs e)
        {
            await ShowDocumentAsync(GetSelectedDocument());
        }

        // Opens the custom mapping dialog for one converted statement.
        private async void OnCustomImportClick(object sender, EventArgs e)
        {
            await OpenCustomStatementImportAsync();
        }

        // Saves a converted statement as an Excel file at the chosen location.
        private void SaveSavedBankImportToExcel(DraviViaDocument document, DataTable dataTable, DataTable meta)
        {
            // A cancelled dialog returns before the busy state is set, so there is nothing to
            // reset.
            var savePath = PromptSaveLocation(document);
            if (string.IsNullOrEmpty(savePath))
            {
                return;
            }

            try
            {
                // The busy state blocks uploads and imports during the write, and finally resets
                // it on every path after this point.
                SetBusyState(true);
                ShowImportStatus(document.DisplayFileName, "Saving your sorted Excel file…");
                DraviViaBankWorkbookWriter.Write(dataTable, meta, savePath);
                ShowCanRetry("Saved to " + savePath, isError: false);
            }
            catch (Exception exception)
            {
                // A file held open by another program is logged as a warning and gets its own
                // message, and the status is cleared instead of showing the generic retry error.
                if (FileAccessHelper.IsFileInUse(exception))
                {
                    Logger.LogException(
                        exception,
                        "Excel file could not be saved because it is open in another program (SX dashboard v2)",
                        LogLevel.Warning);
                    ClearImportStatus();
                    FileAccessHelper.ShowSaveFileInUseMessage(savePath);
                    return;
                }

                // Other failures show the retry message and then go to the shared error handler.
                ShowCanRetry("Something went wrong while saving the Excel file.", isError: true);
                ErrorHandler.HandleError(exception, "", ErrorType.None);
            }
            finally
            {
                SetBusyState(false);
            }
        }

        // Asks the user where to save the converted Excel file.
        private string PromptSaveLocation(DraviViaDocument document)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "Excel Files|*.xlsx";
                dialog.Title = "Save the converted Excel file";
                // The default name keeps the displayed name and swaps its extension, so
                // "march.pdf" becomes "march.xlsx".
                dialog.FileName = System.IO.Path.GetFileNameWithoutExtension(document.DisplayFileName) + ".xlsx";
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }

        // Imports a converted statement into Tally.
        private async Task ImportDraviViaStatementToTallyAsync(DraviViaDocument document, DataTable statementTable, BankRowRange rowRange)
        {
            try
            {
                using (var dialog = new frmImportDocData(
                    document.DisplayFileName,
                    document.Id,
                    statementTable,
                    rowRange,
                    document.DisplayHasMissingEntries))
                {
                    // Cancelling the mapping dialog ends here with nothing sent.
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }

                    // The send is awaited inside the using block, so the dialog is disposed only
                    // after the send finishes. Only the first table of the mapped set is sent.
                    await SendStatementToTallyAsync(dialog.GetMappedDataSet().Tables[0], document, rowRange);
                }
            }
            catch (Exception exception)
            {
                ErrorHandler.HandleError(exception, "", ErrorType.None);
            }
        }

        // Marks the form busy, shows the wait cursor and refreshes the controls.
        private void SetBusyState(bool busy)
        {
            // The flag is set before RefreshViewState so the controls see the new state; the wait
            // cursor covers the whole form.
            this.operationInProgress = busy;
            this.Cursor = busy ? Cursors.WaitCursor : Cursors.Default;
            RefreshViewState();
        }

        // Loads the companies currently available in Tally for the selected company dropdown.
        private void PopulateCompaniesAsync()
        {
            // Runs on the UI thread before the background read, so the status line shows checking
            // at once and tallyConnected stays false until the result arrives.
            SetTallyConnectionChecking();

            // The read runs on a thread-pool thread and is not awaited, so this method returns at
            // once.
            Task.Run(() => ReloadCompanies());
        }

        // Reads the Tally companies and hands them to the dropdown on the UI thread.
        private void ReloadCompanies()
        {
            var companies = LoadTallyCompaniesSafely();
            // The list is built off the UI thread, and only applying it to the dropdown and status
            // line is marshalled back, since controls must be changed on their own thread.
            ControlExtensions.SafeInvoke(this, () => ApplyCompanyList(companies));
        }

        private static List<Company> LoadTallyCompaniesSafely()
        {
            try
            {
                // Any failure becomes an empty list, which ApplyCompanyList reads as not
                // connected.
                return TallyConnectionManager.GetCompaniesFromAllTallyInstances(true);
            }
            catch (Exception exception)
            {
                Logger.LogException(exception, "Error loading Tally companies (SX dashboard v2)", LogLevel.Error);
                return new List<Company>();
            }
        }

        // Asks whether to open the Tally connection wizard when Tally cannot be reached.
        private bool ConfirmOpenTallyWizard()
        {
            // Only Yes returns true; No or closing the box returns false.
            return MessageBox.Show(
                "Excel To Tally could not reach Tally on this computer, so this statement cannot be sent."
                + Environment.NewLine + Environment.NewLine
                + "Please open Tally and load your company, then try again."
                + Environment.NewLine + Environment.NewLine
                + "Would you like to open the Tally connection wizard now?",
                "Tally not connected",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning) == DialogResult.Yes;
        }

        // Shows the previously selected company in the dropdown before Tally has answered.
        private void ShowSavedCompany()
        {
            var savedCompany = AppInfo.CurrentSelection.Company;
            // No saved company, or one without a name, leaves the dropdown untouched.
            if (savedCompany == null || string.IsNullOrEmpty(savedCompany.Name))
            {
                return;
            }

            // Binds a one-item list so the saved company shows until the real list replaces it.
            BindCompanies(new List<Company> { savedCompany });
        }

        // Replaces the company dropdown contents on the UI thread with the Tally companies.
        private void ApplyCompanyList(List<Company> companies)
        {
            // An empty list means the program could not be reached, so the dropdown is cleared and
            // the status shows not found.
            if (companies.Count == 0)
            {
                ClearCompanySelection();
                UpdateTallyConnectionStatus(isConnected: false);
                return;
            }

            BindCompanies(companies);
            UpdateTallyConnectionStatus(isConnected: true);
        }

        // Binds the Tally companies to the dropdown and syncs the current selection.
        private void BindCompanies(List<Company> companies)
        {
            // Read before rebinding so the previous choice can be looked up in the new list.
            var selectedCompany = AppInfo.CurrentSelection.Company;

            // The flag wraps only the DataSource and DisplayMember changes and is cleared before
            // SelectMatchingCompany, so the chosen item is stored afterwards.
            this.isReloadingCompanies = true;
            cmbSalesCompanyname.DataSource = companies;
            cmbSalesCompanyname.DisplayMember = "Name";
            this.isReloadingCompanies = false;

            SelectMatchingCompany(companies, selectedCompany);
        }

        // Clears the Tally companies dropdown.
        private void ClearCompanySelection()
        {
            this.isReloadingCompanies = true;
            cmbSalesCompanyname.DataSource = null;
            this.isReloadingCompanies = false;
        }

        // Resolves the company to show and selects it in the dropdown, falling back to the first one.
        private void SelectMatchingCompany(List<Company> companies, Company selectedCompany)
        {
            // Matches by exact name: a saved name found in the new list is reselected, otherwise
            // the first company is shown. The list must not be empty, because index 0 is read.
            var selectedName = selectedCompany == null ? null : selectedCompany.Name;

            var matchingCompany = string.IsNullOrEmpty(selectedName)
                ? null
                : companies.FirstOrDefault(company => company.Name == selectedName);

            cmbSalesCompanyname.SelectedItem = matchingCompany ?? companies[0];
            // Stores whichever company ends up selected, so the stored choice follows the fallback
            // to the first company.
            SyncSelectedCompany();
        }

        // Stores the dropdown's selected company as the current application selection.
        private void SyncSelectedCompany()
        {
            // A cleared or unbound dropdown has no company selected, and the stored selection is
            // left as it was.
            var selectedCompany = cmbSalesCompanyname.SelectedItem as Company;
            if (selectedCompany == null)
            {
                return;
            }

            AppInfo.CurrentSelection.Company = selectedCompany;
            Logger.LogCurrentSelection(AppInfo.CurrentSelection);
        }

        // Opens the Tally connection wizard — from Settings, or by clicking "Tally not connected".
        private void OpenTallySettings(object sender, EventArgs e)
        {
            try
            {
                // While connected, a click on the status line or Settings does nothing; the wizard
                // opens only while not connected or still checking.
                if (tallyConnected)
                    return;

                // OK from the wizard reloads the companies; any other result leaves the status as
                // it is.
                var result = frmTallyConnectionWizard.ShowDialogSingleton();
                if (result == DialogResult.OK)
                {
                    PopulateCompaniesAsync();
                }
            }
            catch (Exception exception)
            {
                Logger.LogException(exception, "Error opening the Tally connection wizard (SX dashboard v2)", LogLevel.Error);
            }
        }

        // Shows a "checking" state on the Tally status line while Tally is being reached again.
        private void SetTallyConnectionChecking()
        {
            // Marks the connection unknown and drops the hand cursor, yet a click can still open
            // the wizard during the check because the flag is false.
            tallyConnected = false;
            lblTallyStatus.ForeColor = tallyMutedStatusColor;
            lblTallyStatus.Text = "● Checking Tally…";
            lblTallyStatus.Cursor = Cursors.Default;
        }

        // Refreshes the Tally connection status line. When disconnected the line opens the
        // connection wizard, so it shows a hand cursor.
        private void UpdateTallyConnectionStatus(bool isConnected)
        {
            // Stores the state that OpenTallySettings checks, then sets the color, text and cursor
            // to match.
            tallyConnected = isConnected;

            lblTallyStatus.ForeColor = isConnected
                ? tallyConnectedStatusColor
                : tallyMutedStatusColor;
            lblTallyStatus.Text = isConnected
                ? "● Tally connected"
                : "● Tally not found — Connect";
            lblTallyStatus.Cursor = isConnected ? Cursors.Default : Cursors.Hand;
        }

        // Remembers the company the user picked from the dropdown so imports go to the right company.
        private void OnCompanyChanged(object sender, EventArgs e)
        {
            // Skips the events raised while the dropdown is being rebound.
            if (this.isReloadingCompanies)
                return;

            try
            {
                SyncSelectedCompany();
            }
            catch (Exception exception)
            {
                Logger.LogException(exception, "Error changing selected company (SX dashboard v2)", LogLevel.Error);
            }
        }

        private void OnRefreshClick(object sender, EventArgs e)
        {
            RefreshPreview();
        }

        // Opens the Dravivia website.
        private void OnVisitDraviviaLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProcessManager.StartProcess("https://www.statement-portal.example");
        }

        // Opens WhatsApp Web pre-filled to support a query about the software.
        private void OnWhatsAppHelpClick(object sender, EventArgs e)
        {
            try
            {
                // Opens a pre-filled chat link through the shell; any failure goes to the shared
                // error handler.
                Process.Start("https://api.whatsapp.com/send?phone=+910000000000&text=Hi, Please support me a query in Excel To tally Software.");
            }
            catch (Exception exception)
            {
                ErrorHandler.HandleError(exception, "", ErrorType.None);
            }
        }

        // Opens the demo videos of the software tutorials.
        private void OnDemoVideoClick(object sender, EventArgs e)
        {
            try
            {
                // Shown modally, so the dashboard waits until the tutorials window closes.
                var onlineForm = new frmVideoTutorials();
                onlineForm.ShowDialog();
            }
            catch (Exception exception)
            {
                ErrorHandler.HandleError(exception, "", ErrorType.None);
            }
        }
    }
}
