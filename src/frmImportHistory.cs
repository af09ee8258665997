/*
 * Hosts an ImportHistoryView that fills the window inside 16 pixels of padding, and has it reload
 * when the form loads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ExcelToTally.Properties;

namespace ExcelToTally
{
    /// <summary>
    /// The Import History window.
    /// </summary>
    public class frmImportHistory : BaseForm
    {
        private IContainer components = null;

        private ImportHistoryView importHistoryView;

        public frmImportHistory()
        {
            this.InitializeComponent();
        }

        private void frmImportHistory_Load(object sender, EventArgs e)
        {
            this.Icon = Resources.icon;

            // This is called from Load rather than the constructor, so the view is filled just
            // before the window is first shown.
            this.importHistoryView.Reload();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.importHistoryView = new ExcelToTally.ImportHistoryView();

            this.SuspendLayout();
            //
            // importHistoryView
            //
            this.importHistoryView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.importHistoryView.Location = new System.Drawing.Point(16, 16);
            this.importHistoryView.Margin = new System.Windows.Forms.Padding(0);
            this.importHistoryView.Name = "importHistoryView";
            this.importHistoryView.Size = new System.Drawing.Size(1052, 529);
            this.importHistoryView.TabIndex = 0;
            //
            // frmImportHistory
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1084, 561);
            this.Controls.Add(this.importHistoryView);
            this.MinimizeBox = false;
            this.Name = "frmImportHistory";
            this.Padding = new System.Windows.Forms.Padding(16);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import History";
            this.Load += new System.EventHandler(this.frmImportHistory_Load);
            this.ResumeLayout(false);
        }
    }
}
