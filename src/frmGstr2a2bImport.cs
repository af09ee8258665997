/*
 * A Windows form that collects two sets of spreadsheet paths, up to 15 for GSTR 2A and 12 for GSTR
 * 2B, then on submit builds a combined table on a background thread through GstrFacadeManager. The
 * user then chooses between opening the Tally Excel import form on a prepared sheet and saving the
 * table as Excel. The two path lists are the only shared state: browse and clear handlers change
 * them, and submit copies them before the background work starts. Buttons are disabled while an
 * import runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ExcelToTally.BLManager;
using System.Threading.Tasks;

namespace ExcelToTally
{
    public class frmGstr2a2bImport : BaseForm
    {
        /// <summary>
        /// Paths keep the order they were picked in. Nothing removes duplicates, so picking the
        /// same file twice adds it twice.
        /// </summary>
        private List<string> _gstr2AFiles = new List<string>();
        private List<string> _gstr2BFiles = new List<string>();

        private System.ComponentModel.IContainer components = null;
        private PrimaryButton btnSubmit;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnClear2b;
        private System.Windows.Forms.Button btnClear2a;
        private System.Windows.Forms.Button btnBrowse2b;
        private System.Windows.Forms.Button btnBrowse2a;
        private System.Windows.Forms.Label lbl2bFileCount;
        private System.Windows.Forms.Label lbl2aFileCount;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;

        public frmGstr2a2bImport()
        {
            InitializeComponent();
        }

        private async void btnSubmit_Click(object sender, EventArgs e)
        {
            // Both lists must hold at least one path before any processing starts.
            if (_gstr2AFiles.Count == 0 || _gstr2BFiles.Count == 0)
            {
                DialogService.ShowInfo("Please select GSTR 2A and 2B files.");
                return;
            }

            // This blocks a second submit and any list edits until the awaited work ends. The
            // finally block re-enables the buttons even after an error.
            SetControlsEnabled(false);
            this.Cursor = Cursors.WaitCursor;
            // Starts as true, so if ProcessImportAsync throws, the error is handled and the form
            // still closes.
            bool closeForm = true;

            try
            {
                closeForm = await ProcessImportAsync();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                SetControlsEnabled(true);
            }

            // A false result keeps the form open with its selections so the user can try again.
            // This happens when the dialog is dismissed or there are no rows to export.
            if (closeForm)
                this.Close();
        }

        private async Task<bool> ProcessImportAsync()
        {
            // Array copies give the background task a snapshot that later changes to the fields
            // cannot affect.
            var gstr2AFiles = _gstr2AFiles.ToArray();
            var gstr2BFiles = _gstr2BFiles.ToArray();
            var dt = await Task.Run(() =>
                GstrFacadeManager.BuildGstr2a2bTable(gstr2AFiles, gstr2BFiles));

            // A null table is reported and returns true, which closes the form.
            if (dt == null)
            {
                DialogService.ShowInfo("Something went wrong, please try again");
                return true;
            }

            // Yes is treated as export to Tally and No as download. Any other result falls through
            // to false.
            var choice = AskExportOrDownload(dt.Rows.Count);
            if (choice == DialogResult.Yes)
            {
                return TryPrepareForTallyExport(dt);
            }
            else if (choice == DialogResult.No)
            {
                // Download option
                return await SaveGstr2A2BImportExportFileAsync(dt);
            }

            return false;
        }

        private DialogResult AskExportOrDownload(int rowCount)
        {
            var message = rowCount + " row(s) are ready from your GSTR 2A and 2B files.";

            using (var frm = new frmMessageBox(
                "GSTR 2A & 2B Import",
                "What would you like to do with the GSTR 2B purchase sheet?",
                message,
                "Export to Tally",
                "Download Excel"))
            {
                return frm.ShowDialog(this);
            }
        }

        private bool TryPrepareForTallyExport(System.Data.DataTable purchaseTable)
        {
            // The sheet splits the table into rows that can be exported and rows that are skipped.
            var sheet = Gstr2a2bTallyImportSheet.Create(purchaseTable);

            // With no exportable rows, this returns false so the form stays open.
            if (sheet.ExportableRowCount == 0)
            {
                DialogService.ShowInfo("No invoices matched between GSTR 2A and 2B, so there is nothing to export to Tally.");
                return false;
            }

            // Skipped rows only produce a warning. The export still goes ahead with the rows that
            // matched.
            if (sheet.SkippedRowCount > 0)
            {
                DialogService.ShowInfo(sheet.SkippedRowCount + " invoice(s) from GSTR 2B were not found in GSTR 2A and will not be exported to Tally. Use Download Excel to see them.");
            }

            using (var frmExcelImport = new frmExcelImport(AccountType.Multiple_purchase_as_invoice)
            {
                InitialFilePath = sheet.FilePath
            })
            {
                // This is modal, so true is returned only after the import form closes.
                frmExcelImport.ShowDialog(this);
            }

            return true;
        }

        private async Task<bool> SaveGstr2A2BImportExportFileAsync(System.Data.DataTable purchaseTable)
        {
            // Saving runs off the UI thread. The message appears only if the save did not throw.
            await Task.Run(() => GstrFacadeManager.SaveGstr2a2bExcel(purchaseTable));
            DialogService.ShowInfo("GSTR 2B Sheet exported..");
            return true;
        }

        private void btnBrowse2a_Click(object sender, EventArgs e)
        {
            BrowseFiles(_gstr2AFiles, 15, lbl2aFileCount);
        }

        private void btnBrowse2b_Click(object sender, EventArgs e)
        {
            BrowseFiles(_gstr2BFiles, 12, lbl2bFileCount);
        }

        /// <summary>
        /// Adds chosen paths up to maxFiles. For example, with 10 paths held, a max of 15 and 8
        /// newly selected, 18 exceeds 15, so canAdd is 5 and only the first 5 selections are added.
        /// </summary>
        private void BrowseFiles(List<string> list, int maxFiles, Label lbl)
        {
            try
            {
                using (var ofd = new OpenFileDialog())
                {
                    ofd.Multiselect = true;
                    ofd.RestoreDirectory = true;
                    ofd.Filter = "Excel Files |*.xlsm; *.xlsx; *.csv";

                    // Cancelling leaves both the list and the label unchanged.
                    if (ofd.ShowDialog() != DialogResult.OK) return;

                    var selected = ofd.FileNames;
                    if (list.Count + selected.Length > maxFiles)
                    {
                        int canAdd = maxFiles - list.Count;
                        DialogService.ShowInfo(string.Format("Maximum {0} files allowed. Adding first {1} selected file(s).", maxFiles, canAdd));
                        for (int i = 0; i < canAdd; i++) list.Add(selected[i]);
                    }
                    else
                    {
                        list.AddRange(selected);
                    }

                    UpdateFileCountLabel(lbl, list.Count, maxFiles);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void UpdateFileCountLabel(Label lbl, int count, int maxFiles)
        {
            // Zero shows the same text the designer sets at startup.
            lbl.Text = count == 0 ? "No files selected" : string.Format("{0} file(s) selected  (max {1})", count, maxFiles);
        }

        private void btnClear2a_Click(object sender, EventArgs e)
        {
            _gstr2AFiles.Clear();
            // The 15 here must match the limit passed in btnBrowse2a_Click, or the label will show
            // a different max.
            UpdateFileCountLabel(lbl2aFileCount, 0, 15);
        }

        private void btnClear2b_Click(object sender, EventArgs e)
        {
            _gstr2BFiles.Clear();
            // The 12 must likewise match btnBrowse2b_Click.
            UpdateFileCountLabel(lbl2bFileCount, 0, 12);
        }

        private void SetControlsEnabled(bool enabled)
        {
            btnSubmit.Enabled = enabled;
            btnBrowse2a.Enabled = enabled;
            btnBrowse2b.Enabled = enabled;
            btnClear2a.Enabled = enabled;
            btnClear2b.Enabled = enabled;
        }

        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer code creates it, so this check prevents a
            // null dereference.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls and wires each button's Click to its handler. Both count
        /// labels start as "No files selected".
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSubmit = new PrimaryButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnClear2b = new System.Windows.Forms.Button();
            this.btnClear2a = new System.Windows.Forms.Button();
            this.btnBrowse2b = new System.Windows.Forms.Button();
            this.btnBrowse2a = new System.Windows.Forms.Button();
            this.lbl2bFileCount = new System.Windows.Forms.Label();
            this.lbl2aFileCount = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSubmit
            // 
            this.btnSubmit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSubmit.Location = new System.Drawing.Point(381, 140);
            this.btnSubmit.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(116, 36);
            this.btnSubmit.TabIndex = 41;
            this.btnSubmit.Tag = "5";
            this.btnSubmit.Text = "Submit";
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnClear2b);
            this.groupBox1.Controls.Add(this.btnClear2a);
            this.groupBox1.Controls.Add(this.btnBrowse2b);
            this.groupBox1.Controls.Add(this.btnBrowse2a);
            this.groupBox1.Controls.Add(this.lbl2bFileCount);
            this.groupBox1.Controls.Add(this.lbl2aFileCount);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Font = new System.Drawing.Font("Segoe UI", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(9, 10);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBox1.Size = new System.Drawing.Size(502, 120);
            this.groupBox1.TabIndex = 40;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "GSTR 2A & 2B Import";
            // 
            // btnClear2b
            // 
            this.btnClear2b.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear2b.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnClear2b.Location = new System.Drawing.Point(424, 72);
            this.btnClear2b.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnClear2b.Name = "btnClear2b";
            this.btnClear2b.Size = new System.Drawing.Size(64, 28);
            this.btnClear2b.TabIndex = 67;
            this.btnClear2b.Text = "Clear";
            this.btnClear2b.UseVisualStyleBackColor = true;
            this.btnClear2b.Click += new System.EventHandler(this.btnClear2b_Click);
            // 
            // btnClear2a
            // 
            this.btnClear2a.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear2a.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnClear2a.Location = new System.Drawing.Point(424, 28);
            this.btnClear2a.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnClear2a.Name = "btnClear2a";
            this.btnClear2a.Size = new System.Drawing.Size(64, 28);
            this.btnClear2a.TabIndex = 66;
            this.btnClear2a.Text = "Clear";
            this.btnClear2a.UseVisualStyleBackColor = true;
            this.btnClear2a.Click += new System.EventHandler(this.btnClear2a_Click);
            // 
            // btnBrowse2b
            // 
            this.btnBrowse2b.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse2b.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnBrowse2b.Location = new System.Drawing.Point(346, 72);
            this.btnBrowse2b.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnBrowse2b.Name = "btnBrowse2b";
            this.btnBrowse2b.Size = new System.Drawing.Size(74, 28);
            this.btnBrowse2b.TabIndex = 65;
            this.btnBrowse2b.Text = "Browse";
            this.btnBrowse2b.UseVisualStyleBackColor = true;
            this.btnBrowse2b.Click += new System.EventHandler(this.btnBrowse2b_Click);
            // 
            // btnBrowse2a
            // 
            this.btnBrowse2a.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse2a.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnBrowse2a.Location = new System.Drawing.Point(346, 28);
            this.btnBrowse2a.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnBrowse2a.Name = "btnBrowse2a";
            this.btnBrowse2a.Size = new System.Drawing.Size(74, 28);
            this.btnBrowse2a.TabIndex = 64;
            this.btnBrowse2a.Text = "Browse";
            this.btnBrowse2a.UseVisualStyleBackColor = true;
            this.btnBrowse2a.Click += new System.EventHandler(this.btnBrowse2a_Click);
            // 
            // lbl2bFileCount
            // 
            this.lbl2bFileCount.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl2bFileCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(108)))), ((int)(((byte)(117)))), ((int)(((byte)(125)))));
            this.lbl2bFileCount.Location = new System.Drawing.Point(86, 77);
            this.lbl2bFileCount.Name = "lbl2bFileCount";
            this.lbl2bFileCount.Size = new System.Drawing.Size(252, 18);
            this.lbl2bFileCount.TabIndex = 37;
            this.lbl2bFileCount.Text = "No files selected";
            // 
            // lbl2aFileCount
            // 
            this.lbl2aFileCount.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl2aFileCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(108)))), ((int)(((byte)(117)))), ((int)(((byte)(125)))));
            this.lbl2aFileCount.Location = new System.Drawing.Point(86, 33);
            this.lbl2aFileCount.Name = "lbl2aFileCount";
            this.lbl2aFileCount.Size = new System.Drawing.Size(252, 18);
            this.lbl2aFileCount.TabIndex = 36;
            this.lbl2aFileCount.Text = "No files selected";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(5, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 21);
            this.label2.TabIndex = 35;
            this.label2.Text = "GSTR 2B";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(5, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 21);
            this.label1.TabIndex = 33;
            this.label1.Text = "GSTR 2A";
            // 
            // frmGstr2a2bImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 190);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.groupBox1);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGstr2a2bImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GSTR 2A & 2B Import";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
