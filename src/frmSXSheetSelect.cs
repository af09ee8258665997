/*
 * Lists the sheets of a workbook in a drop-down and returns the chosen sheet's own Index when the
 * user confirms. The list is filled on load with the first entry preselected, and Continue checks
 * that a sheet is selected before closing with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Asks the uploader to choose which sheet of a multi-sheet workbook holds their
    /// statement.
    /// </summary>
    public class frmSXSheetSelect : BaseForm
    {
        /// <summary>
        /// Never null; a null argument becomes an empty list, which leaves the drop-down empty.
        /// </summary>
        private readonly List<DraviViaExcelSheet> theSheets;

        /// <summary>
        /// Set only on Continue; after Cancel it keeps its default of 0, so check DialogResult
        /// first.
        /// </summary>
        public int SelectedSheetIndex { get; private set; }

        public frmSXSheetSelect(List<DraviViaExcelSheet> sheets)
        {
            InitializeComponent();
            theSheets = sheets ?? new List<DraviViaExcelSheet>();
        }

        private void frmSXSheetSelect_Load(object sender, EventArgs e)
        {
            try
            {
                this.Icon = Properties.Resources.icon;
                PopulateSheetChoices();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        private void PopulateSheetChoices()
        {
            foreach (DraviViaExcelSheet sheet in theSheets)
                cboSheets.Items.Add(sheet);

            // Preselecting the first sheet lets Enter (AcceptButton is Continue) confirm
            // immediately.
            if (cboSheets.Items.Count > 0)
                cboSheets.SelectedIndex = 0;
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            DraviViaExcelSheet chosen = cboSheets.SelectedItem as DraviViaExcelSheet;
            // SelectedItem is null only when there are no sheets, since the DropDownList style
            // blocks typed text.
            if (chosen == null)
            {
                MessageBox.Show("Please select a sheet.", "Validation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Uses the sheet's Index property, not its position in the drop-down.
            SelectedSheetIndex = chosen.Index;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        // ============================================================
        //  DESIGNER
        // ============================================================

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblMainHeading = new System.Windows.Forms.Label();
            this.panelCard = new System.Windows.Forms.Panel();
            this.lblPrompt = new System.Windows.Forms.Label();
            this.cboSheets = new System.Windows.Forms.ComboBox();
            this.btnSelect = new PrimaryButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panelCard.SuspendLayout();
            this.SuspendLayout();

            this.lblMainHeading.AutoSize = true;
            this.lblMainHeading.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            this.lblMainHeading.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblMainHeading.Location = new System.Drawing.Point(20, 16);
            this.lblMainHeading.Name = "lblMainHeading";
            this.lblMainHeading.Size = new System.Drawing.Size(210, 32);
            this.lblMainHeading.TabIndex = 0;
            this.lblMainHeading.Text = "Choose a sheet";

            this.panelCard.BackColor = System.Drawing.Color.White;
            this.panelCard.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCard.Controls.Add(this.lblPrompt);
            this.panelCard.Controls.Add(this.cboSheets);
            this.panelCard.Controls.Add(this.btnSelect);
            this.panelCard.Controls.Add(this.btnCancel);
            this.panelCard.Location = new System.Drawing.Point(20, 58);
            this.panelCard.Name = "panelCard";
            this.panelCard.Padding = new System.Windows.Forms.Padding(20, 18, 20, 18);
            this.panelCard.Size = new System.Drawing.Size(500, 194);
            this.panelCard.TabIndex = 1;

            this.lblPrompt.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblPrompt.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblPrompt.Location = new System.Drawing.Point(22, 20);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(452, 46);
            this.lblPrompt.TabIndex = 0;
            this.lblPrompt.Text = "This workbook has more than one sheet. Select the sheet that holds your bank statement.";

            this.cboSheets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSheets.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.cboSheets.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.cboSheets.Location = new System.Drawing.Point(22, 72);
            this.cboSheets.Name = "cboSheets";
            this.cboSheets.Size = new System.Drawing.Size(452, 33);
            this.cboSheets.TabIndex = 1;

            this.btnSelect.Location = new System.Drawing.Point(230, 122);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(120, 36);
            this.btnSelect.TabIndex = 2;
            this.btnSelect.Text = "Continue";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);

            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(158, 158, 158);
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(108, 108, 108);
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(133, 133, 133);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI Semibold", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(354, 122);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Padding = new System.Windows.Forms.Padding(13, 0, 13, 0);
            this.btnCancel.Size = new System.Drawing.Size(120, 36);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.AcceptButton = this.btnSelect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(240, 248, 255);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(540, 272);
            this.Controls.Add(this.panelCard);
            this.Controls.Add(this.lblMainHeading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSXSheetSelect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Sheet";
            this.Load += new System.EventHandler(this.frmSXSheetSelect_Load);
            this.panelCard.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblMainHeading;
        private System.Windows.Forms.Panel panelCard;
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.ComboBox cboSheets;
        private PrimaryButton btnSelect;
        private System.Windows.Forms.Button btnCancel;
    }
}
