/*
 * Runs and shows Tally connection diagnostics in one dialog. On load it subscribes to the static
 * progress event of TallyDiagnosticsManager. It then either restores a saved list whose entries
 * are all remote or runs diagnostics with auto-fix. The resulting installations are kept in
 * _detectedInstallations, and each list view row points back to its installation through Tag.
 * Manual adds and deletes change that list, push the whole list to
 * TallyDiagnosticsManager.SetTallyConnections, and then rebuild the list view and the help panel
 * in that order. The Data Test tab loads companies the first time it is entered and fetches items
 * on a worker thread while the shared current company selection is temporarily switched.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Tally Connection Diagnostics Wizard
    /// Automatically scans for Tally installations, tests connections, and helps users fix issues
    /// </summary>
    public partial class frmTallyConnectionWizard : BaseForm
    {
        /// <summary>
        /// Holds the dialog most recently shown by ShowDialogSingleton; that method disposes any
        /// earlier undisposed instance before making a new one.
        /// </summary>
        private static frmTallyConnectionWizard _instance;
        /// <summary>
        /// Shared by the list view, the help panel and the manual add, delete and test handlers;
        /// diagnostics or a saved config replace it wholesale, and rows find their entry by
        /// reference, so entries must not be swapped for copies.
        /// </summary>
        private List<TallyInstallation> _detectedInstallations = new List<TallyInstallation>();
        /// <summary>
        /// Re-entrancy guard for RunDiagnosticsAsync, set on entry and cleared in its finally
        /// block.
        /// </summary>
        private volatile bool _isScanning = false;
        /// <summary>
        /// Set only after at least one company was loaded, so entering the Data Test tab again
        /// after an empty result retries the load.
        /// </summary>
        private bool _companiesLoaded = false;

        /// <summary>
        /// Show the wizard as a singleton dialog
        /// </summary>
        public static new DialogResult ShowDialogSingleton()
        {
            // Each call yields a fresh form, so Load, and with it diagnostics or the restore of
            // saved entries, runs every time.
            if (_instance != null && !_instance.IsDisposed)
            {
                _instance.Dispose();
                _instance = null;
            }

            _instance = new frmTallyConnectionWizard();
            return _instance.ShowDialog();
        }

        public frmTallyConnectionWizard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Being async void, any exception escaping here would be unobserved, so everything is
        /// wrapped and passed to ErrorHandler.
        /// </summary>
        private async void FrmTallyConnectionWizard_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = Properties.Resources.icon;
                
                // Subscribe to progress updates for real-time display
                TallyDiagnosticsManager.OnProgressChanged += OnDiagnosticProgressChanged;

                // Restore saved instances only if ALL are remote/manual.
                var savedConfig = TallyDiagnosticsManager.LoadInstallations();
                // The saved list is reused only when it is non-null, non-empty and every entry is
                // remote; a single local entry, or nothing saved, falls through to a full
                // diagnostic run.
                if (savedConfig?.Installations != null &&
                    savedConfig.Installations.Count > 0 &&
                    savedConfig.Installations.All(i => i.IsRemote))
                {
                    // The saved list object itself becomes the working list, so later adds and
                    // deletes modify it in place.
                    _detectedInstallations = savedConfig.Installations;
                    PopulateInstallationsList();
                    // Opens on the manual tab and skips scanning; the buttons are made visible
                    // here because RunDiagnosticsAsync is not called on this path.
                    tabControl.SelectedTab = tabRemote;
                    tabControl.Visible = true;
                    btnClose.Visible = true;
                    btnCopyLogs.Visible = true;
                    PopulateHelpPanel();
                    return;
                }

                // Passing true lets the manager attempt fixes; ShowRestartTallyPrompt is handed
                // over inside RunDiagnosticsAsync as its callback.
                await RunDiagnosticsAsync(true);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Real-time progress handler — updates status label and row colours while diagnostics run.
        /// </summary>
        private void OnDiagnosticProgressChanged(object sender, DiagnosticProgressEventArgs e)
        {
            // Progress may be raised from a worker thread; Invoke runs this same method on the UI
            // thread and blocks the caller until it finishes.
            if (InvokeRequired)
            {
                Invoke(new EventHandler<DiagnosticProgressEventArgs>(OnDiagnosticProgressChanged), sender, e);
                return;
            }

            // An empty status leaves the current label text in place rather than blanking it.
            if (!string.IsNullOrEmpty(e.Status))
                lblScanningStatus.Text = e.Status;

            // Row updates need both an installation and a status text; either alone only affects
            // the label.
            if (e.Installation != null && !string.IsNullOrEmpty(e.InstallationStatus))
                UpdateInstallationRow(e.Installation, e.InstallationStatus);
        }

        /// <summary>
        /// Update a single row's connection status colour while diagnostics run.
        /// </summary>
        private void UpdateInstallationRow(TallyInstallation installation, string status)
        {
            // Tag is an object, so == here compares references: the row matches only the very
            // instance held in _detectedInstallations.
            var item = lvInstallations.Items.Cast<ListViewItem>()
                .FirstOrDefault(i => i.Tag == installation);

            // A miss triggers a full rebuild, which resets every other row's Connection column to
            // Connected or Not Tested; if the installation is still absent afterwards, nothing is
            // updated.
            if (item == null)
            {
                // Item not found — re-populate and try again
                PopulateInstallationsList();
                item = lvInstallations.Items.Cast<ListViewItem>()
                    .FirstOrDefault(i => i.Tag == installation);
            }

            if (item != null)
            {
                // Without this, the item's own style would override the per-column colours set
                // below.
                item.UseItemStyleForSubItems = false;
                item.SubItems[1].Text = installation.Server ?? "localhost";
                item.SubItems[2].Text = installation.Port ?? "9000";
                var runningTxt = installation.IsRunning ? "Running" : "Not Running";
                item.SubItems[3].Text = runningTxt;
                item.SubItems[3].ForeColor = installation.IsRunning ? Color.FromArgb(40, 167, 69) : Color.FromArgb(108, 117, 125);

                item.SubItems[4].Text = status;
                // Exact matches are checked before the substring tests, so "Connected" is green
                // even if it also held "..."; any text containing "Testing", "Trying" or "..."
                // turns blue, and anything else is grey.
                if (status == "Connected" || status == "Fixed")
                    item.SubItems[4].ForeColor = Color.FromArgb(40, 167, 69);
                else if (status == "Failed" || status == "Fix Failed")
                    item.SubItems[4].ForeColor = Color.FromArgb(220, 53, 69);
                else if (status.Contains("Testing") || status.Contains("Trying") || status.Contains("..."))
                    item.SubItems[4].ForeColor = Color.FromArgb(33, 150, 243); // blue — in-progress
                else
                    item.SubItems[4].ForeColor = Color.FromArgb(108, 117, 125);
                // Forces an immediate repaint so each progress step shows while the scan
                // continues.
                lvInstallations.Refresh();
            }
        }

        private void FrmTallyConnectionWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The event is reached through the type, so the subscription outlives this form;
            // removing it keeps a closed form from receiving progress calls.
            TallyDiagnosticsManager.OnProgressChanged -= OnDiagnosticProgressChanged;
        }

        /// <summary>
        /// Shows the scanning panel, awaits the manager's scan and then redraws the list and help
        /// panel from its result; whether scanning succeeds or fails, the flag is cleared and the
        /// Next button is shown again.
        /// </summary>
        private async Task RunDiagnosticsAsync(bool autoFix)
        {
            // A second call while a scan is in progress returns at once without waiting for the
            // first.
            if (_isScanning) return;
            _isScanning = true;

            try
            {
                // Both calls hide the Next button, and ShowScanningPanel also hides the tab
                // control behind the progress panel.
                SetUIState(false);
                ShowScanningPanel(true, "Scanning for Tally installations...");

                // Clear previous results
                lvInstallations.Items.Clear();

                // Run diagnostics
                _detectedInstallations = await TallyDiagnosticsManager.RunDiagnosticsAsync(autoFix, ShowRestartTallyPrompt);

                // Display results
                PopulateInstallationsList();
                // Must follow PopulateInstallationsList, because conflict highlighting looks up
                // the freshly created rows.
                PopulateHelpPanel();

                // The message argument only resets the label text for the next time the panel is
                // shown.
                ShowScanningPanel(false, "Scanning...");

                // If no installations found or issues detected, show remote panel
                if (_detectedInstallations.Count == 0 || TallyDiagnosticsManager.HasRunningButNotConnected)
                    tabControl.SelectedTab = tabRemote;

                // Show copy button always (useful for remote/local debugging)
                btnCopyLogs.Visible = true;
            }
            catch (Exception ex)
            {
                // The error and its inner exception go to the diagnostic log, so they appear in
                // the report that Copy Diagnostic Logs puts on the clipboard.
                TallyDiagnosticsManager.LogDebug($"ERROR in RunDiagnosticsAsync (Form): {ex.GetType().Name} - {ex.Message}");
                if (ex.InnerException != null)
                    TallyDiagnosticsManager.LogDebug($"Inner: {ex.InnerException.GetType().Name} - {ex.InnerException.Message}");
                ErrorHandler.HandleError(ex, "", ErrorType.None);
                ShowScanningPanel(false, "Scanning...");
            }
            finally
            {
                // Cleared in finally so a failed scan does not block later runs.
                _isScanning = false;
                SetUIState(true);
            }
        }

        /// <summary>
        /// Prompt user to restart Tally with the given message.
        /// Called (via invoke if needed) from background diagnostic thread.
        /// </summary>
        private bool ShowRestartTallyPrompt(string message)
        {
            // Invoke returns object, hence the cast; the worker thread waits until the user
            // answers.
            if (InvokeRequired)
                return (bool)Invoke(new Func<string, bool>(ShowRestartTallyPrompt), message);

            // The manager's message is shown as is; only the caption and buttons are fixed here.
            var result = MessageBox.Show(
                message,
                "Restart Tally Required",
                MessageBoxButtons.RetryCancel,
                MessageBoxIcon.Information);

            // Retry maps to true; Cancel, or closing the box, maps to false.
            return result == DialogResult.Retry;
        }

        /// <summary>
        /// The scanning panel overlaps the tab control's area, so exactly one of the two is visible
        /// at a time.
        /// </summary>
        private void ShowScanningPanel(bool show, string message = "Scanning...")
        {
            panelScanning.Visible = show;
            tabControl.Visible = !show;
            lblScanningStatus.Text = message;
            btnClose.Visible = !show;
        }

        /// <summary>
        /// Only the Next button's visibility follows this flag; other controls are left as they
        /// are.
        /// </summary>
        private void SetUIState(bool enabled)
        {
            btnClose.Visible = enabled;
        }

        /// <summary>
        /// Empty input returns false without a message, so callers check for empty first;
        /// "localhost" in any case passes.
        /// </summary>
        private bool ValidateServerInput(string server)
        {
            if (string.IsNullOrEmpty(server)) return false;
            
            // Allow "localhost" as default
            if (server.Equals("localhost", StringComparison.OrdinalIgnoreCase)) return true;
            
            // Validate IP address format (IPv4)
            if (server.All(c => char.IsDigit(c) || c == '.'))
            {
                if (!IPAddress.TryParse(server, out var ip) || ip.AddressFamily != AddressFamily.InterNetwork)
                {
                    MessageBox.Show("Please enter a valid IP address (e.g., 192.168.1.100).", "Invalid IP Address", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }

        private bool ValidatePortInput(string port)
        {
            // For example, "70000" and "abc" are rejected and "9000" passes; the text box's
            // MaxLength of 5 limits what can be typed.
            if (string.IsNullOrEmpty(port) || !int.TryParse(port, out int p) || p < 1 || p > 65535)
            {
                MessageBox.Show("Please enter a valid port number (1-65535, e.g., 9000).", "Invalid Port", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds every row from _detectedInstallations; the default name, server and port text
        /// is for display only and is not written back to the installation.
        /// </summary>
        private void PopulateInstallationsList()
        {
            lvInstallations.Items.Clear();

            foreach (var installation in _detectedInstallations)
            {
                var item = new ListViewItem(installation.Name ?? "Unknown");
                item.SubItems.Add(installation.Server ?? "localhost");
                item.SubItems.Add(installation.Port ?? "9000");

                var runningText = installation.IsRunning ? "Running" : "Not Running";
                var runningSubItem = new ListViewItem.ListViewSubItem(item, runningText);
                runningSubItem.ForeColor = installation.IsRunning ? Color.FromArgb(40, 167, 69) : Color.FromArgb(108, 117, 125);
                item.SubItems.Add(runningSubItem);

                // Only IsConnectable is shown, so statuses such as "Failed" or "Fixed" set during
                // progress are replaced by Not Tested after a rebuild.
                var connText = installation.IsConnectable ? "Connected" : "Not Tested";
                var connSubItem = new ListViewItem.ListViewSubItem(item, connText);
                connSubItem.ForeColor = installation.IsConnectable ? Color.FromArgb(40, 167, 69) : Color.FromArgb(108, 117, 125);
                item.SubItems.Add(connSubItem);

                item.Tag = installation;
                // Required for the Running and Connection colours to show, as in
                // UpdateInstallationRow.
                item.UseItemStyleForSubItems = false;

                lvInstallations.Items.Add(item);
            }

            // Select first item
            if (lvInstallations.Items.Count > 0)
            {
                // MultiSelect is off, so this leaves exactly one selected row for the Delete menu
                // item.
                lvInstallations.Items[0].Selected = true;
            }
        }

        private void PopulateHelpPanel()
        {
            // The title, message and steps all come from the manager, with the steps joined one
            // per line.
            var diagnostic = TallyDiagnosticsManager.GetDiagnosticHelp(_detectedInstallations);
            lblHelpTitle.Text = diagnostic.HelpTitle;
            lblHelpMessage.Text = diagnostic.HelpMessage;
            lblHelpSteps.Text = string.Join(Environment.NewLine, diagnostic.Steps);

            // Update colors based on diagnostic
            switch (diagnostic.PrimaryIssue)
            {
                case DiagnosticIssue.None:
                    lblHelpTitle.ForeColor = Color.FromArgb(40, 167, 69);
                    panelHelp.BackColor = Color.FromArgb(232, 245, 233);
                    break;
                case DiagnosticIssue.NoTallyRunning:
                    lblHelpTitle.ForeColor = Color.FromArgb(255, 152, 0);
                    panelHelp.BackColor = Color.FromArgb(255, 248, 225);
                    break;
                // A failed connection and a port conflict share the same red styling.
                case DiagnosticIssue.ConnectionFailed:
                case DiagnosticIssue.PortConflict:
                    lblHelpTitle.ForeColor = Color.FromArgb(220, 53, 69);
                    panelHelp.BackColor = Color.FromArgb(255, 235, 238);
                    break;
                default:
                    lblHelpTitle.ForeColor = Color.FromArgb(52, 58, 64);
                    panelHelp.BackColor = Color.FromArgb(248, 249, 250);
                    break;
            }

            // Highlight port conflicts in the list
            var conflicts = TallyDiagnosticsManager.DetectPortConflicts(_detectedInstallations);
            if (conflicts.Count > 0)
            {
                foreach (var conflict in conflicts)
                {
                    foreach (var installation in conflict.Value)
                    {
                        foreach (ListViewItem item in lvInstallations.Items)
                        {
                            if (item.Tag == installation)
                            {
                                item.BackColor = Color.FromArgb(255, 243, 224);
                            }
                        }
                    }
                }
            }
        }

        #region Event Handlers

        /// <summary>
        /// Clipboard.SetText throws on a null or empty string, so an empty report ends in
        /// ErrorHandler rather than being copied.
        /// </summary>
        private async void BtnCopyLogs_Click(object sender, EventArgs e)
        {
            try
            {
                var report = TallyDiagnosticsManager.GetDiagnosticReport();
                Clipboard.SetText(report);
                btnCopyLogs.Text = "Copied!";
                // The button reads "Copied!" for two seconds; the await keeps the UI responsive
                // meanwhile.
                await Task.Delay(2000);
                btnCopyLogs.Text = "Copy Diagnostic Logs";
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Builds a remote installation from the manual fields, appends it, and shares the updated
        /// list before redisplaying it.
        /// </summary>
        private void BtnAddToList_Click(object sender, EventArgs e)
        {
            try
            {
                var server = txtRemoteServer.Text.Trim();
                var port = txtRemotePort.Text.Trim();

                // Checked before ValidateServerInput, which returns false on empty input without
                // telling the user why.
                if (string.IsNullOrEmpty(server) || string.IsNullOrEmpty(port))
                {
                    MessageBox.Show("Please enter server address and port.", "Validation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (!ValidateServerInput(server) || !ValidatePortInput(port))
                    return;

                // The name is taken exactly as typed; the new entry starts as not running and not
                // connectable until tested.
                var installation = new TallyInstallation
                {
                    Name = txtTallyName.Text,
                    Server = server,
                    Port = port,
                    IsRunning = false,
                    IsConnectable = false,
                    IsRemote = true
                };

                // No check for an existing entry with the same server and port, so duplicates can
                // be added.
                _detectedInstallations.Add(installation);
                // The whole list, not just the new entry, is passed on each change.
                TallyDiagnosticsManager.SetTallyConnections(_detectedInstallations);

                PopulateInstallationsList();
                tabControl.SelectedTab = tabResults;
                PopulateHelpPanel();

                MessageBox.Show("Remote server added to the list. Click 'Diagnose & Fix' to test.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Handler for the Next button; the designer sets it as the form's CancelButton, so Esc
        /// leads here too.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Asks only when the manual tab is open and a field differs from its designer default.
            if (tabControl.SelectedTab == tabRemote && HasUnsavedRemoteEntry())
            {
                var answer = MessageBox.Show(
                    "You have entered Tally server details but haven't added them to the list.\n\nWould you like to add them now?",
                    "Unsaved Entry",
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question);

                if (answer == DialogResult.Yes)
                {
                    // The form closes after this call whether or not the entry passed validation
                    // and was added.
                    BtnAddToList_Click(sender, e);
                }
                else if (answer == DialogResult.Cancel)
                {
                    // None keeps the modal form open, so the user can go on editing.
                    DialogResult = DialogResult.None;
                    return;
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private bool HasUnsavedRemoteEntry()
        {
            // These literals must match the designer's initial texts, or the prompt would show
            // even when nothing was typed.
            return txtTallyName.Text.Trim() != "Tally Prime"
                || txtRemoteServer.Text.Trim() != "localhost"
                || txtRemotePort.Text.Trim() != "9000";
        }

        private void ContextMenuItemDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // MultiSelect is off, so index 0 is the only possible selection.
                if (lvInstallations.SelectedItems.Count == 0)
                    return;

                var installation = lvInstallations.SelectedItems[0].Tag as TallyInstallation;
                if (installation == null)
                    return;

                if (MessageBox.Show($"Are you sure you want to delete '{installation.Name}'?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Removal is by reference, matching the instance stored in the row's Tag.
                    _detectedInstallations.Remove(installation);
                    TallyDiagnosticsManager.SetTallyConnections(_detectedInstallations);
                    PopulateInstallationsList();
                    PopulateHelpPanel();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        private async void BtnDataTest_Click(object sender, EventArgs e)
        {
            // Capture UI-thread values before going off-thread
            var selectedItem = cmbDataTestCompany.SelectedItem as CompanyComboItem;
            if (selectedItem == null)
            {
                MessageBox.Show("Please select a company.", "Validation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (cmbDataTestType.SelectedIndex < 0)
            {
                MessageBox.Show("Please select a data type.", "Validation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var dataType = cmbDataTestType.SelectedItem.ToString();

            // Reset UI
            dgvDataTest.Visible = false;
            panelDataTestError.Visible = false;
            lblDataTestStatus.ForeColor = Color.FromArgb(33, 150, 243);
            lblDataTestStatus.Text = $"Fetching {dataType}...";
            // Disabled so a second fetch cannot start before this one finishes; finally re-enables
            // it on both success and failure.
            btnDataTest.Enabled = false;

            // The elapsed time includes the hop to the worker thread and back, not just Tally's
            // reply.
            var sw = Stopwatch.StartNew();

            try
            {
                var company = selectedItem.Company;
                var items = await Task.Run(() => FetchDataTestItems(company, dataType));
                sw.Stop();

                PopulateDataTestGrid(items, dataType, sw.Elapsed.TotalSeconds);
            }
            catch (Exception ex)
            {
                sw.Stop();
                ShowDataTestError(ex, dataType);
            }
            finally
            {
                btnDataTest.Enabled = true;
            }
        }

        /// <summary>Runs on a background thread for the selected company.</summary>
        private List<TallyItem> FetchDataTestItems(Company company, string dataType)
        {
            // Runs off the UI thread. An empty Company is created if none is selected, and it
            // stays in place after the restore below.
            if (AppInfo.CurrentSelection.Company == null)
                AppInfo.CurrentSelection.Company = new Company();

            // The shared selection holds the chosen company's server, port and name only while the
            // fetch runs; finally restores the saved values even if the fetch throws.
            var savedServer = AppInfo.CurrentSelection.Company.TallyServer;
            var savedPort   = AppInfo.CurrentSelection.Company.TallyPort;
            var savedName   = AppInfo.CurrentSelection.Company.Name;
            try
            {
                AppInfo.CurrentSelection.Company.TallyServer = company.TallyServer;
                AppInfo.CurrentSelection.Company.TallyPort   = company.TallyPort;
                AppInfo.CurrentSelection.Company.Name        = company.Name;

                // The spinner's seconds are multiplied by 1000, so the default 30 becomes 30000,
                // and its 1 to 300 range gives 1000 to 300000.
                var manager = new PullTallyDataManager(((int)nudDataTestTimeout.Value) * 1000);
                switch (dataType)
                {
                    case "Ledgers":     return manager.GetLedgers();
                    case "Stock Items": return manager.GetStockItems();
                    case "Groups":      return manager.GetGroups();
                    case "Units":       return manager.GetUnits();
                    // Any type outside the four combo entries gives an empty list, shown as 0
                    // items.
                    default:            return new List<TallyItem>();
                }
            }
            finally
            {
                AppInfo.CurrentSelection.Company.TallyServer = savedServer;
                AppInfo.CurrentSelection.Company.TallyPort   = savedPort;
                AppInfo.CurrentSelection.Company.Name        = savedName;
            }
        }

        private void PopulateDataTestGrid(List<TallyItem> items, string dataType, double elapsedSeconds)
        {
            panelDataTestError.Visible = false;
            // Columns are rebuilt for each fetch, and the number of cells added per row below must
            // match what SetupDataTestGridColumns creates for the same type.
            SetupDataTestGridColumns(dataType);

            dgvDataTest.Rows.Clear();
            foreach (var item in items)
            {
                switch (dataType)
                {
                    case "Ledgers":
                    case "Groups":
                        // For Groups, item.Group fills the column headed "Parent Group".
                        dgvDataTest.Rows.Add(item.Name, item.Alias, item.Group);
                        break;
                    case "Stock Items":
                        dgvDataTest.Rows.Add(item.Name, item.Alias);
                        break;
                    case "Units":
                        dgvDataTest.Rows.Add(item.Name);
                        break;
                }
            }

            dgvDataTest.Visible = true;
            lblDataTestStatus.ForeColor = Color.FromArgb(40, 167, 69);
            // For example, 125 ledgers fetched in 2.34 seconds show "✓ 125 Ledgers fetched in
            // 2.3s".
            lblDataTestStatus.Text = $"✓ {items.Count} {dataType} fetched in {elapsedSeconds:F1}s";
        }

        private void SetupDataTestGridColumns(string dataType)
        {
            // Columns are keyed by the same data-type strings as FetchDataTestItems and
            // PopulateDataTestGrid.
            dgvDataTest.Columns.Clear();
            switch (dataType)
            {
                case "Ledgers":
                    dgvDataTest.Columns.Add(new DataGridViewTextBoxColumn { Name = "colName",  HeaderText = "Name" });
                    dgvDataTest.Columns.Add(new DataGridViewTextBoxColumn { Name = "colAlias", HeaderText = "Alias" });
                    dgvDataTest.Columns.Add(new DataGridViewTextBoxColumn { Name = "colGroup", HeaderText = "Group" });
                    break;
                case "Stock Items":
                    dgvDataTest.Columns.Add(new DataGridViewTextBoxColumn { Name = "colName",  HeaderText = "Name" });
                    dgvDataTest.Columns.Add(new DataGridViewTextBoxColumn { Name = "colAlias", HeaderText = "Alias" });
                    break;
                case "Groups":
                    dgvDataTest.Columns.Add(new DataGridViewTextBoxColumn { Name = "colName",        HeaderText = "Name" });
                    dgvDataTest.Columns.Add(new DataGridViewTextBoxColumn { Name = "colAlias",       HeaderText = "Alias" });
                    dgvDataTest.Columns.Add(new DataGridViewTextBoxColumn { Name = "colParentGroup", HeaderText = "Parent Group" });
                    break;
                case "Units":
                    dgvDataTest.Columns.Add(new DataGridViewTextBoxColumn { Name = "colName", HeaderText = "Name" });
                    break;
            }
        }

        private void ShowDataTestError(Exception ex, string dataType)
        {
            // The error panel sits exactly over the grid, so the grid is hidden and the panel
            // shown in its place.
            dgvDataTest.Visible = false;
            lblDataTestErrorMessage.Text = ex.Message;
            txtStackTrace.Text = ex.StackTrace ?? string.Empty;
            // Each new failure starts with the stack trace collapsed and the toggle text reset.
            txtStackTrace.Visible = false;
            btnToggleStackTrace.Text = "Show Stack Trace ▾";
            panelDataTestError.Visible = true;
            lblDataTestStatus.ForeColor = Color.FromArgb(220, 53, 69);
            lblDataTestStatus.Text = $"✗ Failed to fetch {dataType}";
        }

        private void BtnToggleStackTrace_Click(object sender, EventArgs e)
        {
            // The text box's own visibility is the toggle state; no separate flag is kept.
            var expanded = !txtStackTrace.Visible;
            txtStackTrace.Visible = expanded;
            btnToggleStackTrace.Text = expanded ? "Hide Stack Trace ▴" : "Show Stack Trace ▾";
        }

        /// <summary>
        /// Enter fires on every visit to the tab, but companies load only until a load succeeds.
        /// </summary>
        private void TabDataTest_Enter(object sender, EventArgs e)
        {
            if (!_companiesLoaded)
                PopulateCompanyComboForDataTest();
        }

        private void PopulateCompanyComboForDataTest()
        {
            cmbDataTestCompany.Items.Clear();
            btnDataTest.Enabled = false;

            // Runs synchronously on the UI thread, so the dialog waits until every instance has
            // answered.
            var all = TallyConnectionManager.GetCompaniesFromAllTallyInstances(true);
            if (all == null || all.Count == 0)
            {
                // The placeholder is selected, the Test button stays disabled, and the loaded flag
                // stays false.
                cmbDataTestCompany.Items.Add("No companies found — check connection");
                cmbDataTestCompany.SelectedIndex = 0;
                return;
            }

            foreach (var company in all)
                cmbDataTestCompany.Items.Add(new CompanyComboItem { Company = company });

            cmbDataTestCompany.SelectedIndex = 0;
            btnDataTest.Enabled = true;
            _companiesLoaded = true;
            // Defaults the data type to its first entry, "Ledgers", only if none is chosen yet.
            if (cmbDataTestType.SelectedIndex < 0)
                cmbDataTestType.SelectedIndex = 0;
        }

        /// <summary>
        /// Wraps a Company for the combo box, which displays items through ToString.
        /// </summary>
        private class CompanyComboItem
        {
            public Company Company { get; set; }
            /// <summary>
            /// For example, a company named Main with connection string S shows as "Main (S)"; with
            /// no connection string it shows just "Main".
            /// </summary>
            public override string ToString() =>
                string.IsNullOrEmpty(Company.ConnectionString)
                    ? Company.Name
                    : $"{Company.Name} ({Company.ConnectionString})";
        }

        /// <summary>
        /// Tests the entered server and port directly, then marks a matching list row, if there is
        /// one, as Connected or Failed.
        /// </summary>
        private async void BtnTestRemote_Click(object sender, EventArgs e)
        {
            try
            {
                var server = txtRemoteServer.Text.Trim();
                var port = txtRemotePort.Text.Trim();

                if (string.IsNullOrEmpty(server) || string.IsNullOrEmpty(port))
                {
                    MessageBox.Show("Please enter server address and port.", "Validation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (!ValidateServerInput(server) || !ValidatePortInput(port))
                    return;

                // Disable UI and show testing state
                btnTestRemote.Enabled = false;
                btnTestRemote.Text = "Testing...";
                TallyDiagnosticsManager.LogDebug($"=== Manual Test Connection: {server}:{port} ===");

                // Test the connection
                List<Company> companies = null;
                string errorMsg = null;
                // The companies are fetched on a worker thread and assigned to the local variable,
                // which is read after the await on the UI thread.
                await Task.Run(() => companies = TallyConnectionManager.GetCompaniesFromConnection(server, port, true));

                // Find matching installation by Server+Port
                var installation = _detectedInstallations.FirstOrDefault(i =>
                    i.Server == server && i.Port == port);

                // Success means at least one company came back; null and an empty list are both
                // treated as failure.
                if (companies != null && companies.Count > 0)
                {
                    TallyDiagnosticsManager.LogDebug($"Manual Test Connection SUCCESS: {server}:{port} - {companies.Count} company(ies)");
                    if (installation != null)
                    {
                        installation.IsConnectable = true;
                        UpdateInstallationRow(installation, "Connected");
                    }
                    MessageBox.Show($"Connection successful! Found {companies.Count} company(ies).", 
                        "Test Result", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    TallyDiagnosticsManager.LogDebug($"Manual Test Connection FAILED: {server}:{port} - {errorMsg ?? "No companies returned"}");
                    if (installation != null)
                    {
                        installation.IsConnectable = false;
                        UpdateInstallationRow(installation, "Failed");
                    }
                    MessageBox.Show(
                        string.IsNullOrEmpty(errorMsg)
                            ? "Connection failed. No companies returned. Please check if Tally is running with companies open."
                            : $"Connection failed: {errorMsg}",
                        "Test Result", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
                // Shown after each completed test so the attempt recorded in the debug log can be
                // copied.
                btnCopyLogs.Visible = true;
            }
            catch (Exception ex)
            {
                TallyDiagnosticsManager.LogDebug($"Manual Test Connection ERROR: {ex.GetType().Name} - {ex.Message}");
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
            finally
            {
                // Restores the button in finally, so it recovers even when the test throws.
                btnTestRemote.Enabled = true;
                btnTestRemote.Text = "Test Connection";
            }
        }

        #endregion
    }
}
