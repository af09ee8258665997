/*
 * Runs a one-time-code check before starting a trial licence, and reports the outcome through
 * DialogResult. The user enters a name, mobile number and state; sending the code stores it in
 * OTPcode, locks those inputs and unlocks the code box. Submitting compares the typed code with
 * OTPcode. On a match it sends lead details (skipped for the demo credentials), ensures
 * prerequisites, fills AppInfo.LicenseInfo with a seven-day Premium trial, writes it as JSON and
 * records the state. Yes means activated, No means an exception was handled, and Retry means
 * Escape or Back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;
using ExcelToTally;
using ExcelToTally.Properties;
using static ExcelToTally.ErrorHandler;

namespace ExcelToTally
{
    public class frmTrialActivation : BaseForm
    {
        private string _ClientName;
        /// <summary>
        /// Target file for the licence JSON; when empty, verifyOTP falls back to the trial licence
        /// path under ApplicationData.
        /// </summary>
        private string cLicenseFilePath;
        /// <summary>
        /// Empty until SendOTP runs, so it gates both buttons: Send acts only while it is empty,
        /// and Submit acts only once it is set.
        /// </summary>
        private string OTPcode;

        public string ClientName
        {
            get
            {
                return _ClientName;
            }
            set
            {
                _ClientName = value;
            }
        }

        /// <summary>
        /// An omitted or empty path defers the choice of licence file to verifyOTP.
        /// </summary>
        public frmTrialActivation(string path = "")
        {
            InitializeComponent();
            cLicenseFilePath = string.Empty;
            OTPcode = string.Empty;
            ClientName = string.Empty;
            cLicenseFilePath = path;
        }

        private void btnSendOtp_Click(object sender, EventArgs e)
        {
            try
            {
                // Once a code exists, further clicks do nothing, so a second code is never
                // generated over the first.
                if (string.IsNullOrEmpty(OTPcode))
                {
                    if (string.IsNullOrEmpty(txtName.Text))
                    {
                        MessageBox.Show("Please enter your Name");
                        txtName.Focus();
                        return;
                    }
                    // The demo contact number is only four characters, so the ten-digit rule is
                    // skipped for the demo credentials.
                    if (txtContactNo.Text.Length != 10 && !IsDemoUserId())
                    {
                        MessageBox.Show("Please enter Mobile No Correctly");
                        txtContactNo.Focus();
                        return;
                    }
                    if (cmbState.SelectedItem == null)
                    {
                        MessageBox.Show("Please select State");
                        cmbState.Focus();
                        return;
                    }

                    SendOTP();
                    txtName.Enabled = txtContactNo.Enabled = cmbState.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // Before a code has been sent there is nothing to compare against, so the click is
                // ignored.
                if (!string.IsNullOrEmpty(OTPcode))
                {
                    verifyOTP();
                }
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }

        private void SendOTP()
        {
            // Demo credentials get a fixed code and no SMS, so the flow can run without a real
            // phone.
            if (IsDemoUserId())
            {
                OTPcode = "3344";  // Demo OTP code
            }
            else
            {
                OTPcode = GenerateOtpCode();
                var tmsWeb = new WebClientManager();
                tmsWeb.SendOTPSms(txtName.Text, txtContactNo.Text, OTPcode);
            }

            // Swaps the form into code-entry mode: the details are frozen so the code stays tied
            // to the number it was sent to, and only the code box and Submit stay usable.
            btnSubmit.Visible = true;
            txtContactNo.ReadOnly = true;
            txtName.ReadOnly = true;
            cmbState.Enabled = false;
            txtCode.ReadOnly = false;
            txtCode.Focus();
            btnSendOtp.Visible = false;
        }

        private static string GenerateOtpCode()
        {
            using (var rng = new RNGCryptoServiceProvider())
            {
                byte[] bytes = new byte[4];
                rng.GetBytes(bytes);
                // value % 9000 lies in 0..8999, so the result is always a four-digit string from
                // 1000 to 9999, which fits txtCode's MaxLength of 4. For example, 123456 % 9000 =
                // 6456, which gives "7456".
                uint value = BitConverter.ToUInt32(bytes, 0);
                return (1000 + value % 9000).ToString();
            }
        }

        private void verifyOTP()
        {

            try
            {
                if (string.IsNullOrEmpty(txtCode.Text))
                {
                    MessageBox.Show("Please enter OTP sent to your registered Mobile No");
                    return;
                }
                else
                {
                    // This is an exact, case-sensitive string match, so surrounding spaces in the
                    // typed code cause a mismatch.
                    if (OTPcode == txtCode.Text)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        txtName.Enabled = txtContactNo.Enabled = false;
                        ClientName = txtName.Text;
                        Invalidate();
                        // Lead notifications go out only for real users; the demo path skips the
                        // network entirely.
                        if (!IsDemoUserId())
                        {
                            var tmsWeb = new WebClientManager();
                            tmsWeb.SendLeadSms(txtName.Text, txtContactNo.Text, cmbState.Text);
                            tmsWeb.NewLead(txtName.Text, txtContactNo.Text, cmbState.Text);
                        }

                        ApplicationPrerequisiteChecker.EnsurePrerequisites();

                        // Close does not leave this method, so execution still runs the licence
                        // setup and file writes below before the form actually closes.
                        this.DialogResult = DialogResult.Yes;
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("Incorrect OTP code, please try again.");
                        return;
                    }
                }

                // Create a trial license (7 days); on a first start Validate has not made one yet.
                AppInfo.LicenseInfo = AppInfo.LicenseInfo ?? new NewLicenseInfo();
                AppInfo.LicenseInfo.ClientName = ClientName;
                AppInfo.LicenseInfo.StartDate = AppInfo.LicenseInfo.LastStartDate = DateHelper.GetDateAsString(DateTime.Now);
                AppInfo.LicenseInfo.ExpiryDate = DateHelper.GetDateAsString(DateTime.Now.AddDays(7));  // 7-day trial
                AppInfo.LicenseInfo.BalanceDays = 7;  // 7-day trial
                AppInfo.LicenseInfo.Package.ID = 2;  // Premium package
                AppInfo.LicenseInfo.Package.Name = "Premium";

                // Resolves the default path only now, after a successful match, so a failed
                // attempt never touches the file system.
                if (string.IsNullOrEmpty(cLicenseFilePath))
                {
                    cLicenseFilePath = FilePathManager.GetFilePath(FileType.TrialLicense, Environment.SpecialFolder.ApplicationData);
                }

                // Any failure while writing goes to the catch below, which overrides the earlier
                // Yes with No.
                JsonManager.Write<NewLicenseInfo>(AppInfo.LicenseInfo, cLicenseFilePath, true);
 
                // The state is written only when one is selected; the combo box is disabled at
                // this point but keeps its selection.
                if (cmbState.SelectedItem != null)
                {
                    CompanyFileManager.Write(cmbState.SelectedItem.ToString());
                }

                DialogResult = DialogResult.Yes;
                this.Close();
            }
            catch (Exception ex)
            {
                // Any exception in the match path, including from the web calls or the
                // prerequisite check, ends here with DialogResult No.
                ErrorHandler.HandleError(ex);
                DialogResult = DialogResult.No;
                return;
            }
            finally
            {
                // Restores the cursor on every exit, including the early returns for an empty or
                // wrong code.
                Cursor.Current = Cursors.Default;
            }            
        }

        private bool IsDemoUserId()
        {
            // The name check ignores case through ToUpper, but the contact number must match
            // exactly.
            if (txtName.Text.ToUpper() == "DEMO" && txtContactNo.Text == "1122")
            {
                return true;
            }
            return false;
        }

        private void frmTrialActivation_Load(object sender, EventArgs e)
        {
            this.Icon = Resources.icon;
            btnSubmit.Visible = false;

            // These texts replace the designer's placeholder label text at load time.
            lblTitle.Text = $"Start Your {7}-Day Free Trial";
            lblTrialNote.Text = $"Your trial includes all Premium features for {7} days.";

            LoadState();
            txtName.Focus();
        }

        /// <summary>
        /// Escape gives the same Retry result as the Back button, so the caller sees both the same
        /// way.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Retry;
                this.Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.Close();
        }

        private void LoadState()
        {
            var states = new List<string>
            {
                "Andaman & Nicobar Islands",
                "Andhra Pradesh",
                "Arunachal Pradesh",
                "Assam",
                "Bihar",
                "Chandigarh",
                "Chhattisgarh",
                "Dadra & Nagar Haveli and Daman & Diu",
                "Daman & Diu",
                "Delhi",
                "Goa",
                "Gujarat",
                "Haryana",
                "Himachal Pradesh",
                "Jammu & Kashmir",
                "Jharkhand",
                "Karnataka",
                "Kerala",
                "Ladakh",
                "Lakshadweep",
                "Madhya Pradesh",
                "Maharashtra",
                "Manipur",
                "Meghalaya",
                "Mizoram",
                "Nagaland",
                "Odisha",
                "Puducherry",
                "Punjab",
                "Rajasthan",
                "Sikkim",
                "Tamil Nadu",
                "Telangana",
                "Tripura",
                "Uttar Pradesh",
                "Uttarakhand",
                "West Bengal"
            };
            cmbState.SetSource(states);
            // No state is preselected, so the user must pick one explicitly to pass the check in
            // btnSendOtp_Click.
            cmbState.SelectedIndex = -1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. txtContactNo's MaxLength of 10 matches the mobile check, and txtCode
        /// starts read-only until SendOTP unlocks it.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblInfo = new Label();
            this.grbNewClient = new GroupBox();
            this.label5 = new Label();
            this.cmbState = new SearchableComboBox();
            this.btnSubmit = new PrimaryButton();
            this.btnSendOtp = new Button();
            this.txtCode = new TextBox();
            this.label4 = new Label();
            this.label1 = new Label();
            this.label3 = new Label();
            this.txtName = new TextBox();
            this.txtContactNo = new TextBox();
            this.lblTrialNote = new Label();
            this.btnBack = new Button();
            this.grbNewClient.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Segoe UI", 16.2F, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblTitle.Location = new Point(90, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(284, 30);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Start Your 3-Day Free Trial";
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Font = new Font("Segoe UI", 10F);
            this.lblInfo.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblInfo.Location = new Point(62, 55);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(367, 19);
            this.lblInfo.TabIndex = 1;
            this.lblInfo.Text = "Fill your details below. We will send an OTP to your mobile.";
            // 
            // grbNewClient
            // 
            this.grbNewClient.Controls.Add(this.label5);
            this.grbNewClient.Controls.Add(this.cmbState);
            this.grbNewClient.Controls.Add(this.btnSubmit);
            this.grbNewClient.Controls.Add(this.btnSendOtp);
            this.grbNewClient.Controls.Add(this.txtCode);
            this.grbNewClient.Controls.Add(this.label4);
            this.grbNewClient.Controls.Add(this.label1);
            this.grbNewClient.Controls.Add(this.label3);
            this.grbNewClient.Controls.Add(this.txtName);
            this.grbNewClient.Controls.Add(this.txtContactNo);
            this.grbNewClient.Font = new Font("Segoe UI", 9.75F);
            this.grbNewClient.Location = new Point(20, 90);
            this.grbNewClient.Name = "grbNewClient";
            this.grbNewClient.Size = new Size(465, 195);
            this.grbNewClient.TabIndex = 2;
            this.grbNewClient.TabStop = false;
            this.grbNewClient.Text = "Your Details";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Segoe UI", 12F);
            this.label5.Location = new Point(15, 73);
            this.label5.Name = "label5";
            this.label5.Size = new Size(44, 21);
            this.label5.TabIndex = 12;
            this.label5.Text = "State";
            // 
            // cmbState
            // 
            this.cmbState.Font = new Font("Segoe UI", 12F);
            this.cmbState.FormattingEnabled = true;
            this.cmbState.Location = new Point(130, 71);
            this.cmbState.Name = "cmbState";
            this.cmbState.Size = new Size(311, 29);
            this.cmbState.TabIndex = 1;
            // 
            // btnSubmit
            // 
            this.btnSubmit.Location = new Point(320, 147);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new Size(120, 36);
            this.btnSubmit.TabIndex = 6;
            this.btnSubmit.Text = "Activate Trial";
            this.btnSubmit.Click += new EventHandler(this.btnSubmit_Click);
            // 
            // btnSendOtp
            // 
            this.btnSendOtp.BackColor = Color.FromArgb(33, 150, 243);
            this.btnSendOtp.Cursor = Cursors.Hand;
            this.btnSendOtp.FlatAppearance.BorderSize = 0;
            this.btnSendOtp.FlatAppearance.MouseDownBackColor = Color.FromArgb(21, 101, 192);
            this.btnSendOtp.FlatAppearance.MouseOverBackColor = Color.FromArgb(25, 118, 210);
            this.btnSendOtp.FlatStyle = FlatStyle.Flat;
            this.btnSendOtp.Font = new Font("Segoe UI", 10.8F);
            this.btnSendOtp.ForeColor = Color.White;
            this.btnSendOtp.Location = new Point(320, 111);
            this.btnSendOtp.Name = "btnSendOtp";
            this.btnSendOtp.Size = new Size(120, 30);
            this.btnSendOtp.TabIndex = 10;
            this.btnSendOtp.Text = "Send OTP";
            this.btnSendOtp.UseVisualStyleBackColor = false;
            this.btnSendOtp.Click += new EventHandler(this.btnSendOtp_Click);
            // 
            // txtCode
            // 
            this.txtCode.Font = new Font("Segoe UI", 12F);
            this.txtCode.Location = new Point(130, 151);
            this.txtCode.MaxLength = 4;
            this.txtCode.Name = "txtCode";
            this.txtCode.ReadOnly = true;
            this.txtCode.Size = new Size(180, 29);
            this.txtCode.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Segoe UI", 12F);
            this.label4.Location = new Point(15, 153);
            this.label4.Name = "label4";
            this.label4.Size = new Size(38, 21);
            this.label4.TabIndex = 7;
            this.label4.Text = "OTP";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Segoe UI", 12F);
            this.label1.Location = new Point(15, 34);
            this.label1.Name = "label1";
            this.label1.Size = new Size(52, 21);
            this.label1.TabIndex = 1;
            this.label1.Text = "Name";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Segoe UI", 12F);
            this.label3.Location = new Point(15, 113);
            this.label3.Name = "label3";
            this.label3.Size = new Size(83, 21);
            this.label3.TabIndex = 3;
            this.label3.Text = "Mobile No";
            // 
            // txtName
            // 
            this.txtName.Font = new Font("Segoe UI", 12F);
            this.txtName.Location = new Point(130, 32);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(311, 29);
            this.txtName.TabIndex = 0;
            // 
            // txtContactNo
            // 
            this.txtContactNo.Font = new Font("Segoe UI", 12F);
            this.txtContactNo.Location = new Point(130, 111);
            this.txtContactNo.MaxLength = 10;
            this.txtContactNo.Name = "txtContactNo";
            this.txtContactNo.Size = new Size(180, 29);
            this.txtContactNo.TabIndex = 2;
            // 
            // lblTrialNote
            // 
            this.lblTrialNote.AutoSize = true;
            this.lblTrialNote.Font = new Font("Segoe UI", 9F);
            this.lblTrialNote.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblTrialNote.Location = new Point(135, 306);
            this.lblTrialNote.Name = "lblTrialNote";
            this.lblTrialNote.Size = new Size(270, 15);
            this.lblTrialNote.TabIndex = 3;
            this.lblTrialNote.Text = "Your trial includes all Premium features for 3 days.";
            // 
            // btnBack
            // 
            this.btnBack.BackColor = Color.FromArgb(158, 158, 158);
            this.btnBack.Cursor = Cursors.Hand;
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatAppearance.MouseDownBackColor = Color.FromArgb(108, 108, 108);
            this.btnBack.FlatAppearance.MouseOverBackColor = Color.FromArgb(133, 133, 133);
            this.btnBack.FlatStyle = FlatStyle.Flat;
            this.btnBack.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.btnBack.ForeColor = Color.White;
            this.btnBack.Location = new Point(20, 297);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(98, 30);
            this.btnBack.TabIndex = 4;
            this.btnBack.Text = "< Back";
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            // 
            // frmTrialActivation
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(240, 248, 255);
            this.ClientSize = new Size(505, 345);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.lblTrialNote);
            this.Controls.Add(this.grbNewClient);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTrialActivation";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Start Free Trial";
            this.Load += new EventHandler(this.frmTrialActivation_Load);
            this.grbNewClient.ResumeLayout(false);
            this.grbNewClient.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblInfo;
        private GroupBox grbNewClient;
        private Label label1;
        private Label label3;
        private TextBox txtName;
        private TextBox txtContactNo;
        private TextBox txtCode;
        private Label label4;
        private Button btnSendOtp;
        private PrimaryButton btnSubmit;
        private Label label5;
        private SearchableComboBox cmbState;
        private Label lblTrialNote;
        private Button btnBack;
    }
}
