/*
 * Dialog that shows whether a framework version was detected and lets the user install it through
 * FrameworkInstallationManager, open a manual download, or close. Progress arrives through the
 * manager's ProgressChanged event, which may be raised off the UI thread. The final result comes
 * both from that event and from the awaited install call. HandleInstallationResult maps each
 * result to one of three button layouts. The installationCompleted flag, set on either path,
 * decides whether closing asks for confirmation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Form for handling .NET Framework installation
    /// </summary>
    public class frmFrameworkInstaller : BaseForm
    {
        private System.ComponentModel.IContainer components;
        private Panel panelMain;
        private Label lblHeader;
        private Panel panelFrameworkInfo;
        private Label lblCurrentVersion;
        private Label lblRequiredVersion;
        private Label lblDescription;
        private Panel panelProgress;
        private ProgressBar progressBar;
        private Label lblProgressStatus;
        private Panel panelButtons;
        private PrimaryButton btnInstall;
        private Button btnManual;
        private Button btnClose;
        
        /// <summary>
        /// Created in the constructor and cleaned up in OnFormClosed. Its events drive the progress
        /// bar and status label.
        /// </summary>
        private FrameworkInstallationManager installationManager;
        /// <summary>
        /// This flag becomes true for any completed result, failures included. After a
        /// NetworkError, for example, Close no longer prompts.
        /// </summary>
        private bool installationCompleted = false;
        private InstallationResult installationResult;
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="frameworkInfo">Framework version information</param>
        public frmFrameworkInstaller(FrameworkVersionInfo frameworkInfo)
        {
            InitializeComponent();
            InitializeFormData(frameworkInfo);
            // The subscription follows InitializeComponent, so the handler only ever touches
            // controls that already exist.
            this.installationManager = new FrameworkInstallationManager(false);
            this.installationManager.ProgressChanged += InstallationManager_ProgressChanged;
        }
        
        /// <summary>
        /// Dispose method for cleanup
        /// </summary>
        /// <param name="disposing">Disposing flag</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// </summary>
        private void InitializeComponent()
        {
            this.panelMain = new System.Windows.Forms.Panel();
            this.lblHeader = new System.Windows.Forms.Label();
            this.panelFrameworkInfo = new System.Windows.Forms.Panel();
            this.lblCurrentVersion = new System.Windows.Forms.Label();
            this.lblRequiredVersion = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.panelProgress = new System.Windows.Forms.Panel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblProgressStatus = new System.Windows.Forms.Label();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btnInstall = new PrimaryButton();
            this.btnManual = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            
            this.panelMain.SuspendLayout();
            this.panelFrameworkInfo.SuspendLayout();
            this.panelProgress.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.Color.White;
            this.panelMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelMain.Location = new System.Drawing.Point(20, 20);
            this.panelMain.Name = "panelMain";
            this.panelMain.Padding = new System.Windows.Forms.Padding(20, 18, 20, 18);
            this.panelMain.Size = new System.Drawing.Size(560, 410);
            this.panelMain.TabIndex = 0;
            this.panelMain.Controls.Add(this.lblHeader);
            this.panelMain.Controls.Add(this.panelFrameworkInfo);
            this.panelMain.Controls.Add(this.panelProgress);
            this.panelMain.Controls.Add(this.panelButtons);
            
            // 
            // lblHeader
            // 
            this.lblHeader.Font = new System.Drawing.Font("Segoe UI", 16.2F, System.Drawing.FontStyle.Bold);
            this.lblHeader.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblHeader.Location = new System.Drawing.Point(20, 20);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(520, 35);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = ".NET Framework Installation Required";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            
            // 
            // panelFrameworkInfo
            // 
            this.panelFrameworkInfo.Location = new System.Drawing.Point(20, 70);
            this.panelFrameworkInfo.Name = "panelFrameworkInfo";
            this.panelFrameworkInfo.Size = new System.Drawing.Size(520, 120);
            this.panelFrameworkInfo.TabIndex = 1;
            this.panelFrameworkInfo.Controls.Add(this.lblCurrentVersion);
            this.panelFrameworkInfo.Controls.Add(this.lblRequiredVersion);
            this.panelFrameworkInfo.Controls.Add(this.lblDescription);
            
            // 
            // lblCurrentVersion
            // 
            this.lblCurrentVersion.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblCurrentVersion.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblCurrentVersion.Location = new System.Drawing.Point(0, 10);
            this.lblCurrentVersion.Name = "lblCurrentVersion";
            this.lblCurrentVersion.Size = new System.Drawing.Size(520, 25);
            this.lblCurrentVersion.TabIndex = 0;
            this.lblCurrentVersion.Text = "Current Version: Not detected";
            
            // 
            // lblRequiredVersion
            // 
            this.lblRequiredVersion.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblRequiredVersion.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblRequiredVersion.Location = new System.Drawing.Point(0, 40);
            this.lblRequiredVersion.Name = "lblRequiredVersion";
            this.lblRequiredVersion.Size = new System.Drawing.Size(520, 25);
            this.lblRequiredVersion.TabIndex = 1;
            this.lblRequiredVersion.Text = "Required Version: .NET Framework 4.5 or later";
            
            // 
            // lblDescription
            // 
            this.lblDescription.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblDescription.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblDescription.Location = new System.Drawing.Point(0, 75);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(520, 40);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "This application requires .NET Framework 4.5 or later to run properly. Would you li" +
    "ke to download and install it now?";
            
            // 
            // panelProgress
            // 
            this.panelProgress.Location = new System.Drawing.Point(20, 200);
            this.panelProgress.Name = "panelProgress";
            this.panelProgress.Size = new System.Drawing.Size(520, 100);
            this.panelProgress.TabIndex = 2;
            this.panelProgress.Visible = false;
            this.panelProgress.Controls.Add(this.progressBar);
            this.panelProgress.Controls.Add(this.lblProgressStatus);
            
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(0, 20);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(520, 25);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar.TabIndex = 0;
            
            // 
            // lblProgressStatus
            // 
            this.lblProgressStatus.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblProgressStatus.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblProgressStatus.Location = new System.Drawing.Point(0, 55);
            this.lblProgressStatus.Name = "lblProgressStatus";
            this.lblProgressStatus.Size = new System.Drawing.Size(520, 25);
            this.lblProgressStatus.TabIndex = 1;
            this.lblProgressStatus.Text = "Preparing installation...";
            this.lblProgressStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            
            // 
            // panelButtons
            // 
            this.panelButtons.Location = new System.Drawing.Point(20, 320);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(520, 70);
            this.panelButtons.TabIndex = 3;
            this.panelButtons.Controls.Add(this.btnInstall);
            this.panelButtons.Controls.Add(this.btnManual);
            this.panelButtons.Controls.Add(this.btnClose);
            
            // 
            // btnInstall
            // 
            this.btnInstall.Location = new System.Drawing.Point(6, 10);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(150, 36);
            this.btnInstall.TabIndex = 0;
            this.btnInstall.Text = "Install Now";
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            
            // 
            // btnManual
            // 
            this.btnManual.BackColor = System.Drawing.Color.FromArgb(158, 158, 158);
            this.btnManual.FlatAppearance.BorderSize = 0;
            this.btnManual.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnManual.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.btnManual.ForeColor = System.Drawing.Color.White;
            this.btnManual.Location = new System.Drawing.Point(162, 10);
            this.btnManual.Name = "btnManual";
            this.btnManual.Size = new System.Drawing.Size(244, 36);
            this.btnManual.TabIndex = 1;
            this.btnManual.Text = "Manual Download";
            this.btnManual.UseVisualStyleBackColor = false;
            this.btnManual.Click += new System.EventHandler(this.btnManual_Click);
            
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.Location = new System.Drawing.Point(412, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 36);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            
            // 
            // frmFrameworkInstaller
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(240, 248, 255);
            this.ClientSize = new System.Drawing.Size(600, 450);
            this.Controls.Add(this.panelMain);
            this.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFrameworkInstaller";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Framework Installation Required - Excel To Tally";
            this.Load += new System.EventHandler(this.frmFrameworkInstaller_Load);
            
            this.panelMain.ResumeLayout(false);
            this.panelFrameworkInfo.ResumeLayout(false);
            this.panelProgress.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        
        #endregion
        
        #region Private Methods
        
        /// <summary>
        /// Initialize form data
        /// </summary>
        /// <param name="frameworkInfo">Framework version information</param>
        private void InitializeFormData(FrameworkVersionInfo frameworkInfo)
        {
            // A detected version is shown in amber and a missing one in red. The required-version
            // label keeps its designer text.
            if (frameworkInfo.IsInstalled)
            {
                lblCurrentVersion.Text = "Current Version: " + frameworkInfo.InstalledVersion;
                lblCurrentVersion.ForeColor = Color.FromArgb(255, 152, 0); // Warning color
            }
            else
            {
                lblCurrentVersion.Text = "Current Version: Not detected";
                lblCurrentVersion.ForeColor = Color.FromArgb(220, 53, 69); // Error color
            }
        }
        
        /// <summary>
        /// Install button click event handler
        /// </summary>
        private async void btnInstall_Click(object sender, EventArgs e)
        {
            try
            {
                // Show progress panel
                panelProgress.Visible = true;
                // The Close button only changes its caption to "Cancel". Clicking it still runs
                // btnClose_Click, which asks before closing.
                btnInstall.Enabled = false;
                btnManual.Enabled = false;
                btnClose.Text = "Cancel";
                
                // Start installation
                installationResult = await installationManager.InstallFrameworkAsync();
                installationCompleted = true;
                
                // Handle result
                HandleInstallationResult(installationResult);
            }
            catch (Exception ex)
            {
                // After an exception the buttons are re-enabled, but the progress panel stays
                // visible.
                ErrorHandler.HandleError(ex, "Installation process failed", ErrorType.None);
                
                // Reset UI
                ResetUIAfterError();
            }
        }
        
        /// <summary>
        /// Manual download button click event handler
        /// </summary>
        private void btnManual_Click(object sender, EventArgs e)
        {
            try
            {
                // Open Microsoft's download link for .NET Framework
                ProcessManager.StartProcess("https://download.microsoft.com/download/b/a/4/ba4a7e71-2906-4b2d-a0e1-80cf16844f5f/dotNetFx45_Full_setup.exe");
                
                // Show message
                DialogService.ShowInfo("Please download and install .NET Framework 4.5 from the opened webpage, then restart this application.");
                
                // Close this form
                this.Close();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "Failed to open download page", ErrorType.None);
            }
        }
        
        /// <summary>
        /// Close button click event handler
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // A prompt appears only while no result has arrived. Answering No keeps the form open.
            if (!installationCompleted)
            {
                var result = DialogService.ShowQuestion("Are you sure you want to close without installing the required framework?");
                if (result == DialogResult.No)
                    return;
            }
            
            this.Close();
        }
        
        /// <summary>
        /// Installation progress handler
        /// </summary>
        private void InstallationManager_ProgressChanged(object sender, InstallationProgressEventArgs e)
        {
            // Events that arrive after disposal or before the window handle exists are ignored,
            // because marshalling to the UI thread needs a handle.
            if (this.IsDisposed || !this.IsHandleCreated)
                return;

            // From a worker thread the method re-enters itself on the UI thread and passes the
            // same guards again. The percentage is then clamped, because ProgressBar.Value throws
            // outside its default 0–100 range: 120 becomes 100 and -5 becomes 0.
            if (this.InvokeRequired)
            {
                this.SafeInvoke(() => InstallationManager_ProgressChanged(sender, e));
                return;
            }
            
            // Update progress bar
            progressBar.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
            
            // Update status message
            lblProgressStatus.Text = e.StatusMessage;
            
            // If completed, update UI accordingly
            if (e.IsCompleted)
            {
                // Completion can be reported here as well as through the awaited call in
                // btnInstall_Click, so HandleInstallationResult may run twice for one install.
                installationCompleted = true;
                HandleInstallationResult(e.Result);
            }
        }
        
        /// <summary>
        /// Handle installation result
        /// </summary>
        /// <param name="result">Installation result</param>
        private void HandleInstallationResult(InstallationResult result)
        {
            // Success and AlreadyInstalled lead to the restart layout. Cancelled and
            // PermissionDenied restore the initial buttons. NetworkError and any other value lead
            // to the Retry layout.
            switch (result)
            {
                case InstallationResult.Success:
                    lblProgressStatus.Text = "Installation completed successfully!";
                    lblProgressStatus.ForeColor = Color.FromArgb(40, 167, 69); // Success color
                    ShowInstallationCompleteUI();
                    break;
                    
                case InstallationResult.AlreadyInstalled:
                    lblProgressStatus.Text = "Framework is already installed";
                    lblProgressStatus.ForeColor = Color.FromArgb(40, 167, 69); // Success color
                    ShowInstallationCompleteUI();
                    break;
                    
                case InstallationResult.Cancelled:
                    lblProgressStatus.Text = "Installation was cancelled";
                    lblProgressStatus.ForeColor = Color.FromArgb(255, 152, 0); // Warning color
                    ResetUIAfterError();
                    break;
                    
                case InstallationResult.NetworkError:
                    lblProgressStatus.Text = "Network error during download";
                    lblProgressStatus.ForeColor = Color.FromArgb(220, 53, 69); // Error color
                    ShowErrorUI();
                    break;
                    
                case InstallationResult.PermissionDenied:
                    lblProgressStatus.Text = "Administrator privileges required";
                    lblProgressStatus.ForeColor = Color.FromArgb(220, 53, 69); // Error color
                    ResetUIAfterError();
                    break;
                    
                default:
                    lblProgressStatus.Text = "Installation failed";
                    lblProgressStatus.ForeColor = Color.FromArgb(220, 53, 69); // Error color
                    ShowErrorUI();
                    break;
            }
        }
        
        /// <summary>
        /// Show UI for successful installation
        /// </summary>
        private void ShowInstallationCompleteUI()
        {
            btnInstall.Text = "Restart Application";
            btnInstall.BackColor = Color.FromArgb(33, 150, 243); // Info blue
            btnInstall.Enabled = true;
            // Every handler is removed before BtnRestart_Click is added, so the button ends up
            // with exactly one handler even if this method runs twice. Without this, a click would
            // both reinstall and restart.
            btnInstall.Click -= btnInstall_Click;
            btnInstall.Click -= BtnRestart_Click;
            btnInstall.Click += BtnRestart_Click;
            
            btnClose.Text = "Close";
            // Only the manual option is hidden. Close stays available.
            btnManual.Visible = false;
        }
        
        /// <summary>
        /// Show UI for error scenarios
        /// </summary>
        private void ShowErrorUI()
        {
            // btnInstall_Click is still attached, so Retry starts a new install. The background
            // color is left as it is.
            btnInstall.Text = "Retry";
            btnInstall.Enabled = true;
            
            btnManual.Text = "Manual Install";
            btnManual.Enabled = true;
            
            btnClose.Text = "Close";
        }
        
        /// <summary>
        /// Reset UI after error or cancellation
        /// </summary>
        private void ResetUIAfterError()
        {
            btnInstall.Text = "Install Now";
            // This undoes any blue set by the success layout, and the captions match the
            // designer's originals.
            btnInstall.BackColor = PrimaryButton.PrimaryGreen;
            btnInstall.Enabled = true;
            
            btnManual.Text = "Manual Download";
            btnManual.Enabled = true;
            
            btnClose.Text = "Close";
        }
        
        /// <summary>
        /// Restart button click handler
        /// </summary>
        private void BtnRestart_Click(object sender, EventArgs e)
        {
            try
            {
                // A restart failure is passed to ErrorHandler and the form stays open.
                ProcessManager.RestartApplication();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "Failed to restart application", ErrorType.None);
            }
        }
        
        /// <summary>
        /// Form load event handler
        /// </summary>
        private void frmFrameworkInstaller_Load(object sender, EventArgs e)
        {
            // Set application icon
            this.Icon = Properties.Resources.icon;
        }
        
        /// <summary>
        /// Form closed event handler
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Runs on every close, whichever button or path closed the form.
            installationManager?.CleanupInstaller();
            base.OnFormClosed(e);
        }
        
        #endregion
    }
}
