/*
 * Runs the main window from startup to close. Load restores the saved selection, shows the saved
 * company, applies the licence state, builds the quick links and starts a company fetch from
 * Tally; Shown then runs the one-time prompts. The licence state enables or disables the hubs, the
 * quick links and some Tools items, and it is applied again after each licence action. Companies
 * are fetched on a worker thread, bound to the combo box while isReloadingCompanies mutes its
 * selection event, and the chosen company is written to AppInfo.CurrentSelection and through
 * Logger. Most screens open through ShowScreen, which rebuilds the quick links after each modal
 * dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// The main window: the Tally company imports go to, the import screens (hubs, Smart Excel
    /// Import), the quick links, and the menus for Tally, tools, licence and help. With an invalid
    /// licence the import screens stay closed and the reason is shown.
    /// </summary>
    public partial class frmDashboard : BaseForm
    {
        /// <summary>
        /// ConnectedColor is used only for the connected status. MutedColor covers the checking and
        /// not-found status, a valid licence line and empty quick-link text. ErrorColor marks an
        /// invalid licence.
        /// </summary>
        private static readonly Color ConnectedColor = Color.FromArgb(40, 167, 69);
        private static readonly Color MutedColor = Color.FromArgb(108, 117, 125);
        private static readonly Color ErrorColor = Color.FromArgb(220, 53, 69);

        /// <summary>
        /// True only while BindCompanies replaces the DataSource. Binding can raise
        /// SelectedIndexChanged, and without this flag the first item would be saved as the
        /// selection before the saved name is matched.
        /// </summary>
        private bool isReloadingCompanies;
        /// <summary>
        /// Read by lblTallyStatus_Click to decide whether to open the wizard. It is false while a
        /// check is running as well as after a failed one.
        /// </summary>
        private bool tallyConnected;

        /// <summary>
        /// Escape must not close the main window.
        /// </summary>
        protected override bool CloseOnEscape => false;

        public frmDashboard()
        {
            InitializeComponent();
        }

        #region Window events

        private void frmDashboard_Load(object sender, EventArgs e)
        {
            try
            {
                // Order matters: GetCurrentSelection must run before ShowSavedCompany and
                // PopulateCompaniesAsync, because both read AppInfo.CurrentSelection. An exception
                // at any step skips the remaining steps and goes to ErrorHandler.
                Icon = Properties.Resources.icon;
                ShowVersionInTitle();
                AppInfo.LocalApplicationVersion = Application.ProductVersion;
                lblVersion.Text = "v " + Application.ProductVersion;
                AppInfo.CurrentSelection = Logger.GetCurrentSelection();
                ShowSavedCompany();
                ApplyLicenceState();
                LoadQuickLinks();
                PopulateCompaniesAsync();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void frmDashboard_Shown(object sender, EventArgs e)
        {
            // With an invalid licence, only the reason is shown; the company prompt, What's New
            // and the update check are all skipped.
            if (!ValidationManager.IsValid)
            {
                DialogService.ShowInfo(InvalidLicenceText());
                return;
            }

            // The company's state is asked once, before other prompts.
            if (string.IsNullOrEmpty(CompanyFileManager.Read()))
            {
                // The dialog result is not checked, so the prompt comes back on a later start for
                // as long as CompanyFileManager.Read still returns null or empty.
                using (var companyInfo = new frmCompanyInfo())
                {
                    companyInfo.ShowDialog(this);
                }
            }

            frmWhatsNew.ShowIfDue(this);
            // Fire-and-forget: Shown returns at once, and the check reports back only by changing
            // the menu text.
            Task.Run(() => CheckForUpdateSilently());
        }

        private void frmDashboard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whatever the reason, and never cancels the close.
            ProcessManager.CloseTrackedProcesses();
        }

        #endregion

        #region Licence

        /// <summary>
        /// Opens or closes the import screens by the licence and shows its state.
        /// </summary>
        private void ApplyLicenceState()
        {
            // The loop covers every control in tlpHubs, Smart Import included. Disabling
            // flpQuickLinks also disables its buttons. Saved Import Setups and Settings stay
            // enabled either way.
            bool valid = ValidationManager.IsValid;
            foreach (Control hub in tlpHubs.Controls)
                hub.Enabled = valid;
            flpQuickLinks.Enabled = valid;
            mnuImportHistory.Enabled = valid;
            mnuPendingBankWork.Enabled = valid;
            // Add This Computer follows its own check, independent of licence validity.
            mnuAddPc.Enabled = LicenseOperationsHelper.IsAddPcAvailable();

            lblLicence.ForeColor = valid ? MutedColor : ErrorColor;
            lblLicence.Text = valid ? LicenceSummary() : InvalidLicenceText();
        }

        private static string InvalidLicenceText()
        {
            // Falls back to the fixed support text when InvalidMessage is null or empty.
            return string.IsNullOrEmpty(ValidationManager.InvalidMessage)
                ? "We couldn't verify your subscription on this computer. Please contact support for help."
                : ValidationManager.InvalidMessage;
        }

        private static string LicenceSummary()
        {
            var info = AppInfo.LicenseInfo;
            // With no licence info, the licence line is left blank even when the licence is valid.
            if (info == null)
                return string.Empty;
            // A trial shows only the days left, e.g. BalanceDays 5 gives "Trial: 5 day(s) left". A
            // null Package leaves the package name empty in the other text.
            if (ValidationManager.ApplicationMode == LicenseType.TrialLicense)
                return $"Trial: {info.BalanceDays} day(s) left";
            return $"Licensed to {info.ClientName} - {info.Package?.Name} - valid till {info.ExpiryDate}";
        }

        private void mnuLicenceDetails_Click(object sender, EventArgs e)
        {
            var info = AppInfo.LicenseInfo;
            // Details need both licence info and a valid licence; otherwise the same reason text
            // as the licence line is shown.
            if (info == null || !ValidationManager.IsValid)
            {
                DialogService.ShowInfo(InvalidLicenceText());
                return;
            }

            var details = $"Licensed to: {info.ClientName}{Environment.NewLine}"
                + $"Customer code: {info.ClientID}{Environment.NewLine}"
                + $"Package: {info.Package?.Name}{Environment.NewLine}"
                + $"Valid: {info.StartDate} to {info.ExpiryDate} ({info.BalanceDays} day(s) left)";
            // The plan note is added on its own line only when it is non-empty.
            if (!string.IsNullOrEmpty(LicenseV2Manager.PlanNote))
                details += Environment.NewLine + LicenseV2Manager.PlanNote;
            DialogService.ShowInfo(details);
        }

        /// <summary>
        /// Checks the shape of a pasted key before it goes to the licence service.
        /// </summary>
        private void mnuActivateKey_Click(object sender, EventArgs e)
        {
            try
            {
                using (var keyDialog = new frmInputDialog("Activate Licence", "Paste the licence key from your email:"))
                {
                    // A cancel returns from inside the try, so the finally block still resets the
                    // cursor and reapplies the licence state.
                    if (keyDialog.ShowDialog(this) != DialogResult.OK)
                        return;

                    // The key is checked before any service call, and only the NormalizedKey from
                    // the result is passed on, never the raw pasted text.
                    var validation = LicenseKeyValidator.Validate(keyDialog.InputText);
                    if (!validation.IsValid)
                    {
                        DialogService.ShowInfo(validation.ErrorMessage);
                        return;
                    }

                    // Activate runs synchronously on the UI thread, hence the wait cursor. The
                    // finally block restores the cursor and refreshes the licence line whether
                    // activation succeeds or throws.
                    Cursor = Cursors.WaitCursor;
                    LicenseKeyActivation.Activate(validation.NormalizedKey);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
                ApplyLicenceState();
            }
        }

        private void mnuProductKey_Click(object sender, EventArgs e)
        {
            ShowScreen(() => new frmProductKey());
            // Reapplied after the dialog closes, so any change made there shows on the dashboard
            // and its menus.
            ApplyLicenceState();
        }

        private void mnuAddPc_Click(object sender, EventArgs e)
        {
            LicenseOperationsHelper.LaunchAddPc();
        }

        #endregion

        #region Import screens and quick links

        /// <summary>
        /// Makes and shows a screen modally; the quick links are reloaded after, since the hubs
        /// can add one.
        /// </summary>
        private void ShowScreen(Func<Form> create)
        {
            try
            {
                // The screen is disposed when its modal dialog closes. If create or ShowDialog
                // throws, the quick-link reload is skipped and the error goes to ErrorHandler.
                using (var screen = create())
                {
                    screen.ShowDialog(this);
                }
                LoadQuickLinks();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void btnSalesPurchase_Click(object sender, EventArgs e) => ShowScreen(() => new frmSalesPurchase());
        private void btnCreditDebitNote_Click(object sender, EventArgs e) => ShowScreen(() => new frmCreditDebitNote());
        private void btnReceiptPayment_Click(object sender, EventArgs e) => ShowScreen(() => new frmReceiptPayment());
        private void btnLedger_Click(object sender, EventArgs e) => ShowScreen(() => new frmLedger());
        private void btnInventory_Click(object sender, EventArgs e) => ShowScreen(() => new frmInventory());
        private void btnDataTools_Click(object sender, EventArgs e) => ShowScreen(() => new frmDataTools());
        private void btnBankOperations_Click(object sender, EventArgs e) => ShowScreen(() => new frmBankOperations());
        private void btnGstOperations_Click(object sender, EventArgs e) => ShowScreen(() => new frmGstOperations());
        private void btnSmartEntries_Click(object sender, EventArgs e) => ShowScreen(() => new frmSmartEntries());
        private void btnIntegration_Click(object sender, EventArgs e) => ShowScreen(() => new frmIntegration());
        private void btnSmartImport_Click(object sender, EventArgs e)
        {
            // When EnsureCanOpen returns false, nothing opens.
            if (FeatureAccess.EnsureCanOpen(AccountType.SmartImport))
                ShowScreen(() => new frmExcelImport { CountsAsSmartImport = true });
        }

        /// <summary>
        /// One button per quick option slot: a set slot launches its option, an empty one asks
        /// for it. Set slots can be changed or cleared from their context menu.
        /// </summary>
        private void LoadQuickLinks()
        {
            // Layout is suspended so the twelve buttons are placed in one pass instead of once per
            // button.
            flpQuickLinks.SuspendLayout();
            flpQuickLinks.Controls.Clear();
            // QuickOptionManager numbers its slots 1 to 12; a slot missing from the file is empty.
            foreach (var option in Enumerable.Range(1, 12).Select(QuickOptionManager.GetQuickOption))
            {
                // Tag carries the slot's config as read at this moment. Only set slots get
                // ctxQuickLink, so Change and Remove are reachable only for configured buttons.
                var button = new Button
                {
                    Text = option.IsConfigured ? option.DisplayName : "+ Add Quick Link",
                    Tag = option,
                    Size = new Size(180, 40),
                    Font = new Font("Segoe UI", 9.75F),
                    ForeColor = option.IsConfigured ? Color.FromArgb(33, 37, 41) : MutedColor,
                    BackColor = Color.White,
                    FlatStyle = FlatStyle.Flat,
                    Cursor = Cursors.Hand,
                    ContextMenuStrip = option.IsConfigured ? ctxQuickLink : null
                };
                button.Click += QuickLink_Click;
                flpQuickLinks.Controls.Add(button);
            }
            flpQuickLinks.ResumeLayout();
        }

        private void QuickLink_Click(object sender, EventArgs e)
        {
            // The direct cast relies on LoadQuickLinks giving every button a QuickOptionConfig
            // tag.
            var option = (QuickOptionConfig)((Control)sender).Tag;
            // A set slot launches its option through ProcessManager; an empty slot opens
            // configuration for its ButtonNumber.
            if (option.IsConfigured)
                ProcessManager.LaunchOption(option.AccountType);
            else
                ConfigureQuickLink(option.ButtonNumber);
        }

        private void ConfigureQuickLink(int buttonNumber)
        {
            // Goes through ShowScreen, so the buttons are rebuilt after configuration and a new
            // link shows at once.
            ShowScreen(() => new frmOptionConfiguration(buttonNumber));
        }

        private QuickOptionConfig QuickLinkOfMenu()
        {
            // SourceControl is the button the menu was opened on. If it is null or carries another
            // tag, both menu handlers do nothing.
            return ctxQuickLink.SourceControl?.Tag as QuickOptionConfig;
        }

        private void mnuQuickLinkChange_Click(object sender, EventArgs e)
        {
            var option = QuickLinkOfMenu();
            if (option != null)
                ConfigureQuickLink(option.ButtonNumber);
        }

        private void mnuQuickLinkRemove_Click(object sender, EventArgs e)
        {
            var option = QuickLinkOfMenu();
            if (option == null)
                return;
            // Clearing and then rebuilding turns the button back into "+ Add Quick Link" and drops
            // its context menu.
            QuickOptionManager.ClearQuickOption(option.ButtonNumber);
            LoadQuickLinks();
        }

        #endregion

        #region Tally company

        /// <summary>
        /// Tally is asked on a worker thread; the list is applied on the UI thread.
        /// </summary>
        private void PopulateCompaniesAsync()
        {
            // Runs on the UI thread before the worker starts. Every refresh (load, Refresh Company
            // List, wizard OK) passes through here, so the status reads as checking until a result
            // arrives.
            SetTallyConnectionChecking();
            Task.Run(() =>
            {
                // LoadTallyCompaniesSafely never throws and never returns null, so
                // ApplyCompanyList can read Count without a guard.
                var companies = LoadTallyCompaniesSafely();
                this.SafeInvoke(() => ApplyCompanyList(companies));
            });
        }

        private static List<Company> LoadTallyCompaniesSafely()
        {
            try
            {
                return TallyConnectionManager.GetCompaniesFromAllTallyInstances(true) ?? new List<Company>();
            }
            catch (Exception ex)
            {
                // A failure is logged and treated like an empty result, which ApplyCompanyList
                // shows as Tally not found.
                Logger.LogException(ex, "Error loading Tally companies", LogLevel.Error);
                return new List<Company>();
            }
        }

        /// <summary>
        /// Shows the saved company until Tally answers.
        /// </summary>
        private void ShowSavedCompany()
        {
            var savedCompany = AppInfo.CurrentSelection.Company;
            // A saved company that is null or has an empty name leaves the combo box unbound until
            // Tally answers.
            if (savedCompany != null && !string.IsNullOrEmpty(savedCompany.Name))
                BindCompanies(new List<Company> { savedCompany });
        }

        /// <summary>
        /// No companies means Tally could not be reached.
        /// </summary>
        private void ApplyCompanyList(List<Company> companies)
        {
            // With no companies, the combo box keeps its current binding, such as the saved
            // company, and only the status changes.
            if (companies.Count == 0)
            {
                UpdateTallyConnectionStatus(false);
                return;
            }

            BindCompanies(companies);
            UpdateTallyConnectionStatus(true);
        }

        private void BindCompanies(List<Company> companies)
        {
            // Read before rebinding, since SyncSelectedCompany replaces CurrentSelection.Company
            // afterwards.
            var selectedName = AppInfo.CurrentSelection.CompanyName;

            isReloadingCompanies = true;
            cmbCompany.DataSource = companies;
            cmbCompany.DisplayMember = "Name";
            isReloadingCompanies = false;

            // Matching is exact, case-sensitive string equality on Name. For example, saved "Y"
            // with list [X, Y] selects Y; if "Y" is absent, X is selected. companies[0] is reached
            // only with a non-empty list, which both callers ensure.
            cmbCompany.SelectedItem = companies.FirstOrDefault(company => company.Name == selectedName) ?? companies[0];
            // Called directly because setting SelectedItem raises SelectedIndexChanged only when
            // the index actually changes, e.g. not when item 0 was already selected.
            SyncSelectedCompany();
        }

        private void SyncSelectedCompany()
        {
            var selectedCompany = cmbCompany.SelectedItem as Company;
            if (selectedCompany == null)
                return;

            // Stores the choice in AppInfo and persists it through Logger, which Load reads back
            // with GetCurrentSelection.
            AppInfo.CurrentSelection.Company = selectedCompany;
            Logger.LogCurrentSelection(AppInfo.CurrentSelection);
        }

        private void cmbCompany_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!isReloadingCompanies)
                SyncSelectedCompany();
        }

        private void SetTallyConnectionChecking()
        {
            tallyConnected = false;
            lblTallyStatus.ForeColor = MutedColor;
            lblTallyStatus.Text = "● Checking Tally…";
            lblTallyStatus.Cursor = Cursors.Default;
        }

        /// <summary>
        /// When Tally is not connected, the status line opens the connection wizard.
        /// </summary>
        private void UpdateTallyConnectionStatus(bool isConnected)
        {
            // Not connected gives the muted colour and a hand cursor, marking the label as
            // clickable; connected gives green and the default cursor.
            tallyConnected = isConnected;
            lblTallyStatus.ForeColor = isConnected ? ConnectedColor : MutedColor;
            lblTallyStatus.Text = isConnected ? "● Tally connected" : "● Tally not found — Connect";
            lblTallyStatus.Cursor = isConnected ? Cursors.Default : Cursors.Hand;
        }

        private void lblTallyStatus_Click(object sender, EventArgs e)
        {
            if (!tallyConnected)
                OpenConnectionWizard();
        }

        private void mnuConnectionWizard_Click(object sender, EventArgs e)
        {
            OpenConnectionWizard();
        }

        private void mnuRefreshCompanies_Click(object sender, EventArgs e)
        {
            PopulateCompaniesAsync();
        }

        /// <summary>
        /// The company list is reloaded when the wizard finishes with OK.
        /// </summary>
        private void OpenConnectionWizard()
        {
            try
            {
                // Only an OK result refreshes the company list; any other result leaves the
                // current list and status unchanged.
                if (frmTallyConnectionWizard.ShowDialogSingleton() == DialogResult.OK)
                    PopulateCompaniesAsync();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        #endregion

        #region Tools and help

        private void mnuImportHistory_Click(object sender, EventArgs e) => ShowScreen(() => new frmImportHistory());
        private void mnuImportSetups_Click(object sender, EventArgs e) => ShowScreen(() => new frmMappingManager());
        private void mnuPendingBankWork_Click(object sender, EventArgs e) => ShowScreen(() => new frmPendingBankWork());
        private void mnuSettings_Click(object sender, EventArgs e) => ShowScreen(() => new frmSettings());

        private void mnuVideoTutorials_Click(object sender, EventArgs e)
        {
            // The topic is looked up by this form's type name, "frmDashboard".
            ShowScreen(() => new frmVideoTutorials(TutorialTopicMapper.GetDynamicTutorialTopic(GetType().Name)));
        }

        private void mnuBankSuspenseTips_Click(object sender, EventArgs e) => ShowScreen(() => new frmSearchHelp(SearchHelpContent.BankSuspense));
        private void mnuImportReviewTips_Click(object sender, EventArgs e) => ShowScreen(() => new frmSearchHelp(SearchHelpContent.ImportReview));

        private void mnuWhatsNew_Click(object sender, EventArgs e)
        {
            frmWhatsNew.ShowOnDemand(this);
        }

        private void mnuCheckUpdates_Click(object sender, EventArgs e)
        {
            // StartUpdate runs synchronously on the UI thread, so the wait cursor shows for its
            // duration.
            Cursor = Cursors.WaitCursor;
            UpdateManager.StartUpdate();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Runs off the UI thread; failures are only logged.
        /// </summary>
        private void CheckForUpdateSilently()
        {
            try
            {
                // Only the menu text changes here; nothing installs until the user clicks the
                // item, which calls StartUpdate.
                if (AppVersionManager.IsUpdateAvailable())
                    this.SafeInvoke(() => mnuCheckUpdates.Text = "Update Available - Install");
            }
            catch (Exception ex)
            {
                // Logged as a warning with no dialog, so a failed check stays silent to the user.
                Logger.LogException(ex, "Error checking updates", LogLevel.Warning);
            }
        }

        #endregion
    }
}
