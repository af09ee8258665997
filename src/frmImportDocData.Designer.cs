namespace ExcelToTally
{
    partial class frmImportDocData
    {
        private System.ComponentModel.IContainer components = null;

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
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblRange = new System.Windows.Forms.Label();
            this.lblMissingEntries = new System.Windows.Forms.Label();
            this.flpPartyColumn = new System.Windows.Forms.FlowLayoutPanel();
            this.lblPartyColumn = new System.Windows.Forms.Label();
            this.cmbPartyColumn = new System.Windows.Forms.ComboBox();
            this.dgvRows = new System.Windows.Forms.DataGridView();
            this.flpButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnImport = new PrimaryButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tlpMain.SuspendLayout();
            this.flpPartyColumn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRows)).BeginInit();
            this.flpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.lblTitle, 0, 0);
            this.tlpMain.Controls.Add(this.lblRange, 0, 1);
            this.tlpMain.Controls.Add(this.lblMissingEntries, 0, 2);
            this.tlpMain.Controls.Add(this.flpPartyColumn, 0, 3);
            this.tlpMain.Controls.Add(this.dgvRows, 0, 4);
            this.tlpMain.Controls.Add(this.flpButtons, 0, 5);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new System.Windows.Forms.Padding(16);
            this.tlpMain.RowCount = 6;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpMain.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.TabIndex = 0;
            // 
            // lblRange
            // 
            this.lblRange.AutoSize = true;
            this.lblRange.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblRange.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblRange.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.lblRange.Name = "lblRange";
            this.lblRange.TabIndex = 1;
            // 
            // lblMissingEntries
            // 
            this.lblMissingEntries.AutoSize = true;
            this.lblMissingEntries.BackColor = System.Drawing.Color.FromArgb(255, 243, 205);
            this.lblMissingEntries.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblMissingEntries.ForeColor = System.Drawing.Color.FromArgb(133, 100, 4);
            this.lblMissingEntries.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.lblMissingEntries.MaximumSize = new System.Drawing.Size(860, 0);
            this.lblMissingEntries.Name = "lblMissingEntries";
            this.lblMissingEntries.Padding = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.lblMissingEntries.TabIndex = 2;
            this.lblMissingEntries.Text = "Dravivia finished this statement with a warning: some entries may be missing. Check the balances before sending it to Tally.";
            this.lblMissingEntries.Visible = false;
            // 
            // flpPartyColumn
            // 
            this.flpPartyColumn.AutoSize = true;
            this.flpPartyColumn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpPartyColumn.Controls.Add(this.lblPartyColumn);
            this.flpPartyColumn.Controls.Add(this.cmbPartyColumn);
            this.flpPartyColumn.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.flpPartyColumn.Name = "flpPartyColumn";
            this.flpPartyColumn.TabIndex = 3;
            // 
            // lblPartyColumn
            // 
            this.lblPartyColumn.AutoSize = true;
            this.lblPartyColumn.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblPartyColumn.ForeColor = System.Drawing.Color.FromArgb(73, 80, 87);
            this.lblPartyColumn.Margin = new System.Windows.Forms.Padding(0, 6, 6, 0);
            this.lblPartyColumn.Name = "lblPartyColumn";
            this.lblPartyColumn.TabIndex = 0;
            this.lblPartyColumn.Text = "Party names from:";
            // 
            // cmbPartyColumn
            // 
            this.cmbPartyColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPartyColumn.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.cmbPartyColumn.Name = "cmbPartyColumn";
            this.cmbPartyColumn.Size = new System.Drawing.Size(200, 23);
            this.cmbPartyColumn.TabIndex = 1;
            // 
            // dgvRows
            // 
            this.dgvRows.AllowUserToAddRows = false;
            this.dgvRows.AllowUserToDeleteRows = false;
            this.dgvRows.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvRows.BackgroundColor = System.Drawing.Color.White;
            this.dgvRows.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRows.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRows.Margin = new System.Windows.Forms.Padding(0);
            this.dgvRows.Name = "dgvRows";
            this.dgvRows.ReadOnly = true;
            this.dgvRows.RowHeadersVisible = false;
            this.dgvRows.TabIndex = 4;
            // 
            // flpButtons
            // 
            this.flpButtons.AutoSize = true;
            this.flpButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpButtons.Controls.Add(this.btnCancel);
            this.flpButtons.Controls.Add(this.btnImport);
            this.flpButtons.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.flpButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpButtons.Margin = new System.Windows.Forms.Padding(0, 12, 0, 0);
            this.flpButtons.Name = "flpButtons";
            this.flpButtons.TabIndex = 5;
            // 
            // btnImport
            // 
            this.btnImport.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnImport.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(130, 32);
            this.btnImport.TabIndex = 0;
            this.btnImport.Text = "Send to Tally";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 32);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmImportDocData
            // 
            this.AcceptButton = this.btnImport;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(900, 560);
            this.Controls.Add(this.tlpMain);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.MinimizeBox = false;
            this.Name = "frmImportDocData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Custom import";
            this.Load += new System.EventHandler(this.frmImportDocData_Load);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.flpPartyColumn.ResumeLayout(false);
            this.flpPartyColumn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRows)).EndInit();
            this.flpButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblRange;
        private System.Windows.Forms.Label lblMissingEntries;
        private System.Windows.Forms.FlowLayoutPanel flpPartyColumn;
        private System.Windows.Forms.Label lblPartyColumn;
        private System.Windows.Forms.ComboBox cmbPartyColumn;
        private System.Windows.Forms.DataGridView dgvRows;
        private System.Windows.Forms.FlowLayoutPanel flpButtons;
        private PrimaryButton btnImport;
        private System.Windows.Forms.Button btnCancel;
    }
}
