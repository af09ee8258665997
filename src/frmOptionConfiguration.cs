/*
 * Edits one numbered quick option: the account type it points to and the name shown for it. The
 * constructor receives the button number. On Load the form reads the stored option, fills a
 * sorted, autocompleting dropdown of visible account types, preselects the stored type and then
 * restores the stored display name. Choosing an account type, by mouse or by typing its full text,
 * copies that type's text into the name box, where the user may edit it. Save requires a name, a
 * selection and a type that QuickOptionManager does not report as already assigned, then stores
 * the option and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Form for configuring a single quick option
    /// Modern, compact design with account type dropdown and display name input
    /// </summary>
    public class frmOptionConfiguration : BaseForm
    {
        #region Fields

        /// <summary>
        /// Set once by the constructor. It is used for the title, to load the stored option, in the
        /// duplicate check and as the slot that Save writes to.
        /// </summary>
        private int currentButtonNumber;
        /// <summary>
        /// Filled on Load from QuickOptionManager and read only there, to preselect the account
        /// type and restore the display name.
        /// </summary>
        private QuickOptionConfig currentQuickOption;

        private System.ComponentModel.IContainer components = null;
        private Label lblMainHeading;
        private Label lblSubHeading;
        private GroupBox groupBoxConfiguration;
        private TextBox txtDisplayName;
        private Label lblDisplayName;
        private ComboBox cmbAccountType;
        private Label lblAccountType;
        private PrimaryButton btnSave;
        private Button btnNeedHelper;

        #endregion

        #region Constructor

        public frmOptionConfiguration(int buttonNumber)
        {
            // The stored option is not read until Load, so the constructor only builds the
            // controls and records which slot this dialog edits.
            InitializeComponent();
            currentButtonNumber = buttonNumber;
        }

        #endregion

        #region Event Handlers

        private void frmOptionConfiguration_Load(object sender, EventArgs e)
        {
            try
            {
                this.Icon = Properties.Resources.icon;
                
                // Load current quick option configuration
                currentQuickOption = QuickOptionManager.GetQuickOption(currentButtonNumber);
                
                this.Text = $"Configure Quick Option {currentButtonNumber}";
                lblMainHeading.Text = $"Configure Quick Option {currentButtonNumber}";
                
                // Subscribe to SelectedIndexChanged event
                cmbAccountType.SelectedIndexChanged += CmbAccountType_SelectedIndexChanged;
                
                // Populate account types dropdown
                PopulateAccountTypesDropdown();
                
                // Configure autocomplete for account type dropdown
                ConfigureAccountTypeAutoComplete();
                
                // Matching is by AccountType value, not text, so a stored type that is no longer
                // visible matches no item and the first sorted item is chosen instead. Each
                // selection fires SelectedIndexChanged, which overwrites the name box with the
                // item's text. The stored display name is written after this block, so the stored
                // name is what remains.
                if (cmbAccountType.Items.Count > 0)
                {
                    // Find current account type in dropdown
                    var currentItem = cmbAccountType.Items.Cast<AccountTypeItem>()
                        .FirstOrDefault(item => item.AccountType == currentQuickOption.AccountType);
                    
                    if (currentItem != null)
                    {
                        cmbAccountType.SelectedItem = currentItem;
                    }
                    else
                    {
                        cmbAccountType.SelectedIndex = 0;
                    }
                }
                
                // Load current configuration
                txtDisplayName.Text = currentQuickOption.DisplayName;
                
                // Set focus to display name textbox
                txtDisplayName.Focus();
            }
            catch (Exception ex)
            {
                 // Any failure while loading is reported and the dialog stays open with whatever
                 // was filled so far.
                 ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Populate account types dropdown with DISPLAY NAMES that match navigation buttons
        /// </summary>
        private void PopulateAccountTypesDropdown()
        {
            try
            {
                // Clearing first keeps a repeated call from duplicating items. DisplayMember
                // points at DisplayText, the same string AccountTypeItem.ToString returns.
                cmbAccountType.Items.Clear();
                cmbAccountType.DisplayMember = "DisplayText";
                cmbAccountType.ValueMember = "AccountType";
                
                // ✅ Get VISIBLE account types from AccountTypeManager
                var visibleAccountTypes = AccountTypeManager.GetVisibleAccountTypes();
                
                foreach (var accountType in visibleAccountTypes)
                {
                    // Get display name from AccountTypeManager (matches button names)
                    string displayName = AccountTypeManager.GetAccountTypeDisplayName(accountType);
                    
                    var accountTypeItem = new AccountTypeItem(accountType, displayName);
                    
                    cmbAccountType.Items.Add(accountTypeItem);
                }
                
                // Sort by display name for easier navigation
                var sortedItems = cmbAccountType.Items.Cast<AccountTypeItem>()
                    .OrderBy(x => x.DisplayText)
                    .ToArray();
                    
                // Items are added unsorted, read back, ordered by DisplayText with the default
                // string comparer and re-added, so the dropdown and the autocomplete list built
                // from it are alphabetical.
                cmbAccountType.Items.Clear();
                cmbAccountType.Items.AddRange(sortedItems);
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the dropdown may be empty or only
                // partly filled. Load's Items.Count check handles the empty case.
                Logger.LogException(ex, "Error populating account type dropdown", LogLevel.Error);
            }
        }

        /// <summary>
        /// Configure autocomplete for account type dropdown
        /// </summary>
        private void ConfigureAccountTypeAutoComplete()
        {
            try
            {
                // Set autocomplete mode
                cmbAccountType.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                // The custom source is copied from the items already in the dropdown, so this
                // method must run after PopulateAccountTypesDropdown or it offers no suggestions.
                cmbAccountType.AutoCompleteSource = AutoCompleteSource.CustomSource;
                
                // Create autocomplete source from account type display text
                var autoCompleteSource = new AutoCompleteStringCollection();
                
                foreach (AccountTypeItem item in cmbAccountType.Items)
                {
                    autoCompleteSource.Add(item.DisplayText);
                }
                
                // The DropDown style set next lets the user type freely. The TextChanged handler
                // then turns an exact typed match into a selection.
                cmbAccountType.AutoCompleteCustomSource = autoCompleteSource;
                
                // Set dropdown style to allow editing
                cmbAccountType.DropDownStyle = ComboBoxStyle.DropDown;
                
                // Handle text change event to select the matching item
                cmbAccountType.TextChanged += CmbAccountType_TextChanged;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error configuring account type autocomplete", LogLevel.Error);
            }
        }

        /// <summary>
        /// Handle text change in account type dropdown for autocomplete behavior
        /// </summary>
        private void CmbAccountType_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Get typed text
                string typedText = cmbAccountType.Text;
                
                // Empty text is ignored. Only a whole, case-insensitive match selects an item;
                // partial text such as the first few letters leaves the current selection
                // unchanged.
                if (!string.IsNullOrEmpty(typedText))
                {
                    // Find exact match in dropdown items
                    var exactMatch = cmbAccountType.Items.Cast<AccountTypeItem>()
                        .FirstOrDefault(item => item.DisplayText.Equals(typedText, StringComparison.OrdinalIgnoreCase));
                    
                    if (exactMatch != null)
                    {
                        // Found exact match - set as selected item
                        if (cmbAccountType.SelectedItem != exactMatch)
                        {
                            // The inequality check stops recursion. Setting SelectedItem rewrites
                            // the combo text to the item's DisplayText and raises TextChanged
                            // again; on that pass the match is already selected, so nothing is
                            // set. For example, typing an item's text in lowercase selects it, the
                            // box then shows the item's own casing, and SelectedIndexChanged
                            // refills the name box.
                            cmbAccountType.SelectedItem = exactMatch;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error in account type text changed event", LogLevel.Error);
            }
        }

        /// <summary>
        /// Save configuration button handler
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Validate input
                if (string.IsNullOrWhiteSpace(txtDisplayName.Text))
                {
                    // A blank or whitespace-only name is rejected first, and focus returns to the
                    // name box so it can be corrected.
                    MessageBox.Show("Please enter a display name for the quick option.", 
                        "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtDisplayName.Focus();
                    return;
                }
                
                // The cast and the AccountType read below need a selected item, so a null
                // selection stops here.
                if (cmbAccountType.SelectedItem == null)
                {
                    MessageBox.Show("Please select an account type.", 
                        "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    cmbAccountType.Focus();
                    return;
                }
                
                var selectedAccountType = (AccountTypeItem)cmbAccountType.SelectedItem;
                
                // Each account type may only be assigned to one quick option
                if (QuickOptionManager.IsAccountTypeAlreadyAssigned(selectedAccountType.AccountType, currentButtonNumber))
                {
                    // The current button number is passed along with the type to both manager
                    // calls. The number returned is shown so the user knows which quick option
                    // already holds the type. Nothing is saved on this path.
                    var existingButtonNumber = QuickOptionManager.GetButtonNumberForAccountType(selectedAccountType.AccountType, currentButtonNumber);
                    
                    MessageBox.Show(
                        $"This account type is already added to Quick Options (Quick Option {existingButtonNumber}).\n\n" +
                        "Each account type can only be assigned once to prevent duplicates.\n\n" +
                        $"Please select a different account type or edit Quick Option {existingButtonNumber} if you want to change it.",
                        "Duplicate Account Type", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Warning
                    );
                    
                    cmbAccountType.Focus();
                    return;
                }
                
                // Save configuration
                QuickOptionManager.SaveSingleQuickOption(
                    currentButtonNumber, 
                    txtDisplayName.Text.Trim(), 
                    selectedAccountType.AccountType
                );
                
                // This is reached only when the save call returns without throwing. The name was
                // trimmed before saving, and the text box's MaxLength already caps it at 50
                // characters.
                MessageBox.Show("Quick option configuration saved successfully!", 
                    "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                
                // A caller using ShowDialog reads this OK result to tell a saved option from a
                // dismissed dialog.
                DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                 // A failure while saving is reported and the form stays open with the user's
                 // input intact.
                 ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Cancel button handler
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Handle Enter key press in account type dropdown
        /// </summary>
        private void cmbAccountType_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the dropdown runs the full save path, including every validation step, just
            // as clicking Save does.
            if (e.KeyCode == Keys.Enter)
            {
                btnSave_Click(sender, e);
            }
        }

        /// <summary>
        /// Handle Enter key press in display name textbox
        /// </summary>
        private void txtDisplayName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter in the name box only moves focus to the dropdown, so pressing Enter twice
                // from the name box saves.
                cmbAccountType.Focus();
            }
        }

        /// <summary>
        /// Handle account type selection change
        /// </summary>
        private void CmbAccountType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Auto-fill display name based on selected account type
                if (cmbAccountType.SelectedItem != null)
                {
                    var selectedItem = (AccountTypeItem)cmbAccountType.SelectedItem;
                    
                    // Every selection change, whether from Load, the mouse or an exact typed
                    // match, replaces the name box with the item's text and discards any custom
                    // name typed earlier. SelectAll lets the next keystroke replace that text.
                    txtDisplayName.Text = selectedItem.DisplayText;
                    txtDisplayName.SelectAll(); // Select all text for easy editing
                }
            }
            catch (Exception ex)
            {
                 ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Handle video tutorial button click - routes to form-specific tutorial topic
        /// </summary>
        private void btnNeedHelper_Click(object sender, EventArgs e)
        {
            try
            {
                // Try to determine selected account type for a more specific tutorial
                AccountType? selectedType = null;
                // With no selection the topic lookup receives null and has only the form's type
                // name to go on.
                if (cmbAccountType.SelectedItem != null)
                {
                    var item = (AccountTypeItem)cmbAccountType.SelectedItem;
                    selectedType = item.AccountType;
                }

                // Use dynamic tutorial topic mapping (handles non-constant cases)
                var tutorialForm = new frmVideoTutorials(TutorialTopicMapper.GetDynamicTutorialTopic(this.GetType().Name, selectedType));
                // The tutorial window is modal, so this dialog waits until it is closed.
                tutorialForm.ShowDialog();
            }
            catch (Exception ex)
            {
                 ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call, not from finalization;
            // the base class then releases the form and its controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the controls are sized and added, then resumed once at the
        /// end. Inside the group box, the name box has tab index 0 and the dropdown 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMainHeading = new Label();
            this.lblSubHeading = new Label();
            this.btnSave = new PrimaryButton();
            this.groupBoxConfiguration = new GroupBox();
            this.cmbAccountType = new ComboBox();
            this.lblAccountType = new Label();
            this.txtDisplayName = new TextBox();
            this.lblDisplayName = new Label();
            this.btnNeedHelper = new Button();
            this.groupBoxConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMainHeading
            // 
            this.lblMainHeading.AutoSize = true;
            this.lblMainHeading.Font = new Font("Segoe UI", 16.2F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblMainHeading.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblMainHeading.Location = new Point(9, 6);
            this.lblMainHeading.Name = "lblMainHeading";
            this.lblMainHeading.Size = new Size(258, 30);
            this.lblMainHeading.TabIndex = 0;
            this.lblMainHeading.Text = "Configure Quick Option";
            // 
            // lblSubHeading
            // 
            this.lblSubHeading.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblSubHeading.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblSubHeading.Location = new Point(9, 41);
            this.lblSubHeading.Name = "lblSubHeading";
            this.lblSubHeading.Size = new Size(450, 41);
            this.lblSubHeading.TabIndex = 1;
            this.lblSubHeading.Text = "Configure the display name and account type for this quick action button.";
            // 
            // btnSave
            // 
            this.btnSave.Image = Properties.Resources.sheet;
            this.btnSave.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnSave.Location = new Point(304, 247);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(111, 36);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.TextAlign = ContentAlignment.TopCenter;
            this.btnSave.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // groupBoxConfiguration
            // 
            this.groupBoxConfiguration.BackColor = Color.White;
            this.groupBoxConfiguration.Controls.Add(this.cmbAccountType);
            this.groupBoxConfiguration.Controls.Add(this.lblAccountType);
            this.groupBoxConfiguration.Controls.Add(this.txtDisplayName);
            this.groupBoxConfiguration.Controls.Add(this.lblDisplayName);
            this.groupBoxConfiguration.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.groupBoxConfiguration.ForeColor = Color.FromArgb(52, 58, 64);
            this.groupBoxConfiguration.Location = new Point(14, 85);
            this.groupBoxConfiguration.Name = "groupBoxConfiguration";
            this.groupBoxConfiguration.Padding = new Padding(15, 10, 15, 15);
            this.groupBoxConfiguration.Size = new Size(424, 154);
            this.groupBoxConfiguration.TabIndex = 0;
            this.groupBoxConfiguration.TabStop = false;
            this.groupBoxConfiguration.Text = "Quick Option Configuration";
            // 
            // cmbAccountType
            // 
            this.cmbAccountType.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmbAccountType.ForeColor = Color.FromArgb(33, 37, 41);
            this.cmbAccountType.FormattingEnabled = true;
            this.cmbAccountType.Location = new Point(21, 51);
            this.cmbAccountType.Name = "cmbAccountType";
            this.cmbAccountType.Size = new Size(380, 29);
            this.cmbAccountType.TabIndex = 1;
            this.cmbAccountType.SelectedIndexChanged += new EventHandler(this.CmbAccountType_SelectedIndexChanged);
            this.cmbAccountType.KeyDown += new KeyEventHandler(this.cmbAccountType_KeyDown);
            // 
            // lblAccountType
            // 
            this.lblAccountType.AutoSize = true;
            this.lblAccountType.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblAccountType.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblAccountType.Location = new Point(18, 28);
            this.lblAccountType.Name = "lblAccountType";
            this.lblAccountType.Size = new Size(94, 19);
            this.lblAccountType.TabIndex = 2;
            this.lblAccountType.Text = "Account Type:";
            // 
            // txtDisplayName
            // 
            this.txtDisplayName.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtDisplayName.ForeColor = Color.FromArgb(33, 37, 41);
            this.txtDisplayName.Location = new Point(21, 108);
            this.txtDisplayName.MaxLength = 50;
            this.txtDisplayName.Name = "txtDisplayName";
            this.txtDisplayName.Size = new Size(380, 29);
            this.txtDisplayName.TabIndex = 0;
            this.txtDisplayName.KeyDown += new KeyEventHandler(this.txtDisplayName_KeyDown);
            // 
            // lblDisplayName
            // 
            this.lblDisplayName.AutoSize = true;
            this.lblDisplayName.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblDisplayName.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblDisplayName.Location = new Point(18, 85);
            this.lblDisplayName.Name = "lblDisplayName";
            this.lblDisplayName.Size = new Size(96, 19);
            this.lblDisplayName.TabIndex = 0;
            this.lblDisplayName.Text = "Display Name:";
            // 
            // btnNeedHelper
            // 
            this.btnNeedHelper.BackColor = Color.FromArgb(248, 249, 250);
            this.btnNeedHelper.Cursor = Cursors.Hand;
            this.btnNeedHelper.FlatAppearance.BorderColor = Color.FromArgb(158, 158, 158);
            this.btnNeedHelper.FlatAppearance.MouseDownBackColor = Color.FromArgb(222, 226, 230);
            this.btnNeedHelper.FlatAppearance.MouseOverBackColor = Color.FromArgb(233, 236, 239);
            this.btnNeedHelper.FlatStyle = FlatStyle.Flat;
            this.btnNeedHelper.Font = new Font("Segoe UI", 9F);
            this.btnNeedHelper.ForeColor = Color.FromArgb(108, 117, 125);
            this.btnNeedHelper.Image = Properties.Resources.icons8_help_20;
            this.btnNeedHelper.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnNeedHelper.Location = new Point(338, 6);
            this.btnNeedHelper.Name = "button1";
            this.btnNeedHelper.Padding = new Padding(2, 0, 2, 0);
            this.btnNeedHelper.Size = new Size(100, 28);
            this.btnNeedHelper.TabIndex = 14;
            this.btnNeedHelper.Text = "Need Help";
            this.btnNeedHelper.TextAlign = ContentAlignment.MiddleRight;
            this.btnNeedHelper.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnNeedHelper.UseVisualStyleBackColor = false;
            this.btnNeedHelper.Click += new EventHandler(this.btnNeedHelper_Click);
            // 
            // frmOptionConfiguration
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(240, 248, 255);
            this.ClientSize = new Size(449, 294);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnNeedHelper);
            this.Controls.Add(this.groupBoxConfiguration);
            this.Controls.Add(this.lblSubHeading);
            this.Controls.Add(this.lblMainHeading);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOptionConfiguration";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Configure Quick Option";
            this.Load += new EventHandler(this.frmOptionConfiguration_Load);
            this.groupBoxConfiguration.ResumeLayout(false);
            this.groupBoxConfiguration.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

    /// <summary>
    /// Represents an account type item for dropdown display
    /// </summary>
    public class AccountTypeItem
    {
        /// <summary>
        /// Load matches items by AccountType, and this is the value that gets saved. DisplayText is
        /// what the dropdown shows and what autocomplete and typed-text matching use.
        /// </summary>
        public AccountType AccountType { get; set; }
        public string DisplayText { get; set; }

        /// <summary>
        /// Equals is not overridden, so items compare by reference. The check in
        /// CmbAccountType_TextChanged relies on the same instances that are stored in the dropdown.
        /// </summary>
        public AccountTypeItem(AccountType accountType, string displayText)
        {
            AccountType = accountType;
            DisplayText = displayText;
        }

        /// <summary>
        /// ToString override for proper dropdown display
        /// </summary>
        public override string ToString()
        {
            // Returning DisplayText means the combo shows the same string whether or not
            // DisplayMember is applied.
            return DisplayText;
        }
    }
}
