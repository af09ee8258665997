using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    partial class frmBankPdfImport
    {
        private System.ComponentModel.IContainer components = null;
        private FlowLayoutPanel pnlTop;
        private Button btnBrowse;
        private Label lblFile;
        private Grid dgvPreview;
        private FlowLayoutPanel pnlButtons;
        private PrimaryButton btnImport;
        private Label lblCount;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlTop = new FlowLayoutPanel();
            this.btnBrowse = new Button();
            this.lblFile = new Label();
            this.dgvPreview = new Grid();
            this.pnlButtons = new FlowLayoutPanel();
            this.btnImport = new PrimaryButton();
            this.lblCount = new Label();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPreview)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.btnBrowse);
            this.pnlTop.Controls.Add(this.lblFile);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Height = 44;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Padding = new Padding(6);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(120, 28);
            this.btnBrowse.Text = "Select PDF...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Margin = new Padding(12, 8, 3, 0);
            this.lblFile.Name = "lblFile";
            this.lblFile.Text = "No statement selected";
            // 
            // dgvPreview
            // 
            this.dgvPreview.AllowUserToAddRows = false;
            this.dgvPreview.AllowUserToDeleteRows = false;
            this.dgvPreview.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvPreview.Dock = DockStyle.Fill;
            this.dgvPreview.Name = "dgvPreview";
            this.dgvPreview.ReadOnly = true;
            this.dgvPreview.RowHeadersVisible = false;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnImport);
            this.pnlButtons.Controls.Add(this.lblCount);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Height = 46;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Padding = new Padding(6);
            // 
            // btnImport
            // 
            this.btnImport.Enabled = false;
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new Size(150, 30);
            this.btnImport.Text = "Import";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.Margin = new Padding(12, 9, 3, 0);
            this.lblCount.Name = "lblCount";
            // 
            // frmBankPdfImport
            // 
            this.ClientSize = new Size(820, 480);
            this.Controls.Add(this.dgvPreview);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlButtons);
            this.MinimizeBox = false;
            this.Name = "frmBankPdfImport";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import Bank Statement PDF";
            this.Load += new System.EventHandler(this.frmBankPdfImport_Load);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPreview)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
