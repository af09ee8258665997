using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    partial class frmMatchingLedger
    {
        private IContainer components = null;
        private Label lblTitle;
        private Label lblSummary;
        private Grid dgvMatches;
        private DataGridViewTextBoxColumn colExcelName;
        private DataGridViewComboBoxColumn colTallyName;
        private DataGridViewTextBoxColumn colScore;
        private Button btnClose;
        private PrimaryButton btnSave;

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
            dgvMatches = new Grid();
            colExcelName = new DataGridViewTextBoxColumn();
            colTallyName = new DataGridViewComboBoxColumn();
            colScore = new DataGridViewTextBoxColumn();
            btnClose = new Button();
            btnSave = new PrimaryButton();
            ((ISupportInitialize)dgvMatches).BeginInit();
            SuspendLayout();

            lblTitle.AutoSize = true;
            lblTitle.Font = new Font("Segoe UI", 14f, FontStyle.Bold);
            lblTitle.ForeColor = Color.FromArgb(52, 58, 64);
            lblTitle.Location = new Point(18, 14);
            lblTitle.Name = "lblTitle";
            lblTitle.TabIndex = 0;
            lblTitle.Text = "Matching names in Tally";

            lblSummary.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblSummary.Font = new Font("Segoe UI", 10.2f);
            lblSummary.ForeColor = Color.FromArgb(108, 117, 125);
            lblSummary.Location = new Point(20, 50);
            lblSummary.Name = "lblSummary";
            lblSummary.Size = new Size(760, 28);
            lblSummary.TabIndex = 1;

            colExcelName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colExcelName.DataPropertyName = "Excel Name";
            colExcelName.HeaderText = "Name in Excel";
            colExcelName.Name = "colExcelName";
            colExcelName.ReadOnly = true;

            colTallyName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colTallyName.DataPropertyName = "Tally Name";
            colTallyName.HeaderText = "Name in Tally";
            colTallyName.Name = "colTallyName";

            colScore.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colScore.DataPropertyName = "Match %";
            colScore.HeaderText = "Match %";
            colScore.Name = "colScore";
            colScore.ReadOnly = true;

            dgvMatches.AllowUserToAddRows = false;
            dgvMatches.AllowUserToDeleteRows = false;
            dgvMatches.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvMatches.BackgroundColor = Color.White;
            dgvMatches.Columns.AddRange(new DataGridViewColumn[] { colExcelName, colTallyName, colScore });
            dgvMatches.Location = new Point(20, 86);
            dgvMatches.Name = "dgvMatches";
            dgvMatches.Size = new Size(760, 400);
            dgvMatches.TabIndex = 2;

            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Font = new Font("Segoe UI", 10.2f);
            btnClose.Location = new Point(520, 500);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(110, 36);
            btnClose.TabIndex = 4;
            btnClose.Text = "Close";

            btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSave.Font = new Font("Segoe UI", 10.2f, FontStyle.Bold);
            btnSave.Location = new Point(640, 500);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(140, 36);
            btnSave.TabIndex = 3;
            btnSave.Text = "Save to Excel";
            btnSave.Click += btnSave_Click;

            CancelButton = btnClose;
            AutoScaleDimensions = new SizeF(8F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(240, 248, 255);
            ClientSize = new Size(800, 550);
            Controls.Add(lblTitle);
            Controls.Add(lblSummary);
            Controls.Add(dgvMatches);
            Controls.Add(btnClose);
            Controls.Add(btnSave);
            Font = new Font("Segoe UI", 9F);
            MinimizeBox = false;
            Name = "frmMatchingLedger";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Matching Names";
            Load += frmMatchingLedger_Load;
            ((ISupportInitialize)dgvMatches).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
