using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    partial class frmExportSummary
    {
        private IContainer components = null;
        private Label lblTitle;
        private Label lblSummary;
        private Grid dgvRows;
        private Button btnCancel;
        private PrimaryButton btnSend;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblTitle = new Label();
            lblSummary = new Label();
            dgvRows = new Grid();
            btnCancel = new Button();
            btnSend = new PrimaryButton();
            ((ISupportInitialize)dgvRows).BeginInit();
            SuspendLayout();

            lblTitle.AutoSize = true;
            lblTitle.Font = new Font("Segoe UI", 14f, FontStyle.Bold);
            lblTitle.ForeColor = Color.FromArgb(52, 58, 64);
            lblTitle.Location = new Point(18, 14);
            lblTitle.Name = "lblTitle";
            lblTitle.TabIndex = 0;

            lblSummary.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblSummary.Font = new Font("Segoe UI", 10.2f);
            lblSummary.ForeColor = Color.FromArgb(108, 117, 125);
            lblSummary.Location = new Point(20, 50);
            lblSummary.Name = "lblSummary";
            lblSummary.Size = new Size(940, 28);
            lblSummary.TabIndex = 1;

            dgvRows.AllowUserToAddRows = false;
            dgvRows.AllowUserToDeleteRows = false;
            dgvRows.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvRows.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            dgvRows.BackgroundColor = Color.White;
            dgvRows.Location = new Point(20, 86);
            dgvRows.Name = "dgvRows";
            dgvRows.ReadOnly = true;
            dgvRows.Size = new Size(940, 400);
            dgvRows.TabIndex = 2;

            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Font = new Font("Segoe UI", 10.2f);
            btnCancel.Location = new Point(700, 500);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(110, 36);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "Cancel";

            btnSend.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSend.DialogResult = DialogResult.Yes;
            btnSend.Font = new Font("Segoe UI", 10.2f, FontStyle.Bold);
            btnSend.Location = new Point(820, 500);
            btnSend.Name = "btnSend";
            btnSend.Size = new Size(140, 36);
            btnSend.TabIndex = 3;
            btnSend.Text = "Send to Tally";

            AcceptButton = btnSend;
            CancelButton = btnCancel;
            AutoScaleDimensions = new SizeF(8F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(240, 248, 255);
            ClientSize = new Size(980, 550);
            Controls.Add(lblTitle);
            Controls.Add(lblSummary);
            Controls.Add(dgvRows);
            Controls.Add(btnCancel);
            Controls.Add(btnSend);
            Font = new Font("Segoe UI", 9F);
            MinimizeBox = false;
            Name = "frmExportSummary";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Export Summary";
            Load += frmExportSummary_Load;
            Shown += frmExportSummary_Shown;
            ((ISupportInitialize)dgvRows).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
