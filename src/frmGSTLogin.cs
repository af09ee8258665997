/*
 * Lets the user pick a client from the saved GST logins, fills the username and password boxes
 * from that client's record, and on Login opens the GST portal in a browser and types the
 * credentials into it with SendKeys. On Load, LoadClientNames fills the combo and selects the
 * first name, which raises SelectedIndexChanged and fills the fields. Typing in the combo runs the
 * same lookup on its text. The small save button writes edited credentials back by loading the
 * full list, replacing the matching entry and saving the list. Escape closes the form with a
 * Cancel result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace ExcelToTally
{
    // ========================================================================
    // frmGSTLogin.cs - Quick GST Portal Login Form
    //
    // Provides a fast way to open the GST portal with saved login credentials
    // for a selected client.
    // ========================================================================
    public class frmGSTLogin : BaseForm
    {
        // UI Controls
        private Panel panelHeader;
        private Label lblSubTitle;
        private Label lblTitle;
        /// <summary>
        /// Both its selected item and its typed text are used as the client-name key for
        /// GstLoginDataManager lookups.
        /// </summary>
        private SearchableComboBox cmbClientName;
        private Label lblClientName;
        private TextBox txtPassword;
        private Label lblPassword;
        private TextBox txtUsername;
        private Label lblUsername;
        /// <summary>
        /// The selection and text handlers toggle this, so it is enabled only while the current
        /// client name resolves to a saved record.
        /// </summary>
        private PrimaryButton btnLogin;
        private Panel panelCard;
        private GroupBox groupBoxImportFormat;
        /// <summary>
        /// Read once per Login click and passed to BrowserLaunchManager.
        /// </summary>
        private CheckBox chkIncognitoMode;
        private Button btnUpdate;
        /// <summary>
        /// Owns the tooltip created in InitializeComponent and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private ToolTip tooltipUpdate;

        public frmGSTLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The icon and client list are set here rather than in InitializeComponent; loading the
        /// list can select a client and fill the credential boxes before focus moves to the combo.
        /// </summary>
        private void frmGSTLogin_Load(object sender, EventArgs e)
        {
            try
            {
                this.Icon = Properties.Resources.icon;
                
                // Load client names from GST logins
                LoadClientNames();
                cmbClientName.Focus();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Setting SelectedIndex to 0 raises SelectedIndexChanged, so the first client's
        /// credentials appear at once; with no names, no selection is made.
        /// </summary>
        private void LoadClientNames()
        {
            try
            {
                // Load client names from GST logins file
                List<string> clientNames = GstLoginDataManager.GetClientNames();
                
                cmbClientName.SetSource(clientNames);

                // Select first if available
                if (cmbClientName.Items.Count > 0)
                {
                    cmbClientName.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        // Auto-fill username and password when client is selected
        private void cmbClientName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null selection, or a name with no saved record, clears both boxes and disables
            // Login.
            try
            {
                if (cmbClientName.SelectedItem != null)
                {
                    // The selected item's ToString is the lookup key.
                    GstLoginRecord record = GstLoginDataManager.GetGstLoginByClientName(cmbClientName.SelectedItem.ToString());
                    
                    if (record != null)
                    {
                        this.txtUsername.Text = record.GSTUserId;
                        this.txtPassword.Text = record.GSTPassword;
                        this.btnLogin.Enabled = true;
                    }
                    else
                    {
                        this.txtUsername.Clear();
                        this.txtPassword.Clear();
                        this.btnLogin.Enabled = false;
                    }
                }
                else
                {
                    this.txtUsername.Clear();
                    this.txtPassword.Clear();
                    this.btnLogin.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        // Handle manual text changes in the combo box
        private void cmbClientName_TextChanged(object sender, EventArgs e)
        {
            // Runs on each text change: text that finds no record clears the boxes and disables
            // Login, and a matching name fills them the same way a selection does.
            try
            {
                GstLoginRecord record = GstLoginDataManager.GetGstLoginByClientName(cmbClientName.Text);
                
                if (record != null)
                {
                    this.txtUsername.Text = record.GSTUserId;
                    this.txtPassword.Text = record.GSTPassword;
                    this.btnLogin.Enabled = true;
                }
                else
                {
                    this.txtUsername.Clear();
                    this.txtPassword.Clear();
                    this.btnLogin.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Checks the client text, then that both boxes are non-blank, before touching the browser
        /// or keyboard.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                 // Validate credentials
                if (string.IsNullOrWhiteSpace(cmbClientName.Text))
                {
                    MessageBox.Show("Please select a client.", "No Client Selected", 
                                  MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    cmbClientName.Focus();
                    return;
                }

                if (string.IsNullOrWhiteSpace(txtUsername.Text) || 
                    string.IsNullOrWhiteSpace(txtPassword.Text))
                {
                    MessageBox.Show("No login credentials found for the selected client.", 
                                  "No Credentials", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Turn off Caps Lock if it's on (prevents typing issues)
                try
                {
                    // This inner try keeps browser and keystroke failures apart: they are only
                    // logged at Warning level and the form stays open, while other errors go to
                    // ErrorHandler.
                    EnsureCapsLockOff();
                    
                    // Check if incognito mode is enabled
                    bool useIncognitoMode = chkIncognitoMode.Checked;
                    
                    // Launch browser with GST portal URL using centralized manager
                    string gstPortalUrl = "https://services.gst.gov.in/services/login";
                    BrowserLaunchManager.LaunchBrowser(gstPortalUrl, useIncognitoMode);
                    
                    // Wait for browser to open
                    System.Threading.Thread.Sleep(5000);

                    // After the fixed 5000 ms pause, keystrokes go to whichever window has focus:
                    // username, TAB, password, TAB, then NUMLOCK. Each value goes through
                    // EscapeSendKeys so characters such as + or % are typed instead of read as key
                    // commands.
                    SendKeys.SendWait(EscapeSendKeys(this.txtUsername.Text));
                    SendKeys.SendWait("{TAB}");
                    SendKeys.SendWait(EscapeSendKeys(this.txtPassword.Text));
                    SendKeys.SendWait("{TAB}");
                    SendKeys.SendWait("{NUMLOCK}");
                    
                    // The OK result is set only after all keystrokes are sent; an exception above
                    // skips it and the form stays open.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                } 
                catch (Exception urlEx)
                {
                    Logger.LogException(urlEx, "Error opening GST Portal URL", LogLevel.Warning);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        // Wraps characters that SendKeys treats as commands so they are typed literally
        private static string EscapeSendKeys(string text)
        {
            // Null or empty text is returned unchanged. Each of the characters + ^ % ~ ( ) { } [ ]
            // is wrapped in braces, so "p+ss{1}" becomes "p{+}ss{{}1{}}".
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            var builder = new System.Text.StringBuilder();
            foreach (char ch in text)
            {
                if ("+^%~(){}[]".IndexOf(ch) >= 0)
                {
                    builder.Append('{').Append(ch).Append('}');
                }
                else
                {
                    builder.Append(ch);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// No button's Click is wired to this handler; ProcessCmdKey calls it with null arguments
        /// when Escape is pressed.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Escape is caught at command-key level, before the focused control gets it; returning
        /// true marks the key as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                btnCancel_Click(null, null);
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        // Update button click handler
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Validates the inputs and asks for confirmation. It then fetches the record for the
            // typed name, overwrites its user ID and password with the trimmed box values, and
            // saves the full list with that entry replaced.
            try
            {
                // Validate client is selected
                if (string.IsNullOrWhiteSpace(cmbClientName.Text))
                {
                    MessageBox.Show("Please select a client first.", "No Client Selected", 
                                  MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    cmbClientName.Focus();
                    return;
                }

                // Validate username and password
                if (string.IsNullOrWhiteSpace(txtUsername.Text) || 
                    string.IsNullOrWhiteSpace(txtPassword.Text))
                {
                    MessageBox.Show("Please enter both username and password.", 
                                  "Missing Credentials", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Confirm update
                if (MessageBox.Show($"Are you sure you want to update the credentials for '{cmbClientName.Text}'?", 
                                  "Confirm Update", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }

                // Load existing records
                GstLoginRecord record = GstLoginDataManager.GetGstLoginByClientName(cmbClientName.Text);
                if (record != null)
                {
                    record.GSTUserId = txtUsername.Text.Trim();
                    record.GSTPassword = txtPassword.Text.Trim();

                    // The whole list is reloaded so that SaveGstLogins receives every record, not
                    // just the edited one.
                    List<GstLoginRecord> allRecords = GstLoginDataManager.LoadGstLogins();

                    // Find record to update
                    int index = allRecords.FindIndex(r => r.ClientName.Equals(cmbClientName.Text,
                        StringComparison.OrdinalIgnoreCase));

                    // The name match above is ordinal and case-insensitive; when it finds nothing,
                    // the index is -1 and nothing is saved.
                    if (index >= 0)
                    {
                        allRecords[index] = record;

                        // Save to file
                        if (GstLoginDataManager.SaveGstLogins(allRecords))
                        {
                            MessageBox.Show("Credentials updated successfully!", "Update Successful", 
                                          MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("Failed to save updated credentials.", "Update Failed", 
                                          MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Client record not found.", "Update Failed", 
                                  MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }
        
        // Caps Lock management methods
        [DllImport("user32.dll")]
        private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);
        
        [DllImport("user32.dll")]
        private static extern short GetKeyState(int key);
        
        /// <summary>
        /// 0x14 is the Win32 Caps Lock virtual-key code, and the low-order bit of GetKeyState is 1
        /// while a toggle key is on.
        /// </summary>
        private bool IsCapsLockOn()
        {
            return (GetKeyState(0x14) & 0x0001) != 0;
        }
        
        /// <summary>
        /// Acts only when Caps Lock is on, sending a press and a release of the key; flag 0x1 marks
        /// an extended key and 0x2 marks key-up. Any failure is logged and swallowed so the login
        /// sequence goes on.
        /// </summary>
        private void EnsureCapsLockOff()
        {
            try
            {
                if (IsCapsLockOn())
                {
                    // Simulate caps lock toggle to turn it off
                    keybd_event(0x14, 0x45, 0x1, UIntPtr.Zero);  // Key down
                    keybd_event(0x14, 0x45, 0x1 | 0x2, UIntPtr.Zero);  // Key up
                    
                    // Small delay to ensure it takes effect
                    Thread.Sleep(50);
                    
                    // The toggle is recorded at Info level by passing a constructed exception to
                    // LogException.
                    Logger.LogException(new Exception("Caps Lock was ON and has been turned OFF automatically"), 
                        "GST Login - Caps Lock Auto-Off", LogLevel.Info);
                }
            }
            catch (Exception ex)
            {
                // If we can't check/toggle caps lock, just log and continue
                Logger.LogException(ex, "Error turning off Caps Lock", LogLevel.Warning);
            }
        }

        /// <summary>
        /// Enter in the combo only moves focus to the Login button; it does not click it.
        /// </summary>
        private void cmbClientName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                this.btnLogin.Focus();
            }
        }

        /// <summary>
        /// Disposing components also disposes the update tooltip it owns.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a header panel with the title labels and a white card panel. The card holds the
        /// Login button and a group box containing the combo, credential boxes, save button and
        /// incognito check box. It also wires the combo, button and form Load handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelHeader = new Panel();
            this.lblSubTitle = new Label();
            this.lblTitle = new Label();
            this.txtPassword = new TextBox();
            this.lblPassword = new Label();
            this.txtUsername = new TextBox();
            this.lblUsername = new Label();
            this.cmbClientName = new SearchableComboBox();
            this.lblClientName = new Label();
            this.btnLogin = new PrimaryButton();
            this.btnUpdate = new Button();
            this.panelCard = new Panel();
            this.groupBoxImportFormat = new GroupBox();
            this.chkIncognitoMode = new CheckBox();
            this.tooltipUpdate = new ToolTip(this.components);
            this.panelHeader.SuspendLayout();
            this.panelCard.SuspendLayout();
            this.groupBoxImportFormat.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.lblSubTitle);
            this.panelHeader.Controls.Add(this.lblTitle);
            this.panelHeader.Location = new Point(10, 10);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new Size(458, 64);
            this.panelHeader.TabIndex = 0;
            // 
            // lblSubTitle
            // 
            this.lblSubTitle.AutoSize = true;
            this.lblSubTitle.Font = new Font("Segoe UI", 10.2F);
            this.lblSubTitle.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblSubTitle.Location = new Point(6, 35);
            this.lblSubTitle.Name = "lblSubTitle";
            this.lblSubTitle.Size = new Size(280, 19);
            this.lblSubTitle.TabIndex = 1;
            this.lblSubTitle.Text = "Quick access to GST portal with saved logins";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Segoe UI", 16.2F, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblTitle.Location = new Point(4, 5);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(186, 30);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "GST Portal Login";
            // 
            // txtPassword
            // 
            this.txtPassword.Font = new Font("Segoe UI", 10.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtPassword.Location = new Point(237, 121);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(189, 27);
            this.txtPassword.TabIndex = 5;
            this.txtPassword.TabStop = false;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Font = new Font("Segoe UI", 10.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblPassword.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblPassword.Location = new Point(233, 94);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(73, 20);
            this.lblPassword.TabIndex = 4;
            this.lblPassword.Text = "Password:";
            // 
            // txtUsername
            // 
            this.txtUsername.Font = new Font("Segoe UI", 10.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtUsername.Location = new Point(19, 121);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new Size(179, 27);
            this.txtUsername.TabIndex = 3;
            this.txtUsername.TabStop = false;
            // 
            // lblUsername
            // 
            this.lblUsername.AutoSize = true;
            this.lblUsername.Font = new Font("Segoe UI", 10.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblUsername.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblUsername.Location = new Point(18, 94);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new Size(78, 20);
            this.lblUsername.TabIndex = 2;
            this.lblUsername.Text = "Username:";
            // 
            // cmbClientName
            // 
            this.cmbClientName.Font = new Font("Segoe UI", 16.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmbClientName.FormattingEnabled = true;
            this.cmbClientName.Location = new Point(18, 55);
            this.cmbClientName.Name = "cmbClientName";
            this.cmbClientName.Size = new Size(408, 38);
            this.cmbClientName.TabIndex = 1;
            this.cmbClientName.SelectedIndexChanged += new EventHandler(this.cmbClientName_SelectedIndexChanged);
            this.cmbClientName.TextChanged += new EventHandler(this.cmbClientName_TextChanged);
            this.cmbClientName.KeyDown += new KeyEventHandler(this.cmbClientName_KeyDown);
            // 
            // lblClientName
            // 
            this.lblClientName.AutoSize = true;
            this.lblClientName.Font = new Font("Segoe UI", 10.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblClientName.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblClientName.Location = new Point(14, 29);
            this.lblClientName.Name = "lblClientName";
            this.lblClientName.Size = new Size(94, 20);
            this.lblClientName.TabIndex = 0;
            this.lblClientName.Text = "Client Name:";
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new Point(165, 189);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new Size(120, 36);
            this.btnLogin.TabIndex = 2;
            this.btnLogin.Text = "Login";
            this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.BackColor = Color.FromArgb(40, 167, 69);
            this.btnUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUpdate.FlatAppearance.BorderSize = 0;
            this.btnUpdate.FlatAppearance.MouseDownBackColor = Color.FromArgb(28, 115, 48);
            this.btnUpdate.FlatAppearance.MouseOverBackColor = Color.FromArgb(34, 139, 58);
            this.btnUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpdate.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.btnUpdate.ForeColor = Color.White;
            this.btnUpdate.Location = new Point(203, 121);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new Size(28, 25);
            this.btnUpdate.TabIndex = 8;
            this.btnUpdate.TabStop = false;
            this.btnUpdate.Text = "💾";
            this.tooltipUpdate.SetToolTip(this.btnUpdate, "Update username and password for the selected client");
            this.btnUpdate.UseVisualStyleBackColor = false;
            this.btnUpdate.Click += new EventHandler(this.btnUpdate_Click);
            // 
            // panelCard
            // 
            this.panelCard.BackColor = Color.White;
            this.panelCard.BorderStyle = BorderStyle.FixedSingle;
            this.panelCard.Controls.Add(this.btnLogin);
            this.panelCard.Controls.Add(this.groupBoxImportFormat);
            this.panelCard.Location = new Point(10, 81);
            this.panelCard.Name = "panelCard";
            this.panelCard.Padding = new Padding(15, 14, 15, 14);
            this.panelCard.Size = new Size(458, 243);
            this.panelCard.TabIndex = 3;
            // 
            // groupBoxImportFormat
            // 
            this.groupBoxImportFormat.BackColor = Color.White;
            this.groupBoxImportFormat.Controls.Add(this.chkIncognitoMode);
            this.groupBoxImportFormat.Controls.Add(this.btnUpdate);
            this.groupBoxImportFormat.Controls.Add(this.txtPassword);
            this.groupBoxImportFormat.Controls.Add(this.cmbClientName);
            this.groupBoxImportFormat.Controls.Add(this.lblPassword);
            this.groupBoxImportFormat.Controls.Add(this.txtUsername);
            this.groupBoxImportFormat.Controls.Add(this.lblClientName);
            this.groupBoxImportFormat.Controls.Add(this.lblUsername);
            this.groupBoxImportFormat.Font = new Font("Segoe UI", 10.8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxImportFormat.ForeColor = Color.FromArgb(52, 58, 64);
            this.groupBoxImportFormat.Location = new Point(11, 18);
            this.groupBoxImportFormat.Name = "groupBoxImportFormat";
            this.groupBoxImportFormat.Padding = new Padding(15, 10, 15, 14);
            this.groupBoxImportFormat.Size = new Size(436, 161);
            this.groupBoxImportFormat.TabIndex = 3;
            this.groupBoxImportFormat.TabStop = false;
            this.groupBoxImportFormat.Text = "GST Login Details";
            // 
            // chkIncognitoMode
            // 
            this.chkIncognitoMode.AutoSize = true;
            this.chkIncognitoMode.Font = new Font("Segoe UI", 10.2F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.chkIncognitoMode.ForeColor = Color.FromArgb(52, 58, 64);
            this.chkIncognitoMode.Location = new Point(212, 27);
            this.chkIncognitoMode.Margin = new Padding(2, 1, 2, 1);
            this.chkIncognitoMode.Name = "chkIncognitoMode";
            this.chkIncognitoMode.Size = new Size(214, 23);
            this.chkIncognitoMode.TabIndex = 7;
            this.chkIncognitoMode.TabStop = false;
            this.chkIncognitoMode.Text = "🔒 Open in incognito mode";
            this.chkIncognitoMode.UseVisualStyleBackColor = true;
            // 
            // frmGSTLogin
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(240, 248, 255);
            this.ClientSize = new Size(477, 332);
            this.Controls.Add(this.panelCard);
            this.Controls.Add(this.panelHeader);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGSTLogin";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "GST Portal Login";
            this.Load += new EventHandler(this.frmGSTLogin_Load);
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.panelCard.ResumeLayout(false);
            this.groupBoxImportFormat.ResumeLayout(false);
            this.groupBoxImportFormat.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
