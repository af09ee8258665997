/*
 * Dialog that lists unit names not found in Tally and lets the user choose a UQC code and decimal
 * places for each before creating them. The Load handler fills the grid from the list given to the
 * constructor. Create turns the grid rows into a DataTable through PrepareUnitData, converts the
 * table to XML and pushes it to Tally with timing. It then shows the result and closes with Yes,
 * or with No if anything throws. Skip closes with Yes without creating anything, and Cancel closes
 * with No.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class frmItemUnitCreation : BaseForm
    {
        /// <summary>
        /// Unit names shown one per grid row; they are read only when the form loads.
        /// </summary>
        private List<string> _newUnits;
        /// <summary>
        /// Copied unchanged into the DATE column of every unit row.
        /// </summary>
        private string _applicableFromDate;
        /// <summary>
        /// Only FilePath is read from this, and through ?., so a null value gives the run a null
        /// path.
        /// </summary>
        private ExtraInfo _extraInfo;

        private IContainer components = null;

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tblHeader;
        private System.Windows.Forms.Label lblSelectedCompany;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label lblTitle;
        private Grid dgvUnits;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUnitName;
        private System.Windows.Forms.DataGridViewComboBoxColumn colUQC;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDecimalPlaces;
        private PrimaryButton btnCreate;
        private System.Windows.Forms.Button btnSkip;
        private System.Windows.Forms.Button btnCancel;

        public frmItemUnitCreation(List<string> newUnits, string applicableFromDate, ExtraInfo extraInfo)
        {
            InitializeComponent();
            // Create and Skip clear this before closing; Cancel leaves it set.
            ConfirmBeforeClose = true;
            _newUnits = newUnits;
            _applicableFromDate = applicableFromDate;
            _extraInfo = extraInfo;
        }

        #region Events

        private void frmUnits_Load(object sender, EventArgs e)
        {
            this.Icon = Properties.Resources.icon;
            DialogService.CenterOnActiveScreen(this);

            lblSelectedCompany.Text = AppInfo.CurrentSelection.CompanyNameFormatted;

            // The items are added before any rows are filled, so each detected code set below is
            // already one of the combo's items; a combo cell value outside its items makes the
            // grid raise DataError.
            colUQC.Items.AddRange(UqcMapper.UqcCodes);

            foreach (var unit in _newUnits)
            {
                var rowIndex = dgvUnits.Rows.Add();
                dgvUnits.Rows[rowIndex].Cells["colUnitName"].Value = unit;
                // Every listed unit starts at two decimal places, which the user can edit.
                dgvUnits.Rows[rowIndex].Cells["colDecimalPlaces"].Value = "2";

                var uqc = UqcMapper.AutoDetect(unit);
                // With no detected code the UQC cell stays empty, and PrepareUnitData then sends
                // an empty string for it.
                if (uqc != null)
                {
                    dgvUnits.Rows[rowIndex].Cells["colUQC"].Value = uqc;
                }
            }
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            // This is cleared before the try, so the Close at the end does not ask again on either
            // success or failure.
            ConfirmBeforeClose = false;

            try
            {
                DataTable units = PrepareUnitData();

                // The stopwatch starts after PrepareUnitData, so the reported time covers the XML
                // conversion and the push but not the reading of the grid.
                var sw = Stopwatch.StartNew();
                var item_unit_manager = new Item_unit_manager();
                var timelineRun = new ImportRun
                {
                    AccountType = AccountType.Item_unit,
                    FilePath = _extraInfo?.FilePath,
                    RecordCount = units.Rows.Count,
                    RequestXml = item_unit_manager.ConvertToXml(units, null),
                    StartedAt = DateTime.Now
                };
                ImportHistory.PushToTally(timelineRun, 5000);
                sw.Stop();

                // TallyResponse is read from the run object after PushToTally returns.
                DialogService.ShowExportResult(ExportResult.ForCreation("Item Unit", units.Rows.Count, timelineRun.TallyResponse, sw.Elapsed));

                this.DialogResult = DialogResult.Yes;
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
                // A failure closes the dialog with No, the same as Cancel.
                this.DialogResult = DialogResult.No;
            }

            this.Close();
        }

        private DataTable PrepareUnitData()
        {
            // These column headers are the names ConvertToXml receives for each unit field.
            DataTable UnitTable = new DataTable();

            UnitTable.Columns.Add("SYMBOL");
            UnitTable.Columns.Add("FORMAL NAME");
            UnitTable.Columns.Add("DECIMAL PLACES");
            UnitTable.Columns.Add("DATE");
            UnitTable.Columns.Add("UNIQUE QUANTITY CODE (UQC)");

            foreach (DataGridViewRow row in dgvUnits.Rows)
            {
                // The grid's blank row for adding a unit is not a unit.
                if (row.IsNewRow)
                    continue;

                var unitName = Convert.ToString(row.Cells["colUnitName"].Value);

                var uqc = Convert.ToString(row.Cells["colUQC"].Value);
                var decimalPlaces = Convert.ToString(row.Cells["colDecimalPlaces"].Value);
                // A cleared cell becomes "0"; for example, if the user deletes the default "2",
                // the unit is sent with "0".
                if (string.IsNullOrEmpty(decimalPlaces))
                    decimalPlaces = "0";

                var tableRow = UnitTable.NewRow();
                tableRow["SYMBOL"] = unitName;
                // The unit name fills both the symbol and the formal name.
                tableRow["FORMAL NAME"] = unitName;
                tableRow["DECIMAL PLACES"] = decimalPlaces;
                tableRow["DATE"] = _applicableFromDate;
                tableRow["UNIQUE QUANTITY CODE (UQC)"] = uqc;

                UnitTable.Rows.Add(tableRow);
            }

            return UnitTable;
        }

        private void btnSkip_Click(object sender, EventArgs e)
        {
            ConfirmBeforeClose = false;
            // Skip returns Yes, the same result as a successful Create, so a caller cannot tell
            // the two apart by the result alone.
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // ConfirmBeforeClose is still set here, so closing through Cancel keeps the
            // confirmation that Create and Skip turn off.
            this.DialogResult = DialogResult.No;
            this.Close();
        }
        #endregion

        #region View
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            groupBox1 = new GroupBox();
            tblHeader = new TableLayoutPanel();
            lblSelectedCompany = new Label();
            label3 = new Label();
            label1 = new Label();
            groupBox3 = new GroupBox();
            lblTitle = new Label();
            dgvUnits = new Grid();
            colUnitName = new DataGridViewTextBoxColumn();
            colUQC = new DataGridViewComboBoxColumn();
            colDecimalPlaces = new DataGridViewTextBoxColumn();
            btnCreate = new PrimaryButton();
            btnSkip = new Button();
            btnCancel = new Button();
            groupBox1.SuspendLayout();
            tblHeader.SuspendLayout();
            groupBox3.SuspendLayout();
            ((ISupportInitialize)dgvUnits).BeginInit();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox1.Controls.Add(tblHeader);
            groupBox1.Location = new Point(12, 0);
            groupBox1.Margin = new Padding(3, 4, 3, 4);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new Padding(3, 4, 3, 4);
            groupBox1.Size = new Size(565, 68);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            // 
            // tblHeader
            // 
            tblHeader.ColumnCount = 2;
            tblHeader.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tblHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblHeader.Controls.Add(label3, 0, 0);
            tblHeader.Controls.Add(lblSelectedCompany, 1, 0);
            tblHeader.SetColumnSpan(label1, 2);
            tblHeader.Controls.Add(label1, 0, 1);
            tblHeader.Dock = DockStyle.Fill;
            tblHeader.Location = new Point(3, 4);
            tblHeader.Margin = new Padding(0);
            tblHeader.Name = "tblHeader";
            tblHeader.RowCount = 2;
            tblHeader.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tblHeader.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tblHeader.Size = new Size(559, 60);
            tblHeader.TabIndex = 0;
            // 
            // lblSelectedCompany
            // 
            lblSelectedCompany.Anchor = AnchorStyles.Left;
            lblSelectedCompany.AutoSize = true;
            lblSelectedCompany.Font = new Font("Segoe UI", 10.8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblSelectedCompany.ForeColor = Color.FromArgb(33, 150, 243);
            lblSelectedCompany.Name = "lblSelectedCompany";
            lblSelectedCompany.TabIndex = 9;
            lblSelectedCompany.Text = "NA";
            // 
            // label3
            // 
            label3.Anchor = AnchorStyles.Left;
            label3.AutoSize = true;
            label3.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label3.ForeColor = Color.Black;
            label3.Name = "label3";
            label3.TabIndex = 4;
            label3.Text = "Connected Company -";
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Left;
            label1.AutoSize = true;
            label1.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label1.ForeColor = Color.FromArgb(108, 117, 125);
            label1.Name = "label1";
            label1.TabIndex = 21;
            label1.Text = "Below units are not available in Tally.";
            // 
            // groupBox3
            // 
            groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBox3.Controls.Add(lblTitle);
            groupBox3.Controls.Add(dgvUnits);
            groupBox3.Controls.Add(btnCreate);
            groupBox3.Controls.Add(btnSkip);
            groupBox3.Controls.Add(btnCancel);
            groupBox3.Location = new Point(12, 75);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(565, 399);
            groupBox3.TabIndex = 1;
            groupBox3.TabStop = false;
            // 
            // lblTitle
            // 
            lblTitle.AutoSize = true;
            lblTitle.ForeColor = Color.FromArgb(52, 58, 64);
            lblTitle.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblTitle.Location = new Point(7, 18);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new Size(142, 21);
            lblTitle.TabIndex = 21;
            lblTitle.Text = "Create Item Units";
            // 
            // dgvUnits
            // 
            dgvUnits.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvUnits.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvUnits.Columns.AddRange(new DataGridViewColumn[] { colUnitName, colUQC, colDecimalPlaces });
            dgvUnits.Location = new Point(7, 45);
            dgvUnits.Name = "dgvUnits";
            dgvUnits.Size = new Size(551, 300);
            dgvUnits.TabIndex = 0;
            // 
            // colUnitName
            // 
            colUnitName.HeaderText = "Unit Name";
            colUnitName.Name = "colUnitName";
            colUnitName.ReadOnly = true;
            // 
            // colUQC
            // 
            colUQC.FillWeight = 120F;
            colUQC.HeaderText = "UQC Code";
            colUQC.Name = "colUQC";
            // 
            // colDecimalPlaces
            // 
            colDecimalPlaces.FillWeight = 80F;
            colDecimalPlaces.HeaderText = "Decimal Places";
            colDecimalPlaces.Name = "colDecimalPlaces";
            // 
            // btnCreate
            // 
            btnCreate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCreate.Location = new Point(409, 353);
            btnCreate.Name = "btnCreate";
            btnCreate.Size = new Size(149, 36);
            btnCreate.TabIndex = 9;
            btnCreate.Text = "Next";
            btnCreate.Click += btnCreate_Click;
            // 
            // btnSkip
            // 
            btnSkip.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSkip.Font = new Font("Segoe UI Symbol", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnSkip.Location = new Point(264, 353);
            btnSkip.Name = "btnSkip";
            btnSkip.Size = new Size(139, 36);
            btnSkip.TabIndex = 18;
            btnSkip.Text = "Skip && Continue";
            btnSkip.UseVisualStyleBackColor = true;
            btnSkip.Click += btnSkip_Click;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Font = new Font("Segoe UI Symbol", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnCancel.Location = new Point(6, 353);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(78, 36);
            btnCancel.TabIndex = 10;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // frmItemUnitCreation
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(589, 485);
            Controls.Add(groupBox3);
            Controls.Add(groupBox1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmItemUnitCreation";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Create Item Units";
            Load += frmUnits_Load;
            tblHeader.ResumeLayout(false);
            tblHeader.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            ((ISupportInitialize)dgvUnits).EndInit();
            ResumeLayout(false);
        }

        #endregion

        #endregion
    }
}
