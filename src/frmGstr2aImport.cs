/*
 * Lets the user pick one GSTR-2A workbook and passes its path to GstrFacadeManager.Gstr2aImport,
 * closing the form on success. The only state is _gstr2AFile: Browse sets it and Submit checks it.
 * The layout is built in code in InitializeComponent.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ExcelToTally.BLManager;

namespace ExcelToTally
{
    /// <summary>
    /// Turns one GSTR-2A portal workbook into the GSTR-2A sheet (GstrFacadeManager.Gstr2aImport).
    /// </summary>
    public class frmGstr2aImport : BaseForm
    {
        /// <summary>
        /// Null until a file is chosen.
        /// </summary>
        private string _gstr2AFile;

        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private Label label1;
        private Label lblFileName;
        private Button btnBrowse;
        private PrimaryButton btnSubmit;

        public frmGstr2aImport()
        {
            InitializeComponent();
        }

        private void frmGstr2aImport_Load(object sender, EventArgs e)
        {
            Icon = Properties.Resources.icon;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Filter = "Excel Files |*.xlsm; *.xlsx; *.csv";
                ofd.Title = "Select the GSTR 2A file";
                // Cancelling the dialog keeps any earlier selection.
                if (ofd.ShowDialog(this) != DialogResult.OK) return;
                _gstr2AFile = ofd.FileName;
                lblFileName.Text = Path.GetFileName(_gstr2AFile);
            }
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_gstr2AFile))
            {
                DialogService.ShowInfo("Please select the GSTR 2A file.");
                return;
            }

            // The import runs synchronously, so the UI blocks until it ends. On failure the form
            // stays open so the user can retry, and finally restores the cursor either way.
            Cursor = Cursors.WaitCursor;
            try
            {
                GstrFacadeManager.Gstr2aImport(_gstr2AFile);
                Close();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            groupBox1 = new GroupBox();
            label1 = new Label();
            lblFileName = new Label();
            btnBrowse = new Button();
            btnSubmit = new PrimaryButton();
            groupBox1.SuspendLayout();
            SuspendLayout();

            label1.AutoSize = true;
            label1.Location = new Point(14, 34);
            label1.Name = "label1";
            label1.Text = "GSTR 2A file";

            lblFileName.AutoEllipsis = true;
            lblFileName.ForeColor = Color.FromArgb(108, 117, 125);
            lblFileName.Location = new Point(120, 34);
            lblFileName.Name = "lblFileName";
            lblFileName.Size = new Size(220, 20);
            lblFileName.Text = "No file selected";

            btnBrowse.Location = new Point(346, 28);
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Size = new Size(74, 28);
            btnBrowse.TabIndex = 0;
            btnBrowse.Text = "Browse";
            btnBrowse.Click += btnBrowse_Click;

            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(lblFileName);
            groupBox1.Controls.Add(btnBrowse);
            groupBox1.Location = new Point(12, 12);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(436, 76);
            groupBox1.Text = "GSTR 2A Import";

            btnSubmit.Location = new Point(338, 100);
            btnSubmit.Name = "btnSubmit";
            btnSubmit.Size = new Size(110, 34);
            btnSubmit.TabIndex = 1;
            btnSubmit.Text = "Submit";
            btnSubmit.Click += btnSubmit_Click;

            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(240, 248, 255);
            ClientSize = new Size(460, 146);
            Controls.Add(groupBox1);
            Controls.Add(btnSubmit);
            Font = new Font("Segoe UI", 9F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmGstr2aImport";
            StartPosition = FormStartPosition.CenterParent;
            Text = "GSTR 2A Import";
            Load += frmGstr2aImport_Load;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
