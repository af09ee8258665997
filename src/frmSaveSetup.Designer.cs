using System;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    partial class frmSaveSetup
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblHeading;
        private Label lblHint;
        private Label lblName;
        private TextBox txtName;
        private Label lblNameProblem;
        private Button btnSecondary;
        private PrimaryButton btnSave;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblHeading = new Label();
            this.lblHint = new Label();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblNameProblem = new Label();
            this.btnSecondary = new Button();
            this.btnSave = new PrimaryButton();
            this.SuspendLayout();
            // 
            // lblHeading
            // 
            this.lblHeading.AutoSize = true;
            this.lblHeading.Font = new Font("Segoe UI", 14F, FontStyle.Bold);
            this.lblHeading.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblHeading.Location = new Point(24, 20);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.Size = new Size(200, 32);
            this.lblHeading.TabIndex = 0;
            this.lblHeading.Text = "Save this setup";
            // 
            // lblHint
            // 
            this.lblHint.Font = new Font("Segoe UI", 10.2F);
            this.lblHint.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblHint.Location = new Point(26, 58);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new Size(560, 48);
            this.lblHint.TabIndex = 1;
            this.lblHint.Text = "Next time you open a file like this, we fill in the columns for you.";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new Font("Segoe UI", 10.2F, FontStyle.Bold);
            this.lblName.ForeColor = Color.FromArgb(33, 37, 41);
            this.lblName.Location = new Point(26, 114);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(100, 23);
            this.lblName.TabIndex = 2;
            this.lblName.Text = "Setup name";
            // 
            // txtName
            // 
            this.txtName.Font = new Font("Segoe UI", 12F);
            this.txtName.Location = new Point(26, 140);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(560, 34);
            this.txtName.TabIndex = 3;
            this.txtName.TextChanged += new EventHandler(this.txtName_TextChanged);
            // 
            // lblNameProblem
            // 
            this.lblNameProblem.Font = new Font("Segoe UI", 9.75F);
            this.lblNameProblem.ForeColor = Color.FromArgb(214, 106, 0);
            this.lblNameProblem.Location = new Point(26, 180);
            this.lblNameProblem.Name = "lblNameProblem";
            this.lblNameProblem.Size = new Size(560, 24);
            this.lblNameProblem.TabIndex = 4;
            // 
            // btnSecondary
            // 
            this.btnSecondary.BackColor = Color.FromArgb(158, 158, 158);
            this.btnSecondary.Cursor = Cursors.Hand;
            this.btnSecondary.FlatAppearance.BorderSize = 0;
            this.btnSecondary.FlatAppearance.MouseDownBackColor = Color.FromArgb(108, 108, 108);
            this.btnSecondary.FlatAppearance.MouseOverBackColor = Color.FromArgb(133, 133, 133);
            this.btnSecondary.FlatStyle = FlatStyle.Flat;
            this.btnSecondary.Font = new Font("Segoe UI Semibold", 10.2F, FontStyle.Bold);
            this.btnSecondary.ForeColor = Color.White;
            this.btnSecondary.Location = new Point(266, 216);
            this.btnSecondary.Name = "btnSecondary";
            this.btnSecondary.Padding = new Padding(10, 0, 10, 0);
            this.btnSecondary.Size = new Size(150, 36);
            this.btnSecondary.TabIndex = 6;
            this.btnSecondary.Text = "Cancel";
            this.btnSecondary.UseVisualStyleBackColor = false;
            this.btnSecondary.Click += new EventHandler(this.btnSkip_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(426, 216);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(160, 36);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "Save setup";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // frmSaveSetup
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(612, 272);
            this.Controls.Add(this.lblHeading);
            this.Controls.Add(this.lblHint);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblNameProblem);
            this.Controls.Add(this.btnSecondary);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSaveSetup";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Save this setup";
            this.Shown += new EventHandler(this.frmSaveSetup_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
