using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    partial class frmWelcomeGateway
    {
        private System.ComponentModel.IContainer components = null;

        private FlowLayoutPanel flowContent;
        private Label lblHeading;
        private Label lblSubHeading;
        private PrimaryButton btnStartTrial;
        private Label lblTrialNote;
        private Button btnEnterKey;
        private Button btnExit;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.flowContent = new FlowLayoutPanel();
            this.lblHeading = new Label();
            this.lblSubHeading = new Label();
            this.btnStartTrial = new PrimaryButton();
            this.lblTrialNote = new Label();
            this.btnEnterKey = new Button();
            this.btnExit = new Button();

            this.flowContent.SuspendLayout();
            this.SuspendLayout();

            // flowContent
            this.flowContent.AutoSize = true;
            this.flowContent.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowContent.Controls.Add(this.lblHeading);
            this.flowContent.Controls.Add(this.lblSubHeading);
            this.flowContent.Controls.Add(this.btnStartTrial);
            this.flowContent.Controls.Add(this.lblTrialNote);
            this.flowContent.Controls.Add(this.btnEnterKey);
            this.flowContent.Controls.Add(this.btnExit);
            this.flowContent.Dock = DockStyle.Fill;
            this.flowContent.FlowDirection = FlowDirection.TopDown;
            this.flowContent.Name = "flowContent";
            this.flowContent.TabIndex = 0;
            this.flowContent.WrapContents = false;

            // lblHeading
            this.lblHeading.AutoSize = true;
            this.lblHeading.Font = new Font("Segoe UI", 16.2F, FontStyle.Bold, GraphicsUnit.Point);
            this.lblHeading.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.TabIndex = 0;
            this.lblHeading.Text = "Welcome to Excel To Tally";

            // lblSubHeading
            this.lblSubHeading.Font = new Font("Segoe UI", 10F);
            this.lblSubHeading.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblSubHeading.Margin = new Padding(0, 4, 0, 16);
            this.lblSubHeading.Name = "lblSubHeading";
            this.lblSubHeading.Size = new Size(360, 40);
            this.lblSubHeading.TabIndex = 1;
            this.lblSubHeading.Text = "Start a free trial, or activate your subscription with the key you received.";

            // btnStartTrial
            this.btnStartTrial.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            this.btnStartTrial.Name = "btnStartTrial";
            this.btnStartTrial.Size = new Size(360, 40);
            this.btnStartTrial.TabIndex = 2;
            this.btnStartTrial.Text = "Start Free Trial";
            this.btnStartTrial.Click += new System.EventHandler(this.btnStartTrial_Click);

            // lblTrialNote
            this.lblTrialNote.AutoSize = true;
            this.lblTrialNote.Font = new Font("Segoe UI", 9F);
            this.lblTrialNote.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblTrialNote.Margin = new Padding(0, 4, 0, 16);
            this.lblTrialNote.Name = "lblTrialNote";
            this.lblTrialNote.TabIndex = 3;
            this.lblTrialNote.Text = "All Premium features free for 7 days.";

            // btnEnterKey
            this.btnEnterKey.BackColor = Color.FromArgb(33, 150, 243);
            this.btnEnterKey.Cursor = Cursors.Hand;
            this.btnEnterKey.FlatAppearance.BorderSize = 0;
            this.btnEnterKey.FlatStyle = FlatStyle.Flat;
            this.btnEnterKey.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            this.btnEnterKey.ForeColor = Color.White;
            this.btnEnterKey.Name = "btnEnterKey";
            this.btnEnterKey.Size = new Size(360, 40);
            this.btnEnterKey.TabIndex = 4;
            this.btnEnterKey.Text = "I Have an Activation Key";
            this.btnEnterKey.UseVisualStyleBackColor = false;
            this.btnEnterKey.Click += new System.EventHandler(this.btnEnterKey_Click);

            // btnExit
            this.btnExit.DialogResult = DialogResult.Cancel;
            this.btnExit.Font = new Font("Segoe UI", 10F);
            this.btnExit.Margin = new Padding(0, 16, 0, 0);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(100, 32);
            this.btnExit.TabIndex = 5;
            this.btnExit.Text = "Exit";

            // frmWelcomeGateway
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.FromArgb(240, 248, 255);
            this.CancelButton = this.btnExit;
            this.Controls.Add(this.flowContent);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWelcomeGateway";
            this.Padding = new Padding(24, 20, 24, 20);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Welcome - Excel To Tally";
            this.Load += new System.EventHandler(this.frmWelcomeGateway_Load);

            this.flowContent.ResumeLayout(false);
            this.flowContent.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
