using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    partial class frmConfirmBulkApply
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblMessage;
        private FlowLayoutPanel pnlButtons;
        private PrimaryButton btnApply;
        private Button btnCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.pnlButtons = new FlowLayoutPanel();
            this.btnApply = new PrimaryButton();
            this.btnCancel = new Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Dock = DockStyle.Fill;
            this.lblMessage.Font = new Font("Segoe UI", 10F);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Padding = new Padding(12);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnApply);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            this.pnlButtons.Height = 46;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Padding = new Padding(6);
            // 
            // btnApply
            // 
            this.btnApply.DialogResult = DialogResult.OK;
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(110, 30);
            this.btnApply.Text = "Apply";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(90, 30);
            this.btnCancel.Text = "Cancel";
            // 
            // frmConfirmBulkApply
            // 
            this.AcceptButton = this.btnApply;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(460, 200);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfirmBulkApply";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Apply to rows";
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
