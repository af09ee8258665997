/*
 * Lets the user view and copy a generated identifier, enter an activation key and submit it, or
 * remove the stored license. On load the read-only txtKeyInput is filled from KeyGen.Get, and
 * btnCopy puts that value on the clipboard. Submit hands the text of txtKey to ValidationManager,
 * calls Validate and reads back IsValid and InvalidMessage. Success closes the form with
 * DialogResult.OK, and failure ends the whole application. Delete Key calls
 * ValidationManager.DeleteLicense only when the four-character password box matches a fixed value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ExcelToTally.Properties;

namespace ExcelToTally
{
    /// <summary>
    /// Form class for entering and managing product keys
    /// </summary>
    public class frmProductKey : BaseForm
    {
        #region Constructors

        public frmProductKey()
        {
                InitializeComponent();
        }

        #endregion
        #region Event Handlers

        private void frmImportExcel_Load(object sender, EventArgs e)
        {
            try
            {

                Icon = ExcelToTally.Properties.Resources.icon;
                // This is filled once at load and the box is read-only, so this value is what
                // btnCopy copies.
                txtKeyInput.Text = KeyGen.Get();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnSubmit control - validates and processes the product key
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data</param>

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {

                // Only null or empty text is rejected here, and whitespace-only text goes on to
                // ValidationManager. On this branch the form stays open for another try.
                if (string.IsNullOrEmpty(txtKey.Text))
                {
                    MessageBox.Show("Please enter your activation key, or contact support for help.");
                }
                else
                {
                    // The order matters: the entered key is handed over first, then Validate is
                    // called, and only after that are IsValid and InvalidMessage read.
                    ValidationManager.UpdateProductKey(txtKey.Text);

                    ValidationManager.Validate();

                    if (ValidationManager.IsValid)
                    {
                        Close();
                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        // A non-empty InvalidMessage from ValidationManager is shown as is;
                        // otherwise a generic subscription message is used.
                        if (string.IsNullOrEmpty(ValidationManager.InvalidMessage))
                        {
                            MessageBox.Show("We couldn't verify your subscription on this computer. The application will now close. Please contact support for help.");
                        }
                        else
                        {
                            MessageBox.Show(ValidationManager.InvalidMessage);
                        }

                        // Whenever validation fails, this exits the whole application, not just
                        // this form.
                        Application.Exit();
                    }
                }

            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);

            }
        }

        /// <summary>
        /// Handles the Click event of the btnCopy control - copies the license ID to clipboard
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data</param>

        private void btnCopy_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(txtKeyInput.Text);
        }

        /// <summary>
        /// Handles the Click event of the btnDeleteKey control - deletes license with password verification
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data</param>

        private void btnForgot_Click(object sender, EventArgs e)
        {
            try
            {
                // txtPwd is masked and limited to four characters. Any other text only shows a
                // retry message and leaves the license in place.
                if (txtPwd.Text == "0000")
                {
                    // The confirmation appears only after DeleteLicense returns without throwing.
                    // An exception goes to the catch with its own message instead.
                    ValidationManager.DeleteLicense();
                    DialogService.ShowInfo("Your subscription has been removed from this computer.");
                }
                else
                {
                    DialogService.ShowInfo("Please enter the correct password to continue.");
                }

            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "We couldn't remove your subscription from this computer. Please try again.");
            }
        }

        #endregion

        #region Protected Methods
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Overrides BaseForm's property with false, so this key dialog reports that Escape should
        /// not close it.
        /// </summary>
        protected override bool CloseOnEscape
        {
            get
            {
                return false;
            }
        }
        
        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnSubmit = new PrimaryButton();
            this.label2 = new Label();
            this.btnCopy = new Button();
            this.label1 = new Label();
            this.txtKeyInput = new TextBox();
            this.txtKey = new TextBox();
            this.btnDeleteKey = new Button();
            this.txtPwd = new TextBox();
            this.groupBox1 = new GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSubmit
            // 
            this.btnSubmit.Anchor = AnchorStyles.None;
            this.btnSubmit.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnSubmit.Location = new Point(358, 204);
            this.btnSubmit.Margin = new Padding(2, 2, 2, 2);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new Size(110, 36);
            this.btnSubmit.TabIndex = 8;
            this.btnSubmit.Tag = "5";
            this.btnSubmit.Text = "Submit";
            this.btnSubmit.Click += new EventHandler(this.btnSubmit_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(8, 20);
            this.label2.Name = "label2";
            this.label2.Size = new Size(35, 21);
            this.label2.TabIndex = 3;
            this.label2.Text = "Key";
            // 
            // btnCopy
            // 
            this.btnCopy.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.btnCopy.BackColor = Color.FromArgb(255, 128, 0);
            this.btnCopy.Cursor = Cursors.Hand;
            this.btnCopy.FlatAppearance.BorderSize = 0;
            this.btnCopy.FlatStyle = FlatStyle.Flat;
            this.btnCopy.Font = new Font("Segoe UI", 10.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnCopy.ForeColor = Color.White;
            this.btnCopy.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCopy.Location = new Point(401, 17);
            this.btnCopy.Margin = new Padding(2, 2, 2, 2);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new Size(58, 28);
            this.btnCopy.TabIndex = 9;
            this.btnCopy.Tag = "5";
            this.btnCopy.Text = "Copy";
            this.btnCopy.UseVisualStyleBackColor = false;
            this.btnCopy.Click += new EventHandler(this.btnCopy_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(5, 56);
            this.label1.Name = "label1";
            this.label1.Size = new Size(61, 21);
            this.label1.TabIndex = 2;
            this.label1.Text = "License";
            // 
            // txtKeyInput
            // 
            this.txtKeyInput.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtKeyInput.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtKeyInput.Location = new Point(70, 18);
            this.txtKeyInput.Name = "txtKeyInput";
            this.txtKeyInput.ReadOnly = true;
            this.txtKeyInput.Size = new Size(327, 29);
            this.txtKeyInput.TabIndex = 1;
            // 
            // txtKey
            // 
            this.txtKey.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtKey.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtKey.Location = new Point(70, 54);
            this.txtKey.Multiline = true;
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new Size(390, 129);
            this.txtKey.TabIndex = 0;
            // 
            // btnDeleteKey
            // 
            this.btnDeleteKey.Anchor = AnchorStyles.None;
            this.btnDeleteKey.Font = new Font("Segoe UI", 10.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnDeleteKey.Location = new Point(81, 207);
            this.btnDeleteKey.Margin = new Padding(2, 2, 2, 2);
            this.btnDeleteKey.Name = "btnDeleteKey";
            this.btnDeleteKey.Size = new Size(94, 32);
            this.btnDeleteKey.TabIndex = 28;
            this.btnDeleteKey.Text = "Delete Key";
            this.btnDeleteKey.UseVisualStyleBackColor = true;
            this.btnDeleteKey.Click += new EventHandler(this.btnForgot_Click);
            // 
            // txtPwd
            // 
            this.txtPwd.Font = new Font("Segoe UI", 13.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtPwd.Location = new Point(11, 208);
            this.txtPwd.Margin = new Padding(2, 2, 2, 2);
            this.txtPwd.MaxLength = 4;
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.Size = new Size(66, 32);
            this.txtPwd.TabIndex = 29;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtKey);
            this.groupBox1.Controls.Add(this.btnCopy);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtKeyInput);
            this.groupBox1.Location = new Point(10, 2);
            this.groupBox1.Margin = new Padding(2, 2, 2, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new Padding(2, 2, 2, 2);
            this.groupBox1.Size = new Size(472, 198);
            this.groupBox1.TabIndex = 31;
            this.groupBox1.TabStop = false;
            // 
            // frmProductKey
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(491, 245);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtPwd);
            this.Controls.Add(this.btnDeleteKey);
            this.Controls.Add(this.btnSubmit);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProductKey";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "License Key";
            this.Load += new EventHandler(this.frmImportExcel_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private PrimaryButton btnSubmit;
        private TextBox txtKey;
        private TextBox txtKeyInput;
        private Label label2;
        private Label label1;
        private Button btnCopy;
        private Button btnDeleteKey;
        private TextBox txtPwd;
        private GroupBox groupBox1;
    }
}
