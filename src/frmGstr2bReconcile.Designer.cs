namespace ExcelToTally
{
	partial class frmGstr2bReconcile
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private PrimaryButton btnSubmit;

		private System.Windows.Forms.GroupBox grpFileSelection;
		private System.Windows.Forms.Button btnClear2b;
		private System.Windows.Forms.Button btnBrowse2b;
		private System.Windows.Forms.Label lbl2bFileCount;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnBrowseTallySheet;
		private System.Windows.Forms.TextBox txtTallySheet;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox grpColumnMapping;
		private System.Windows.Forms.Label lblTallySheetSelect;
		private System.Windows.Forms.ComboBox cmbTallySheet;
		private System.Windows.Forms.Label lblDataStartRow;
		private System.Windows.Forms.TextBox txtDataStartRow;
		private System.Windows.Forms.Label lblDataEndRow;
		private System.Windows.Forms.TextBox txtDataEndRow;
		private System.Windows.Forms.Label lblInvoiceDateCol;
		private System.Windows.Forms.TextBox txtInvoiceDateCol;
		private System.Windows.Forms.Label lblPartyCol;
		private System.Windows.Forms.TextBox txtPartyCol;
		private System.Windows.Forms.Label lblInvoiceNoCol;
		private System.Windows.Forms.TextBox txtInvoiceNoCol;
		private System.Windows.Forms.Label lblGstCol;
		private System.Windows.Forms.TextBox txtGstCol;
		private System.Windows.Forms.Label lblInvoiceValueCol;
		private System.Windows.Forms.TextBox txtInvoiceValueCol;
		private System.Windows.Forms.Label lblTaxableCol;
		private System.Windows.Forms.TextBox txtTaxableCol;
		private System.Windows.Forms.Label lblCgstCol;
		private System.Windows.Forms.TextBox txtCgstCol;
		private System.Windows.Forms.Label lblSgstCol;
		private System.Windows.Forms.TextBox txtSgstCol;
		private System.Windows.Forms.Label lblIgstCol;
		private System.Windows.Forms.TextBox txtIgstCol;
		private System.Windows.Forms.Label lblCessCol;
		private System.Windows.Forms.TextBox txtCessCol;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer-equivalent layout

		private void InitializeComponent()
		{
			this.btnSubmit = new PrimaryButton();
			this.grpFileSelection = new System.Windows.Forms.GroupBox();
			this.btnClear2b = new System.Windows.Forms.Button();
			this.btnBrowse2b = new System.Windows.Forms.Button();
			this.lbl2bFileCount = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.btnBrowseTallySheet = new System.Windows.Forms.Button();
			this.txtTallySheet = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.grpColumnMapping = new System.Windows.Forms.GroupBox();
			this.lblTallySheetSelect = new System.Windows.Forms.Label();
			this.cmbTallySheet = new System.Windows.Forms.ComboBox();
			this.lblDataStartRow = new System.Windows.Forms.Label();
			this.txtDataStartRow = new System.Windows.Forms.TextBox();
			this.lblDataEndRow = new System.Windows.Forms.Label();
			this.txtDataEndRow = new System.Windows.Forms.TextBox();
			this.lblInvoiceDateCol = new System.Windows.Forms.Label();
			this.txtInvoiceDateCol = new System.Windows.Forms.TextBox();
			this.lblPartyCol = new System.Windows.Forms.Label();
			this.txtPartyCol = new System.Windows.Forms.TextBox();
			this.lblInvoiceNoCol = new System.Windows.Forms.Label();
			this.txtInvoiceNoCol = new System.Windows.Forms.TextBox();
			this.lblGstCol = new System.Windows.Forms.Label();
			this.txtGstCol = new System.Windows.Forms.TextBox();
			this.lblInvoiceValueCol = new System.Windows.Forms.Label();
			this.txtInvoiceValueCol = new System.Windows.Forms.TextBox();
			this.lblTaxableCol = new System.Windows.Forms.Label();
			this.txtTaxableCol = new System.Windows.Forms.TextBox();
			this.lblCgstCol = new System.Windows.Forms.Label();
			this.txtCgstCol = new System.Windows.Forms.TextBox();
			this.lblSgstCol = new System.Windows.Forms.Label();
			this.txtSgstCol = new System.Windows.Forms.TextBox();
			this.lblIgstCol = new System.Windows.Forms.Label();
			this.txtIgstCol = new System.Windows.Forms.TextBox();
			this.lblCessCol = new System.Windows.Forms.Label();
			this.txtCessCol = new System.Windows.Forms.TextBox();
			this.grpFileSelection.SuspendLayout();
			this.grpColumnMapping.SuspendLayout();
			this.SuspendLayout();

			//
			// btnSubmit
			//
			this.btnSubmit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSubmit.Location = new System.Drawing.Point(474, 458);
			this.btnSubmit.Margin = new System.Windows.Forms.Padding(2);
			this.btnSubmit.Name = "btnSubmit";
			this.btnSubmit.Size = new System.Drawing.Size(116, 36);
			this.btnSubmit.TabIndex = 30;
			this.btnSubmit.Text = "Submit";
			this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);

			//
			// grpFileSelection
			//
			this.grpFileSelection.Controls.Add(this.btnClear2b);
			this.grpFileSelection.Controls.Add(this.btnBrowse2b);
			this.grpFileSelection.Controls.Add(this.lbl2bFileCount);
			this.grpFileSelection.Controls.Add(this.label2);
			this.grpFileSelection.Controls.Add(this.btnBrowseTallySheet);
			this.grpFileSelection.Controls.Add(this.txtTallySheet);
			this.grpFileSelection.Controls.Add(this.label1);
			this.grpFileSelection.Font = new System.Drawing.Font("Segoe UI", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.grpFileSelection.Location = new System.Drawing.Point(10, 10);
			this.grpFileSelection.Margin = new System.Windows.Forms.Padding(2);
			this.grpFileSelection.Name = "grpFileSelection";
			this.grpFileSelection.Padding = new System.Windows.Forms.Padding(2);
			this.grpFileSelection.Size = new System.Drawing.Size(580, 115);
			this.grpFileSelection.TabIndex = 0;
			this.grpFileSelection.TabStop = false;
			this.grpFileSelection.Text = "File Selection";

			//
			// label1 (Tally Sheet row)
			//
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Segoe UI", 12F);
			this.label1.Location = new System.Drawing.Point(8, 30);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "Tally Sheet";

			//
			// txtTallySheet
			//
			this.txtTallySheet.Enabled = false;
			this.txtTallySheet.Font = new System.Drawing.Font("Segoe UI", 12F);
			this.txtTallySheet.Location = new System.Drawing.Point(115, 27);
			this.txtTallySheet.Margin = new System.Windows.Forms.Padding(2);
			this.txtTallySheet.Name = "txtTallySheet";
			this.txtTallySheet.Size = new System.Drawing.Size(375, 29);
			this.txtTallySheet.TabIndex = 1;

			//
			// btnBrowseTallySheet
			//
			this.btnBrowseTallySheet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBrowseTallySheet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnBrowseTallySheet.Location = new System.Drawing.Point(498, 26);
			this.btnBrowseTallySheet.Margin = new System.Windows.Forms.Padding(2);
			this.btnBrowseTallySheet.Name = "btnBrowseTallySheet";
			this.btnBrowseTallySheet.Size = new System.Drawing.Size(74, 33);
			this.btnBrowseTallySheet.TabIndex = 2;
			this.btnBrowseTallySheet.Text = "Browse";
			this.btnBrowseTallySheet.UseVisualStyleBackColor = true;
			this.btnBrowseTallySheet.Click += new System.EventHandler(this.btnBrowseTallySheet_Click);

			//
			// label2 (GSTR 2B row)
			//
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Segoe UI", 12F);
			this.label2.Location = new System.Drawing.Point(8, 72);
			this.label2.Name = "label2";
			this.label2.TabIndex = 3;
			this.label2.Text = "GSTR 2B";

			//
			// lbl2bFileCount
			//
			this.lbl2bFileCount.AutoSize = true;
			this.lbl2bFileCount.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.lbl2bFileCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(108)))), ((int)(((byte)(117)))), ((int)(((byte)(125)))));
			this.lbl2bFileCount.Location = new System.Drawing.Point(113, 74);
			this.lbl2bFileCount.Name = "lbl2bFileCount";
			this.lbl2bFileCount.TabIndex = 4;
			this.lbl2bFileCount.Text = "No files selected";

			//
			// btnBrowse2b
			//
			this.btnBrowse2b.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBrowse2b.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnBrowse2b.Location = new System.Drawing.Point(390, 68);
			this.btnBrowse2b.Margin = new System.Windows.Forms.Padding(2);
			this.btnBrowse2b.Name = "btnBrowse2b";
			this.btnBrowse2b.Size = new System.Drawing.Size(100, 33);
			this.btnBrowse2b.TabIndex = 5;
			this.btnBrowse2b.Text = "Browse Files";
			this.btnBrowse2b.UseVisualStyleBackColor = true;
			this.btnBrowse2b.Click += new System.EventHandler(this.btnBrowse2b_Click);

			//
			// btnClear2b
			//
			this.btnClear2b.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClear2b.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnClear2b.Location = new System.Drawing.Point(498, 68);
			this.btnClear2b.Margin = new System.Windows.Forms.Padding(2);
			this.btnClear2b.Name = "btnClear2b";
			this.btnClear2b.Size = new System.Drawing.Size(74, 33);
			this.btnClear2b.TabIndex = 6;
			this.btnClear2b.Text = "Clear";
			this.btnClear2b.UseVisualStyleBackColor = true;
			this.btnClear2b.Click += new System.EventHandler(this.btnClear2b_Click);

			//
			// grpColumnMapping
			//
			this.grpColumnMapping.Controls.Add(this.lblTallySheetSelect);
			this.grpColumnMapping.Controls.Add(this.cmbTallySheet);
			this.grpColumnMapping.Controls.Add(this.lblDataStartRow);
			this.grpColumnMapping.Controls.Add(this.txtDataStartRow);
			this.grpColumnMapping.Controls.Add(this.lblDataEndRow);
			this.grpColumnMapping.Controls.Add(this.txtDataEndRow);
			this.grpColumnMapping.Controls.Add(this.lblInvoiceDateCol);
			this.grpColumnMapping.Controls.Add(this.txtInvoiceDateCol);
			this.grpColumnMapping.Controls.Add(this.lblPartyCol);
			this.grpColumnMapping.Controls.Add(this.txtPartyCol);
			this.grpColumnMapping.Controls.Add(this.lblInvoiceNoCol);
			this.grpColumnMapping.Controls.Add(this.txtInvoiceNoCol);
			this.grpColumnMapping.Controls.Add(this.lblGstCol);
			this.grpColumnMapping.Controls.Add(this.txtGstCol);
			this.grpColumnMapping.Controls.Add(this.lblInvoiceValueCol);
			this.grpColumnMapping.Controls.Add(this.txtInvoiceValueCol);
			this.grpColumnMapping.Controls.Add(this.lblTaxableCol);
			this.grpColumnMapping.Controls.Add(this.txtTaxableCol);
			this.grpColumnMapping.Controls.Add(this.lblCgstCol);
			this.grpColumnMapping.Controls.Add(this.txtCgstCol);
			this.grpColumnMapping.Controls.Add(this.lblSgstCol);
			this.grpColumnMapping.Controls.Add(this.txtSgstCol);
			this.grpColumnMapping.Controls.Add(this.lblIgstCol);
			this.grpColumnMapping.Controls.Add(this.txtIgstCol);
			this.grpColumnMapping.Controls.Add(this.lblCessCol);
			this.grpColumnMapping.Controls.Add(this.txtCessCol);
			this.grpColumnMapping.Font = new System.Drawing.Font("Segoe UI", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.grpColumnMapping.Location = new System.Drawing.Point(10, 135);
			this.grpColumnMapping.Margin = new System.Windows.Forms.Padding(2);
			this.grpColumnMapping.Name = "grpColumnMapping";
			this.grpColumnMapping.Padding = new System.Windows.Forms.Padding(2);
			this.grpColumnMapping.Size = new System.Drawing.Size(580, 308);
			this.grpColumnMapping.TabIndex = 10;
			this.grpColumnMapping.TabStop = false;
			this.grpColumnMapping.Text = "Tally Sheet Column Mapping  (Excel column letter, e.g. A, B, C...)";

			//
			// lblTallySheetSelect
			//
			this.lblTallySheetSelect.AutoSize = true;
			this.lblTallySheetSelect.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.lblTallySheetSelect.Location = new System.Drawing.Point(8, 32);
			this.lblTallySheetSelect.Name = "lblTallySheetSelect";
			this.lblTallySheetSelect.TabIndex = 0;
			this.lblTallySheetSelect.Text = "Sheet:";

			//
			// cmbTallySheet
			//
			this.cmbTallySheet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTallySheet.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.cmbTallySheet.Location = new System.Drawing.Point(130, 29);
			this.cmbTallySheet.Margin = new System.Windows.Forms.Padding(2);
			this.cmbTallySheet.Name = "cmbTallySheet";
			this.cmbTallySheet.Size = new System.Drawing.Size(255, 28);
			this.cmbTallySheet.TabIndex = 11;
			this.cmbTallySheet.SelectedIndexChanged += new System.EventHandler(this.cmbTallySheet_SelectedIndexChanged);

			//
			// lblDataStartRow
			//
			this.lblDataStartRow.AutoSize = true;
			this.lblDataStartRow.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.lblDataStartRow.Location = new System.Drawing.Point(8, 72);
			this.lblDataStartRow.Name = "lblDataStartRow";
			this.lblDataStartRow.TabIndex = 0;
			this.lblDataStartRow.Text = "Start Row No:";

			//
			// txtDataStartRow
			//
			this.txtDataStartRow.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.txtDataStartRow.Location = new System.Drawing.Point(130, 69);
			this.txtDataStartRow.Margin = new System.Windows.Forms.Padding(2);
			this.txtDataStartRow.MaxLength = 3;
			this.txtDataStartRow.Name = "txtDataStartRow";
			this.txtDataStartRow.Size = new System.Drawing.Size(55, 27);
			this.txtDataStartRow.TabIndex = 12;

			//
			// lblDataEndRow
			//
			this.lblDataEndRow.AutoSize = true;
			this.lblDataEndRow.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.lblDataEndRow.Location = new System.Drawing.Point(218, 72);
			this.lblDataEndRow.Name = "lblDataEndRow";
			this.lblDataEndRow.TabIndex = 0;
			this.lblDataEndRow.Text = "End Row No:";

			//
			// txtDataEndRow
			//
			this.txtDataEndRow.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.txtDataEndRow.Location = new System.Drawing.Point(330, 69);
			this.txtDataEndRow.Margin = new System.Windows.Forms.Padding(2);
			this.txtDataEndRow.MaxLength = 7;
			this.txtDataEndRow.Name = "txtDataEndRow";
			this.txtDataEndRow.Size = new System.Drawing.Size(55, 27);
			this.txtDataEndRow.TabIndex = 13;

			//
			// lblInvoiceDateCol
			//
			this.lblInvoiceDateCol.AutoSize = true;
			this.lblInvoiceDateCol.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.lblInvoiceDateCol.Location = new System.Drawing.Point(8, 112);
			this.lblInvoiceDateCol.Name = "lblInvoiceDateCol";
			this.lblInvoiceDateCol.TabIndex = 2;
			this.lblInvoiceDateCol.Text = "Invoice Date:";

			//
			// txtInvoiceDateCol
			//
			this.txtInvoiceDateCol.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtInvoiceDateCol.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.txtInvoiceDateCol.Location = new System.Drawing.Point(130, 109);
			this.txtInvoiceDateCol.Margin = new System.Windows.Forms.Padding(2);
			this.txtInvoiceDateCol.MaxLength = 3;
			this.txtInvoiceDateCol.Name = "txtInvoiceDateCol";
			this.txtInvoiceDateCol.Size = new System.Drawing.Size(55, 27);
			this.txtInvoiceDateCol.TabIndex = 14;

			//
			// lblPartyCol
			//
			this.lblPartyCol.AutoSize = true;
			this.lblPartyCol.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.lblPartyCol.Location = new System.Drawing.Point(218, 112);
			this.lblPartyCol.Name = "lblPartyCol";
			this.lblPartyCol.TabIndex = 4;
			this.lblPartyCol.Text = "Party Name:";

			//
			// txtPartyCol
			//
			this.txtPartyCol.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtPartyCol.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.txtPartyCol.Location = new System.Drawing.Point(330, 109);
			this.txtPartyCol.Margin = new System.Windows.Forms.Padding(2);
			this.txtPartyCol.MaxLength = 3;
			this.txtPartyCol.Name = "txtPartyCol";
			this.txtPartyCol.Size = new System.Drawing.Size(55, 27);
			this.txtPartyCol.TabIndex = 15;

			//
			// lblInvoiceNoCol
			//
			this.lblInvoiceNoCol.AutoSize = true;
			this.lblInvoiceNoCol.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.lblInvoiceNoCol.Location = new System.Drawing.Point(8, 152);
			this.lblInvoiceNoCol.Name = "lblInvoiceNoCol";
			this.lblInvoiceNoCol.TabIndex = 6;
			this.lblInvoiceNoCol.Text = "Invoice No:";

			//
			// txtInvoiceNoCol
			//
			this.txtInvoiceNoCol.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtInvoiceNoCol.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.txtInvoiceNoCol.Location = new System.Drawing.Point(130, 149);
			this.txtInvoiceNoCol.Margin = new System.Windows.Forms.Padding(2);
			this.txtInvoiceNoCol.MaxLength = 3;
			this.txtInvoiceNoCol.Name = "txtInvoiceNoCol";
			this.txtInvoiceNoCol.Size = new System.Drawing.Size(55, 27);
			this.txtInvoiceNoCol.TabIndex = 16;

			//
			// lblGstCol
			//
			this.lblGstCol.AutoSize = true;
			this.lblGstCol.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.lblGstCol.Location = new System.Drawing.Point(218, 152);
			this.lblGstCol.Name = "lblGstCol";
			this.lblGstCol.TabIndex = 8;
			this.lblGstCol.Text = "GST No:";

			//
			// txtGstCol
			//
			this.txtGstCol.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtGstCol.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.txtGstCol.Location = new System.Drawing.Point(330, 149);
			this.txtGstCol.Margin = new System.Windows.Forms.Padding(2);
			this.txtGstCol.MaxLength = 3;
			this.txtGstCol.Name = "txtGstCol";
			this.txtGstCol.Size = new System.Drawing.Size(55, 27);
			this.txtGstCol.TabIndex = 17;

			//
			// lblInvoiceValueCol
			//
			this.lblInvoiceValueCol.AutoSize = true;
			this.lblInvoiceValueCol.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.lblInvoiceValueCol.Location = new System.Drawing.Point(8, 192);
			this.lblInvoiceValueCol.Name = "lblInvoiceValueCol";
			this.lblInvoiceValueCol.TabIndex = 10;
			this.lblInvoiceValueCol.Text = "Total:";

			//
			// txtInvoiceValueCol
			//
			this.txtInvoiceValueCol.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtInvoiceValueCol.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.txtInvoiceValueCol.Location = new System.Drawing.Point(130, 189);
			this.txtInvoiceValueCol.Margin = new System.Windows.Forms.Padding(2);
			this.txtInvoiceValueCol.MaxLength = 3;
			this.txtInvoiceValueCol.Name = "txtInvoiceValueCol";
			this.txtInvoiceValueCol.Size = new System.Drawing.Size(55, 27);
			this.txtInvoiceValueCol.TabIndex = 18;

			//
			// lblTaxableCol
			//
			this.lblTaxableCol.AutoSize = true;
			this.lblTaxableCol.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.lblTaxableCol.Location = new System.Drawing.Point(218, 192);
			this.lblTaxableCol.Name = "lblTaxableCol";
			this.lblTaxableCol.TabIndex = 12;
			this.lblTaxableCol.Text = "Taxable Value:";

			//
			// txtTaxableCol
			//
			this.txtTaxableCol.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtTaxableCol.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.txtTaxableCol.Location = new System.Drawing.Point(330, 189);
			this.txtTaxableCol.Margin = new System.Windows.Forms.Padding(2);
			this.txtTaxableCol.MaxLength = 3;
			this.txtTaxableCol.Name = "txtTaxableCol";
			this.txtTaxableCol.Size = new System.Drawing.Size(55, 27);
			this.txtTaxableCol.TabIndex = 19;

			//
			// lblCgstCol
			//
			this.lblCgstCol.AutoSize = true;
			this.lblCgstCol.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.lblCgstCol.Location = new System.Drawing.Point(8, 234);
			this.lblCgstCol.Name = "lblCgstCol";
			this.lblCgstCol.TabIndex = 14;
			this.lblCgstCol.Text = "CGST:";

			//
			// txtCgstCol
			//
			this.txtCgstCol.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtCgstCol.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.txtCgstCol.Location = new System.Drawing.Point(60, 231);
			this.txtCgstCol.Margin = new System.Windows.Forms.Padding(2);
			this.txtCgstCol.MaxLength = 3;
			this.txtCgstCol.Name = "txtCgstCol";
			this.txtCgstCol.Size = new System.Drawing.Size(55, 27);
			this.txtCgstCol.TabIndex = 20;

			//
			// lblSgstCol
			//
			this.lblSgstCol.AutoSize = true;
			this.lblSgstCol.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.lblSgstCol.Location = new System.Drawing.Point(140, 234);
			this.lblSgstCol.Name = "lblSgstCol";
			this.lblSgstCol.TabIndex = 16;
			this.lblSgstCol.Text = "SGST:";

			//
			// txtSgstCol
			//
			this.txtSgstCol.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtSgstCol.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.txtSgstCol.Location = new System.Drawing.Point(195, 231);
			this.txtSgstCol.Margin = new System.Windows.Forms.Padding(2);
			this.txtSgstCol.MaxLength = 3;
			this.txtSgstCol.Name = "txtSgstCol";
			this.txtSgstCol.Size = new System.Drawing.Size(55, 27);
			this.txtSgstCol.TabIndex = 21;

			//
			// lblIgstCol
			//
			this.lblIgstCol.AutoSize = true;
			this.lblIgstCol.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.lblIgstCol.Location = new System.Drawing.Point(276, 234);
			this.lblIgstCol.Name = "lblIgstCol";
			this.lblIgstCol.TabIndex = 18;
			this.lblIgstCol.Text = "IGST:";

			//
			// txtIgstCol
			//
			this.txtIgstCol.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtIgstCol.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.txtIgstCol.Location = new System.Drawing.Point(325, 231);
			this.txtIgstCol.Margin = new System.Windows.Forms.Padding(2);
			this.txtIgstCol.MaxLength = 3;
			this.txtIgstCol.Name = "txtIgstCol";
			this.txtIgstCol.Size = new System.Drawing.Size(55, 27);
			this.txtIgstCol.TabIndex = 22;

			//
			// lblCessCol
			//
			this.lblCessCol.AutoSize = true;
			this.lblCessCol.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.lblCessCol.Location = new System.Drawing.Point(405, 234);
			this.lblCessCol.Name = "lblCessCol";
			this.lblCessCol.TabIndex = 20;
			this.lblCessCol.Text = "CESS:";

			//
			// txtCessCol
			//
			this.txtCessCol.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtCessCol.Font = new System.Drawing.Font("Segoe UI", 11F);
			this.txtCessCol.Location = new System.Drawing.Point(455, 231);
			this.txtCessCol.Margin = new System.Windows.Forms.Padding(2);
			this.txtCessCol.MaxLength = 3;
			this.txtCessCol.Name = "txtCessCol";
			this.txtCessCol.Size = new System.Drawing.Size(55, 27);
			this.txtCessCol.TabIndex = 23;

			//
			// frmGstr2bReconcile
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(602, 510);
			this.Controls.Add(this.btnSubmit);
			this.Controls.Add(this.grpFileSelection);
			this.Controls.Add(this.grpColumnMapping);
			this.Margin = new System.Windows.Forms.Padding(2);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmGstr2bReconcile";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "GSTR 2B Reconcile";
			this.grpFileSelection.ResumeLayout(false);
			this.grpFileSelection.PerformLayout();
			this.grpColumnMapping.ResumeLayout(false);
			this.grpColumnMapping.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
