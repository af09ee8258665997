/*
 * Drives the bank suspense grid's filtering, sorting, editing, deleting and saving. Summary cards,
 * search text, amount-range checkboxes, amount-sort radios and header clicks all write into the
 * shared query object and then call ApplyFilter. WithSilentFilterRefresh sets suppressFilter so
 * that control events raised while syncing controls do not each reapply the filter. Edits, deletes
 * and AI rule application run inside RunSilently, which sets isRefreshing, marks the form dirty
 * and queues a summary recount. Most of these also record an undo snapshot through RecordHistory
 * and queue a scroll restore with BeginInvoke. Saving commits the grid, saves the mappings and
 * writes a recovery draft for the opened workbook.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    public partial class frmBankSuspenseV2 : BaseForm
    {
        /// <summary>
        /// Only rebuilds the rowFilter string; applying it to the grid happens elsewhere. A null
        /// SelectedValue passes a null search column, and the amount-column type flag is read from
        /// the current _table on every call.
        /// </summary>
        private void RefreshFilterExpression()
        {
            rowFilter = query.BuildRowFilter(
                cmbVoucherFilter.SelectedValue?.ToString(),   // column being searched
                txtSearch.Text,                          // the typed search text
                SelectedAmountRanges(),                     // checked amount boxes
                BankSuspenseTable.IsAmountColumnNumeric(_table));
        }

        /// <summary>
        /// The query is lazy, so the checkbox states are read when the builder enumerates it, not
        /// when this returns. It yields nothing when no box is checked, and the order follows the
        /// dictionary's enumeration.
        /// </summary>
        private System.Collections.Generic.IEnumerable<AmountRange> SelectedAmountRanges()
        {
            return amountRangeChecks.Where(p => p.Key.Checked).Select(p => p.Value);
        }

        // ---------------------------------------------------------------------
        // Summary filter — Total / Cleared / Pending / Party review
        // ---------------------------------------------------------------------
        private void SetSummaryFilter(SummaryFilter filter)
        {
            // Both calls run before query.SummaryFilter is overwritten, so at this point query
            // still holds the previously selected card's filter.
            ApplyCardFilter(filter);
            ClearPartyFilter(filter);
            query.SummaryFilter = filter;
            // Picking a card resets the search-column dropdown to its first entry. The count guard
            // avoids an out-of-range SelectedIndex on an empty combo.
            if (cmbVoucherFilter.Items.Count > 0)
            {
                cmbVoucherFilter.SelectedIndex = 0;
            }
            // ApplyFilter now runs with the new summary filter in place.
            ApplyFilter();
        }

        /// <summary>
        /// Registration must come before HighlightSummaryCards, because highlighting only walks the
        /// cards already stored in summaryFilters. The call paints the initial selection from
        /// whatever query.SummaryFilter holds now.
        /// </summary>
        private void WireSummaryCards()
        {
            WireSummaryCard(pnlTotalCard, SummaryFilter.TotalTransactions, pnlTotalAccent, lblTotalCaption);
            WireSummaryCard(pnlPendingCard, SummaryFilter.Pending, pnlPendingAccent, lblPendingCaption);
            WireSummaryCard(pnlClearedCard, SummaryFilter.Cleared, pnlClearedAccent, lblClearedCaption);
            WireSummaryCard(pnlPartyCard, SummaryFilter.PartyDetected, pnlPartyAccent, lblPartyCaption);
            HighlightSummaryCards();
        }

        // Wire hover + the persistent-selection highlight onto each card. All four
        // cards go through this one path.
        private void WireSummaryCard(Panel card, SummaryFilter value, Panel indicator, Label captionLabel)
        {
            // The three dictionaries are keyed by the card panel and feed IsCardHighlighted and
            // ApplyCardSelection. Indexer assignment overwrites any earlier entry for the same
            // panel instead of throwing.
            summaryFilters[card] = value;
            summaryCardAccents[card] = indicator;
            summaryCardLabels[card] = captionLabel;
            // The lambda captures this card's own value, so each of the four cards sets its own
            // filter when clicked.
            card.Click += (sender, e) => SetSummaryFilter(value);
            CardEvents.WireHover(card, () => ApplyCardHover(card), () => RestoreCardColor(card));
        }

        // Hover is transient; the persistent selection highlight wins over it.
        private void ApplyCardHover(Panel card)
        {
            // While the card is the active selection, hover leaves the selection tint untouched.
            if (IsCardHighlighted(card))
            {
                return;
            }
            // The party card hovers with the alert tint so it keeps its warning look; the other
            // cards use sky blue.
            card.BackColor = IsPartyCard(card) ? ALERT_HOVER_TINT : SOFT_SKY_BLUE;
        }

        // Restore the card's resting colour - the selection highlight owns it while selected.
        private void RestoreCardColor(Panel card)
        {
            // Runs on hover exit. A highlighted card keeps the colour ApplyCardSelection gave it,
            // so leaving it does not wipe the selection tint.
            if (!IsCardHighlighted(card))
            {
                card.BackColor = RestingCardColor(card);
            }
        }

        private bool IsPartyCard(Panel card) => card == pnlPartyCard;

        // Party review rests on the alert tint; every other card rests on white.
        private Color RestingCardColor(Panel card)
        {
            return IsPartyCard(card) ? WarningCardColor : Color.White;
        }

        // The indicator band carries the alert accent for Party review and is
        // white for the others.
        private Color IndicatorColorFor(Panel card)
        {
            return IsPartyCard(card) ? SOFT_ALERT : Color.White;
        }

        private bool IsCardHighlighted(Panel card)
        {
            // A panel that is not registered, or one mapped to None, is never highlighted. For
            // example, with query.SummaryFilter set to Pending, only pnlPendingCard returns true.
            return summaryFilters.TryGetValue(card, out SummaryFilter filter)
                   && filter != SummaryFilter.None
                   && query.SummaryFilter == filter;
        }

        // Selected cards take the selection tint; their indicator band and caption
        // take the selection colour.
        private void ApplyCardSelection(Panel card, bool selected)
        {
            // Sets the card background, the accent band and the caption together. A deselected
            // card falls back to its resting colours, so the party card returns to the warning
            // tint rather than white.
            card.BackColor = selected ? _selectionSoftTint : RestingCardColor(card);
            // TryGetValue skips panels that have no registered accent or caption instead of
            // throwing.
            if (summaryCardAccents.TryGetValue(card, out Panel indicator))
            {
                indicator.BackColor = selected ? CardSelectedColor : IndicatorColorFor(card);
            }
            if (summaryCardLabels.TryGetValue(card, out Label caption))
            {
                caption.ForeColor = selected ? CardSelectedColor : SOFT_MUTED;
            }
        }

        // Apply highlight onto every registered summary card according to the
        // current summary filter.
        private void HighlightSummaryCards()
        {
            // Every registered card is recomputed, so the previously selected card is switched
            // back to its resting look in the same pass.
            foreach (var kvp in summaryFilters)
            {
                ApplyCardSelection(kvp.Key, IsCardHighlighted(kvp.Key));
            }
            // The count labels compare directly against query.SummaryFilter and are not in the
            // summaryFilters dictionary, so they are coloured separately here.
            lblTotalCount.ForeColor = SummaryCaptionColor(SummaryFilter.TotalTransactions);
            lblClearedCount.ForeColor = SummaryCaptionColor(SummaryFilter.Cleared);
            lblPendingCount.ForeColor = SummaryCaptionColor(SummaryFilter.Pending);
            lblPartyCount.ForeColor = SummaryCaptionColor(SummaryFilter.PartyDetected);
        }

        private Color SummaryCaptionColor(SummaryFilter filter)
        {
            return query.SummaryFilter == filter ? CardSelectedColor : HeaderTextColor;
        }

        // =====================================================================
        // UI event handlers (designer wiring)
        // =====================================================================
        private void cardTotalWrapper_Click(object sender, EventArgs e)
            => SetSummaryFilter(SummaryFilter.TotalTransactions);

        /// <summary>
        /// These designer-wired handlers route to SetSummaryFilter, the same path the Click lambdas
        /// from WireSummaryCard use.
        /// </summary>
        private void cardClearedWrapper_Click(object sender, EventArgs e)
            => SetSummaryFilter(SummaryFilter.Cleared);

        private void cardPendingWrapper_Click(object sender, EventArgs e)
            => SetSummaryFilter(SummaryFilter.Pending);

        private void cardPartyReviewWrapper_Click(object sender, EventArgs e)
            => SetSummaryFilter(SummaryFilter.PartyDetected);

        private void dgvMain_CellDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            try
            {
                // A header double-click has RowIndex -1, and with no table loaded there is nothing
                // to edit.
                if (_table == null || e.RowIndex < 0)
                {
                    return;
                }

                // The scroll position is captured before the edit because the edit and the queued
                // recount can rebind rows and jump the view.
                int firstDisplayedRow = grid.FirstDisplayedScrollingRowIndex;
                // The history label is built from the clicked cell as it stands now. For example,
                // a VoucherSelect cell holding Payment gives Set voucher to "Payment".
                string changeLabel = DescribeLedgerEdit(e.RowIndex, e.ColumnIndex);
                // Inside RunSilently, isRefreshing blocks CardRefreshSummary_Click, the form is
                // marked dirty and UpdateSummary is queued. RememberCellEdit is handed to the
                // editor as a callback.
                RunSilently(() => BankSuspenseGridEditor.Edit(
                    grid, _table, e.RowIndex, e.ColumnIndex, RememberCellEdit));
                mappings.Save();
                // Whatever snapshot lastClearSnapshot holds is recorded under this label and then
                // cleared, so a later edit cannot record the same snapshot again.
                RecordHistory(lastClearSnapshot, changeLabel);
                lastClearSnapshot = null;
                // This is queued after the UpdateSummary that RunSilently queued, so the restore
                // runs after the recount has moved rows. The index is clamped to the new row
                // count: if row 120 was on top and only 100 rows remain, row 99 is shown.
                BeginInvoke(new Action(() =>
                {
                    if (grid.RowCount > 0)
                    {
                        grid.FirstDisplayedScrollingRowIndex = Math.Min(firstDisplayedRow, grid.RowCount - 1);
                    }
                }));
            }
            catch (Exception ex)
            {
                // Failures are only logged; the user sees no message from this handler.
                Logger.LogException(ex, "Failed to apply ledger change to the edited row", LogLevel.Error);
            }
        }

        // A read-only cell (date/sr/narration) opens the whole transaction for
        // editing: date and narration are editable, the serial number is not.
        private void dgvMain_ReadOnlyCellEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            // Cells in editable columns return here; only read-only columns open the whole-row
            // dialog.
            if (!grid.Columns[e.ColumnIndex].ReadOnly)
            {
                return; // ledger / voucher cells edit inline
            }
            // Rows not backed by a DataRowView have no DataRow to hand to the dialog.
            if (!(grid.Rows[e.RowIndex].DataBoundItem is DataRowView view))
            {
                return;
            }
            try
            {
                EditBankRow(view.Row, e.RowIndex);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to edit the bank transaction", LogLevel.Error);
                DialogService.ShowInfo("Unable to update this transaction. Please try again.");
            }
        }

        private void EditBankRow(DataRow row, int rowIndex)
        {
            BankRowEdit edit;
            // The dialog is seeded from a BankRowEdit built from the row. Cancelling returns
            // before anything is snapshotted or changed.
            using (var editDialog = new frmBankRowEdit(BankRowEdit.From(row)))
            {
                if (editDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // Result is read inside the using block, before the dialog is disposed.
                edit = editDialog.Result;
            }

            int firstDisplayedRow = grid.FirstDisplayedScrollingRowIndex;
            // The snapshot is taken after OK but before the change is applied, so undo restores
            // the pre-edit row and mappings.
            var snapshot = SuspenseClearSnapshot.Of(_table, mappings);
            RunSilently(() => edit.ApplyTo(row));

            // The label includes the row's SrNo, which becomes an empty string when the table has
            // no such column.
            RecordHistory(snapshot, "Edited transaction " + GetRowValue(row, "SrNo"));
            // Same deferred, clamped scroll restore as in the double-click edit path.
            BeginInvoke(new Action(() =>
            {
                if (grid.RowCount > 0)
                {
                    grid.FirstDisplayedScrollingRowIndex = Math.Min(firstDisplayedRow, grid.RowCount - 1);
                }
            }));
        }

        // Find the row's index in grid, falling back to the given index.
        private int IndexOfDataRow(DataRow row, int fallback)
        {
            // A linear scan over the grid rows. If the row is filtered out of the view, the
            // caller's fallback index comes back unchanged.
            foreach (DataGridViewRow gridRow in grid.Rows)
            {
                if (gridRow.DataBoundItem is DataRowView view && view.Row == row)
                {
                    return gridRow.Index;
                }
            }
            return fallback;
        }

        private string DescribeLedgerEdit(int rowIndex, int columnIndex)
        {
            // A null cell value yields empty quotes in the label, for example Set ledger to "".
            string value = grid.Rows[rowIndex].Cells[columnIndex].Value?.ToString().Trim();
            // Any column other than VoucherSelect is described as a ledger change.
            string what = IsVoucherColumn(columnIndex) ? "voucher" : "ledger";
            return "Set " + what + " to \"" + value + "\"";
        }

        private bool IsVoucherColumn(int columnIndex)
        {
            // Without a VoucherSelect column, every column counts as a ledger column.
            DataGridViewColumn select = grid.Columns["VoucherSelect"];
            return select != null && columnIndex == select.Index;
        }

        // =====================================================================
        // UI helpers
        // =====================================================================
        private void SyncPartyTally()
        {
            // The party tally row is shown only while the Party review card is the active filter.
            pnlPartyRow.Visible = query.SummaryFilter == SummaryFilter.PartyDetected;
        }

        // Focus the Ledger cell of the given row (clamped to the grid). The
        // column is looked up by name rather than by a hard-coded index.
        private void FocusLedgerCell(int row)
        {
            try
            {
                // With no rows, the narration preview is reset so it does not keep showing a row
                // that is no longer listed.
                if (grid.Rows.Count == 0)
                {
                    ResetNarrationSelection();
                    return;
                }

                // If the Ledger1 column is absent, the method returns without moving focus.
                int ledgerCol = grid.Columns["Ledger1"]?.Index ?? -1;
                if (ledgerCol < 0)
                {
                    return;
                }

                int lastRow = grid.Rows.Count - 1;
                // The row is clamped into range: with 40 rows, a request for row 57 lands on 39,
                // and a request for -1 (no current cell) lands on 0.
                int targetRow = Math.Max(0, Math.Min(row, lastRow));
                grid.CurrentCell = grid.Rows[targetRow].Cells[ledgerCol];
                grid.Focus();

                // Setting CurrentCell changes the current row, so the details panel is refreshed
                // for the newly focused transaction.
                RefreshDetailsPanel();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to focus ledger column", LogLevel.Warning);
            }
        }

        // Restore the grid's scroll position so the user stays on the screen
        // they are working on.
        private void RestoreScrollPosition(int firstDisplayedRow)
        {
            // FirstDisplayedScrollingRowIndex reports -1 when no row was displayed, so there is
            // nothing to restore.
            if (firstDisplayedRow < 0 || grid.RowCount == 0)
            {
                return;
            }
            try
            {
                int lastRow = grid.RowCount - 1;
                // If rows were deleted, the index is clamped so the last row becomes the top row
                // instead of going out of range.
                grid.FirstDisplayedScrollingRowIndex = Math.Min(firstDisplayedRow, lastRow);
            }
            catch (Exception ex)
            {
                // The setter can throw. The failure is logged as a warning and the scroll position
                // is left as it is.
                Logger.LogException(ex, "Failed to restore grid scroll position after clearing an entry", LogLevel.Warning);
            }
        }

        // Ctrl+Enter => Undo ledger
        // Ctrl+S     => Save
        // F2         => Focus the narration search box
        // Ctrl+Z     => Undo the most recent ledger change
        // Ctrl+Y     => Redo the change you undid last
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.Enter))
            {
                // Returning true marks the key as handled, so the grid does not also process
                // Ctrl+Enter as a row move.
                btnUndo.PerformClick();
                return true;
            }
            if (keyData == (Keys.Control | Keys.S))
            {
                btnSaveMappings.PerformClick();
                return true;
            }
            if (keyData == Keys.F2)
            {
                txtSearch.Focus();
                txtSearch.SelectAll();
                return true;
            }
            // Ctrl+Z and Ctrl+Y fall through to the base class while an input is being edited,
            // which leaves the focused control its own text undo.
            if (keyData == (Keys.Control | Keys.Z) && !IsEditingInput())
            {
                Undo();
                return true;
            }
            if (keyData == (Keys.Control | Keys.Y) && !IsEditingInput())
            {
                Redo();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void OnClearFilterClick(object sender, EventArgs e)
        {
            // The reset runs with suppressFilter set so the controls it changes do not each
            // trigger ApplyFilter. The one ApplyFilter call afterwards applies the final state.
            WithSilentFilterRefresh(removeAllFilter);
            ApplyFilter();
            txtSearch.Focus();
        }

        // Reset the quick filter — ledger/party, amount sort, header sort and
        // checked amount ranges.
        private void ResetQuickFilter()
        {
            // The query fields are cleared first, so any handler fired by the control changes
            // below already sees the reset state.
            query.ClearedLedgerName = null;
            query.PartyName = null;
            query.AmountSort = AmountSortOrder.SerialNumber;
            query.ClearHeaderSort();
            // Changing these controls raises CheckedChanged, and this method does not set
            // suppressFilter itself. Callers that want a single filter pass should run it inside
            // WithSilentFilterRefresh.
            rdoAmountSerial.Checked = true;
            foreach (CheckBox check in amountRangeChecks.Keys)
            {
                check.Checked = false;
            }
            // Only the radios are restyled here; each checkbox restyles itself in
            // OnAmountRangeCheckedChanged.
            SyncAmountSortStyling();
        }

        // Add a placeholder and a tooltip on the narration box and "Search ?" button
        // explaining the search conventions.
        private void InitializeFilterTooltips()
        {
            // The same text is used as the tooltip for both the search box and the help link.
            string tooltip = "Search Narration by default.\r\na b  → keeps rows containing both words anywhere\r\nM N TRADERS#  → exact match, those words together as written\r\nledger:name  → search Ledger\r\nparty:name  → search detected Party\r\nname*  → starts with,  *name → ends with\r\na, b  → keeps rows matching any of these\r\nsalary, > 5000, < 20000  → text and amount together\r\nClick  Search ?  for all tips.";
            TextBoxPlaceholder.Set(txtSearch, "Search narration…");
            toolTip.SetToolTip(txtSearch, tooltip);
            toolTip.SetToolTip(lnkHelp, tooltip);
        }

        private void OnHelpLinkClicked(object sender, EventArgs e)
        {
            ShowSearchHelp();
        }

        private void ShowSearchHelp()
        {
            using (var frm = new frmSearchHelp(SearchHelpContent.BankSuspense))
            {
                frm.ShowDialog(this);
            }
            // Focus goes back to the search box once the modal help dialog closes.
            txtSearch.Focus();
        }

        // Re-focus the ledger cell after a ledger edit without refreshing the filter.
        private void FocusAfterLedgerEdit()
        {
            // CurrentCellAddress.Y is -1 when there is no current cell, and FocusLedgerCell clamps
            // that to row 0.
            WithSilentFilterRefresh(() => FocusLedgerCell(grid.CurrentCellAddress.Y));
        }

        private void InitAmountRangeChecks()
        {
            CheckBox[] checks = { chkAmountRange1, chkAmountRange2, chkAmountRange3, chkAmountRange4 };
            System.Collections.Generic.IReadOnlyList<AmountRange> ranges = BankSuspenseQuickFilter.AmountRanges;
            // Checkboxes and ranges are paired by position, bounded by the shorter list. If only
            // three ranges exist, the fourth box stays unmapped and never contributes to
            // SelectedAmountRanges.
            for (int i = 0; i < checks.Length && i < ranges.Count; i++)
            {
                amountRangeChecks[checks[i]] = ranges[i];
            }
        }

        private void OnAmountSortCheckedChanged(object sender, EventArgs e)
        {
            RadioButton radio = sender as RadioButton;
            // CheckedChanged fires on both the radio being unchecked and the one being checked;
            // only the newly checked radio goes on.
            if (radio == null || !radio.Checked)
            {
                return;
            }
            query.AmountSort = AmountSortFor(radio);
            // Amount sort and header sort exclude each other, so picking an amount order drops any
            // header-click sort.
            query.ClearHeaderSort();
            SyncAmountSortStyling();
            // Styling still updates while suppressed; only the filter pass is skipped.
            if (!suppressFilter)
            {
                ApplyFilter();
            }
        }

        // ---------------------------------------------------------------------
        // Header-click sorting
        // ---------------------------------------------------------------------
        private void PrepareColumnsForSorting()
        {
            foreach (DataGridViewColumn column in grid.Columns)
            {
                // Only data-bound columns become sortable. Programmatic mode makes the grid show
                // glyphs without sorting by itself, so every sort goes through query.
                if (!string.IsNullOrEmpty(column.DataPropertyName))
                {
                    column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    column.HeaderCell.ToolTipText = "Click to sort. Click again to reverse.";
                }
            }
        }

        // Paint the header, then a faint glyph on sortable columns that are not sorted.
        private void OnHeaderPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only header cells are handled. RowIndex -1 marks the header row, and ColumnIndex -1
            // is the top-left corner cell.
            if (e.RowIndex != -1 || e.ColumnIndex < 0)
            {
                return;
            }
            // The default header is painted first, then Handled stops the grid from painting over
            // the extra glyph.
            e.Paint(e.ClipBounds, e.PaintParts);
            e.Handled = true;

            if (!IsIdleSortableColumn(grid.Columns[e.ColumnIndex]))
            {
                return;
            }
            DrawIdleSortGlyph(e.Graphics, e.CellBounds);
        }

        // A column is idle when it is programmatically sortable and the grid is
        // not already showing a sort direction for it.
        private bool IsIdleSortableColumn(DataGridViewColumn column)
        {
            // A column that already shows a direction glyph does not get the idle arrow, so the
            // two never overlap.
            return column.SortMode == DataGridViewColumnSortMode.Programmatic
                   && column.HeaderCell.SortGlyphDirection == SortOrder.None;
        }

        // Faint up-down arrow in the right edge of a sortable header at rest.
        private void DrawIdleSortGlyph(Graphics graphics, Rectangle cell)
        {
            const int reserve = 16;
            // The glyph box is the rightmost 16 pixels of the header at full height. A cell whose
            // Right is 200 gets a box from x 184 to 200.
            var glyphBounds = new Rectangle(cell.Right - reserve, cell.Top, reserve, cell.Height);
            TextRenderer.DrawText(graphics, "⇅", _idleSortGlyphFont, glyphBounds,
                HeaderTextColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
        }

        private void OnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicks on the row-header column arrive with ColumnIndex -1.
            if (e.ColumnIndex < 0)
            {
                return;
            }
            DataGridViewColumn column = grid.Columns[e.ColumnIndex];
            if (column.SortMode != DataGridViewColumnSortMode.Programmatic)
            {
                return;
            }
            // The toggle is keyed by DataPropertyName, which PrepareColumnsForSorting guarantees
            // is non-empty for Programmatic columns.
            query.ToggleHeaderSort(column.DataPropertyName);
            // The sort controls are synced with the filter suppressed, so the radio changes do not
            // apply the filter; the single ApplyFilter below does.
            SyncSortControlsSilently();
            ApplyFilter();
        }

        private void ApplyHeaderSortGlyphs()
        {
            foreach (DataGridViewColumn column in grid.Columns)
            {
                // Every glyph is cleared first, so at most one column shows a direction
                // afterwards.
                column.HeaderCell.SortGlyphDirection = SortOrder.None;
            }
            if (!query.IsHeaderSortActive)
            {
                return;
            }
            DataGridViewColumn sorted = FindSortedColumn(query.HeaderSortColumn);
            // When no column matches HeaderSortColumn, no glyph is shown even though a header sort
            // is active.
            if (sorted != null)
            {
                sorted.HeaderCell.SortGlyphDirection = query.HeaderSortOrder;
            }
        }

        private DataGridViewColumn FindSortedColumn(string dataPropertyName)
        {
            // Returns the first column with that DataPropertyName, or null when none matches.
            return grid.Columns.Cast<DataGridViewColumn>()
                .FirstOrDefault(c => c.DataPropertyName == dataPropertyName);
        }

        private void SyncSortControlsSilently()
        {
            WithSilentFilterRefresh(suspenseSortBySrNo);
        }

        // Suppress re-entrant ApplyFilter calls while the filter controls are
        // being synced.
        private void WithSilentFilterRefresh(Action codeToRun)
        {
            // The finally block clears the flag even when codeToRun throws, so filtering is not
            // left switched off.
            suppressFilter = true;
            try
            {
                codeToRun();
            }
            finally
            {
                suppressFilter = false;
            }
        }

        private AmountSortOrder AmountSortFor(RadioButton radio)
        {
            if (radio == rdoAmountHighToLow)
            {
                return AmountSortOrder.HighToLow;
            }
            if (radio == rdoAmountLowToHigh)
            {
                return AmountSortOrder.LowToHigh;
            }
            // Any radio that is not one of the two amount orders maps to SerialNumber.
            return AmountSortOrder.SerialNumber;
        }

        // Every radio shares one style recipe — only the checked radio gets the
        // emphasis.
        private void SyncAmountSortStyling()
        {
            StyleAmountSortRadio(rdoAmountSerial);
            StyleAmountSortRadio(rdoAmountHighToLow);
            StyleAmountSortRadio(rdoAmountLowToHigh);
        }

        private void StyleAmountSortRadio(RadioButton radio)
        {
            if (radio == null)
            {
                return;
            }
            StyleFilterChipButton(radio, radio.Checked, CardSelectedColor);
        }

        private void OnAmountRangeCheckedChanged(object sender, EventArgs e)
        {
            // The checkbox is restyled even while suppressed, so its look always matches its
            // checked state.
            StyleAmountRangeCheck(sender as CheckBox);
            if (suppressFilter)
            {
                return;
            }
            ApplyFilter();
        }

        private void StyleAmountRangeCheck(CheckBox check)
        {
            if (check == null)
            {
                return;
            }
            StyleFilterChipButton(check, check.Checked, CardSelectedColor);
        }

        private void StyleFilterChipButton(ButtonBase button, bool selected, Color accent)
        {
            button.BackColor = selected ? accent : Color.White;
            button.ForeColor = selected ? Color.White : SOFT_MUTED;
            // A new Font is built from the button's current font on every call, switching between
            // bold and regular.
            button.Font = new Font(button.Font, selected ? FontStyle.Bold : FontStyle.Regular);
            // CheckedBackColor is set to the accent so the flat checked look matches the selected
            // BackColor.
            button.FlatAppearance.CheckedBackColor = accent;
            button.FlatAppearance.MouseOverBackColor = selected ? accent : SOFT_SKY_BLUE;
        }

        private void OnDataGridViewCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Committing an empty value is refused: CancelEdit discards the edit and the cell
            // keeps its previous value.
            if (e.FormattedValue.ToString() == string.Empty)
            {
                grid.CancelEdit();
            }
        }

        // Emphasise the Dr/Cr direction.
        private void OnDataGridViewCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            // Existing-entry formatting runs for every cell, before the check that limits the rest
            // of this method to the DrCr1 column.
            FormatExistingEntryRow(e);
            if (grid.Columns[e.ColumnIndex].Name != "DrCr1")
            {
                return;
            }
            // The value is trimmed, and the prefix test ignores case. For example, "dr " counts as
            // Dr and "CREDIT" counts as Cr; anything else keeps the default style.
            string direction = e.Value?.ToString().Trim();
            if (string.IsNullOrEmpty(direction))
            {
                return;
            }
            if (direction.StartsWith("Cr", StringComparison.OrdinalIgnoreCase))
            {
                e.CellStyle.ForeColor = NetCreditColor;
                e.CellStyle.Font = new Font(grid.Font, FontStyle.Bold);
            }
            else if (direction.StartsWith("Dr", StringComparison.OrdinalIgnoreCase))
            {
                e.CellStyle.ForeColor = NetDebitColor;
                e.CellStyle.Font = new Font(grid.Font, FontStyle.Bold);
            }
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Returns early when the bank name is missing; SavePendingWork has already shown
                // the prompt through EnsureBankLedger.
                if (!SavePendingWork())
                {
                    return;
                }

                FinalizeSave();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to save bank suspense data", LogLevel.Error);
            }
        }

        // Commit the grid, checkpoint into the recovery snapshot, and clear the
        // dirty flag. Returns false when the bank name is missing.
        private bool SavePendingWork()
        {
            if (!EnsureBankLedger("Please enter the Bank Name"))
            {
                return false;
            }
            // EndEdit commits a cell still being edited, so the mappings and the recovery draft
            // include it.
            grid.EndEdit();
            mappings.Save();
            CheckpointPendingWork();
            // Clearing the dirty flag stops the close prompt from appearing for work that has just
            // been saved.
            ConfirmBeforeClose = false;
            return true;
        }

        private void FinalizeSave()
        {
            DialogService.ShowInfo("Saved Successfully. To get back go To Banking Operations → Continue Pending work");
            // When the form is shown modally, setting DialogResult closes it, and the caller
            // receives No.
            DialogResult = DialogResult.No;
        }

        // Recovery snapshot for this in-progress session, keyed by the workbook
        // the user opened.
        private void CheckpointPendingWork()
        {
            // A draft is written only when a table is loaded and the session has a source file
            // path.
            if (_table == null || string.IsNullOrEmpty(exportInfo?.FilePath))
            {
                return;
            }
            // The current bank ledger name and the remaining row count are stamped onto exportInfo
            // before the draft is built from it.
            exportInfo.BankLedgerName = cmbBankLedger.Text;
            exportInfo.RemainingRowCount = _table.Rows.Count;
            var draft = PendingBankWorkManager.CreateDraft(bankAccountType, exportInfo);
            PendingBankWorkManager.Save(draft);
            // The new draft's id is kept on exportInfo.
            exportInfo.DraftId = draft.DraftId;
        }

        protected override bool ConfirmClose()
        {
            DialogResult answer = frmUnsavedChanges.Ask(this);
            // Cancel keeps the form open, No closes it without saving, and any other answer saves
            // first. A failed save, such as a missing bank name, keeps the form open.
            if (answer == DialogResult.Cancel)
            {
                return false;
            }

            if (answer == DialogResult.No)
            {
                return true;
            }

            if (!SavePendingWork())
            {
                return false;
            }

            FinalizeSave();
            return true;
        }

        private void BtnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Any pending cell edit is committed before the selection is read, so it is not
                // lost when the rows are removed.
                grid.EndEdit();
                System.Data.DataRow[] selected = GetSelectedTableRows();
                if (selected.Length == 0)
                {
                    DialogService.ShowInfo("Please select one or more rows to delete.");
                    return;
                }
                // MessageBoxDefaultButton.Button2 makes No the default, so pressing Enter does not
                // delete.
                if (!ConfirmRowDeletion(selected.Length))
                {
                    return;
                }

                int firstDisplayedRow = grid.FirstDisplayedScrollingRowIndex;
                // The delete runs inside RunSilently, which marks the form dirty and queues the
                // summary recount.
                RunSilently(() => Config.Excel.DeleteRowGlobal(selected));
                RefreshDetailsPanel();
                BeginInvoke(new Action(() => RestoreScrollPosition(firstDisplayedRow)));
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to delete the selected bank suspense rows", LogLevel.Error);
                DialogService.ShowInfo("Unable to delete the selected rows. Please try again.");
            }
        }

        private DataRow[] GetSelectedTableRows()
        {
            // Selected rows without a bound DataRowView are dropped. The result is an empty array
            // when nothing usable is selected.
            return grid.SelectedRows
                .Cast<DataGridViewRow>()
                .Select(row => row.DataBoundItem as DataRowView)
                .Where(view => view != null)
                .Select(view => view.Row)
                .ToArray();
        }

        private bool ConfirmRowDeletion(int count)
        {
            return MessageBox.Show(
                string.Format("Delete {0} selected row(s)? They will be excluded from the export to Tally.", count),
                "Confirm", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        private void BtnAiAssist_Click(object sender, EventArgs e)
        {
            try
            {
                // The snapshot is taken before any AI records are built or rules applied, so undo
                // returns to the state before the AI step.
                var snapshot = SuspenseClearSnapshot.Of(_table, mappings);
                // AI records are built from the detected ledgers only when none exist yet;
                // existing records are passed to the dialog unchanged.
                if (mappings.AiRecords.Count == 0)
                {
                    mappings.AiRecords = BankSuspenseTable.BuildAiRecordsFromDetectedLedgers(_table, ledgerDetection, 85);
                }

                var aiFrm = new frmAlBankSuspense(ledgersTable, voucherTypesTable, mappings.AiRecords, _table);
                // Rules are applied only when the dialog returns Yes. Any other result leaves the
                // mappings and the table as they were.
                if (aiFrm.ShowDialog() == DialogResult.Yes)
                {
                    mappings.AiRecords = aiFrm.List;
                    RunSilently(ApplyRules);
                    RecordHistory(snapshot, "Apply AI ledger rules");
                    RefreshDetailsPanel();
                }
            }
            catch (Exception ex)
            {
                // Errors go to ErrorHandler rather than the logger used by the other handlers.
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        // Run code that raises control events without those events refreshing
        // the details panel.
        private void RunSilently(Action codeToRun)
        {
            // While isRefreshing is set, CardRefreshSummary_Click ignores events raised by
            // codeToRun.
            isRefreshing = true;
            try
            {
                codeToRun();
                // The counts are refreshed once the grid has finished the edit that may have
                // started this, since counting commits the table and can move rows out of view.
                BeginInvoke(new Action(UpdateSummary));
                // The dirty flag is set only when codeToRun finishes without throwing, because
                // this line follows it inside the try.
                ConfirmBeforeClose = true;
            }
            finally
            {
                isRefreshing = false;
            }
        }

        private void CardRefreshSummary_Click(object sender, EventArgs e)
        {
            // Clicks raised while RunSilently is working are ignored.
            if (isRefreshing)
            {
                return;
            }
            RefreshDetailsPanel();
        }

        // Quick-filter chips + ledger list: hook up the panels' delegates and clicks.
        private void InitQuickFilterChips()
        {
            // A chip shows as selected while the search text already contains its keyword, so
            // clicking it toggles that keyword in or out of the text.
            keywordChips.IsChipSelected = chip =>
                BankSuspenseQuickFilter.ContainsSearchKeyword(txtSearch.Text, chip.Text);
            keywordChips.ChipClicked += ToggleSearchKeyword;
            ledgerTotalCards.IsLedgerSelected = IsCardSelected;
            ledgerTotalCards.LedgerClicked += SelectLedgerCard;
            ledgerTotalCards.ActionClicked += ActivateLedgerCard;
        }

        private void ToggleSearchKeyword(Chip chip)
        {
            txtSearch.Text = BankSuspenseQuickFilter.ToggleSearchKeyword(txtSearch.Text, chip.Text);
        }

        /// <summary>
        /// The suspend state is a counter rather than a flag, so refreshing stays off until it
        /// drops back to zero.
        /// </summary>
        private bool IsRefreshingDetails => _detailsRefreshSuspendCount != 0;

        private void RefreshDetailsPanel()
        {
            if (IsRefreshingDetails)
            {
                return;
            }
            System.Data.DataRow current = GetCurrentDataRow();
            // With no current bound row, the narration preview is reset instead of showing stale
            // data.
            if (current == null)
            {
                ResetNarrationSelection();
                return;
            }
            // Refreshing is skipped only when both the row and the summary filter are unchanged.
            // Switching cards with the same row selected still redraws the preview.
            if (current == selectedRow && query.SummaryFilter == activeSummaryFilter)
            {
                return; // Same transaction in the same card — nothing to refresh.
            }
            selectedRow = current;
            activeSummaryFilter = query.SummaryFilter;
            ShowNarrationPreview(current);
        }

        private static string GetRowValue(DataRow row, string columnName)
        {
            // A null row or a missing column gives an empty string, and a DBNull value also
            // converts to an empty string.
            if (row == null || !row.Table.Columns.Contains(columnName))
            {
                return string.Empty;
            }
            return row[columnName]?.ToString() ?? string.Empty;
        }

        private System.Data.DataRow GetCurrentDataRow()
        {
            // Returns null when there is no current row or the current row is not bound to a
            // DataRowView.
            return (grid.CurrentRow?.DataBoundItem as DataRowView)?.Row;
        }
    }
}
