/*
 * Takes an Excel file by drag-and-drop or from links to workbooks open in Excel, reads the chosen
 * sheet, and lays out the controls of the source and mapping stages. Filling the sheet list
 * selects a sheet, which runs LoadSheet. LoadSheet reads and converts the sheet, sets the header
 * and data-row layout, names the columns, shows summaries and a preview, and then maps columns
 * through ApplyColumnMapping. These steps share currentSource, sheetTable, sheetConversion,
 * excelLayout, excelColumnNames and fieldMappings. The layout methods stack controls from top to
 * bottom, and most of them return the next free top coordinate for the caller to pass on.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    public partial class frmExcelImport : BaseForm
    {
        /// <summary>
        /// Walks every descendant but not the parent itself, so a drop on any nested label or
        /// button reaches the same three handlers.
        /// </summary>
        private void EnableDropOnChildren(Control parent) { foreach (Control child in parent.Controls) { EnableDrop(child); EnableDropOnChildren(child); } }

        /// <summary>
        /// Each call subscribes the handlers again, so each control should pass through here only
        /// once.
        /// </summary>
        private void EnableDrop(Control control)
        {
            control.AllowDrop = true;
            control.DragEnter += panelFile_DragEnter;
            control.DragLeave += panelFile_DragLeave;
            control.DragDrop += panelFile_DragDrop;
        }

        private void panelFile_DragEnter(object sender, DragEventArgs e)
        {
            // A drag is accepted only when GetDroppedFile finds a usable path. Otherwise the
            // effect is None, so no DragDrop follows and the zone keeps its color.
            e.Effect = GetDroppedFile(e) != null ? DragDropEffects.Copy : DragDropEffects.None;
            if (e.Effect == DragDropEffects.Copy) SetDropZoneColor(SelectedRowColor);
        }

        private void panelFile_DragLeave(object sender, EventArgs e)
        {
            SetDropZoneColor(AccentLightColor);
        }

        private void panelFile_DragDrop(object sender, DragEventArgs e)
        {
            // The DragEnter highlight is cleared here as well as in DragLeave, so the zone goes
            // back to its normal color after a completed drop.
            SetDropZoneColor(AccentLightColor);
            string droppedPath = GetDroppedFile(e);
            if (droppedPath == null) return;
            // BeginInvoke queues the load on the UI thread to run after this event returns, so the
            // drag operation finishes before the file is read.
            BeginInvoke(new Action(() => LoadSource(() => ExcelSource.FromOriginal(droppedPath, App.ReadBuffer))));
        }

        private static string GetDroppedFile(DragEventArgs args)
        {
            // The cast gives null for data that carries no file list, and that refuses the drop.
            string[] files = args.Data.GetData(DataFormats.FileDrop) as string[];
            if (files == null || files.Length == 0) return null;
            // Only the first dropped path is checked. If it is unsupported, the whole drop is
            // refused even when a later file would be supported.
            if (!ExcelSource.IsSupportedFile(files[0])) return null;
            return files[0];
        }

        private void SetDropZoneColor(Color color) { pnlDropZone.BackColor = color; }

        private void UpdateOpenWorkbooks()
        {
            // ToList copies the collection first, because disposing a control removes it from its
            // parent's Controls, which would change the collection while it is being enumerated.
            foreach (Control link in flowOpenWorkbooks.Controls.Cast<Control>().ToList()) link.Dispose();
            // At most eight links are shown. The caption below depends on whether any workbook
            // exists at all, not on how many are listed.
            foreach (OpenWorkbook workbook in openWorkbooks.Take(8)) flowOpenWorkbooks.Controls.Add(CreateWorkbookLink(workbook));

            lblOpenWorkbooks.Text = openWorkbooks.Any()
                ? "Or pick a file that is open in Excel:"
                : "Files you have open in Excel will also show up here.";
            // The links change the list's preferred size, and LayoutDropZone uses that size to set
            // the height of the drop zone.
            ArrangeLayout();
        }

        private LinkLabel CreateWorkbookLink(OpenWorkbook workbook)
        {
            LinkLabel link = new LinkLabel();
            link.AutoSize = true;
            link.Text = workbook.ToString();
            link.LinkBehavior = LinkBehavior.HoverUnderline;
            link.Margin = new Padding(0, 2, 24, 2);
            // The lambda captures this link's own workbook, so each link loads the workbook it
            // names.
            link.LinkClicked += (sender, args) => LoadOpenWorkbook(workbook);
            // Links take drops too, so a file dropped onto the list is not refused.
            EnableDrop(link);
            return link;
        }

        private void frmExcelImport_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (currentSource != null) currentSource.DeleteCopy();
            if (italicCellFont != null) italicCellFont.Dispose();
        }

        private void FillSheetList(SheetList sheets)
        {
            // The handler is detached while the items are cleared and refilled, so none of those
            // changes loads a sheet.
            cmbSheet.SelectedIndexChanged -= cmbSheet_SelectedIndexChanged;
            cmbSheet.Items.Clear();
            foreach (string name in sheets.Names) cmbSheet.Items.Add(name);
            cmbSheet.SelectedIndexChanged += cmbSheet_SelectedIndexChanged;
            // The handler is back before this assignment, so selecting the active sheet raises the
            // event once and loads that sheet.
            cmbSheet.SelectedIndex = sheets.ActiveIndex;
        }

        private void cmbSheet_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // This is captured before LoadSheet, so a setup that was selected for the previous
                // sheet is applied again to the new one.
                bool hadMapping = selectedSetupName != null;
                LoadSheet(true);
                if (hadMapping) mApplySavedSetup(selectedSetupName, false, false);
            }
            catch (Exception ex)
            {
                // Failures are reported through ErrorHandler and do not escape the event handler.
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// With detectLayout true (a new sheet), the layout and the import template are detected
        /// and the unclear-column question is asked again. With false, the layout comes from the
        /// row text boxes and the earlier answer is kept.
        /// </summary>
        private void LoadSheet(bool detectLayout)
        {
            if (currentSource == null || cmbSheet.SelectedItem == null) return;

            string sheetName = cmbSheet.SelectedItem.ToString();
            // Resetting the choice to NotAsked lets ReadSheet prompt again for this sheet. Without
            // the reset, the answer given for the previous sheet would be reused.
            if (detectLayout) unclearColumnChoice = UnclearColumnChoice.NotAsked;

            sheetConversion = ReadSheet(sheetName);
            sheetTable = sheetConversion.Sheet;
            // The preview belongs to the previous sheet or layout and would be stale now.
            dgvPreview.DataSource = null;
            ShowFileStatus();

            // For an empty sheet the method stops after the status message, so no layout, preview
            // or mapping is produced.
            if (!HasData())
            {
                SetStatus("We could not read anything from this sheet. Try another sheet or another file.", ErrorTextColor);
                ArrangeLayout();
                return;
            }

            if (detectLayout) excelLayout = ExcelFileManager.DetectLayout(sheetTable);
            else excelLayout = ReadLayoutFromInputs();

            // The names are applied before GetColumnNames, so the list of column names reflects
            // the header band that was just chosen.
            HeaderFinder.ApplyNames(sheetTable, excelLayout.Header);

            excelColumnNames = GetColumnNames(sheetTable);
            ShowReadSummary();
            ShowConversionSummary();
            ShowPreview();
            ShowLayoutInputs();

            // Template detection runs only on a fresh load. Editing the row inputs therefore never
            // switches the import type.
            if (detectLayout) DetectTemplate();

            // Mapping runs last, so it works with the import type that DetectTemplate may have
            // just switched to.
            ApplyColumnMapping();
        }

        private bool HasData() { return sheetTable != null && sheetTable.Rows.Count > 0; }

        private void DetectTemplate()
        {
            // When the form opened without a type, no automatic switch happens and the user picks
            // from the type buttons.
            if (StartedWithoutType)
            {
                ShowTypeButtons();
                return;
            }

            TemplateMatch match = TemplateDetector.Best(excelColumnNames, presetAccountType, GetFirstColumnName());
            // The type is switched only when a match exists and names a type other than the
            // current one. switchingType is raised only for the time the switch takes.
            if (match != null && match.AccountType != importManager.AccountType)
            {
                switchingType = true;
                SelectImportType(match.AccountType);
                UseManager(match.AccountType);
                ShowImportTypeTexts();
                switchingType = false;
            }

            ShowTypeButtons();
        }

        private string GetFirstColumnName()
        {
            // The leading empty entry that GetColumnNames adds is skipped by the length test. For
            // ["", "Date", "Amount"] the result is "Date".
            string first = excelColumnNames.FirstOrDefault(name => name.Length > 0);
            return string.IsNullOrEmpty(first) ? string.Empty : first.Trim();
        }

        private System.Collections.Generic.HashSet<string> FindTextOnlyColumns()
        {
            if (!HasData()) return new System.Collections.Generic.HashSet<string>();

            // Only the first 50 data rows are sampled. With FirstDataRow 2 and LastDataRow 500,
            // lastRow is min(500, 51) = 51. With LastDataRow 20, it stays 20.
            int lastRow = Math.Min(excelLayout.LastDataRow, excelLayout.FirstDataRow + 50 - 1);
            return ColumnMappingManager.FindTextOnlyColumns(sheetTable, excelColumnNames, excelLayout.FirstDataRow, lastRow);
        }

        private void ApplyColumnMapping()
        {
            // Nothing is mapped until layoutReady is set.
            if (!layoutReady) return;

            // Automatic mapping runs first and is told which columns hold only text in the sample.
            // Fields still unmatched are then filled by the import manager.
            ColumnMappingManager.AutoMapColumns(fieldMappings, excelColumnNames, FindTextOnlyColumns());
            importManager.FillUnmatchedFields(fieldMappings);
            ShowMappingRows();

            if (HasData()) importManager.ReadLayout(DataRows(), fieldMappings);

            // A saved setup is restored after the automatic mapping, so the saved choices override
            // the automatic ones.
            RestoreSavedMapping();
            LoadSetups(selectedSetupName);
            mRefreshLedgers();
            RefreshMappingProgress();
            ArrangeLayout();
        }

        private void RestoreSavedMapping()
        {
            // Does nothing while applyingSetup is set.
            if (applyingSetup) return;

            // A named mapping is loaded again only when the sheet has rows; otherwise a saved
            // setup that fits the file is tried, and failing that the name is only selected.
            if (selectedSetupName != null && HasData()) mApplySavedSetup(selectedSetupName, false, false);
            else if (!mSetupMatchesFile()) LoadSetups(selectedSetupName);
        }

        /// <summary>
        /// Blank, non-numeric or negative inputs fall back to defaults. Given header "3", a blank
        /// "to", start "x" and end "9999" on a 120-row sheet, the result is header 3 to 3, first
        /// data row 1 and last data row 120.
        /// </summary>
        private ExcelLayout ReadLayoutFromInputs()
        {
            int headerFirst = ParseRow(txtHeaderRow, 0);

            ExcelLayout result = new ExcelLayout();
            result.Header = HeaderBand.Of(headerFirst, ParseRow(txtHeaderRowTo, headerFirst));
            result.FirstDataRow = ParseRow(txtStartRow, 1);
            result.LastDataRow = ParseRow(txtEndRow, sheetTable.Rows.Count);
            // Only the upper bound is clamped to the row count. The first data row is not checked
            // against the last.
            if (result.LastDataRow > sheetTable.Rows.Count) result.LastDataRow = sheetTable.Rows.Count;
            return result;
        }

        private static int ParseRow(TextBox box, int fallback)
        {
            int value;
            // Zero is accepted, while "-2" or "abc" gives the fallback.
            return int.TryParse(box.Text, out value) && value >= 0 ? value : fallback;
        }

        private void ShowLayoutInputs()
        {
            txtHeaderRow.Text = excelLayout.Header.FirstRow.ToString();
            txtHeaderRowTo.Text = excelLayout.Header.LastRow.ToString();
            txtStartRow.Text = excelLayout.FirstDataRow.ToString();
            txtEndRow.Text = excelLayout.LastDataRow.ToString();
        }

        private void ShowReadSummary()
        {
            string note = GetSourceNote();
            // A later ShowConversionSummary call may replace this message when the sheet was
            // converted.
            if (excelLayout.HasHeaderRow)
                SetStatus("✓ Found " + excelLayout.RowCount + " rows, and we picked up your column names." + note, SuccessColor);
            else
                SetStatus("Found " + excelLayout.RowCount + " rows, but no column names, so columns are shown as A, B, C." + note, ErrorTextColor);
        }

        private SheetConversion ReadSheet(string sheetName)
        {
            // The whole sheet is read again from the source's read path on every load.
            DataTable table = ExcelFileManager.GetExcelData(currentSource.ReadPath, sheetName, 1, -1, null);
            SheetConversion conversion = RateWiseConverter.Convert(table, unclearColumnChoice);

            // The user is asked only when the first conversion reports an unclear choice. The
            // answer is stored in unclearColumnChoice, so reloads with detectLayout false reuse
            // it.
            if (!conversion.NeedsChoice) return conversion;

            unclearColumnChoice = UnclearColumnsPrompt.Ask(this, conversion);
            // This second conversion is returned without checking NeedsChoice again.
            return RateWiseConverter.Convert(table, unclearColumnChoice);
        }

        private void ShowConversionSummary()
        {
            if (sheetConversion.IsConverted)
                SetStatus(sheetConversion.Summary, SuccessColor);
        }

        private string GetSourceNote()
        {
            // Reading from the open Excel instance takes precedence over the unsaved-changes
            // warning.
            if (currentSource.IsReadFromOpenExcel) return " Read live from Excel, unsaved changes included.";

            return currentSource.MayMissUnsavedChanges
                ? " Excel did not respond, so if this file is open there, unsaved changes are not included."
                : string.Empty;
        }

        private void ShowPreview() { ShowPreviewRows(5); }

        private void ShowPreviewRows(int count)
        {
            // The preview starts at the first data row, so rows above it, such as the header band,
            // are not shown.
            dgvPreview.DataSource = ExcelFileManager.TakeRows(sheetTable, excelLayout.FirstDataRow, count);
        }

        private void previewGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;

            // Header cells (RowIndex below 0) and columns that are not mapped to an amount field
            // keep their normal formatting.
            if (e.RowIndex < 0 || !IsAmountColumn(grid.Columns[e.ColumnIndex].DataPropertyName)) return;

            e.Value = Money.RoundText(Convert.ToString(e.Value));
            // Setting FormattingApplied makes the grid show the rounded text as it is.
            e.FormattingApplied = true;
        }

        private bool IsAmountColumn(string column)
        {
            // A grid column counts as an amount when its DataPropertyName equals the ExcelColumn
            // of any amount mapping. With no mappings yet, nothing counts.
            return fieldMappings != null && fieldMappings.Any(mapping => mapping.IsAmount && mapping.ExcelColumn == column);
        }

        private static System.Collections.Generic.List<string> GetColumnNames(DataTable table)
        {
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
            // The list starts with an empty entry, so positions are one more than the table's
            // column indexes. Columns Date and Amount give ["", "Date", "Amount"].
            names.Add(string.Empty);
            names.AddRange(table.Columns.Cast<DataColumn>().Select(column => column.ColumnName));
            return names;
        }

        private void ArrangeSourceStage()
        {
            // Leaves a 26-pixel margin on each side of the panel.
            int width = panelFile.Width - 52;
            // Stage 1 shows the drop zone. Later stages show the sheet settings card and the
            // preview instead.
            bool onStart = currentStage == 1;
            bool showTemplates = onStart && StartedWithoutType;

            lblFileTitle.Location = new Point(26, 8);
            lblFileTitle.Visible = !onStart || showTemplates;
            pnlDropZone.Visible = onStart;
            panelDataCard.Visible = !onStart;
            FitDescription(lblFileTitle, lblFileHint, panelFile.Width - 26);
            // The hint is forced hidden together with its title, whatever FitDescription left it
            // as.
            if (!lblFileTitle.Visible) lblFileHint.Visible = false;

            lblPreviewCaption.Visible = !onStart && HasData();
            dgvPreview.Visible = lblPreviewCaption.Visible;

            // Each layout step below returns the next free top, so hidden parts take no vertical
            // space.
            int top = lblFileTitle.Visible ? lblFileTitle.Bottom + 16 : 16;
            top = LayoutTemplateButtons(top, showTemplates);
            // The posting choices belong to vouchers, so masters never show them.
            top = LayoutOptionChecks(top, !onStart && VoucherProfile.For(importManager.AccountType) != null);

            if (onStart) LayoutDropZone(top, width);
            else LayoutSheetSettings(top, width);
        }

        private int LayoutTemplateButtons(int top, bool show)
        {
            // Buttons with no Tag stay hidden even when the rows are shown.
            foreach (System.Windows.Forms.Button button in TypeGroupButtons.Concat(TypeChoiceButtons)) button.Visible = show && button.Tag != null;

            if (!show) return top;

            int next = LayoutButtonRow(TypeGroupButtons, top);
            // The row of type choices appears only after a group is selected, and it goes below
            // the group row.
            if (selectedTypeGroup != null) return LayoutButtonRow(TypeChoiceButtons, next);
            return next;
        }

        /// <summary>
        /// Buttons are placed left to right with no wrapping. Text 100 pixels wide gives a
        /// 156-pixel button, and the next one starts at 26 + 156 + 8 = 190. The returned top uses
        /// the first button's bottom, whether or not that button is visible.
        /// </summary>
        private int LayoutButtonRow(System.Windows.Forms.Button[] buttons, int top)
        {
            int left = 26;

            foreach (System.Windows.Forms.Button button in buttons.Where(b => b.Visible))
            {
                button.Width = TextRenderer.MeasureText(button.Text, button.Font).Width + 56;
                button.Location = new Point(left, top);
                left = button.Right + 8;
            }

            return buttons[0].Bottom + 16;
        }

        private int LayoutOptionChecks(int top, bool show)
        {
            Control[] options = { lblPostingTitle, lnkPostingHelp, chkBaseLedgerByRate, chkTaxLedgerByRate, chkRoundOff };
            foreach (Control option in options) option.Visible = show;
            // The ledger button follows its own rule: it shows outside stage 1 whenever there are
            // ledger targets, even when the options are hidden.
            btnChangeLedgers.Visible = currentStage != 1 && ledgerTargets.Any();
            if (!show)
            {
                btnChangeLedgers.Location = new Point(26, top);
                return btnChangeLedgers.Visible ? btnChangeLedgers.Bottom + 16 : top;
            }

            lblPostingTitle.Location = new Point(26, top);
            // The help link is lined up so that its bottom sits 4 pixels above the title's bottom.
            lnkPostingHelp.Location = new Point(lblPostingTitle.Right + 24, lblPostingTitle.Bottom - lnkPostingHelp.Height - 4);

            int right = panelFile.Width - 26;
            int left = 26;
            int rowTop = lblPostingTitle.Bottom + 4;
            int bottom = rowTop;

            foreach (System.Windows.Forms.CheckBox check in new[] { chkBaseLedgerByRate, chkTaxLedgerByRate, chkRoundOff })
            {
                // A box moves to a new row only when it is not first on its row and would pass the
                // right edge. With the panel 600 wide, right is 574, so a box 120 wide starting at
                // 480 wraps.
                if (left > 26 && left + check.Width > right)
                {
                    left = 26;
                    rowTop = bottom + 4;
                }

                check.Location = new Point(left, rowTop);
                // Boxes are spaced 48 pixels apart. bottom tracks the lowest box so far, so a new
                // row starts under the tallest one.
                left = check.Right + 48;
                bottom = Math.Max(bottom, check.Bottom);
            }

            // The ledger names the choices lead to are set under them.
            if (btnChangeLedgers.Visible)
            {
                btnChangeLedgers.Location = new Point(26, bottom + 8);
                bottom = btnChangeLedgers.Bottom;
            }

            return bottom + 16;
        }

        private void LayoutSheetSettings(int top, int width)
        {
            // The card is as high as its wrapped rows of settings require.
            panelDataCard.SetBounds(26, top, width, ArrangeSheetSettings(width));

            int gridTop = PlaceIfVisible(panelDataCard.Bottom + 16, lblPreviewCaption);
            if (dgvPreview.Visible) LayoutPreviewGrid(gridTop, width);
        }

        private int ArrangeSheetSettings(int width)
        {
            // The sheet list is fixed at 240 wide before any group width is measured.
            cmbSheet.Width = 240;

            System.Windows.Forms.Control[][] rows =
            {
                new System.Windows.Forms.Control[] { lblSheetCaption, cmbSheet },
                new System.Windows.Forms.Control[] { lblHeaderRow, txtHeaderRow, lblHeaderRowTo, txtHeaderRowTo },
                new System.Windows.Forms.Control[] { lblStartRow, txtStartRow },
                new System.Windows.Forms.Control[] { lblEndRow, txtEndRow }
            };

            // Every line uses the height of the tallest control from any group, so all the lines
            // are evenly spaced.
            int rowHeight = rows.SelectMany(group => group).Max(control => control.Height);
            int right = width - 14;
            int left = 14;
            int top = 14;

            foreach (System.Windows.Forms.Control[] group in rows)
            {
                // Groups wrap like words. A group moves to a new line only when it is not first on
                // its line and would pass width minus 14.
                if (left > 14 && left + GetGroupWidth(group) > right)
                {
                    left = 14;
                    top += rowHeight + 8;
                }

                left = PlaceGroup(group, left, top, rowHeight) + 24;
            }

            // Returns the card height. A single line with rowHeight 23 gives 14 + 23 + 14 = 51.
            return top + rowHeight + 14;
        }

        /// <summary>
        /// Sums the widths plus 8-pixel gaps between controls. Widths 80, 40, 30 and 40 give 190 +
        /// 24 = 214.
        /// </summary>
        private static int GetGroupWidth(Control[] group) { return group.Sum(control => control.Width) + 8 * (group.Length - 1); }

        private static int PlaceGroup(Control[] group, int left, int top, int height)
        {
            foreach (Control control in group)
            {
                // Centers each control vertically within the line height, so text boxes and labels
                // line up.
                control.Location = new Point(left, top + (height - control.Height) / 2);
                left = control.Right + 8;
            }

            // Removes the trailing gap and returns the right edge of the last control.
            return left - 8;
        }

        private void LayoutDropZone(int top, int width)
        {
            int innerWidth = width - 48;
            bool hasWorkbooks = flowOpenWorkbooks.Controls.Count > 0;
            Size listSize = flowOpenWorkbooks.GetPreferredSize(new Size(innerWidth, 0));
            // The list is never wider than the zone's inner width.
            listSize.Width = Math.Min(listSize.Width, innerWidth);
            lblFileName.Visible = currentSource != null;

            int contentHeight = lblDropHint.Height + 8 + btnChooseFile.Height + 16 + lblOpenWorkbooks.Height
                + (hasWorkbooks ? 8 + listSize.Height : 0) + (lblFileName.Visible ? 16 + lblFileName.Height : 0);
            // The zone fits its content plus 48 pixels, and otherwise fills the rest of the panel,
            // with at least 220. For content 200, top 100 and a panel 500 high, the result is
            // max(248, max(220, 384)) = 384.
            int zoneHeight = Math.Max(contentHeight + 48, Math.Max(220, panelFile.Height - top - 16));
            pnlDropZone.SetBounds(26, top, width, zoneHeight);

            int zoneWidth = pnlDropZone.ClientSize.Width;
            // The content block is centered vertically, and each item below is centered
            // horizontally in the zone.
            int contentTop = (pnlDropZone.ClientSize.Height - contentHeight) / 2;
            lblDropHint.SetBounds(24, contentTop, innerWidth, lblDropHint.Height);
            btnChooseFile.Location = new Point(CenterOffset(zoneWidth, btnChooseFile.Width), lblDropHint.Bottom + 8);
            lblOpenWorkbooks.Location = new Point(CenterOffset(zoneWidth, lblOpenWorkbooks.Width), btnChooseFile.Bottom + 16);

            flowOpenWorkbooks.Visible = hasWorkbooks;
            flowOpenWorkbooks.SetBounds(CenterOffset(zoneWidth, listSize.Width), lblOpenWorkbooks.Bottom + 8, listSize.Width, listSize.Height);
            // The file name goes under the list when links exist, and otherwise under the list
            // caption.
            Control above = hasWorkbooks ? flowOpenWorkbooks : lblOpenWorkbooks;
            lblFileName.Location = new Point(CenterOffset(zoneWidth, lblFileName.Width), above.Bottom + 16);
        }

        /// <summary>
        /// Uses integer halving, so (500, 121) gives 189.
        /// </summary>
        private static int CenterOffset(int outer, int inner) { return (outer - inner) / 2; }

        private void LayoutPreviewGrid(int top, int width)
        {
            int height = panelFile.Height - top - 8;
            SizeGrid(dgvPreview, 26, top, width, height);

            // Shows as many rows as fit, kept between 5 and 40.
            int rows = Math.Min(40, Math.Max(5, dgvPreview.RowsThatFit(height)));
            // Rows are reloaded only when the count differs from what should be shown, so repeated
            // layout passes do not rebind the grid. For example, 12 rows fit, the sheet has 300,
            // and the grid holds 5, so 12 are loaded.
            if (HasData() && dgvPreview.Rows.Count != Math.Min(rows, excelLayout.RowCount))
                ShowPreviewRows(rows);

            FitGridToRows(dgvPreview, 26, top, width, height);
        }

        private static int PlaceIfVisible(int top, Control control)
        {
            // A hidden control leaves top as it is and takes no space.
            if (!control.Visible) return top;
            control.Top = top;
            return control.Bottom + 8;
        }

        private static void WrapLabel(Label label, int width)
        {
            // Turning AutoSize off lets a fixed width wrap the text. The height is then measured
            // for that width.
            label.AutoSize = false;
            label.Width = width;
            label.Height = MeasureLabelContentHeight(label);
        }

        private void ArrangeMappingStage()
        {
            int width = panelColumns.Width - 52;
            lblColumnsTitle.Location = new Point(26, 8);
            FitDescription(lblColumnsTitle, lblColumnsHint, 26 + width);

            txtFindField.Width = 300;
            txtFindField.Location = new Point(26, lblColumnsTitle.Bottom + 8);
            btnClearMapping.Location = new Point(26 + width - btnClearMapping.Width, txtFindField.Top);
            // The two filter boxes are centered vertically on the search box and placed to its
            // right. The clear button is aligned to the right edge.
            chkShowMappedOnly.Location = new Point(txtFindField.Right + 16, txtFindField.Top + (txtFindField.Height - chkShowMappedOnly.Height) / 2);
            chkShowUnmappedOnly.Location = new Point(chkShowMappedOnly.Right + 16, chkShowMappedOnly.Top);

            // The setup bar is 44 pixels high, 16 from the edge, with the setup note on a line
            // below it.
            int barTop = panelColumns.Height - 16 - 44 - lnkSetupStatus.Height;
            int gridTop = txtFindField.Bottom + 8;
            // The mapping grid gets what is left above the bottom bar after room for the link
            // under it.
            int gridHeight = barTop - 16 - lnkMoreDetails.Height - 8 - gridTop;

            if (dgvJournalLines.Visible)
            {
                // The journal lines below share that height: the mapping grid takes at most half.
                FitGridToRows(dgvMapping, 26, gridTop, width, gridHeight / 2);
                lnkMoreDetails.Location = new Point(26, dgvMapping.Bottom + 8);
                LayoutJournalLines(lnkMoreDetails.Bottom + 16, width, barTop - 16);
            }
            else
            {
                // When there are no journal lines, the space under the mapping grid goes to the
                // Excel sample instead.
                LayoutExcelSample(gridTop, width, barTop - 8);
            }

            // The bottom bar is laid out last, using the barTop computed above.
            LayoutBottomBar(barTop);
        }

        private void ShowExcelSample()
        {
            // The sample is shown only when there is data and the import is not a journal. When it
            // is hidden, the old DataSource is left in place.
            bool show = HasData() && sheetTable != null && !IsJournal;
            if (show) dgvColumnsPreview.DataSource = ExcelFileManager.TakeRows(sheetTable, excelLayout.FirstDataRow, 5);
            lblColumnsPreviewCaption.Visible = show;
            dgvColumnsPreview.Visible = show;
        }

        private void LayoutExcelSample(int top, int width, int bottom)
        {
            int available = bottom - top;
            int sampleHeight = GetSampleGridHeight(available);
            // The sample block counts the caption, the grid and their gaps. It takes no room when
            // the sample is hidden.
            int sampleBlock = sampleHeight == 0 ? 0 : lblColumnsPreviewCaption.Height + 8 + sampleHeight + 8;
            int gridHeight = available - lnkMoreDetails.Height - 8 - sampleBlock;

            // The mapping grid gets what the link and the sample block leave. FitGridToRows may
            // make it shorter than that.
            FitGridToRows(dgvMapping, 26, top, width, gridHeight);
            lnkMoreDetails.Location = new Point(26, dgvMapping.Bottom + 8);
            lblColumnsPreviewCaption.Location = new Point(26, lnkMoreDetails.Bottom + 8);
            dgvColumnsPreview.SetBounds(26, lblColumnsPreviewCaption.Bottom + 8, width, sampleHeight);
            // The sample grid is stretched down to fill any space the shorter mapping grid left.
            if (dgvColumnsPreview.Visible) dgvColumnsPreview.Height += Math.Max(0, bottom - dgvColumnsPreview.Bottom);
        }

        private int GetSampleGridHeight(int available)
        {
            if (!dgvColumnsPreview.Visible) return 0;

            // The sample takes at most 40 percent of the space and at most 5 rows. With 500
            // available, its limit is 200 pixels.
            int maxHeight = available * 40 / 100;
            int rows = dgvColumnsPreview.RowsThatFit(maxHeight);
            return dgvColumnsPreview.HeightForRows(Math.Min(5, rows));
        }

        private void LayoutJournalLines(int top, int width, int bottom)
        {
            lblJournalLines.Location = new Point(26, top);
            lblJournalLinesHint.Location = new Point(26, lblJournalLines.Bottom);
            // The hint wraps to the full width, so its height, and with it the table's top,
            // depends on the text.
            WrapLabel(lblJournalLinesHint, width);
            int tableTop = lblJournalLinesHint.Bottom + 8;
            FitGridToRows(dgvJournalLines, 26, tableTop, width, bottom - tableTop);
        }

        private void LayoutBottomBar(int barTop)
        {
            lblStateCaption.Location = new Point(26, CenterInBar(barTop, lblStateCaption));
            cmbState.Location = new Point(lblStateCaption.Right + 8, CenterInBar(barTop, cmbState));

            int right = panelColumns.Width - 26;
            // Visible buttons are stacked from the right edge in this order, with 4 pixels between
            // them; the setup list and its caption follow to their left.
            foreach (System.Windows.Forms.Button button in new[] { btnDeleteSetup, btnRenameSetup, btnSaveAsNew, btnSaveMapping }.Where(b => b.Visible))
            {
                // The buttons are centered vertically in the 44-pixel bar.
                button.Location = new Point(right - button.Width, CenterInBar(barTop, button));
                right = button.Left - 4;
            }

            // The setup list gives up width rather than run over the state list on its left.
            int stateRight = cmbState.Visible ? cmbState.Right + 24 : 26;
            // The width stays between 120 and 340. With right 700, stateRight 250 and a 90-pixel
            // caption, 700 - 8 - 250 - 90 - 8 = 344, so the width is clamped to 340.
            cmbMapping.Width = Math.Max(120, Math.Min(340, right - 8 - stateRight - lblSavedSetup.Width - 8));
            cmbMapping.Location = new Point(right - 8 - cmbMapping.Width, CenterInBar(barTop, cmbMapping));
            lblSavedSetup.Location = new Point(cmbMapping.Left - 8 - lblSavedSetup.Width, CenterInBar(barTop, lblSavedSetup));

            // The setup note takes what is left of the line below the bar, left of the manage link.
            lnkManageSetups.Location = new Point(panelColumns.Width - 26 - lnkManageSetups.Width, barTop + 44);
            // The width is kept from going negative when the manage link takes the whole line.
            lnkSetupStatus.SetBounds(26, barTop + 44, Math.Max(0, lnkManageSetups.Left - 24 - 26), lnkSetupStatus.Height);
        }

        /// <summary>
        /// Centers the control in the 44-pixel bar. A control 23 high sits at barTop + 10.
        /// </summary>
        private static int CenterInBar(int barTop, Control control) { return barTop + (44 - control.Height) / 2; }

        private static void SizeGrid(Grid grid, int left, int top, int width, int height)
        {
            // The bounds use at least 90 pixels. The height is then replaced by HeightForWholeRows
            // of the requested height, so that call decides the final height.
            grid.SetBounds(left, top, width, Math.Max(90, height));
            grid.Height = grid.HeightForWholeRows(height);
        }
    }
}
