/*
 * Shows a dialog where the user picks one inventory operation from a grid of buttons, highlights
 * that button, and keeps the choice in selectedAccountingOption. That one field is the state the
 * handlers share: Option_Click writes it, and the Open Template, Need Help and Add as Quick Action
 * handlers read it and pass it to ProcessManager, TutorialTopicMapper and QuickActionHelper. Sales
 * with inventory is selected at the start, both in the constructor and on Load, and the designer
 * code paints that button in the highlight colours so the screen agrees with the field. Opening a
 * template closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ExcelToTally.Properties;


namespace ExcelToTally
{
    public class frmInventory : BaseForm
    {

        /// <summary>
        /// The operation every action button works on. It changes only in the constructor, on Load
        /// and in Option_Click.
        /// </summary>
        private AccountType selectedAccountingOption;
        private System.ComponentModel.IContainer components = null;
        private bool _quickActionAdded = false;

        /// <summary>
        /// A plain get/set wrapper over _quickActionAdded, which starts false.
        /// </summary>
        public bool QuickActionAdded
        {
            get => _quickActionAdded;
            set => _quickActionAdded = value;
        }

        private Label lblMainHeading;
        private Label lblSubHeading;
        private Panel panelCard;
        private PrimaryButton btnOpenTemplate;
        private GroupBox groupBoxInventoryTypes;
        private Button btnItemUnit;
        private Button btnStockJournal;
        private Button btnStockItem;
        private Button btnDebitNoteWithInventory;
        private Button btnCreditNoteWithInventory;
        private Button btnPurchaseWithInventory;
        private Button btnSalesWithInventory;
        private Label lblDescription;
        private Button btnNeedHelp;
        private Button btnAddasQuickAction;
       

        /// <summary>
        /// Sets the starting selection to match the button that InitializeComponent paints blue.
        /// </summary>
        public frmInventory()
        {
            selectedAccountingOption = AccountType.Sales_with_inventory;

            InitializeComponent();
        }

        /// <summary>
        /// Sets the window icon and applies the default highlight and selection again, so the form
        /// opens with Sales with inventory chosen. Any exception goes to ErrorHandler instead of
        /// escaping the Load event.
        /// </summary>
        private void frmDataEntry_Load(object sender, EventArgs e)
        {
            try
            {
                this.Icon = Resources.icon;
                // Set default selection
                this.btnSalesWithInventory.BackColor = Color.FromArgb(33, 150, 243);
                this.btnSalesWithInventory.ForeColor = Color.White;
                selectedAccountingOption = AccountType.Sales_with_inventory;

            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Shared click handler for the seven option buttons. A sender that is not a Button leaves
        /// everything unchanged. The enum is chosen by matching the control's Name string, so
        /// renaming a button in the designer without updating its case makes it fall through to the
        /// default, Sales_with_inventory. For example, clicking Stock Journal resets all seven
        /// buttons to grey, turns that one blue with white text, and sets the field to
        /// Stock_journal.
        /// </summary>
        private void Option_Click(object sender, EventArgs e)
        {
            try
            {
                Button btnClicked = sender as Button;
                if (btnClicked == null)
                    return;

                // Clearing every button before highlighting keeps exactly one option looking
                // selected.
                ResetButtonColors();

                // Highlight the selected button
                btnClicked.BackColor = Color.FromArgb(33, 150, 243);
                btnClicked.ForeColor = Color.White;

                // Check which button is clicked and assign the corresponding enum
                switch (btnClicked.Name)
                {
                    case "btnSalesWithInventory":
                        selectedAccountingOption = AccountType.Sales_with_inventory;
                        break;
                    case "btnPurchaseWithInventory":
                        selectedAccountingOption = AccountType.Purchase_with_inventory;
                        break;
                    case "btnCreditNoteWithInventory":
                        selectedAccountingOption = AccountType.Credit_note_with_inventory;
                        break;
                    case "btnDebitNoteWithInventory":
                        selectedAccountingOption = AccountType.Debit_note_with_inventory;
                        break;
                    case "btnItemUnit":
                        selectedAccountingOption = AccountType.Item_unit;
                        break;
                    case "btnStockItem":
                        selectedAccountingOption = AccountType.Stock_item;
                        break;
                    case "btnStockEntries":
                        selectedAccountingOption = AccountType.Stock;
                        break;
                    case "btnStockGroup":
                        selectedAccountingOption = AccountType.Stock_group;
                        break;
                    case "btnStockJournal":
                        selectedAccountingOption = AccountType.Stock_journal;
                        break;
                    case "btnJournalSalesInventory":
                        selectedAccountingOption = AccountType.Journal_sales_inventory;
                        break;
                    case "btnJournalPurchaseInventory":
                        selectedAccountingOption = AccountType.Journal_purchase_inventory;
                        break;
                    default:
                        selectedAccountingOption = AccountType.Sales_with_inventory;
                        break;
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Restores the idle light-grey background and dark text that the designer gives the option
        /// buttons. A new option button must be added here too, or it stays blue after another one
        /// is clicked. Only back and fore colours are reset; border colours are left as they are.
        /// </summary>
        private void ResetButtonColors()
        {
            Color normalBg = Color.FromArgb(248, 249, 250);
            Color normalFg = Color.FromArgb(52, 58, 64);

            btnSalesWithInventory.BackColor = normalBg;
            btnSalesWithInventory.ForeColor = normalFg;
            btnPurchaseWithInventory.BackColor = normalBg;
            btnPurchaseWithInventory.ForeColor = normalFg;
            btnCreditNoteWithInventory.BackColor = normalBg;
            btnCreditNoteWithInventory.ForeColor = normalFg;
            btnDebitNoteWithInventory.BackColor = normalBg;
            btnDebitNoteWithInventory.ForeColor = normalFg;
            btnItemUnit.BackColor = normalBg;
            btnItemUnit.ForeColor = normalFg;
            btnStockItem.BackColor = normalBg;
            btnStockItem.ForeColor = normalFg;
            btnStockJournal.BackColor = normalBg;
            btnStockJournal.ForeColor = normalFg;
        }

        /// <summary>
        /// Starts the chosen operation, then closes this dialog. If LaunchOption throws, Close is
        /// skipped, so the form stays open after the error is reported.
        /// </summary>
        private void btnOpenTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                ProcessManager.LaunchOption(selectedAccountingOption);
                this.Close();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// The topic is built from this form's type name and the current selection, so the help
        /// shown follows the highlighted option. The tutorial window is modal, so this form waits
        /// until it is closed.
        /// </summary>
        private void btnNeedHelp_Click(object sender, EventArgs e)
        {
            try
            {
                string topic = TutorialTopicMapper.GetDynamicTutorialTopic(this.GetType().Name, selectedAccountingOption);

                frmVideoTutorials frmVideoTutorials = new frmVideoTutorials(topic);
                frmVideoTutorials.ShowDialog();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Hands the helper the readable label, the enum value and this form itself.
        /// </summary>
        private void btnAddasQuickAction_Click(object sender, EventArgs e)
        {
            QuickActionHelper.HandleAddToQuickActions(GetOptionDisplayName(), selectedAccountingOption, this);
        }

        /// <summary>
        /// Turns the current selection into the label used for quick actions. Any value not listed
        /// returns "Inventory Operations", the same text as the form title.
        /// </summary>
        private string GetOptionDisplayName()
        {
            switch (selectedAccountingOption)
            {
                case AccountType.Sales_with_inventory:
                    return "Sales with Inventory";
                case AccountType.Purchase_with_inventory:
                    return "Purchase with Inventory";
                case AccountType.Credit_note_with_inventory:
                    return "Credit Note with Inventory";
                case AccountType.Debit_note_with_inventory:
                    return "Debit Note with Inventory";
                case AccountType.Item_unit:
                    return "Item Unit";
                case AccountType.Stock_item:
                    return "Stock Item";
                case AccountType.Stock:
                    return "Stock Entries";
                case AccountType.Stock_group:
                    return "Stock Group";
                case AccountType.Stock_journal:
                    return "Stock Journal";
                case AccountType.Journal_sales_inventory:
                    return "Journal Sales Inventory";
                case AccountType.Journal_purchase_inventory:
                    return "Journal Purchase Inventory";
                default:
                    return "Inventory Operations";
            }
        }

        /// <summary>
        /// Releases designer components only on explicit disposal, then lets the base form dispose
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the heading labels, the white card holding the option group and action buttons,
        /// and the help button. Sales with inventory starts with the blue background, blue border
        /// and white text; the other options start grey.
        /// </summary>
        private void InitializeComponent()
        {
            lblMainHeading = new Label();
            lblSubHeading = new Label();
            panelCard = new Panel();
            btnAddasQuickAction = new Button();
            btnOpenTemplate = new PrimaryButton();
            groupBoxInventoryTypes = new GroupBox();
            btnItemUnit = new Button();
            btnStockJournal = new Button();
            btnStockItem = new Button();
            btnDebitNoteWithInventory = new Button();
            btnCreditNoteWithInventory = new Button();
            btnPurchaseWithInventory = new Button();
            btnSalesWithInventory = new Button();
            lblDescription = new Label();
            btnNeedHelp = new Button();
            panelCard.SuspendLayout();
            groupBoxInventoryTypes.SuspendLayout();
            SuspendLayout();
            // 
            // lblMainHeading
            // 
            lblMainHeading.AutoSize = true;
            lblMainHeading.Font = new Font("Segoe UI", 16.2F, FontStyle.Bold);
            lblMainHeading.ForeColor = Color.FromArgb(52, 58, 64);
            lblMainHeading.Location = new Point(9, 6);
            lblMainHeading.Name = "lblMainHeading";
            lblMainHeading.Size = new Size(235, 30);
            lblMainHeading.TabIndex = 0;
            lblMainHeading.Text = "Inventory Operations";
            // 
            // lblSubHeading
            // 
            lblSubHeading.Font = new Font("Segoe UI", 10.2F);
            lblSubHeading.ForeColor = Color.FromArgb(108, 117, 125);
            lblSubHeading.Location = new Point(9, 41);
            lblSubHeading.Name = "lblSubHeading";
            lblSubHeading.Size = new Size(600, 41);
            lblSubHeading.TabIndex = 1;
            lblSubHeading.Text = "Easily import your Sales or Purchase data from Excel to Tally (with inventory, Stock Item, Qty). You can also add this feature to the Quick Access menu for faster use.";
            // 
            // panelCard
            // 
            panelCard.BackColor = Color.White;
            panelCard.BorderStyle = BorderStyle.FixedSingle;
            panelCard.Controls.Add(btnAddasQuickAction);
            panelCard.Controls.Add(btnOpenTemplate);
            panelCard.Controls.Add(groupBoxInventoryTypes);
            panelCard.Controls.Add(lblDescription);
            panelCard.Location = new Point(9, 84);
            panelCard.Name = "panelCard";
            panelCard.Padding = new Padding(15, 15, 15, 15);
            panelCard.Size = new Size(600, 403);
            panelCard.TabIndex = 2;
            // 
            // btnAddasQuickAction
            // 
            btnAddasQuickAction.BackColor = Color.FromArgb(248, 249, 250);
            btnAddasQuickAction.Cursor = Cursors.Hand;
            btnAddasQuickAction.FlatAppearance.BorderColor = Color.FromArgb(158, 158, 158);
            btnAddasQuickAction.FlatAppearance.MouseDownBackColor = Color.FromArgb(222, 226, 230);
            btnAddasQuickAction.FlatAppearance.MouseOverBackColor = Color.FromArgb(233, 236, 239);
            btnAddasQuickAction.FlatStyle = FlatStyle.Flat;
            btnAddasQuickAction.Font = new Font("Segoe UI", 9F);
            btnAddasQuickAction.ForeColor = Color.FromArgb(108, 117, 125);
            btnAddasQuickAction.Image = Properties.Resources.addpc;
            btnAddasQuickAction.ImageAlign = ContentAlignment.MiddleLeft;
            btnAddasQuickAction.Location = new Point(21, 356);
            btnAddasQuickAction.Name = "btnAddasQuickAction";
            btnAddasQuickAction.Padding = new Padding(2, 0, 2, 0);
            btnAddasQuickAction.Size = new Size(154, 28);
            btnAddasQuickAction.TabIndex = 14;
            btnAddasQuickAction.Text = "Add as Quick Action";
            btnAddasQuickAction.TextAlign = ContentAlignment.MiddleRight;
            btnAddasQuickAction.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnAddasQuickAction.UseVisualStyleBackColor = false;
            btnAddasQuickAction.Click += btnAddasQuickAction_Click;
            // 
            // btnOpenTemplate
            // 
            btnOpenTemplate.Image = Properties.Resources.sheet;
            btnOpenTemplate.ImageAlign = ContentAlignment.MiddleLeft;
            btnOpenTemplate.Location = new Point(192, 344);
            btnOpenTemplate.Name = "btnOpenTemplate";
            btnOpenTemplate.Size = new Size(192, 36);
            btnOpenTemplate.TabIndex = 1;
            btnOpenTemplate.Text = "Open Template";
            btnOpenTemplate.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnOpenTemplate.Click += btnOpenTemplate_Click;
            // 
            // groupBoxInventoryTypes
            // 
            groupBoxInventoryTypes.BackColor = Color.White;
            groupBoxInventoryTypes.Controls.Add(btnItemUnit);
            groupBoxInventoryTypes.Controls.Add(btnStockJournal);
            groupBoxInventoryTypes.Controls.Add(btnStockItem);
            groupBoxInventoryTypes.Controls.Add(btnDebitNoteWithInventory);
            groupBoxInventoryTypes.Controls.Add(btnCreditNoteWithInventory);
            groupBoxInventoryTypes.Controls.Add(btnPurchaseWithInventory);
            groupBoxInventoryTypes.Controls.Add(btnSalesWithInventory);
            groupBoxInventoryTypes.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            groupBoxInventoryTypes.ForeColor = Color.FromArgb(52, 58, 64);
            groupBoxInventoryTypes.Location = new Point(18, 17);
            groupBoxInventoryTypes.Name = "groupBoxInventoryTypes";
            groupBoxInventoryTypes.Padding = new Padding(15, 10, 15, 15);
            groupBoxInventoryTypes.Size = new Size(562, 280);
            groupBoxInventoryTypes.TabIndex = 0;
            groupBoxInventoryTypes.TabStop = false;
            groupBoxInventoryTypes.Text = "Select Inventory Operation Type";
            // 
            // btnItemUnit
            // 
            btnItemUnit.BackColor = Color.FromArgb(248, 249, 250);
            btnItemUnit.Cursor = Cursors.Hand;
            btnItemUnit.FlatAppearance.BorderColor = Color.FromArgb(221, 221, 221);
            btnItemUnit.FlatStyle = FlatStyle.Flat;
            btnItemUnit.Font = new Font("Segoe UI", 12F);
            btnItemUnit.ForeColor = Color.FromArgb(52, 58, 64);
            btnItemUnit.Location = new Point(22, 205);
            btnItemUnit.Name = "btnItemUnit";
            btnItemUnit.Padding = new Padding(11, 6, 11, 6);
            btnItemUnit.Size = new Size(248, 41);
            btnItemUnit.TabIndex = 9;
            btnItemUnit.Text = "Item Unit";
            btnItemUnit.UseVisualStyleBackColor = false;
            btnItemUnit.Click += Option_Click;
            // 
            // btnStockJournal
            // 
            btnStockJournal.BackColor = Color.FromArgb(248, 249, 250);
            btnStockJournal.Cursor = Cursors.Hand;
            btnStockJournal.FlatAppearance.BorderColor = Color.FromArgb(221, 221, 221);
            btnStockJournal.FlatStyle = FlatStyle.Flat;
            btnStockJournal.Font = new Font("Segoe UI", 12F);
            btnStockJournal.ForeColor = Color.FromArgb(52, 58, 64);
            btnStockJournal.Location = new Point(292, 95);
            btnStockJournal.Name = "btnStockJournal";
            btnStockJournal.Padding = new Padding(11, 6, 11, 6);
            btnStockJournal.Size = new Size(248, 41);
            btnStockJournal.TabIndex = 6;
            btnStockJournal.Text = "Stock Journal";
            btnStockJournal.UseVisualStyleBackColor = false;
            btnStockJournal.Click += Option_Click;
            // 
            // btnStockItem
            // 
            btnStockItem.BackColor = Color.FromArgb(248, 249, 250);
            btnStockItem.Cursor = Cursors.Hand;
            btnStockItem.FlatAppearance.BorderColor = Color.FromArgb(221, 221, 221);
            btnStockItem.FlatStyle = FlatStyle.Flat;
            btnStockItem.Font = new Font("Segoe UI", 12F);
            btnStockItem.ForeColor = Color.FromArgb(52, 58, 64);
            btnStockItem.Location = new Point(22, 95);
            btnStockItem.Name = "btnStockItem";
            btnStockItem.Padding = new Padding(11, 6, 11, 6);
            btnStockItem.Size = new Size(248, 41);
            btnStockItem.TabIndex = 3;
            btnStockItem.Text = "Stock Item";
            btnStockItem.UseVisualStyleBackColor = false;
            btnStockItem.Click += Option_Click;
            // 
            // btnDebitNoteWithInventory
            // 
            btnDebitNoteWithInventory.BackColor = Color.FromArgb(248, 249, 250);
            btnDebitNoteWithInventory.Cursor = Cursors.Hand;
            btnDebitNoteWithInventory.FlatAppearance.BorderColor = Color.FromArgb(221, 221, 221);
            btnDebitNoteWithInventory.FlatStyle = FlatStyle.Flat;
            btnDebitNoteWithInventory.Font = new Font("Segoe UI", 12F);
            btnDebitNoteWithInventory.ForeColor = Color.FromArgb(52, 58, 64);
            btnDebitNoteWithInventory.Location = new Point(292, 150);
            btnDebitNoteWithInventory.Name = "btnDebitNoteWithInventory";
            btnDebitNoteWithInventory.Padding = new Padding(11, 6, 11, 6);
            btnDebitNoteWithInventory.Size = new Size(248, 41);
            btnDebitNoteWithInventory.TabIndex = 8;
            btnDebitNoteWithInventory.Text = "Debit Note with Inventory";
            btnDebitNoteWithInventory.UseVisualStyleBackColor = false;
            btnDebitNoteWithInventory.Click += Option_Click;
            // 
            // btnCreditNoteWithInventory
            // 
            btnCreditNoteWithInventory.BackColor = Color.FromArgb(248, 249, 250);
            btnCreditNoteWithInventory.Cursor = Cursors.Hand;
            btnCreditNoteWithInventory.FlatAppearance.BorderColor = Color.FromArgb(221, 221, 221);
            btnCreditNoteWithInventory.FlatStyle = FlatStyle.Flat;
            btnCreditNoteWithInventory.Font = new Font("Segoe UI", 12F);
            btnCreditNoteWithInventory.ForeColor = Color.FromArgb(52, 58, 64);
            btnCreditNoteWithInventory.Location = new Point(22, 150);
            btnCreditNoteWithInventory.Name = "btnCreditNoteWithInventory";
            btnCreditNoteWithInventory.Padding = new Padding(11, 6, 11, 6);
            btnCreditNoteWithInventory.Size = new Size(248, 41);
            btnCreditNoteWithInventory.TabIndex = 7;
            btnCreditNoteWithInventory.Text = "Credit Note with Inventory";
            btnCreditNoteWithInventory.UseVisualStyleBackColor = false;
            btnCreditNoteWithInventory.Click += Option_Click;
            // 
            // btnPurchaseWithInventory
            // 
            btnPurchaseWithInventory.BackColor = Color.FromArgb(248, 249, 250);
            btnPurchaseWithInventory.Cursor = Cursors.Hand;
            btnPurchaseWithInventory.FlatAppearance.BorderColor = Color.FromArgb(221, 221, 221);
            btnPurchaseWithInventory.FlatStyle = FlatStyle.Flat;
            btnPurchaseWithInventory.Font = new Font("Segoe UI", 12F);
            btnPurchaseWithInventory.ForeColor = Color.FromArgb(52, 58, 64);
            btnPurchaseWithInventory.Location = new Point(292, 40);
            btnPurchaseWithInventory.Name = "btnPurchaseWithInventory";
            btnPurchaseWithInventory.Padding = new Padding(11, 6, 11, 6);
            btnPurchaseWithInventory.Size = new Size(248, 41);
            btnPurchaseWithInventory.TabIndex = 1;
            btnPurchaseWithInventory.Text = "Purchase with Inventory";
            btnPurchaseWithInventory.UseVisualStyleBackColor = false;
            btnPurchaseWithInventory.Click += Option_Click;
            // 
            // btnSalesWithInventory
            // 
            btnSalesWithInventory.BackColor = Color.FromArgb(33, 150, 243);
            btnSalesWithInventory.Cursor = Cursors.Hand;
            btnSalesWithInventory.FlatAppearance.BorderColor = Color.FromArgb(33, 150, 243);
            btnSalesWithInventory.FlatStyle = FlatStyle.Flat;
            btnSalesWithInventory.Font = new Font("Segoe UI", 12F);
            btnSalesWithInventory.ForeColor = Color.White;
            btnSalesWithInventory.Location = new Point(22, 40);
            btnSalesWithInventory.Name = "btnSalesWithInventory";
            btnSalesWithInventory.Padding = new Padding(11, 6, 11, 6);
            btnSalesWithInventory.Size = new Size(248, 41);
            btnSalesWithInventory.TabIndex = 0;
            btnSalesWithInventory.Text = "Sales with Inventory";
            btnSalesWithInventory.UseVisualStyleBackColor = false;
            btnSalesWithInventory.Click += Option_Click;
            // 
            // lblDescription
            // 
            lblDescription.Font = new Font("Segoe UI", 9F);
            lblDescription.ForeColor = Color.FromArgb(108, 117, 125);
            lblDescription.Location = new Point(18, 310);
            lblDescription.Name = "lblDescription";
            lblDescription.Size = new Size(562, 28);
            lblDescription.TabIndex = 2;
            lblDescription.Text = "GST rate should be column-wise (single or CGST/SGST/IGST rate columns)";
            // 
            // btnNeedHelp
            // 
            btnNeedHelp.BackColor = Color.FromArgb(248, 249, 250);
            btnNeedHelp.Cursor = Cursors.Hand;
            btnNeedHelp.FlatAppearance.BorderColor = Color.FromArgb(158, 158, 158);
            btnNeedHelp.FlatAppearance.MouseDownBackColor = Color.FromArgb(222, 226, 230);
            btnNeedHelp.FlatAppearance.MouseOverBackColor = Color.FromArgb(233, 236, 239);
            btnNeedHelp.FlatStyle = FlatStyle.Flat;
            btnNeedHelp.Font = new Font("Segoe UI", 9F);
            btnNeedHelp.ForeColor = Color.FromArgb(108, 117, 125);
            btnNeedHelp.Image = Properties.Resources.icons8_help_20;
            btnNeedHelp.ImageAlign = ContentAlignment.MiddleLeft;
            btnNeedHelp.Location = new Point(508, 11);
            btnNeedHelp.Name = "btnNeedHelp";
            btnNeedHelp.Padding = new Padding(2, 0, 2, 0);
            btnNeedHelp.Size = new Size(100, 28);
            btnNeedHelp.TabIndex = 13;
            btnNeedHelp.Text = "Need Help";
            btnNeedHelp.TextAlign = ContentAlignment.MiddleRight;
            btnNeedHelp.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnNeedHelp.UseVisualStyleBackColor = false;
            btnNeedHelp.Click += btnNeedHelp_Click;
            // 
            // frmInventory
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(240, 248, 255);
            ClientSize = new Size(620, 498);
            Controls.Add(btnNeedHelp);
            Controls.Add(panelCard);
            Controls.Add(lblSubHeading);
            Controls.Add(lblMainHeading);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmInventory";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Inventory Operations";
            Load += frmDataEntry_Load;
            panelCard.ResumeLayout(false);
            groupBoxInventoryTypes.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
