using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    partial class frmVideoTutorials
    {
        private System.ComponentModel.IContainer components = null;

        private TreeView treeTutorials;
        private Panel pnlDetail;
        private Label lblTitle;
        private Label lblSubTitle;
        private LinkLabel lnkWatch;
        private LinkLabel lnkRead;
        private LinkLabel lnkWebsite;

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
            this.treeTutorials = new TreeView();
            this.pnlDetail = new Panel();
            this.lblTitle = new Label();
            this.lblSubTitle = new Label();
            this.lnkWatch = new LinkLabel();
            this.lnkRead = new LinkLabel();
            this.lnkWebsite = new LinkLabel();
            this.pnlDetail.SuspendLayout();
            this.SuspendLayout();

            // treeTutorials
            this.treeTutorials.Dock = DockStyle.Left;
            this.treeTutorials.Font = new Font("Segoe UI", 10F);
            this.treeTutorials.HideSelection = false;
            this.treeTutorials.Name = "treeTutorials";
            this.treeTutorials.Size = new Size(260, 380);
            this.treeTutorials.TabIndex = 0;
            this.treeTutorials.AfterSelect += new TreeViewEventHandler(this.treeTutorials_AfterSelect);

            // pnlDetail
            this.pnlDetail.BackColor = Color.White;
            this.pnlDetail.Controls.Add(this.lnkWebsite);
            this.pnlDetail.Controls.Add(this.lnkRead);
            this.pnlDetail.Controls.Add(this.lnkWatch);
            this.pnlDetail.Controls.Add(this.lblSubTitle);
            this.pnlDetail.Controls.Add(this.lblTitle);
            this.pnlDetail.Dock = DockStyle.Fill;
            this.pnlDetail.Name = "pnlDetail";
            this.pnlDetail.Padding = new Padding(16);
            this.pnlDetail.TabIndex = 1;

            // lblTitle
            this.lblTitle.Font = new Font("Segoe UI", 13F, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblTitle.Location = new Point(16, 16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(340, 52);
            this.lblTitle.TabIndex = 0;

            // lblSubTitle
            this.lblSubTitle.Font = new Font("Segoe UI", 10F);
            this.lblSubTitle.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblSubTitle.Location = new Point(16, 72);
            this.lblSubTitle.Name = "lblSubTitle";
            this.lblSubTitle.Size = new Size(340, 120);
            this.lblSubTitle.TabIndex = 1;

            // lnkWatch
            this.lnkWatch.AutoSize = true;
            this.lnkWatch.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.lnkWatch.Location = new Point(16, 200);
            this.lnkWatch.Name = "lnkWatch";
            this.lnkWatch.TabIndex = 2;
            this.lnkWatch.TabStop = true;
            this.lnkWatch.Text = "Watch video";
            this.lnkWatch.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkWatch_LinkClicked);

            // lnkRead
            this.lnkRead.AutoSize = true;
            this.lnkRead.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.lnkRead.Location = new Point(16, 230);
            this.lnkRead.Name = "lnkRead";
            this.lnkRead.TabIndex = 3;
            this.lnkRead.TabStop = true;
            this.lnkRead.Text = "Read article";
            this.lnkRead.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkRead_LinkClicked);

            // lnkWebsite
            this.lnkWebsite.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lnkWebsite.AutoSize = true;
            this.lnkWebsite.Font = new Font("Segoe UI", 9F);
            this.lnkWebsite.Location = new Point(16, 344);
            this.lnkWebsite.Name = "lnkWebsite";
            this.lnkWebsite.TabIndex = 4;
            this.lnkWebsite.TabStop = true;
            this.lnkWebsite.Text = "More help on our website";
            this.lnkWebsite.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkWebsite_LinkClicked);

            // frmVideoTutorials
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(240, 248, 255);
            this.ClientSize = new Size(640, 380);
            this.Controls.Add(this.pnlDetail);
            this.Controls.Add(this.treeTutorials);
            this.MinimizeBox = false;
            this.Name = "frmVideoTutorials";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Video Tutorials";
            this.Load += new System.EventHandler(this.frmVideoTutorials_Load);

            this.pnlDetail.ResumeLayout(false);
            this.pnlDetail.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
