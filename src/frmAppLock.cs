/*
 * Modal lock screen that asks for the app password and offers a reset-code path, closing with
 * DialogResult.OK when either one succeeds. Both paths go through AppPasswordManager.
 * RefreshCooldownState, driven by a one-second timer, keeps the Unlock button and the error label
 * in step with the stored cooldown. The challenge made by the Forgot password link is held in
 * currentChallenge until Reset checks the entered code against it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class frmAppLock : BaseForm
    {
        private string currentChallenge;
        /// <summary>
        /// Set while lblError shows the cooldown text, so only that text is cleared when the wait
        /// ends and other messages stay.
        /// </summary>
        private bool isCooldownActive;

        private IContainer components;
        private FlowLayoutPanel flowContent;
        private Label lblHeading;
        private Label lblSubHeading;
        private TextBox txtPassword;
        private CheckBox chkShowPassword;
        private Label lblError;
        private FlowLayoutPanel flowActions;
        private PrimaryButton btnUnlock;
        private LinkLabel lnkForgotPassword;
        private RoundedFlowPanel panelRecovery;
        private Label lblRecoveryTitle;
        private Label lblRecoveryHelp;
        private Label lblClientIdCaption;
        private Label lblClientIdValue;
        private Label lblChallengeCaption;
        private Label lblChallengeValue;
        private FlowLayoutPanel flowResetRow;
        private TextBox txtResetCode;
        private PrimaryButton btnReset;
        private Label lblRecoveryError;
        private Timer tmrCooldown;

        /// <summary>
        /// Opts out of closing on Escape, so the lock screen cannot simply be dismissed.
        /// </summary>
        protected override bool CloseOnEscape
        {
            get { return false; }
        }

        public frmAppLock()
        {
            InitializeComponent();
            TurnOverMode.ApplyToForm(this);
            panelRecovery.Visible = false;
        }

        private void frmAppLock_Load(object sender, EventArgs e)
        {
            ActiveControl = txtPassword;
            // Checks the cooldown at once, so a wait already stored in settings disables Unlock as
            // soon as the form opens.
            RefreshCooldownState();
        }

        private void btnUnlock_Click(object sender, EventArgs e)
        {
            if (AppPasswordManager.TryUnlock(txtPassword.Text))
            {
                DialogResult = DialogResult.OK;
                return;
            }

            txtPassword.Clear();
            txtPassword.Focus();
            ShowIncorrectPasswordMessage();
        }

        private void chkShowPassword_CheckedChanged(object sender, EventArgs e)
        {
            txtPassword.UseSystemPasswordChar = !chkShowPassword.Checked;
        }

        /// <summary>
        /// Each click makes a new challenge, so a code issued for an earlier challenge no longer
        /// matches.
        /// </summary>
        private void lnkForgotPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            currentChallenge = AppPasswordManager.CreateChallenge();
            lblChallengeValue.Text = AppPasswordManager.FormatChallenge(currentChallenge);
            lblClientIdValue.Text = AppInfo.LicenseInfo.ClientID;
            lblRecoveryError.Text = string.Empty;
            txtResetCode.Clear();

            panelRecovery.Visible = true;
            txtResetCode.Focus();
        }

        /// <summary>
        /// Only btnUnlock is disabled during a cooldown. A reset tried during the wait is refused
        /// by TryResetWithCode and shows the seconds left.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            if (!AppPasswordManager.TryResetWithCode(currentChallenge, txtResetCode.Text))
            {
                TimeSpan cooldown = AppPasswordManager.GetRemainingCooldown();
                lblRecoveryError.Text = cooldown > TimeSpan.Zero
                    ? string.Format("Too many attempts. Try again in {0} seconds.", (int)Math.Ceiling(cooldown.TotalSeconds))
                    : "This reset code is not valid for this PC.";
                RefreshCooldownState();
                txtResetCode.Focus();
                return;
            }

            DialogService.ShowInfo("The password has been removed. You can set a new one from Settings.");
            DialogResult = DialogResult.OK;
        }

        private void tmrCooldown_Tick(object sender, EventArgs e)
        {
            RefreshCooldownState();
        }

        /// <summary>
        /// If this failure started a cooldown, the wait message wins; otherwise it shows the tries
        /// left, for example 3 after two failures.
        /// </summary>
        private void ShowIncorrectPasswordMessage()
        {
            if (RefreshCooldownState())
            {
                return;
            }

            isCooldownActive = false;
            lblError.Text = string.Format(
                "Incorrect password. Attempts left before a wait: {0}",
                AppPasswordManager.GetRemainingFreeAttempts());
        }

        private bool RefreshCooldownState()
        {
            TimeSpan cooldown = AppPasswordManager.GetRemainingCooldown();
            btnUnlock.Enabled = cooldown == TimeSpan.Zero;

            if (cooldown > TimeSpan.Zero)
            {
                isCooldownActive = true;
                // Seconds are rounded up, so 0.2 s left reads as 1 rather than 0.
                lblError.Text = string.Format("Too many attempts. Try again in {0} seconds.", (int)Math.Ceiling(cooldown.TotalSeconds));
                tmrCooldown.Enabled = true;
            }
            else
            {
                tmrCooldown.Enabled = false;

                if (isCooldownActive)
                {
                    isCooldownActive = false;
                    lblError.Text = string.Empty;
                }
            }

            return cooldown > TimeSpan.Zero;
        }

        /// <summary>
        /// components owns tmrCooldown, so disposing it stops and frees the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton makes Enter trigger Unlock, and the timer is created inside components so
        /// Dispose releases it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.flowContent = new FlowLayoutPanel();
            this.lblHeading = new Label();
            this.lblSubHeading = new Label();
            this.txtPassword = new TextBox();
            this.chkShowPassword = new CheckBox();
            this.lblError = new Label();
            this.flowActions = new FlowLayoutPanel();
            this.btnUnlock = new PrimaryButton();
            this.lnkForgotPassword = new LinkLabel();
            this.panelRecovery = new RoundedFlowPanel();
            this.lblRecoveryTitle = new Label();
            this.lblRecoveryHelp = new Label();
            this.lblClientIdCaption = new Label();
            this.lblClientIdValue = new Label();
            this.lblChallengeCaption = new Label();
            this.lblChallengeValue = new Label();
            this.flowResetRow = new FlowLayoutPanel();
            this.txtResetCode = new TextBox();
            this.btnReset = new PrimaryButton();
            this.lblRecoveryError = new Label();
            this.tmrCooldown = new Timer(this.components);
            this.flowContent.SuspendLayout();
            this.flowActions.SuspendLayout();
            this.panelRecovery.SuspendLayout();
            this.flowResetRow.SuspendLayout();
            this.SuspendLayout();
            //
            // flowContent
            //
            this.flowContent.AutoSize = true;
            this.flowContent.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowContent.Controls.Add(this.lblHeading);
            this.flowContent.Controls.Add(this.lblSubHeading);
            this.flowContent.Controls.Add(this.txtPassword);
            this.flowContent.Controls.Add(this.chkShowPassword);
            this.flowContent.Controls.Add(this.lblError);
            this.flowContent.Controls.Add(this.flowActions);
            this.flowContent.Controls.Add(this.panelRecovery);
            this.flowContent.Dock = DockStyle.Fill;
            this.flowContent.FlowDirection = FlowDirection.TopDown;
            this.flowContent.Name = "flowContent";
            this.flowContent.TabIndex = 0;
            this.flowContent.WrapContents = false;
            //
            // lblHeading
            //
            this.lblHeading.AutoSize = true;
            this.lblHeading.Font = new Font("Segoe UI", 16.2F, FontStyle.Bold);
            this.lblHeading.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblHeading.Margin = new Padding(0);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.TabIndex = 0;
            this.lblHeading.Text = "Enter password";
            //
            // lblSubHeading
            //
            this.lblSubHeading.Font = new Font("Segoe UI", 10.2F);
            this.lblSubHeading.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblSubHeading.Margin = new Padding(2, 0, 0, 10);
            this.lblSubHeading.Name = "lblSubHeading";
            this.lblSubHeading.Size = new Size(340, 22);
            this.lblSubHeading.TabIndex = 1;
            this.lblSubHeading.Text = "Excel To Tally is locked with a password.";
            //
            // txtPassword
            //
            this.txtPassword.Font = new Font("Segoe UI", 10.2F);
            this.txtPassword.Margin = new Padding(0);
            this.txtPassword.MaxLength = 64;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(340, 26);
            this.txtPassword.TabIndex = 2;
            this.txtPassword.UseSystemPasswordChar = true;
            //
            // chkShowPassword
            //
            this.chkShowPassword.AutoSize = true;
            this.chkShowPassword.Font = new Font("Segoe UI", 9F);
            this.chkShowPassword.ForeColor = Color.FromArgb(33, 37, 41);
            this.chkShowPassword.Margin = new Padding(0, 6, 0, 0);
            this.chkShowPassword.Name = "chkShowPassword";
            this.chkShowPassword.TabIndex = 3;
            this.chkShowPassword.Text = "Show password";
            this.chkShowPassword.UseVisualStyleBackColor = true;
            this.chkShowPassword.CheckedChanged += new EventHandler(this.chkShowPassword_CheckedChanged);
            //
            // lblError
            //
            this.lblError.Font = new Font("Segoe UI", 9F);
            this.lblError.ForeColor = Color.FromArgb(220, 53, 69);
            this.lblError.Margin = new Padding(0, 6, 0, 0);
            this.lblError.Name = "lblError";
            this.lblError.Size = new Size(340, 18);
            this.lblError.TabIndex = 4;
            //
            // flowActions
            //
            this.flowActions.AutoSize = true;
            this.flowActions.Controls.Add(this.btnUnlock);
            this.flowActions.Controls.Add(this.lnkForgotPassword);
            this.flowActions.Margin = new Padding(0, 6, 0, 0);
            this.flowActions.Name = "flowActions";
            this.flowActions.Size = new Size(340, 36);
            this.flowActions.TabIndex = 5;
            //
            // btnUnlock
            //
            this.btnUnlock.Margin = new Padding(0, 0, 24, 0);
            this.btnUnlock.Name = "btnUnlock";
            this.btnUnlock.Size = new Size(146, 36);
            this.btnUnlock.TabIndex = 0;
            this.btnUnlock.Text = "Unlock";
            this.btnUnlock.Click += new EventHandler(this.btnUnlock_Click);
            //
            // lnkForgotPassword
            //
            this.lnkForgotPassword.AutoSize = true;
            this.lnkForgotPassword.Font = new Font("Segoe UI", 9.75F);
            this.lnkForgotPassword.LinkColor = Color.FromArgb(33, 150, 243);
            this.lnkForgotPassword.Margin = new Padding(0, 8, 0, 0);
            this.lnkForgotPassword.Name = "lnkForgotPassword";
            this.lnkForgotPassword.TabIndex = 1;
            this.lnkForgotPassword.TabStop = true;
            this.lnkForgotPassword.Text = "Forgot password?";
            this.lnkForgotPassword.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkForgotPassword_LinkClicked);
            //
            // panelRecovery
            //
            this.panelRecovery.AutoSize = true;
            this.panelRecovery.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panelRecovery.BackColor = Color.White;
            this.panelRecovery.BorderColor = Color.FromArgb(221, 221, 221);
            this.panelRecovery.CornerBackColor = Color.FromArgb(240, 248, 255);
            this.panelRecovery.CornerRadius = 8;
            this.panelRecovery.Controls.Add(this.lblRecoveryTitle);
            this.panelRecovery.Controls.Add(this.lblRecoveryHelp);
            this.panelRecovery.Controls.Add(this.lblClientIdCaption);
            this.panelRecovery.Controls.Add(this.lblClientIdValue);
            this.panelRecovery.Controls.Add(this.lblChallengeCaption);
            this.panelRecovery.Controls.Add(this.lblChallengeValue);
            this.panelRecovery.Controls.Add(this.flowResetRow);
            this.panelRecovery.Controls.Add(this.lblRecoveryError);
            this.panelRecovery.FlowDirection = FlowDirection.TopDown;
            this.panelRecovery.Margin = new Padding(0, 16, 0, 0);
            this.panelRecovery.Name = "panelRecovery";
            this.panelRecovery.Padding = new Padding(14, 12, 14, 12);
            this.panelRecovery.TabIndex = 6;
            this.panelRecovery.WrapContents = false;
            //
            // lblRecoveryTitle
            //
            this.lblRecoveryTitle.AutoSize = true;
            this.lblRecoveryTitle.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.lblRecoveryTitle.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblRecoveryTitle.Margin = new Padding(0);
            this.lblRecoveryTitle.Name = "lblRecoveryTitle";
            this.lblRecoveryTitle.TabIndex = 0;
            this.lblRecoveryTitle.Text = "Reset password";
            //
            // lblRecoveryHelp
            //
            this.lblRecoveryHelp.Font = new Font("Segoe UI", 9F);
            this.lblRecoveryHelp.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblRecoveryHelp.Margin = new Padding(0, 2, 0, 6);
            this.lblRecoveryHelp.Name = "lblRecoveryHelp";
            this.lblRecoveryHelp.Size = new Size(310, 32);
            this.lblRecoveryHelp.TabIndex = 1;
            this.lblRecoveryHelp.Text = "Send the Client ID and Challenge to support, then enter the reset code they give you.";
            //
            // lblClientIdCaption
            //
            this.lblClientIdCaption.AutoSize = true;
            this.lblClientIdCaption.Font = new Font("Segoe UI", 9F);
            this.lblClientIdCaption.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblClientIdCaption.Margin = new Padding(0, 4, 0, 0);
            this.lblClientIdCaption.Name = "lblClientIdCaption";
            this.lblClientIdCaption.TabIndex = 2;
            this.lblClientIdCaption.Text = "Client ID";
            //
            // lblClientIdValue
            //
            this.lblClientIdValue.Font = new Font("Segoe UI", 10.2F, FontStyle.Bold);
            this.lblClientIdValue.ForeColor = Color.FromArgb(33, 37, 41);
            this.lblClientIdValue.Margin = new Padding(0);
            this.lblClientIdValue.Name = "lblClientIdValue";
            this.lblClientIdValue.Size = new Size(310, 20);
            this.lblClientIdValue.TabIndex = 3;
            //
            // lblChallengeCaption
            //
            this.lblChallengeCaption.AutoSize = true;
            this.lblChallengeCaption.Font = new Font("Segoe UI", 9F);
            this.lblChallengeCaption.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblChallengeCaption.Margin = new Padding(0, 4, 0, 0);
            this.lblChallengeCaption.Name = "lblChallengeCaption";
            this.lblChallengeCaption.TabIndex = 4;
            this.lblChallengeCaption.Text = "Challenge";
            //
            // lblChallengeValue
            //
            this.lblChallengeValue.Font = new Font("Consolas", 12F, FontStyle.Bold);
            this.lblChallengeValue.ForeColor = Color.FromArgb(33, 150, 243);
            this.lblChallengeValue.Margin = new Padding(0);
            this.lblChallengeValue.Name = "lblChallengeValue";
            this.lblChallengeValue.Size = new Size(310, 22);
            this.lblChallengeValue.TabIndex = 5;
            //
            // flowResetRow
            //
            this.flowResetRow.AutoSize = true;
            this.flowResetRow.Controls.Add(this.txtResetCode);
            this.flowResetRow.Controls.Add(this.btnReset);
            this.flowResetRow.Margin = new Padding(0, 8, 0, 0);
            this.flowResetRow.Name = "flowResetRow";
            this.flowResetRow.Size = new Size(310, 36);
            this.flowResetRow.TabIndex = 6;
            //
            // txtResetCode
            //
            this.txtResetCode.Font = new Font("Segoe UI", 10.2F);
            this.txtResetCode.Margin = new Padding(0, 5, 10, 0);
            this.txtResetCode.MaxLength = 20;
            this.txtResetCode.Name = "txtResetCode";
            this.txtResetCode.Size = new Size(180, 26);
            this.txtResetCode.TabIndex = 0;
            //
            // btnReset
            //
            this.btnReset.Margin = new Padding(0);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new Size(110, 36);
            this.btnReset.TabIndex = 1;
            this.btnReset.Text = "Reset";
            this.btnReset.Click += new EventHandler(this.btnReset_Click);
            //
            // lblRecoveryError
            //
            this.lblRecoveryError.Font = new Font("Segoe UI", 9F);
            this.lblRecoveryError.ForeColor = Color.FromArgb(220, 53, 69);
            this.lblRecoveryError.Margin = new Padding(0, 4, 0, 0);
            this.lblRecoveryError.Name = "lblRecoveryError";
            this.lblRecoveryError.Size = new Size(310, 18);
            this.lblRecoveryError.TabIndex = 7;
            //
            // tmrCooldown
            //
            this.tmrCooldown.Interval = 1000;
            this.tmrCooldown.Tick += new EventHandler(this.tmrCooldown_Tick);
            //
            // frmAppLock
            //
            this.AcceptButton = this.btnUnlock;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.FromArgb(240, 248, 255);
            this.ClientSize = new Size(380, 260);
            this.Controls.Add(this.flowContent);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAppLock";
            this.Padding = new Padding(20, 16, 20, 20);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Excel To Tally - Locked";
            this.Load += new EventHandler(this.frmAppLock_Load);
            this.flowContent.ResumeLayout(false);
            this.flowContent.PerformLayout();
            this.flowActions.ResumeLayout(false);
            this.flowActions.PerformLayout();
            this.panelRecovery.ResumeLayout(false);
            this.panelRecovery.PerformLayout();
            this.flowResetRow.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
