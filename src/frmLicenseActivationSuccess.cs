/*
 * Shows a fixed, non-closable dialog that confirms license activation, with firm, validity and
 * package details read from AppInfo.LicenseInfo when it is constructed. The user can't close it
 * through the close button, Escape or a user close, so Restart, which calls
 * ProcessManager.RestartApplication, is the way out.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class frmLicenseActivationSuccess : BaseForm
    {
        private IContainer components;
        private Panel pnlHeader;
        private Label lblTitle;
        private Label lblTick;
        private Label lblCongrats;
        private Panel pnlSeparator;
        private Label lblFirmValue;
        private Label lblValidLabel;
        private Label lblValidValue;
        private Label lblPackageLabel;
        private Label lblPackageValue;
        private PrimaryButton btnRestart;

        /// <summary>
        /// Together with ControlBox off and OnFormClosing, this stops Escape from dismissing the
        /// dialog.
        /// </summary>
        protected override bool CloseOnEscape => false;

        public frmLicenseActivationSuccess()
        {
            InitializeComponent();
            ApplyTheme();
            // This runs after InitializeComponent, because the labels it fills must already exist.
            PopulateData();
        }

        private void PopulateData()
        {
            var info = AppInfo.LicenseInfo;
            lblFirmValue.Text = info.ClientName ?? "";
            DateTime start = DateHelper.GetDateFromString(info.StartDate);
            DateTime expiry = DateHelper.GetDateFromString(info.ExpiryDate);
            // Both dates use the current culture's short date format, joined by an en dash.
            lblValidValue.Text = start.ToShortDateString() + " – " + expiry.ToShortDateString();
            lblPackageValue.Text = info.Package?.Name ?? "";
        }

        private void OnRestart(object sender, EventArgs e)
        {
            ProcessManager.RestartApplication();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Only closes the user starts are cancelled; closes for other reasons, such as
                // application exit, still go ahead.
                e.Cancel = true;
            }
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmLicenseActivationSuccess));
            pnlHeader = new Panel();
            lblTitle = new Label();
            lblTick = new Label();
            lblCongrats = new Label();
            pnlSeparator = new Panel();
            lblFirmValue = new Label();
            lblValidLabel = new Label();
            lblValidValue = new Label();
            lblPackageLabel = new Label();
            lblPackageValue = new Label();
            btnRestart = new PrimaryButton();
            pnlHeader.SuspendLayout();
            SuspendLayout();
            // 
            // pnlHeader
            // 
            pnlHeader.BackColor = Color.FromArgb(40, 167, 69);
            pnlHeader.Controls.Add(lblTitle);
            pnlHeader.Location = new Point(0, 0);
            pnlHeader.Name = "pnlHeader";
            pnlHeader.Size = new Size(480, 62);
            pnlHeader.TabIndex = 0;
            // 
            // lblTitle
            // 
            lblTitle.BackColor = Color.Transparent;
            lblTitle.Font = new Font("Segoe UI", 16.2f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblTitle.ForeColor = Color.White;
            lblTitle.Location = new Point(0, 0);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new Size(480, 62);
            lblTitle.TabIndex = 0;
            lblTitle.Text = "License Activated";
            lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblTick
            // 
            lblTick.Font = new Font("Segoe UI", 24f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblTick.ForeColor = Color.FromArgb(40, 167, 69);
            lblTick.Location = new Point(0, 70);
            lblTick.Name = "lblTick";
            lblTick.Size = new Size(480, 40);
            lblTick.TabIndex = 1;
            lblTick.Text = "✔";
            lblTick.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblCongrats
            // 
            lblCongrats.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblCongrats.ForeColor = Color.FromArgb(52, 58, 64);
            lblCongrats.Location = new Point(30, 115);
            lblCongrats.Name = "lblCongrats";
            lblCongrats.Size = new Size(420, 22);
            lblCongrats.TabIndex = 2;
            lblCongrats.Text = "Congratulations! You’re all set.";
            lblCongrats.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pnlSeparator
            // 
            pnlSeparator.BackColor = Color.FromArgb(220, 220, 220);
            pnlSeparator.Location = new Point(30, 145);
            pnlSeparator.Name = "pnlSeparator";
            pnlSeparator.Size = new Size(420, 1);
            pnlSeparator.TabIndex = 3;
            // 
            // lblFirmValue
            // 
            lblFirmValue.Font = new Font("Segoe UI", 10.2f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblFirmValue.ForeColor = Color.FromArgb(108, 117, 125);
            lblFirmValue.Location = new Point(130, 157);
            lblFirmValue.Name = "lblFirmValue";
            lblFirmValue.Size = new Size(320, 20);
            lblFirmValue.TabIndex = 5;
            // 
            // lblValidLabel
            // 
            lblValidLabel.Font = new Font("Segoe UI", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblValidLabel.ForeColor = Color.FromArgb(52, 58, 64);
            lblValidLabel.Location = new Point(30, 159);
            lblValidLabel.Name = "lblValidLabel";
            lblValidLabel.Size = new Size(109, 20);
            lblValidLabel.TabIndex = 6;
            lblValidLabel.Text = "Valid:";
            // 
            // lblValidValue
            // 
            lblValidValue.Font = new Font("Segoe UI", 10.2f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblValidValue.ForeColor = Color.FromArgb(108, 117, 125);
            lblValidValue.Location = new Point(130, 179);
            lblValidValue.Name = "lblValidValue";
            lblValidValue.Size = new Size(320, 20);
            lblValidValue.TabIndex = 7;
            // 
            // lblPackageLabel
            // 
            lblPackageLabel.Font = new Font("Segoe UI", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblPackageLabel.ForeColor = Color.FromArgb(52, 58, 64);
            lblPackageLabel.Location = new Point(30, 181);
            lblPackageLabel.Name = "lblPackageLabel";
            lblPackageLabel.Size = new Size(109, 20);
            lblPackageLabel.TabIndex = 8;
            lblPackageLabel.Text = "Package:";
            // 
            // lblPackageValue
            // 
            lblPackageValue.Font = new Font("Segoe UI", 10.2f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblPackageValue.ForeColor = Color.FromArgb(108, 117, 125);
            lblPackageValue.Location = new Point(130, 201);
            lblPackageValue.Name = "lblPackageValue";
            lblPackageValue.Size = new Size(320, 20);
            lblPackageValue.TabIndex = 9;
            // 
            // btnRestart
            // 
            btnRestart.Location = new Point(30, 218);
            btnRestart.Name = "btnRestart";
            btnRestart.Size = new Size(420, 36);
            btnRestart.TabIndex = 12;
            btnRestart.Text = "Restart Application";
            btnRestart.Click += new EventHandler(OnRestart);
            // 
            // frmLicenseActivationSuccess
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(480, 313);
            ControlBox = false;
            Controls.Add(btnRestart);
            Controls.Add(lblPackageValue);
            Controls.Add(lblPackageLabel);
            Controls.Add(lblValidValue);
            Controls.Add(lblValidLabel);
            Controls.Add(lblFirmValue);
            Controls.Add(pnlSeparator);
            Controls.Add(lblCongrats);
            Controls.Add(lblTick);
            Controls.Add(pnlHeader);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmLicenseActivationSuccess";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "License Activated";
            pnlHeader.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
