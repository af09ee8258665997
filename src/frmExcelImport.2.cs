using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    public partial class frmExcelImport : BaseForm
    {
        private void EnableDropOnChildren(Control parent) { foreach (Control child in parent.Controls) { EnableDrop(child); EnableDropOnChildren(child); } }

        private void EnableDrop(Control control)
        {
            control.AllowDrop = true;
            control.DragEnter += OnDragEnter;
            control.DragLeave += OnDragLeave;
            control.DragDrop += OnDragDrop;
        }

        private void OnDragEnter(object sender, DragEventArgs e)
        {
            // Only the first dropped file is checked, and only a supported type shows the copy
            // cursor and the hover colour.
            e.Effect = GetDroppedFile(e) != null ? DragDropEffects.Copy : DragDropEffects.None;
            if (e.Effect == DragDropEffects.Copy) SetDropZoneColor(dropHoverColor);
        }

        private void OnDragLeave(object sender, EventArgs e)
        {
            SetDropZoneColor(dropNormalColor);
        }

        private void OnDragDrop(object sender, DragEventArgs e)
        {
            SetDropZoneColor(dropNormalColor);
            string droppedPath = GetDroppedFile(e);
            if (droppedPath == null) return;
            // BeginInvoke lets the drop event return to the shell before the load starts, so the
            // drag source is not held waiting while the file is read.
            BeginInvoke(new Action(async () => await LoadFileAsync(droppedPath)));
        }

        private static string GetDroppedFile(DragEventArgs args)
        {
            string[] files = args.Data.GetData(DataFormats.FileDrop) as string[];
            if (files == null || files.Length == 0) return null;
            if (!ExcelSource.IsSupportedFile(files[0])) return null;
            return files[0];
        }

        private void SetDropZoneColor(Color color) { pnlDropZone.BackColor = color; }

        private void UpdateOpenWorkbooks()
        {
            // The list is copied first, because disposing a control removes it from the collection
            // being walked.
            foreach (Control link in flpOpenWorkbooks.Controls.Cast<Control>().ToList()) link.Dispose();
            // At most 8 open workbooks are listed.
            foreach (OpenWorkbook workbook in openWorkbooks.Take(8)) flpOpenWorkbooks.Controls.Add(CreateWorkbookLink(workbook));

            lblOpenWorkbooks.Text = openWorkbooks.Any()
                ? "Or pick a file that is open in Excel:"
                : "Files you have open in Excel will also show up here.";
            UpdateLayout();
        }

        private LinkLabel CreateWorkbookLink(OpenWorkbook workbook)
        {
            LinkLabel link = new LinkLabel();
            link.AutoSize = true;
            link.Text = workbook.ToString();
            link.LinkBehavior = LinkBehavior.HoverUnderline;
            link.Margin = new Padding(0, 2, 24, 2);
            link.LinkClicked += async (sender, args) => await OpenWorkbookAsync(workbook);
            // Each link also accepts drops, so a file dropped onto a link is handled like one
            // dropped on the zone.
            EnableDrop(link);
            return link;
        }

        private void frmExcelImport_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Any working copy of the workbook is deleted when the form closes.
            if (excelSource != null) excelSource.DeleteCopy();
            if (cleanupResource != null) cleanupResource.Dispose();
        }

        private void FillSheetList(SheetList sheets)
        {
            // Detach the handler while the list is refilled, so clearing and adding items does not
            // reload a sheet part way through; it is attached again before the selection is set,
            // so setting ActiveIndex loads the active sheet exactly once.
            cboSheet.SelectedIndexChanged -= cboSheet_SelectedIndexChanged;
            cboSheet.Items.Clear();
            foreach (string name in sheets.Names) cboSheet.Items.Add(name);
            cboSheet.SelectedIndexChanged += cboSheet_SelectedIndexChanged;
            cboSheet.SelectedIndex = sheets.ActiveIndex;
        }

        private void cboSheet_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Capture this before LoadSheet, which runs the column mapping again; the captured
                // value decides whether the saved mapping is put back afterwards.
                bool hadMapping = savedMappingName != null;
                LoadSheet(true);
                if (hadMapping) ReapplyMapping();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        private void LoadSheet(bool detectLayout)
        {
            if (excelSource == null || cboSheet.SelectedItem == null) return;

            string sheetName = cboSheet.SelectedItem.ToString();
            // A new layout detection starts from a clean slate, so the user is asked again about
            // unclear columns; when the rows come from the text boxes, the earlier answer is kept.
            if (detectLayout) unclearColumnChoice = UnclearColumnChoice.NotAsked;

            sheetConversion = ReadSheet(sheetName);
            sheetData = sheetConversion.Sheet;
            // The cached result belongs to the previous sheet or layout and would be stale now.
            cachedResult = null;
            ClearPreview();

            if (!HasData())
            {
                ShowStatus("We could not read anything from this sheet. Try another sheet or another file.", warningColor);
                UpdateLayout();
                return;
            }

            // Detection is used when the sheet first loads; otherwise the row numbers typed by the
            // user are taken as they stand.
            if (detectLayout) sheetLayout = ExcelFileManager.DetectLayout(sheetData);
            else sheetLayout = ReadLayoutFromInputs();

            HeaderFinder.ApplyNames(sheetData, sheetLayout.Header);

            columnNames = GetColumnNames(sheetData);
            ShowReadSummary();
            ShowConversionSummary();
            ShowPreview();
            ShowLayoutInputs();

            if (detectLayout) DetectTemplate();

            ApplyColumnMapping();
        }

        private bool HasData() { return sheetData != null && sheetData.Rows.Count > 0; }

        private void DetectTemplate()
        {
            if (IsTemplateMode())
            {
                RefreshTemplateState();
                return;
            }

            TemplateMatch match = TemplateDetector.Best(columnNames, templates, GetFirstColumnName());
            if (match != null && match.AccountType != importProfile.AccountType)
            {
                // Events are suppressed while the account type is switched to the one the template
                // expects, so the selection change does not start its own reload part way through.
                suppressEvents = true;
                SelectAccountType(match.AccountType);
                ApplyAccountType(match.AccountType);
                RefreshFields();
                suppressEvents = false;
            }

            RefreshTemplateState();
        }

        private string GetFirstColumnName()
        {
            // The first column name that is not empty is used, which skips the "not mapped"
            // placeholder at index 0.
            string first = columnNames.FirstOrDefault(name => name.Length > 0);
            return string.IsNullOrEmpty(first) ? string.Empty : NormalizeName(first);
        }

        private System.Collections.Generic.HashSet<string> FindTextOnlyColumns()
        {
            if (!HasData()) return new System.Collections.Generic.HashSet<string>();

            // Only the first 50 data rows are scanned. For example, with FirstDataRow 3 and
            // LastDataRow 500 the scan covers rows 3 to 52; a short sheet stops at LastDataRow.
            int lastRow = Math.Min(sheetLayout.LastDataRow, sheetLayout.FirstDataRow + 50 - 1);
            return ColumnMappingManager.FindTextOnlyColumns(sheetData, columnNames, sheetLayout.FirstDataRow, lastRow);
        }

        private void ApplyColumnMapping()
        {
            // Nothing is mapped until the form reports it is ready.
            if (!isReady) return;

            ColumnMappingManager.AutoMapColumns(fieldMappings, columnNames, FindTextOnlyColumns());
            importProfile.FillUnmatchedFields(fieldMappings);
            UpdateMappingGrid();

            // ReadLayout reads rows only when there is data, so an empty sheet leaves the
            // profile's layout unchanged.
            if (HasData()) importProfile.ReadLayout(GetDataRows(), fieldMappings);

            RestoreSavedMapping();
            RefreshMappingControls();
            UpdateOptions();
            UpdateButtons();
            ValidateMapping();
            UpdateLayout();
        }

        private void RestoreSavedMapping()
        {
            // When skipMappingRestore is set, the automatic mapping made above is left as it is.
            if (skipMappingRestore) return;

            // A named mapping is loaded again only when the sheet has rows; otherwise the default
            // mapping is tried, and failing that the name is only selected.
            if (savedMappingName != null && HasData()) LoadMapping(savedMappingName, false, false);
            else if (!TryLoadDefaultMapping()) SelectMapping(savedMappingName);
        }

        private ExcelLayout ReadLayoutFromInputs()
        {
            // Empty, non-numeric or negative text falls back: the header starts at row 0, the last
            // header row defaults to the first, and data defaults to starting at row 1 and running
            // to the sheet's row count.
            int headerFirst = ParseRow(txtHeaderFirstRow, 0);

            ExcelLayout result = new ExcelLayout();
            result.Header = HeaderBand.Of(headerFirst, ParseRow(txtHeaderLastRow, headerFirst));
            result.FirstDataRow = ParseRow(txtFirstDataRow, 1);
            result.LastDataRow = ParseRow(txtLastDataRow, sheetData.Rows.Count);
            // The last data row is clamped to the rows actually read, so a number typed too large
            // cannot point past the table.
            if (result.LastDataRow > sheetData.Rows.Count) result.LastDataRow = sheetData.Rows.Count;
            return result;
        }

        private static int ParseRow(TextBox box, int fallback)
        {
            int value;
            // Zero is accepted as a row number; only negative values and text that is not a number
            // fall back.
            return int.TryParse(box.Text, out value) && value >= 0 ? value : fallback;
        }

        private void ShowLayoutInputs()
        {
            txtHeaderFirstRow.Text = sheetLayout.Header.FirstRow.ToString();
            txtHeaderLastRow.Text = sheetLayout.Header.LastRow.ToString();
            txtFirstDataRow.Text = sheetLayout.FirstDataRow.ToString();
            txtLastDataRow.Text = sheetLayout.LastDataRow.ToString();
        }

        private void ShowReadSummary()
        {
            string note = GetSourceNote();
            if (sheetLayout.HasHeaderRow)
                ShowStatus("✓ Found " + sheetLayout.RowCount + " rows, and we picked up your column names." + note, successColor);
            else
                ShowStatus("Found " + sheetLayout.RowCount + " rows, but no column names, so columns are shown as A, B, C." + note, warningColor);
        }

        private SheetConversion ReadSheet(string sheetName)
        {
            DataTable table = ExcelFileManager.GetExcelData(excelSource.ReadPath, sheetName, 1, -1, null);
            SheetConversion conversion = RateWiseConverter.Convert(table, unclearColumnChoice);

            // The sheet is converted a second time only when the first pass could not decide on
            // its own; the answer is stored so later reloads with the same choice do not ask
            // again.
            if (!conversion.NeedsChoice) return conversion;

            unclearColumnChoice = UnclearColumnsPrompt.Ask(this, conversion);
            return RateWiseConverter.Convert(table, unclearColumnChoice);
        }

        private void ShowConversionSummary()
        {
            if (sheetConversion.IsConverted)
                ShowStatus(sheetConversion.Summary, successColor);
        }

        private string GetSourceNote()
        {
            if (excelSource.IsReadFromOpenExcel) return " Read live from Excel, unsaved changes included.";

            return excelSource.MayMissUnsavedChanges
                ? " Excel did not respond, so if this file is open there, unsaved changes are not included."
                : string.Empty;
        }

        private void ShowPreview() { ShowPreviewRows(5); }

        private void ShowPreviewRows(int count)
        {
            gridPreview.DataSource = ExcelFileManager.TakeRows(sheetData, sheetLayout.FirstDataRow, count);
        }

        private void grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;

            // Header cells (RowIndex -1) are skipped; only columns mapped to a field that holds
            // differences are rounded as money.
            if (e.RowIndex < 0 || !IsAmountColumn(grid.Columns[e.ColumnIndex].DataPropertyName)) return;

            e.Value = Money.RoundText(Convert.ToString(e.Value));
            e.FormattingApplied = true;
        }

        private bool IsAmountColumn(string column)
        {
            return fieldMappings != null && fieldMappings.Any(mapping => mapping.Differences && mapping.MapTo == column);
        }

        private static System.Collections.Generic.List<string> GetColumnNames(DataTable table)
        {
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
            // The empty first entry stands for "not mapped", so real column names start at index
            // 1.
            names.Add(string.Empty);
            names.AddRange(table.Columns.Cast<DataColumn>().Select(column => column.ColumnName));
            return names;
        }

        private void LayoutMainPanel()
        {
            int width = pnlMain.Width - 52;
            bool onStart = currentStep == 1;
            bool showTemplates = onStart && IsTemplateMode();

            lblFileName.Location = new Point(26, 8);
            lblFileName.Visible = !onStart || showTemplates;
            pnlDropZone.Visible = onStart;
            sheetSettingsBox.Visible = !onStart;
            btnApplyRows.Visible = false;
            LayoutTitle(lblFileName, lblHeading, pnlMain.Width - 26);

            lblPreview.Visible = !onStart && HasData();
            gridPreview.Visible = lblPreview.Visible;

            int top = lblFileName.Visible ? lblFileName.Bottom + 16 : 16;
            top = LayoutTemplateButtons(top, showTemplates);
            top = LayoutOptionChecks(top, onStart && isReady && ShowMatchOptions());

            if (onStart) LayoutDropZone(top, width);
            else LayoutSheetSettings(top, width);
        }

        private int LayoutTemplateButtons(int top, bool show)
        {
            // A button with no Tag has no template behind it and stays hidden even in template
            // mode.
            foreach (System.Windows.Forms.Button button in GetTemplateButtons().Concat(GetSecondaryTemplateButtons())) button.Visible = show && button.Tag != null;

            if (!show) return top;

            int next = LayoutButtonRow(GetTemplateButtons(), top);
            if (selectedTemplate != null) return LayoutButtonRow(GetSecondaryTemplateButtons(), next);
            return next;
        }

        private int LayoutButtonRow(System.Windows.Forms.Button[] buttons, int top)
        {
            int left = 26;

            foreach (System.Windows.Forms.Button button in buttons.Where(b => b.Visible))
            {
                button.Width = TextRenderer.MeasureText(button.Text, button.Font).Width + 56;
                button.Location = new Point(left, top);
                left = button.Right + 8;
            }

            // The next row starts below the first button, even when that button is hidden; this
            // relies on every button in the row having the same height.
            return buttons[0].Bottom + 16;
        }

        private int LayoutOptionChecks(int top, bool show)
        {
            Control[] options = { chkCheckFields, chkRemoveNoise, chkIgnoreZero, chkMatchNarration, chkMatchLedger };
            foreach (Control option in options) option.Visible = show;
            if (!show) return top;

            chkCheckFields.Location = new Point(26, top);
            chkRemoveNoise.Location = new Point(chkCheckFields.Right + 24, chkCheckFields.Bottom - chkRemoveNoise.Height - 4);

            int right = pnlMain.Width - 26;
            int left = 26;
            int rowTop = chkCheckFields.Bottom + 4;
            int bottom = rowTop;

            foreach (System.Windows.Forms.CheckBox check in new[] { chkIgnoreZero, chkMatchNarration, chkMatchLedger })
            {
                // Wrap to a new line only when the line already holds a check box, so one check
                // box wider than the panel is still placed rather than wrapping forever.
                if (left > 26 && left + check.Width > right)
                {
                    left = 26;
                    rowTop = bottom + 4;
                }

                check.Location = new Point(left, rowTop);
                left = check.Right + 48;
                bottom = Math.Max(bottom, check.Bottom);
            }

            return bottom + 16;
        }

        private void LayoutSheetSettings(int top, int width)
        {
            int settingsWidth = btnApplyRows.Visible ? width - btnApplyRows.Width - 24 : width;
            sheetSettingsBox.SetBounds(26, top, settingsWidth, ArrangeSheetSettings(settingsWidth));
            btnApplyRows.Location = new Point(sheetSettingsBox.Right + 24, sheetSettingsBox.Top + (sheetSettingsBox.Height - btnApplyRows.Height) / 2);

            int gridTop = PlaceIfVisible(sheetSettingsBox.Bottom + 16, lblPreview);
            if (gridPreview.Visible) LayoutPreviewGrid(gridTop, width);
        }

        private int ArrangeSheetSettings(int width)
        {
            cboSheet.Width = 240;

            System.Windows.Forms.Control[][] rows =
            {
                new System.Windows.Forms.Control[] { lblSheet, cboSheet },
                new System.Windows.Forms.Control[] { lblHeaderRows, txtHeaderFirstRow, lblHeaderTo, txtHeaderLastRow },
                new System.Windows.Forms.Control[] { lblFirstDataRow, txtFirstDataRow },
                new System.Windows.Forms.Control[] { lblLastDataRow, txtLastDataRow }
            };

            // Every line uses the tallest control's height, so controls in each group line up when
            // centred vertically.
            int rowHeight = rows.SelectMany(group => group).Max(control => control.Height);
            int right = width - 14;
            int left = 14;
            int top = 14;

            foreach (System.Windows.Forms.Control[] group in rows)
            {
                // The same rule as for the check boxes: a group wider than the box still goes on
                // its own line.
                if (left > 14 && left + GetGroupWidth(group) > right)
                {
                    left = 14;
                    top += rowHeight + 8;
                }

                left = PlaceGroup(group, left, top, rowHeight) + 24;
            }

            return top + rowHeight + 14;
        }

        private static int GetGroupWidth(Control[] group) { return group.Sum(control => control.Width) + 8 * (group.Length - 1); }

        private static int PlaceGroup(Control[] group, int left, int top, int height)
        {
            foreach (Control control in group)
            {
                control.Location = new Point(left, top + (height - control.Height) / 2);
                left = control.Right + 8;
            }

            // Take off the trailing 8-pixel gap added after the last control, so the caller adds
            // its own 24-pixel gap between groups.
            return left - 8;
        }

        private void LayoutDropZone(int top, int width)
        {
            int innerWidth = width - 48;
            bool hasWorkbooks = flpOpenWorkbooks.Controls.Count > 0;
            Size listSize = flpOpenWorkbooks.GetPreferredSize(new Size(innerWidth, 0));
            // The list can report a preferred width wider than the zone; it is capped so it stays
            // inside the zone.
            listSize.Width = Math.Min(listSize.Width, innerWidth);
            btnClearFile.Visible = excelSource != null;

            int contentHeight = lblDropHere.Height + 8 + lblDropHint.Height + 16 + lblOpenWorkbooks.Height
                + (hasWorkbooks ? 8 + listSize.Height : 0) + (btnClearFile.Visible ? 16 + btnClearFile.Height : 0);
            // The drop zone is at least 220 pixels high, fills the rest of the panel when there is
            // room, and grows past that when its content plus 48 pixels of padding needs more.
            int zoneHeight = Math.Max(contentHeight + 48, Math.Max(220, pnlMain.Height - top - 16));
            pnlDropZone.SetBounds(26, top, width, zoneHeight);

            int zoneWidth = pnlDropZone.ClientSize.Width;
            int contentTop = (pnlDropZone.ClientSize.Height - contentHeight) / 2;
            lblDropHere.SetBounds(24, contentTop, innerWidth, lblDropHere.Height);
            lblDropHint.Location = new Point(CenterOffset(zoneWidth, lblDropHint.Width), lblDropHere.Bottom + 8);
            lblOpenWorkbooks.Location = new Point(CenterOffset(zoneWidth, lblOpenWorkbooks.Width), lblDropHint.Bottom + 16);

            flpOpenWorkbooks.Visible = hasWorkbooks;
            flpOpenWorkbooks.SetBounds(CenterOffset(zoneWidth, listSize.Width), lblOpenWorkbooks.Bottom + 8, listSize.Width, listSize.Height);
            Control above = hasWorkbooks ? flpOpenWorkbooks : lblOpenWorkbooks;
            btnClearFile.Location = new Point(CenterOffset(zoneWidth, btnClearFile.Width), above.Bottom + 16);
        }

        private static int CenterOffset(int outer, int inner) { return (outer - inner) / 2; }

        private void LayoutPreviewGrid(int top, int width)
        {
            int height = pnlMain.Height - top - 8;
            SizeGrid(gridPreview, 26, top, width, height);

            // The preview shows between 5 and 40 rows, as many as fit; it is refilled only when
            // the shown count differs, so a resize that changes nothing does not rebind the grid.
            int rows = Math.Min(40, Math.Max(5, gridPreview.RowsThatFit(height)));
            if (HasData() && gridPreview.Rows.Count != Math.Min(rows, sheetLayout.RowCount))
                ShowPreviewRows(rows);

            // The grid is fitted again after any refill, since the new row count can change its
            // size.
            FitControl(gridPreview, 26, top, width, height);
        }

        private static int PlaceIfVisible(int top, Control control)
        {
            if (!control.Visible) return top;
            control.Top = top;
            return control.Bottom + 8;
        }

        private static void WrapLabel(Label label, int width)
        {
            label.AutoSize = false;
            label.Width = width;
            label.Height = MeasureLabelHeight(label);
        }

        private void LayoutMappingPanel()
        {
            int width = pnlMapping.Width - 52;
            lblMappingTitle.Location = new Point(26, 8);
            LayoutTitle(lblMappingTitle, lblMappingHeading, 26 + width);

            txtSearch.Width = 300;
            txtSearch.Location = new Point(26, lblMappingTitle.Bottom + 8);
            btnScrollTop.Height = txtSearch.Height;
            btnScrollTop.Location = new Point(26 + width - btnScrollTop.Width, txtSearch.Top);
            picExcel.Location = new Point(txtSearch.Right + 16, txtSearch.Top + (txtSearch.Height - picExcel.Height) / 2);
            pnlTemplateInfo.Location = new Point(picExcel.Right + 16, picExcel.Top);

            int barTop = pnlMapping.Height - 16 - 44;
            int gridTop = txtSearch.Bottom + 8;
            // The mapping grid gets what is left above the bottom bar (44 pixels high, 16 from the
            // edge) after room for the info label.
            int gridHeight = barTop - 16 - lblMappingInfo.Height - 8 - gridTop;

            if (btnCopyTable.Visible)
            {
                FitControl(gridMapping, 26, gridTop, width, gridHeight);
                lblMappingInfo.Location = new Point(26, gridMapping.Bottom + 8);
                LayoutTallyPreview(lblMappingInfo.Bottom + 16, width, barTop - 16);
            }
            else
            {
                LayoutExcelSample(gridTop, width, barTop - 8);
            }

            LayoutBottomBar(barTop);
        }

        private void ShowExcelSample()
        {
            bool show = HasData() && sheetData != null && !IsSampleHidden();
            if (show) gridExcelSample.DataSource = ExcelFileManager.TakeRows(sheetData, sheetLayout.FirstDataRow, 5);
            lblExcelSample.Visible = show;
            gridExcelSample.Visible = show;
        }

        private void LayoutExcelSample(int top, int width, int bottom)
        {
            int available = bottom - top;
            int sampleHeight = GetSampleGridHeight(available);
            int sampleBlock = sampleHeight == 0 ? 0 : lblExcelSample.Height + 8 + sampleHeight + 8;
            int gridHeight = available - lblMappingInfo.Height - 8 - sampleBlock;

            FitControl(gridMapping, 26, top, width, gridHeight);
            lblMappingInfo.Location = new Point(26, gridMapping.Bottom + 8);
            lblExcelSample.Location = new Point(26, lblMappingInfo.Bottom + 8);
            gridExcelSample.SetBounds(26, lblExcelSample.Bottom + 8, width, sampleHeight);
            // The sample grid stretches down to the given bottom so no gap is left beneath it.
            if (gridExcelSample.Visible) gridExcelSample.Height += Math.Max(0, bottom - gridExcelSample.Bottom);
        }

        private int GetSampleGridHeight(int available)
        {
            if (!gridExcelSample.Visible) return 0;

            // The sample may take at most 40% of the space and at most 5 rows; for example, 300
            // pixels available gives a 120-pixel cap.
            int maxHeight = available * 40 / 100;
            int rows = gridExcelSample.RowsThatFit(maxHeight);
            return gridExcelSample.HeightForRows(Math.Min(5, rows));
        }

        private void LayoutTallyPreview(int top, int width, int bottom)
        {
            lblTallyPreview.Location = new Point(26, top);
            lblTallyPreviewText.Location = new Point(26, lblTallyPreview.Bottom);
            WrapLabel(lblTallyPreviewText, width);
            int tableTop = lblTallyPreviewText.Bottom + 8;
            FitControl(btnCopyTable, 26, tableTop, width, bottom - tableTop);
        }

        private void LayoutBottomBar(int barTop)
        {
            int buttonTop = barTop + (44 - btnSaveTemplate.Height) / 2;
            chkIgnoreHighlights.Location = new Point(26, barTop + (44 - chkIgnoreHighlights.Height) / 2);
            picStatus.Location = new Point(chkIgnoreHighlights.Right + 8, barTop + (44 - picStatus.Height) / 2);

            int right = pnlMapping.Width - 26;
            // Visible buttons are stacked from the right edge in this order, with 4 pixels between
            // them; the template and Back buttons follow to their left.
            foreach (System.Windows.Forms.Button button in new[] { btnCopyForTally, btnCancel, btnExport, btnClose }.Where(b => b.Visible))
            {
                button.Location = new Point(right - button.Width, CenterInBar(barTop, button));
                right = button.Left - 4;
            }

            btnSaveTemplate.Location = new Point(right - 8 - btnSaveTemplate.Width, buttonTop);
            btnLoadTemplate.Location = new Point(btnSaveTemplate.Left - 8 - btnLoadTemplate.Width, CenterInBar(barTop, btnLoadTemplate));
            btnBack.Location = new Point(btnLoadTemplate.Left - 24 - btnBack.Width, CenterInBar(barTop, btnBack));

            int statusLeft = picStatus.Visible ? picStatus.Right + 24 : 26;
            // The status box takes what is left between the icon and the Back button; the width is
            // clamped at 0 when the window is too narrow.
            txtStatus.SetBounds(statusLeft, CenterInBar(barTop, txtStatus), Math.Max(0, btnBack.Left - 24 - statusLeft), txtStatus.Height);
        }

        private static int CenterInBar(int barTop, Control control) { return barTop + (44 - control.Height) / 2; }

        private static void SizeGrid(Grid grid, int left, int top, int width, int height)
        {
            // A floor of 90 pixels keeps the grid usable, then the height is trimmed so no row is
            // cut in half.
            grid.SetBounds(left, top, width, Math.Max(90, height));
            grid.Height = grid.HeightForWholeRows(height);
        }
    }
}
