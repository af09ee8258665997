using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    partial class frmXlsMapping
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblHeading;
        private TableLayoutPanel tableFields;
        private Label lblMappingName;
        private TextBox txtMappingName;
        private Label lblSheetName;
        private TextBox txtSheetName;
        private Label lblHeaderRow;
        private TextBox txtHeaderRow;
        private Label lblColumns;
        private TextBox txtColumns;
        private Grid gridMapping;
        private DataGridViewTextBoxColumn colTallyColumn;
        private DataGridViewTextBoxColumn colYourColumn;
        private Label lblError;
        private FlowLayoutPanel flowButtons;
        private PrimaryButton btnSave;
        private Button btnCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblHeading = new Label();
            this.tableFields = new TableLayoutPanel();
            this.lblMappingName = new Label();
            this.txtMappingName = new TextBox();
            this.lblSheetName = new Label();
            this.txtSheetName = new TextBox();
            this.lblHeaderRow = new Label();
            this.txtHeaderRow = new TextBox();
            this.lblColumns = new Label();
            this.txtColumns = new TextBox();
            this.gridMapping = new Grid();
            this.colTallyColumn = new DataGridViewTextBoxColumn();
            this.colYourColumn = new DataGridViewTextBoxColumn();
            this.lblError = new Label();
            this.flowButtons = new FlowLayoutPanel();
            this.btnSave = new PrimaryButton();
            this.btnCancel = new Button();

            this.tableFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridMapping)).BeginInit();
            this.flowButtons.SuspendLayout();
            this.SuspendLayout();

            // lblHeading
            this.lblHeading.Dock = DockStyle.Top;
            this.lblHeading.Font = new Font("Segoe UI", 14F, FontStyle.Bold);
            this.lblHeading.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.Size = new Size(560, 36);
            this.lblHeading.TabIndex = 0;
            this.lblHeading.Text = "Column Mapping";

            // tableFields
            this.tableFields.AutoSize = true;
            this.tableFields.ColumnCount = 4;
            this.tableFields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            this.tableFields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableFields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            this.tableFields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableFields.Controls.Add(this.lblMappingName, 0, 0);
            this.tableFields.Controls.Add(this.txtMappingName, 1, 0);
            this.tableFields.Controls.Add(this.lblSheetName, 2, 0);
            this.tableFields.Controls.Add(this.txtSheetName, 3, 0);
            this.tableFields.Controls.Add(this.lblHeaderRow, 0, 1);
            this.tableFields.Controls.Add(this.txtHeaderRow, 1, 1);
            this.tableFields.Controls.Add(this.lblColumns, 2, 1);
            this.tableFields.Controls.Add(this.txtColumns, 3, 1);
            this.tableFields.Dock = DockStyle.Top;
            this.tableFields.Font = new Font("Segoe UI", 9.75F);
            this.tableFields.Name = "tableFields";
            this.tableFields.RowCount = 2;
            this.tableFields.TabIndex = 1;

            // lblMappingName
            this.lblMappingName.Anchor = AnchorStyles.Left;
            this.lblMappingName.AutoSize = true;
            this.lblMappingName.Name = "lblMappingName";
            this.lblMappingName.Text = "Mapping name";

            // txtMappingName
            this.txtMappingName.Dock = DockStyle.Fill;
            this.txtMappingName.Name = "txtMappingName";
            this.txtMappingName.TabIndex = 0;

            // lblSheetName
            this.lblSheetName.Anchor = AnchorStyles.Left;
            this.lblSheetName.AutoSize = true;
            this.lblSheetName.Name = "lblSheetName";
            this.lblSheetName.Text = "Sheet name";

            // txtSheetName
            this.txtSheetName.Dock = DockStyle.Fill;
            this.txtSheetName.Name = "txtSheetName";
            this.txtSheetName.TabIndex = 1;

            // lblHeaderRow
            this.lblHeaderRow.Anchor = AnchorStyles.Left;
            this.lblHeaderRow.AutoSize = true;
            this.lblHeaderRow.Name = "lblHeaderRow";
            this.lblHeaderRow.Text = "Header row";

            // txtHeaderRow
            this.txtHeaderRow.Dock = DockStyle.Fill;
            this.txtHeaderRow.Name = "txtHeaderRow";
            this.txtHeaderRow.TabIndex = 2;

            // lblColumns
            this.lblColumns.Anchor = AnchorStyles.Left;
            this.lblColumns.AutoSize = true;
            this.lblColumns.Name = "lblColumns";
            this.lblColumns.Text = "Columns";

            // txtColumns
            this.txtColumns.Dock = DockStyle.Fill;
            this.txtColumns.Name = "txtColumns";
            this.txtColumns.TabIndex = 3;

            // gridMapping
            this.gridMapping.AllowUserToAddRows = false;
            this.gridMapping.AllowUserToDeleteRows = false;
            this.gridMapping.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.gridMapping.BackgroundColor = Color.White;
            this.gridMapping.Columns.AddRange(new DataGridViewColumn[] { this.colTallyColumn, this.colYourColumn });
            this.gridMapping.Dock = DockStyle.Fill;
            this.gridMapping.Name = "gridMapping";
            this.gridMapping.RowHeadersVisible = false;
            this.gridMapping.TabIndex = 2;

            // colTallyColumn
            this.colTallyColumn.HeaderText = "Tally column";
            this.colTallyColumn.Name = "colTallyColumn";
            this.colTallyColumn.ReadOnly = true;

            // colYourColumn
            this.colYourColumn.HeaderText = "Your column";
            this.colYourColumn.Name = "colYourColumn";

            // lblError
            this.lblError.Dock = DockStyle.Bottom;
            this.lblError.Font = new Font("Segoe UI", 9F);
            this.lblError.ForeColor = Color.FromArgb(220, 53, 69);
            this.lblError.Name = "lblError";
            this.lblError.Size = new Size(560, 22);
            this.lblError.TabIndex = 3;

            // flowButtons
            this.flowButtons.Controls.Add(this.btnCancel);
            this.flowButtons.Controls.Add(this.btnSave);
            this.flowButtons.Dock = DockStyle.Bottom;
            this.flowButtons.FlowDirection = FlowDirection.RightToLeft;
            this.flowButtons.Name = "flowButtons";
            this.flowButtons.Size = new Size(560, 44);
            this.flowButtons.TabIndex = 4;

            // btnSave
            this.btnSave.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(120, 34);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Save Mapping";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);

            // btnCancel
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Font = new Font("Segoe UI", 10F);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(100, 34);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";

            // frmXlsMapping
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(240, 248, 255);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(600, 520);
            this.Controls.Add(this.gridMapping);
            this.Controls.Add(this.tableFields);
            this.Controls.Add(this.lblHeading);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.flowButtons);
            this.MinimizeBox = false;
            this.Name = "frmXlsMapping";
            this.Padding = new Padding(20, 16, 20, 12);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Column Mapping";
            this.Load += new System.EventHandler(this.frmXlsMapping_Load);

            this.tableFields.ResumeLayout(false);
            this.tableFields.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridMapping)).EndInit();
            this.flowButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
