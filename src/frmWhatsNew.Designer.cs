namespace ExcelToTally
{
    partial class frmWhatsNew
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

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblReleaseDate = new System.Windows.Forms.Label();
            this.pnlDivider = new System.Windows.Forms.Panel();
            this.flpHighlights = new System.Windows.Forms.FlowLayoutPanel();
            this.btnViewFullNotes = new PrimaryButton();
            this.btnClose = new System.Windows.Forms.Button();
            this.lnkAllReleases = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Segoe UI", 16.2F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblTitle.Location = new System.Drawing.Point(16, 16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(488, 32);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "What's New";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblReleaseDate
            // 
            this.lblReleaseDate.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblReleaseDate.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblReleaseDate.Location = new System.Drawing.Point(18, 50);
            this.lblReleaseDate.Name = "lblReleaseDate";
            this.lblReleaseDate.Size = new System.Drawing.Size(486, 22);
            this.lblReleaseDate.TabIndex = 1;
            this.lblReleaseDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlDivider
            // 
            this.pnlDivider.BackColor = System.Drawing.Color.FromArgb(233, 236, 239);
            this.pnlDivider.Location = new System.Drawing.Point(16, 80);
            this.pnlDivider.Name = "pnlDivider";
            this.pnlDivider.Size = new System.Drawing.Size(488, 1);
            this.pnlDivider.TabIndex = 2;
            // 
            // flpHighlights
            // 
            this.flpHighlights.AutoScroll = true;
            this.flpHighlights.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpHighlights.Location = new System.Drawing.Point(14, 94);
            this.flpHighlights.Name = "flpHighlights";
            this.flpHighlights.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.flpHighlights.Size = new System.Drawing.Size(492, 196);
            this.flpHighlights.TabIndex = 3;
            this.flpHighlights.WrapContents = false;
            // 
            // btnViewFullNotes
            // 
            this.btnViewFullNotes.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnViewFullNotes.Location = new System.Drawing.Point(150, 306);
            this.btnViewFullNotes.Name = "btnViewFullNotes";
            this.btnViewFullNotes.Size = new System.Drawing.Size(232, 36);
            this.btnViewFullNotes.TabIndex = 4;
            this.btnViewFullNotes.Text = "View Full Release Notes";
            this.btnViewFullNotes.Click += new System.EventHandler(this.btnViewFullNotes_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(222, 226, 230);
            this.btnClose.FlatAppearance.BorderSize = 1;
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(233, 236, 239);
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.btnClose.ForeColor = System.Drawing.Color.FromArgb(73, 80, 87);
            this.btnClose.Location = new System.Drawing.Point(390, 306);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(114, 36);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            // 
            // lnkAllReleases
            // 
            this.lnkAllReleases.ActiveLinkColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this.lnkAllReleases.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lnkAllReleases.AutoSize = true;
            this.lnkAllReleases.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.lnkAllReleases.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkAllReleases.LinkColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lnkAllReleases.Location = new System.Drawing.Point(16, 317);
            this.lnkAllReleases.Name = "lnkAllReleases";
            this.lnkAllReleases.Size = new System.Drawing.Size(96, 17);
            this.lnkAllReleases.TabIndex = 6;
            this.lnkAllReleases.TabStop = true;
            this.lnkAllReleases.Text = "All releases";
            this.lnkAllReleases.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkAllReleases_LinkClicked);
            // 
            // frmWhatsNew
            // 
            this.AcceptButton = this.btnViewFullNotes;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(520, 358);
            this.Controls.Add(this.lnkAllReleases);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnViewFullNotes);
            this.Controls.Add(this.flpHighlights);
            this.Controls.Add(this.pnlDivider);
            this.Controls.Add(this.lblReleaseDate);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWhatsNew";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "What's New";
            this.Load += new System.EventHandler(this.frmWhatsNew_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblReleaseDate;
        private System.Windows.Forms.Panel pnlDivider;
        private System.Windows.Forms.FlowLayoutPanel flpHighlights;
        private PrimaryButton btnViewFullNotes;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.LinkLabel lnkAllReleases;
    }
}
