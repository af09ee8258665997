/*
 * Shows a reconciliation result as two grids: categories with counts on the left, and detail rows
 * on the right. The caller must call LoadTables before the form's Load event runs, because Load
 * binds whatever tables are stored at that moment. Picking a summary row filters the details
 * through GetFilteredView. Export saves that same filtered view, so the file matches what the grid
 * shows.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ExcelToTally.Properties;

#endregion

namespace ExcelToTally
{
    public class frmGstr2bRecoResult : BaseForm
    {
        /// <summary>
        /// Summary table with Category and Count columns. It is bound to the left grid in Load.
        /// </summary>
        private DataTable DataSource;
        private DataTable recoTable;

        private IContainer components = null;
        private SplitContainer splitContainer1;
        private DataGridView dgvRecoDetails;
        private GroupBox groupBox2;
        private DataGridView dgvRecoSummary;
        private Label label4;
        private Label label5;
        private PrimaryButton btnExport;
        private DataGridViewTextBoxColumn Category;
        private DataGridViewTextBoxColumn Count;
        private DataGridViewTextBoxColumn MatchNo;
        private DataGridViewTextBoxColumn Sheet;
        private DataGridViewTextBoxColumn GSTNumber;
        private DataGridViewTextBoxColumn InvoiceNo;
        private DataGridViewTextBoxColumn PartyName;
        private DataGridViewTextBoxColumn InvoiceDate;
        private DataGridViewTextBoxColumn TotalValue;
        private DataGridViewTextBoxColumn TaxableValue;
        private DataGridViewTextBoxColumn IGST;
        private DataGridViewTextBoxColumn CGST;
        private DataGridViewTextBoxColumn SGST;
        private DataGridViewTextBoxColumn CESS;
        private DataGridViewTextBoxColumn LineNo;
        private DataGridViewTextBoxColumn Remark;

        public frmGstr2bRecoResult()
        {
            InitializeComponent();
        }

        private void frmGstr2bRecoResult_Load(object c, EventArgs e)
        {
            dgvRecoSummary.AutoGenerateColumns = false;
            dgvRecoDetails.AutoGenerateColumns = false;
            dgvRecoSummary.DefaultCellStyle.BackColor = System.Drawing.Color.WhiteSmoke;
            dgvRecoDetails.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.LightYellow;

            Icon = Resources.icon;
            WindowState = FormWindowState.Minimized;
            Show();
            Focus();
            Activate();
            BringToFront();
            WindowState = FormWindowState.Maximized;

            // The splitter gives the summary 30% of the width. For example, a width of 1034 gives
            // 310.2, which truncates to 310.
            splitContainer1.SplitterDistance = (int)(splitContainer1.Width * 0.3);

            dgvRecoSummary.DataSource = DataSource;
            dgvRecoDetails.DataSource = recoTable;
        }

        public void LoadTables(DataTable summaryTable, DataTable recoTable)
        {
            DataSource = summaryTable;
            this.recoTable = recoTable;
        }

        private void btnExport_Click(object c, EventArgs e)
        {
            // ToTable copies only the rows that pass the current filter.
            var dataTable = GetFilteredView().ToTable();
            ExcelSaveManager.Save(dataTable, "gstr2b-reco.xls");

            DialogService.ShowInfo("Excel file saved successfully.");
        }

        private void dgvRecoSummary_SelectionChanged(object c, EventArgs e)
        {
            // Any filter error goes to ErrorHandler instead of escaping the grid event.
            try { dgvRecoDetails.DataSource = GetFilteredView(); }
            catch (Exception ex) { ErrorHandler.HandleError(ex, "", ErrorType.None); }
        }

        private DataView GetFilteredView()
        {
            if (dgvRecoSummary.SelectedRows.Count > 0)
            {
                var category = dgvRecoSummary.SelectedRows[0].Cells[0].Value.ToString();

                // Doubling single quotes keeps the text a valid RowFilter literal. For example,
                // A'B becomes A''B.
                category = category.Replace("'", "''");
                // By default a row matches when either its remark or its party name equals the
                // category, so summary rows can name either one.
                var filter = $"Remarks = '{category}' OR [Party Name] = '{category}'";
                if (category == "All Records") return recoTable.DefaultView;
                    
                // Combines both not-found remarks with every mismatch remark.
                if (category == "Total Unmatched")
                    filter = "Remarks = 'Not found in GSTR2B' OR Remarks = 'Not found in DayBook' OR Remarks LIKE 'Mismatch*'";
                // The mismatch remarks carry which side differs, so the category matches their start.
                if (category == "Mismatch")
                    filter = "Remarks LIKE 'Mismatch*'";
                return new DataView(recoTable) { RowFilter = filter };
            }

            // With no summary row selected, all detail rows are shown.
            return recoTable.DefaultView;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the split layout and both grids. Each column's DataPropertyName ties it to a
        /// table column, such as Remark to Remarks.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle summaryHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle summaryCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle detailsHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle detailsCellStyle = new DataGridViewCellStyle();
            this.splitContainer1 = new SplitContainer();
            this.dgvRecoSummary = new DataGridView();
            this.Category = new DataGridViewTextBoxColumn();
            this.Count = new DataGridViewTextBoxColumn();
            this.label4 = new Label();
            this.groupBox2 = new GroupBox();
            this.btnExport = new PrimaryButton();
            this.label5 = new Label();
            this.dgvRecoDetails = new DataGridView();
            this.MatchNo = new DataGridViewTextBoxColumn();
            this.GSTNumber = new DataGridViewTextBoxColumn();
            this.InvoiceNo = new DataGridViewTextBoxColumn();
            this.PartyName = new DataGridViewTextBoxColumn();
            this.InvoiceDate = new DataGridViewTextBoxColumn();
            this.TotalValue = new DataGridViewTextBoxColumn();
            this.TaxableValue = new DataGridViewTextBoxColumn();
            this.IGST = new DataGridViewTextBoxColumn();
            this.CGST = new DataGridViewTextBoxColumn();
            this.SGST = new DataGridViewTextBoxColumn();
            this.CESS = new DataGridViewTextBoxColumn();
            this.LineNo = new DataGridViewTextBoxColumn();
            this.Sheet = new DataGridViewTextBoxColumn();
            this.Remark = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)this.splitContainer1).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)this.dgvRecoSummary).BeginInit();
            this.groupBox2.SuspendLayout();
            ((ISupportInitialize)this.dgvRecoDetails).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.dgvRecoSummary);
            this.splitContainer1.Panel1.Controls.Add(this.label4);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            this.splitContainer1.Size = new Size(1034, 437);
            this.splitContainer1.SplitterDistance = 310;
            this.splitContainer1.TabIndex = 0;
            // 
            // dgvRecoSummary
            // 
            this.dgvRecoSummary.AllowUserToAddRows = false;
            this.dgvRecoSummary.AllowUserToDeleteRows = false;
            this.dgvRecoSummary.AllowUserToResizeRows = false;
            this.dgvRecoSummary.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvRecoSummary.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            summaryHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            summaryHeaderStyle.BackColor = SystemColors.Control;
            summaryHeaderStyle.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            summaryHeaderStyle.ForeColor = SystemColors.WindowText;
            summaryHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            summaryHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            summaryHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dgvRecoSummary.ColumnHeadersDefaultCellStyle = summaryHeaderStyle;
            this.dgvRecoSummary.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRecoSummary.Columns.AddRange(new DataGridViewColumn[] { this.Category, this.Count });
            summaryCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            summaryCellStyle.BackColor = SystemColors.Window;
            summaryCellStyle.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            summaryCellStyle.ForeColor = SystemColors.ControlText;
            summaryCellStyle.SelectionBackColor = SystemColors.Highlight;
            summaryCellStyle.SelectionForeColor = SystemColors.HighlightText;
            summaryCellStyle.WrapMode = DataGridViewTriState.False;
            this.dgvRecoSummary.DefaultCellStyle = summaryCellStyle;
            this.dgvRecoSummary.Location = new Point(12, 62);
            this.dgvRecoSummary.Margin = new Padding(4, 5, 4, 5);
            this.dgvRecoSummary.Name = "dgvRecoSummary";
            this.dgvRecoSummary.ReadOnly = true;
            this.dgvRecoSummary.RowHeadersVisible = false;
            this.dgvRecoSummary.RowTemplate.Height = 30;
            this.dgvRecoSummary.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvRecoSummary.Size = new Size(291, 361);
            this.dgvRecoSummary.TabIndex = 0;
            this.dgvRecoSummary.SelectionChanged += new EventHandler(this.dgvRecoSummary_SelectionChanged);
            // 
            // Category
            // 
            this.Category.DataPropertyName = "Category";
            this.Category.FillWeight = 70f;
            this.Category.HeaderText = "Category";
            this.Category.Name = "Category";
            this.Category.ReadOnly = true;
            // 
            // Count
            // 
            this.Count.DataPropertyName = "Count";
            this.Count.FillWeight = 30f;
            this.Count.HeaderText = "Count";
            this.Count.Name = "Count";
            this.Count.ReadOnly = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.FromArgb(255, 224, 192);
            this.label4.Cursor = Cursors.Hand;
            this.label4.Font = new Font("Segoe UI", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label4.Location = new Point(50, 25);
            this.label4.Name = "label4";
            this.label4.Size = new Size(193, 21);
            this.label4.TabIndex = 21;
            this.label4.Text = "Reconcilation Summary";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox2.Controls.Add(this.btnExport);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.dgvRecoDetails);
            this.groupBox2.Location = new Point(0, 0);
            this.groupBox2.Margin = new Padding(3, 4, 3, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new Padding(3, 4, 3, 4);
            this.groupBox2.Size = new Size(717, 437);
            this.groupBox2.TabIndex = 20;
            this.groupBox2.TabStop = false;
            // 
            // btnExport
            // 
            this.btnExport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnExport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExport.Location = new Point(566, 17);
            this.btnExport.Margin = new Padding(3, 2, 3, 2);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(129, 36);
            this.btnExport.TabIndex = 23;
            this.btnExport.Tag = "5";
            this.btnExport.Text = "Export";
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = Color.FromArgb(255, 192, 255);
            this.label5.Cursor = Cursors.Hand;
            this.label5.Font = new Font("Segoe UI", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label5.Location = new Point(207, 19);
            this.label5.Name = "label5";
            this.label5.Size = new Size(172, 21);
            this.label5.TabIndex = 22;
            this.label5.Text = "Reconcilation Details";
            // 
            // dgvRecoDetails
            // 
            this.dgvRecoDetails.AllowUserToAddRows = false;
            this.dgvRecoDetails.AllowUserToDeleteRows = false;
            this.dgvRecoDetails.AllowUserToResizeRows = false;
            this.dgvRecoDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvRecoDetails.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            detailsHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            detailsHeaderStyle.BackColor = SystemColors.Control;
            detailsHeaderStyle.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            detailsHeaderStyle.ForeColor = SystemColors.WindowText;
            detailsHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            detailsHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            detailsHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dgvRecoDetails.ColumnHeadersDefaultCellStyle = detailsHeaderStyle;
            this.dgvRecoDetails.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRecoDetails.Columns.AddRange(new DataGridViewColumn[]
            {
                this.MatchNo, this.GSTNumber, this.InvoiceNo, this.PartyName, this.InvoiceDate, this.TotalValue,
                this.TaxableValue, this.IGST, this.CGST, this.SGST, this.CESS, this.LineNo, this.Sheet, this.Remark
            });
            detailsCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            detailsCellStyle.BackColor = SystemColors.Window;
            detailsCellStyle.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            detailsCellStyle.ForeColor = SystemColors.ControlText;
            detailsCellStyle.SelectionBackColor = SystemColors.Highlight;
            detailsCellStyle.SelectionForeColor = SystemColors.HighlightText;
            detailsCellStyle.WrapMode = DataGridViewTriState.False;
            this.dgvRecoDetails.DefaultCellStyle = detailsCellStyle;
            this.dgvRecoDetails.Location = new Point(7, 62);
            this.dgvRecoDetails.Margin = new Padding(4, 5, 4, 5);
            this.dgvRecoDetails.Name = "dgvRecoDetails";
            this.dgvRecoDetails.ReadOnly = true;
            this.dgvRecoDetails.RowHeadersVisible = false;
            this.dgvRecoDetails.RowTemplate.Height = 25;
            this.dgvRecoDetails.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvRecoDetails.Size = new Size(703, 366);
            this.dgvRecoDetails.TabIndex = 19;
            // 
            // MatchNo
            // 
            this.MatchNo.DataPropertyName = "Match No";
            this.MatchNo.FillWeight = 5f;
            this.MatchNo.HeaderText = "MatchNo";
            this.MatchNo.Name = "MatchNo";
            this.MatchNo.ReadOnly = true;
            // 
            // GSTNumber
            // 
            this.GSTNumber.DataPropertyName = "GST Number";
            this.GSTNumber.FillWeight = 10f;
            this.GSTNumber.HeaderText = "GSTNumber";
            this.GSTNumber.Name = "GSTNumber";
            this.GSTNumber.ReadOnly = true;
            // 
            // InvoiceNo
            // 
            this.InvoiceNo.DataPropertyName = "Invoice Number";
            this.InvoiceNo.FillWeight = 10f;
            this.InvoiceNo.HeaderText = "InvoiceNo";
            this.InvoiceNo.Name = "InvoiceNo";
            this.InvoiceNo.ReadOnly = true;
            // 
            // PartyName
            // 
            this.PartyName.DataPropertyName = "Party Name";
            this.PartyName.FillWeight = 10f;
            this.PartyName.HeaderText = "PartyName";
            this.PartyName.Name = "PartyName";
            this.PartyName.ReadOnly = true;
            // 
            // InvoiceDate
            // 
            this.InvoiceDate.DataPropertyName = "Invoice Date";
            this.InvoiceDate.FillWeight = 10f;
            this.InvoiceDate.HeaderText = "InvoiceDate";
            this.InvoiceDate.Name = "InvoiceDate";
            this.InvoiceDate.ReadOnly = true;
            // 
            // TotalValue
            // 
            this.TotalValue.DataPropertyName = "Total Value";
            this.TotalValue.FillWeight = 10f;
            this.TotalValue.HeaderText = "TotalValue";
            this.TotalValue.Name = "TotalValue";
            this.TotalValue.ReadOnly = true;
            // 
            // TaxableValue
            // 
            this.TaxableValue.DataPropertyName = "Taxable Value";
            this.TaxableValue.FillWeight = 10f;
            this.TaxableValue.HeaderText = "TaxableValue";
            this.TaxableValue.Name = "TaxableValue";
            this.TaxableValue.ReadOnly = true;
            // 
            // IGST
            // 
            this.IGST.DataPropertyName = "I-GST";
            this.IGST.FillWeight = 5f;
            this.IGST.HeaderText = "IGST";
            this.IGST.Name = "IGST";
            this.IGST.ReadOnly = true;
            // 
            // CGST
            // 
            this.CGST.DataPropertyName = "C-GST";
            this.CGST.FillWeight = 5f;
            this.CGST.HeaderText = "CGST";
            this.CGST.Name = "CGST";
            this.CGST.ReadOnly = true;
            // 
            // SGST
            // 
            this.SGST.DataPropertyName = "S-GST";
            this.SGST.FillWeight = 5f;
            this.SGST.HeaderText = "SGST";
            this.SGST.Name = "SGST";
            this.SGST.ReadOnly = true;
            // 
            // CESS
            // 
            this.CESS.DataPropertyName = "CESS";
            this.CESS.FillWeight = 5f;
            this.CESS.HeaderText = "CESS";
            this.CESS.Name = "CESS";
            this.CESS.ReadOnly = true;
            // 
            // LineNo
            // 
            this.LineNo.DataPropertyName = "Line No";
            this.LineNo.FillWeight = 5f;
            this.LineNo.HeaderText = "LineNo";
            this.LineNo.Name = "LineNo";
            this.LineNo.ReadOnly = true;
            // 
            // Sheet
            // 
            this.Sheet.DataPropertyName = "Sheet";
            this.Sheet.FillWeight = 8f;
            this.Sheet.HeaderText = "Sheet";
            this.Sheet.Name = "Sheet";
            this.Sheet.ReadOnly = true;
            // 
            // Remark
            // 
            this.Remark.DataPropertyName = "Remarks";
            this.Remark.FillWeight = 10f;
            this.Remark.HeaderText = "Remark";
            this.Remark.Name = "Remark";
            this.Remark.ReadOnly = true;
            // 
            // frmGstr2bRecoResult
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1034, 437);
            this.Controls.Add(this.splitContainer1);
            this.Margin = new Padding(4, 5, 4, 5);
            this.MinimumSize = new Size(800, 450);
            this.Name = "frmGstr2bRecoResult";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Reconcilation";
            this.Load += new EventHandler(this.frmGstr2bRecoResult_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)this.splitContainer1).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)this.dgvRecoSummary).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((ISupportInitialize)this.dgvRecoDetails).EndInit();
            this.ResumeLayout(false);
        }
    }
}
