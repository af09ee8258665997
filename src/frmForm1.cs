/*
 * Collects Payment and Receipt vouchers typed by hand into a DataTable bound to the grid, fills
 * the voucher and ledger pickers from Tally, and sends the list to Tally. On load the form checks
 * the licence, builds the table and starts a background fetch of names from Tally. Add validates
 * the fields, appends a row, adds hand-typed ledgers to the shared suggestion list, clears fields
 * whose keep box is unticked and moves the cursor. Export runs ledger validation over the whole
 * table, may open a ledger creation dialog, then pushes Payment and Receipt rows as separate
 * batches and removes them from the list. UpdateEntryCount keeps the count label and the close
 * confirmation in step with the table after every change.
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
    /// <summary>
    /// A direct-entry form that creates Payment and Receipt vouchers straight in Tally without a
    /// spreadsheet in between: the user types vouchers into a list, then exports the list to Tally.
    /// </summary>
    public partial class frmForm1 : BaseForm
    {
        #region Constants and fields
        private static readonly Color MutedTextColor = Color.FromArgb(108, 117, 125);
        private static readonly Color SuccessTextColor = Color.FromArgb(40, 167, 69);
        private static readonly Color ErrorTextColor = Color.FromArgb(220, 53, 69);

        /// <summary>
        /// Created by InitializeDataTable and null until then. Its column names must match the
        /// DataPropertyName of each grid column in the designer and the column names used by the
        /// Select filters in ExportEntries.
        /// </summary>
        private DataTable entryTable;
        /// <summary>
        /// One list shared by the debit and credit pickers. A Tally load replaces it, and
        /// AddTypedLedgersToSuggestions appends to it.
        /// </summary>
        private List<string> ledgerSuggestions;
        #endregion

        #region Construction
        public frmForm1()
        {
            InitializeComponent();
            // Starts empty so AddTypedLedgersToSuggestions works even when the Tally load has
            // failed or not yet finished.
            ledgerSuggestions = new List<string>();
        }

        private async void frmForm1_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = Properties.Resources.icon;
                DisableOperationsForTrail();
                // Must come before UpdateEntryCount, which reads entryTable.Rows and would hit a
                // null table otherwise.
                InitializeDataTable();
                UpdateEntryCount();
                // Awaited last, so the form is already usable with an empty list while names are
                // fetched.
                await LoadVoucherTypesAndLedgersAsync();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Locks the export when the licence does not allow it, and shows the reason under the list.
        /// </summary>
        private void DisableOperationsForTrail()
        {
            // When export is allowed nothing changes; otherwise the export button is disabled and
            // the backup note is replaced by the lock message.
            if (ValidationManager.IsSmartEntriesExportAllowed())
                return;

            btnExport.Enabled = false;
            lblBackupNote.Text = ValidationManager.SmartEntriesLockedMessage();
        }
        #endregion

        #region Tally connect
        /// <summary>
        /// Fetches voucher types and ledgers from Tally once the form is visible, and fills the
        /// voucher / debit / credit pickers. A failure leaves the pickers accepting any value typed
        /// by hand, and shows a hint in the status label.
        /// </summary>
        private async Task LoadVoucherTypesAndLedgersAsync()
        {
            // Disabled for the whole load so a second click cannot start an overlapping fetch; the
            // finally block turns it back on.
            btnReload.Enabled = false;
            ShowTallyStatus("Loading voucher types and ledgers from Tally...", MutedTextColor);

            try
            {
                // Runs off the UI thread so the form stays responsive. The two fetches run one
                // after the other, each with its own manager, and after each await execution
                // resumes on the UI thread.
                List<string> voucherTypes = await Task.Run(() => ConvertTallyItemsToNames(new PullTallyDataManager(600000).GetVoucherTypes()));
                List<string> ledgers = await Task.Run(() => ConvertTallyItemsToNames(new PullTallyDataManager(600000).GetLedgers()));

                // The form may have been closed during the awaits; touching its controls after
                // disposal would throw.
                if (IsDisposed)
                    return;

                // Replaces the list outright, so ledgers typed by hand and added after an earlier
                // load are dropped from the suggestions.
                ledgerSuggestions = ledgers;
                BindNameList(cmbVoucher, voucherTypes);
                BindNameList(cmbDebit, ledgerSuggestions);
                BindNameList(cmbCredit, ledgerSuggestions);
                ShowTallyLoaded(voucherTypes.Count, ledgerSuggestions.Count);
            }
            catch (Exception ex)
            {
                // The label shows what the user should do, while the exception message goes into
                // the tooltip.
                Logger.LogException(ex, "Failed to load voucher types and ledgers from Tally for Direct To Tally", LogLevel.Warning);
                if (!IsDisposed)
                    ShowTallyStatus("Could not reach Tally. Open Tally with your company, then click Reload from Tally.",
                        ErrorTextColor, ex.Message);
            }
            finally
            {
                if (!IsDisposed)
                    btnReload.Enabled = true;
            }
        }

        /// <summary>
        /// Names from a Tally fetch without blanks, de-duplicated case-insensitively so the dropdown
        /// shows no repeats. First spelling wins, and the list is ordered for easy scanning.
        /// </summary>
        private static List<string> ConvertTallyItemsToNames(List<TallyItem> items)
        {
            // Example: names "Cash", "", "cash", "Bank" give ["Bank", "Cash"]; the blank is
            // dropped and "cash" is removed as a repeat of the earlier "Cash". Null names are
            // dropped by the same blank check.
            return items
                .Select(tallyItem => tallyItem.Name)
                .Where(name => !string.IsNullOrWhiteSpace(name))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderBy(name => name, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Rebinds a picker's suggestions while keeping whatever is in its text box, so a Tally
        /// reload finishing late doesn't wipe a voucher the user is already typing.
        /// </summary>
        private static void BindNameList(SearchableComboBox comboBox, List<string> names)
        {
            // The text is captured before the source changes and written back afterwards, so a
            // rebind leaves whatever the user has typed in place.
            string typedText = comboBox.Text;
            comboBox.SetSource(names);
            comboBox.Text = typedText;
        }

        private void ShowTallyLoaded(int voucherTypeCount, int ledgerCount)
        {
            // Only both counts being zero counts as a failure; 0 voucher types with 12 ledgers
            // still shows the green success message.
            if (voucherTypeCount == 0 && ledgerCount == 0)
            {
                ShowTallyStatus("No voucher types or ledgers came back from Tally. Select your company on the dashboard, check it is open in Tally, then click Reload from Tally.",
                    ErrorTextColor);
                return;
            }

            ShowTallyStatus(string.Format("Loaded {0:N0} voucher types and {1:N0} ledgers from Tally.", voucherTypeCount, ledgerCount), SuccessTextColor);
        }

        /// <summary>
        /// Applies status text, with a hover tooltip on the status label for text that is longer
        /// than the label.
        /// </summary>
        private void ShowTallyStatus(string text, Color color, string tooltip = "")
        {
            lblTallyStatus.Text = text;
            lblTallyStatus.ForeColor = color;
            // When no separate tooltip is given, the tooltip repeats the label text so long
            // messages can be read in full on hover.
            toolTip.SetToolTip(lblTallyStatus, string.IsNullOrEmpty(tooltip) ? text : tooltip);
        }

        /// <summary>
        /// Handlers declared async void must catch their own exceptions; any error escaping the
        /// load is reported here rather than lost.
        /// </summary>
        private async void btnReload_Click(object sender, EventArgs e)
        {
            try
            {
                await LoadVoucherTypesAndLedgersAsync();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }
        #endregion

        #region Entry list
        private void InitializeDataTable()
        {
            entryTable = new DataTable();
            entryTable.Columns.Add("AUTO DATE", typeof(DateTime));
            entryTable.Columns.Add("Voucher Select", typeof(string));
            entryTable.Columns.Add("Debit", typeof(string));
            entryTable.Columns.Add("Credit", typeof(string));
            entryTable.Columns.Add("Amount", typeof(decimal));
            entryTable.Columns.Add("Narration", typeof(string));
            entryTable.Columns.Add("VOUCHER NO#", typeof(string));
            entryTable.Columns.Add("REF NO", typeof(string));
            dgvData.DataSource = entryTable;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // AddTypedLedgersToSuggestions reads the picker text, so it must run before
                // ClearNonRetainedFields empties the pickers.
                if (ValidateEntryInputs())
                {
                    AddEntryToTable();
                    AddTypedLedgersToSuggestions();
                    UpdateEntryCount();
                    ClearNonRetainedFields();
                    FocusFirstEditableField();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Adds debit and credit ledgers typed by hand to the suggestions, so they can be picked
        /// for the next entry.
        /// </summary>
        private void AddTypedLedgersToSuggestions()
        {
            // Example: Debit "Cash " and Credit "cash", with neither in the suggestions, give the
            // single entry "Cash". Trimming comes first, and blank texts are dropped.
            List<string> newLedgers = new[] { cmbDebit.Text.Trim(), cmbCredit.Text.Trim() }
                .Where(ledger => ledger.Length > 0)
                .Where(IsNewLedger)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            if (newLedgers.Count == 0)
                return;

            // New names go after the existing ones in the list, in the order they were typed, and
            // both pickers are rebound with the same list.
            ledgerSuggestions.AddRange(newLedgers);
            BindNameList(cmbDebit, ledgerSuggestions);
            BindNameList(cmbCredit, ledgerSuggestions);
        }

        private bool IsNewLedger(string ledger)
        {
            // Case-insensitive, so "CASH" is not added when "Cash" is already present.
            return !ledgerSuggestions.Contains(ledger, StringComparer.OrdinalIgnoreCase);
        }

        private bool ValidateEntryInputs()
        {
            // Fields are checked in form order, and only the first problem is reported before the
            // method returns. Date and narration are not checked.
            if (string.IsNullOrWhiteSpace(cmbVoucher.Text))
                return WarnAndFocus("Please enter Voucher", cmbVoucher);

            if (string.IsNullOrWhiteSpace(cmbDebit.Text))
                return WarnAndFocus("Please enter Debit ledger", cmbDebit);

            if (string.IsNullOrWhiteSpace(cmbCredit.Text))
                return WarnAndFocus("Please enter Credit ledger", cmbCredit);

            if (string.IsNullOrWhiteSpace(txtAmount.Text))
                return WarnAndFocus("Please enter Amount", txtAmount);

            // Only checks that the text parses as a number under the current culture; the parsed
            // value is discarded, and zero or negative amounts pass.
            if (!double.TryParse(txtAmount.Text, out _))
                return WarnAndFocus("Please enter Amount as a number, for example 1500 or 1500.50", txtAmount);

            return true;
        }

        private static bool WarnAndFocus(string message, Control controlToFocus)
        {
            DialogService.ShowInfo(message);
            controlToFocus.Focus();
            return false;
        }

        private void AddEntryToTable()
        {
            // Picker texts are trimmed, which lets the exact Select filters in ExportEntries
            // match. Narration is stored as typed, and REF NO is left unset.
            DataRow row = entryTable.NewRow();
            row["AUTO DATE"] = dtpDate.Value.ToShortDateString();
            row["Voucher Select"] = cmbVoucher.Text.Trim();
            row["Debit"] = cmbDebit.Text.Trim();
            row["Credit"] = cmbCredit.Text.Trim();
            row["Amount"] = txtAmount.Text;
            row["Narration"] = txtNarration.Text;
            row["VOUCHER NO#"] = string.Empty;
            entryTable.Rows.Add(row);
        }

        private void ClearNonRetainedFields()
        {
            // Each field is cleared only when its keep box is unticked; an unticked date goes back
            // to the current date and time.
            if (!chkVoucher.Checked)
                cmbVoucher.Text = string.Empty;

            if (!chkCredit.Checked)
                cmbCredit.Text = string.Empty;

            if (!chkDebit.Checked)
                cmbDebit.Text = string.Empty;

            if (!chkAmount.Checked)
                txtAmount.Clear();

            if (!chkNarration.Checked)
                txtNarration.Clear();

            if (!chkDate.Checked)
                dtpDate.Value = DateTime.Now;
        }

        /// <summary>
        /// Moves the cursor to the first field that is not kept, so the next entry starts in the
        /// right place without the user tabbing through retained values.
        /// </summary>
        private void FocusFirstEditableField()
        {
            // Follows the same order as GetNextFieldControl. If every box is ticked, focus stays
            // where it is.
            if (!chkDate.Checked)
            {
                dtpDate.Focus();
                return;
            }

            if (!chkVoucher.Checked)
            {
                cmbVoucher.Focus();
                return;
            }

            if (!chkDebit.Checked)
            {
                cmbDebit.Focus();
                return;
            }

            if (!chkCredit.Checked)
            {
                cmbCredit.Focus();
                return;
            }

            if (!chkAmount.Checked)
            {
                txtAmount.Focus();
                return;
            }

            if (!chkNarration.Checked)
                txtNarration.Focus();
        }

        private void UpdateEntryCount()
        {
            int count = entryTable.Rows.Count;
            // Examples: 0 gives "0 entries", 1 gives "1 entry", 1500 gives "1,500 entries" with
            // the current culture's grouping.
            lblEntryCount.Text = count == 1 ? "1 entry" : count.ToString("N0") + " entries";
            // Asks before closing whenever unsent entries are in the list.
            ConfirmBeforeClose = count > 0;
        }
        #endregion

        #region Keyboard flow
        private void HandleFieldKeyDown(object sender, KeyEventArgs e)
        {
            // Keys.Return is the same key as Keys.Enter; every other key is left to the control.
            if (e.KeyCode != Keys.Return)
                return;

            // Narration is multiline, so Enter there adds the entry instead, and suppressing the
            // key press keeps a newline from being inserted.
            if (sender == txtNarration)
            {
                e.SuppressKeyPress = true;
                btnAdd.PerformClick();
                return;
            }

            // When there is no next control, the key is not suppressed and the control handles
            // Enter as usual.
            Control nextControl = GetNextFieldControl(sender as Control);
            if (nextControl == null)
                return;

            e.SuppressKeyPress = true;
            nextControl.Focus();
        }

        /// <summary>
        /// The fixed tab order of the entry form; Enter anywhere except the last field moves here.
        /// </summary>
        private Control GetNextFieldControl(Control current)
        {
            Control[] focusOrder =
            {
                dtpDate,
                cmbVoucher,
                cmbDebit,
                cmbCredit,
                txtAmount,
                txtNarration
            };

            int index = Array.IndexOf(focusOrder, current);
            // A control that is not in the list, or the last field, has no successor.
            if (index < 0 || index == focusOrder.Length - 1)
                return null;

            return focusOrder[index + 1];
        }
        #endregion

        #region Grid context menu
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvData.SelectedRows.Count > 0)
                {
                    foreach (DataGridViewRow selectedRow in dgvData.SelectedRows)
                    {
                        // Only rows bound to a table row are removed; the count label is refreshed
                        // once after the loop.
                        if (selectedRow.DataBoundItem is DataRowView rowView && rowView.Row != null)
                        {
                            entryTable.Rows.Remove(rowView.Row);
                        }
                    }

                    UpdateEntryCount();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }
        #endregion

        #region Export
        /// <summary>
        /// Checks the entries' ledgers against Tally, lets the user create missing or mismatched
        /// ones, then sends the Payment and Receipt entries to Tally and shows the result.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                ExportEntries();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void ExportEntries()
        {
            // With nothing in the list, the user is told and no Tally call is made.
            if (entryTable.Rows.Count == 0)
            {
                DialogService.ShowInfo("Please create entries to export");
                return;
            }

            LedgerValidationManager validationManager = new LedgerValidationManager();
            // The whole table, receipts included, is validated in one pass with the Payments
            // account type and a payment manager.
            validationManager.Process(entryTable, AccountType.Payments, new Payment_manager());

            if (validationManager.NewLedgers.Rows.Count > 0 || validationManager.TallyMismatches.Rows.Count > 0)
            {
                PullTallyDataManager tallyData = new PullTallyDataManager(600000);
                DataTable groups = TallyValidationHelper.ConvertToTable(tallyData.GetGroups());

                frmLedgerCreation ledgerForm = new frmLedgerCreation(
                    validationManager.NewLedgers,
                    validationManager.TallyLedgers,
                    validationManager.TallyMismatches,
                    groups,
                    AccountType.Payments,
                    new ExtraInfo());

                // Any answer other than Yes cancels the export and leaves every entry in the list.
                if (ledgerForm.ShowDialog() != DialogResult.Yes)
                    return;
                // Writes the dialog's ledger corrections back into entryTable before it is split
                // by voucher type.
                MismatchTableUpdater.UpdateTable(ledgerForm.MisMatchRecords, entryTable);
            }

            // DataTable string comparison ignores case unless CaseSensitive is set, so "payment"
            // also matches; names with other spellings match neither filter.
            DataRow[] paymentRows = entryTable.Select("[Voucher Select] = 'Payment'");
            DataRow[] receiptRows = entryTable.Select("[Voucher Select] = 'Receipt'");

            List<ImportLogEntry> recordedImports = new List<ImportLogEntry>();
            Stopwatch requestTimer = Stopwatch.StartNew();
            // Each voucher type goes to Tally as its own request, Payments first, and one
            // stopwatch times both together.
            if (paymentRows.Length > 0)
            {
                recordedImports.Add(PushBatchToTally(AccountType.Payments, new Payment_manager(), paymentRows));
            }

            if (receiptRows.Length > 0)
            {
                recordedImports.Add(PushBatchToTally(AccountType.Receipts, new Receipts_manager(), receiptRows));
            }

            requestTimer.Stop();
            TallyResponseData tallyResponse = new TallyResponseData();
            recordedImports.ForEach(loggedImport => tallyResponse.Append(loggedImport.TallyResponse));
            // An import log entry is passed on only when exactly one batch was sent; with both
            // Payment and Receipt batches it is null.
            ImportLogEntry recordedImport = recordedImports.Count == 1 ? recordedImports[0] : null;

            // The remaining licence days are shown only when 3 or fewer are left: 2 passes 2,
            // while 10 passes 0.
            int daysRemaining = AppInfo.LicenseInfo.BalanceDays <= 3 ? AppInfo.LicenseInfo.BalanceDays : 0;
            DialogService.ShowExportResult(ExportResult.ForExport(AccountType.Payments, paymentRows.Length + receiptRows.Length, tallyResponse, requestTimer.Elapsed, daysRemaining, recordedImport));

            // The sent entries are removed once the result has been shown, whatever Tally reported.
            // Entries of any other voucher type stay in the list.
            foreach (DataRow sentRow in paymentRows.Concat(receiptRows))
                entryTable.Rows.Remove(sentRow);
            UpdateEntryCount();
        }

        /// <summary>
        /// Converts one voucher type's entries to Tally request XML and pushes them to Tally,
        /// returning the import log entry for the request.
        /// </summary>
        private static ImportLogEntry PushBatchToTally(AccountType account, IAccount accountManager, DataRow[] rows)
        {
            // Callers pass only non-empty arrays, which matters because CopyToDataTable throws on
            // an empty sequence.
            var importRun = new ImportRun
            {
                AccountType = account,
                FilePath = string.Empty,
                RecordCount = rows.Length,
                StartedAt = DateTime.Now,
                RequestXml = accountManager.ConvertToXml(rows.CopyToDataTable(), new ExtraInfo())
            };

            return ImportHistory.PushToTally(importRun, 5000);
        }
        #endregion
    }
}
