using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    public partial class frmBankSuspenseV2 : BaseForm
    {
        private void ShowNarrationPreview(DataRow row)
        {
            string narration = FJ61gn8PK6(row, "Narration");
            CwgjIYP8Os.Text = narration;
            KEwjNwyy8C.Render(BuildKeywordChips(narration));
        }

        private IReadOnlyList<Chip> BuildKeywordChips(string narration)
        {
            IEnumerable<string> keywords = stp0c92Km0?.ExtractKeywords(narration) ?? new List<string>();
            return keywords.Select(keyword => new Chip(keyword)).ToList();
        }

        private void ResetNarrationSelection()
        {
            LP40bRyRd1 = null;
            EkU0NL1pGQ = SummaryFilter.None;
            CwgjIYP8Os.Text = string.Empty;
            KEwjNwyy8C.Render(new List<Chip>());
        }

        private void SyncCardMode()
        {
            KnmFNohe9kS7tc7qT1 mode = ToCardMode(s5r0X2VJWE.SummaryFilter);
            // A mode change rebuilds the whole panel; the later branches only refresh within the
            // current mode.
            if (mode != reh02IcFa5)
            {
                UpdateCardMode(mode);
                return;
            }

            // Detected party cards depend on the voucher and amount filters, so they are rebuilt
            // only when the filter string differs from the one they were built with.
            if (mode == KnmFNohe9kS7tc7qT1.DetectedParties && IsDetectedPartiesFilterStale())
            {
                RefreshDetectedPartiesCards();
                return;
            }

            if (cJF00eBU0D())
            {
                M26jcOq14v.RefreshSelection();
                return;
            }

            x3f1I0ABNE();
        }

        private static KnmFNohe9kS7tc7qT1 ToCardMode(SummaryFilter filter)
        {
            switch (filter)
            {
                case SummaryFilter.Cleared:
                    return KnmFNohe9kS7tc7qT1.Cleared;
                case SummaryFilter.PartyDetected:
                    return KnmFNohe9kS7tc7qT1.DetectedParties;
                default:
                    return KnmFNohe9kS7tc7qT1.Remaining;
            }
        }

        private void UpdateCardMode(KnmFNohe9kS7tc7qT1 mode)
        {
            reh02IcFa5 = mode;
            // Forget the last party filter so the next party refresh always rebuilds.
            fOm0BmMe2w = null;
            bool ledgerCards = cJF00eBU0D();
            CwgjIYP8Os.Visible = !ledgerCards;
            GDijgpUGMu.Visible = !ledgerCards;
            KEwjNwyy8C.Visible = !ledgerCards;
            kRjjbWNguN.Visible = ledgerCards;
            cVJjOUEfXp.Visible = ledgerCards;
            M26jcOq14v.Visible = ledgerCards;
            // Cards from the previous mode must not linger while the new mode loads.
            M26jcOq14v.ClearCards();
            uEU1741d2t(r3y0K2FQg2);

            if (ledgerCards)
            {
                ApplyLedgerCardMode(mode == KnmFNohe9kS7tc7qT1.DetectedParties);
                return;
            }

            nNLjXBQfBv.Text = "Narration & Keywords";
            LP40bRyRd1 = null;
            x3f1I0ABNE();
        }

        private void ApplyLedgerCardMode(bool partyMode)
        {
            nNLjXBQfBv.Text = partyMode ? "Detected Parties" : "Cleared Ledgers";
            M26jcOq14v.CardAction = partyMode ? LedgerCardAction.AcceptAsLedger : LedgerCardAction.MoveBackToSuspense;
            TextBoxPlaceholder.Set(cVJjOUEfXp, partyMode ? "Search detected parties" : "Search cleared ledgers");
            RefreshLedgerCardPanel();
        }

        private void OnCompanyFilterChanged(object sender, EventArgs e)
        {
            if (!cJF00eBU0D() || JBs0g0gkoK) return;
            RefreshLedgerCardPanel();
        }

        private void OnAmountSortRequested()
        {
            if (cJF00eBU0D())
                RefreshLedgerCardPanel();
        }

        private void RefreshLedgerCardPanel()
        {
            if (reh02IcFa5 == KnmFNohe9kS7tc7qT1.DetectedParties)
            {
                RefreshDetectedPartiesCards();
                return;
            }
            RefreshClearedLedgerCards();
        }

        private void RefreshClearedLedgerCards()
        {
            var ledgers = BankSuspenseTable.GetClearedLedgerTotals(_table);
            var visible = BankSuspenseTable.FilterLedgerTotals(ledgers, cVJjOUEfXp.Text);
            kRjjbWNguN.Text = BuildLedgerSummaryText(visible, ledgers.Count);
            M26jcOq14v.Render(visible, ledgers.Count);

            // Nothing more to do unless a selected ledger has vanished from the cleared totals.
            if (!ApplyLedgerCardSelection(ledgers)) return;

            ApplyCardFilter(SummaryFilter.Cleared);
            T2j5v276jq();
        }

        private static string BuildLedgerSummaryText(IReadOnlyList<LedgerTotal> visible, int totalLedgers)
        {
            int rows = visible.Sum(ledger => ledger.RowCount);
            // Shows "3 of 5 ledgers" while the search narrows the list, and "5 ledgers" when it
            // shows all of them.
            string ledgerText = visible.Count == totalLedgers
                ? StringHelper.Pluralize(visible.Count, "ledger")
                : visible.Count + " of " + StringHelper.Pluralize(totalLedgers, "ledger");
            return ledgerText + "  ·  " + StringHelper.Pluralize(rows, "row") + " cleared";
        }

        private string BuildDetectedPartiesFilter()
        {
            return s5r0X2VJWE.BuildDetectedPartiesFilter(f5ajfLZRgx.SelectedValue?.ToString(), wrR5GhKYd6(), BankSuspenseTable.IsAmountColumnNumeric(_table));
        }

        private bool IsDetectedPartiesFilterStale()
        {
            // Ordinal comparison; a null stored filter never equals a built filter, so the first
            // check after a mode change counts as stale.
            return !string.Equals(fOm0BmMe2w, BuildDetectedPartiesFilter(), StringComparison.Ordinal);
        }

        private void RefreshDetectedPartiesCards()
        {
            fOm0BmMe2w = BuildDetectedPartiesFilter();
            var parties = BankSuspenseTable.GetDetectedPartyTotals(_table, fOm0BmMe2w);
            var visible = BankSuspenseTable.FilterLedgerTotals(parties, cVJjOUEfXp.Text);
            kRjjbWNguN.Text = BuildPartySummaryText(visible, parties.Count);
            M26jcOq14v.Render(visible, parties.Count);
        }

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
            return count + (count == 1 ? " party" : " parties");
        }

        private bool IsCardSelected(string name)
        {
            if (reh02IcFa5 != KnmFNohe9kS7tc7qT1.DetectedParties)
                return IsClearedLedgerSelected(name);
            return IsPartySelected(name);
        }

        private void SelectLedgerCard(string name)
        {
            if (reh02IcFa5 == KnmFNohe9kS7tc7qT1.DetectedParties)
            {
                TogglePartyFilter(name);
                return;
            }
            ToggleClearedLedgerFilter(name);
        }

        private void ActivateLedgerCard(string name)
        {
            if (reh02IcFa5 == KnmFNohe9kS7tc7qT1.DetectedParties)
            {
                AcceptPartyAsLedger(name);
                return;
            }
            MoveLedgerBackToSuspense(name);
        }

        private void ToggleClearedLedgerFilter(string ledger)
        {
            // Read the selection before clearing the stored name, because the stored name takes
            // part in the check. Clicking the selected card deselects it; clicking another selects
            // it.
            bool wasSelected = IsClearedLedgerSelected(ledger);
            s5r0X2VJWE.ClearedLedgerName = null;
            if (wasSelected)
            {
                SetQuickFilterText(string.Empty);
                return;
            }

            // Names that cannot be written as a "ledger:" search term are held in
            // ClearedLedgerName instead, and the quick filter text is emptied so the two never
            // both apply.
            if (!BankSuspenseQuickFilter.IsSearchableName(ledger))
            {
                s5r0X2VJWE.ClearedLedgerName = ledger;
                SetQuickFilterText(string.Empty);
                return;
            }

            SetQuickFilterText(BankSuspenseQuickFilter.BuildFieldSearchTerm("ledger:", ledger));
        }

        private void MoveLedgerBackToSuspense(string ledger)
        {
            try
            {
                // Returns early with no prompt when the ledger holds no rows.
                DataRow[] rows = BankSuspenseTable.RowsHoldingLedger(_table, ledger);
                if (rows.Length == 0) return;
                if (!ConfirmMoveBackToSuspense(ledger, rows.Length)) return;

                // The snapshot is taken before any change so undo can restore rows and saved
                // keywords together.
                SuspenseClearSnapshot before = SuspenseClearSnapshot.Of(_table, N5C0LTTmvE);
                int movedRows = 0;
                int removedKeywords = 0;
                UUy1P3Z751(() =>
                {
                    movedRows = BankSuspenseTable.MoveBackToSuspense(rows);
                    // Keywords that fill in this ledger are dropped as well, so the rows are not
                    // cleared again automatically.
                    removedKeywords = N5C0LTTmvE.ForgetLedger(ledger);
                });
                // Keywords are saved once, after the batch, not per row.
                N5C0LTTmvE.Save();
                RecordHistory(before, "Move \"" + ledger + "\" back to Suspense A/C");
                x3f1I0ABNE();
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
            return MessageBox.Show(
                "Move " + StringHelper.Pluralize(rowCount, "row") + " back to Suspense A/C from \"" + ledger + "\"?" + Environment.NewLine + Environment.NewLine +
                "Saved keywords that fill in this ledger are removed too, so it will not be cleared again automatically.",
                "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        private static void ShowMoveBackResult(int movedRows, int removedKeywords)
        {
            string message = StringHelper.Pluralize(movedRows, "row") + " moved back to Suspense A/C.";
            if (removedKeywords > 0)
                message = message + " " + StringHelper.Pluralize(removedKeywords, "saved keyword") + " removed.";
            DialogService.ShowInfo(message);
        }

        private void SetQuickFilterText(string text)
        {
            // Setting Text to the same value raises no TextChanged, so the refresh is run by hand
            // only when nothing changed; otherwise the text change drives it.
            bool unchanged = string.Equals(AokjWxxlc8.Text, text, StringComparison.Ordinal);
            AokjWxxlc8.Text = text;
            if (unchanged)
                T2j5v276jq();
        }

        private void TogglePartyFilter(string party)
        {
            bool wasSelected = IsPartySelected(party);
            s5r0X2VJWE.PartyName = null;
            if (wasSelected)
            {
                SetQuickFilterText(string.Empty);
                return;
            }

            // Same rule as for ledgers: a party that cannot be expressed as a "party:" term is
            // kept in PartyName and the search box is emptied.
            if (!BankSuspenseQuickFilter.IsSearchableName(party))
            {
                s5r0X2VJWE.PartyName = party;
                SetQuickFilterText(string.Empty);
                return;
            }

            SetQuickFilterText(BankSuspenseQuickFilter.BuildFieldSearchTerm("party:", party));
        }

        private string GetSelectedPartyName()
        {
            // A name held directly wins over one read from the search box, since only one of them
            // is set at a time.
            return s5r0X2VJWE.PartyName ?? BankSuspenseQuickFilter.ReadFieldSearchTerm("party:", AokjWxxlc8.Text);
        }

        private bool IsPartySelected(string party)
        {
            string selected = GetSelectedPartyName();
            return selected != null && string.Equals(selected, party, StringComparison.OrdinalIgnoreCase);
        }

        private string GetSelectedClearedLedger()
        {
            return s5r0X2VJWE.ClearedLedgerName ?? BankSuspenseQuickFilter.ReadFieldSearchTerm("ledger:", AokjWxxlc8.Text);
        }

        private bool IsClearedLedgerSelected(string ledger)
        {
            string selected = GetSelectedClearedLedger();
            return selected != null && string.Equals(selected, ledger, StringComparison.OrdinalIgnoreCase);
        }

        private bool ApplyLedgerCardSelection(IReadOnlyList<LedgerTotal> ledgers)
        {
            // Returns true only when a ledger is selected but no cleared ledger of that name is
            // left, e.g. after its rows moved back to suspense; the caller then drops the stale
            // selection.
            string selected = GetSelectedClearedLedger();
            if (selected == null) return false;
            return !ledgers.Any(ledger => string.Equals(ledger.Name, selected, StringComparison.OrdinalIgnoreCase));
        }

        private void ApplyCardFilter(SummaryFilter filter)
        {
            s5r0X2VJWE.ClearedLedgerName = null;
            ClearFieldFilter(filter, SummaryFilter.Cleared, "ledger:");
        }

        private void ClearPartyFilter(SummaryFilter filter)
        {
            s5r0X2VJWE.PartyName = null;
            ClearFieldFilter(filter, SummaryFilter.PartyDetected, "party:");
        }

        private void ClearFieldFilter(SummaryFilter filter, SummaryFilter target, string prefix)
        {
            // Acts only when the current or requested summary filter is the one this prefix
            // belongs to.
            if (s5r0X2VJWE.SummaryFilter != target && filter != target) return;
            // Only a search box holding exactly one prefixed term is cleared; a free text search
            // the user typed around it is kept.
            if (!IsExactFieldSearch(prefix)) return;
            uEU1741d2t(sAj0Ayd1i3);
        }

        private bool IsExactFieldSearch(string prefix)
        {
            string term = BankSuspenseQuickFilter.ReadFieldSearchTerm(prefix, AokjWxxlc8.Text);
            if (term == null) return false;
            return string.Equals(AokjWxxlc8.Text.Trim(), BankSuspenseQuickFilter.BuildFieldSearchTerm(prefix, term), StringComparison.OrdinalIgnoreCase);
        }

        private void AcceptPartyAsLedger(string party)
        {
            try
            {
                // Select the party first so the visible rows, and the confirm dialog count, are
                // the party's rows.
                if (!IsPartySelected(party))
                    TogglePartyFilter(party);
                // An empty voucher means only the ledger is written.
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
            string ledger = qeuj2vytEo.Text?.Trim();
            string voucher = yyvjBWtBY6.Text?.Trim();
            // Nothing to apply when both boxes are empty; whitespace alone counts as empty after
            // trimming.
            if (string.IsNullOrEmpty(ledger) && string.IsNullOrEmpty(voucher)) return;
            if (!ConfirmBulkApply(ledger, voucher)) return;
            ApplyToVisibleRows(ledger, voucher);
            ResetApplyInputs();
        }

        private void ApplyToVisibleRows(string ledger, string voucher)
        {
            bool hasLedger = !string.IsNullOrEmpty(ledger);
            bool hasVoucher = !string.IsNullOrEmpty(voucher);
            SuspenseClearSnapshot before = SuspenseClearSnapshot.Of(_table, N5C0LTTmvE);
            UUy1P3Z751(() =>
            {
                // Rows are taken from the current filter inside the batch, so exactly the visible
                // rows are changed.
                DataRow[] rows = _table.Select(U5v0IAlYmT);
                // Column 1 receives the ledger and column 3 the voucher type; saved keywords
                // record the same index.
                if (hasLedger)
                    ApplyAndRemember(rows, ledger, 1);
                if (hasVoucher)
                    ApplyAndRemember(rows, voucher, 3);
            });
            N5C0LTTmvE.Save();
            RecordHistory(before, DescribeApply(ledger, voucher));
            // Once a ledger is assigned the party's rows leave the view, so the party selection no
            // longer matches anything.
            if (hasLedger)
                ClearPartySelection();
        }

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
            if (GetSelectedPartyName() == null) return;
            s5r0X2VJWE.PartyName = null;
            SetQuickFilterText(string.Empty);
        }

        private void ApplyAndRemember(DataRow[] rows, string value, int columnIndex)
        {
            BankSuspenseTable.ApplyLedgerOrVoucher(rows, value, columnIndex);
            RememberKeyword(rows, value, columnIndex);
        }

        private void RememberKeyword(DataRow[] rows, string value, int columnIndex)
        {
            // Only one kind of keyword is saved per apply: a selected party first, then the active
            // filter, and per-row narrations only when neither gives a search.
            if (RememberPartyKeyword(value, columnIndex)) return;
            if (RememberFilterKeyword(value, columnIndex)) return;
            RememberNarrations(rows, value, columnIndex);
        }

        private bool RememberPartyKeyword(string value, int columnIndex)
        {
            string party = GetSelectedPartyName();
            if (string.IsNullOrWhiteSpace(party) || !BankSuspenseQuickFilter.IsSearchableName(party)) return false;

            // The party search is built against "Amount 1", and the amount column type decides how
            // amounts are written in the clause.
            string searchText = BankSuspenseQuickFilter.BuildSearchClause(party, "Amount 1", BankSuspenseTable.IsAmountColumnNumeric(_table));
            if (string.IsNullOrEmpty(searchText)) return false;

            N5C0LTTmvE.Remember(new BankSuspenseClearExRecord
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
            // Row state clauses are removed so the saved search matches new rows and not just
            // those still pending.
            string searchText = BankSuspenseRule.RemoveRowStateClauses(U5v0IAlYmT);
            if (string.IsNullOrEmpty(searchText)) return false;

            N5C0LTTmvE.Remember(new BankSuspenseClearExRecord
            {
                SearchText = searchText,
                Keyword = AokjWxxlc8.Text?.Trim(),
                Conditions = DescribeConditions(),
                Ledger = value,
                ColumnIndex = columnIndex
            });
            return true;
        }

        private void RememberNarrations(DataRow[] rows, string value, int columnIndex)
        {
            foreach (DataRow row in rows)
            {
                string narration = FJ61gn8PK6(row, "Narration").Trim();
                // Rows with blank narration give no keyword.
                if (narration.Length == 0) continue;

                N5C0LTTmvE.Remember(new BankSuspenseClearExRecord
                {
                    SearchText = BuildNarrationSearch(row),
                    Keyword = narration,
                    Ledger = value,
                    ColumnIndex = columnIndex
                });
            }
        }

        private string DescribeConditions()
        {
            var conditions = new List<string>();
            string voucherType = f5ajfLZRgx.SelectedValue?.ToString();
            // "All" is the no-filter choice, so it is not recorded as a condition.
            if (!string.IsNullOrEmpty(voucherType) && voucherType != "All")
                conditions.Add("Voucher: " + voucherType);

            List<string> amounts = Nnd0YaRIc6
                .Where(pair => pair.Key.Checked)
                .Select(pair => pair.Key.Text)
                .ToList();
            if (amounts.Count > 0)
                conditions.Add("Amount: " + string.Join(", ", amounts));

            return string.Join("  ·  ", conditions);
        }

        private bool ConfirmBulkApply(string ledger, string voucher)
        {
            using (var dialog = new frmConfirmBulkApply(AokjWxxlc8.Text?.Trim(), ledger, voucher, CountRowsInScope()))
            {
                return dialog.ShowDialog(this) == DialogResult.OK;
            }
        }

        private void ResetApplyInputs()
        {
            // Checked before the combos are reset, since the reset clears their text.
            bool hadVoucher = !string.IsNullOrWhiteSpace(yyvjBWtBY6.Text);
            ResetCombo(qeuj2vytEo);
            ResetCombo(yyvjBWtBY6);
            // After a voucher-only or voucher-and-ledger apply the search text is kept; after a
            // ledger-only apply it is cleared for the next search.
            if (hadVoucher) return;
            AokjWxxlc8.Clear();
            AokjWxxlc8.Focus();
        }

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
            bool hasLedger = !string.IsNullOrWhiteSpace(qeuj2vytEo.Text);
            bool hasVoucher = !string.IsNullOrWhiteSpace(yyvjBWtBY6.Text);
            KX8p57cFh0.Visible = hasLedger || hasVoucher;
            if (!KX8p57cFh0.Visible) return;

            int rowCount = CountRowsInScope();
            KX8p57cFh0.Text = "Applies to all " + rowCount + " visible rows";
        }

        private void ApplyInput_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            // Stops the Enter key from also reaching the control after it starts the apply.
            e.SuppressKeyPress = true;
            ApplyLedgerAndVoucher();
        }

        private void RememberCellEdit(int rowIndex, int columnIndex)
        {
            DataRow row = (V1u0VoKqQ4.Rows[rowIndex].DataBoundItem as DataRowView)?.Row;
            if (row == null) return;

            string value = V1u0VoKqQ4.Rows[rowIndex].Cells[columnIndex].Value?.ToString().Trim();
            if (string.IsNullOrEmpty(value)) return;

            // Edits in the voucher column are saved against column 3, all others against the
            // ledger column 1.
            int targetColumn = !nqd5uG2EUe(columnIndex) ? 1 : 3;
            string narration = FJ61gn8PK6(row, "Narration").Trim();
            N5C0LTTmvE.Remember(new BankSuspenseClearExRecord
            {
                SearchText = BuildNarrationSearch(row),
                Keyword = narration,
                Ledger = value,
                ColumnIndex = targetColumn
            });
        }

        private static string BuildNarrationSearch(DataRow row)
        {
            string narration = FJ61gn8PK6(row, "Narration").Trim();
            // Blank narration gives an empty search, not a clause matching empty narration.
            if (string.IsNullOrEmpty(narration)) return string.Empty;
            // The narration is escaped because it is inlined as a quoted literal in a DataTable
            // filter expression.
            return "Narration = '" + BankSuspenseQuickFilter.EscapeLiteralValue(narration) + "'";
        }

        private int CountRowsInScope()
        {
            if (_table == null) return 0;
            try
            {
                OYy5PCUi55();
                // With no filter string this returns 1, not the table's row count.
                if (string.IsNullOrEmpty(U5v0IAlYmT)) return 1;
                return _table.Select(U5v0IAlYmT).Length;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to count rows in current apply scope", LogLevel.Warning);
                // A failed count also gives 1, so the hint and confirm dialog still appear.
                return 1;
            }
        }

        private void btnSavedKeywords_Click(object sender, EventArgs e)
        {
            using (var dialog = new frmSavedKeywords(N5C0LTTmvE))
            {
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

        private void RevertKeywordClears()
        {
            try
            {
                int movedRows = 0;
                SuspenseClearSnapshot before = SuspenseClearSnapshot.Of(_table, N5C0LTTmvE);
                UUy1P3Z751(() => movedRows = BankSuspenseTable.RevertKeywordClears(_table));
                RecordHistory(before, "Move keyword-cleared rows back to Suspense A/C");
                x3f1I0ABNE();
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
            DialogService.ShowInfo(movedRows == 0
                ? "No rows needed to go back to Suspense A/C. Your saved keywords are unchanged."
                : StringHelper.Pluralize(movedRows, "row") + " moved back to Suspense A/C. Your saved keywords are still saved.");
        }

        private void ApplyCompanyKeywords(BankSuspenseClearByCompany mapping)
        {
            int clearedRows = 0;
            SuspenseClearSnapshot before = SuspenseClearSnapshot.Of(_table, N5C0LTTmvE);
            UUy1P3Z751(() =>
            {
                foreach (BankSuspenseClearExRecord record in mapping.Records)
                    clearedRows += BankSuspenseTable.ApplyKeyword(_table, NormalizeColumnIndex(record));
            });
            RecordHistory(before, "Apply keywords saved for " + mapping.CompanyName);
            x3f1I0ABNE();
            ShowCompanyApplyResult(mapping.CompanyName, clearedRows);
        }

        private static void ShowCompanyApplyResult(string companyName, int clearedRows)
        {
            if (clearedRows == 0)
            {
                DialogService.ShowInfo("No pending Suspense A/C rows matched the keywords saved for " + companyName + ".");
                return;
            }
            DialogService.ShowInfo(StringHelper.Pluralize(clearedRows, "row") + " cleared using the keywords saved for " + companyName + ".");
        }

        private static BankSuspenseClearExRecord NormalizeColumnIndex(BankSuspenseClearExRecord record)
        {
            // Records with ColumnIndex 0 are treated as ledger records (column 1); a copy is made
            // and the stored record is left as is.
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
            // The snapshot is taken when editing begins, so it holds the values before the edit.
            IHg03bYhSS = SuspenseClearSnapshot.Of(_table, N5C0LTTmvE);
        }

        private void RecordHistory(SuspenseClearSnapshot before, string description)
        {
            // Nothing is recorded without a before snapshot.
            if (before == null) return;
            hdY0nYOWku.Record(before, SuspenseClearSnapshot.Of(_table, N5C0LTTmvE), description);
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
            if (!hdY0nYOWku.CanUndo) return;
            RunHistoryStep(bjD08B7SDf);
        }

        private void Redo()
        {
            if (!hdY0nYOWku.CanRedo) return;
            RunHistoryStep(pyd05tQuTQ);
        }

        private void RunHistoryStep(Action step)
        {
            try
            {
                // Any pending cell edit is cancelled first so it cannot be committed over the
                // restored state.
                V1u0VoKqQ4.CancelEdit();
                int firstRow = V1u0VoKqQ4.FirstDisplayedScrollingRowIndex;
                // Row keys before the step let the grid position be restored after rows come back
                // or disappear.
                HashSet<string> keysBefore = CaptureRowKeys();
                UUy1P3Z751(() => step());
                N5C0LTTmvE.Save();
                x3f1I0ABNE();
                UpdateUndoRedoButtons();
                // Deferred until the grid has rebound to the refreshed data.
                BeginInvoke(new Action(() => RestoreGridPosition(firstRow, keysBefore)));
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to undo or redo a suspense clear", LogLevel.Error);
                DialogService.ShowInfo("Unable to undo or redo that change. Please try again.");
            }
        }

        private HashSet<string> CaptureRowKeys()
        {
            return new HashSet<string>(
                _table.Rows.Cast<DataRow>().Select(row => BankSuspenseTable.GetRowKey(row)),
                StringComparer.OrdinalIgnoreCase);
        }

        private void UpdateUndoRedoButtons()
        {
            // Undo and redo show only in the Cleared view but keep their enabled state everywhere.
            bool clearedView = s5r0X2VJWE.SummaryFilter == SummaryFilter.Cleared;
            lCTj8eBWTP.Visible = clearedView;
            MYWj5hx8dT.Visible = clearedView;
            lCTj8eBWTP.Enabled = hdY0nYOWku.CanUndo;
            MYWj5hx8dT.Enabled = hdY0nYOWku.CanRedo;
            RqS0UfxUPm.SetToolTip(lCTj8eBWTP, BuildHistoryToolTip("Undo", hdY0nYOWku.NextUndo, "Ctrl+Z"));
            RqS0UfxUPm.SetToolTip(MYWj5hx8dT, BuildHistoryToolTip("Redo", hdY0nYOWku.NextRedo, "Ctrl+Y"));
            FRCFSrNi5r();
        }

        private static string BuildHistoryToolTip(string action, SuspenseClearStep step, string shortcut)
        {
            // With nothing to undo or redo the tooltip shows just the action and shortcut.
            if (step == null)
                return action + " (" + shortcut + ")";
            return action + ": " + step.Description + " · " + StringHelper.Pluralize(step.RowChanges.Count, "row") + " (" + shortcut + ")"
                + Environment.NewLine + "Keeps the last 10 changes.";
        }
    }
}
