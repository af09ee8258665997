using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    partial class frmUnsavedChanges
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.cardSave = new RoundedPanel();
            this.lblSaveHint = new Label();
            this.lblSaveAction = new Label();
            this.cardKeep = new RoundedPanel();
            this.lblKeepHint = new Label();
            this.lblKeepAction = new Label();
            this.cardDiscard = new RoundedPanel();
            this.lblDiscardHint = new Label();
            this.lblDiscardAction = new Label();
            this.cardSave.SuspendLayout();
            this.cardKeep.SuspendLayout();
            this.cardDiscard.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Segoe UI", 16.2F, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblTitle.Location = new Point(24, 22);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(319, 30);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "You have unsaved changes";
            // 
            // cardSave
            // 
            this.cardSave.BackColor = Color.FromArgb(40, 167, 69);
            this.cardSave.BorderColor = Color.FromArgb(40, 167, 69);
            this.cardSave.BorderStyle = BorderStyle.None;
            this.cardSave.Controls.Add(this.lblSaveHint);
            this.cardSave.Controls.Add(this.lblSaveAction);
            this.cardSave.CornerBackColor = Color.White;
            this.cardSave.CornerRadius = 8;
            this.cardSave.Cursor = Cursors.Hand;
            this.cardSave.Location = new Point(24, 72);
            this.cardSave.Name = "cardSave";
            this.cardSave.Size = new Size(422, 72);
            this.cardSave.TabIndex = 1;
            // 
            // lblSaveHint
            // 
            this.lblSaveHint.Cursor = Cursors.Hand;
            this.lblSaveHint.Font = new Font("Segoe UI", 9.5F);
            this.lblSaveHint.ForeColor = Color.FromArgb(222, 243, 228);
            this.lblSaveHint.Location = new Point(18, 40);
            this.lblSaveHint.Name = "lblSaveHint";
            this.lblSaveHint.Size = new Size(386, 20);
            this.lblSaveHint.TabIndex = 1;
            this.lblSaveHint.Text = "Your work is kept - continue later from Pending Work";
            // 
            // lblSaveAction
            // 
            this.lblSaveAction.Cursor = Cursors.Hand;
            this.lblSaveAction.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.lblSaveAction.ForeColor = Color.White;
            this.lblSaveAction.Location = new Point(18, 12);
            this.lblSaveAction.Name = "lblSaveAction";
            this.lblSaveAction.Size = new Size(386, 26);
            this.lblSaveAction.TabIndex = 0;
            this.lblSaveAction.Text = "Save and close";
            // 
            // cardKeep
            // 
            this.cardKeep.BackColor = Color.FromArgb(248, 249, 250);
            this.cardKeep.BorderColor = Color.FromArgb(222, 226, 230);
            this.cardKeep.BorderStyle = BorderStyle.None;
            this.cardKeep.Controls.Add(this.lblKeepHint);
            this.cardKeep.Controls.Add(this.lblKeepAction);
            this.cardKeep.CornerBackColor = Color.White;
            this.cardKeep.CornerRadius = 8;
            this.cardKeep.Cursor = Cursors.Hand;
            this.cardKeep.Location = new Point(24, 156);
            this.cardKeep.Name = "cardKeep";
            this.cardKeep.Size = new Size(422, 72);
            this.cardKeep.TabIndex = 2;
            // 
            // lblKeepHint
            // 
            this.lblKeepHint.Cursor = Cursors.Hand;
            this.lblKeepHint.Font = new Font("Segoe UI", 9.5F);
            this.lblKeepHint.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblKeepHint.Location = new Point(18, 40);
            this.lblKeepHint.Name = "lblKeepHint";
            this.lblKeepHint.Size = new Size(386, 20);
            this.lblKeepHint.TabIndex = 1;
            this.lblKeepHint.Text = "Go back and continue working on this screen";
            // 
            // lblKeepAction
            // 
            this.lblKeepAction.Cursor = Cursors.Hand;
            this.lblKeepAction.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.lblKeepAction.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblKeepAction.Location = new Point(18, 12);
            this.lblKeepAction.Name = "lblKeepAction";
            this.lblKeepAction.Size = new Size(386, 26);
            this.lblKeepAction.TabIndex = 0;
            this.lblKeepAction.Text = "Keep editing";
            // 
            // cardDiscard
            // 
            this.cardDiscard.BackColor = Color.FromArgb(253, 242, 243);
            this.cardDiscard.BorderColor = Color.FromArgb(245, 194, 199);
            this.cardDiscard.BorderStyle = BorderStyle.None;
            this.cardDiscard.Controls.Add(this.lblDiscardHint);
            this.cardDiscard.Controls.Add(this.lblDiscardAction);
            this.cardDiscard.CornerBackColor = Color.White;
            this.cardDiscard.CornerRadius = 8;
            this.cardDiscard.Cursor = Cursors.Hand;
            this.cardDiscard.Location = new Point(24, 240);
            this.cardDiscard.Name = "cardDiscard";
            this.cardDiscard.Size = new Size(422, 72);
            this.cardDiscard.TabIndex = 3;
            // 
            // lblDiscardHint
            // 
            this.lblDiscardHint.Cursor = Cursors.Hand;
            this.lblDiscardHint.Font = new Font("Segoe UI", 9.5F);
            this.lblDiscardHint.ForeColor = Color.FromArgb(176, 42, 55);
            this.lblDiscardHint.Location = new Point(18, 40);
            this.lblDiscardHint.Name = "lblDiscardHint";
            this.lblDiscardHint.Size = new Size(386, 20);
            this.lblDiscardHint.TabIndex = 1;
            this.lblDiscardHint.Text = "Everything you changed will be lost";
            // 
            // lblDiscardAction
            // 
            this.lblDiscardAction.Cursor = Cursors.Hand;
            this.lblDiscardAction.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.lblDiscardAction.ForeColor = Color.FromArgb(220, 53, 69);
            this.lblDiscardAction.Location = new Point(18, 12);
            this.lblDiscardAction.Name = "lblDiscardAction";
            this.lblDiscardAction.Size = new Size(386, 26);
            this.lblDiscardAction.TabIndex = 0;
            this.lblDiscardAction.Text = "Discard and close";
            // 
            // frmUnsavedChanges
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(470, 336);
            this.Controls.Add(this.cardDiscard);
            this.Controls.Add(this.cardKeep);
            this.Controls.Add(this.cardSave);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUnsavedChanges";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Unsaved changes";
            this.cardSave.ResumeLayout(false);
            this.cardKeep.ResumeLayout(false);
            this.cardDiscard.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label lblTitle;
        private RoundedPanel cardSave;
        private Label lblSaveAction;
        private Label lblSaveHint;
        private RoundedPanel cardKeep;
        private Label lblKeepAction;
        private Label lblKeepHint;
        private RoundedPanel cardDiscard;
        private Label lblDiscardAction;
        private Label lblDiscardHint;
    }
}
