/*
 * Drives the manual-mapping page of an Excel import, where each target detail is matched to an
 * Excel column or given a fixed value. ShowMappingRows builds the mapping grid from fieldMappings,
 * the cell handlers keep each row's column and fixed value apart, and ReadMappingsFromGrid copies
 * the cells back into the mappings before any rebuild. For journal imports a second grid lists the
 * layout's journal lines, and edits go straight into the JournalLine kept in each row's Tag. The
 * same code fills the state combos, rebuilds ledger slots from the sheet's rates and the names the
 * user gave, and keeps the saved-setup list in step with the page. The suppressGridEvents and
 * fillingSetups flags tell handlers that a refill, not the user, is changing the controls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally {
    public partial class frmExcelImport : BaseForm {
        // The saved setup open on the screen, or null for a new one
        private string selectedSetupName;
        // True while the setup list is being filled, when its changes are not the user's
        private bool fillingSetups;
        // True while optional details are shown in the mapping grid
        private bool areMoreOptionsVisible;
        // Set once the company's ledger groups were asked of Tally
        private bool companyGroupsDone;
        // The row whose clear mark was pressed, or -1
        private int pendingClearRowIndex = -1;
        // Ledger names the user gave, by ledger slot id
        private readonly Dictionary<string, string> chosenStateNames = new Dictionary<string, string>();

        /// <summary>
        /// Keeps the grid no taller than its rows need, so a page with few rows
        /// doesn't carry a long empty gap below.
        /// </summary>
        private static void FitGridToRows(Grid grid, int setupBlurbRows, int columns, int colHeader, int screenHeight) {
            // SizeGrid sets the starting height from the screen height, header and column count,
            // and the next line can only trim that height.
            SizeGrid(grid, setupBlurbRows, columns, colHeader, screenHeight);
            // SizeGrid may size the grid taller than its rows; Math.Min
            // only ever shrinks it, never grows it past that sizing. With 3 rows needing 90 pixels
            // and a sized height of 400, the grid ends at 90.
            grid.Height = Math.Min(grid.Height, grid.HeightForRows(grid.Rows.Count));
        }

        /// <summary>
        /// The width is fixed at the label's own width and the height is left unbounded, so with
        /// WordBreak this returns the height the wrapped text needs. Text that wraps to three lines
        /// returns about three line heights.
        /// </summary>
        private static int MeasureLabelContentHeight(Label label) {
            return TextRenderer.MeasureText(label.Text, label.Font, new Size(label.Width, int.MaxValue), TextFormatFlags.WordBreak).Height;
        }

        #region  Both journals, Manual Mapping

        /// <summary>
        /// The as cast gives null for any other kind of manager, which is how IsJournal tells
        /// journal imports apart.
        /// </summary>
        private JournalImportManager Journal() {
            return importManager as JournalImportManager;
        }

        private bool IsJournal {
            get {
                // The journal builder applies only when the manager is a journal one, the row
                // filter has succeeded, and the fieldMappings are not a line list; all three must hold.
                return Journal() != null && HasData() && !JournalConverter.IsLineList(fieldMappings);
            }
        }

        /// <summary>
        /// Takes the data rows of the loaded sheet, from the layout's first data row and as many as
        /// its RowCount.
        /// </summary>
        private DataTable DataRows() {
            return ExcelFileManager.TakeRows(sheetTable, excelLayout.FirstDataRow, excelLayout.RowCount);
        }

        /// <summary>
        /// The label, hint and grid follow IsJournal even when the method then returns early, so a
        /// non-journal import hides any journal grid left from before.
        /// </summary>
        private void ShowJournalBuilder() {
            lblJournalLines.Visible = IsJournal;
            lblJournalLinesHint.Visible = IsJournal;
            dgvJournalLines.Visible = IsJournal;
            if (!IsJournal) {
                return;
            }
            // suppressGridEvents keeps dgvJournalLines_CellValueChanged from writing half-filled rows
            // back into the journal lines while the grid is rebuilt.
            suppressGridEvents = true;
            DataTable dataRows = DataRows();
            colLineLedgerColumn.Items.Clear();
            // The blank first item stands for a line that takes no ledger column. AddLedgerTabCell
            // writes string.Empty for a null LedgerColumn so that it matches this item.
            colLineLedgerColumn.Items.Add(string.Empty);
            colLineLedgerColumn.Items.AddRange(JournalColumns.TextColumns(dataRows).Cast<object>().ToArray());

            // One row is added per layout line, in the layout's order, so grid rows and lines stay
            // paired.
            dgvJournalLines.Rows.Clear();
            foreach (JournalLine line in Journal().Layout.Lines) {
                AddLedgerTabCell(line, dataRows);
            }
            lblJournalLinesHint.Text = Journal().Layout.Summary;
            suppressGridEvents = false;
        }

        /// <summary>
        /// A saved line may name a ledger column that is not among the current text columns. It is
        /// added to the combo's items because a combo cell whose value is not in its items raises a
        /// DataError.
        /// </summary>
        private void AddLedgerTabCell(JournalLine line, DataTable dataRows) {
            if (line.TakesLedgerFromColumn && !colLineLedgerColumn.Items.Contains(line.LedgerColumn)) {
                colLineLedgerColumn.Items.Add(line.LedgerColumn);
            }
            DataGridViewRow row = dgvJournalLines.Rows[dgvJournalLines.Rows.Add()];
            // The Tag holds the JournalLine itself, so dgvJournalLines_CellValueChanged writes
            // edits back into the same object the layout holds.
            row.Tag = line;
            row.Cells[colLineUse.Index].Value = line.IsUsed;
            row.Cells[colLineColumn.Index].Value = line.AmountColumn;
            // The side is shown as "Dr" or "Cr". The change handler maps "Dr" back to Debit and
            // any other text to Credit.
            row.Cells[colLineSide.Index].Value = line.Side == JournalSide.Debit ? "Dr" : "Cr";
            row.Cells[colLineLedger.Index].Value = line.LedgerName;
            row.Cells[colLineLedgerColumn.Index].Value = line.LedgerColumn ?? string.Empty;
            row.Cells[colLineSample.Index].Value = SampleFor(dataRows, line.AmountColumn);
        }

        /// <summary>
        /// Returns the first value in the column whose trimmed text is not blank, or string.Empty
        /// when every row is blank or there are no rows. DBNull converts to an empty string and is
        /// skipped.
        /// </summary>
        private static string SampleFor(DataTable dataRows, string column) {
            return dataRows.Rows.Cast<DataRow>()
                .Select(row => Convert.ToString(row[column]))
                .FirstOrDefault(text => text.Trim().Length > 0) ?? string.Empty;
        }

        /// <summary>
        /// Committing as soon as the cell turns dirty makes checkbox and combo changes raise
        /// CellValueChanged at once rather than when the cell is left.
        /// </summary>
        private void dgvJournalLines_CurrentCellDirtyStateChanged(object sender, EventArgs e) {
            if (dgvJournalLines.IsCurrentCellDirty) {
                dgvJournalLines.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Header rows are skipped. All cells of the row are read back into the line, not only the
        /// one that changed.
        /// </summary>
        private void dgvJournalLines_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            if (suppressGridEvents || e.RowIndex < 0) {
                return;
            }
            DataGridViewRow row = dgvJournalLines.Rows[e.RowIndex];
            JournalLine line = (JournalLine)row.Tag;
            line.IsUsed = Convert.ToBoolean(row.Cells[colLineUse.Index].Value);
            line.Side = Convert.ToString(row.Cells[colLineSide.Index].Value) == "Dr" ? JournalSide.Debit : JournalSide.Credit;
            // Convert.ToString turns a null cell into an empty string, so a cleared ledger cell
            // gives an empty LedgerName.
            line.LedgerName = Convert.ToString(row.Cells[colLineLedger.Index].Value).Trim();
            line.LedgerColumn = Convert.ToString(row.Cells[colLineLedgerColumn.Index].Value);
            // The excelLayout is marked as edited by the user whenever a line is changed here.
            Journal().Layout.IsEditedByUser = true;
            // Each line edit also calls mQueueSetupSave, so the saved setup follows the journal
            // lines.
            mQueueSetupSave();
        }

        /// <summary>
        /// Runs when a row-range input loses focus. A reload happens only when data is loaded and
        /// the shown row bounds differ from the layout.
        /// </summary>
        private void rowRange_Leave(object sender, EventArgs e) {
            // When the header and data rows shown match the current excelLayout, nothing is redrawn.
            if (!HasData() || SamePage()) {
                return;
            }
            //  Let the combo finish its own change before the page is redrawn
            //  beneath it.
            this.BeginInvoke((Action)FollowThePreviewSelection);
        }

        /// <summary>
        /// Runs later through BeginInvoke, outside the event that queued it, so its own catch
        /// passes errors to ErrorHandler.
        /// </summary>
        private void FollowThePreviewSelection() {
            try {
                // The setup name is taken before LoadSheet runs, so the check below uses the setup
                // chosen before the reload.
                string was = selectedSetupName;
                LoadSheet(false);
                // A setup save only matters when a setup was selected before the switch.
                if (was != null) {
                    mQueueSetupSave();
                }
            }
            catch (Exception ex) {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Compares the four bounds typed on the page with the layout: first and last header rows,
        /// and first and last data rows. Any difference means the page must be reloaded.
        /// </summary>
        private bool SamePage() {
            ExcelLayout shown = ReadLayoutFromInputs();
            return shown.Header.FirstRow == excelLayout.Header.FirstRow && shown.Header.LastRow == excelLayout.Header.LastRow
                   && shown.FirstDataRow == excelLayout.FirstDataRow && shown.LastDataRow == excelLayout.LastDataRow;
        }

        #endregion

        #region  Manual Mapping

        /// <summary>
        /// Rebuilds the grid from VisibleMappings. The finally block clears suppressGridEvents even
        /// when a row fails.
        /// </summary>
        private void ShowMappingRows() {
            suppressGridEvents = true;
            try {
                dgvMapping.Rows.Clear();
                foreach (FieldMapping mapping in VisibleMappings()) {
                    DataGridViewRow row = dgvMapping.Rows[dgvMapping.Rows.Add()];
                    row.Tag = mapping;
                    // A mandatory detail gets "  *" after its name, which matches the "(*)" in the
                    // status messages.
                    row.Cells["FieldName"].Value = mapping.FieldDescription + (mapping.IsMandatory ? "  *" : string.Empty);
                    row.Cells["ExcelName"].Value = mapping.ExcelColumn ?? string.Empty;
                    row.Cells["Sample"].Value = SampleFor(mapping, mapping.ExcelColumn);
                    // The DefaultData cell is set before ColourRequiredRow, because the colour
                    // depends on both the ExcelName and DefaultData cells.
                    SetDefaultDataCell(row, mapping);
                    ColourRequiredRow(row);
                    mMarkChangedField(row);
                }
            }
            finally {
                suppressGridEvents = false;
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
            // Only this row's cell becomes a combo. DisplayStyle.Nothing hides the built-in
            // button, and gridMapping_CellPainting draws its own arrow.
            DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell { FlatStyle = FlatStyle.Flat, DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing };
            // The blank first item lets the fixed value be cleared again.
            cell.Items.Add(string.Empty);
            cell.Items.AddRange(mapping.FixedValueChoices.Cast<object>().ToArray());
            row.Cells["DefaultData"] = cell;
            // The value is set only after the cell is placed in the row, and ChoiceFor may add the
            // saved value to the items first.
            cell.Value = ChoiceFor(mapping.FixedValueChoices, typed, cell);
        }

        //  A saved value that isn't on the list yet is added to it, so it
        //  stays selected.
        private static string ChoiceFor(List<string> choices, string typed, DataGridViewComboBoxCell cell) {
            // The match ignores case and returns the list's own spelling. A saved "sundry debtors"
            // with the choice "Sundry Debtors" shows "Sundry Debtors".
            string match = choices.FirstOrDefault(choice => choice.Equals(typed, StringComparison.OrdinalIgnoreCase));
            if (match != null) {
                return match;
            }
            // An empty value is not added, because the blank item is already at the top.
            if (typed.Length > 0) {
                cell.Items.Add(typed);
            }
            return typed;
        }

        //  The first time, the page asks Tally what groups the company runs;
        //  if none come back, the picks stay as they were.
        private void FetchCompanyGroupsForMapping() {
            // Returns for any manager that is not a ledger import, when there is no group field,
            // or once groups were fetched already.
            FieldMapping groups = fieldMappings.FirstOrDefault(m => m.FieldName == LedgerImportManager.GroupFieldName);
            if (!(importManager is LedgerImportManager) || groups == null || companyGroupsDone) {
                return;
            }
            // The flag is set before the call, so Tally is asked only once per form, even when the
            // answer is empty.
            companyGroupsDone = true;
            Cursor.Current = Cursors.WaitCursor;
            List<string> companyGroups = LedgerGroups.FromTally(new PullTallyDataManager(600000).GetGroups());
            Cursor.Current = Cursors.Default;
            // An empty answer leaves the group field's existing choices in place.
            if (companyGroups.Any()) {
                groups.FixedValueChoices = companyGroups;
            }
        }

        //  Let a combo's selection commit on the first click rather than the
        //  second one.
        private void gridMapping_CurrentCellDirtyStateChanged(object sender, EventArgs e) {
            // Only combo cells are committed while dirty. Text cells such as ExcelName commit when
            // the edit ends, not on each keystroke.
            if (dgvMapping.IsCurrentCellDirty && dgvMapping.CurrentCell is DataGridViewComboBoxCell) {
                dgvMapping.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        //  A mandatory detail is still needed until its Excel column or its
        //  fixed value is filled in.
        private bool StillNeeded(FieldMapping target) {
            // Finds the grid row by FieldName. A shown row is judged by its cells, which may hold
            // edits not yet read back. A detail filtered out of the grid falls back to its
            // mapping's HasValue.
            DataGridViewRow row = dgvMapping.Rows.Cast<DataGridViewRow>()
                .FirstOrDefault(r => Equals((r.Tag as FieldMapping)?.FieldName, target.FieldName));
            if (row != null) {
                return NeedsMoreInMapping(row);
            }
            return !target.HasValue;
        }

        private static bool NeedsMoreInMapping(DataGridViewRow row) {
            FieldMapping mapping = row.Tag as FieldMapping;
            // A row needs more only when its mapping is mandatory and both the column cell and the
            // fixed-value cell are blank after trimming.
            return mapping != null && mapping.IsMandatory && !HasText(row.Cells["ExcelName"]) && !HasText(row.Cells["DefaultData"]);
        }

        //  Marks the rows still to be completed.
        private static void ColourRequiredRow(DataGridViewRow row) {
            // Color.Empty returns the row to the grid's default back colour.
            row.DefaultCellStyle.BackColor = NeedsMoreInMapping(row) ? RowBackColor : Color.Empty;
        }

        private void RefreshMappingProgress() {
            if (currentStage != (int)PageNumber.ManualMapping) {
                return;
            }
            // Mandatory details are listed in fieldMappings order, including ones hidden by a
            // filter. With two details "Date" and "Amount" both unmapped, the status reads "Still
            // needed (*): Date, Amount. Pick a column or type a fixed value."
            List<string> stillNeeded = fieldMappings.Where(m => m.IsMandatory && StillNeeded(m)).Select(m => m.FieldDescription).ToList();
            if (stillNeeded.Any()) {
                SetStatus("Still needed (*): " + string.Join(", ", stillNeeded) + ". Pick a column or type a fixed value.", ErrorTextColor);
            }
            else {
                SetStatus("✓ All required details (*) are matched. Press Proceed to review.", SuccessColor);
            }
        }

        /// <summary>
        /// Paints the Excel column cell's prompt or clear mark, and a drop-down
        /// arrow near the right edge of each combo cell.
        /// </summary>
        private void gridMapping_CellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
            // Rows and columns below zero are headers and have no cells to check.
            bool hasComboBoxRichText = e.RowIndex >= 0 && e.ColumnIndex >= 0 && dgvMapping.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewComboBoxCell;

            // Header rows, and cells that are neither in the Excel column nor combo cells, keep
            // the grid's default painting.
            if (e.RowIndex < 0 || (e.ColumnIndex != ExcelName.Index && !hasComboBoxRichText)) {
                return;
            }

            // The cell's normal parts are painted first, and the prompt, clear mark and arrow are
            // drawn over them.
            e.Paint(e.ClipBounds, DataGridViewPaintParts.All);

            if (e.ColumnIndex == ExcelName.Index) {
                PaintExcelColumnCell(e);
            }
            
            // The arrow is drawn on Excel column cells as well, though they are text cells, so
            // that column looks like a drop-down too.
            DrawComboArrow(e.Graphics, e.CellBounds);
            // Handled stops the grid from painting the cell again over the drawing.
            e.Handled = true;
        }

        private void PaintExcelColumnCell(DataGridViewCellPaintingEventArgs e) {
            // A blank cell shows the italic prompt. A filled one shows the clear mark instead.
            if (string.IsNullOrWhiteSpace(Convert.ToString(e.Value))) {
                DrawComboPrompt(e.Graphics, e.CellBounds, e.CellStyle.Padding);
            }
            else {
                DrawClearX(e.Graphics, ClearButtonBounds(e.CellBounds));
            }
        }

        private static Rectangle ClearButtonBounds(Rectangle cell) {
            // A 26-pixel strip ending 25 pixels (12 + 9 + 4) in from the right edge, just left of
            // the arrow. For a cell with Right at 300, the strip runs 249 to 275 and the arrow 279
            // to 288, leaving a 4-pixel gap.
            return new Rectangle(cell.Right - 12 - 9 - 4 - 26, cell.Top, 26, cell.Height);
        }

        private static void DrawClearX(Graphics g, Rectangle cell) {
            // Centres a 9-by-9 cross in the strip. A 26-pixel-wide strip puts the cross 8 pixels
            // in from the strip's left edge.
            int left = cell.Left + (cell.Width - 9) / 2;
            int top = cell.Top + (cell.Height - 9) / 2;
            // Smoothing is saved and put back, because the same Graphics goes on to paint the rest
            // of the grid.
            System.Drawing.Drawing2D.SmoothingMode saved = g.SmoothingMode;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (Pen pen = new Pen(MutedTextColor, 1.5f)) {
                g.DrawLine(pen, left, top, left + 9, top + 9);
                g.DrawLine(pen, left + 9, top, left, top + 9);
            }
            g.SmoothingMode = saved;
        }

        private void DrawComboPrompt(Graphics g, Rectangle cell, Padding padding) {
            // The prompt is inset by the cell's padding, and EndEllipsis cuts it short in a narrow
            // column.
            Rectangle text = new Rectangle(cell.Left + padding.Left, cell.Top, cell.Width - padding.Horizontal, cell.Height);
            TextRenderer.DrawText(g, "Type or pick a column…", italicCellFont, text, MutedTextColor, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
        }

        //  A small downward triangle near the cell's right edge.
        private static void DrawComboArrow(Graphics g, Rectangle cell) {
            // The triangle is 9 pixels wide and 5 high, with its tip at right - 4, raised 2 pixels
            // above the cell's middle.
            int right = cell.Right - 12;
            int top = cell.Top + cell.Height / 2;
            Point[] arrow = {
                new Point(right - 9, top - 2),
                new Point(right, top - 2),
                new Point(right - 4, top + 5 - 2)
            };
            using (SolidBrush brush = new SolidBrush(AccentColor)) {
                g.FillPolygon(brush, arrow);
            }
        }

        /// <summary>
        /// Remembers a press on the clear mark, so that a click on the same
        /// row can clear the mapped column.
        /// </summary>
        private void gridMapping_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e) {
            // A press anywhere other than the clear mark resets the pending row to -1.
            pendingClearRowIndex = IsClearButton(e) ? e.RowIndex : -1;
        }

        private bool IsClearButton(DataGridViewCellMouseEventArgs e) {
            if (e.RowIndex < 0 || e.ColumnIndex != ExcelName.Index) {
                return false;
            }
            DataGridViewRow row = dgvMapping.Rows[e.RowIndex];
            if (!HasText(row.Cells[ExcelName.Index])) {
                return false;
            }
            // e.Location is relative to the cell, so the strip is measured in a rectangle at the
            // origin. For a column 200 pixels wide, presses from x 149 to 175 count.
            return ClearButtonBounds(new Rectangle(0, 0, ExcelName.Width, row.Height)).Contains(e.Location);
        }

        /// <summary>
        /// The edit is ended and the popup detached before the value is cleared, so an open editor
        /// does not put its text back. The cleared value raises gridMapping_CellValueChanged, which
        /// updates the sample, colour, status and save.
        /// </summary>
        private void ClearMappedColumn(DataGridViewRow row) {
            dgvMapping.EndEdit();
            SearchSuggestionPopup.DetachCurrentEditor();
            row.Cells[ExcelName.Index].Value = string.Empty;
        }

        private void gridMapping_CellMouseUp(object sender, DataGridViewCellEventArgs e) {
            // A clear needs both the press and the release on the same row of the Excel column.
            // The pending row is reset on every release.
            bool clearClick = e.ColumnIndex == ExcelName.Index && e.RowIndex >= 0 && e.RowIndex == pendingClearRowIndex;
            pendingClearRowIndex = -1;
            if (clearClick) {
                ClearMappedColumn(dgvMapping.Rows[e.RowIndex]);
                return;
            }
            if (e.RowIndex < 0 || (e.ColumnIndex != ExcelName.Index && e.ColumnIndex != DefaultData.Index)) {
                return;
            }
            // Any other click on the Excel column or fixed-value column starts editing at once, so
            // a single click is enough.
            dgvMapping.CurrentCell = dgvMapping.Rows[e.RowIndex].Cells[e.ColumnIndex];
            dgvMapping.BeginEdit(true);
            if (e.ColumnIndex == ExcelName.Index) {
                //  Show the column names straight away.
                SearchSuggestionPopup.ShowAllSuggestions();
            }
            else {
                SearchSuggestionPopup.DetachCurrentEditor();
            }
            // When the cell is a combo, its list drops open straight away.
            if (dgvMapping.EditingControl is ComboBox combo) {
                combo.DroppedDown = true;
            }
        }

        private string SampleFor(FieldMapping mapping, string column) {
            string sample = SampleOf(column);
            // Amount details show their sample through Money.RoundText.
            return mapping.IsAmount ? Money.RoundText(sample) : sample;
        }

        private string SampleOf(string column) {
            // Returns blank when no column is given, no sheet is loaded, or the sheet has no such
            // column, for example one named in a saved setup.
            if (string.IsNullOrEmpty(column) || sheetTable == null || !sheetTable.Columns.Contains(column)) {
                return string.Empty;
            }
            //  The first non-blank value among the first 50 data rows.
            int last = Math.Min(excelLayout.LastDataRow, excelLayout.FirstDataRow + 50 - 1);
            for (int index = excelLayout.FirstDataRow; index <= last && index <= sheetTable.Rows.Count; index++) {
                // Layout rows count from 1 and table rows from 0, hence index - 1. The loop also
                // stops at the table's row count.
                string value = Convert.ToString(sheetTable.Rows[index - 1][column]).Trim();
                if (value.Length > 0) {
                    return value;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// A mapping is shown when it is visible or has a column, passes the mapped or unmapped
        /// filter, and is mandatory, optional-shown or already valued. While searching, the search
        /// text replaces that last test, matched case-insensitively in the description, or in the
        /// name when the description is null.
        /// </summary>
        private List<FieldMapping> VisibleMappings() {
            string quickSearch = txtFindField.Text.Trim();
            bool searching = quickSearch.Length > 0;
            return fieldMappings
                .Where(m => m.IsVisible || !string.IsNullOrEmpty(m.ExcelColumn))
                .Where(Allowed)
                .Where(m => searching || m.IsMandatory || areMoreOptionsVisible || m.HasValue)
                .Where(m => !searching || (m.FieldDescription ?? m.FieldName).IndexOf(quickSearch, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }

        //  "Show mapped only" keeps the details that have a column or fixed value,
        //  "Show unmapped only" the ones still without.
        private bool Allowed(FieldMapping mapping) {
            // If both boxes were checked, "mapped only" would win. The two handlers below uncheck
            // the other box.
            if (chkShowMappedOnly.Checked) {
                return mapping.HasValue;
            }
            return !chkShowUnmappedOnly.Checked || !mapping.HasValue;
        }

        //  A picked suggestion ends the edit, so the sample and the checks follow at once.
        private void OnSuggestionPicked() {
            // Ending the edit commits the text, which raises gridMapping_CellValueChanged.
            dgvMapping.EndEdit();
        }

        private void chkShowMappedOnly_CheckedChanged(object sender, EventArgs e) {
            // Unchecking the other box raises its own handler, which also calls
            // DetailFilter_Changed before this one does.
            if (chkShowMappedOnly.Checked) {
                chkShowUnmappedOnly.Checked = false;
            }
            DetailFilter_Changed(sender, e);
        }

        private void chkShowUnmappedOnly_CheckedChanged(object sender, EventArgs e) {
            if (chkShowUnmappedOnly.Checked) {
                chkShowMappedOnly.Checked = false;
            }
            DetailFilter_Changed(sender, e);
        }

        /// <summary>
        /// The grid is read before it is rebuilt, so edits survive the new filter. ArrangeLayout
        /// runs after the rows change.
        /// </summary>
        private void DetailFilter_Changed(object sender, EventArgs e) {
            try {
                ReadMappingsFromGrid();
                ShowMappingRows();
                ArrangeLayout();
            }
            catch (Exception ex) {
                ErrorHandler.HandleError(ex);
            }
        }

        private void gridMapping_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
            // Only the Excel column's text editor gets suggestions. For any other cell the popup
            // is detached, so it does not stay with another editor.
            if (dgvMapping.CurrentCell == null || dgvMapping.Columns[dgvMapping.CurrentCell.ColumnIndex].Name != "ExcelName") {
                SearchSuggestionPopup.DetachCurrentEditor();
                return;
            }
            TextBox editor = e.Control as TextBox;
            if (editor == null) {
                return;
            }
            editor.SelectAll();
            // Blank column names are left out of the suggestions. OnSuggestionPicked ends the edit
            // when one is chosen.
            SearchSuggestionPopup.AttachTo(editor, excelColumnNames.Where(name => !string.IsNullOrWhiteSpace(name)).ToList(), new Action(OnSuggestionPicked));
        }

        /// <summary>
        /// Choosing a column clears the fixed value, and typing a fixed value clears the column, so
        /// a row holds at most one. Clearing the other cell raises this handler again, but that
        /// cell is now blank, so it stops there.
        /// </summary>
        private void gridMapping_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            if (e.RowIndex < 0) {
                return;
            }
            DataGridViewRow row = dgvMapping.Rows[e.RowIndex];
            if (dgvMapping.Columns[e.ColumnIndex].Name == "ExcelName") {
                row.Cells["Sample"].Value = SampleFor((FieldMapping)row.Tag, Convert.ToString(row.Cells["ExcelName"].Value));
                if (HasText(row.Cells["ExcelName"])) {
                    row.Cells["DefaultData"].Value = string.Empty;
                }
            }
            else if (dgvMapping.Columns[e.ColumnIndex].Name == "DefaultData" && HasText(row.Cells["DefaultData"])) {
                row.Cells["ExcelName"].Value = string.Empty;
            }
            // After either cell changes, the row colour, change mark, status line and setup save
            // follow.
            ColourRequiredRow(row);
            mMarkChangedField(row);
            RefreshMappingProgress();
            mQueueSetupSave();
        }

        private static bool HasText(DataGridViewCell cell) {
            // Convert.ToString gives an empty string for null, so Trim is safe, and text made only
            // of spaces counts as empty.
            return !string.IsNullOrEmpty(Convert.ToString(cell.Value).Trim());
        }

        private void lnkMoreDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Reading back before the toggle keeps the values typed in rows that are about to be
            // hidden.
            ReadMappingsFromGrid();
            areMoreOptionsVisible = !areMoreOptionsVisible;
            lnkMoreDetails.Text = areMoreOptionsVisible ? "Hide optional details" : "Show optional details";
            ShowMappingRows();
            ArrangeLayout();
        }

        //  The chosen columns and typed values are read back off the grid
        //  before it is rebuilt, so nothing already mapped is lost.
        private void ReadMappingsFromGrid() {
            // Only rows in the grid are read. Mappings filtered out keep the values they already
            // had.
            foreach (DataGridViewRow row in dgvMapping.Rows) {
                FieldMapping mapping = row.Tag as FieldMapping;
                if (mapping != null) {
                    mapping.ExcelColumn = Convert.ToString(row.Cells["ExcelName"].Value).Trim();
                    mapping.DefaultData = Convert.ToString(row.Cells["DefaultData"].Value).Trim();
                }
            }
        }

        #endregion

        #region  Companies & States

        private bool UsesCompanyState {
            get {
                // The three properties below are all false whenever the manager needs no company
                // state.
                return importManager.NeedsCompanyState;
            }
        }

        private bool CoversCompany {
            get {
                return UsesCompanyState && separatePerRate;
            }
        }

        private bool CoversRegistration {
            get {
                return UsesCompanyState && secondPostingChoice;
            }
        }

        private bool AffectsRegisteredBooksOnly {
            get {
                return UsesCompanyState && thirdPostingChoiceOff;
            }
        }

        /// <summary>
        /// True when any ledger target has this key.
        /// </summary>
        private bool HasRow(string name) {
            return ledgerTargets.Any(row => row.Key == name);
        }

        //  The rates found in the data rows, gathered once for the sheet.
        private List<decimal> DataRates() {
            if (rateList != null) {
                return rateList;
            }
            // The rates are sampled once and kept; rateList must be set to null for a new
            // sheet or filter to be sampled again. Without a successful filter the list is empty.
            rateList = HasData() ? GstRateFinder.Find(MapSheetRows(ExcelFileManager.TakeRows(sheetTable, excelLayout.FirstDataRow, excelLayout.RowCount)).Table) : new List<decimal>();
            return rateList;
        }

        /// <summary>
        /// Rates are sampled only when the base or the tax is split by rate. Otherwise an empty
        /// list is passed and DataRates is not called.
        /// </summary>
        private void RebuildSlots() {
            ledgerSlots = LedgerSlots.Build(new LedgerSlotRequest {
                Targets = ledgerTargets, Profile = VoucherProfile.For(importManager.AccountType), Rates = CoversCompany || CoversRegistration ? DataRates() : new List<decimal>(),
                IsBaseByRate = CoversCompany, IsTaxByRate = CoversRegistration, IsActualTotal = AffectsRegisteredBooksOnly,
                ChosenNames = chosenStateNames
            });
        }

        private void btnChangeLedgers_Click(object sender, EventArgs e) {
            try {
                // The dialog gets only the slots not taken from a column, together with the names
                // from ledgerMatcher.
                using (frmLedgerNames form = new frmLedgerNames(ledgerSlots.Where(s => s.Column == null).ToList(), ledgerMatcher.GetNames())) {
                    // A cancelled dialog leaves the names and the button as they were.
                    if (form.ShowDialog(this) != DialogResult.OK) {
                        return;
                    }
                    // A name given here replaces the earlier one for that slot id. Slots not in
                    // the dialog keep theirs.
                    foreach (KeyValuePair<string, string> chosen in form.ChosenNames) {
                        chosenStateNames[chosen.Key] = chosen.Value;
                    }
                }
                ReflectNamingStatus();
            }
            catch (Exception ex) {
                ErrorHandler.HandleError(ex);
            }
        }

        //  The slots are built again with the names given, and the button says how many
        //  ledgers still need one.
        private void ReflectNamingStatus() {
            RebuildSlots();
            // With 0 missing the button reads "Change ledger names", with 1 "Name 1 ledger", and
            // with 3 "Name 3 ledgers" in the error colour.
            int missing = ledgerSlots.Count(slot => slot.IsMissing);
            btnChangeLedgers.Text = missing == 0 ? "Change ledger names" : "Name " + missing + (missing == 1 ? " ledger" : " ledgers");
            btnChangeLedgers.ForeColor = missing == 0 ? DarkTextColor : ErrorTextColor;
        }

        private void FillCompanyStates() {
            cmbCompanyState.Items.Clear();
            foreach (string state in StateManager.GetAllStateNames()) {
                cmbCompanyState.Items.Add(state);
            }
            string connectedState = StateManager.GetConnectedCompanyState();
            // The connected company's state is selected only when it is in the list. Otherwise the
            // combo is left without a selection.
            if (cmbCompanyState.Items.Contains(connectedState)) {
                cmbCompanyState.SelectedItem = connectedState;
            }
            string company = AppInfo.CurrentSelection == null ? string.Empty : AppInfo.CurrentSelection.CompanyNameFormatted;
            lblCompany.Text = company.Length > 0 ? "Your company: " + company + "  —  state" : "Your company's state";
        }

        private void FillSupplyStates() {
            cmbState.Items.Clear();
            foreach (string state in StateManager.GetAllStateNames()) {
                cmbState.Items.Add(state);
            }
            string connectedState = StateManager.GetConnectedCompanyState();
            // Falls back to "Delhi" when the connected company's state is not in the list.
            cmbState.SelectedItem = cmbState.Items.Contains(connectedState) ? connectedState : "Delhi";
        }

        #endregion

        #region  Setups

        private void LoadSetups() {
            LoadSetups(null);
        }

        private void LoadSetups(string selectName) {
            // The earlier flag value is put back in finally, so a nested call does not clear an
            // outer fill's flag too soon.
            bool wasFilling = fillingSetups;
            fillingSetups = true;
            try {
                // Saved setups for this account type are ordered against the sheet's column names,
                // and "Create new setup" always comes first.
                List<ImportConfiguration> setups = SetupMatcher.Order(ImportConfigurationManager.GetConfigurations(importManager.AccountType), excelColumnNames);
                List<string> names = new List<string> { "Create new setup" };
                names.AddRange(setups.Select(setup => setup.ConfigurationName));
                // The requested name is kept only if it is still in the list. A missing one falls
                // back to "Create new setup" with no selected setup.
                bool found = selectName != null && names.Contains(selectName);
                cmbMapping.SetSource(names);
                cmbMapping.SelectedItem = found ? selectName : "Create new setup";
                selectedSetupName = found ? selectName : null;
            }
            finally {
                fillingSetups = wasFilling;
            }
            ShowSetupState();
        }

        private void ShowSetupState() {
            // A new setup offers Save. A saved one offers save-as-new, rename and delete instead.
            bool hasSetup = selectedSetupName != null;
            btnSaveMapping.Visible = !hasSetup;
            btnSaveAsNew.Visible = hasSetup;
            btnRenameSetup.Visible = hasSetup;
            btnDeleteSetup.Visible = hasSetup;
            if (currentStage == (int)PageNumber.ManualMapping) {
                ArrangeLayout();
            }
        }

        private void cmbMapping_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                string chosen = cmbMapping.SelectedItem as string;
                // Changes made while the list is being filled, and empty selections, are ignored.
                if (fillingSetups || chosen == null) {
                    return;
                }
                // Switching to a new setup drops columnLinks and the setup note, then rebuilds the
                // mapping rows.
                if (chosen == "Create new setup") {
                    selectedSetupName = null;
                    columnLinks.Clear();
                    mSetSetupNote(null, false);
                    ShowSetupState();
                    ShowMappingRows();
                    return;
                }
                // Picking the setup that is already open does not apply it again.
                if (chosen != selectedSetupName) {
                    mApplySavedSetup(chosen, true, false);
                }
            }
            catch (Exception ex) {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Leaving the combo with nothing selected, for example after typing text not in the list,
        /// refills it and reselects the open setup.
        /// </summary>
        private void cmbMapping_Leave(object sender, EventArgs e) {
            if (cmbMapping.SelectedItem == null) {
                LoadSetups(selectedSetupName);
            }
        }

        #endregion
    }
}
