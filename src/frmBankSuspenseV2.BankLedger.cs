/*
 * Loads bank ledger names from Tally into the combo box, writes the chosen ledger onto every row,
 * and checks the table against Tally on a worker thread. After row data changes, the summary is
 * refreshed before the filter is reapplied. The other helpers reset search and sort state, step
 * the clear history through the mappings, and test rows and grid columns against the table.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ExcelToTally
{
    public partial class frmBankSuspenseV2 : BaseForm
    {
        private void btnMapLedger_Click(object sender, EventArgs e)
        {
            ArrangeFooterButtons();
        }

        private void ApplyLedgerMapping()
        {
            // Every row's Ledger 2 is overwritten with the combo box text, replacing any earlier
            // per-row value.
            foreach (DataRow row in _table.Rows)
            {
                row["Ledger 2"] = cmbBankLedger.Text;
            }
            UpdateSummary();
            ApplyFilter();
        }

        private async Task LoadBankLedgerAsync()
        {
            try
            {
                // The Tally query and the projection to an array both run on the worker, so the UI
                // thread only receives the finished names.
                string[] ledgers = await Task.Run(() => new PullTallyDataManager(600000).GetBankLedgers().Select(ledger => ledger.Name).ToArray());
                // The form may have closed during the await, and filling the combo box then would
                // touch a disposed control.
                if (IsDisposed || !IsHandleCreated)
                {
                    return;
                }

                cmbBankLedger.SetSource(ledgers);
            }
            catch (Exception ex)
            {
                // Failures are only logged, so the combo box keeps whatever items it already had.
                Logger.LogException(ex, "Failed to load bank ledgers from Tally", LogLevel.Warning);
            }
        }

        private async void CheckTallyAsync()
        {
            // isCheckingTally blocks a second check while one is still running.
            if (isCheckingTally || !EnsureBankLedger("Please select your Tally Bank Name, if Bank name is not available in Tally then type new Bank Name."))
            {
                return;
            }

            // Commits any pending cell edit so the background match reads current values.
            grid.EndEdit();
            // Captured before the await, so the worker and the error message both use the ledger
            // selected when the check began.
            string tallyLedger = cmbBankLedger.Text;
            SetCheckingTally(true);

            try
            {
                BankTallyMatch match = await Task.Run(() => BankTallyMatch.FindInTally(_table, tallyLedger));

                // If the form closed, this returns without calling SetCheckingTally(false).
                if (IsDisposed || !IsHandleCreated)
                {
                    return;
                }

                SetCheckingTally(false);
                HandleTallyMatch(match);
            }
            catch (Exception ex)
            {
                // A closed form gets a logged warning instead of an error shown to the user.
                if (IsDisposed || !IsHandleCreated)
                {
                    Logger.LogException(ex, "Tally check for bank entries stopped because the screen was closed", LogLevel.Warning);
                    return;
                }

                SetCheckingTally(false);
                ErrorHandler.HandleError(ex, "Could not check " + tallyLedger + " entries in Tally", ErrorType.None);
            }
        }

        private void removeFilterColumns()
        {
            txtSearch.Clear();
            ResetQuickFilter();
            ClearDescriptionSearch();
        }

        private void removeAllFilter()
        {
            removeFilterColumns();
            rdoAmountSerial.Checked = true;
            SyncAmountSortStyling();
        }

        private void suspenseSortBySrNo()
        {
            // The sort becomes serial number while all three radio buttons are cleared, so no
            // option shows as selected.
            query.AmountSort = AmountSortOrder.SerialNumber;
            rdoAmountSerial.Checked = false;
            rdoAmountHighToLow.Checked = false;
            rdoAmountLowToHigh.Checked = false;
            SyncAmountSortStyling();
        }

        private void ApplyRules()
        {
            mappings.ApplyAiRules(_table);
            UpdateSummary();
            ApplyFilter();
        }

        private void ClearDescriptionSearch()
        {
            txtKeywords.Clear();
        }

        private void ClearCategorySearch()
        {
            txtSearch.Clear();
        }

        private void UndoClear()
        {
            clearHistory.Undo(mappings);
        }

        private void RedoClear()
        {
            clearHistory.Redo(mappings);
        }

        private bool IsRowIncludedInExport(DataRow row)
        {
            // With cleared-only export off, every row is included; otherwise only rows that
            // IsClearedSuspense accepts are included.
            return !IsClearedOnlyExport || BankSuspenseTable.IsClearedSuspense(row);
        }

        private bool IsBoundVisibleColumn(DataGridViewColumn column)
        {
            // Hidden columns, unbound columns and columns whose property name is not in _table all
            // return false.
            return column.Visible && !string.IsNullOrEmpty(column.DataPropertyName) && _table.Columns.Contains(column.DataPropertyName);
        }
    }
}
