using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally {
    public partial class frmExcelImport : BaseForm {
        /// <summary>
        /// Keeps the grid no taller than its rows need, so a page with few rows
        /// doesn't carry a long empty gap below.
        /// </summary>
        private static void FitGridToRows(Grid grid, int setupBlurbRows, int columns, int colHeader, int screenHeight) {
            SizeExtractedControlsForMapping(grid, setupBlurbRows, columns, colHeader, screenHeight);
            // SizeExtractedControlsForMapping may size the grid taller than its rows; Math.Min
            // only ever shrinks it, never grows it past that sizing. With 3 rows needing 90 pixels
            // and a sized height of 400, the grid ends at 90.
            grid.Height = Math.Min(grid.Height, grid.HeightForRows(grid.Rows.Count));
        }

        private static int MeasureLabelContentHeight(Label label) {
            // Height is measured at the label's current width with unlimited height, so wrapped
            // lines count; the label's width must be set before this is called.
            return TextRenderer.MeasureText(label.Text, label.Font, new Size(label.Width, int.MaxValue), TextFormatFlags.WordBreak).Height;
        }

        #region  Both journals, Manual Mapping

        private JournalImportManager Journal() {
            return ImportManager as JournalImportManager;
        }

        private bool IsJournal {
            get {
                // The journal builder applies only when the manager is a journal one, the row
                // filter has succeeded, and the mappings are not a line list; all three must hold.
                return Journal() != null && IsFilterSuccessful && !JournalConverter.IsLineList(mappings);
            }
        }

        private DataTable DataRows() {
            return ExcelFileManager.TakeRows(ExcelData, layout.FirstDataRow, layout.RowCount);
        }

        private void ShowJournalBuilder() {
            lblJournalHeading.Visible = IsJournal;
            txtIntendedLedgers.Visible = IsJournal;
            gridJournalLines.Visible = IsJournal;
            if (!IsJournal) {
                return;
            }
            // loadingForm keeps gridJournalLines_CellValueChanged from writing half-filled rows
            // back into the journal lines while the grid is rebuilt.
            loadingForm = true;
            DataTable dataRows = DataRows();
            colLedgerColumn.Items.Clear();
            // The empty first entry lets a line take no ledger column; it matches the empty string
            // put in the cell when LedgerColumn is null.
            colLedgerColumn.Items.Add(string.Empty);
            colLedgerColumn.Items.AddRange(JournalColumns.TextColumns(dataRows).Cast<object>().ToArray());

            gridJournalLines.Rows.Clear();
            foreach (JournalLine line in Journal().Layout.Lines) {
                AddLedgerTabCell(line, dataRows);
            }
            txtIntendedLedgers.Text = Journal().Layout.Summary;
            loadingForm = false;
        }

        private void AddLedgerTabCell(JournalLine line, DataTable dataRows) {
            // A saved ledger column that is not among the sheet's text columns is added to the
            // list, because a combo cell whose value is not among its items raises a data error.
            if (line.TakesLedgerFromColumn && !colLedgerColumn.Items.Contains(line.LedgerColumn)) {
                colLedgerColumn.Items.Add(line.LedgerColumn);
            }
            DataGridViewRow row = gridJournalLines.Rows[gridJournalLines.Rows.Add()];
            row.Tag = line;
            row.Cells[colLineUsed.Index].Value = line.IsUsed;
            row.Cells[colLineAmount.Index].Value = line.AmountColumn;
            row.Cells[colLineSide.Index].Value = line.Side == JournalSide.Debit ? "Dr" : "Cr";
            row.Cells[colLedgerName.Index].Value = line.LedgerName;
            row.Cells[colLedgerColumn.Index].Value = line.LedgerColumn ?? string.Empty;
            // The sample is the first value in the amount column that is not blank after trimming,
            // or empty when every row is blank.
            row.Cells[colLineSample.Index].Value = SampleFor(dataRows, line.AmountColumn);
        }

        private static string SampleFor(DataTable dataRows, string column) {
            return dataRows.Rows.Cast<DataRow>()
                .Select(row => Convert.ToString(row[column]))
                .FirstOrDefault(text => text.Trim().Length > 0) ?? string.Empty;
        }

        private void gridJournalLines_CurrentCellDirtyStateChanged(object sender, EventArgs e) {
            if (gridJournalLines.IsCurrentCellDirty) {
                // Committing on the dirty state makes a check box or combo change raise
                // CellValueChanged at once, not only when the cell loses focus.
                gridJournalLines.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void gridJournalLines_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            // Header rows (index below zero) carry no journal line in Tag and are skipped.
            if (loadingForm || e.RowIndex < 0) {
                return;
            }
            DataGridViewRow row = gridJournalLines.Rows[e.RowIndex];
            JournalLine line = (JournalLine)row.Tag;
            line.IsUsed = Convert.ToBoolean(row.Cells[colLineUsed.Index].Value);
            // Any side text other than "Dr" is read as credit.
            line.Side = Convert.ToString(row.Cells[colLineSide.Index].Value) == "Dr" ? JournalSide.Debit : JournalSide.Credit;
            line.LedgerName = Convert.ToString(row.Cells[colLedgerName.Index].Value).Trim();
            line.LedgerColumn = Convert.ToString(row.Cells[colLedgerColumn.Index].Value);
            // The layout is marked as edited by the user whenever a line is changed here.
            Journal().Layout.IsEditedByUser = true;
            RefreshSetupStatus();
        }

        private void cbxHeaderTab_SelectedIndexChanged(object sender, EventArgs e) {
            // When the header and data rows shown match the current layout, nothing is redrawn.
            if (!IsFilterSuccessful || SamePage()) {
                return;
            }
            //  Let the combo finish its own change before the page is redrawn
            //  beneath it.
            this.BeginInvoke((Action)FollowThePreviewSelection);
        }

        private void FollowThePreviewSelection() {
            try {
                string was = selectedSetupName;
                SwitchHeaderTab(false);
                // A setup status refresh only matters when a setup was selected before the switch.
                if (was != null) {
                    RefreshSetupStatus();
                }
            }
            catch (Exception ex) {
                ErrorHandler.HandleError(ex);
            }
        }

        private bool SamePage() {
            ExcelLayout shown = ReadCurrentLayout();
            // Two pages count as the same only when header first and last rows and data first and
            // last rows all match.
            return shown.Header.FirstRow == layout.Header.FirstRow && shown.Header.LastRow == layout.Header.LastRow
                   && shown.FirstDataRow == layout.FirstDataRow && shown.LastDataRow == layout.LastDataRow;
        }

        #endregion

        #region  Manual Mapping

        private void ShowMappingRows() {
            // The flag is reset in finally so an exception while filling cannot leave it set.
            fillingMappingGrid = true;
            try {
                gridMapping.Rows.Clear();
                foreach (FieldMapping mapping in VisibleMappings()) {
                    DataGridViewRow row = gridMapping.Rows[gridMapping.Rows.Add()];
                    row.Tag = mapping;
                    // The two-space asterisk marks a mandatory detail; the progress text refers to
                    // it as "(*)".
                    row.Cells["FieldName"].Value = mapping.FieldDescription + (mapping.IsMandatory ? "  *" : string.Empty);
                    row.Cells["ExcelName"].Value = mapping.ExcelColumn ?? string.Empty;
                    row.Cells["Sample"].Value = SampleFor(mapping, mapping.ExcelColumn);
                    SetDefaultDataCell(row, mapping);
                    ColourRequiredRow(row);
                    CueEmptyCell(row);
                }
            }
            finally {
                fillingMappingGrid = false;
            }
        }

        //  A detail keeps its plain typing box unless it has a pick list
        //  behind it.
        private static void SetDefaultDataCell(DataGridViewRow row, FieldMapping mapping) {
            string typed = mapping.DefaultData ?? string.Empty;
            if (!mapping.HasFixedValueChoices) {
                row.Cells["DefaultData"].Value = typed;
                return;
            }
            // The combo cell replaces the text cell only for this row; other rows keep the
            // column's own cell type.
            DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell { FlatStyle = FlatStyle.Flat, DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing };
            cell.Items.Add(string.Empty);
            cell.Items.AddRange(mapping.FixedValueChoices.Cast<object>().ToArray());
            row.Cells["DefaultData"] = cell;
            // The value is set after the cell is placed in the row and after its items are filled,
            // so the value is found among the items.
            cell.Value = ChoiceFor(mapping.FixedValueChoices, typed, cell);
        }

        //  A saved value that isn't on the list yet is added to it, so it
        //  stays selected.
        private static string ChoiceFor(List<string> choices, string typed, DataGridViewComboBoxCell cell) {
            // Matching ignores case and returns the list's own spelling, so "delhi" selects
            // "Delhi".
            string match = choices.FirstOrDefault(choice => choice.Equals(typed, StringComparison.OrdinalIgnoreCase));
            if (match != null) {
                return match;
            }
            // An empty saved value needs no extra item, since the empty entry is always the first
            // item.
            if (typed.Length > 0) {
                cell.Items.Add(typed);
            }
            return typed;
        }

        //  The first time, the page asks Tally what groups the company runs;
        //  if none come back, the picks stay as they were.
        private void FetchCompanyGroupsForMapping() {
            FieldMapping groups = mappings.FirstOrDefault(m => m.MappingName == FieldMapping.Name.Group);
            if (!(ImportManager is LedgerImportManager) || groups == null || companyGroupsDone) {
                return;
            }
            // The flag is set before the call, so a failed or empty fetch is not retried each time
            // the page is shown.
            companyGroupsDone = true;
            Cursor.Current = Cursors.WaitCursor;
            // The wait cursor is put back by the next line only when GetGroups returns; an
            // exception skips it.
            List<string> companyGroups = LedgerGroups.FromTally(new PullTallyDataManager(600000).GetGroups());
            Cursor.Current = Cursors.Default;
            if (companyGroups.Any()) {
                groups.FixedValueChoices = companyGroups;
            }
        }

        //  Let a combo's selection commit on the first click rather than the
        //  second one.
        private void gridMapping_CurrentCellDirtyStateChanged(object sender, EventArgs e) {
            if (gridMapping.IsCurrentCellDirty && gridMapping.CurrentCell is DataGridViewComboBoxCell) {
                gridMapping.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        //  A mandatory detail is still needed until its Excel column or its
        //  fixed value is filled in.
        private bool StillNeeded(FieldMapping target) {
            // Rows are matched by mapping name, not by object, so a target is found among the rows
            // however it was built.
            DataGridViewRow row = gridMapping.Rows.Cast<DataGridViewRow>()
                .FirstOrDefault(r => Equals((r.Tag as FieldMapping)?.MappingName, target.MappingName));
            if (row != null) {
                return NeedsMoreInMapping(row);
            }
            // A mapping hidden from the grid is judged by its own stored values instead.
            return !target.HasValue;
        }

        private static bool NeedsMoreInMapping(DataGridViewRow row) {
            FieldMapping mapping = row.Tag as FieldMapping;
            // A row with no mapping in its Tag, or a non-mandatory one, never counts as needing
            // more.
            return mapping != null && mapping.IsMandatory && !HasText(row.Cells["ExcelName"]) && !HasText(row.Cells["DefaultData"]);
        }

        //  Marks the rows still to be completed.
        private static void ColourRequiredRow(DataGridViewRow row) {
            row.DefaultCellStyle.BackColor = NeedsMoreInMapping(row) ? unmatchedColour : Color.Empty;
        }

        private void RefreshMappingProgress() {
            // Progress text belongs to the manual mapping page only.
            if (currentPage != PageNumber.ManualMapping) {
                return;
            }
            List<string> stillNeeded = mappings.Where(m => m.IsMandatory && StillNeeded(m)).Select(m => m.FieldDescription).ToList();
            if (stillNeeded.Any()) {
                ShowMatchProgress("Still needed (*): " + string.Join(", ", stillNeeded) + ". Pick a column or type a fixed value.", UnmatchedColour);
            }
            else {
                ShowMatchProgress("✓ All required details (*) are matched. Press Proceed to review.", MatchedColour);
            }
        }

        /// <summary>
        /// Paints the Excel column cell's prompt or clear mark, and a drop-down
        /// arrow near the right edge of each combo cell.
        /// </summary>
        private void gridMapping_CellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
            // Rows below zero are header rows and have no cells to check.
            bool hasComboBoxRichText = e.RowIndex >= 0 && gridMapping.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewComboBoxCell;

            if (e.RowIndex < 0 || (e.ColumnIndex != ColExcelName.Index && !hasComboBoxRichText)) {
                return;
            }

            // The cell is painted in full first, then the prompt, clear mark and arrow are drawn
            // over it; Handled stops the grid painting it again.
            e.Paint(e.ClipBounds, DataGridViewPaintParts.All);

            if (e.ColumnIndex == ColExcelName.Index) {
                PaintExcelColumnCell(e);
            }
            
            DrawComboArrow(e.Graphics, e.CellBounds);
            e.Handled = true;
        }

        private void PaintExcelColumnCell(DataGridViewCellPaintingEventArgs e) {
            if (string.IsNullOrWhiteSpace(Convert.ToString(e.Value))) {
                DrawComboPrompt(e.Graphics, e.CellBounds, e.CellStyle.Padding);
            }
            else {
                DrawClearX(e.Graphics, ClearButtonBounds(e.CellBounds));
            }
        }

        private static Rectangle ClearButtonBounds(Rectangle cell) {
            // The clear mark sits left of the arrow: 12 pixels of edge margin, 9 for the arrow, 4
            // of gap, then 26 wide. In a 200-pixel cell at x 0 it spans 149 to 175.
            return new Rectangle(cell.Right - 12 - 9 - 4 - 26, cell.Top, 26, cell.Height);
        }

        private static void DrawClearX(Graphics g, Rectangle cell) {
            // The 9-pixel cross is centred in the given bounds; in a 26 by 22 box its top-left is
            // at 8, 6.
            int left = cell.Left + (cell.Width - 9) / 2;
            int top = cell.Top + (cell.Height - 9) / 2;
            System.Drawing.Drawing2D.SmoothingMode saved = g.SmoothingMode;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (Pen pen = new Pen(ClearXColour, 1.5f)) {
                g.DrawLine(pen, left, top, left + 9, top + 9);
                g.DrawLine(pen, left + 9, top, left, top + 9);
            }
            // The smoothing mode is restored so later drawing on the same Graphics is not
            // antialiased.
            g.SmoothingMode = saved;
        }

        private void DrawComboPrompt(Graphics g, Rectangle cell, Padding padding) {
            Rectangle text = new Rectangle(cell.Left + padding.Left, cell.Top, cell.Width - padding.Horizontal, cell.Height);
            TextRenderer.DrawText(g, "Type or pick a column…", ComboPromptFont, text, ComboPromptColour, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
        }

        //  A small downward triangle near the cell's right edge.
        private static void DrawComboArrow(Graphics g, Rectangle cell) {
            int right = cell.Right - 12;
            int top = cell.Top + cell.Height / 2;
            Point[] arrow = {
                new Point(right - 9, top - 2),
                new Point(right, top - 2),
                new Point(right - 4, top + 5 - 2)
            };
            using (SolidBrush brush = new SolidBrush(ArrowColour)) {
                g.FillPolygon(brush, arrow);
            }
        }

        /// <summary>
        /// Remembers a press on the clear mark, so that a click on the same
        /// row can clear the mapped column.
        /// </summary>
        private void gridMapping_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e) {
            // Any press outside the clear mark resets the pending row, so only a press and release
            // on the same row clears it.
            pendingClearRowIndex = IsClearButton(e) ? e.RowIndex : -1;
        }

        private bool IsClearButton(DataGridViewCellMouseEventArgs e) {
            if (e.RowIndex < 0 || e.ColumnIndex != ColExcelName.Index) {
                return false;
            }
            DataGridViewRow row = gridMapping.Rows[e.RowIndex];
            if (!HasText(row.Cells[ColExcelName.Index])) {
                return false;
            }
            // Mouse coordinates are relative to the cell, so the bounds are built from a cell
            // placed at 0, 0.
            return ClearButtonBounds(new Rectangle(0, 0, ColExcelName.Width, row.Height)).Contains(e.Location);
        }

        private void ClearMappedColumn(DataGridViewRow row) {
            // The edit is ended and the suggestion popup detached before the value is set, so an
            // open editor does not write its text back over the cleared cell.
            gridMapping.EndEdit();
            SearchSuggestionPopup.DetachCurrentEditor();
            row.Cells[ColExcelName.Index].Value = string.Empty;
        }

        private void gridMapping_CellMouseUp(object sender, DataGridViewCellEventArgs e) {
            bool clearClick = e.ColumnIndex == ColExcelName.Index && e.RowIndex >= 0 && e.RowIndex == pendingClearRowIndex;
            // The pending row is reset on every release, whether or not it clears.
            pendingClearRowIndex = -1;
            if (clearClick) {
                ClearMappedColumn(gridMapping.Rows[e.RowIndex]);
                return;
            }
            if (e.RowIndex < 0 || (e.ColumnIndex != ColExcelName.Index && e.ColumnIndex != ColDefaultData.Index)) {
                return;
            }
            gridMapping.CurrentCell = gridMapping.Rows[e.RowIndex].Cells[e.ColumnIndex];
            // Editing starts on a single click, and a combo opens its list at once.
            gridMapping.BeginEdit(true);
            if (e.ColumnIndex == ColExcelName.Index) {
                //  Show the column names straight away.
                SearchSuggestionPopup.ShowAllSuggestions();
            }
            else {
                SearchSuggestionPopup.DetachCurrentEditor();
            }
            if (gridMapping.EditingControl is ComboBox combo) {
                combo.DroppedDown = true;
            }
        }

        private string SampleFor(FieldMapping mapping, string column) {
            string sample = SampleOf(column);
            // Amount details show their sample rounded as money.
            return mapping.IsAmount ? Money.RoundText(sample) : sample;
        }

        private string SampleOf(string column) {
            if (string.IsNullOrEmpty(column) || ExcelData == null || !ExcelData.Columns.Contains(column)) {
                return string.Empty;
            }
            //  The first non-blank value among the first 50 data rows.
            int last = Math.Min(layout.LastDataRow, layout.FirstDataRow + 50 - 1);
            for (int index = layout.FirstDataRow; index <= last && index <= ExcelData.Rows.Count; index++) {
                string value = Convert.ToString(ExcelData.Rows[index - 1][column]).Trim();
                if (value.Length > 0) {
                    return value;
                }
            }
            return string.Empty;
        }

        private List<FieldMapping> VisibleMappings() {
            string quickSearch = txtMappingSearch.Text.Trim();
            bool searching = quickSearch.Length > 0;
            // A detail is hidden if its applicability flag is set, applicability is not shown, and
            // it has no Excel column; searching shows optional details too but keeps only matches.
            return mappings
                .Where(m => !m.ApplicabilityFlags || isApplicabilityVisible || ExcelColumn(m.MappingName) != null)
                .Where(m => Allowed(m.MappingName))
                .Where(m => searching || m.IsMandatory || areMoreOptionsVisible || HasChosenValue(m.MappingName))
                .Where(m => !searching || Matches(m, quickSearch)).ToList();
        }

        private void chkCommonDetails_CheckedChanged(object sender, EventArgs e) {
            if (chkCommonDetails.Checked) {
                // The two filter boxes exclude each other; unticking the other one raises its own
                // handler, so DetailFilter_Changed may run twice.
                chkAllDetails.Checked = false;
            }
            DetailFilter_Changed(sender, e);
        }

        private void chkAllDetails_CheckedChanged(object sender, EventArgs e) {
            if (chkAllDetails.Checked) {
                chkCommonDetails.Checked = false;
            }
            DetailFilter_Changed(sender, e);
        }

        private void DetailFilter_Changed(object sender, EventArgs e) {
            try {
                // Values are read back before the rows are rebuilt, or edits in the grid would be
                // lost.
                ReadMappingsFromGrid();
                ShowMappingRows();
                LayoutMappingRows();
            }
            catch (Exception ex) {
                ErrorHandler.HandleError(ex);
            }
        }

        private void gridMapping_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
            // Only the Excel column cell gets column-name suggestions; any other editor drops
            // them.
            if (gridMapping.CurrentCell == null || gridMapping.Columns[gridMapping.CurrentCell.ColumnIndex].Name != "ExcelName") {
                SearchSuggestionPopup.DetachCurrentEditor();
                return;
            }
            TextBox editor = e.Control as TextBox;
            if (editor == null) {
                return;
            }
            editor.SelectAll();
            // Blank column names are left out of the suggestions.
            SearchSuggestionPopup.AttachTo(editor, excelColumnNames.Where(name => !string.IsNullOrWhiteSpace(name)).ToList(), new Action(OnSuggestionPicked));
        }

        private void gridMapping_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            if (e.RowIndex < 0) {
                return;
            }
            DataGridViewRow row = gridMapping.Rows[e.RowIndex];
            if (gridMapping.Columns[e.ColumnIndex].Name == "ExcelName") {
                row.Cells["Sample"].Value = SampleFor((FieldMapping)row.Tag, Convert.ToString(row.Cells["ExcelName"].Value));
                // A column and a fixed value exclude each other: filling one empties the other.
                // Emptying a cell clears nothing.
                if (HasText(row.Cells["ExcelName"])) {
                    row.Cells["DefaultData"].Value = string.Empty;
                }
            }
            else if (gridMapping.Columns[e.ColumnIndex].Name == "DefaultData" && HasText(row.Cells["DefaultData"])) {
                row.Cells["ExcelName"].Value = string.Empty;
            }
            ColourRequiredRow(row);
            CueEmptyCell(row);
            RefreshMappingProgress();
            RefreshSetupStatus();
        }

        private static bool HasText(DataGridViewCell cell) {
            // A cell holding only spaces counts as empty.
            return !string.IsNullOrEmpty(Convert.ToString(cell.Value).Trim());
        }

        private void lnkMoreOptions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            ReadMappingsFromGrid();
            areMoreOptionsVisible = !areMoreOptionsVisible;
            lnkMoreOptions.Text = areMoreOptionsVisible ? "Hide optional details" : "Show optional details";
            ShowMappingRows();
            LayoutMappingRows();
        }

        //  The chosen columns and typed values are read back off the grid
        //  before it is rebuilt, so nothing already mapped is lost.
        private void ReadMappingsFromGrid() {
            foreach (DataGridViewRow row in gridMapping.Rows) {
                FieldMapping mapping = row.Tag as FieldMapping;
                if (mapping != null) {
                    // Values are trimmed as they are stored, and a null cell becomes an empty
                    // string, never null.
                    mapping.ExcelColumn = Convert.ToString(row.Cells["ExcelName"].Value).Trim();
                    mapping.DefaultData = Convert.ToString(row.Cells["DefaultData"].Value).Trim();
                }
            }
        }

        #endregion

        #region  Companies & States

        private bool UsesCompanyState {
            get {
                return ImportManager.NeedsCompanyState;
            }
        }

        private bool CoversCompany {
            get {
                return UsesCompanyState && createCompanyState;
            }
        }

        private bool CoversRegistration {
            get {
                return UsesCompanyState && createRegistration;
            }
        }

        private bool AffectsRegisteredBooksOnly {
            get {
                return UsesCompanyState && createSupplyTypes;
            }
        }

        private bool HasRow(string name) {
            return ledgerTargets.Any(row => row.TargetName == name);
        }

        //  The rates found in the data rows, gathered once for the sheet.
        private List<decimal> DataRates() {
            if (sampledRates != null) {
                return sampledRates;
            }
            // The rates are sampled once and kept; sampledRates must be set to null for a new
            // sheet or filter to be sampled again. Without a successful filter the list is empty.
            sampledRates = IsFilterSuccessful ? GstRateFinder.Find(ApplyRowFilter(ExcelFileManager.TakeRows(ExcelData, layout.FirstDataRow, layout.RowCount)).Table) : new List<decimal>();
            return sampledRates;
        }

        private void RebuildSlots() {
            ledgerSlots = LedgerSlots.Build(new LedgerSlotRequest {
                Targets = ledgerTargets, Profile = VoucherProfile.For(ImportManager.AccountType), Rates = CoversCompany || CoversRegistration ? DataRates() : new List<decimal>(),
                IsBaseByRate = CoversCompany, IsTaxByRate = CoversRegistration, IsActualTotal = AffectsRegisteredBooksOnly,
                ChosenNames = chosenStateNames
            });
        }

        private void btnNamesOfLedgers_Click(object sender, EventArgs e) {
            try {
                // Only slots with no column behind them are offered for naming.
                using (frmLedgerNames form = new frmLedgerNames(ledgerSlots.Where(s => s.Column == null).ToList(), stateNames.GetNames())) {
                    if (form.ShowDialog(this) != DialogResult.OK) {
                        return;
                    }
                    foreach (KeyValuePair<string, string> chosen in form.ChosenNames) {
                        // Names picked in the dialog are merged into chosenStateNames, overwriting
                        // those with the same key and keeping the others.
                        chosenStateNames[chosen.Key] = chosen.Value;
                    }
                }
                ReflectNamingStatus();
            }
            catch (Exception ex) {
                ErrorHandler.HandleError(ex);
            }
        }

        private void FillCompanyStates() {
            cbxCompanyState.Items.Clear();
            foreach (string state in StateManager.GetAllStateNames()) {
                cbxCompanyState.Items.Add(state);
            }
            string connectedState = StateManager.GetConnectedCompanyState();
            // The connected company's state is preselected only when it is in the list; otherwise
            // nothing is selected.
            if (cbxCompanyState.Items.Contains(connectedState)) {
                cbxCompanyState.SelectedItem = connectedState;
            }
            string company = AppInfo.CurrentSelection == null ? string.Empty : AppInfo.CurrentSelection.CompanyNameFormatted;
            lblCompanyState.Text = company.Length > 0 ? "Your company: " + company + "  —  state" : "Your company's state";
        }

        private void FillSupplyStates() {
            cbxPlaceOfSupply.Items.Clear();
            foreach (string state in StateManager.GetAllStateNames()) {
                cbxPlaceOfSupply.Items.Add(state);
            }
            string connectedState = StateManager.GetConnectedCompanyState();
            // When the connected company's state is not in the list, the place of supply falls
            // back to "Delhi".
            cbxPlaceOfSupply.SelectedItem = cbxPlaceOfSupply.Items.Contains(connectedState) ? connectedState : "Delhi";
        }

        #endregion

        #region  Setups

        private void LoadSetups() {
            LoadSetups(null);
        }

        private void LoadSetups(string selectName) {
            // The earlier value is restored rather than cleared, so a call made while already
            // filling does not end the outer fill early.
            bool wasFilling = fillingSetups;
            fillingSetups = true;
            try {
                List<ImportConfiguration> setups = SetupMatcher.Order(ImportConfigurationManager.GetConfigurations(ImportManager.AccountType), excelColumnNames);
                List<string> names = new List<string> { "Create new setup" };
                names.AddRange(setups.Select(setup => setup.Name));
                // A name that is no longer among the saved setups falls back to "Create new setup"
                // with no setup selected.
                bool found = selectName != null && names.Contains(selectName);
                cbxSetup.SetSource(names);
                cbxSetup.SelectedItem = found ? selectName : "Create new setup";
                selectedSetupName = found ? selectName : null;
            }
            finally {
                fillingSetups = wasFilling;
            }
            ShowSetupState();
        }

        private void ShowSetupState() {
            bool hasSetup = selectedSetupName != null;
            lblNewSetupHint.Visible = !hasSetup;
            btnSaveSetup.Visible = hasSetup;
            btnRenameSetup.Visible = hasSetup;
            btnDeleteSetup.Visible = hasSetup;
            if (currentPage == PageNumber.ManualMapping) {
                LayoutMappingRows();
            }
        }

        private void cbxSetup_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                string chosen = cbxSetup.SelectedItem as string;
                // Changes made while the list is being filled are not user choices and are
                // ignored.
                if (fillingSetups || chosen == null) {
                    return;
                }
                if (chosen == "Create new setup") {
                    selectedSetupName = null;
                    savedSetupValues.Clear();
                    ApplySetup(null, false);
                    ShowSetupState();
                    ShowMappingRows();
                    return;
                }
                // Picking the setup already loaded does not load it again.
                if (chosen != selectedSetupName) {
                    LoadSetup(chosen, true, false);
                }
            }
            catch (Exception ex) {
                ErrorHandler.HandleError(ex);
            }
        }

        private void cbxSetup_Leave(object sender, EventArgs e) {
            if (cbxSetup.SelectedItem == null) {
                // Text typed that matches no setup leaves nothing selected; leaving the box
                // reselects the current setup.
                LoadSetups(selectedSetupName);
            }
        }

        #endregion
    }
}
