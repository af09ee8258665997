using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    partial class frmSetPassword
    {
        private System.ComponentModel.IContainer components = null;

        private FlowLayoutPanel flowContent;
        private Label lblHeading;
        private Label lblSubHeading;
        private Label lblCurrentPassword;
        private TextBox txtCurrentPassword;
        private Label lblNewPassword;
        private TextBox txtNewPassword;
        private Label lblConfirmPassword;
        private TextBox txtConfirmPassword;
        private Label lblError;
        private FlowLayoutPanel flowButtons;
        private PrimaryButton btnConfirm;
        private Button btnCancel;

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
            this.lblCurrentPassword = new Label();
            this.txtCurrentPassword = new TextBox();
            this.lblNewPassword = new Label();
            this.txtNewPassword = new TextBox();
            this.lblConfirmPassword = new Label();
            this.txtConfirmPassword = new TextBox();
            this.lblError = new Label();
            this.flowButtons = new FlowLayoutPanel();
            this.btnConfirm = new PrimaryButton();
            this.btnCancel = new Button();

            this.flowContent.SuspendLayout();
            this.flowButtons.SuspendLayout();
            this.SuspendLayout();

            // flowContent
            this.flowContent.AutoSize = true;
            this.flowContent.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowContent.Controls.Add(this.lblHeading);
            this.flowContent.Controls.Add(this.lblSubHeading);
            this.flowContent.Controls.Add(this.lblCurrentPassword);
            this.flowContent.Controls.Add(this.txtCurrentPassword);
            this.flowContent.Controls.Add(this.lblNewPassword);
            this.flowContent.Controls.Add(this.txtNewPassword);
            this.flowContent.Controls.Add(this.lblConfirmPassword);
            this.flowContent.Controls.Add(this.txtConfirmPassword);
            this.flowContent.Controls.Add(this.lblError);
            this.flowContent.Controls.Add(this.flowButtons);
            this.flowContent.Dock = DockStyle.Fill;
            this.flowContent.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowContent.Name = "flowContent";
            this.flowContent.TabIndex = 0;
            this.flowContent.WrapContents = false;

            // lblHeading
            this.lblHeading.AutoSize = true;
            this.lblHeading.Font = new Font("Segoe UI", 16.2F, FontStyle.Bold, GraphicsUnit.Point);
            this.lblHeading.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblHeading.Margin = new Padding(0, 0, 0, 0);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.TabIndex = 0;
            this.lblHeading.Text = "Set password";

            // lblSubHeading
            this.lblSubHeading.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point);
            this.lblSubHeading.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblSubHeading.Margin = new Padding(2, 0, 0, 6);
            this.lblSubHeading.Name = "lblSubHeading";
            this.lblSubHeading.Size = new Size(340, 40);
            this.lblSubHeading.TabIndex = 1;

            // lblCurrentPassword
            this.lblCurrentPassword.AutoSize = true;
            this.lblCurrentPassword.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point);
            this.lblCurrentPassword.ForeColor = Color.FromArgb(33, 37, 41);
            this.lblCurrentPassword.Margin = new Padding(0, 8, 0, 3);
            this.lblCurrentPassword.Name = "lblCurrentPassword";
            this.lblCurrentPassword.TabIndex = 2;
            this.lblCurrentPassword.Text = "Current password";

            // txtCurrentPassword
            this.txtCurrentPassword.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point);
            this.txtCurrentPassword.Margin = new Padding(0);
            this.txtCurrentPassword.MaxLength = 64;
            this.txtCurrentPassword.Name = "txtCurrentPassword";
            this.txtCurrentPassword.Size = new Size(340, 26);
            this.txtCurrentPassword.TabIndex = 3;
            this.txtCurrentPassword.UseSystemPasswordChar = true;

            // lblNewPassword
            this.lblNewPassword.AutoSize = true;
            this.lblNewPassword.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point);
            this.lblNewPassword.ForeColor = Color.FromArgb(33, 37, 41);
            this.lblNewPassword.Margin = new Padding(0, 8, 0, 3);
            this.lblNewPassword.Name = "lblNewPassword";
            this.lblNewPassword.TabIndex = 4;
            this.lblNewPassword.Text = "New password";

            // txtNewPassword
            this.txtNewPassword.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point);
            this.txtNewPassword.Margin = new Padding(0);
            this.txtNewPassword.MaxLength = 64;
            this.txtNewPassword.Name = "txtNewPassword";
            this.txtNewPassword.Size = new Size(340, 26);
            this.txtNewPassword.TabIndex = 5;
            this.txtNewPassword.UseSystemPasswordChar = true;

            // lblConfirmPassword
            this.lblConfirmPassword.AutoSize = true;
            this.lblConfirmPassword.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point);
            this.lblConfirmPassword.ForeColor = Color.FromArgb(33, 37, 41);
            this.lblConfirmPassword.Margin = new Padding(0, 8, 0, 3);
            this.lblConfirmPassword.Name = "lblConfirmPassword";
            this.lblConfirmPassword.TabIndex = 6;
            this.lblConfirmPassword.Text = "Confirm password";

            // txtConfirmPassword
            this.txtConfirmPassword.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point);
            this.txtConfirmPassword.Margin = new Padding(0);
            this.txtConfirmPassword.MaxLength = 64;
            this.txtConfirmPassword.Name = "txtConfirmPassword";
            this.txtConfirmPassword.Size = new Size(340, 26);
            this.txtConfirmPassword.TabIndex = 7;
            this.txtConfirmPassword.UseSystemPasswordChar = true;

            // lblError
            this.lblError.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            this.lblError.ForeColor = Color.FromArgb(220, 53, 69);
            this.lblError.Margin = new Padding(0, 8, 0, 0);
            this.lblError.Name = "lblError";
            this.lblError.Size = new Size(340, 18);
            this.lblError.TabIndex = 8;

            // flowButtons
            this.flowButtons.AutoSize = true;
            this.flowButtons.Controls.Add(this.btnConfirm);
            this.flowButtons.Controls.Add(this.btnCancel);
            this.flowButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowButtons.Margin = new Padding(0, 6, 0, 0);
            this.flowButtons.Name = "flowButtons";
            this.flowButtons.Size = new Size(340, 36);
            this.flowButtons.TabIndex = 9;

            // btnConfirm
            this.btnConfirm.Margin = new Padding(0);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(146, 36);
            this.btnConfirm.TabIndex = 0;
            this.btnConfirm.Text = "Save";
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);

            // btnCancel
            this.btnCancel.BackColor = Color.FromArgb(158, 158, 158);
            this.btnCancel.Cursor = Cursors.Hand;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.Margin = new Padding(0, 0, 10, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(100, 36);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;

            // frmSetPassword
            this.AcceptButton = this.btnConfirm;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.FromArgb(240, 248, 255);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(380, 336);
            this.Controls.Add(this.flowContent);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetPassword";
            this.Padding = new Padding(20, 16, 20, 20);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Set password";

            this.flowContent.ResumeLayout(false);
            this.flowContent.PerformLayout();
            this.flowButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
