using System;
using System.Drawing;
using System.Windows.Forms;
using ExcelToTally.Properties;

namespace ExcelToTally
{
    /// <summary>
    /// V2 of Bank Suspense: builds the page, wires the bank ledger input and the grid,
    /// and opens the workbook once the window is on screen.
    /// </summary>
    public partial class frmBankSuspenseV2 : BaseForm
    {
        /// <summary>
        /// Async Shown pattern: the workbook is opened here once the window is already on screen.
        /// </summary>
        private async void frmBankSuspenseV2_Shown(object sender, EventArgs e)
        {
            // This is an async void handler, so the try must cover the awaited load; an exception
            // escaping here would reach the message loop rather than a caller.
            try
            {
                this.WindowState = FormWindowState.Maximized;
                this.Icon = Resources.icon;
                CreateResultAndFilterStrips();
                CreateSearchAndFilterBar();
                CreateAdvancedPanel();
                CreateAdvancedToolbar();
                CreateGridContextMenu();
                UpdateToolbarState();

                bankLedgerInput.LostFocus += bankLedgerInput_LostFocus;
                bankLedgerInput.GotFocus += bankLedgerInput_GotFocus;
                if (!string.IsNullOrEmpty(context?.BankLedgerName))
                {
                    bankLedgerInput.Text = context.BankLedgerName;
                    // LostFocus doesn't fire for a programmatic assignment — apply eagerly.
                    ApplyLedgerText();
                }
                WireAutoComplete();
                ConfigureGrid();
                dgvSuspense.SelectionChanged += dgvSuspense_SelectionChanged;
                dgvSuspense.CellBeginEdit += dgvSuspense_CellBeginEdit;
                panelResultAndFilters.Resize += panelResultAndFilters_Resize;
                LayoutResultAndFilters();
                // The Pending filter is set before any rows exist, so the grid is already filtered
                // when the workbook's rows arrive.
                ApplySummaryFilter(SummaryFilter.Pending);
                ConfirmBeforeClose = false;
                await OpenAndLoadWorkbookAsync();
            }
            catch (Exception ex)
            {
                // Failures are only logged; the form stays open with whatever setup finished
                // before the exception.
                Logger.LogException(ex, "Failed to load bank suspense form", LogLevel.Error);
            }
        }
    }
}
