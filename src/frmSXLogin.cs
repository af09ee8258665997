/*
 * Dialog that takes an email or User ID and a password, and signs in through the shared Dravivia
 * session. On success it closes with DialogResult.OK. On load it fills in the email and the
 * keep-signed-in choice from the stored login. A click validates the input, locks the inputs while
 * the asynchronous sign-in runs, and shows any failure in a status label. The status label starts
 * where the sign-in button starts. Showing or clearing a message therefore moves the button, both
 * links, the card panel and the form by the same amount.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Signs the converter in to Dravivia.
    /// </summary>
    public class frmSXLogin : BaseForm
    {
        private IContainer components = null;

        private Label lblMainHeading;

        private Label lblSubHeading;

        private Panel panelCard;

        private Label lblEmail;

        private TextBox txtEmail;

        private Label lblPassword;

        private TextBox txtPassword;

        private CheckBox chkRememberMe;

        private Label lblStatus;

        private PrimaryButton btnLogin;

        private LinkLabel lnkForgotPassword;

        private LinkLabel lnkCreateAccount;

        public frmSXLogin()
        {
            this.InitializeComponent();
        }

        private void frmSXLogin_Load(object sender, EventArgs e)
        {
            try
            {
                this.Icon = ExcelToTally.Properties.Resources.icon;
                this.LoadStoredLogin();
                this.txtEmail.Focus();
            }
            catch (Exception exception_)
            {
                ErrorHandler.HandleError(exception_, "", ErrorType.None);
            }
        }

        private void LoadStoredLogin()
        {
            DraviViaStoredLogin draviViaStoredLogin = DraviViaLoginStore.Load();
            // If there is no stored record or its email is blank, the fields keep their designer
            // defaults, including the checked keep-signed-in box.
            if (draviViaStoredLogin == null || string.IsNullOrWhiteSpace(draviViaStoredLogin.Email))
            {
                return;
            }

            this.txtEmail.Text = draviViaStoredLogin.Email;
            this.chkRememberMe.Checked = draviViaStoredLogin.KeepSignedIn;
            this.txtPassword.Focus();
        }

        private async void btnLogin_Click(object sender, EventArgs e)
        {
            if (!this.ValidateInput())
            {
                return;
            }

            // The button is the AcceptButton, so Enter also triggers this handler. Locking the
            // controls before the await stops a second sign-in from starting. The finally block
            // unlocks them on every outcome.
            this.SetLoginInProgress(loginInProgress: true);
            try
            {
                // The email is trimmed, but the password is sent exactly as typed.
                await DraviViaSession.Current.LoginAsync(this.txtEmail.Text.Trim(), this.txtPassword.Text, this.chkRememberMe.Checked);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (DraviViaApiException ex)
            {
                Logger.LogException(ex, "Dravivia sign-in failed", LogLevel.Warning);
                this.ShowStatus(ex.Message);
            }
            catch (Exception exception)
            {
                Logger.LogException(exception, "Dravivia sign-in failed", LogLevel.Error);
                this.ShowStatus("Unable to reach Dravivia. Please check your internet connection and try again.");
            }
            finally
            {
                this.SetLoginInProgress(loginInProgress: false);
            }
        }

        private bool ValidateInput()
        {
            if (string.IsNullOrWhiteSpace(this.txtEmail.Text))
            {
                this.ShowStatus("Please enter your Dravivia email address or User ID.");
                this.txtEmail.Focus();
                return false;
            }

            if (string.IsNullOrWhiteSpace(this.txtPassword.Text))
            {
                this.ShowStatus("Please enter your password.");
                this.txtPassword.Focus();
                return false;
            }

            // Clearing the status here removes the gap left by an earlier error.
            this.ShowStatus(string.Empty);
            return true;
        }

        private void ShowStatus(string message)
        {
            this.lblStatus.Text = message;
            this.lblStatus.Visible = this.HasStatus();
            this.RepositionBelowStatus();
        }

        private bool HasStatus()
        {
            return !string.IsNullOrEmpty(this.lblStatus.Text);
        }

        private void RepositionBelowStatus()
        {
            // With no message, the button moves up to the label's own top. With a message, it sits
            // 8 pixels below the label's bottom. Example: a label at top 186 with a 19-pixel
            // message gives a button top of 213, a shift of 27. The links, card and form then grow
            // by 27, and clearing the message shifts them back by 27.
            int buttonTop = ((!this.HasStatus()) ? this.lblStatus.Top : (this.lblStatus.Bottom + 8));
            int shift = buttonTop - this.btnLogin.Top;
            if (shift != 0)
            {
                this.btnLogin.Top = buttonTop;
                this.lnkForgotPassword.Top += shift;
                this.lnkCreateAccount.Top += shift;
                this.panelCard.Height += shift;
                base.Height += shift;
            }
        }

        private void SetLoginInProgress(bool loginInProgress)
        {
            this.btnLogin.Enabled = !loginInProgress;
            this.btnLogin.Text = (loginInProgress ? "Signing in…" : "Sign in");
            this.txtEmail.Enabled = !loginInProgress;
            this.txtPassword.Enabled = !loginInProgress;
            this.chkRememberMe.Enabled = !loginInProgress;
            this.Cursor = (loginInProgress ? Cursors.WaitCursor : Cursors.Default);
        }

        private void lnkForgotPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProcessManager.StartProcess("https://app.dravivia.com/forgot-password");
        }

        private void lnkCreateAccount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProcessManager.StartProcess("https://app.dravivia.com/register");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// The status label and the button are both placed at top 186. This lets
        /// RepositionBelowStatus treat an empty status as taking no space.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(frmSXLogin));
            this.lblMainHeading = new System.Windows.Forms.Label();
            this.lblSubHeading = new System.Windows.Forms.Label();
            this.panelCard = new System.Windows.Forms.Panel();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.chkRememberMe = new System.Windows.Forms.CheckBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnLogin = new ExcelToTally.PrimaryButton();
            this.lnkForgotPassword = new System.Windows.Forms.LinkLabel();
            this.lnkCreateAccount = new System.Windows.Forms.LinkLabel();
            this.panelCard.SuspendLayout();
            base.SuspendLayout();
            this.lblMainHeading.AutoSize = true;
            this.lblMainHeading.Font = new System.Drawing.Font("Segoe UI", 16.2f, System.Drawing.FontStyle.Bold);
            this.lblMainHeading.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblMainHeading.Location = new System.Drawing.Point(15, 13);
            this.lblMainHeading.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblMainHeading.Name = "lblMainHeading";
            this.lblMainHeading.Size = new System.Drawing.Size(244, 30);
            this.lblMainHeading.TabIndex = 0;
            this.lblMainHeading.Text = "Sign in to DraviVia";
            this.lblSubHeading.Font = new System.Drawing.Font("Segoe UI", 10.2f);
            this.lblSubHeading.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblSubHeading.Location = new System.Drawing.Point(16, 43);
            this.lblSubHeading.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSubHeading.Name = "lblSubHeading";
            this.lblSubHeading.Size = new System.Drawing.Size(387, 45);
            this.lblSubHeading.TabIndex = 1;
            this.lblSubHeading.Text = "Use your dravivia.com account to pull converted bank statements straight into Excel To Tally.";
            this.panelCard.BackColor = System.Drawing.Color.White;
            this.panelCard.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCard.Controls.Add(this.lblEmail);
            this.panelCard.Controls.Add(this.txtEmail);
            this.panelCard.Controls.Add(this.lblPassword);
            this.panelCard.Controls.Add(this.txtPassword);
            this.panelCard.Controls.Add(this.chkRememberMe);
            this.panelCard.Controls.Add(this.lblStatus);
            this.panelCard.Controls.Add(this.btnLogin);
            this.panelCard.Controls.Add(this.lnkForgotPassword);
            this.panelCard.Controls.Add(this.lnkCreateAccount);
            this.panelCard.Location = new System.Drawing.Point(15, 89);
            this.panelCard.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.panelCard.Name = "panelCard";
            this.panelCard.Padding = new System.Windows.Forms.Padding(15, 15, 15, 15);
            this.panelCard.Size = new System.Drawing.Size(389, 267);
            this.panelCard.TabIndex = 2;
            this.lblEmail.Font = new System.Drawing.Font("Segoe UI", 10f, System.Drawing.FontStyle.Bold);
            this.lblEmail.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblEmail.Location = new System.Drawing.Point(18, 18);
            this.lblEmail.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(225, 20);
            this.lblEmail.TabIndex = 0;
            this.lblEmail.Text = "Email or User ID";
            this.txtEmail.Font = new System.Drawing.Font("Segoe UI", 12f);
            this.txtEmail.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.txtEmail.Location = new System.Drawing.Point(18, 41);
            this.txtEmail.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(350, 29);
            this.txtEmail.TabIndex = 1;
            this.lblPassword.Font = new System.Drawing.Font("Segoe UI", 10f, System.Drawing.FontStyle.Bold);
            this.lblPassword.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblPassword.Location = new System.Drawing.Point(18, 78);
            this.lblPassword.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(225, 20);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "Password";
            this.txtPassword.Font = new System.Drawing.Font("Segoe UI", 12f);
            this.txtPassword.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.txtPassword.Location = new System.Drawing.Point(18, 101);
            this.txtPassword.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(350, 29);
            this.txtPassword.TabIndex = 3;
            this.txtPassword.UseSystemPasswordChar = true;
            this.chkRememberMe.Checked = true;
            this.chkRememberMe.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRememberMe.Font = new System.Drawing.Font("Segoe UI", 10.2f);
            this.chkRememberMe.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.chkRememberMe.Location = new System.Drawing.Point(18, 138);
            this.chkRememberMe.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.chkRememberMe.Name = "chkRememberMe";
            this.chkRememberMe.Padding = new System.Windows.Forms.Padding(5, 3, 0, 3);
            this.chkRememberMe.Size = new System.Drawing.Size(330, 40);
            this.chkRememberMe.TabIndex = 4;
            this.chkRememberMe.Text = "Keep me signed in on this computer";
            this.chkRememberMe.UseVisualStyleBackColor = true;
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Segoe UI", 10f);
            this.lblStatus.ForeColor = System.Drawing.Color.FromArgb(196, 43, 28);
            this.lblStatus.Location = new System.Drawing.Point(18, 186);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblStatus.MaximumSize = new System.Drawing.Size(350, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 19);
            this.lblStatus.TabIndex = 5;
            this.lblStatus.Visible = false;
            this.btnLogin.Location = new System.Drawing.Point(18, 186);
            this.btnLogin.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(350, 36);
            this.btnLogin.TabIndex = 6;
            this.btnLogin.Text = "Sign in";
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            this.lnkForgotPassword.Font = new System.Drawing.Font("Segoe UI", 9f);
            this.lnkForgotPassword.LinkColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.lnkForgotPassword.Location = new System.Drawing.Point(18, 230);
            this.lnkForgotPassword.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lnkForgotPassword.Name = "lnkForgotPassword";
            this.lnkForgotPassword.Size = new System.Drawing.Size(120, 20);
            this.lnkForgotPassword.TabIndex = 7;
            this.lnkForgotPassword.TabStop = true;
            this.lnkForgotPassword.Text = "Forgot password?";
            this.lnkForgotPassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkForgotPassword_LinkClicked);
            this.lnkCreateAccount.Font = new System.Drawing.Font("Segoe UI", 9f);
            this.lnkCreateAccount.LinkColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.lnkCreateAccount.Location = new System.Drawing.Point(248, 230);
            this.lnkCreateAccount.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lnkCreateAccount.Name = "lnkCreateAccount";
            this.lnkCreateAccount.Size = new System.Drawing.Size(120, 20);
            this.lnkCreateAccount.TabIndex = 8;
            this.lnkCreateAccount.TabStop = true;
            this.lnkCreateAccount.Text = "Create an account";
            this.lnkCreateAccount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lnkCreateAccount.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkCreateAccount_LinkClicked);
            this.AcceptButton = this.btnLogin;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(240, 248, 255);
            base.ClientSize = new System.Drawing.Size(418, 373);
            base.Controls.Add(this.panelCard);
            base.Controls.Add(this.lblSubHeading);
            base.Controls.Add(this.lblMainHeading);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            base.Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmSXLogin";
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dravivia Sign In";
            base.Load += new System.EventHandler(this.frmSXLogin_Load);
            this.panelCard.ResumeLayout(false);
            this.panelCard.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
        #endregion
    }
}
