/*
 * Presents a modal tool picker for ledger work. Each option button goes through toolOption_Click,
 * which records an AccountType in selectedTool and highlights that button; some options open their
 * own dialog straight away. The Open Template button then acts on selectedTool. It either launches
 * the option through ProcessManager and closes the form, or, for the Ledger tool with direct
 * import ticked, opens an import dialog and keeps this form open. The help and quick-action
 * buttons also read selectedTool, so its value at click time decides the tutorial topic and the
 * quick action used.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class frmLedger : BaseForm
    {
        /// <summary>
        /// The only state shared between the option buttons and the buttons that act on the choice.
        /// Load sets it to Ledger again before any click can change it.
        /// </summary>
        private AccountType selectedTool = AccountType.Ledger;
        private bool _quickActionAdded = false;

        public bool QuickActionAdded
        {
            get { return _quickActionAdded; }
            set { _quickActionAdded = value; }
        }
        public frmLedger()
        {
            InitializeComponent();
        }



        /// <summary>
        /// Forces the Ledger default on every load. It unticks direct import and replays a click on
        /// btnLedger, so that button gets the highlight and the checkbox visibility rule at the end
        /// of toolOption_Click is applied. Passing null as EventArgs is harmless because the Ledger
        /// case never forwards e.
        /// </summary>
        private void frmLedger_Load(object sender, EventArgs e)
        {
            try
            {
                this.Icon = Properties.Resources.icon;
                selectedTool = AccountType.Ledger;
                chkDirectImport.Visible = true;
                chkDirectImport.Checked = false;
                toolOption_Click(btnLedger, null);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Shared Click handler for the six option buttons wired in InitializeComponent, also
        /// called directly from Load. The switch matches the control's Name string, so a button
        /// renamed in the designer falls to the default case, which selects Combine.
        /// </summary>
        private void toolOption_Click(object sender, EventArgs e)
        {
            try
            {
                Button clickedButton = sender as Button;
                // A sender that is not a Button, including null, leaves the selection and colours
                // untouched.
                if (clickedButton == null) return;


                // Puts the buttons listed in ApplyEnhancedStyles back to neutral colours before
                // the clicked one gets the highlight fill.
                ApplyEnhancedStyles();


                clickedButton.BackColor = System.Drawing.Color.FromArgb(33, 150, 243);
                clickedButton.ForeColor = System.Drawing.Color.White;


                switch (clickedButton.Name)
                {
                    case "btnCombine":
                        selectedTool = AccountType.Combine;
                        break;
                    case "btnRoundOff":
                        selectedTool = AccountType.RoundOff;
                        break;
                    case "btnSpaceRemover":
                        selectedTool = AccountType.SpaceRemover;
                        break;
                    case "btnDateSeparator":
                        selectedTool = AccountType.Separator;
                        break;
                    case "btnLedgerPurchaseSales":
                        selectedTool = AccountType.Ledger_purchase_sales;
                        break;
                    case "btnLedgerDutiesTaxes":
                        selectedTool = AccountType.Ledger_duties_taxes;
                        break;
                    case "btnLedger":
                        selectedTool = AccountType.Ledger;
                        break;
                    case "btnAlterLedgers":
                        selectedTool = AccountType.Alter_ledger_names;
                        break;
                    case "btnAlterStockItems":
                        selectedTool = AccountType.Alter_item_names;
                        break;
                    case "btnJournal":
                        selectedTool = AccountType.Journal;
                        break;
                    case "btnAuto":
                        selectedTool = AccountType.Auto;
                        break;
                    case "btnMultipleTask1":
                        selectedTool = AccountType.Multiple_task_1;
                        break;
                    case "btnMultipleTask2":
                        selectedTool = AccountType.Multiple_task_2;
                        break;
                    // Cases that return skip the visibility update at the end. chkDirectImport
                    // therefore keeps whatever visibility the previous selection gave it. This has
                    // no effect on Open Template, because btnProceed_Click ignores the box unless
                    // selectedTool is Ledger.
                    case "btnBankSuspenseMapping":
                        selectedTool = AccountType.BankSuspenseClear;
                        btnBankSuspenseMapping_Click(sender, e);
                        return; // Don't show direct import checkbox
                    // Opens the mapping dialog without touching selectedTool, so a later Open
                    // Template click still acts on the previous choice.
                    case "btnLedgerMapping":
                        btnLedgerMapping_Click(sender, e);
                        return;
                    case "btnECommerce":
                        selectedTool = AccountType.AmazonB2C;
                        btneCommerce_Click(sender, e);
                        return; // Don't show direct import checkbox
                    case "btnDirectToTally":
                        selectedTool = AccountType.DirectToTally;
                        btnDirectToTally_Click(sender, e);
                        return; // Don't show direct import checkbox
                    // selectedTool is set before the dialog opens and stays BankPdfToExcel
                    // afterwards, so a later Open Template click launches that option through
                    // ProcessManager.
                    case "btnBankPdfToExcel":
                        selectedTool = AccountType.BankPdfToExcel;
                        btnBankPdfToExcel_Click(sender, e);
                        return; // Don't show direct import checkbox
                    default:
                        selectedTool = AccountType.Combine;
                        break;
                }


                // Direct import only applies to the plain Ledger tool, so the box is hidden for
                // every other option that reaches this line.
                chkDirectImport.Visible = (selectedTool == AccountType.Ledger);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Repaints five option buttons with the neutral background and dark text that
        /// InitializeComponent gives them, undoing an earlier highlight.
        /// </summary>
        private void ApplyEnhancedStyles()
        {

            System.Drawing.Color bgWhite = System.Drawing.Color.FromArgb(248, 249, 250);
            System.Drawing.Color textDark = System.Drawing.Color.FromArgb(52, 58, 64);

            btnLedgerPurchaseSales.BackColor = bgWhite;
            btnLedgerPurchaseSales.ForeColor = textDark;
            btnLedgerDutiesTaxes.BackColor = bgWhite;
            btnLedgerDutiesTaxes.ForeColor = textDark;
            btnLedger.BackColor = bgWhite;
            btnLedger.ForeColor = textDark;
            btnAlterLedgers.BackColor = bgWhite;
            btnAlterLedgers.ForeColor = textDark;
            btnLedgerMapping.BackColor = bgWhite;
            btnLedgerMapping.ForeColor = textDark;
        }

        /// <summary>
        /// Wired to btnOpenTemplate. Only Ledger with direct import ticked keeps this form open and
        /// shows frmExcelImport modally; every other path hands selectedTool to
        /// ProcessManager.LaunchOption and then closes. If LaunchOption throws, Close is skipped
        /// and the form stays open after the error is reported.
        /// </summary>
        private void btnProceed_Click(object sender, EventArgs e)
        {
            try
            {
                if (selectedTool == AccountType.Ledger)
                {
                    if (chkDirectImport.Checked)
                    {
                        frmExcelImport frm = new frmExcelImport(selectedTool);
                        frm.ShowDialog();
                    }
                    else
                    {
                        ProcessManager.LaunchOption(selectedTool);
                        this.Close(); // Only close the original form if not direct import
                    }
                }
                else
                {
                    ProcessManager.LaunchOption(selectedTool);
                    this.Close(); // Only close the original form if not ledger import
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Opens the saved keyword dialog for bank suspense entries with an empty second argument.
        /// It is reached only through toolOption_Click, not wired directly in InitializeComponent.
        /// </summary>
        private void btnBankSuspenseMapping_Click(object sender, EventArgs e)
        {
            try
            {
                frmSavedKeywords exF = new frmSavedKeywords(AccountType.BankSuspenseClear, "");
                exF.ShowDialog();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Reached through toolOption_Click from btnLedgerMapping. Opens the same keyword dialog as
        /// the bank suspense handler, but for AccountType.Ledger.
        /// </summary>
        private void btnLedgerMapping_Click(object sender, EventArgs e)
        {
            try
            {
                frmSavedKeywords exF = new frmSavedKeywords(AccountType.Ledger, "");
                exF.ShowDialog();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void btneCommerce_Click(object sender, EventArgs e)
        {
            try
            {
                frmeCommerce frm = new frmeCommerce();
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void btnDirectToTally_Click(object sender, EventArgs e)
        {
            try
            {
                frmForm1 frm = new frmForm1();
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Acts only when the import dialog returns OK. It wraps BankTable in a new DataSet and
        /// processes it as AccountType.Bank_1 with a default ExtraInfo. This path never goes
        /// through ProcessManager or closes this form; Cancel ends it with no further work.
        /// </summary>
        private void btnBankPdfToExcel_Click(object sender, EventArgs e)
        {
            try
            {
                var frmImport = new frmBankPdfImport();
                if (frmImport.ShowDialog() == DialogResult.OK)
                {
                    var ds = new DataSet();
                    ds.Tables.Add(frmImport.BankTable);
                    AccountFacade facade = new AccountFacade();
                    facade.Process(ds, AccountType.Bank_1, new ExtraInfo());
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void panelCard_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// The tutorial topic depends on both this form's type name and the current selectedTool.
        /// Opening help after choosing Ledger Mapping therefore still uses the earlier tool.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                frmVideoTutorials frmVideo = new frmVideoTutorials(TutorialTopicMapper.GetDynamicTutorialTopic(GetType().Name, selectedTool));
                frmVideo.ShowDialog();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Has no try/catch, unlike most handlers here, so an exception from QuickActionHelper
        /// leaves the click event. The label passed comes from GetCurrentOptionName for the same
        /// selectedTool.
        /// </summary>
        private void addToQuickActionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            QuickActionHelper.HandleAddToQuickActions(GetCurrentOptionName(), selectedTool, this);
        }

        /// <summary>
        /// Turns selectedTool into the label shown for a quick action. Values with no case fall to
        /// "Data Tools": for example Journal, Auto, AmazonB2C, BankSuspenseClear and Bank_1.
        /// </summary>
        private string GetCurrentOptionName()
        {
            switch (selectedTool)
            {
                case AccountType.Combine: return "Combine Data";
                case AccountType.RoundOff: return "Round Off";
                case AccountType.SpaceRemover: return "Space Remover";
                case AccountType.Separator: return "Date Separator";
                case AccountType.Ledger_purchase_sales: return "Ledger Purchase Sales";
                case AccountType.Ledger_duties_taxes: return "Ledger Duties Taxes";
                case AccountType.Ledger: return "Ledger";
                case AccountType.Alter_ledger_names: return "Alter Ledgers";
                case AccountType.Alter_item_names: return "Alter Stock Items";
                case AccountType.Matching_ledger_names: return "Matching Ledgers";
                case AccountType.Matching_item_names: return "Matching Items";
                case AccountType.Multiple_task_1: return "Multiple Task 1";
                case AccountType.Multiple_task_2: return "Multiple Task 2";
                case AccountType.eCommerce: return "eCommerce";
                case AccountType.DirectToTally: return "Direct To Tally";
                case AccountType.BankPdfToExcel: return "Bank PDF to Excel";
                default: return "Data Tools";
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer component container only when called with disposing true, then
        /// lets the base form release its own resources.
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
        /// Builds the layout and wires every event. The six option buttons share toolOption_Click,
        /// and Open Template runs btnProceed_Click. button1 runs btnHelp_Click, the quick-action
        /// button runs addToQuickActionsToolStripMenuItem_Click, and Load runs frmLedger_Load. A
        /// Name changed here must be matched by the case strings in toolOption_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMainHeading = new System.Windows.Forms.Label();
            this.lblSubHeading = new System.Windows.Forms.Label();
            this.panelCard = new System.Windows.Forms.Panel();
            this.btnAddToQuickActions = new System.Windows.Forms.Button();
            this.chkDirectImport = new System.Windows.Forms.CheckBox();
            this.btnOpenTemplate = new PrimaryButton();
            this.groupBoxAlterOps = new System.Windows.Forms.GroupBox();
            this.btnLedgerMapping = new System.Windows.Forms.Button();
            this.btnAlterLedgers = new System.Windows.Forms.Button();
            this.btnBankPdfToExcel = new System.Windows.Forms.Button();
            this.groupBoxLedgerOps = new System.Windows.Forms.GroupBox();
            this.btnLedger = new System.Windows.Forms.Button();
            this.btnLedgerDutiesTaxes = new System.Windows.Forms.Button();
            this.btnLedgerPurchaseSales = new System.Windows.Forms.Button();
            this.lblDescription = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.panelCard.SuspendLayout();
            this.groupBoxAlterOps.SuspendLayout();
            this.groupBoxLedgerOps.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMainHeading
            // 
            this.lblMainHeading.AutoSize = true;
            this.lblMainHeading.Font = new System.Drawing.Font("Segoe UI", 16.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMainHeading.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblMainHeading.Location = new System.Drawing.Point(9, 6);
            this.lblMainHeading.Name = "lblMainHeading";
            this.lblMainHeading.Size = new System.Drawing.Size(185, 30);
            this.lblMainHeading.TabIndex = 0;
            this.lblMainHeading.Text = "Manage Ledgers";
            // 
            // lblSubHeading
            // 
            this.lblSubHeading.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubHeading.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblSubHeading.Location = new System.Drawing.Point(9, 41);
            this.lblSubHeading.Name = "lblSubHeading";
            this.lblSubHeading.Size = new System.Drawing.Size(707, 41);
            this.lblSubHeading.TabIndex = 1;
            this.lblSubHeading.Text = "Select the Ledger, or mapping tool you want to use. Choose from data manipulation, ledger operations, matching tools, and mapping utilities.";
            // 
            // panelCard
            // 
            this.panelCard.BackColor = System.Drawing.Color.White;
            this.panelCard.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCard.Controls.Add(this.btnAddToQuickActions);
            this.panelCard.Controls.Add(this.chkDirectImport);
            this.panelCard.Controls.Add(this.btnOpenTemplate);
            this.panelCard.Controls.Add(this.groupBoxAlterOps);
            this.panelCard.Controls.Add(this.groupBoxLedgerOps);
            this.panelCard.Controls.Add(this.lblDescription);
            this.panelCard.Location = new System.Drawing.Point(10, 84);
            this.panelCard.Name = "panelCard";
            this.panelCard.Padding = new System.Windows.Forms.Padding(15, 15, 15, 15);
            this.panelCard.Size = new System.Drawing.Size(826, 288);
            this.panelCard.TabIndex = 2;
            this.panelCard.Paint += new System.Windows.Forms.PaintEventHandler(this.panelCard_Paint);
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
            this.btnAddToQuickActions.Location = new System.Drawing.Point(19, 227);
            this.btnAddToQuickActions.Name = "btnAddToQuickActions";
            this.btnAddToQuickActions.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.btnAddToQuickActions.Size = new System.Drawing.Size(183, 28);
            this.btnAddToQuickActions.TabIndex = 14;
            this.btnAddToQuickActions.Text = "Add as Quick Action";
            this.btnAddToQuickActions.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAddToQuickActions.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAddToQuickActions.UseVisualStyleBackColor = false;
            this.btnAddToQuickActions.Click += new System.EventHandler(this.addToQuickActionsToolStripMenuItem_Click);
            // 
            // chkDirectImport
            // 
            this.chkDirectImport.AutoSize = true;
            this.chkDirectImport.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkDirectImport.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.chkDirectImport.Location = new System.Drawing.Point(671, 240);
            this.chkDirectImport.Name = "chkDirectImport";
            this.chkDirectImport.Size = new System.Drawing.Size(118, 19);
            this.chkDirectImport.TabIndex = 15;
            this.chkDirectImport.Text = "Use Direct Import";
            this.chkDirectImport.UseVisualStyleBackColor = true;
            // 
            // btnOpenTemplate
            // 
            this.btnOpenTemplate.Image = global::ExcelToTally.Properties.Resources.sheet;
            this.btnOpenTemplate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOpenTemplate.Location = new System.Drawing.Point(316, 223);
            this.btnOpenTemplate.Name = "btnOpenTemplate";
            this.btnOpenTemplate.Size = new System.Drawing.Size(192, 36);
            this.btnOpenTemplate.TabIndex = 1;
            this.btnOpenTemplate.Text = "Open Template";
            this.btnOpenTemplate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOpenTemplate.Click += new System.EventHandler(this.btnProceed_Click);
            // 
            // groupBoxAlterOps
            // 
            this.groupBoxAlterOps.BackColor = System.Drawing.Color.White;
            this.groupBoxAlterOps.Controls.Add(this.btnLedgerMapping);
            this.groupBoxAlterOps.Controls.Add(this.btnAlterLedgers);
            this.groupBoxAlterOps.Controls.Add(this.btnBankPdfToExcel);
            this.groupBoxAlterOps.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.groupBoxAlterOps.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.groupBoxAlterOps.Location = new System.Drawing.Point(15, 3);
            this.groupBoxAlterOps.Name = "groupBoxAlterOps";
            this.groupBoxAlterOps.Padding = new System.Windows.Forms.Padding(11, 8, 11, 12);
            this.groupBoxAlterOps.Size = new System.Drawing.Size(375, 140);
            this.groupBoxAlterOps.TabIndex = 3;
            this.groupBoxAlterOps.TabStop = false;
            this.groupBoxAlterOps.Text = "Alter Operations";
            // 
            // btnLedgerMapping
            // 
            this.btnLedgerMapping.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnLedgerMapping.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLedgerMapping.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnLedgerMapping.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLedgerMapping.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLedgerMapping.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnLedgerMapping.Location = new System.Drawing.Point(193, 32);
            this.btnLedgerMapping.Name = "btnLedgerMapping";
            this.btnLedgerMapping.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.btnLedgerMapping.Size = new System.Drawing.Size(168, 41);
            this.btnLedgerMapping.TabIndex = 1;
            this.btnLedgerMapping.Text = "Ledger Mapping";
            this.btnLedgerMapping.UseVisualStyleBackColor = false;
            this.btnLedgerMapping.Click += new System.EventHandler(this.toolOption_Click);
            // 
            // btnAlterLedgers
            // 
            this.btnAlterLedgers.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnAlterLedgers.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAlterLedgers.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnAlterLedgers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAlterLedgers.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAlterLedgers.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnAlterLedgers.Location = new System.Drawing.Point(15, 32);
            this.btnAlterLedgers.Name = "btnAlterLedgers";
            this.btnAlterLedgers.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.btnAlterLedgers.Size = new System.Drawing.Size(172, 41);
            this.btnAlterLedgers.TabIndex = 0;
            this.btnAlterLedgers.Text = "Alter Ledgers";
            this.btnAlterLedgers.UseVisualStyleBackColor = false;
            this.btnAlterLedgers.Click += new System.EventHandler(this.toolOption_Click);
            // 
            // btnBankPdfToExcel
            // 
            this.btnBankPdfToExcel.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnBankPdfToExcel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBankPdfToExcel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnBankPdfToExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBankPdfToExcel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBankPdfToExcel.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnBankPdfToExcel.Location = new System.Drawing.Point(15, 79);
            this.btnBankPdfToExcel.Name = "btnBankPdfToExcel";
            this.btnBankPdfToExcel.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.btnBankPdfToExcel.Size = new System.Drawing.Size(172, 41);
            this.btnBankPdfToExcel.TabIndex = 2;
            this.btnBankPdfToExcel.Text = "Bank PDF to Excel";
            this.btnBankPdfToExcel.UseVisualStyleBackColor = false;
            this.btnBankPdfToExcel.Click += new System.EventHandler(this.toolOption_Click);
            // 
            // groupBoxLedgerOps
            // 
            this.groupBoxLedgerOps.BackColor = System.Drawing.Color.White;
            this.groupBoxLedgerOps.Controls.Add(this.btnLedger);
            this.groupBoxLedgerOps.Controls.Add(this.btnLedgerDutiesTaxes);
            this.groupBoxLedgerOps.Controls.Add(this.btnLedgerPurchaseSales);
            this.groupBoxLedgerOps.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.groupBoxLedgerOps.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.groupBoxLedgerOps.Location = new System.Drawing.Point(399, 3);
            this.groupBoxLedgerOps.Name = "groupBoxLedgerOps";
            this.groupBoxLedgerOps.Padding = new System.Windows.Forms.Padding(11, 8, 11, 12);
            this.groupBoxLedgerOps.Size = new System.Drawing.Size(416, 140);
            this.groupBoxLedgerOps.TabIndex = 2;
            this.groupBoxLedgerOps.TabStop = false;
            this.groupBoxLedgerOps.Text = "Ledger Operations";
            // 
            // btnLedger
            // 
            this.btnLedger.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnLedger.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLedger.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnLedger.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLedger.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLedger.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnLedger.Location = new System.Drawing.Point(118, 24);
            this.btnLedger.Name = "btnLedger";
            this.btnLedger.Padding = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.btnLedger.Size = new System.Drawing.Size(203, 41);
            this.btnLedger.TabIndex = 2;
            this.btnLedger.Text = "Ledger";
            this.btnLedger.UseVisualStyleBackColor = false;
            this.btnLedger.Click += new System.EventHandler(this.toolOption_Click);
            // 
            // btnLedgerDutiesTaxes
            // 
            this.btnLedgerDutiesTaxes.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnLedgerDutiesTaxes.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLedgerDutiesTaxes.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnLedgerDutiesTaxes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLedgerDutiesTaxes.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLedgerDutiesTaxes.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnLedgerDutiesTaxes.Location = new System.Drawing.Point(232, 73);
            this.btnLedgerDutiesTaxes.Name = "btnLedgerDutiesTaxes";
            this.btnLedgerDutiesTaxes.Padding = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.btnLedgerDutiesTaxes.Size = new System.Drawing.Size(170, 41);
            this.btnLedgerDutiesTaxes.TabIndex = 1;
            this.btnLedgerDutiesTaxes.Text = "Ledger Duties Taxes";
            this.btnLedgerDutiesTaxes.UseVisualStyleBackColor = false;
            this.btnLedgerDutiesTaxes.Click += new System.EventHandler(this.toolOption_Click);
            // 
            // btnLedgerPurchaseSales
            // 
            this.btnLedgerPurchaseSales.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnLedgerPurchaseSales.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLedgerPurchaseSales.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnLedgerPurchaseSales.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLedgerPurchaseSales.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLedgerPurchaseSales.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnLedgerPurchaseSales.Location = new System.Drawing.Point(15, 73);
            this.btnLedgerPurchaseSales.Name = "btnLedgerPurchaseSales";
            this.btnLedgerPurchaseSales.Padding = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.btnLedgerPurchaseSales.Size = new System.Drawing.Size(200, 41);
            this.btnLedgerPurchaseSales.TabIndex = 0;
            this.btnLedgerPurchaseSales.Text = "Ledger Purchase Sales";
            this.btnLedgerPurchaseSales.UseVisualStyleBackColor = false;
            this.btnLedgerPurchaseSales.Click += new System.EventHandler(this.toolOption_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblDescription.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblDescription.Location = new System.Drawing.Point(18, 163);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(788, 37);
            this.lblDescription.TabIndex = 7;
            this.lblDescription.Text = "Select the appropriate options based on your requirements. Ledger Operations handle ledger-specific tasks, Alter Operations modify existing data, Matching Operations help identify and match records";
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(158, 158, 158);
            this.button1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(222, 226, 230);
            this.button1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(233, 236, 239);
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.button1.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.button1.Image = global::ExcelToTally.Properties.Resources.icons8_help_20;
            this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button1.Location = new System.Drawing.Point(734, 11);
            this.button1.Name = "button1";
            this.button1.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.button1.Size = new System.Drawing.Size(100, 28);
            this.button1.TabIndex = 13;
            this.button1.Text = "Need Help";
            this.button1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // frmLedger
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(240, 248, 255);
            this.ClientSize = new System.Drawing.Size(844, 384);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.panelCard);
            this.Controls.Add(this.lblSubHeading);
            this.Controls.Add(this.lblMainHeading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLedger";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Data Tools Suite";
            this.Load += new System.EventHandler(this.frmLedger_Load);
            this.panelCard.ResumeLayout(false);
            this.panelCard.PerformLayout();
            this.groupBoxAlterOps.ResumeLayout(false);
            this.groupBoxLedgerOps.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblMainHeading;
        private System.Windows.Forms.Label lblSubHeading;
        private System.Windows.Forms.Panel panelCard;
        /// <summary>
        /// Labelled Open Template, but its Click runs btnProceed_Click, which may launch the option
        /// or open the direct import dialog.
        /// </summary>
        private PrimaryButton btnOpenTemplate;
        private System.Windows.Forms.GroupBox groupBoxLedgerOps;
        private System.Windows.Forms.Button btnLedger;
        private System.Windows.Forms.Button btnLedgerDutiesTaxes;
        private System.Windows.Forms.Button btnLedgerPurchaseSales;
        private System.Windows.Forms.GroupBox groupBoxAlterOps;
        private System.Windows.Forms.Button btnAlterLedgers;
        private System.Windows.Forms.Button btnBankPdfToExcel;
        private System.Windows.Forms.Label lblDescription;
        /// <summary>
        /// The Need Help button; its Click runs btnHelp_Click.
        /// </summary>
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnAddToQuickActions;
        /// <summary>
        /// Read only by btnProceed_Click, and only while selectedTool is Ledger.
        /// </summary>
        private System.Windows.Forms.CheckBox chkDirectImport;
        private System.Windows.Forms.Button btnLedgerMapping;
    }
}
