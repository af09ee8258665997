using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    partial class frmExistingBankEntries
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblMessage;
        private FlowLayoutPanel pnlButtons;
        private PrimaryButton btnSkip;
        private Button btnReplace;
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
            this.btnSkip = new PrimaryButton();
            this.btnReplace = new Button();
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
            this.pnlButtons.Controls.Add(this.btnReplace);
            this.pnlButtons.Controls.Add(this.btnSkip);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            this.pnlButtons.Height = 46;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Padding = new Padding(6);
            // 
            // btnSkip
            // 
            this.btnSkip.Name = "btnSkip";
            this.btnSkip.Size = new Size(130, 30);
            this.btnSkip.Text = "Skip them";
            this.btnSkip.Click += new System.EventHandler(this.btnSkip_Click);
            // 
            // btnReplace
            // 
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Size = new Size(130, 30);
            this.btnReplace.Text = "Replace in Tally";
            this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
            // 
            // btnExportAll
            // 
            this.btnExportAll.Name = "btnExportAll";
            this.btnExportAll.Size = new Size(110, 30);
            this.btnExportAll.Text = "Export all";
            this.btnExportAll.Click += new System.EventHandler(this.btnExportAll_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(90, 30);
            this.btnCancel.Text = "Cancel";
            // 
            // frmExistingBankEntries
            // 
            this.AcceptButton = this.btnSkip;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(540, 200);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExistingBankEntries";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Already in Tally";
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
