/*
 * Shows one import log entry as a read-only three-column grid with a title, subtitle and Close
 * button. The constructor keeps the entry and builds the controls. On Load the form sets the icon,
 * puts the template name and import time in the subtitle, and adds one grid row per
 * ImportDetailRow from ImportDetails.BuildRows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ExcelToTally.Properties;

namespace ExcelToTally
{
    /// <summary>
    /// Details of one import - the three column grid (Data Type / Imported Data /
    /// Transaction Summary).
    /// </summary>
    public class frmImportDetails : BaseForm
    {
        private readonly ImportLogEntry entry;

        private IContainer components = null;

        private Label lblTitle;
        private Label lblSubtitle;
        private Grid grid;
        private DataGridViewTextBoxColumn colDataType;
        private DataGridViewTextBoxColumn colImportedData;
        private DataGridViewTextBoxColumn colTransactionSummary;
        private PrimaryButton btnClose;

        public frmImportDetails(ImportLogEntry entry)
        {
            this.entry = entry;

            this.InitializeComponent();
        }

        private void frmImportDetails_Load(object sender, EventArgs e)
        {
            this.Icon = Resources.icon;

            this.lblSubtitle.Text = entry.TemplateName + " — " + entry.Timestamp.ToString("dd-MMM-yyyy HH:mm");

            // Rows keep the order BuildRows returns: summary rows with blank data already dropped,
            // then the transaction rows.
            foreach (var row in ImportDetails.BuildRows(entry))
            {
                this.grid.Rows.Add(row.DataType, row.ImportedData, row.TransactionSummary);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The two wider columns share one wrapping style and rows size to all cells, so a long
        /// summary grows its row rather than being cut.
        /// </summary>
        private void InitializeComponent()
        {
            var summaryColumnStyle = new DataGridViewCellStyle();
            summaryColumnStyle.WrapMode = DataGridViewTriState.True;

            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.grid = new Grid();
            this.colDataType = new DataGridViewTextBoxColumn();
            this.colImportedData = new DataGridViewTextBoxColumn();
            this.colTransactionSummary = new DataGridViewTextBoxColumn();
            this.btnClose = new PrimaryButton();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            //
            // lblTitle
            //
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(58)))), ((int)(((byte)(64)))));
            this.lblTitle.Location = new System.Drawing.Point(20, 16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(150, 32);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Import details";
            //
            // lblSubtitle
            //
            this.lblSubtitle.AutoSize = true;
            this.lblSubtitle.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblSubtitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(108)))), ((int)(((byte)(117)))), ((int)(((byte)(125)))));
            this.lblSubtitle.Location = new System.Drawing.Point(22, 50);
            this.lblSubtitle.Name = "lblSubtitle";
            this.lblSubtitle.Size = new System.Drawing.Size(0, 23);
            this.lblSubtitle.TabIndex = 1;
            //
            // grid
            //
            this.grid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grid.AllowUserToResizeRows = false;
            this.grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDataType,
            this.colImportedData,
            this.colTransactionSummary});
            this.grid.Location = new System.Drawing.Point(24, 86);
            this.grid.MultiSelect = false;
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.Size = new System.Drawing.Size(812, 360);
            this.grid.TabIndex = 2;
            //
            // colDataType
            //
            this.colDataType.FillWeight = 22F;
            this.colDataType.HeaderText = "Data Type";
            this.colDataType.Name = "colDataType";
            this.colDataType.ReadOnly = true;
            //
            // colImportedData
            //
            this.colImportedData.DefaultCellStyle = summaryColumnStyle;
            this.colImportedData.FillWeight = 38F;
            this.colImportedData.HeaderText = "Imported Data";
            this.colImportedData.Name = "colImportedData";
            this.colImportedData.ReadOnly = true;
            //
            // colTransactionSummary
            //
            this.colTransactionSummary.DefaultCellStyle = summaryColumnStyle;
            this.colTransactionSummary.FillWeight = 40F;
            this.colTransactionSummary.HeaderText = "Transaction Summary";
            this.colTransactionSummary.Name = "colTransactionSummary";
            this.colTransactionSummary.ReadOnly = true;
            //
            // btnClose
            //
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.Location = new System.Drawing.Point(710, 462);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(126, 36);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // frmImportDetails
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(860, 516);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblSubtitle);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.btnClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(700, 400);
            this.Name = "frmImportDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import details";
            this.Load += new System.EventHandler(this.frmImportDetails_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
