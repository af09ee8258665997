/*
 * Drives the clearing side of the bank suspense form. It switches the side panel between a
 * narration preview for remaining rows and total cards for cleared ledgers or detected parties,
 * and turns card clicks into grid filters. It writes a ledger or voucher to every row in the
 * current filter and saves keywords so mappings can replay them; it can also move cleared rows
 * back, and undo or redo each change. Every change to the table takes a SuspenseClearSnapshot
 * first, makes its edits inside RunSilently, then calls RecordHistory, which pairs that snapshot
 * with one of the state after. A selected card is held either in query.PartyName or
 * query.ClearedLedgerName, or as a "party:" or "ledger:" term in txtSearch, and the selection
 * helpers read both.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    public partial class frmBankSuspenseV2 : BaseForm
    {
        /// <summary>
        /// Copies the row's narration into the bulk narration box and renders one chip per keyword
        /// extracted from it.
        /// </summary>
        private void ShowNarrationPreview(DataRow row)
        {
            string narration = GetRowValue(row, "Narration");
            txtBulkNarration.Text = narration;
            keywordChips.Render(BuildKeywordChips(narration));
        }

        /// <summary>
        /// With no ledgerDetection the result is an empty list, so Render always receives a list
        /// and never null.
        /// </summary>
        private IReadOnlyList<Chip> BuildKeywordChips(string narration)
        {
            IEnumerable<string> keywords = ledgerDetection?.ExtractKeywords(narration) ?? new List<string>();
            return keywords.Select(keyword => new Chip(keyword)).ToList();
        }

        /// <summary>
        /// Only the selected row, the summary filter and the narration preview are reset; query and
        /// the search box are left as they are.
        /// </summary>
        private void ResetNarrationSelection()
        {
            selectedRow = null;
            activeSummaryFilter = SummaryFilter.None;
            txtBulkNarration.Text = string.Empty;
            keywordChips.Render(new List<Chip>());
        }

        /// <summary>
        /// Brings the panel in line with query.SummaryFilter, and the order of checks matters. A
        /// new mode rebuilds the whole panel. An unchanged detected-party mode rebuilds only when
        /// its filter string has moved. Cleared mode refreshes only the card highlight, and
        /// Remaining redraws the details panel. Example: query holds PartyDetected while
        /// activeSummary is Cleared, so only UpdateCardMode(DetectedParties) runs.
        /// </summary>
        private void SyncCardMode()
        {
            BankSuspenseCardMode mode = ToCardMode(query.SummaryFilter);
            if (mode != activeSummary)
            {
                UpdateCardMode(mode);
                return;
            }

            if (mode == BankSuspenseCardMode.DetectedParties && IsDetectedPartiesFilterStale())
            {
                RefreshDetectedPartiesCards();
                return;
            }

            if (ShowsLedgerCards())
            {
                ledgerTotalCards.RefreshSelection();
                return;
            }

            RefreshDetailsPanel();
        }

        /// <summary>
        /// Every filter other than Cleared and PartyDetected, None included, maps to Remaining.
        /// </summary>
        private static BankSuspenseCardMode ToCardMode(SummaryFilter filter)
        {
            switch (filter)
            {
                case SummaryFilter.Cleared:
                    return BankSuspenseCardMode.Cleared;
                case SummaryFilter.PartyDetected:
                    return BankSuspenseCardMode.DetectedParties;
                default:
                    return BankSuspenseCardMode.Remaining;
            }
        }

        /// <summary>
        /// Resetting lastSearchText to null makes the next staleness check see the detected-party
        /// filter as changed.
        /// </summary>
        private void UpdateCardMode(BankSuspenseCardMode mode)
        {
            activeSummary = mode;
            lastSearchText = null;
            // Narration controls show only in Remaining mode, and the keyword box and cards show
            // only in the two card modes.
            bool ledgerCards = ShowsLedgerCards();
            txtBulkNarration.Visible = !ledgerCards;
            lblBulkNarrationCaption.Visible = !ledgerCards;
            keywordChips.Visible = !ledgerCards;
            lblLedgerCardSummary.Visible = ledgerCards;
            txtKeywords.Visible = ledgerCards;
            ledgerTotalCards.Visible = ledgerCards;
            ledgerTotalCards.ClearCards();
            WithSilentFilterRefresh(ClearDescriptionSearch);

            // The card modes fill their cards and stop here; only Remaining drops the selected row
            // and redraws details.
            if (ledgerCards)
            {
                ApplyLedgerCardMode(mode == BankSuspenseCardMode.DetectedParties);
                return;
            }

            lblKeywordsCaption.Text = "Narration & Keywords";
            selectedRow = null;
            RefreshDetailsPanel();
        }

        /// <summary>
        /// partyMode picks the caption, what activating a card does, and the placeholder of the
        /// card search box, then fills the cards.
        /// </summary>
        private void ApplyLedgerCardMode(bool partyMode)
        {
            lblKeywordsCaption.Text = partyMode ? "Detected Parties" : "Cleared Ledgers";
            ledgerTotalCards.CardAction = partyMode ? LedgerCardAction.AcceptAsLedger : LedgerCardAction.MoveBackToSuspense;
            TextBoxPlaceholder.Set(txtKeywords, partyMode ? "Search detected parties" : "Search cleared ledgers");
            RefreshLedgerCardPanel();
        }

        private void OnCompanyFilterChanged(object sender, EventArgs e)
        {
            // Ignored in Remaining mode and while suppressFilter is set, so the cards are only
            // rebuilt when they are on screen.
            if (!ShowsLedgerCards() || suppressFilter) return;
            RefreshLedgerCardPanel();
        }

        private void OnAmountSortRequested()
        {
            if (ShowsLedgerCards())
                RefreshLedgerCardPanel();
        }

        private void RefreshLedgerCardPanel()
        {
            if (activeSummary == BankSuspenseCardMode.DetectedParties)
            {
                RefreshDetectedPartiesCards();
                return;
            }
            RefreshClearedLedgerCards();
        }

        /// <summary>
        /// Cards come from cleared-ledger totals narrowed by the txtKeywords text, while the
        /// summary also reports the full count. When the selected ledger no longer appears among
        /// the totals, the ledger selection is dropped and the grid filter is applied again.
        /// </summary>
        private void RefreshClearedLedgerCards()
        {
            var ledgers = BankSuspenseTable.GetClearedLedgerTotals(_table);
            var visible = BankSuspenseTable.FilterLedgerTotals(ledgers, txtKeywords.Text);
            lblLedgerCardSummary.Text = BuildLedgerSummaryText(visible, ledgers.Count);
            ledgerTotalCards.Render(visible, ledgers.Count);

            // ApplyLedgerCardSelection returns true only when a ledger is selected and no total
            // carries that name.
            if (!ApplyLedgerCardSelection(ledgers)) return;

            ApplyCardFilter(SummaryFilter.Cleared);
            ApplyFilter();
        }

        /// <summary>
        /// Rows are summed over visible ledgers only. With 3 of 5 ledgers visible the text takes
        /// the "3 of" form before the pluralized total; with all 5 visible only the pluralized
        /// count is shown.
        /// </summary>
        private static string BuildLedgerSummaryText(IReadOnlyList<LedgerTotal> visible, int totalLedgers)
        {
            int rows = visible.Sum(ledger => ledger.RowCount);
            string ledgerText = visible.Count == totalLedgers
                ? StringHelper.Pluralize(visible.Count, "ledger")
                : visible.Count + " of " + StringHelper.Pluralize(totalLedgers, "ledger");
            return ledgerText + "  ·  " + StringHelper.Pluralize(rows, "row") + " cleared";
        }

        /// <summary>
        /// Combines the voucher filter choice, the checked amount ranges and whether the amount
        /// column is numeric; this string is also what RefreshDetectedPartiesCards stores in
        /// lastSearchText.
        /// </summary>
        private string BuildDetectedPartiesFilter()
        {
            return query.BuildDetectedPartiesFilter(cmbVoucherFilter.SelectedValue?.ToString(), SelectedAmountRanges(), BankSuspenseTable.IsAmountColumnNumeric(_table));
        }

        private bool IsDetectedPartiesFilterStale()
        {
            // Ordinal comparison, so after UpdateCardMode nulls lastSearchText any non-null filter
            // counts as stale.
            return !string.Equals(lastSearchText, BuildDetectedPartiesFilter(), StringComparison.Ordinal);
        }

        private void RefreshDetectedPartiesCards()
        {
            // Storing the filter first lets SyncCardMode skip rebuilds until the voucher or amount
            // selections change.
            lastSearchText = BuildDetectedPartiesFilter();
            var parties = BankSuspenseTable.GetDetectedPartyTotals(_table, lastSearchText);
            var visible = BankSuspenseTable.FilterLedgerTotals(parties, txtKeywords.Text);
            lblLedgerCardSummary.Text = BuildPartySummaryText(visible, parties.Count);
            ledgerTotalCards.Render(visible, parties.Count);
        }

        /// <summary>
        /// Same shape as the ledger summary but without the "cleared" suffix, and counts are
        /// spelled by FormatPartyCount.
        /// </summary>
        private static string BuildPartySummaryText(IReadOnlyList<LedgerTotal> visible, int totalParties)
        {
            int rows = visible.Sum(party => party.RowCount);
            string partyText = visible.Count == totalParties
                ? FormatPartyCount(totalParties)
                : visible.Count + " of " + FormatPartyCount(totalParties);
            return partyText + "  ·  " + StringHelper.Pluralize(rows, "row");
        }

        private static string FormatPartyCount(int count)
        {
            // 1 gives "1 party"; 0 or 2 give "0 parties" or "2 parties".
            return count + (count == 1 ? " party" : " parties");
        }

        private bool IsCardSelected(string name)
        {
            // Any mode other than DetectedParties checks the cleared-ledger selection.
            if (activeSummary != BankSuspenseCardMode.DetectedParties)
                return IsClearedLedgerSelected(name);
            return IsPartySelected(name);
        }

        private void SelectLedgerCard(string name)
        {
            if (activeSummary == BankSuspenseCardMode.DetectedParties)
            {
                TogglePartyFilter(name);
                return;
            }
            ToggleClearedLedgerFilter(name);
        }

        /// <summary>
        /// Activation accepts the party as a ledger in party mode; in the other modes it moves the
        /// ledger's rows back to suspense.
        /// </summary>
        private void ActivateLedgerCard(string name)
        {
            if (activeSummary == BankSuspenseCardMode.DetectedParties)
            {
                AcceptPartyAsLedger(name);
                return;
            }
            MoveLedgerBackToSuspense(name);
        }

        /// <summary>
        /// The query name is cleared first so the ledger is held in only one of the two selection
        /// stores. Clicking a selected ledger empties the search. A name that cannot be written as
        /// search text goes into query.ClearedLedgerName with an empty search. Any other name
        /// becomes a "ledger:" term in txtSearch, which GetSelectedClearedLedger parses back.
        /// </summary>
        private void ToggleClearedLedgerFilter(string ledger)
        {
            bool wasSelected = IsClearedLedgerSelected(ledger);
            query.ClearedLedgerName = null;
            if (wasSelected)
            {
                SetQuickFilterText(string.Empty);
                return;
            }

            if (!BankSuspenseQuickFilter.IsSearchableName(ledger))
            {
                query.ClearedLedgerName = ledger;
                SetQuickFilterText(string.Empty);
                return;
            }

            SetQuickFilterText(BankSuspenseQuickFilter.BuildFieldSearchTerm("ledger:", ledger));
        }

        /// <summary>
        /// Returns quietly when no row holds the ledger or the user declines. Otherwise it reverts
        /// the rows, forgets the keyword mappings that fill this ledger, saves the mappings, and
        /// records an undo step. Failures are logged and shown as a short message.
        /// </summary>
        private void MoveLedgerBackToSuspense(string ledger)
        {
            try
            {
                DataRow[] rows = BankSuspenseTable.RowsHoldingLedger(_table, ledger);
                if (rows.Length == 0) return;
                if (!ConfirmMoveBackToSuspense(ledger, rows.Length)) return;

                SuspenseClearSnapshot before = SuspenseClearSnapshot.Of(_table, mappings);
                int movedRows = 0;
                int removedKeywords = 0;
                // Both the table change and the mapping change run inside one RunSilently call,
                // and the counts leave it through the captured locals.
                RunSilently(() =>
                {
                    movedRows = BankSuspenseTable.RevertLedgerOnMatchingRows(rows, ledger);
                    removedKeywords = mappings.ForgetLedger(ledger);
                });
                mappings.Save();
                // The after-snapshot inside RecordHistory is taken once both rows and mappings
                // have changed, so undo restores both.
                RecordHistory(before, "Move \"" + ledger + "\" back to Suspense A/C");
                RefreshDetailsPanel();
                ShowMoveBackResult(movedRows, removedKeywords);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to move a cleared ledger back to Suspense A/C", LogLevel.Error);
                DialogService.ShowInfo("Unable to move those rows back to Suspense A/C. Please try again.");
            }
        }

        private bool ConfirmMoveBackToSuspense(string ledger, int rowCount)
        {
            // Button2 is the default, so pressing Enter answers No.
            return MessageBox.Show(
                "Move " + StringHelper.Pluralize(rowCount, "row") + " back to Suspense A/C from \"" + ledger + "\"?" + Environment.NewLine + Environment.NewLine +
                "Saved keywords that fill in this ledger are removed too, so it will not be cleared again automatically.",
                "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        private static void ShowMoveBackResult(int movedRows, int removedKeywords)
        {
            string message = StringHelper.Pluralize(movedRows, "row") + " moved back to Suspense A/C.";
            // The keyword clause is added only when at least one saved keyword was removed.
            if (removedKeywords > 0)
                message = message + " " + StringHelper.Pluralize(removedKeywords, "saved keyword") + " removed.";
            DialogService.ShowInfo(message);
        }

        /// <summary>
        /// Assigning a TextBox the text it already holds raises no TextChanged, so ApplyFilter is
        /// called directly in that case. A different text is left to its own change event.
        /// </summary>
        private void SetQuickFilterText(string text)
        {
            bool unchanged = string.Equals(txtSearch.Text, text, StringComparison.Ordinal);
            txtSearch.Text = text;
            if (unchanged)
                ApplyFilter();
        }

        /// <summary>
        /// Mirrors ToggleClearedLedgerFilter, using query.PartyName and the "party:" prefix.
        /// </summary>
        private void TogglePartyFilter(string party)
        {
            bool wasSelected = IsPartySelected(party);
            query.PartyName = null;
            if (wasSelected)
            {
                SetQuickFilterText(string.Empty);
                return;
            }

            if (!BankSuspenseQuickFilter.IsSearchableName(party))
            {
                query.PartyName = party;
                SetQuickFilterText(string.Empty);
                return;
            }

            SetQuickFilterText(BankSuspenseQuickFilter.BuildFieldSearchTerm("party:", party));
        }

        private string GetSelectedPartyName()
        {
            // query.PartyName takes precedence over the search box; the result is null when
            // neither holds a party.
            return query.PartyName ?? BankSuspenseQuickFilter.ReadFieldSearchTerm("party:", txtSearch.Text);
        }

        private bool IsPartySelected(string party)
        {
            string selected = GetSelectedPartyName();
            // A null selection never matches, and names compare without regard to case.
            return selected != null && string.Equals(selected, party, StringComparison.OrdinalIgnoreCase);
        }

        private string GetSelectedClearedLedger()
        {
            // Same precedence as GetSelectedPartyName: query.ClearedLedgerName first, then a
            // "ledger:" term parsed from the search text.
            return query.ClearedLedgerName ?? BankSuspenseQuickFilter.ReadFieldSearchTerm("ledger:", txtSearch.Text);
        }

        private bool IsClearedLedgerSelected(string ledger)
        {
            string selected = GetSelectedClearedLedger();
            return selected != null && string.Equals(selected, ledger, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True only when the selection is stale. Selected "Rent" with a total named "rent" gives
        /// false. Selected "Rent" with only "Salary" among the totals gives true, and no selection
        /// gives false.
        /// </summary>
        private bool ApplyLedgerCardSelection(IReadOnlyList<LedgerTotal> ledgers)
        {
            string selected = GetSelectedClearedLedger();
            if (selected == null) return false;
            return !ledgers.Any(ledger => string.Equals(ledger.LedgerName, selected, StringComparison.OrdinalIgnoreCase));
        }

        private void ApplyCardFilter(SummaryFilter filter)
        {
            // The query name is always dropped; the "ledger:" search is cleared only under the
            // conditions in ClearFieldFilter.
            query.ClearedLedgerName = null;
            ClearFieldFilter(filter, SummaryFilter.Cleared, "ledger:");
        }

        private void ClearPartyFilter(SummaryFilter filter)
        {
            query.PartyName = null;
            ClearFieldFilter(filter, SummaryFilter.PartyDetected, "party:");
        }

        /// <summary>
        /// Acts only when the current summary filter or the given one equals target, and when the
        /// search box holds exactly one field term for the prefix. A search that adds other words
        /// to the term is kept.
        /// </summary>
        private void ClearFieldFilter(SummaryFilter filter, SummaryFilter target, string prefix)
        {
            if (query.SummaryFilter != target && filter != target) return;
            if (!IsExactFieldSearch(prefix)) return;
            WithSilentFilterRefresh(ClearCategorySearch);
        }

        private bool IsExactFieldSearch(string prefix)
        {
            // The parsed term is rebuilt and compared with the trimmed search text, ignoring case,
            // so any extra text makes this false.
            string term = BankSuspenseQuickFilter.ReadFieldSearchTerm(prefix, txtSearch.Text);
            if (term == null) return false;
            return string.Equals(txtSearch.Text.Trim(), BankSuspenseQuickFilter.BuildFieldSearchTerm(prefix, term), StringComparison.OrdinalIgnoreCase);
        }

        private void AcceptPartyAsLedger(string party)
        {
            try
            {
                // The party is selected first so that the rows in scope are that party's rows. It
                // is toggled only when not yet selected, since toggling a selected party would
                // deselect it.
                if (!IsPartySelected(party))
                    TogglePartyFilter(party);
                // The party name is passed as the ledger with no voucher.
                if (!ConfirmBulkApply(party, string.Empty)) return;
                ApplyToVisibleRows(party, string.Empty);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to accept the detected party as ledger", LogLevel.Error);
                DialogService.ShowInfo("Unable to use this party as the ledger. Please try again.");
            }
        }

        private void ApplyLedgerAndVoucher()
        {
            // Both combo texts are trimmed. Nothing happens when both are empty, and the inputs
            // are reset only after a confirmed apply.
            string ledger = cmbBulkLedger.Text?.Trim();
            string voucher = cmbBulkVoucherType.Text?.Trim();
            if (string.IsNullOrEmpty(ledger) && string.IsNullOrEmpty(voucher)) return;
            if (!ConfirmBulkApply(ledger, voucher)) return;
            ApplyToVisibleRows(ledger, voucher);
            ResetApplyInputs();
        }

        /// <summary>
        /// Targets the rows matching rowFilter at the time of the call: the ledger goes to column
        /// index 1 and the voucher to 3, each remembered as it is written.
        /// </summary>
        private void ApplyToVisibleRows(string ledger, string voucher)
        {
            bool hasLedger = !string.IsNullOrEmpty(ledger);
            bool hasVoucher = !string.IsNullOrEmpty(voucher);
            SuspenseClearSnapshot before = SuspenseClearSnapshot.Of(_table, mappings);
            RunSilently(() =>
            {
                DataRow[] rows = _table.Select(rowFilter);
                if (hasLedger)
                    ApplyAndRemember(rows, ledger, 1);
                if (hasVoucher)
                    ApplyAndRemember(rows, voucher, 3);
            });
            mappings.Save();
            RecordHistory(before, DescribeApply(ledger, voucher));
            // The party selection is dropped only here, after RememberKeyword has already read it
            // for the party keyword.
            if (hasLedger)
                ClearPartySelection();
        }

        /// <summary>
        /// Example: ledger "Rent" alone gives Apply ledger "Rent"; adding voucher "Payment" joins
        /// the two parts with "and".
        /// </summary>
        private static string DescribeApply(string ledger, string voucher)
        {
            var parts = new List<string>();
            if (!string.IsNullOrEmpty(ledger))
                parts.Add("ledger \"" + ledger + "\"");
            if (!string.IsNullOrEmpty(voucher))
                parts.Add("voucher \"" + voucher + "\"");
            return "Apply " + string.Join(" and ", parts);
        }

        private void ClearPartySelection()
        {
            // Returns when no party is selected, so an unrelated search is left alone.
            if (GetSelectedPartyName() == null) return;
            query.PartyName = null;
            SetQuickFilterText(string.Empty);
        }

        private void ApplyAndRemember(DataRow[] rows, string value, int columnIndex)
        {
            BankSuspenseTable.ApplyLedgerOrVoucher(rows, value, columnIndex);
            RememberKeyword(rows, value, columnIndex);
        }

        /// <summary>
        /// Tries a party keyword first, then the current filter, then one record per row narration;
        /// only the first that succeeds is saved.
        /// </summary>
        private void RememberKeyword(DataRow[] rows, string value, int columnIndex)
        {
            if (RememberPartyKeyword(value, columnIndex)) return;
            if (RememberFilterKeyword(value, columnIndex)) return;
            RememberNarrations(rows, value, columnIndex);
        }

        /// <summary>
        /// Fails when no party is selected, the party cannot be searched by name, or the clause
        /// built from the party and "Amount 1" comes out empty.
        /// </summary>
        private bool RememberPartyKeyword(string value, int columnIndex)
        {
            string party = GetSelectedPartyName();
            if (string.IsNullOrWhiteSpace(party) || !BankSuspenseQuickFilter.IsSearchableName(party)) return false;

            string searchText = BankSuspenseQuickFilter.BuildSearchClause(party, "Amount 1", BankSuspenseTable.IsAmountColumnNumeric(_table));
            if (string.IsNullOrEmpty(searchText)) return false;

            mappings.Remember(new BankSuspenseClearExRecord
            {
                SearchText = searchText,
                Keyword = party,
                Conditions = DescribeConditions(),
                Ledger = value,
                ColumnIndex = columnIndex
            });
            return true;
        }

        private bool RememberFilterKeyword(string value, int columnIndex)
        {
            // When rowFilter holds only row-state clauses, nothing is left and the narration
            // fallback runs instead.
            string searchText = BankSuspenseRule.RemoveRowStateClauses(rowFilter);
            if (string.IsNullOrEmpty(searchText)) return false;

            mappings.Remember(new BankSuspenseClearExRecord
            {
                SearchText = searchText,
                Keyword = txtSearch.Text?.Trim(),
                Conditions = DescribeConditions(),
                Ledger = value,
                ColumnIndex = columnIndex
            });
            return true;
        }

        /// <summary>
        /// Blank narrations are skipped; every other row yields an exact-narration record without
        /// Conditions.
        /// </summary>
        private void RememberNarrations(DataRow[] rows, string value, int columnIndex)
        {
            foreach (DataRow row in rows)
            {
                string narration = GetRowValue(row, "Narration").Trim();
                if (narration.Length == 0) continue;

                mappings.Remember(new BankSuspenseClearExRecord
                {
                    SearchText = BuildNarrationSearch(row),
                    Keyword = narration,
                    Ledger = value,
                    ColumnIndex = columnIndex
                });
            }
        }

        /// <summary>
        /// Example: voucher "Payment" with two checked ranges gives "Voucher: Payment", the
        /// separator, then "Amount:" with both range labels. An "All" voucher is left out, and with
        /// no conditions the result is empty.
        /// </summary>
        private string DescribeConditions()
        {
            var conditions = new List<string>();
            string voucherType = cmbVoucherFilter.SelectedValue?.ToString();
            if (!string.IsNullOrEmpty(voucherType) && voucherType != "All")
                conditions.Add("Voucher: " + voucherType);

            List<string> amounts = amountRangeChecks
                .Where(pair => pair.Key.Checked)
                .Select(pair => pair.Key.Text)
                .ToList();
            if (amounts.Count > 0)
                conditions.Add("Amount: " + string.Join(", ", amounts));

            return string.Join("  ·  ", conditions);
        }

        private bool ConfirmBulkApply(string ledger, string voucher)
        {
            // The dialog shows the trimmed search, the values and the current row count; only OK
            // confirms, and the dialog is disposed afterwards.
            using (var dialog = new frmConfirmBulkApply(txtSearch.Text?.Trim(), ledger, voucher, CountRowsInScope()))
            {
                return dialog.ShowDialog(this) == DialogResult.OK;
            }
        }

        private void ResetApplyInputs()
        {
            // Read before the reset. The search box is cleared and focused only when no voucher
            // was entered.
            bool hadVoucher = !string.IsNullOrWhiteSpace(cmbBulkVoucherType.Text);
            ResetCombo(cmbBulkLedger);
            ResetCombo(cmbBulkVoucherType);
            if (hadVoucher) return;
            txtSearch.Clear();
            txtSearch.Focus();
        }

        /// <summary>
        /// Clears the selection, restores the full item list, then blanks the text, in that order.
        /// </summary>
        private static void ResetCombo(SearchableComboBox combo)
        {
            combo.SelectedIndex = -1;
            combo.ShowAllItems();
            combo.Text = string.Empty;
        }

        private void cmbLedger_TextChanged(object sender, EventArgs e)
        {
            UpdateApplyScopeHint();
        }

        private void cmbVoucher_TextChanged(object sender, EventArgs e)
        {
            UpdateApplyScopeHint();
        }

        private void UpdateApplyScopeHint()
        {
            bool hasLedger = !string.IsNullOrWhiteSpace(cmbBulkLedger.Text);
            bool hasVoucher = !string.IsNullOrWhiteSpace(cmbBulkVoucherType.Text);
            // Hidden while both inputs are blank; otherwise the count is recomputed through
            // CountRowsInScope on every text change.
            lblApplyScope.Visible = hasLedger || hasVoucher;
            if (!lblApplyScope.Visible) return;

            int rowCount = CountRowsInScope();
            lblApplyScope.Text = "Applies to all " + rowCount + " visible rows";
        }

        private void ApplyInput_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            // Suppressing the key press keeps Enter from reaching the combo once the apply runs.
            e.SuppressKeyPress = true;
            ApplyLedgerAndVoucher();
        }

        /// <summary>
        /// Saves a manual cell edit as an exact-narration record. Rows not bound to a DataRowView
        /// and blank values are skipped. A voucher column maps to target index 3, and any other
        /// column maps to 1.
        /// </summary>
        private void RememberCellEdit(int rowIndex, int columnIndex)
        {
            DataRow row = (grid.Rows[rowIndex].DataBoundItem as DataRowView)?.Row;
            if (row == null) return;

            string value = grid.Rows[rowIndex].Cells[columnIndex].Value?.ToString().Trim();
            if (string.IsNullOrEmpty(value)) return;

            int targetColumn = !IsVoucherColumn(columnIndex) ? 1 : 3;
            string narration = GetRowValue(row, "Narration").Trim();
            mappings.Remember(new BankSuspenseClearExRecord
            {
                SearchText = BuildNarrationSearch(row),
                Keyword = narration,
                Ledger = value,
                ColumnIndex = targetColumn
            });
        }

        /// <summary>
        /// Example: narration "NEFT ABC" becomes Narration = 'NEFT ABC', with EscapeLiteralValue
        /// applied to the value; a blank narration gives an empty string.
        /// </summary>
        private static string BuildNarrationSearch(DataRow row)
        {
            string narration = GetRowValue(row, "Narration").Trim();
            if (string.IsNullOrEmpty(narration)) return string.Empty;
            return "Narration = '" + BankSuspenseQuickFilter.EscapeLiteralValue(narration) + "'";
        }

        /// <summary>
        /// Refreshes rowFilter before counting. With no table the count is 0, and on any failure it
        /// logs a warning and returns 1.
        /// </summary>
        private int CountRowsInScope()
        {
            if (_table == null) return 0;
            try
            {
                RefreshFilterExpression();
                // With no filter string every row of the table is in scope.
                if (string.IsNullOrEmpty(rowFilter)) return _table.Rows.Count;
                return _table.Select(rowFilter).Length;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to count rows in current apply scope", LogLevel.Warning);
                return 1;
            }
        }

        private void btnSavedKeywords_Click(object sender, EventArgs e)
        {
            using (var dialog = new frmSavedKeywords(mappings))
            {
                // A cancelled dialog does nothing, and a revert request wins over a chosen company
                // mapping.
                if (dialog.ShowDialog() != DialogResult.OK) return;

                if (dialog.IsRevertAppliedRequested)
                {
                    RevertKeywordClears();
                    return;
                }

                if (dialog.SelectedCompanyMapping != null)
                    ApplyCompanyKeywords(dialog.SelectedCompanyMapping);
            }
        }

        /// <summary>
        /// Moves rows cleared by applied mappings back to suspense and records it as one undo step;
        /// failures are logged and reported.
        /// </summary>
        private void RevertKeywordClears()
        {
            try
            {
                int movedRows = 0;
                SuspenseClearSnapshot before = SuspenseClearSnapshot.Of(_table, mappings);
                RunSilently(() => movedRows = mappings.RevertAllApplied(_table));
                RecordHistory(before, "Move keyword-cleared rows back to Suspense A/C");
                RefreshDetailsPanel();
                ShowRevertResult(movedRows);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to revert the auto applied bank suspense keywords", LogLevel.Error);
                DialogService.ShowInfo("Unable to revert the auto applied keywords. Please try again.");
            }
        }

        private static void ShowRevertResult(int movedRows)
        {
            // The zero case has its own message; otherwise the pluralized count is reported.
            DialogService.ShowInfo(movedRows == 0
                ? "No rows needed to go back to Suspense A/C. Your saved keywords are unchanged."
                : StringHelper.Pluralize(movedRows, "row") + " moved back to Suspense A/C. Your saved keywords are still saved.");
        }

        private void ApplyCompanyKeywords(BankSuspenseClearByCompany mapping)
        {
            int clearedRows = 0;
            SuspenseClearSnapshot before = SuspenseClearSnapshot.Of(_table, mappings);
            // Records are normalized before ApplyRecords runs, so a stored column index of 0 is
            // applied to the ledger column.
            RunSilently(() => clearedRows = BankSuspenseMappings.ApplyRecords(_table, mapping.Records.Select(NormalizeColumnIndex)));
            RecordHistory(before, "Apply keywords saved for " + mapping.CompanyName);
            RefreshDetailsPanel();
            ShowCompanyApplyResult(mapping.CompanyName, clearedRows);
        }

        private static void ShowCompanyApplyResult(string companyName, int clearedRows)
        {
            // Zero matches get their own message instead of a count.
            if (clearedRows == 0)
            {
                DialogService.ShowInfo("No pending Suspense A/C rows matched the keywords saved for " + companyName + ".");
                return;
            }
            DialogService.ShowInfo(StringHelper.Pluralize(clearedRows, "row") + " cleared using the keywords saved for " + companyName + ".");
        }

        /// <summary>
        /// Only index 0 is changed: a new record with index 1 is returned, and any other record
        /// passes through as it is.
        /// </summary>
        private static BankSuspenseClearExRecord NormalizeColumnIndex(BankSuspenseClearExRecord record)
        {
            if (record.ColumnIndex != 0) return record;
            return new BankSuspenseClearExRecord
            {
                SearchText = record.SearchText,
                Keyword = record.Keyword,
                Conditions = record.Conditions,
                Ledger = record.Ledger,
                ColumnIndex = 1
            };
        }

        private void grid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Snapshot taken before the edit and kept in lastClearSnapshot.
            lastClearSnapshot = SuspenseClearSnapshot.Of(_table, mappings);
            // The row is held in edit, so a row the edit clears does not leave the filtered view
            // while the grid is still closing its editor.
            (grid.Rows[e.RowIndex].DataBoundItem as DataRowView)?.BeginEdit();
        }

        private void grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The edited values are written once the grid has moved on, since the grid fails when
            // the row it is leaving drops out of the view under it.
            DataRow row = (grid.Rows[e.RowIndex].DataBoundItem as DataRowView)?.Row;
            // Works only when the row is in edit with proposed values, as after BeginEdit in
            // grid_CellBeginEdit.
            if (row == null || !row.HasVersion(DataRowVersion.Proposed)) return;
            // The proposed values are copied, the edit is cancelled so the row leaves edit
            // unchanged, and the copy is written back on a later message-loop turn with the
            // summary updated.
            object[] values = row.ItemArray;
            row.CancelEdit();
            BeginInvoke(new Action(() => { row.ItemArray = values; UpdateSummary(); }));
        }

        private void RecordHistory(SuspenseClearSnapshot before, string description)
        {
            // A null snapshot records nothing; otherwise the after-snapshot is taken now.
            if (before == null) return;
            clearHistory.Record(before, SuspenseClearSnapshot.Of(_table, mappings), description);
            UpdateUndoRedoButtons();
        }

        private void btnUndo_Click(object sender, EventArgs e)
        {
            Undo();
        }

        private void btnRedo_Click(object sender, EventArgs e)
        {
            Redo();
        }

        private void Undo()
        {
            // Does nothing when the history has no step to undo.
            if (!clearHistory.CanUndo) return;
            RunHistoryStep(UndoClear);
        }

        private void Redo()
        {
            // Does nothing when the history has no step to redo.
            if (!clearHistory.CanRedo) return;
            RunHistoryStep(RedoClear);
        }

        /// <summary>
        /// Cancels any open grid edit first, then saves the scroll position and the current row
        /// keys, runs the step silently, saves the mappings and refreshes. The grid position is
        /// restored later through BeginInvoke, after the grid has rebound.
        /// </summary>
        private void RunHistoryStep(Action step)
        {
            try
            {
                grid.CancelEdit();
                int firstRow = grid.FirstDisplayedScrollingRowIndex;
                HashSet<string> keysBefore = CaptureRowKeys();
                RunSilently(() => step());
                mappings.Save();
                RefreshDetailsPanel();
                UpdateUndoRedoButtons();
                BeginInvoke(new Action(() => RestoreGridPosition(firstRow, keysBefore)));
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to undo or redo a suspense clear", LogLevel.Error);
                DialogService.ShowInfo("Unable to undo or redo that change. Please try again.");
            }
        }

        private bool ShowsLedgerCards()
        {
            // True in both Cleared and DetectedParties modes.
            return activeSummary != BankSuspenseCardMode.Remaining;
        }

        /// <summary>
        /// Restores the scroll position, then focuses the ledger cell of the first grid row whose
        /// key was not in the table before the step.
        /// </summary>
        private void RestoreGridPosition(int firstDisplayedRow, HashSet<string> keysBefore)
        {
            RestoreScrollPosition(firstDisplayedRow);
            // A row that the step brought into the table is focused, so the user sees it.
            foreach (DataGridViewRow gridRow in grid.Rows)
            {
                if (gridRow.DataBoundItem is DataRowView view && !keysBefore.Contains(BankRowKeys.GetKey(view.Row)))
                {
                    FocusLedgerCell(gridRow.Index);
                    return;
                }
            }
        }

        private HashSet<string> CaptureRowKeys()
        {
            // Row keys are compared without regard to case.
            return new HashSet<string>(
                _table.Rows.Cast<DataRow>().Select(row => BankRowKeys.GetKey(row)),
                StringComparer.OrdinalIgnoreCase);
        }

        private void UpdateUndoRedoButtons()
        {
            // Undo and Redo are visible only in the Cleared view but are enabled from the history
            // in any view.
            bool clearedView = query.SummaryFilter == SummaryFilter.Cleared;
            btnUndo.Visible = clearedView;
            btnRedo.Visible = clearedView;
            btnUndo.Enabled = clearHistory.CanUndo;
            btnRedo.Enabled = clearHistory.CanRedo;
            toolTip.SetToolTip(btnUndo, BuildHistoryToolTip("Undo", clearHistory.NextUndo, "Ctrl+Z"));
            toolTip.SetToolTip(btnRedo, BuildHistoryToolTip("Redo", clearHistory.NextRedo, "Ctrl+Y"));
            ArrangeFooterButtons();
        }

        /// <summary>
        /// With no step the tooltip is just the action and its shortcut; otherwise it adds the step
        /// description and its pluralized row-change count, followed by a second line.
        /// </summary>
        private static string BuildHistoryToolTip(string action, SuspenseClearStep step, string shortcut)
        {
            if (step == null)
                return action + " (" + shortcut + ")";
            return action + ": " + step.Description + " · " + StringHelper.Pluralize(step.RowChanges.Count, "row") + " (" + shortcut + ")"
                + Environment.NewLine + "Keeps the last 10 changes.";
        }
    }
}
