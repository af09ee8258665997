/*
 * Shows the stored import history in a read-only grid, with Details, Undo and Remove buttons.
 * Reload reads ImportHistory newest first into entries, whose order matches the grid rows one to
 * one. Selected maps the current grid row back to its entry by that index. Every action works on
 * Selected, and undo or removal calls Reload afterwards, so the grid, the summary line and the
 * button states are rebuilt together.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// The list of recent imports (ImportHistory): details of one, undo of one that can be undone,
    /// and removal from the list.
    /// </summary>
    public class ImportHistoryView : UserControl
    {
        private readonly Label lblSummary = new Label();
        private readonly Grid grid = new Grid();
        private readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel();
        private readonly Button btnDetails = new Button();
        private readonly Button btnUndo = new Button();
        private readonly Button btnDelete = new Button();
        /// <summary>
        /// The list starts empty, so Selected stays null until the first Reload.
        /// </summary>
        private List<ImportLogEntry> entries = new List<ImportLogEntry>();

        public ImportHistoryView()
        {
            lblSummary.Dock = DockStyle.Top;
            lblSummary.Height = 32;
            lblSummary.Font = new Font("Segoe UI", 10.2f);
            lblSummary.ForeColor = Color.FromArgb(108, 117, 125);

            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.ReadOnly = true;
            grid.MultiSelect = false;
            grid.RowHeadersVisible = false;
            grid.BackgroundColor = Color.White;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // Each column name is its header with the spaces taken out. None of these headers has
            // a space, so names and headers are the same.
            foreach (var header in new[] { "Date", "Import", "Company", "File", "Imported", "Failed", "Status" })
                grid.Columns.Add(header.Replace(" ", ""), header);
            grid.SelectionChanged += (s, e) => ShowButtonsForSelection();
            // A RowIndex of -1 is a double-click on the header row, which opens nothing.
            grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) ShowDetails(); };

            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = 48;
            // Right to left places the first button added, Details, at the right edge.
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Padding = new Padding(0, 8, 0, 0);
            AddButton(btnDetails, "Details", (s, e) => ShowDetails());
            AddButton(btnUndo, "Undo import", (s, e) => UndoSelected());
            AddButton(btnDelete, "Remove from list", (s, e) => DeleteSelected());

            // The Fill grid is added first, so it is docked last and takes only the space left
            // over by the bottom panel and the top label.
            Controls.Add(grid);
            Controls.Add(pnlButtons);
            Controls.Add(lblSummary);
        }

        private void AddButton(Button button, string text, EventHandler onClick)
        {
            button.Text = text;
            button.AutoSize = true;
            button.Font = new Font("Segoe UI", 10.2f);
            button.Click += onClick;
            pnlButtons.Controls.Add(button);
        }

        /// <summary>
        /// Reads the history again and shows it, newest first.
        /// </summary>
        public void Reload()
        {
            entries = ImportHistory.GetAll().OrderByDescending(entry => entry.Timestamp).ToList();
            // Clearing before refilling keeps grid row i paired with entries[i].
            grid.Rows.Clear();
            foreach (var entry in entries)
            {
                grid.Rows.Add(entry.Timestamp.ToString("dd-MMM-yyyy HH:mm"), entry.TemplateName, entry.Company,
                    entry.FileName, entry.ImportedRecords, entry.FailedRecords, entry.Outcome);
            }
            ImportSummary summary = ImportSummary.From(entries);
            // A null LastImportAt means the summary found no imports, so the shorter text is
            // shown.
            lblSummary.Text = summary.LastImportAt == null
                ? "No imports in the last " + ImportHistory.RetentionDays + " days."
                : StringHelper.Pluralize(summary.ImportCount, "import") + " in the last " + ImportHistory.RetentionDays + " days, "
                  + StringHelper.Pluralize(summary.RecordsPushed, "record") + " in Tally, the last on " + summary.LastImportAt.Value.ToString("dd-MMM-yyyy HH:mm")
                  + ". Double-click one for its details.";
            // The rows have been replaced, so the buttons are set again for whatever row is
            // current now.
            ShowButtonsForSelection();
        }

        /// <summary>
        /// The index check gives null for a current row that has no entry in the list.
        /// </summary>
        private ImportLogEntry Selected =>
            grid.CurrentRow != null && grid.CurrentRow.Index < entries.Count ? entries[grid.CurrentRow.Index] : null;

        private void ShowButtonsForSelection()
        {
            var entry = Selected;
            btnDetails.Enabled = entry != null;
            btnDelete.Enabled = entry != null;
            btnUndo.Enabled = entry != null && entry.CanUndo;
        }

        private void ShowDetails()
        {
            if (Selected == null) return;
            using (var details = new frmImportDetails(Selected))
                details.ShowDialog(FindForm());
        }

        private void UndoSelected()
        {
            try
            {
                if (Selected == null) return;
                // ImportUndo marks the entry undone in the history when Tally deleted records.
                if (ImportUndoPrompt.Run(FindForm(), Selected) != null)
                    Reload();
            }
            catch (Exception ex)
            {
                // The cursor is set back to the default before the error is handled.
                Cursor.Current = Cursors.Default;
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        private void DeleteSelected()
        {
            if (Selected == null) return;
            if (DialogService.ShowQuestion("Remove this import from the history? Nothing is changed in Tally.") != DialogResult.Yes)
                return;
            // Only the history entry is removed by its LogId. Reload then drops its row from the
            // grid and from the summary.
            ImportHistory.Delete(Selected.LogId);
            Reload();
        }
    }
}
