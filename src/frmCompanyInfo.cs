/*
 * Shows a fixed dialog where the user picks an Indian state or union territory from a searchable
 * list and, on Save, passes the chosen name to CompanyFileManager.Write before closing. The list
 * is filled during Load and starts with nothing selected. Escape closes the dialog with a No
 * result, and Save closes it whether or not a state was picked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class frmCompanyInfo : BaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private TextBox txtPasswordKey;
        private Label label2;
        private GroupBox grbExistingClient;
        private LinkLabel lnkActivateLicense;
        private GroupBox grbNewClient;
        private PrimaryButton btnSave;
        private Label label5;
        private SearchableComboBox cmbState;

        public frmCompanyInfo()
        {
            InitializeComponent();
        }

        #region private functions

        /// <summary>
        /// Catches Escape before the focused control handles it, closing the form and setting
        /// DialogResult to No; every key, Escape included, is still passed on to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.Close();
                this.DialogResult = DialogResult.No;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void PopulateStatesComboBoxes()
        {
            var states = new List<string>
            {
                "Andaman & Nicobar Islands",
                "Andhra Pradesh",
                "Arunachal Pradesh",
                "Assam",
                "Bihar",
                "Chandigarh",
                "Chhattisgarh",
                "Dadra & Nagar Haveli and Daman & Diu",
                "Daman & Diu",
                "Delhi",
                "Goa",
                "Gujarat",
                "Haryana",
                "Himachal Pradesh",
                "Jammu & Kashmir",
                "Jharkhand",
                "Karnataka",
                "Kerala",
                "Ladakh",
                "Lakshadweep",
                "Madhya Pradesh",
                "Maharashtra",
                "Manipur",
                "Meghalaya",
                "Mizoram",
                "Nagaland",
                "Odisha",
                "Puducherry",
                "Punjab",
                "Rajasthan",
                "Sikkim",
                "Tamil Nadu",
                "Telangana",
                "Tripura",
                "Uttar Pradesh",
                "Uttarakhand",
                "West Bengal"
            };

            cmbState.SetSource(states);
            // Because the selection is cleared after SetSource, Save writes nothing unless the
            // user actively chooses a state.
            cmbState.SelectedIndex = -1; // No default selection
        }

        #endregion private functions

        #region Events

        private void btnSave_Click(object sender, EventArgs e)
        {
            // With no selection nothing is written, but the form still closes on the next step.
            if (cmbState.SelectedItem != null)
            {
                CompanyFileManager.Write(cmbState.SelectedItem.ToString());
            }

            Close();
        }

        private void frmCompanyInfo_Load(object sender, EventArgs e)
        {
            Icon = Properties.Resources.icon;
            // The list is built at Load rather than in the constructor, so cmbState stays empty
            // until the form is first loaded.
            PopulateStatesComboBoxes();
        }

        #endregion Events

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls and wires btnSave's Click and the form's Load event; Load
        /// in turn fills cmbState.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtPasswordKey = new TextBox();
            this.label2 = new Label();
            this.grbExistingClient = new GroupBox();
            this.lnkActivateLicense = new LinkLabel();
            this.grbNewClient = new GroupBox();
            this.label5 = new Label();
            this.cmbState = new SearchableComboBox();
            this.btnSave = new PrimaryButton();
            this.grbExistingClient.SuspendLayout();
            this.grbNewClient.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtPasswordKey
            // 
            this.txtPasswordKey.Font = new Font("Segoe UI", 10.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtPasswordKey.Location = new Point(82, 30);
            this.txtPasswordKey.Name = "txtPasswordKey";
            this.txtPasswordKey.Size = new Size(318, 27);
            this.txtPasswordKey.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Segoe UI", 10.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(6, 30);
            this.label2.Name = "label2";
            this.label2.Size = new Size(33, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "Key";
            // 
            // grbExistingClient
            // 
            this.grbExistingClient.Controls.Add(this.label2);
            this.grbExistingClient.Controls.Add(this.txtPasswordKey);
            this.grbExistingClient.Font = new Font("Segoe UI", 9.75F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.grbExistingClient.Location = new Point(10, 300);
            this.grbExistingClient.Name = "grbExistingClient";
            this.grbExistingClient.Size = new Size(424, 76);
            this.grbExistingClient.TabIndex = 5;
            this.grbExistingClient.TabStop = false;
            this.grbExistingClient.Text = "Enter your Key to activate license";
            // 
            // lnkActivateLicense
            // 
            this.lnkActivateLicense.AutoSize = true;
            this.lnkActivateLicense.Font = new Font("Segoe UI", 10.2F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.lnkActivateLicense.Location = new Point(749, 268);
            this.lnkActivateLicense.Margin = new Padding(2, 0, 2, 0);
            this.lnkActivateLicense.Name = "lnkActivateLicense";
            this.lnkActivateLicense.Size = new Size(101, 19);
            this.lnkActivateLicense.TabIndex = 35;
            this.lnkActivateLicense.TabStop = true;
            this.lnkActivateLicense.Text = "Activate Client";
            // 
            // grbNewClient
            // 
            this.grbNewClient.Controls.Add(this.label5);
            this.grbNewClient.Controls.Add(this.cmbState);
            this.grbNewClient.Font = new Font("Segoe UI", 9.75F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.grbNewClient.Location = new Point(10, 8);
            this.grbNewClient.Name = "grbNewClient";
            this.grbNewClient.Size = new Size(412, 72);
            this.grbNewClient.TabIndex = 36;
            this.grbNewClient.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new Point(6, 26);
            this.label5.Name = "label5";
            this.label5.Size = new Size(124, 21);
            this.label5.TabIndex = 12;
            this.label5.Text = "Select your state";
            // 
            // cmbState
            // 
            this.cmbState.Font = new Font("Segoe UI", 12F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.cmbState.FormattingEnabled = true;
            this.cmbState.Location = new Point(147, 24);
            this.cmbState.Margin = new Padding(2, 2, 2, 2);
            this.cmbState.Name = "cmbState";
            this.cmbState.Size = new Size(254, 29);
            this.cmbState.TabIndex = 1;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.btnSave.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnSave.Location = new Point(323, 88);
            this.btnSave.Margin = new Padding(2, 2, 2, 2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(87, 36);
            this.btnSave.TabIndex = 10;
            this.btnSave.Tag = "5";
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // frmCompanyInfo
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(435, 136);
            this.Controls.Add(this.grbNewClient);
            this.Controls.Add(this.lnkActivateLicense);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.grbExistingClient);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCompanyInfo";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Company Information";
            this.Load += new EventHandler(this.frmCompanyInfo_Load);
            this.grbExistingClient.ResumeLayout(false);
            this.grbExistingClient.PerformLayout();
            this.grbNewClient.ResumeLayout(false);
            this.grbNewClient.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
