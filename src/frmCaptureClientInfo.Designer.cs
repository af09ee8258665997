using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    partial class frmCaptureClientInfo
    {
        private System.ComponentModel.IContainer components = null;

        private FlowLayoutPanel flowContent;
        private Label lblHeading;
        private Label lblSubHeading;
        private Label lblName;
        private TextBox txtName;
        private Label lblMobileNo;
        private TextBox txtMobileNo;
        private Label lblError;
        private FlowLayoutPanel flowButtons;
        private PrimaryButton btnSubmit;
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
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblMobileNo = new Label();
            this.txtMobileNo = new TextBox();
            this.lblError = new Label();
            this.flowButtons = new FlowLayoutPanel();
            this.btnSubmit = new PrimaryButton();
            this.btnCancel = new Button();

            this.flowContent.SuspendLayout();
            this.flowButtons.SuspendLayout();
            this.SuspendLayout();

            // flowContent
            this.flowContent.AutoSize = true;
            this.flowContent.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowContent.Controls.Add(this.lblHeading);
            this.flowContent.Controls.Add(this.lblSubHeading);
            this.flowContent.Controls.Add(this.lblName);
            this.flowContent.Controls.Add(this.txtName);
            this.flowContent.Controls.Add(this.lblMobileNo);
            this.flowContent.Controls.Add(this.txtMobileNo);
            this.flowContent.Controls.Add(this.lblError);
            this.flowContent.Controls.Add(this.flowButtons);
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
            this.lblHeading.Text = "Add this computer";

            // lblSubHeading
            this.lblSubHeading.Font = new Font("Segoe UI", 9.75F);
            this.lblSubHeading.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblSubHeading.Margin = new Padding(0, 4, 0, 12);
            this.lblSubHeading.Name = "lblSubHeading";
            this.lblSubHeading.Size = new Size(340, 36);
            this.lblSubHeading.TabIndex = 1;
            this.lblSubHeading.Text = "Leave your details and our team will add this computer to your subscription.";

            // lblName
            this.lblName.AutoSize = true;
            this.lblName.Font = new Font("Segoe UI", 10F);
            this.lblName.Name = "lblName";
            this.lblName.TabIndex = 2;
            this.lblName.Text = "Name";

            // txtName
            this.txtName.Font = new Font("Segoe UI", 11F);
            this.txtName.Margin = new Padding(0, 2, 0, 8);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(340, 27);
            this.txtName.TabIndex = 3;

            // lblMobileNo
            this.lblMobileNo.AutoSize = true;
            this.lblMobileNo.Font = new Font("Segoe UI", 10F);
            this.lblMobileNo.Name = "lblMobileNo";
            this.lblMobileNo.TabIndex = 4;
            this.lblMobileNo.Text = "Mobile No";

            // txtMobileNo
            this.txtMobileNo.Font = new Font("Segoe UI", 11F);
            this.txtMobileNo.Margin = new Padding(0, 2, 0, 8);
            this.txtMobileNo.MaxLength = 10;
            this.txtMobileNo.Name = "txtMobileNo";
            this.txtMobileNo.Size = new Size(200, 27);
            this.txtMobileNo.TabIndex = 5;

            // lblError
            this.lblError.Font = new Font("Segoe UI", 9F);
            this.lblError.ForeColor = Color.FromArgb(220, 53, 69);
            this.lblError.Name = "lblError";
            this.lblError.Size = new Size(340, 20);
            this.lblError.TabIndex = 6;

            // flowButtons
            this.flowButtons.AutoSize = true;
            this.flowButtons.Controls.Add(this.btnSubmit);
            this.flowButtons.Controls.Add(this.btnCancel);
            this.flowButtons.Margin = new Padding(0, 8, 0, 0);
            this.flowButtons.Name = "flowButtons";
            this.flowButtons.TabIndex = 7;

            // btnSubmit
            this.btnSubmit.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new Size(120, 34);
            this.btnSubmit.TabIndex = 0;
            this.btnSubmit.Text = "Submit";
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);

            // btnCancel
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Font = new Font("Segoe UI", 10F);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(100, 34);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";

            // frmCaptureClientInfo
            this.AcceptButton = this.btnSubmit;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.FromArgb(240, 248, 255);
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.flowContent);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCaptureClientInfo";
            this.Padding = new Padding(20, 16, 20, 20);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Add Computer";
            this.Load += new System.EventHandler(this.frmCaptureClientInfo_Load);

            this.flowContent.ResumeLayout(false);
            this.flowContent.PerformLayout();
            this.flowButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
