using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    partial class frmPendingBankWork
    {
        private System.ComponentModel.IContainer components = null;
        private Grid dgvDrafts;
        private FlowLayoutPanel pnlButtons;
        private PrimaryButton btnResume;
        private Button btnDelete;
        private Label lblCount;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dgvDrafts = new Grid();
            this.pnlButtons = new FlowLayoutPanel();
            this.btnResume = new PrimaryButton();
            this.btnDelete = new Button();
            this.lblCount = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDrafts)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvDrafts
            // 
            this.dgvDrafts.AllowUserToAddRows = false;
            this.dgvDrafts.AllowUserToDeleteRows = false;
            this.dgvDrafts.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvDrafts.Dock = DockStyle.Fill;
            this.dgvDrafts.MultiSelect = false;
            this.dgvDrafts.Name = "dgvDrafts";
            this.dgvDrafts.ReadOnly = true;
            this.dgvDrafts.RowHeadersVisible = false;
            this.dgvDrafts.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvDrafts.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvDrafts_CellDoubleClick);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnResume);
            this.pnlButtons.Controls.Add(this.btnDelete);
            this.pnlButtons.Controls.Add(this.lblCount);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Height = 46;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Padding = new Padding(6);
            // 
            // btnResume
            // 
            this.btnResume.Name = "btnResume";
            this.btnResume.Size = new Size(150, 30);
            this.btnResume.Text = "Continue";
            this.btnResume.Click += new System.EventHandler(this.btnResume_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = Properties.Resources.icons8_delete_22;
            this.btnDelete.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(110, 30);
            this.btnDelete.Text = "Delete";
            this.btnDelete.TextAlign = ContentAlignment.MiddleRight;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.Margin = new Padding(12, 9, 3, 0);
            this.lblCount.Name = "lblCount";
            // 
            // frmPendingBankWork
            // 
            this.ClientSize = new Size(760, 400);
            this.Controls.Add(this.dgvDrafts);
            this.Controls.Add(this.pnlButtons);
            this.MinimizeBox = false;
            this.Name = "frmPendingBankWork";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Pending Bank Work";
            this.Load += new System.EventHandler(this.frmPendingBankWork_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDrafts)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
