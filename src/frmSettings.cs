/*
 * Shows a modal-style settings form that copies values from AppInfo.AppSettings, FilePathManager
 * and AppPasswordManager into its controls on Load, lets the user edit them, and writes them back
 * through SettingsManager only when Save is clicked. Reset to defaults changes only the controls,
 * so nothing is stored until Save. The password section bypasses Save: it opens a separate dialog
 * and then re-reads the lock state to redraw its summary. Each handler catches its own exceptions,
 * logs them through Logger and passes them to ErrorHandler, so a failure leaves the form open.
 */
using System;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class frmSettings : BaseForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblMainHeading;
        private System.Windows.Forms.Label lblSubHeading;
        private RoundedPanel panelDetection;
        private System.Windows.Forms.Label lblDetectionTitle;
        private System.Windows.Forms.CheckBox chkBankAllocationEnabled;
        private System.Windows.Forms.CheckBox chkGSTDetectionEnabled;
        private RoundedPanel panelLogging;
        private System.Windows.Forms.Label lblLoggingTitle;
        private System.Windows.Forms.CheckBox chkExceptionLoggingEnabled;
        private System.Windows.Forms.Label lblLogLevel;
        /// <summary>
        /// Items are Debug, Info, Warning, Error, Critical, so index 3 is "Error"; Load and Reset
        /// rely on that position.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbLogLevel;
        private System.Windows.Forms.Button btnViewExceptionLog;
        private RoundedPanel panelMappingFolder;
        private System.Windows.Forms.Label lblMappingFolderTitle;
        private System.Windows.Forms.Label lblMappingFolderHint;
        /// <summary>
        /// Read-only, so its text changes only through Browse, Reset or Load; Save passes it to
        /// SettingsManager.UpdateMappingFolderPath.
        /// </summary>
        private System.Windows.Forms.TextBox txtMappingFolderPath;
        private System.Windows.Forms.Button btnBrowseMappingFolder;
        private RoundedPanel panelPassword;
        private System.Windows.Forms.Label lblPasswordTitle;
        private System.Windows.Forms.Label lblPasswordStatus;
        private System.Windows.Forms.Button btnSetPassword;
        private System.Windows.Forms.Button btnTurnOffPassword;
        private System.Windows.Forms.Button btnResetDefaults;
        private System.Windows.Forms.Button btnInstallPrerequisites;
        private PrimaryButton btnSubmit;

        public frmSettings()
        {
            InitializeComponent();
            // InitializeComponent wires the other buttons but not these two, so without these
            // lines View log and Reset to defaults would do nothing.
            btnViewExceptionLog.Click += BtnViewExceptionLog_Click;
            btnResetDefaults.Click += BtnResetDefaults_Click;
        }

        private void BtnInstallPrerequisites_Click(object sender, EventArgs e)
        {
            try
            {
                // The finally block restores the default cursor whether EnsurePrerequisites
                // succeeds or throws.
                this.Cursor = Cursors.WaitCursor;
                ApplicationPrerequisiteChecker.EnsurePrerequisites();
                MessageBox.Show(this, "Prerequisites have been installed/verified successfully.", "Install Prerequisites", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to run prerequisite installation");
                ErrorHandler.HandleError(ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void BtnViewExceptionLog_Click(object sender, EventArgs e)
        {
            try
            {
                Logger.ShowExceptionLog();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to open exception log");
                ErrorHandler.HandleError(ex);
            }
        }

        private void FrmSettings_Load(object sender, EventArgs e)
        {
            try
            {
                this.Icon = global::ExcelToTally.Properties.Resources.icon;
                chkGSTDetectionEnabled.Checked = AppInfo.AppSettings.IsGstDetectionEnabled;
                chkBankAllocationEnabled.Checked = AppInfo.AppSettings.IsBankAllocationEnabled;
                chkExceptionLoggingEnabled.Checked = AppInfo.AppSettings.IsExceptionLoggingEnabled;

                // A null stored level falls back to "Error". Matching uses exact, case-sensitive
                // string equality, so a stored "error" matches no item and leaves SelectedIndex at
                // -1.
                string logLevel = AppInfo.AppSettings.ExceptionLogLevel ?? "Error";
                for (int i = 0; i < cmbLogLevel.Items.Count; i++)
                {
                    if (cmbLogLevel.Items[i].ToString() == logLevel)
                    {
                        cmbLogLevel.SelectedIndex = i;
                        break;
                    }
                }
                // Covers an unmatched or unknown stored level, so the list never opens empty and
                // Save always has a SelectedItem.
                if (cmbLogLevel.SelectedIndex == -1)
                {
                    cmbLogLevel.SelectedIndex = 3; // Error
                }

                txtMappingFolderPath.Text = FilePathManager.GetExcelTallyMappingFolder();
                // Sets the password label and buttons from the live lock state, because the
                // designer gives lblPasswordStatus no text.
                RefreshPasswordSummary();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to load settings form");
                ErrorHandler.HandleError(ex);
            }
        }

        private void BtnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // Values are assigned onto AppInfo.AppSettings before anything is persisted, and
                // that object is what UpdateSetting receives.
                AppInfo.AppSettings.IsGstDetectionEnabled = chkGSTDetectionEnabled.Checked;
                AppInfo.AppSettings.IsBankAllocationEnabled = chkBankAllocationEnabled.Checked;
                AppInfo.AppSettings.IsExceptionLoggingEnabled = chkExceptionLoggingEnabled.Checked;
                // If nothing is selected, "Error" is saved instead of null.
                AppInfo.AppSettings.ExceptionLogLevel = cmbLogLevel.SelectedItem?.ToString() ?? "Error";

                // The folder path is saved by its own call before the other settings. The form
                // closes only when both calls finish without throwing; otherwise it stays open
                // with the user's edits.
                SettingsManager.UpdateMappingFolderPath(txtMappingFolderPath.Text);
                SettingsManager.UpdateSetting(AppInfo.AppSettings);
                MessageBox.Show("Settings saved successfully!", "Settings", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to save settings");
                ErrorHandler.HandleError(ex);
            }
        }

        private void BtnResetDefaults_Click(object sender, EventArgs e)
        {
            try
            {
                // Resetting only sets the controls to true, true, true, "Error" and the folder
                // that Load also uses. Closing without Save discards the reset.
                if (MessageBox.Show("Are you sure you want to reset all settings to defaults?", "Reset to Defaults", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    chkGSTDetectionEnabled.Checked = true;
                    chkBankAllocationEnabled.Checked = true;
                    chkExceptionLoggingEnabled.Checked = true;
                    cmbLogLevel.SelectedIndex = 3;
                    txtMappingFolderPath.Text = FilePathManager.GetExcelTallyMappingFolder();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to reset settings");
                ErrorHandler.HandleError(ex);
            }
        }

        // ---- application password ----------------------------------------------------

        private void RefreshPasswordSummary()
        {
            // Turn off is visible only while the lock is on, so the Disable action can be reached
            // only in that state.
            bool enabled = AppPasswordManager.IsLockEnabled;
            lblPasswordStatus.Text = enabled
                ? "On - asked every time the app opens."
                : "Off - the app opens without a password.";
            btnSetPassword.Text = enabled ? "Change Password" : "Set Password";
            btnTurnOffPassword.Visible = enabled;
        }

        private void BtnSetPassword_Click(object sender, EventArgs e)
        {
            // The action is chosen from the lock state at click time: Change when a password
            // exists, Set otherwise.
            var action = AppPasswordManager.IsLockEnabled ? PasswordAction.Change : PasswordAction.Set;
            OpenPasswordDialog(action);
        }

        private void BtnTurnOffPassword_Click(object sender, EventArgs e)
        {
            OpenPasswordDialog(PasswordAction.Disable);
        }

        private void OpenPasswordDialog(PasswordAction action)
        {
            try
            {
                // The using block disposes the dialog once ShowDialog returns. The dialog result
                // is not checked, so the summary below refreshes after both confirm and cancel.
                using (var dialog = new frmSetPassword(action))
                    dialog.ShowDialog(this);
                RefreshPasswordSummary();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to update app password");
                ErrorHandler.HandleError(ex);
            }
        }

        private void BtnBrowseMappingFolder_Click(object sender, EventArgs e)
        {
            try
            {
                using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
                {
                    folderBrowserDialog.Description = "Select Excel to Tally Mapping Folder";
                    folderBrowserDialog.ShowNewFolderButton = true;

                    // Opens the browser at the current path when one is shown.
                    if (!string.IsNullOrWhiteSpace(txtMappingFolderPath.Text))
                    {
                        folderBrowserDialog.SelectedPath = txtMappingFolderPath.Text;
                    }

                    // Cancelling leaves the text box unchanged. The new path is saved only when
                    // Save is clicked.
                    if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                    {
                        txtMappingFolderPath.Text = folderBrowserDialog.SelectedPath;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to browse mapping folder");
                ErrorHandler.HandleError(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container if one exists, then lets BaseForm release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed-size dialog: four rounded panels stacked at y 76, 156, 236 and 346,
        /// with Reset, Install prerequisites and Save along the bottom. The combo box is a
        /// DropDownList, so only the five listed levels can be chosen.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMainHeading = new System.Windows.Forms.Label();
            this.lblSubHeading = new System.Windows.Forms.Label();
            this.panelDetection = new RoundedPanel();
            this.lblDetectionTitle = new System.Windows.Forms.Label();
            this.chkBankAllocationEnabled = new System.Windows.Forms.CheckBox();
            this.chkGSTDetectionEnabled = new System.Windows.Forms.CheckBox();
            this.panelLogging = new RoundedPanel();
            this.lblLoggingTitle = new System.Windows.Forms.Label();
            this.chkExceptionLoggingEnabled = new System.Windows.Forms.CheckBox();
            this.lblLogLevel = new System.Windows.Forms.Label();
            this.cmbLogLevel = new System.Windows.Forms.ComboBox();
            this.btnViewExceptionLog = new System.Windows.Forms.Button();
            this.panelMappingFolder = new RoundedPanel();
            this.lblMappingFolderTitle = new System.Windows.Forms.Label();
            this.lblMappingFolderHint = new System.Windows.Forms.Label();
            this.txtMappingFolderPath = new System.Windows.Forms.TextBox();
            this.btnBrowseMappingFolder = new System.Windows.Forms.Button();
            this.panelPassword = new RoundedPanel();
            this.lblPasswordTitle = new System.Windows.Forms.Label();
            this.lblPasswordStatus = new System.Windows.Forms.Label();
            this.btnSetPassword = new System.Windows.Forms.Button();
            this.btnTurnOffPassword = new System.Windows.Forms.Button();
            this.btnResetDefaults = new System.Windows.Forms.Button();
            this.btnInstallPrerequisites = new System.Windows.Forms.Button();
            this.btnSubmit = new PrimaryButton();
            this.panelDetection.SuspendLayout();
            this.panelLogging.SuspendLayout();
            this.panelMappingFolder.SuspendLayout();
            this.panelPassword.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMainHeading
            // 
            this.lblMainHeading.AutoSize = true;
            this.lblMainHeading.Font = new System.Drawing.Font("Segoe UI", 16.2F, System.Drawing.FontStyle.Bold);
            this.lblMainHeading.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblMainHeading.Location = new System.Drawing.Point(20, 10);
            this.lblMainHeading.Name = "lblMainHeading";
            this.lblMainHeading.Size = new System.Drawing.Size(100, 30);
            this.lblMainHeading.TabIndex = 0;
            this.lblMainHeading.Text = "Settings";
            // 
            // lblSubHeading
            // 
            this.lblSubHeading.AutoSize = true;
            this.lblSubHeading.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblSubHeading.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblSubHeading.Location = new System.Drawing.Point(22, 44);
            this.lblSubHeading.Name = "lblSubHeading";
            this.lblSubHeading.Size = new System.Drawing.Size(300, 19);
            this.lblSubHeading.TabIndex = 1;
            this.lblSubHeading.Text = "Configure application settings and preferences.";
            // 
            // panelDetection
            // 
            this.panelDetection.BackColor = System.Drawing.Color.White;
            this.panelDetection.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.panelDetection.CornerBackColor = System.Drawing.Color.FromArgb(240, 248, 255);
            this.panelDetection.CornerRadius = 8;
            this.panelDetection.Controls.Add(this.lblDetectionTitle);
            this.panelDetection.Controls.Add(this.chkBankAllocationEnabled);
            this.panelDetection.Controls.Add(this.chkGSTDetectionEnabled);
            this.panelDetection.Location = new System.Drawing.Point(20, 76);
            this.panelDetection.Name = "panelDetection";
            this.panelDetection.Size = new System.Drawing.Size(600, 70);
            this.panelDetection.TabIndex = 2;
            // 
            // lblDetectionTitle
            // 
            this.lblDetectionTitle.AutoSize = true;
            this.lblDetectionTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblDetectionTitle.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblDetectionTitle.Location = new System.Drawing.Point(16, 8);
            this.lblDetectionTitle.Name = "lblDetectionTitle";
            this.lblDetectionTitle.Size = new System.Drawing.Size(80, 21);
            this.lblDetectionTitle.TabIndex = 0;
            this.lblDetectionTitle.Text = "Detection";
            // 
            // chkBankAllocationEnabled
            // 
            this.chkBankAllocationEnabled.AutoSize = true;
            this.chkBankAllocationEnabled.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.chkBankAllocationEnabled.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.chkBankAllocationEnabled.Location = new System.Drawing.Point(18, 36);
            this.chkBankAllocationEnabled.Name = "chkBankAllocationEnabled";
            this.chkBankAllocationEnabled.Size = new System.Drawing.Size(160, 23);
            this.chkBankAllocationEnabled.TabIndex = 1;
            this.chkBankAllocationEnabled.Text = "Include bank allocation";
            this.chkBankAllocationEnabled.UseVisualStyleBackColor = true;
            // 
            // chkGSTDetectionEnabled
            // 
            this.chkGSTDetectionEnabled.AutoSize = true;
            this.chkGSTDetectionEnabled.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.chkGSTDetectionEnabled.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.chkGSTDetectionEnabled.Location = new System.Drawing.Point(250, 36);
            this.chkGSTDetectionEnabled.Name = "chkGSTDetectionEnabled";
            this.chkGSTDetectionEnabled.Size = new System.Drawing.Size(230, 23);
            this.chkGSTDetectionEnabled.TabIndex = 2;
            this.chkGSTDetectionEnabled.Text = "Detect ledgers from GST number";
            this.chkGSTDetectionEnabled.UseVisualStyleBackColor = true;
            // 
            // panelLogging
            // 
            this.panelLogging.BackColor = System.Drawing.Color.White;
            this.panelLogging.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.panelLogging.CornerBackColor = System.Drawing.Color.FromArgb(240, 248, 255);
            this.panelLogging.CornerRadius = 8;
            this.panelLogging.Controls.Add(this.lblLoggingTitle);
            this.panelLogging.Controls.Add(this.chkExceptionLoggingEnabled);
            this.panelLogging.Controls.Add(this.lblLogLevel);
            this.panelLogging.Controls.Add(this.cmbLogLevel);
            this.panelLogging.Controls.Add(this.btnViewExceptionLog);
            this.panelLogging.Location = new System.Drawing.Point(20, 156);
            this.panelLogging.Name = "panelLogging";
            this.panelLogging.Size = new System.Drawing.Size(600, 70);
            this.panelLogging.TabIndex = 3;
            // 
            // lblLoggingTitle
            // 
            this.lblLoggingTitle.AutoSize = true;
            this.lblLoggingTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblLoggingTitle.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblLoggingTitle.Location = new System.Drawing.Point(16, 8);
            this.lblLoggingTitle.Name = "lblLoggingTitle";
            this.lblLoggingTitle.Size = new System.Drawing.Size(70, 21);
            this.lblLoggingTitle.TabIndex = 0;
            this.lblLoggingTitle.Text = "Logging";
            // 
            // chkExceptionLoggingEnabled
            // 
            this.chkExceptionLoggingEnabled.AutoSize = true;
            this.chkExceptionLoggingEnabled.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.chkExceptionLoggingEnabled.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.chkExceptionLoggingEnabled.Location = new System.Drawing.Point(18, 36);
            this.chkExceptionLoggingEnabled.Name = "chkExceptionLoggingEnabled";
            this.chkExceptionLoggingEnabled.Size = new System.Drawing.Size(170, 23);
            this.chkExceptionLoggingEnabled.TabIndex = 1;
            this.chkExceptionLoggingEnabled.Text = "Log exceptions to a file";
            this.chkExceptionLoggingEnabled.UseVisualStyleBackColor = true;
            // 
            // lblLogLevel
            // 
            this.lblLogLevel.AutoSize = true;
            this.lblLogLevel.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblLogLevel.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblLogLevel.Location = new System.Drawing.Point(250, 38);
            this.lblLogLevel.Name = "lblLogLevel";
            this.lblLogLevel.Size = new System.Drawing.Size(62, 19);
            this.lblLogLevel.TabIndex = 2;
            this.lblLogLevel.Text = "Log level";
            // 
            // cmbLogLevel
            // 
            this.cmbLogLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLogLevel.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.cmbLogLevel.FormattingEnabled = true;
            this.cmbLogLevel.Items.AddRange(new object[] {
            "Debug",
            "Info",
            "Warning",
            "Error",
            "Critical"});
            this.cmbLogLevel.Location = new System.Drawing.Point(322, 34);
            this.cmbLogLevel.Name = "cmbLogLevel";
            this.cmbLogLevel.Size = new System.Drawing.Size(110, 27);
            this.cmbLogLevel.TabIndex = 3;
            // 
            // btnViewExceptionLog
            // 
            this.btnViewExceptionLog.BackColor = System.Drawing.Color.White;
            this.btnViewExceptionLog.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnViewExceptionLog.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnViewExceptionLog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnViewExceptionLog.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnViewExceptionLog.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnViewExceptionLog.Location = new System.Drawing.Point(454, 33);
            this.btnViewExceptionLog.Name = "btnViewExceptionLog";
            this.btnViewExceptionLog.Size = new System.Drawing.Size(130, 30);
            this.btnViewExceptionLog.TabIndex = 4;
            this.btnViewExceptionLog.Text = "View log";
            this.btnViewExceptionLog.UseVisualStyleBackColor = false;
            // 
            // panelMappingFolder
            // 
            this.panelMappingFolder.BackColor = System.Drawing.Color.White;
            this.panelMappingFolder.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.panelMappingFolder.CornerBackColor = System.Drawing.Color.FromArgb(240, 248, 255);
            this.panelMappingFolder.CornerRadius = 8;
            this.panelMappingFolder.Controls.Add(this.lblMappingFolderTitle);
            this.panelMappingFolder.Controls.Add(this.lblMappingFolderHint);
            this.panelMappingFolder.Controls.Add(this.txtMappingFolderPath);
            this.panelMappingFolder.Controls.Add(this.btnBrowseMappingFolder);
            this.panelMappingFolder.Location = new System.Drawing.Point(20, 236);
            this.panelMappingFolder.Name = "panelMappingFolder";
            this.panelMappingFolder.Size = new System.Drawing.Size(600, 100);
            this.panelMappingFolder.TabIndex = 4;
            // 
            // lblMappingFolderTitle
            // 
            this.lblMappingFolderTitle.AutoSize = true;
            this.lblMappingFolderTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblMappingFolderTitle.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblMappingFolderTitle.Location = new System.Drawing.Point(16, 8);
            this.lblMappingFolderTitle.Name = "lblMappingFolderTitle";
            this.lblMappingFolderTitle.Size = new System.Drawing.Size(150, 21);
            this.lblMappingFolderTitle.TabIndex = 0;
            this.lblMappingFolderTitle.Text = "Mapping folder";
            // 
            // lblMappingFolderHint
            // 
            this.lblMappingFolderHint.AutoSize = true;
            this.lblMappingFolderHint.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblMappingFolderHint.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblMappingFolderHint.Location = new System.Drawing.Point(18, 31);
            this.lblMappingFolderHint.Name = "lblMappingFolderHint";
            this.lblMappingFolderHint.Size = new System.Drawing.Size(300, 15);
            this.lblMappingFolderHint.TabIndex = 1;
            this.lblMappingFolderHint.Text = "Internal use only. Please do not change this path.";
            // 
            // txtMappingFolderPath
            // 
            this.txtMappingFolderPath.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.txtMappingFolderPath.Location = new System.Drawing.Point(18, 58);
            this.txtMappingFolderPath.MaxLength = 500;
            this.txtMappingFolderPath.Name = "txtMappingFolderPath";
            this.txtMappingFolderPath.ReadOnly = true;
            this.txtMappingFolderPath.Size = new System.Drawing.Size(414, 26);
            this.txtMappingFolderPath.TabIndex = 2;
            // 
            // btnBrowseMappingFolder
            // 
            this.btnBrowseMappingFolder.BackColor = System.Drawing.Color.White;
            this.btnBrowseMappingFolder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBrowseMappingFolder.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnBrowseMappingFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseMappingFolder.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnBrowseMappingFolder.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnBrowseMappingFolder.Location = new System.Drawing.Point(454, 56);
            this.btnBrowseMappingFolder.Name = "btnBrowseMappingFolder";
            this.btnBrowseMappingFolder.Size = new System.Drawing.Size(130, 30);
            this.btnBrowseMappingFolder.TabIndex = 3;
            this.btnBrowseMappingFolder.Text = "Browse...";
            this.btnBrowseMappingFolder.UseVisualStyleBackColor = false;
            this.btnBrowseMappingFolder.Click += new System.EventHandler(this.BtnBrowseMappingFolder_Click);
            // 
            // panelPassword
            // 
            this.panelPassword.BackColor = System.Drawing.Color.White;
            this.panelPassword.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.panelPassword.CornerBackColor = System.Drawing.Color.FromArgb(240, 248, 255);
            this.panelPassword.CornerRadius = 8;
            this.panelPassword.Controls.Add(this.lblPasswordTitle);
            this.panelPassword.Controls.Add(this.lblPasswordStatus);
            this.panelPassword.Controls.Add(this.btnSetPassword);
            this.panelPassword.Controls.Add(this.btnTurnOffPassword);
            this.panelPassword.Location = new System.Drawing.Point(20, 346);
            this.panelPassword.Name = "panelPassword";
            this.panelPassword.Size = new System.Drawing.Size(600, 70);
            this.panelPassword.TabIndex = 5;
            // 
            // lblPasswordTitle
            // 
            this.lblPasswordTitle.AutoSize = true;
            this.lblPasswordTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblPasswordTitle.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblPasswordTitle.Location = new System.Drawing.Point(16, 8);
            this.lblPasswordTitle.Name = "lblPasswordTitle";
            this.lblPasswordTitle.Size = new System.Drawing.Size(110, 21);
            this.lblPasswordTitle.TabIndex = 0;
            this.lblPasswordTitle.Text = "App password";
            // 
            // lblPasswordStatus
            // 
            this.lblPasswordStatus.AutoSize = true;
            this.lblPasswordStatus.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblPasswordStatus.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblPasswordStatus.Location = new System.Drawing.Point(18, 38);
            this.lblPasswordStatus.Name = "lblPasswordStatus";
            this.lblPasswordStatus.Size = new System.Drawing.Size(250, 15);
            this.lblPasswordStatus.TabIndex = 1;
            // 
            // btnSetPassword
            // 
            this.btnSetPassword.BackColor = System.Drawing.Color.White;
            this.btnSetPassword.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSetPassword.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnSetPassword.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSetPassword.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnSetPassword.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnSetPassword.Location = new System.Drawing.Point(434, 20);
            this.btnSetPassword.Name = "btnSetPassword";
            this.btnSetPassword.Size = new System.Drawing.Size(150, 30);
            this.btnSetPassword.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnSetPassword.TabIndex = 2;
            this.btnSetPassword.Text = "Set password";
            this.btnSetPassword.UseVisualStyleBackColor = false;
            this.btnSetPassword.Click += new System.EventHandler(this.BtnSetPassword_Click);
            // 
            // btnTurnOffPassword
            // 
            this.btnTurnOffPassword.BackColor = System.Drawing.Color.White;
            this.btnTurnOffPassword.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnTurnOffPassword.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(220, 53, 69);
            this.btnTurnOffPassword.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTurnOffPassword.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnTurnOffPassword.ForeColor = System.Drawing.Color.FromArgb(220, 53, 69);
            this.btnTurnOffPassword.Location = new System.Drawing.Point(334, 20);
            this.btnTurnOffPassword.Name = "btnTurnOffPassword";
            this.btnTurnOffPassword.Size = new System.Drawing.Size(90, 30);
            this.btnTurnOffPassword.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnTurnOffPassword.TabIndex = 3;
            this.btnTurnOffPassword.Text = "Turn off";
            this.btnTurnOffPassword.UseVisualStyleBackColor = false;
            this.btnTurnOffPassword.Click += new System.EventHandler(this.BtnTurnOffPassword_Click);
            // 
            // btnResetDefaults
            // 
            this.btnResetDefaults.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnResetDefaults.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnResetDefaults.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnResetDefaults.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnResetDefaults.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnResetDefaults.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnResetDefaults.Location = new System.Drawing.Point(20, 434);
            this.btnResetDefaults.Name = "btnResetDefaults";
            this.btnResetDefaults.Size = new System.Drawing.Size(130, 36);
            this.btnResetDefaults.TabIndex = 6;
            this.btnResetDefaults.Text = "Reset to defaults";
            this.btnResetDefaults.UseVisualStyleBackColor = false;
            // 
            // btnInstallPrerequisites
            // 
            this.btnInstallPrerequisites.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnInstallPrerequisites.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnInstallPrerequisites.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnInstallPrerequisites.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInstallPrerequisites.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnInstallPrerequisites.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnInstallPrerequisites.Location = new System.Drawing.Point(160, 434);
            this.btnInstallPrerequisites.Name = "btnInstallPrerequisites";
            this.btnInstallPrerequisites.Size = new System.Drawing.Size(150, 36);
            this.btnInstallPrerequisites.TabIndex = 7;
            this.btnInstallPrerequisites.Text = "Install prerequisites";
            this.btnInstallPrerequisites.UseVisualStyleBackColor = false;
            this.btnInstallPrerequisites.Click += new System.EventHandler(this.BtnInstallPrerequisites_Click);
            // 
            // btnSubmit
            // 
            this.btnSubmit.Location = new System.Drawing.Point(474, 434);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(146, 36);
            this.btnSubmit.TabIndex = 8;
            this.btnSubmit.Text = "Save settings";
            this.btnSubmit.Click += new System.EventHandler(this.BtnSubmit_Click);
            // 
            // frmSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(240, 248, 255);
            this.ClientSize = new System.Drawing.Size(640, 490);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.btnInstallPrerequisites);
            this.Controls.Add(this.btnResetDefaults);
            this.Controls.Add(this.panelPassword);
            this.Controls.Add(this.panelMappingFolder);
            this.Controls.Add(this.panelLogging);
            this.Controls.Add(this.panelDetection);
            this.Controls.Add(this.lblSubHeading);
            this.Controls.Add(this.lblMainHeading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Application Settings";
            this.Load += new System.EventHandler(this.FrmSettings_Load);
            this.panelDetection.ResumeLayout(false);
            this.panelDetection.PerformLayout();
            this.panelLogging.ResumeLayout(false);
            this.panelLogging.PerformLayout();
            this.panelMappingFolder.ResumeLayout(false);
            this.panelMappingFolder.PerformLayout();
            this.panelPassword.ResumeLayout(false);
            this.panelPassword.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
