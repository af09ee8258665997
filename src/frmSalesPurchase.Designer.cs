namespace ExcelToTally
{
    partial class frmSalesPurchase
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
            this.lblMainHeading = new System.Windows.Forms.Label();
            this.lblSubHeading = new System.Windows.Forms.Label();
            this.panelCard = new System.Windows.Forms.Panel();
            this.pbExample = new System.Windows.Forms.PictureBox();
            this.btnAddasQuickAction = new System.Windows.Forms.Button();
            this.btnOpenTemplate = new PrimaryButton();
            this.groupBoxImportFormat = new System.Windows.Forms.GroupBox();
            this.btnAsVoucher = new System.Windows.Forms.Button();
            this.btnAsInvoice = new System.Windows.Forms.Button();
            this.groupBoxGstFormat = new System.Windows.Forms.GroupBox();
            this.btnGstRateColumn = new System.Windows.Forms.Button();
            this.btnGstRateRow = new System.Windows.Forms.Button();
            this.groupBoxSalesPurchase = new System.Windows.Forms.GroupBox();
            this.btnPurchase = new System.Windows.Forms.Button();
            this.btnSales = new System.Windows.Forms.Button();
            this.lblDescription = new System.Windows.Forms.Label();
            this.btnNeedHelp = new System.Windows.Forms.Button();
            this.panelCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbExample)).BeginInit();
            this.groupBoxImportFormat.SuspendLayout();
            this.groupBoxGstFormat.SuspendLayout();
            this.groupBoxSalesPurchase.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMainHeading
            // 
            this.lblMainHeading.AutoSize = true;
            this.lblMainHeading.Font = new System.Drawing.Font("Segoe UI", 16.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMainHeading.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblMainHeading.Location = new System.Drawing.Point(9, 6);
            this.lblMainHeading.Name = "lblMainHeading";
            this.lblMainHeading.Size = new System.Drawing.Size(269, 30);
            this.lblMainHeading.TabIndex = 0;
            this.lblMainHeading.Text = "Sales && Purchase Import";
            // 
            // lblSubHeading
            // 
            this.lblSubHeading.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubHeading.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblSubHeading.Location = new System.Drawing.Point(9, 41);
            this.lblSubHeading.Name = "lblSubHeading";
            this.lblSubHeading.Size = new System.Drawing.Size(600, 41);
            this.lblSubHeading.TabIndex = 1;
            this.lblSubHeading.Text = "Easily import your Sales or Purchase data from Excel to Tally (without inventory). You can also add this feature to the Quick Access menu for faster use.";
            // 
            // panelCard
            // 
            this.panelCard.BackColor = System.Drawing.Color.White;
            this.panelCard.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCard.Controls.Add(this.pbExample);
            this.panelCard.Controls.Add(this.btnAddasQuickAction);
            this.panelCard.Controls.Add(this.btnOpenTemplate);
            this.panelCard.Controls.Add(this.groupBoxImportFormat);
            this.panelCard.Controls.Add(this.groupBoxGstFormat);
            this.panelCard.Controls.Add(this.groupBoxSalesPurchase);
            this.panelCard.Controls.Add(this.lblDescription);
            this.panelCard.Location = new System.Drawing.Point(10, 84);
            this.panelCard.Name = "panelCard";
            this.panelCard.Padding = new System.Windows.Forms.Padding(15);
            this.panelCard.Size = new System.Drawing.Size(600, 490);
            this.panelCard.TabIndex = 2;
            // 
            // pbExample
            // 
            this.pbExample.Image = global::ExcelToTally.Properties.Resources.gst_row_wise_example;
            this.pbExample.Location = new System.Drawing.Point(18, 307);
            this.pbExample.Margin = new System.Windows.Forms.Padding(2);
            this.pbExample.Name = "pbExample";
            this.pbExample.Size = new System.Drawing.Size(563, 123);
            this.pbExample.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbExample.TabIndex = 2;
            this.pbExample.TabStop = false;
            // 
            // btnAddasQuickAction
            // 
            this.btnAddasQuickAction.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnAddasQuickAction.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAddasQuickAction.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(158, 158, 158);
            this.btnAddasQuickAction.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(222, 226, 230);
            this.btnAddasQuickAction.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(233, 236, 239);
            this.btnAddasQuickAction.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddasQuickAction.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnAddasQuickAction.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.btnAddasQuickAction.Image = global::ExcelToTally.Properties.Resources.addpc;
            this.btnAddasQuickAction.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddasQuickAction.Location = new System.Drawing.Point(17, 452);
            this.btnAddasQuickAction.Name = "btnAddasQuickAction";
            this.btnAddasQuickAction.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.btnAddasQuickAction.Size = new System.Drawing.Size(161, 28);
            this.btnAddasQuickAction.TabIndex = 14;
            this.btnAddasQuickAction.Text = "Add as Quick Action";
            this.btnAddasQuickAction.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAddasQuickAction.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAddasQuickAction.UseVisualStyleBackColor = false;
            this.btnAddasQuickAction.Click += new System.EventHandler(this.BtnAddAsQuickAction_Click);
            // 
            // btnOpenTemplate
            // 
            this.btnOpenTemplate.Image = global::ExcelToTally.Properties.Resources.sheet;
            this.btnOpenTemplate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOpenTemplate.Location = new System.Drawing.Point(203, 440);
            this.btnOpenTemplate.Name = "btnOpenTemplate";
            this.btnOpenTemplate.Size = new System.Drawing.Size(192, 36);
            this.btnOpenTemplate.TabIndex = 1;
            this.btnOpenTemplate.Text = "Open Template";
            this.btnOpenTemplate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOpenTemplate.Click += new System.EventHandler(this.BtnOpenTemplate_Click);
            // 
            // groupBoxImportFormat
            // 
            this.groupBoxImportFormat.BackColor = System.Drawing.Color.White;
            this.groupBoxImportFormat.Controls.Add(this.btnAsVoucher);
            this.groupBoxImportFormat.Controls.Add(this.btnAsInvoice);
            this.groupBoxImportFormat.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.groupBoxImportFormat.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.groupBoxImportFormat.Location = new System.Drawing.Point(17, 193);
            this.groupBoxImportFormat.Name = "groupBoxImportFormat";
            this.groupBoxImportFormat.Padding = new System.Windows.Forms.Padding(15, 10, 15, 15);
            this.groupBoxImportFormat.Size = new System.Drawing.Size(562, 81);
            this.groupBoxImportFormat.TabIndex = 3;
            this.groupBoxImportFormat.TabStop = false;
            this.groupBoxImportFormat.Text = "Choose Import Format";
            // 
            // btnAsVoucher
            // 
            this.btnAsVoucher.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnAsVoucher.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAsVoucher.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnAsVoucher.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAsVoucher.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAsVoucher.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnAsVoucher.Location = new System.Drawing.Point(22, 23);
            this.btnAsVoucher.Name = "btnAsVoucher";
            this.btnAsVoucher.Padding = new System.Windows.Forms.Padding(11, 6, 11, 6);
            this.btnAsVoucher.Size = new System.Drawing.Size(248, 41);
            this.btnAsVoucher.TabIndex = 1;
            this.btnAsVoucher.Text = "As Voucher";
            this.btnAsVoucher.UseVisualStyleBackColor = false;
            this.btnAsVoucher.Click += new System.EventHandler(this.ImportFormatButton_Click);
            // 
            // btnAsInvoice
            // 
            this.btnAsInvoice.BackColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnAsInvoice.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAsInvoice.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnAsInvoice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAsInvoice.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAsInvoice.ForeColor = System.Drawing.Color.White;
            this.btnAsInvoice.Location = new System.Drawing.Point(292, 23);
            this.btnAsInvoice.Name = "btnAsInvoice";
            this.btnAsInvoice.Padding = new System.Windows.Forms.Padding(11, 6, 11, 6);
            this.btnAsInvoice.Size = new System.Drawing.Size(248, 41);
            this.btnAsInvoice.TabIndex = 0;
            this.btnAsInvoice.Text = "As Invoice";
            this.btnAsInvoice.UseVisualStyleBackColor = false;
            this.btnAsInvoice.Click += new System.EventHandler(this.ImportFormatButton_Click);
            // 
            // groupBoxGstFormat
            // 
            this.groupBoxGstFormat.BackColor = System.Drawing.Color.White;
            this.groupBoxGstFormat.Controls.Add(this.btnGstRateColumn);
            this.groupBoxGstFormat.Controls.Add(this.btnGstRateRow);
            this.groupBoxGstFormat.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.groupBoxGstFormat.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.groupBoxGstFormat.Location = new System.Drawing.Point(18, 107);
            this.groupBoxGstFormat.Name = "groupBoxGstFormat";
            this.groupBoxGstFormat.Padding = new System.Windows.Forms.Padding(15, 10, 15, 15);
            this.groupBoxGstFormat.Size = new System.Drawing.Size(562, 79);
            this.groupBoxGstFormat.TabIndex = 2;
            this.groupBoxGstFormat.TabStop = false;
            this.groupBoxGstFormat.Text = "Choose GST Rate Format";
            // 
            // btnGstRateColumn
            // 
            this.btnGstRateColumn.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnGstRateColumn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGstRateColumn.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnGstRateColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGstRateColumn.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGstRateColumn.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnGstRateColumn.Location = new System.Drawing.Point(292, 24);
            this.btnGstRateColumn.Name = "btnGstRateColumn";
            this.btnGstRateColumn.Padding = new System.Windows.Forms.Padding(11, 6, 11, 6);
            this.btnGstRateColumn.Size = new System.Drawing.Size(248, 41);
            this.btnGstRateColumn.TabIndex = 1;
            this.btnGstRateColumn.Text = "GST Rate Column Wise";
            this.btnGstRateColumn.UseVisualStyleBackColor = false;
            this.btnGstRateColumn.Click += new System.EventHandler(this.GstFormatButton_Click);
            // 
            // btnGstRateRow
            // 
            this.btnGstRateRow.BackColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnGstRateRow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGstRateRow.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnGstRateRow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGstRateRow.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGstRateRow.ForeColor = System.Drawing.Color.White;
            this.btnGstRateRow.Location = new System.Drawing.Point(22, 24);
            this.btnGstRateRow.Name = "btnGstRateRow";
            this.btnGstRateRow.Padding = new System.Windows.Forms.Padding(11, 6, 11, 6);
            this.btnGstRateRow.Size = new System.Drawing.Size(248, 41);
            this.btnGstRateRow.TabIndex = 0;
            this.btnGstRateRow.Text = "GST Rate Row Wise";
            this.btnGstRateRow.UseVisualStyleBackColor = false;
            this.btnGstRateRow.Click += new System.EventHandler(this.GstFormatButton_Click);
            // 
            // groupBoxSalesPurchase
            // 
            this.groupBoxSalesPurchase.BackColor = System.Drawing.Color.White;
            this.groupBoxSalesPurchase.Controls.Add(this.btnPurchase);
            this.groupBoxSalesPurchase.Controls.Add(this.btnSales);
            this.groupBoxSalesPurchase.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.groupBoxSalesPurchase.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.groupBoxSalesPurchase.Location = new System.Drawing.Point(18, 18);
            this.groupBoxSalesPurchase.Name = "groupBoxSalesPurchase";
            this.groupBoxSalesPurchase.Padding = new System.Windows.Forms.Padding(15, 10, 15, 15);
            this.groupBoxSalesPurchase.Size = new System.Drawing.Size(562, 81);
            this.groupBoxSalesPurchase.TabIndex = 0;
            this.groupBoxSalesPurchase.TabStop = false;
            this.groupBoxSalesPurchase.Text = "Choose Sales or Purchase";
            // 
            // btnPurchase
            // 
            this.btnPurchase.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnPurchase.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPurchase.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnPurchase.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPurchase.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPurchase.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnPurchase.Location = new System.Drawing.Point(292, 24);
            this.btnPurchase.Name = "btnPurchase";
            this.btnPurchase.Padding = new System.Windows.Forms.Padding(11, 6, 11, 6);
            this.btnPurchase.Size = new System.Drawing.Size(248, 41);
            this.btnPurchase.TabIndex = 1;
            this.btnPurchase.Text = "Purchase";
            this.btnPurchase.UseVisualStyleBackColor = false;
            this.btnPurchase.Click += new System.EventHandler(this.SalesPurchaseButton_Click);
            // 
            // btnSales
            // 
            this.btnSales.BackColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnSales.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSales.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnSales.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSales.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSales.ForeColor = System.Drawing.Color.White;
            this.btnSales.Location = new System.Drawing.Point(22, 24);
            this.btnSales.Name = "btnSales";
            this.btnSales.Padding = new System.Windows.Forms.Padding(11, 6, 11, 6);
            this.btnSales.Size = new System.Drawing.Size(248, 41);
            this.btnSales.TabIndex = 0;
            this.btnSales.Text = "Sales";
            this.btnSales.UseVisualStyleBackColor = false;
            this.btnSales.Click += new System.EventHandler(this.SalesPurchaseButton_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblDescription.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblDescription.Location = new System.Drawing.Point(15, 277);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(562, 20);
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Text = "GST can be set column-wise (single or CGST/SGST/IGST columns) or row-wise with multiple rates.";
            // 
            // btnNeedHelp
            // 
            this.btnNeedHelp.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnNeedHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNeedHelp.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(158, 158, 158);
            this.btnNeedHelp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(222, 226, 230);
            this.btnNeedHelp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(233, 236, 239);
            this.btnNeedHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNeedHelp.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnNeedHelp.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.btnNeedHelp.Image = global::ExcelToTally.Properties.Resources.icons8_help_20;
            this.btnNeedHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNeedHelp.Location = new System.Drawing.Point(508, 11);
            this.btnNeedHelp.Name = "btnNeedHelp";
            this.btnNeedHelp.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.btnNeedHelp.Size = new System.Drawing.Size(100, 28);
            this.btnNeedHelp.TabIndex = 14;
            this.btnNeedHelp.Text = "Need Help";
            this.btnNeedHelp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnNeedHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnNeedHelp.UseVisualStyleBackColor = false;
            this.btnNeedHelp.Click += new System.EventHandler(this.BtnNeedHelp_Click);
            // 
            // frmSalesPurchase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(240, 248, 255);
            this.ClientSize = new System.Drawing.Size(620, 584);
            this.Controls.Add(this.btnNeedHelp);
            this.Controls.Add(this.panelCard);
            this.Controls.Add(this.lblSubHeading);
            this.Controls.Add(this.lblMainHeading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSalesPurchase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sales/Purchase Import";
            this.Load += new System.EventHandler(this.frmSalesPurchase_Load);
            this.panelCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbExample)).EndInit();
            this.groupBoxImportFormat.ResumeLayout(false);
            this.groupBoxGstFormat.ResumeLayout(false);
            this.groupBoxSalesPurchase.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblMainHeading;
        private System.Windows.Forms.Label lblSubHeading;
        private System.Windows.Forms.Panel panelCard;
        private PrimaryButton btnOpenTemplate;
        private System.Windows.Forms.GroupBox groupBoxImportFormat;
        private System.Windows.Forms.Button btnAsVoucher;
        private System.Windows.Forms.Button btnAsInvoice;
        private System.Windows.Forms.GroupBox groupBoxGstFormat;
        private System.Windows.Forms.Button btnGstRateColumn;
        private System.Windows.Forms.Button btnGstRateRow;
        private System.Windows.Forms.GroupBox groupBoxSalesPurchase;
        private System.Windows.Forms.Button btnPurchase;
        private System.Windows.Forms.Button btnSales;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Button btnNeedHelp;
        private System.Windows.Forms.Button btnAddasQuickAction;
        private System.Windows.Forms.PictureBox pbExample;
    }
}
