/*
 * Collects three choices on one dialog: Sales or Purchase, row-wise or column-wise GST rates, and
 * Invoice or Voucher import. Each choice is kept as the Text of the clicked button in a string
 * field. DetermineAccountType later turns the three strings into one AccountType for opening a
 * template, finding a tutorial, or saving a quick action. Each click handler first greys every
 * button in its group and then turns the clicked one blue, so only one button per group looks
 * selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    public partial class frmSalesPurchase : BaseForm
    {
        /// <summary>
        /// Holds the clicked button's Text, so it is "Sales" or "Purchase". DetermineAccountType
        /// compares it by exact string, so changing a button's caption changes the mapping.
        /// </summary>
        private string selectedVoucherType;
        private string selectedGstFormat;
        private string selectedVoucherCategory;

        public bool QuickActionAdded { get; set; } = false;

        public frmSalesPurchase()
        {
            // The designer highlights Sales and Row Wise, while these fields default to Purchase
            // and Column Wise. ApplyDefaultSelections on Load restyles the buttons so they match
            // the fields.
            InitializeComponent();
            selectedVoucherType = "Purchase";
            selectedGstFormat = "GST Rate Column Wise";
            selectedVoucherCategory = "As Invoice";
        }

        private void frmSalesPurchase_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = Properties.Resources.icon;
                // The example image is loaded here so that it matches the Column Wise default
                // rather than the row-wise image set by the designer.
                ApplyDefaultSelections();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void ApplyDefaultSelections()
        {
            // Set default for voucher type group
            ResetButtonStyles(groupBoxSalesPurchase);
            // Resetting before selecting clears the designer's highlight on the other button;
            // selecting alone would leave two buttons blue in the group.
            SetButtonSelected(btnPurchase);
            selectedVoucherType = "Purchase";

            // Set default for GST format group
            ResetButtonStyles(groupBoxGstFormat);
            SetButtonSelected(btnGstRateColumn);
            selectedGstFormat = "GST Rate Column Wise";

            // Set default for voucher format group
            ResetButtonStyles(groupBoxImportFormat);
            SetButtonSelected(btnAsInvoice);
            selectedVoucherCategory = "As Invoice";

            UpdateExampleBasedOnFormat();
        }

        /// <summary>
        /// Handles selection for the Sales/Purchase group.
        /// </summary>
        private void SalesPurchaseButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Both Sales and Purchase share this handler, so the sender decides which one was
                // chosen; a non-Button sender is ignored.
                Button clickedButton = sender as Button;
                if (clickedButton == null) return;

                ResetButtonStyles(groupBoxSalesPurchase);
                SetButtonSelected(clickedButton);

                // The caption itself becomes the stored value, so captions and the literals in
                // DetermineAccountType must stay identical.
                selectedVoucherType = clickedButton.Text;
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Handles selection for the GST Rate Format group.
        /// </summary>
        private void GstFormatButton_Click(object sender, EventArgs e)
        {
            try
            {
                Button clickedButton = sender as Button;
                if (clickedButton == null) return;

                ResetButtonStyles(groupBoxGstFormat);
                SetButtonSelected(clickedButton);

                selectedGstFormat = clickedButton.Text;
                // Only the GST group changes the picture; the other two groups leave the example
                // as it is.
                UpdateExampleBasedOnFormat();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Handles selection for the Import Format (As Invoice / As Voucher) group.
        /// </summary>
        private void ImportFormatButton_Click(object sender, EventArgs e)
        {
            try
            {
                Button clickedButton = sender as Button;
                if (clickedButton == null) return;

                ResetButtonStyles(groupBoxImportFormat);
                SetButtonSelected(clickedButton);

                selectedVoucherCategory = clickedButton.Text;
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        #region Helper Methods to Reset/Set Button Styles

        /// <summary>
        /// Resets all buttons in the given GroupBox to gray.
        /// </summary>
        private void ResetButtonStyles(GroupBox groupBox)
        {
            // These colours equal the designer's unselected look, so a reset button looks the same
            // as one never clicked.
            Color normalBackColor = Color.FromArgb(248, 249, 250);
            Color normalForeColor = Color.FromArgb(52, 58, 64);
            Color normalBorderColor = Color.FromArgb(221, 221, 221);

            // Only Button children are restyled; any other control inside the group box is
            // skipped.
            foreach (Control control in groupBox.Controls)
            {
                if (control is Button btn)
                {
                    btn.BackColor = normalBackColor;
                    btn.ForeColor = normalForeColor;
                    btn.FlatAppearance.BorderColor = normalBorderColor;
                }
            }
        }

        /// <summary>
        /// Sets the clicked button to blue to indicate selection.
        /// </summary>
        private void SetButtonSelected(Button selectedButton)
        {
            // Blue back colour and border with white text mark the one selected button; the same
            // values appear in the designer for the initial highlights.
            selectedButton.BackColor = Color.FromArgb(33, 150, 243);
            selectedButton.ForeColor = Color.White;
            selectedButton.FlatAppearance.BorderColor = Color.FromArgb(33, 150, 243);
        }

        #endregion

        #region Example Image Update

        /// <summary>
        /// Updates the example PictureBox based on the selected GST format.
        /// </summary>
        private void UpdateExampleBasedOnFormat()
        {
            try
            {
                // A GST value other than the two captions leaves the current image in place.
                if (selectedGstFormat == "GST Rate Row Wise")
                {
                    pbExample.Image = Properties.Resources.gst_row_wise_example;
                }
                else if (selectedGstFormat == "GST Rate Column Wise")
                {
                    pbExample.Image = Properties.Resources.gst_column_wise_example;
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        #endregion

        /// <summary>
        /// Handles the "Open Template" button.
        /// Opens the appropriate Excel template based on selected options.
        /// </summary>
        private void BtnOpenTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                AccountType selectedAccountType = DetermineAccountType();
                ProcessManager.LaunchOption(selectedAccountType);
                // The dialog closes only after LaunchOption returns. If it throws, the error is
                // handled and the form stays open for another try.
                Close();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Handles the "Need Help" button.
        /// Opens the video tutorial for guidance.
        /// </summary>
        private void BtnNeedHelp_Click(object sender, EventArgs e)
        {
            try
            {
                AccountType currentAccountType = DetermineAccountType();
                // The form's runtime class name, "frmSalesPurchase", is passed with the account
                // type, so the tutorial can differ per selection.
                var tutorialTopic = TutorialTopicMapper.GetDynamicTutorialTopic(this.GetType().Name, currentAccountType);
                frmVideoTutorials videoTutorialsForm = new frmVideoTutorials(tutorialTopic);
                videoTutorialsForm.ShowDialog();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Handles the "Add as Quick Action" button.
        /// </summary>
        private void BtnAddAsQuickAction_Click(object sender, EventArgs e)
        {
            // Unlike the other handlers, this one has no try/catch, so any exception from these
            // calls is not routed through ErrorHandler. The form is passed along, and the helper
            // may use it as owner or to read QuickActionAdded.
            string customName = GenerateQuickActionName();
            AccountType accountType = DetermineAccountType();
            QuickActionHelper.HandleAddToQuickActions(customName, accountType, this);
        }

        /// <summary>
        /// Generates a custom name for the Quick Action button based on user selections.
        /// </summary>
        private string GenerateQuickActionName()
        {
            string voucherType = selectedVoucherType;
            // Any category other than "As Invoice" is named "Voucher". Any GST format other than
            // Row Wise is labelled "Col GST". For example, Purchase, As Invoice and Column Wise
            // give "Purchase Invoice (Col GST)".
            string importFormat = (selectedVoucherCategory == "As Invoice") ? "Invoice" : "Voucher";
            string gstFormatShort = (selectedGstFormat == "GST Rate Row Wise") ? "Row GST" : "Col GST";

            return $"{voucherType} {importFormat} ({gstFormatShort})";
        }

        /// <summary>
        /// Determines the AccountType based on the selected Sales/Purchase, 
        /// GST Rate format, and As Voucher / As Invoice.
        /// </summary>
        private AccountType DetermineAccountType()
        {
            // Ledger is returned only when the voucher type or GST format matches none of the
            // expected captions. Every valid combination of the three groups maps to one of eight
            // account types.
            AccountType accountType = AccountType.Ledger;

            if (selectedVoucherType == "Sales")
            {
                if (selectedGstFormat == "GST Rate Row Wise")
                {
                    // Any category other than "As Invoice" falls to the voucher branch. For
                    // example, Sales with Row Wise and As Voucher gives Sales_without_inventory.
                    if (selectedVoucherCategory == "As Invoice")
                        accountType = AccountType.Sales_as_invoice;
                    else
                        accountType = AccountType.Sales_without_inventory;
                }
                else if (selectedGstFormat == "GST Rate Column Wise")
                {
                    // Column-wise GST maps to the Multiple_ types. For example, Sales with As
                    // Invoice gives Multiple_sales_as_invoice.
                    if (selectedVoucherCategory == "As Invoice")
                        accountType = AccountType.Multiple_sales_as_invoice;
                    else
                        accountType = AccountType.Multiple_sales;
                }
            }
            else if (selectedVoucherType == "Purchase")
            {
                // This branch mirrors the Sales branch. For example, Purchase with Row Wise and As
                // Invoice gives Purchase_as_invoice.
                if (selectedGstFormat == "GST Rate Row Wise")
                {
                    if (selectedVoucherCategory == "As Invoice")
                        accountType = AccountType.Purchase_as_invoice;
                    else
                        accountType = AccountType.Purchase_without_inventory;
                }
                else if (selectedGstFormat == "GST Rate Column Wise")
                {
                    // With the constructor defaults of Purchase, Column Wise and As Invoice, this
                    // line yields Multiple_purchase_as_invoice.
                    if (selectedVoucherCategory == "As Invoice")
                        accountType = AccountType.Multiple_purchase_as_invoice;
                    else
                        accountType = AccountType.Multiple_purchase;
                }
            }

            return accountType;
        }
    }
}
