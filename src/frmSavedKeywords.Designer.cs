using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    partial class frmSavedKeywords
    {
        private System.ComponentModel.IContainer components = null;
        private Grid dgvKeywords;
        private FlowLayoutPanel pnlButtons;
        private Button btnDelete;
        private Label lblCount;
        private FlowLayoutPanel pnlSuspenseActions;
        private Button btnRevertApplied;
        private Label lblCompany;
        private ComboBox cmbCompany;
        private Button btnApplyCompany;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dgvKeywords = new Grid();
            this.pnlButtons = new FlowLayoutPanel();
            this.btnDelete = new Button();
            this.lblCount = new Label();
            this.pnlSuspenseActions = new FlowLayoutPanel();
            this.btnRevertApplied = new Button();
            this.lblCompany = new Label();
            this.cmbCompany = new ComboBox();
            this.btnApplyCompany = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvKeywords)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.pnlSuspenseActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvKeywords
            // 
            this.dgvKeywords.AllowUserToAddRows = false;
            this.dgvKeywords.AllowUserToDeleteRows = false;
            this.dgvKeywords.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvKeywords.Dock = DockStyle.Fill;
            this.dgvKeywords.Name = "dgvKeywords";
            this.dgvKeywords.ReadOnly = true;
            this.dgvKeywords.RowHeadersVisible = false;
            this.dgvKeywords.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnDelete);
            this.pnlButtons.Controls.Add(this.lblCount);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Height = 42;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Padding = new Padding(6);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = Properties.Resources.icons8_delete_22;
            this.btnDelete.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(140, 28);
            this.btnDelete.Text = "Delete Selected";
            this.btnDelete.TextAlign = ContentAlignment.MiddleRight;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.Margin = new Padding(12, 8, 3, 0);
            this.lblCount.Name = "lblCount";
            // 
            // pnlSuspenseActions
            // 
            this.pnlSuspenseActions.Controls.Add(this.btnRevertApplied);
            this.pnlSuspenseActions.Controls.Add(this.lblCompany);
            this.pnlSuspenseActions.Controls.Add(this.cmbCompany);
            this.pnlSuspenseActions.Controls.Add(this.btnApplyCompany);
            this.pnlSuspenseActions.Dock = DockStyle.Bottom;
            this.pnlSuspenseActions.Height = 42;
            this.pnlSuspenseActions.Name = "pnlSuspenseActions";
            this.pnlSuspenseActions.Padding = new Padding(6);
            // 
            // btnRevertApplied
            // 
            this.btnRevertApplied.Name = "btnRevertApplied";
            this.btnRevertApplied.Size = new Size(250, 28);
            this.btnRevertApplied.Text = "Move keyword-cleared rows back to Suspense";
            this.btnRevertApplied.Click += new System.EventHandler(this.btnRevertApplied_Click);
            // 
            // lblCompany
            // 
            this.lblCompany.AutoSize = true;
            this.lblCompany.Margin = new Padding(12, 8, 3, 0);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Text = "Keywords of";
            // 
            // cmbCompany
            // 
            this.cmbCompany.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbCompany.Margin = new Padding(3, 4, 3, 0);
            this.cmbCompany.Name = "cmbCompany";
            this.cmbCompany.Size = new Size(200, 21);
            // 
            // btnApplyCompany
            // 
            this.btnApplyCompany.Name = "btnApplyCompany";
            this.btnApplyCompany.Size = new Size(90, 28);
            this.btnApplyCompany.Text = "Apply";
            this.btnApplyCompany.Click += new System.EventHandler(this.btnApplyCompany_Click);
            // 
            // frmSavedKeywords
            // 
            this.ClientSize = new Size(760, 460);
            this.Controls.Add(this.dgvKeywords);
            this.Controls.Add(this.pnlSuspenseActions);
            this.Controls.Add(this.pnlButtons);
            this.MinimizeBox = false;
            this.Name = "frmSavedKeywords";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Saved Keywords";
            this.Load += new System.EventHandler(this.frmSavedKeywords_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvKeywords)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            this.pnlSuspenseActions.ResumeLayout(false);
            this.pnlSuspenseActions.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
