using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    partial class frmExportChoice
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblMessage;
        private FlowLayoutPanel pnlButtons;
        private PrimaryButton btnClearedOnly;
        private Button btnExportAll;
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
            this.btnClearedOnly = new PrimaryButton();
            this.btnExportAll = new Button();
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
            this.pnlButtons.Controls.Add(this.btnExportAll);
            this.pnlButtons.Controls.Add(this.btnClearedOnly);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            this.pnlButtons.Height = 46;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Padding = new Padding(6);
            // 
            // btnClearedOnly
            // 
            this.btnClearedOnly.DialogResult = DialogResult.Yes;
            this.btnClearedOnly.Name = "btnClearedOnly";
            this.btnClearedOnly.Size = new Size(160, 30);
            this.btnClearedOnly.Text = "Export cleared only";
            // 
            // btnExportAll
            // 
            this.btnExportAll.DialogResult = DialogResult.No;
            this.btnExportAll.Name = "btnExportAll";
            this.btnExportAll.Size = new Size(110, 30);
            this.btnExportAll.Text = "Export all";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(90, 30);
            this.btnCancel.Text = "Cancel";
            // 
            // frmExportChoice
            // 
            this.AcceptButton = this.btnClearedOnly;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(460, 170);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportChoice";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Export";
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
