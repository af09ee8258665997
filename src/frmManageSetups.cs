/*
 * Shows the saved import setups in a grid and lets the person choose, rename, duplicate, delete or
 * restore them, with a checkbox switching the grid between live and deleted setups. Every change
 * goes through LoadRows, which rebuilds a fresh DataTable from ImportConfigurationManager, binds
 * it, formats the date columns, reapplies the search, reselects the named rows and refreshes the
 * buttons. Typing in the search box only refilters the view already bound. The caller reads two
 * results afterwards: ChosenSetupName, set just before the form closes with OK, and RenamedSetups,
 * which maps old names to new ones over the session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// The place where saved setups are kept tidy once a firm has more than a couple.
    ///
    /// It lists every saved setup and is searched as the letters are typed. From here a setup can be
    /// picked, renamed, duplicated, deleted, or restored out of the bin.
    ///
    /// Deleting is a kindness to the person: the setup is tucked away for thirty days rather than
    /// gone, so it can still be brought back.
    /// </summary>
    public class frmManageSetups : BaseForm
    {
        // ── Fields ──────────────────────────────────────────────────────────────────────────

        private readonly AccountType _currentType;

        /// <summary>
        /// Built once from the import managers and keyed by account type; ToDictionary throws on a
        /// repeated AccountType, so each manager from All() needs its own.
        /// </summary>
        private readonly Dictionary<AccountType, string> _sectionTitles;

        // The rows the grid is showing, kept so a search can be applied to them without touching
        // the disk.
        private DataView _view;

        /// <summary>
        /// Stays null unless the Use button is clicked, because btnUse_Click is the only place that
        /// sets it.
        /// </summary>
        private string _chosenSetupName;

        /// <summary>
        /// Created in the constructor, so it is never null even when nothing was renamed.
        /// </summary>
        private Dictionary<string, string> _renamedSetups;

        // ── Construction ────────────────────────────────────────────────────────────────────

        /// <param name="currentType">The section the person is working on.</param>
        public frmManageSetups(AccountType currentType)
        {
            InitializeComponent();

            _currentType = currentType;
            _sectionTitles = ImportManagerFactory.All().ToDictionary(manager => manager.AccountType,
                                                            manager => manager.Title);
            // Case-insensitive so that the name lookups in RecordRename match however the setup
            // name is cased.
            RenamedSetups = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        public string ChosenSetupName
        {
            get { return _chosenSetupName; }
            private set { _chosenSetupName = value; }
        }

        /// <summary>
        /// Every setup renamed while this form was open, mapping the old name to the new one.
        /// </summary>
        /// <remarks>
        /// The caller keeps reporting against the sheet's columns by name, and a column chosen through
        /// a saved setup carries that setup's name. Renaming one would otherwise leave that column
        /// pointing at nothing, so the caller needs to know what each name became.
        /// </remarks>
        public Dictionary<string, string> RenamedSetups
        {
            get { return _renamedSetups; }
            private set { _renamedSetups = value; }
        }

        private bool ShowingDeleted
        {
            // Read live from the checkbox, so every method branches on what is on screen right now
            // rather than on a stored flag.
            get { return chkShowDeleted.Checked; }
        }

        private void frmManageSetups_Load(object sender, EventArgs e)
        {
            try
            {
                TextBoxPlaceholder.Set(txtSearch, "Search setups…");
                // Passing null leaves nothing selected after the first load.
                LoadRows(null);
            }
            catch (Exception ex)
            {
                // Failures while loading are handed to ErrorHandler instead of escaping the Load
                // event.
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Reloads the rows from whichever list is being shown, applies the search, and reselects.
        /// </summary>
        private void LoadRows(IEnumerable<string> selectAfter)
        {
            // The two tables have different columns, so the grid's columns change whenever the
            // checkbox is toggled.
            DataTable table = ShowingDeleted ? BuildDeletedTable() : BuildSavedTable();
            _view = table.DefaultView;
            dgvSetups.DataSource = _view;

            // Only some of these columns exist at a time: the saved table has Last used and
            // Created, the deleted table has Deleted on.
            FormatDateColumn("Last used");
            FormatDateColumn("Created");
            FormatDateColumn("Deleted on");

            // The filter is applied before selecting, because SelectNames walks only the rows the
            // grid shows, so a name hidden by the search stays unselected. UpdateButtons runs last
            // so it reads the final selection.
            ApplySearch();
            SelectNames(selectAfter);
            UpdateButtons();
        }

        private DataTable BuildSavedTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Type", typeof(string));
            table.Columns.Add("Last used", typeof(DateTime));
            table.Columns.Add("Created", typeof(DateTime));
            table.Columns.Add("Columns", typeof(int));

            foreach (ImportConfiguration config in ImportConfigurationManager.GetAllConfigurations())
            {
                // A DateTime column cannot hold a null, so a setup never used gets DBNull and
                // shows a blank cell.
                table.Rows.Add(config.ConfigurationName,
                               TitleFor(config.AccountType),
                               config.LastUsed.HasValue ? (object)config.LastUsed.Value : DBNull.Value,
                               config.CreatedDate,
                               CountMappedColumns(config));
            }

            return table;
        }

        private DataTable BuildDeletedTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Type", typeof(string));
            table.Columns.Add("Deleted on", typeof(DateTime));
            table.Columns.Add("Days left", typeof(int));

            foreach (ImportConfiguration config in ImportConfigurationManager.GetDeletedConfigurations())
            {
                table.Rows.Add(config.ConfigurationName,
                               TitleFor(config.AccountType),
                               config.DeletedOn.HasValue ? (object)config.DeletedOn.Value : DBNull.Value,
                               ImportConfigurationManager.DaysLeftBeforeRemoval(config));
            }

            return table;
        }

        private static int CountMappedColumns(ImportConfiguration c)
        {
            // Counts only mappings tied to a non-blank Excel column. For example, three mappings
            // where one column is "" give 2, and a null list gives 0.
            return c.FieldMappings == null ? 0 : c.FieldMappings.Count(f => !string.IsNullOrWhiteSpace(f.ExcelColumn));
        }

        private string TitleFor(AccountType type)
        {
            string title;
            return _sectionTitles.TryGetValue(type, out title) ? title : type.ToString();
        }

        private void FormatDateColumn(string columnName)
        {
            if (dgvSetups.Columns.Contains(columnName))
                dgvSetups.Columns[columnName].DefaultCellStyle.Format = "dd-MMM-yyyy";
        }

        private void ApplySearch()
        {
            string search = txtSearch.Text.Trim();
            // An empty or all-space search clears the filter and shows every row; typing "bank"
            // gives [Name] LIKE '%bank%'.
            _view.RowFilter = search.Length == 0
                ? string.Empty
                : "[Name] LIKE '%" + EscapeForFilter(search) + "%'";
        }

        /// <summary>
        /// Escapes a search for a DataView filter.
        /// </summary>
        /// <remarks>
        /// A setup name may contain characters the filter language treats as wildcards, and an
        /// apostrophe would otherwise end the filter's string early.
        /// </remarks>
        private static string EscapeForFilter(string search)
        {
            StringBuilder escaped = new StringBuilder();

            foreach (char c in search)
            {
                // Each apostrophe is doubled and each of [ ] * % is wrapped in brackets. For
                // example, 50% Ram's becomes 50[%] Ram''s.
                if (c == '\'')
                    escaped.Append("''");
                else if ("[]*%".IndexOf(c) >= 0)
                    escaped.Append('[').Append(c).Append(']');
                else
                    escaped.Append(c);
            }

            return escaped.ToString();
        }

        private void SelectNames(IEnumerable<string> names)
        {
            // Cleared first, so a reload with null leaves no row selected.
            dgvSetups.ClearSelection();

            if (names == null)
                return;

            HashSet<string> wanted = new HashSet<string>(names, StringComparer.OrdinalIgnoreCase);

            foreach (DataGridViewRow row in dgvSetups.Rows)
            {
                if (wanted.Contains(Convert.ToString(row.Cells["Name"].Value)))
                    row.Selected = true;
            }
        }

        /// <summary>
        /// The names of the selected setups, in the order the rows appear on screen.
        /// </summary>
        private List<string> SelectedNames()
        {
            // Sorting by Index gives top-to-bottom order whatever order the rows were clicked in,
            // so First() is the topmost selected row.
            return dgvSetups.SelectedRows.Cast<DataGridViewRow>()
                              .OrderBy(row => row.Index)
                              .Select(row => Convert.ToString(row.Cells["Name"].Value))
                              .ToList();
        }

        private void UpdateButtons()
        {
            int count = dgvSetups.SelectedRows.Count;
            bool single = count == 1;

            btnUse.Visible = !ShowingDeleted;
            // The && stops before First() unless exactly one row is selected. Use also needs that
            // setup to belong to the section this form was opened for.
            btnUse.Enabled = single && IsForCurrentSection(SelectedNames().First());

            btnRename.Visible = !ShowingDeleted;
            btnRename.Enabled = single;

            btnDuplicate.Visible = !ShowingDeleted;
            btnDuplicate.Enabled = single;

            btnDelete.Visible = !ShowingDeleted;
            // Delete and Restore work on any number of rows, while Use, Rename and Duplicate need
            // exactly one.
            btnDelete.Enabled = count > 0;

            btnRestore.Visible = ShowingDeleted;
            btnRestore.Enabled = count > 0;
        }

        private bool IsForCurrentSection(string name)
        {
            ImportConfiguration c = ImportConfigurationManager.LoadConfiguration(name);
            // A setup that cannot be loaded counts as not belonging to this section.
            return c != null && c.AccountType == _currentType;
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            // _view is null until the first LoadRows, so a TextChanged event that fires before
            // then is ignored.
            if (_view == null)
                return;

            ApplySearch();
            // A new filter can hide selected rows, so the buttons are checked again.
            UpdateButtons();
        }

        private void chkShowDeleted_CheckedChanged(object sender, EventArgs e)
        {
            LoadRows(null);
        }

        private void dgvSetups_SelectionChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void dgvSetups_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for a header double-click. Requiring Use to be visible and enabled
            // means a double-click in the deleted list, or on another section's setup, does
            // nothing.
            if (e.RowIndex >= 0 && btnUse.Visible && btnUse.Enabled)
                btnUse.PerformClick();
        }

        private void btnUse_Click(object sender, EventArgs e)
        {
            ChosenSetupName = SelectedNames().First();
            // Setting DialogResult closes the modal form, and the caller then reads
            // ChosenSetupName.
            DialogResult = DialogResult.OK;
        }

        private void btnRename_Click(object sender, EventArgs e)
        {
            try
            {
                string current = SelectedNames().First();
                string chosen = AskForName("Rename setup", "Rename", current, current);

                // The comparison is case-sensitive, so a change only in letter case still goes
                // through to the rename.
                if (chosen == null || chosen == current)
                    return;

                if (!ImportConfigurationManager.RenameConfiguration(current, chosen))
                {
                    DialogService.ShowInfo("We could not rename this setup. Please try again.");
                    return;
                }

                // The rename is recorded only after the store reports success, and the reload
                // selects the row under its new name.
                RecordRename(current, chosen);
                LoadRows(new[] { chosen });
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        private void RecordRename(string oldName, string newName)
        {
            // For example, renaming A to B stores {A: B}; renaming B to C afterwards turns that
            // into {A: C, B: C}.
            string renamed = oldName;

            // A setup renamed earlier in this session is remembered under its original name, so that
            // entry is pointed at the newest name as well.
            foreach (string recorded in RenamedSetups.Where(pair => pair.Value.Equals(renamed, StringComparison.OrdinalIgnoreCase))
                                                      .Select(pair => pair.Key).ToList())
            {
                // ToList above takes a snapshot of the keys, so assigning values here does not
                // disturb the loop.
                RenamedSetups[recorded] = newName;
            }

            RenamedSetups[renamed] = newName;
        }

        private void btnDuplicate_Click(object sender, EventArgs e)
        {
            try
            {
                string source = SelectedNames().First();
                // The suggested name is made unique by the manager. CurrentName is left null
                // because the result is a new setup, not the source.
                string proposed = ImportConfigurationManager.UniqueName(source + " (copy)");

                string chosen = AskForName("Duplicate setup", "Duplicate", proposed, null);

                if (chosen == null)
                    return;

                // The copy is read fresh from the store and given the chosen name and a new
                // created date. LastUsed is cleared so it shows as never used.
                ImportConfiguration copy = ImportConfigurationManager.LoadConfiguration(source);
                copy.ConfigurationName = chosen;
                copy.CreatedDate = DateTime.Now;
                copy.LastUsed = null;

                if (!ImportConfigurationManager.SaveConfiguration(copy))
                {
                    DialogService.ShowInfo("We could not duplicate this setup. Please try again.");
                    return;
                }

                LoadRows(new[] { chosen });
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                List<string> names = SelectedNames();
                // For example, three selected setups produce "Delete these 3 setups?" followed by
                // a bulleted list of their names.
                string question = (names.Count == 1
                    ? "Delete this setup?"
                    : "Delete these " + names.Count + " setups?") + "\n\n" + ListForMessage(names) +
                    "\n\nYou can restore them from \"Show deleted setups\" for " + 30 + " days.";

                // Button2 makes No the default, so pressing Enter does not delete.
                if (MessageBox.Show(question, "Excel To Tally", MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }

                // Each name is tried on its own. Names that fail are collected and reported
                // together, and the rest are still moved.
                List<string> undeleted = names.Where(name => !ImportConfigurationManager.MoveToDeleted(name)).ToList();

                if (undeleted.Any())
                    DialogService.ShowInfo("We could not delete:\n\n" + ListForMessage(undeleted));

                LoadRows(null);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            try
            {
                // RestoreConfiguration returns the name the setup came back under, or null if it
                // failed. Only the returned names are reselected.
                List<string> restored = SelectedNames().Select(ImportConfigurationManager.RestoreConfiguration)
                                                       .Where(name => name != null).ToList();

                // Unchecking fires CheckedChanged, which already reloads the saved list; the
                // second load then selects the restored setups in it.
                chkShowDeleted.Checked = false;
                LoadRows(restored);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // ChosenSetupName stays null, so the caller can tell that nothing was chosen.
            DialogResult = DialogResult.Cancel;
        }

        private static string ListForMessage(List<string> names)
        {
            // Caps how many names a message lists. For example, 13 names give 10 bullets plus "…
            // and 3 more".
            const int shown = 10;

            List<string> lines = names.Take(shown).Select(name => "• " + name).ToList();

            if (names.Count > shown)
                lines.Add("… and " + (names.Count - shown) + " more");

            return string.Join("\n", lines);
        }

        private string AskForName(string heading, string saveText, string suggested, string currentName)
        {
            using (frmSaveSetup naming = new frmSaveSetup(new SaveSetupRequest
            {
                Heading = heading,
                Hint = "Use a name you will recognise, for example the party or the report it comes from.",
                SaveText = saveText,
                SecondaryText = "Cancel",
                SuggestedName = suggested,
                CurrentName = currentName
            }))
            {
                // Returns the typed name only on OK, and null on cancel. The using block disposes
                // the dialog in both cases.
                return naming.ShowDialog(this) == DialogResult.OK ? naming.SetupName : null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer components before the base form releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        // Designer-generated below ──────────────────────────────────────────────────────────────

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblHeading;
        private System.Windows.Forms.Label lblHint;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.CheckBox chkShowDeleted;
        private Grid dgvSetups;
        private System.Windows.Forms.Button btnRename;
        private System.Windows.Forms.Button btnDuplicate;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnRestore;
        private System.Windows.Forms.Button btnClose;
        private PrimaryButton btnUse;

        /// <summary>
        /// Restore sits at the same spot as Rename and starts hidden; UpdateButtons switches their
        /// visibility so only one shows at a time.
        /// </summary>
        private void InitializeComponent()
        {
            lblHeading = new Label();
            lblHint = new Label();
            txtSearch = new System.Windows.Forms.TextBox();

            chkShowDeleted = new System.Windows.Forms.CheckBox();
            dgvSetups = new Grid();
            btnRename = new System.Windows.Forms.Button();
            btnDuplicate = new System.Windows.Forms.Button();
            btnDelete = new System.Windows.Forms.Button();
            btnRestore = new System.Windows.Forms.Button();
            btnClose = new System.Windows.Forms.Button();
            btnUse = new PrimaryButton();
            ((System.ComponentModel.ISupportInitialize)dgvSetups).BeginInit();
            SuspendLayout();
            //
            // lblHeading
            //
            lblHeading.AutoSize = true;
            lblHeading.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            lblHeading.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            lblHeading.Location = new System.Drawing.Point(24, 18);
            lblHeading.Name = "lblHeading";
            lblHeading.Size = new System.Drawing.Size(260, 32);
            lblHeading.TabIndex = 0;
            lblHeading.Text = "Manage saved setups";
            //
            // lblHint
            //
            lblHint.AutoSize = true;
            lblHint.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            lblHint.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            lblHint.Location = new System.Drawing.Point(26, 54);
            lblHint.Name = "lblHint";
            lblHint.Size = new System.Drawing.Size(600, 23);
            lblHint.TabIndex = 1;
            lblHint.Text = "Click a column heading to sort. Hold Ctrl or Shift to select several setups.";
            //
            // txtSearch
            //
            txtSearch.Font = new System.Drawing.Font("Segoe UI", 12F);
            txtSearch.Location = new System.Drawing.Point(26, 88);
            txtSearch.Name = "txtSearch";
            txtSearch.Size = new System.Drawing.Size(380, 34);
            txtSearch.TabIndex = 2;
            txtSearch.TextChanged += new EventHandler(txtSearch_TextChanged);
            //
            // chkShowDeleted
            //
            chkShowDeleted.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            chkShowDeleted.AutoSize = true;
            chkShowDeleted.Cursor = System.Windows.Forms.Cursors.Hand;
            chkShowDeleted.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            chkShowDeleted.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            chkShowDeleted.Location = new System.Drawing.Point(706, 94);
            chkShowDeleted.Name = "chkShowDeleted";
            chkShowDeleted.Size = new System.Drawing.Size(250, 27);
            chkShowDeleted.TabIndex = 3;
            chkShowDeleted.Text = "Show deleted setups (kept 30 days)";
            chkShowDeleted.UseVisualStyleBackColor = true;
            chkShowDeleted.CheckedChanged += new EventHandler(chkShowDeleted_CheckedChanged);
            //
            // dgvSetups
            //
            dgvSetups.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            dgvSetups.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dgvSetups.Location = new System.Drawing.Point(26, 136);
            dgvSetups.MultiSelect = true;
            dgvSetups.Name = "dgvSetups";
            dgvSetups.ReadOnly = true;
            dgvSetups.Size = new System.Drawing.Size(928, 420);
            dgvSetups.TabIndex = 4;
            dgvSetups.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(dgvSetups_CellDoubleClick);
            dgvSetups.SelectionChanged += new EventHandler(dgvSetups_SelectionChanged);
            //
            // btnRename
            //
            btnRename.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            btnRename.BackColor = System.Drawing.Color.White;
            btnRename.Cursor = System.Windows.Forms.Cursors.Hand;
            btnRename.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(33, 150, 243);
            btnRename.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnRename.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            btnRename.ForeColor = System.Drawing.Color.FromArgb(33, 150, 243);
            btnRename.Location = new System.Drawing.Point(26, 576);
            btnRename.Name = "btnRename";
            btnRename.Size = new System.Drawing.Size(120, 36);
            btnRename.TabIndex = 5;
            btnRename.Text = "Rename";
            btnRename.UseVisualStyleBackColor = false;
            btnRename.Click += new EventHandler(btnRename_Click);
            //
            // btnDuplicate
            //
            btnDuplicate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            btnDuplicate.BackColor = System.Drawing.Color.White;
            btnDuplicate.Cursor = System.Windows.Forms.Cursors.Hand;
            btnDuplicate.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(33, 150, 243);
            btnDuplicate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnDuplicate.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            btnDuplicate.ForeColor = System.Drawing.Color.FromArgb(33, 150, 243);
            btnDuplicate.Location = new System.Drawing.Point(156, 576);
            btnDuplicate.Name = "btnDuplicate";
            btnDuplicate.Size = new System.Drawing.Size(120, 36);
            btnDuplicate.TabIndex = 6;
            btnDuplicate.Text = "Duplicate";
            btnDuplicate.UseVisualStyleBackColor = false;
            btnDuplicate.Click += new EventHandler(btnDuplicate_Click);
            //
            // btnDelete
            //
            btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            btnDelete.BackColor = System.Drawing.Color.White;
            btnDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            btnDelete.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(220, 53, 69);
            btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnDelete.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            btnDelete.ForeColor = System.Drawing.Color.FromArgb(220, 53, 69);
            btnDelete.Location = new System.Drawing.Point(286, 576);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new System.Drawing.Size(120, 36);
            btnDelete.TabIndex = 7;
            btnDelete.Text = "Delete";
            btnDelete.UseVisualStyleBackColor = false;
            btnDelete.Click += new EventHandler(btnDelete_Click);
            //
            // btnRestore
            //
            btnRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            btnRestore.BackColor = System.Drawing.Color.White;
            btnRestore.Cursor = System.Windows.Forms.Cursors.Hand;
            btnRestore.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(33, 150, 243);
            btnRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnRestore.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            btnRestore.ForeColor = System.Drawing.Color.FromArgb(33, 150, 243);
            btnRestore.Location = new System.Drawing.Point(26, 576);
            btnRestore.Name = "btnRestore";
            btnRestore.Size = new System.Drawing.Size(120, 36);
            btnRestore.TabIndex = 8;
            btnRestore.Text = "Restore";
            btnRestore.UseVisualStyleBackColor = false;
            btnRestore.Visible = false;
            btnRestore.Click += new EventHandler(btnRestore_Click);
            //
            // btnClose
            //
            btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            btnClose.BackColor = System.Drawing.Color.FromArgb(158, 158, 158);
            btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            btnClose.FlatAppearance.BorderSize = 0;
            btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 10.2F, System.Drawing.FontStyle.Bold);
            btnClose.ForeColor = System.Drawing.Color.White;
            btnClose.Location = new System.Drawing.Point(624, 576);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(130, 36);
            btnClose.TabIndex = 10;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = false;
            btnClose.Click += new EventHandler(btnClose_Click);
            //
            // btnUse
            //
            btnUse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            btnUse.Location = new System.Drawing.Point(764, 576);
            btnUse.Name = "btnUse";
            btnUse.Size = new System.Drawing.Size(190, 36);
            btnUse.TabIndex = 9;
            btnUse.Text = "Use this setup";
            btnUse.Click += new EventHandler(btnUse_Click);
            //
            // frmManageSetups
            //
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(980, 632);
            Controls.Add(this.lblHeading);
            Controls.Add(this.lblHint);
            Controls.Add(this.txtSearch);

            Controls.Add(this.chkShowDeleted);
            Controls.Add(this.dgvSetups);
            Controls.Add(this.btnRename);
            Controls.Add(this.btnDuplicate);
            Controls.Add(this.btnDelete);
            Controls.Add(this.btnRestore);
            Controls.Add(this.btnClose);
            Controls.Add(this.btnUse);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(860, 520);
            Name = "frmManageSetups";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Manage saved setups";
            Load += new EventHandler(frmManageSetups_Load);
            ((System.ComponentModel.ISupportInitialize)dgvSetups).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
