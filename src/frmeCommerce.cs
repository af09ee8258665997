/*
 * Runs an import dialog where the user chooses an eCommerce platform and a source file, then sends
 * that file through an export pipeline. On Load, the Import button is enabled or disabled by
 * ValidationManager. The platform list is then filled from a fixed array of enum values, shown by
 * display name and preselected from the constructor argument. Browse uses a CSV filter for
 * AmazonB2C and an Excel filter otherwise. Import hands the file to AmazonB2CManager inside
 * ExportPipelineRunner.RunMultiStage for AmazonB2C and shows an unsupported-platform message for
 * every other choice.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class frmeCommerce : BaseForm
    {
        /// <summary>
        /// Only these platforms appear in the dropdown, and their order fixes the fallback index 0,
        /// which is AmazonB2C.
        /// </summary>
        private static readonly AccountType[] SmartEntriesAccountTypes = { AccountType.AmazonB2C, AccountType.AmazonB2B };

        /// <summary>
        /// Platform requested by the caller, read once in PopulateComboBoxes; AccountType.None
        /// means no preference.
        /// </summary>
        private readonly AccountType _initialAccountType;

        private System.ComponentModel.IContainer components = null;
        private TextBox tbExcelName;
        private Label lblExcel;
        private Button btnBrowse;
        private ComboBox cmbeCommerce;
        private Label label1;
        private PrimaryButton btnImport;
        private Label lblExportLocked;
        private GroupBox groupBox1;

        public frmeCommerce() : this(AccountType.None)
        {
        }

        public frmeCommerce(AccountType platform)
        {
            InitializeComponent();
            _initialAccountType = platform;
        }

        /// <summary>
        /// Unboxes the raw combo item back to the enum, so it relies on PopulateComboBoxes having
        /// selected an index; a null SelectedItem would make the cast throw.
        /// </summary>
        private AccountType _selectedAccountType => (AccountType)cmbeCommerce.SelectedItem;

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            var fileFilter = _selectedAccountType == AccountType.AmazonB2C
                ? "CSV Files (*.csv)|*.csv"
                : "Excel Files (*.xlsx;*.xls;*.xlsm)|*.xlsx;*.xls;*.xlsm";
            var ofd = new OpenFileDialog()
            {
                Title = "Open File",
                Filter = fileFilter,
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal)
            };

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                tbExcelName.Text = ofd.FileName;
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {

                var selectedPlatform = _selectedAccountType;
                // Call appropriate manager based on selected platform
                if (string.IsNullOrEmpty(tbExcelName.Text))
                {
                    // With no file chosen, Import opens the file dialog instead and returns, so
                    // the user must click Import again to run it.
                    btnBrowse.PerformClick();
                    return;
                }

                var fileName = tbExcelName.Text;

                if (selectedPlatform == AccountType.AmazonB2C)
                {
                    // The runner supplies the account facade and progress callback, and the lambda
                    // returns AmazonB2CManager.Process's result for the captured file name.
                    ExportPipelineRunner.RunMultiStage(
                        (accountFacade, progressCallback) =>
                        {
                            var b2cManager = new AmazonB2CManager();
                            return b2cManager.Process(fileName, accountFacade, progressCallback);
                        });
                }
                else
                {
                    DialogService.ShowInfo("This platform is not yet supported. Need more info? Contact our support team.");
                }
            }
            catch (Exception ex)
            {
                // Any exception from the runner or the manager is handed to ErrorHandler instead
                // of escaping the click handler.
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        #region Form Events

        private void frmeCommerce_Load(object sender, EventArgs e)
        {
            Icon = Properties.Resources.icon;
            // The gate runs before the list is filled because it depends only on
            // ValidationManager, not on the chosen platform.
            ApplySmartEntriesUiGate();
            PopulateComboBoxes();
        }

        private void ApplySmartEntriesUiGate()
        {
            var canExportSmartEntries = ValidationManager.IsSmartEntriesExportAllowed();
            btnImport.Enabled = canExportSmartEntries;
            lblExportLocked.Text = ValidationManager.SmartEntriesLockedMessage();
            lblExportLocked.Visible = !canExportSmartEntries;
        }

        #endregion Form Events

        private void PopulateComboBoxes()
        {
            // Populate eCommerce platform dropdown
            cmbeCommerce.DisplayMember = "";
            cmbeCommerce.Items.Clear();
            foreach (var account in SmartEntriesAccountTypes)
            {
                cmbeCommerce.Items.Add(account);
            }

            // Items stay as enum values so the SelectedItem cast keeps working; this handler swaps
            // in the display name only for the shown text.
            cmbeCommerce.Format += (s, args) =>
            {
                if (args.Value is AccountType accType)
                {
                    args.Value = AccountTypeManager.GetAccountTypeDisplayName(accType);
                }
            };

            // Example: passing AmazonB2B finds index 1 and selects it; a platform not in the array
            // gives -1 and falls back to index 0, AmazonB2C.
            if (_initialAccountType != AccountType.None)
            {
                var idx = cmbeCommerce.Items.IndexOf(_initialAccountType);
                cmbeCommerce.SelectedIndex = idx >= 0 ? idx : 0;
            }
            else
            {
                cmbeCommerce.SelectedIndex = 0;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tbExcelName = new TextBox();
            this.lblExcel = new Label();
            this.btnBrowse = new Button();
            this.cmbeCommerce = new ComboBox();
            this.label1 = new Label();
            this.btnImport = new PrimaryButton();
            this.lblExportLocked = new Label();
            this.groupBox1 = new GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbExcelName
            // 
            this.tbExcelName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbExcelName.Font = new Font("Segoe UI", 10.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tbExcelName.Location = new Point(16, 98);
            this.tbExcelName.Margin = new Padding(2, 3, 2, 3);
            this.tbExcelName.Name = "tbExcelName";
            this.tbExcelName.ReadOnly = true;
            this.tbExcelName.Size = new Size(284, 27);
            this.tbExcelName.TabIndex = 10;
            // 
            // lblExcel
            // 
            this.lblExcel.AutoSize = true;
            this.lblExcel.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblExcel.ImeMode = ImeMode.NoControl;
            this.lblExcel.Location = new Point(12, 66);
            this.lblExcel.Margin = new Padding(2, 0, 2, 0);
            this.lblExcel.Name = "lblExcel";
            this.lblExcel.Size = new Size(163, 19);
            this.lblExcel.TabIndex = 9;
            this.lblExcel.Text = "Select File ( .csv files only)";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBrowse.Font = new Font("Segoe UI", 10.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowse.ImeMode = ImeMode.NoControl;
            this.btnBrowse.Location = new Point(304, 98);
            this.btnBrowse.Margin = new Padding(2, 3, 2, 3);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(76, 30);
            this.btnBrowse.TabIndex = 11;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // cmbeCommerce
            // 
            this.cmbeCommerce.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmbeCommerce.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbeCommerce.FormattingEnabled = true;
            this.cmbeCommerce.Location = new Point(154, 18);
            this.cmbeCommerce.Margin = new Padding(2, 3, 2, 3);
            this.cmbeCommerce.Name = "cmbeCommerce";
            this.cmbeCommerce.Size = new Size(226, 29);
            this.cmbeCommerce.TabIndex = 14;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ImeMode = ImeMode.NoControl;
            this.label1.Location = new Point(12, 23);
            this.label1.Margin = new Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(138, 19);
            this.label1.TabIndex = 15;
            this.label1.Text = "eCommerce Platform";
            // 
            // btnImport
            // 
            this.btnImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnImport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnImport.Location = new Point(257, 166);
            this.btnImport.Margin = new Padding(2);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new Size(127, 36);
            this.btnImport.TabIndex = 16;
            this.btnImport.Tag = "5";
            this.btnImport.Text = "Import";
            this.btnImport.Click += new EventHandler(this.btnImport_Click);
            // 
            // lblExportLocked
            // 
            this.lblExportLocked.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblExportLocked.Font = new Font("Segoe UI", 9F);
            this.lblExportLocked.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblExportLocked.Location = new Point(8, 164);
            this.lblExportLocked.Name = "lblExportLocked";
            this.lblExportLocked.Size = new Size(242, 40);
            this.lblExportLocked.TextAlign = ContentAlignment.MiddleLeft;
            this.lblExportLocked.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbeCommerce);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnBrowse);
            this.groupBox1.Controls.Add(this.lblExcel);
            this.groupBox1.Controls.Add(this.tbExcelName);
            this.groupBox1.Location = new Point(5, 10);
            this.groupBox1.Margin = new Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new Padding(2);
            this.groupBox1.Size = new Size(394, 147);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            // 
            // frmeCommerce
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(412, 210);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.lblExportLocked);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Margin = new Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmeCommerce";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "eCommerce Import";
            this.Load += new EventHandler(this.frmeCommerce_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
