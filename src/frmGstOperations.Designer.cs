using System.ComponentModel;
using System.Windows.Forms;

namespace ExcelToTally
{
    partial class frmGstOperations
    {
        private IContainer components = null;
        private Label lblMainHeading;
        private Label lblSubHeading;
        private Panel panelCard;
        private GroupBox groupBoxGstTypes;
        private Button btnGstr2bImport;
        private Button btnGstr2aImport;
        private Button btnGstr2bReconcile;
        private Label lblDescription;
        private Button btnNeedHelp;
        private Button btnAddToQuickActions;
        private GroupBox groupBoxGstLogin;
        private Button btnLoginToGSTPortal;
        private Button btnManageGSTLogins;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGstOperations));
            this.lblMainHeading = new System.Windows.Forms.Label();
            this.lblSubHeading = new System.Windows.Forms.Label();
            this.panelCard = new System.Windows.Forms.Panel();
            this.btnAddToQuickActions = new System.Windows.Forms.Button();
            this.groupBoxGstTypes = new System.Windows.Forms.GroupBox();
            this.btnGstr2bImport = new System.Windows.Forms.Button();
            this.btnGstr2aImport = new System.Windows.Forms.Button();
            this.btnGstr2bReconcile = new System.Windows.Forms.Button();
            this.groupBoxGstLogin = new System.Windows.Forms.GroupBox();
            this.btnLoginToGSTPortal = new System.Windows.Forms.Button();
            this.btnManageGSTLogins = new System.Windows.Forms.Button();
            this.lblDescription = new System.Windows.Forms.Label();
            this.btnNeedHelp = new System.Windows.Forms.Button();
            this.panelCard.SuspendLayout();
            this.groupBoxGstTypes.SuspendLayout();
            this.groupBoxGstLogin.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMainHeading
            // 
            this.lblMainHeading.AutoSize = true;
            this.lblMainHeading.Font = new System.Drawing.Font("Segoe UI", 16.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.lblMainHeading.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblMainHeading.Location = new System.Drawing.Point(9, 6);
            this.lblMainHeading.Name = "lblMainHeading";
            this.lblMainHeading.Size = new System.Drawing.Size(175, 30);
            this.lblMainHeading.TabIndex = 0;
            this.lblMainHeading.Text = "GST Operations";
            // 
            // lblSubHeading
            // 
            this.lblSubHeading.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lblSubHeading.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblSubHeading.Location = new System.Drawing.Point(9, 41);
            this.lblSubHeading.Name = "lblSubHeading";
            this.lblSubHeading.Size = new System.Drawing.Size(600, 41);
            this.lblSubHeading.TabIndex = 1;
            this.lblSubHeading.Text = "Select the type of GST operation you want to perform.";
            // 
            // panelCard
            // 
            this.panelCard.BackColor = System.Drawing.Color.White;
            this.panelCard.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCard.Controls.Add(this.btnAddToQuickActions);
            this.panelCard.Controls.Add(this.groupBoxGstTypes);
            this.panelCard.Controls.Add(this.groupBoxGstLogin);
            this.panelCard.Controls.Add(this.lblDescription);
            this.panelCard.Location = new System.Drawing.Point(10, 66);
            this.panelCard.Name = "panelCard";
            this.panelCard.Padding = new System.Windows.Forms.Padding(15);
            this.panelCard.Size = new System.Drawing.Size(600, 439);
            this.panelCard.TabIndex = 2;
            // 
            // btnAddToQuickActions
            // 
            this.btnAddToQuickActions.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnAddToQuickActions.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAddToQuickActions.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(158, 158, 158);
            this.btnAddToQuickActions.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(222, 226, 230);
            this.btnAddToQuickActions.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(233, 236, 239);
            this.btnAddToQuickActions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddToQuickActions.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnAddToQuickActions.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.btnAddToQuickActions.Image = global::ExcelToTally.Properties.Resources.addpc;
            this.btnAddToQuickActions.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddToQuickActions.Location = new System.Drawing.Point(19, 399);
            this.btnAddToQuickActions.Name = "btnAddToQuickActions";
            this.btnAddToQuickActions.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.btnAddToQuickActions.Size = new System.Drawing.Size(164, 28);
            this.btnAddToQuickActions.TabIndex = 14;
            this.btnAddToQuickActions.Text = "Add as Quick Action";
            this.btnAddToQuickActions.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAddToQuickActions.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAddToQuickActions.UseVisualStyleBackColor = false;
            this.btnAddToQuickActions.Click += new System.EventHandler(this.btnAddToQuickActions_Click);
            // 
            // groupBoxGstTypes
            // 
            this.groupBoxGstTypes.BackColor = System.Drawing.Color.White;
            this.groupBoxGstTypes.Controls.Add(this.btnGstr2bImport);
            this.groupBoxGstTypes.Controls.Add(this.btnGstr2aImport);
            this.groupBoxGstTypes.Controls.Add(this.btnGstr2bReconcile);
            this.groupBoxGstTypes.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.groupBoxGstTypes.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.groupBoxGstTypes.Location = new System.Drawing.Point(18, 18);
            this.groupBoxGstTypes.Name = "groupBoxGstTypes";
            this.groupBoxGstTypes.Padding = new System.Windows.Forms.Padding(15, 10, 15, 15);
            this.groupBoxGstTypes.Size = new System.Drawing.Size(562, 152);
            this.groupBoxGstTypes.TabIndex = 0;
            this.groupBoxGstTypes.TabStop = false;
            this.groupBoxGstTypes.Text = "Select GST Operation Type";
            // 
            // btnGstr2bImport
            // 
            this.btnGstr2bImport.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnGstr2bImport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGstr2bImport.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnGstr2bImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGstr2bImport.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btnGstr2bImport.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnGstr2bImport.Location = new System.Drawing.Point(270, 88);
            this.btnGstr2bImport.Name = "btnGstr2bImport";
            this.btnGstr2bImport.Padding = new System.Windows.Forms.Padding(11, 6, 11, 6);
            this.btnGstr2bImport.Size = new System.Drawing.Size(275, 49);
            this.btnGstr2bImport.TabIndex = 2;
            this.btnGstr2bImport.Text = "GSTR 2B Import";
            this.btnGstr2bImport.UseVisualStyleBackColor = false;
            this.btnGstr2bImport.Click += new System.EventHandler(this.btnGstr2bImport_Click);
            // 
            // btnGstr2aImport
            // 
            this.btnGstr2aImport.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnGstr2aImport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGstr2aImport.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnGstr2aImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGstr2aImport.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btnGstr2aImport.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnGstr2aImport.Location = new System.Drawing.Point(22, 88);
            this.btnGstr2aImport.Name = "btnGstr2aImport";
            this.btnGstr2aImport.Padding = new System.Windows.Forms.Padding(11, 6, 11, 6);
            this.btnGstr2aImport.Size = new System.Drawing.Size(242, 49);
            this.btnGstr2aImport.TabIndex = 1;
            this.btnGstr2aImport.Text = "GSTR 2A Import";
            this.btnGstr2aImport.UseVisualStyleBackColor = false;
            this.btnGstr2aImport.Click += new System.EventHandler(this.btnGstr2aImport_Click);
            // 
            // btnGstr2bReconcile
            // 
            this.btnGstr2bReconcile.BackColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnGstr2bReconcile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGstr2bReconcile.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnGstr2bReconcile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGstr2bReconcile.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btnGstr2bReconcile.ForeColor = System.Drawing.Color.White;
            this.btnGstr2bReconcile.Location = new System.Drawing.Point(22, 32);
            this.btnGstr2bReconcile.Name = "btnGstr2bReconcile";
            this.btnGstr2bReconcile.Padding = new System.Windows.Forms.Padding(11, 6, 11, 6);
            this.btnGstr2bReconcile.Size = new System.Drawing.Size(523, 49);
            this.btnGstr2bReconcile.TabIndex = 0;
            this.btnGstr2bReconcile.Text = "GSTR 2B Reconcile";
            this.btnGstr2bReconcile.UseVisualStyleBackColor = false;
            this.btnGstr2bReconcile.Click += new System.EventHandler(this.btnGstr2bReconcile_Click);
            // 
            // groupBoxGstLogin
            // 
            this.groupBoxGstLogin.BackColor = System.Drawing.Color.White;
            this.groupBoxGstLogin.Controls.Add(this.btnLoginToGSTPortal);
            this.groupBoxGstLogin.Controls.Add(this.btnManageGSTLogins);
            this.groupBoxGstLogin.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.groupBoxGstLogin.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.groupBoxGstLogin.Location = new System.Drawing.Point(18, 176);
            this.groupBoxGstLogin.Name = "groupBoxGstLogin";
            this.groupBoxGstLogin.Padding = new System.Windows.Forms.Padding(15, 10, 15, 15);
            this.groupBoxGstLogin.Size = new System.Drawing.Size(562, 81);
            this.groupBoxGstLogin.TabIndex = 1;
            this.groupBoxGstLogin.TabStop = false;
            this.groupBoxGstLogin.Text = "GST Portal Login Management";
            // 
            // btnLoginToGSTPortal
            // 
            this.btnLoginToGSTPortal.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnLoginToGSTPortal.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLoginToGSTPortal.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnLoginToGSTPortal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLoginToGSTPortal.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btnLoginToGSTPortal.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnLoginToGSTPortal.Location = new System.Drawing.Point(22, 24);
            this.btnLoginToGSTPortal.Name = "btnLoginToGSTPortal";
            this.btnLoginToGSTPortal.Padding = new System.Windows.Forms.Padding(11, 6, 11, 6);
            this.btnLoginToGSTPortal.Size = new System.Drawing.Size(245, 47);
            this.btnLoginToGSTPortal.TabIndex = 1;
            this.btnLoginToGSTPortal.Text = "Login To GST Portal";
            this.btnLoginToGSTPortal.UseVisualStyleBackColor = false;
            this.btnLoginToGSTPortal.Click += new System.EventHandler(this.btnLoginToGSTPortal_Click);
            // 
            // btnManageGSTLogins
            // 
            this.btnManageGSTLogins.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnManageGSTLogins.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnManageGSTLogins.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnManageGSTLogins.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnManageGSTLogins.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btnManageGSTLogins.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnManageGSTLogins.Location = new System.Drawing.Point(274, 24);
            this.btnManageGSTLogins.Name = "btnManageGSTLogins";
            this.btnManageGSTLogins.Padding = new System.Windows.Forms.Padding(11, 6, 11, 6);
            this.btnManageGSTLogins.Size = new System.Drawing.Size(272, 47);
            this.btnManageGSTLogins.TabIndex = 0;
            this.btnManageGSTLogins.Text = "Manage GST Logins";
            this.btnManageGSTLogins.UseVisualStyleBackColor = false;
            this.btnManageGSTLogins.Click += new System.EventHandler(this.btnManageGSTLogins_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblDescription.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblDescription.Location = new System.Drawing.Point(18, 264);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(562, 109);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = resources.GetString("lblDescription.Text");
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
            this.btnNeedHelp.Location = new System.Drawing.Point(507, 11);
            this.btnNeedHelp.Name = "button1";
            this.btnNeedHelp.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.btnNeedHelp.Size = new System.Drawing.Size(100, 28);
            this.btnNeedHelp.TabIndex = 13;
            this.btnNeedHelp.Text = "Need Help";
            this.btnNeedHelp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnNeedHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnNeedHelp.UseVisualStyleBackColor = false;
            this.btnNeedHelp.Click += new System.EventHandler(this.btnNeedHelp_Click);
            // 
            // frmGstOperations
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(240, 248, 255);
            this.ClientSize = new System.Drawing.Size(620, 516);
            this.Controls.Add(this.btnNeedHelp);
            this.Controls.Add(this.panelCard);
            this.Controls.Add(this.lblSubHeading);
            this.Controls.Add(this.lblMainHeading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGstOperations";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GST Operations";
            this.Load += new System.EventHandler(this.frmGstOperations_Load);
            this.panelCard.ResumeLayout(false);
            this.groupBoxGstTypes.ResumeLayout(false);
            this.groupBoxGstLogin.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
