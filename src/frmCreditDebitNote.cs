/*
 * Turns three two-way choices (credit or debit note, GST rate row or column wise, import as
 * invoice or voucher) into one of eight AccountType values, which then opens a template, picks a
 * tutorial or names a quick action. Each choice is kept as a string copied from the clicked
 * button's Text. The three group handlers share one pattern: first recolour every button in the
 * group as unselected, then paint the clicked one blue. On load, SetDefaults restores Credit Note,
 * row-wise and As Invoice. The mappings compare against literal strings, so these must stay equal
 * to the button texts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class frmCreditDebitNote : BaseForm
    {
        public bool QuickActionAdded { get; set; } = false;
        /// <summary>
        /// Compared literally with "Credit Note" and "Debit Note" in both mappings. If a button's
        /// Text is changed, no branch matches and the mapping falls back to Credit_note_multiple.
        /// </summary>
        private string VoucherType = "Credit Note";
        private string GstFormat = "GST Rate Row Wise";
        private string ImportFormat = "As Invoice";

        private System.ComponentModel.IContainer components = null;
        private Label lblMainHeading;
        private Label lblSubHeading;
        private Panel panelCard;
        private PrimaryButton btnOpenTemplate;
        private GroupBox groupBoxImportFormat;
        private Button btnAsVoucher;
        private Button btnAsInvoice;
        private GroupBox groupBoxGstFormat;
        private Button btnGstRateColumn;
        private Button btnGstRateRow;
        private GroupBox groupBoxCreditDebit;
        private Button btnDebitNote;
        private Button btnCreditNote;
        private Label lblDescription;
        private Button btnNeedHelp;
        private Button btnAddToQuickActions;
        private Label lblRowWiseExample;
        private Label lblColumnWiseExample;
        private PictureBox pbExample;

        public frmCreditDebitNote()
        {
            InitializeComponent();
        }

        private void frmCreditDebitNote_Load(object sender, EventArgs e)
        {
            try
            {
                // Any exception here is passed to ErrorHandler instead of escaping Load.
                this.Icon = Properties.Resources.icon;
                SetDefaults(); // Set initial selections
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// In each group the reset must come before the highlight, because HighlightButtons
        /// recolours every Button in the group, including the one being selected. The strings set
        /// here match the button texts, so the state agrees with what is shown.
        /// </summary>
        private void SetDefaults()
        {
            // Voucher default
            HighlightButtons(groupBoxCreditDebit);
            HighlightSelectedButton(btnCreditNote);
            VoucherType = "Credit Note";

            // GST Rate Format default
            HighlightButtons(groupBoxGstFormat);
            HighlightSelectedButton(btnGstRateRow);
            GstFormat = "GST Rate Row Wise";

            // Import Format default
            HighlightButtons(groupBoxImportFormat);
            HighlightSelectedButton(btnAsInvoice);
            ImportFormat = "As Invoice";

            UpdateExampleVisibility();
        }

        private void VoucherButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Both buttons of the group share this handler. A sender that is not a Button is
                // ignored and leaves the state unchanged.
                if (!(sender is Button btn)) return;

                HighlightButtons(groupBoxCreditDebit);
                HighlightSelectedButton(btn);
                // For example, clicking btnDebitNote sets VoucherType to "Debit Note". The example
                // image is not refreshed here because it depends only on the GST format.
                VoucherType = btn.Text;
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void GstFormatButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (!(sender is Button btn)) return;

                HighlightButtons(groupBoxGstFormat);
                HighlightSelectedButton(btn);
                GstFormat = btn.Text;
                // This is the only group handler that refreshes pbExample, since the image follows
                // GstFormat alone.
                UpdateExampleVisibility();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void ImportFormatButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (!(sender is Button btn)) return;

                HighlightButtons(groupBoxImportFormat);
                HighlightSelectedButton(btn);
                ImportFormat = btn.Text;
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void HighlightButtons(GroupBox group)
        {
            // These match the designer colours of unselected buttons, so a reset button looks the
            // same as one never selected.
            var unselectedBg = Color.FromArgb(248, 249, 250);
            var unselectedText = Color.FromArgb(52, 58, 64);
            var borderColor = Color.FromArgb(221, 221, 221);

            // Only direct Button children are recoloured. The two example labels in the GST group
            // fail the type check and keep their colours.
            foreach (var ctrl in group.Controls)
            {
                if (ctrl is Button b)
                {
                    b.BackColor = unselectedBg;
                    b.ForeColor = unselectedText;
                    b.FlatAppearance.BorderColor = borderColor;
                }
            }
        }

        private void HighlightSelectedButton(Button btn)
        {
            btn.BackColor = Color.FromArgb(33, 150, 243);
            btn.ForeColor = Color.White;
            btn.FlatAppearance.BorderColor = Color.FromArgb(33, 150, 243);
        }

        private void BtnOpenTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                // This default is kept whenever a string matches no branch.
                AccountType type = AccountType.Credit_note_multiple;

                if (VoucherType == "Credit Note")
                {
                    if (GstFormat == "GST Rate Row Wise")
                    {
                        // Row-wise credit note: "As Invoice" gives Credit_note_as_invoice and "As
                        // Voucher" gives Credit_note_without_inventory.
                        if (ImportFormat == "As Invoice") type = AccountType.Credit_note_as_invoice;
                        else if (ImportFormat == "As Voucher") type = AccountType.Credit_note_without_inventory;
                    }
                    else if (GstFormat == "GST Rate Column Wise")
                    {
                        if (ImportFormat == "As Invoice") type = AccountType.Credit_note_multiple_as_invoice;
                        else if (ImportFormat == "As Voucher") type = AccountType.Credit_note_multiple;
                    }
                }
                else if (VoucherType == "Debit Note")
                {
                    if (GstFormat == "GST Rate Row Wise")
                    {
                        if (ImportFormat == "As Invoice") type = AccountType.Debit_note_as_invoice;
                        else if (ImportFormat == "As Voucher") type = AccountType.Debit_note_without_inventory;
                    }
                    else if (GstFormat == "GST Rate Column Wise")
                    {
                        // For example, Debit Note, GST Rate Column Wise and As Voucher give
                        // Debit_note_multiple.
                        if (ImportFormat == "As Invoice") type = AccountType.Debit_note_multiple_as_invoice;
                        else if (ImportFormat == "As Voucher") type = AccountType.Debit_note_multiple;
                    }
                }

                ProcessManager.LaunchOption(type);
                // The form closes only after LaunchOption returns. If it throws, the catch runs
                // and the form stays open.
                this.Close();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void BtnNeedHelp_Click(object sender, EventArgs e)
        {
            try
            {
                var topic = GetTutorialTopic();
                // The tutorial topic comes from the same selection mapping, and it is passed with
                // this form's type name "frmCreditDebitNote".
                var helpForm = new frmVideoTutorials(TutorialTopicMapper.GetDynamicTutorialTopic(this.GetType().Name, (AccountType?)topic));
                helpForm.ShowDialog();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void BtnAddToQuickActions_Click(object sender, EventArgs e)
        {
            string optionName = GetOptionName();
            // The quick action reuses GetTutorialTopic, so for the two import texts it stores the
            // same type that Open Template would launch.
            AccountType optionType = GetTutorialTopic();
            
            QuickActionHelper.HandleAddToQuickActions(optionName, optionType, this);
        }

        private string GetOptionName()
        {
            string voucher = VoucherType;
            string import = ImportFormat == "As Invoice" ? "Invoice" : "Voucher";
            string gst = GstFormat == "GST Rate Row Wise" ? "Row GST" : "Col GST";
            // For example, Debit Note, As Voucher and column-wise give "Debit Note Voucher (Col
            // GST)".
            return $"{voucher} {import} ({gst})";
        }

        /// <summary>
        /// Unlike the template handler, this treats any ImportFormat other than "As Invoice" as the
        /// voucher variant. For the two real button texts, both give the same result.
        /// </summary>
        private AccountType GetTutorialTopic()
        {
            AccountType type = AccountType.Credit_note_multiple;

            if (VoucherType == "Credit Note")
            {
                if (GstFormat == "GST Rate Row Wise")
                    type = ImportFormat == "As Invoice" ? AccountType.Credit_note_as_invoice : AccountType.Credit_note_without_inventory;
                else if (GstFormat == "GST Rate Column Wise")
                    type = ImportFormat == "As Invoice" ? AccountType.Credit_note_multiple_as_invoice : AccountType.Credit_note_multiple;
            }
            else if (VoucherType == "Debit Note")
            {
                if (GstFormat == "GST Rate Row Wise")
                    type = ImportFormat == "As Invoice" ? AccountType.Debit_note_as_invoice : AccountType.Debit_note_without_inventory;
                else if (GstFormat == "GST Rate Column Wise")
                    type = ImportFormat == "As Invoice" ? AccountType.Debit_note_multiple_as_invoice : AccountType.Debit_note_multiple;
            }

            return type;
        }

        private void UpdateExampleVisibility()
        {
            try
            {
                // If GstFormat matches neither string, the previous image stays.
                if (GstFormat == "GST Rate Row Wise")
                {
                    pbExample.Image = Properties.Resources.gst_row_wise_example;
                }
                else if (GstFormat == "GST Rate Column Wise")
                {
                    pbExample.Image = Properties.Resources.gst_column_wise_example;
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void BtnGstRateRow_Click(object sender, EventArgs e)
        {
            // PerformClick raises btnGstRateRow's Click event, which runs GstFormatButton_Click
            // with that button as the sender.
            try { btnGstRateRow.PerformClick(); } catch (Exception ex) { ErrorHandler.HandleError(ex); }
        }

        private void BtnGstRateColumn_Click(object sender, EventArgs e)
        {
            try { btnGstRateColumn.PerformClick(); } catch (Exception ex) { ErrorHandler.HandleError(ex); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer already paints Credit Note, GST Rate Row Wise and As Invoice blue, so the
        /// form looks selected even before Load runs SetDefaults. Layout is suspended while
        /// controls are added and resumed at the end. Each pair of option buttons is wired to one
        /// shared handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMainHeading = new Label();
            this.lblSubHeading = new Label();
            this.panelCard = new Panel();
            this.pbExample = new PictureBox();
            this.btnAddToQuickActions = new Button();
            this.btnOpenTemplate = new PrimaryButton();
            this.groupBoxImportFormat = new GroupBox();
            this.btnAsVoucher = new Button();
            this.btnAsInvoice = new Button();
            this.groupBoxGstFormat = new GroupBox();
            this.lblColumnWiseExample = new Label();
            this.lblRowWiseExample = new Label();
            this.btnGstRateColumn = new Button();
            this.btnGstRateRow = new Button();
            this.groupBoxCreditDebit = new GroupBox();
            this.btnDebitNote = new Button();
            this.btnCreditNote = new Button();
            this.lblDescription = new Label();
            this.btnNeedHelp = new Button();
            this.panelCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbExample)).BeginInit();
            this.groupBoxImportFormat.SuspendLayout();
            this.groupBoxGstFormat.SuspendLayout();
            this.groupBoxCreditDebit.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMainHeading
            // 
            this.lblMainHeading.AutoSize = true;
            this.lblMainHeading.Font = new Font("Segoe UI", 16.2F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblMainHeading.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblMainHeading.Location = new Point(9, 6);
            this.lblMainHeading.Name = "lblMainHeading";
            this.lblMainHeading.Size = new Size(232, 30);
            this.lblMainHeading.TabIndex = 0;
            this.lblMainHeading.Text = "Credit && Debit Notes";
            // 
            // lblSubHeading
            // 
            this.lblSubHeading.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblSubHeading.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblSubHeading.Location = new Point(9, 41);
            this.lblSubHeading.Name = "lblSubHeading";
            this.lblSubHeading.Size = new Size(600, 41);
            this.lblSubHeading.TabIndex = 1;
            this.lblSubHeading.Text = "Easily import your Credit or Debit data from Excel to Tally (without inventory). You can also add this feature to the Quick Access menu for faster use.";
            // 
            // panelCard
            // 
            this.panelCard.BackColor = Color.White;
            this.panelCard.BorderStyle = BorderStyle.FixedSingle;
            this.panelCard.Controls.Add(this.pbExample);
            this.panelCard.Controls.Add(this.btnAddToQuickActions);
            this.panelCard.Controls.Add(this.btnOpenTemplate);
            this.panelCard.Controls.Add(this.groupBoxImportFormat);
            this.panelCard.Controls.Add(this.groupBoxGstFormat);
            this.panelCard.Controls.Add(this.groupBoxCreditDebit);
            this.panelCard.Controls.Add(this.lblDescription);
            this.panelCard.Location = new Point(10, 84);
            this.panelCard.Name = "panelCard";
            this.panelCard.Padding = new Padding(15);
            this.panelCard.Size = new Size(600, 490);
            this.panelCard.TabIndex = 2;
            // 
            // pbExample
            // 
            this.pbExample.Location = new Point(18, 307);
            this.pbExample.Margin = new Padding(2);
            this.pbExample.Name = "pbExample";
            this.pbExample.Size = new Size(563, 123);
            this.pbExample.SizeMode = PictureBoxSizeMode.Zoom;
            this.pbExample.TabIndex = 2;
            this.pbExample.TabStop = false;
            // 
            // btnAddToQuickActions
            // 
            this.btnAddToQuickActions.BackColor = Color.FromArgb(248, 249, 250);
            this.btnAddToQuickActions.Cursor = Cursors.Hand;
            this.btnAddToQuickActions.FlatAppearance.BorderColor = Color.FromArgb(158, 158, 158);
            this.btnAddToQuickActions.FlatAppearance.MouseDownBackColor = Color.FromArgb(222, 226, 230);
            this.btnAddToQuickActions.FlatAppearance.MouseOverBackColor = Color.FromArgb(233, 236, 239);
            this.btnAddToQuickActions.FlatStyle = FlatStyle.Flat;
            this.btnAddToQuickActions.Font = new Font("Segoe UI", 9F);
            this.btnAddToQuickActions.ForeColor = Color.FromArgb(108, 117, 125);
            this.btnAddToQuickActions.Image = Properties.Resources.addpc;
            this.btnAddToQuickActions.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnAddToQuickActions.Location = new Point(17, 452);
            this.btnAddToQuickActions.Name = "btnAddToQuickActions";
            this.btnAddToQuickActions.Padding = new Padding(2, 0, 2, 0);
            this.btnAddToQuickActions.Size = new Size(156, 28);
            this.btnAddToQuickActions.TabIndex = 14;
            this.btnAddToQuickActions.Text = "Add as Quick Action";
            this.btnAddToQuickActions.TextAlign = ContentAlignment.MiddleRight;
            this.btnAddToQuickActions.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnAddToQuickActions.UseVisualStyleBackColor = false;
            this.btnAddToQuickActions.Click += new EventHandler(this.BtnAddToQuickActions_Click);
            // 
            // btnOpenTemplate
            // 
            this.btnOpenTemplate.Image = Properties.Resources.sheet;
            this.btnOpenTemplate.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnOpenTemplate.Location = new Point(203, 440);
            this.btnOpenTemplate.Name = "btnOpenTemplate";
            this.btnOpenTemplate.Size = new Size(192, 36);
            this.btnOpenTemplate.TabIndex = 1;
            this.btnOpenTemplate.Text = "Open Template";
            this.btnOpenTemplate.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnOpenTemplate.Click += new EventHandler(this.BtnOpenTemplate_Click);
            // 
            // groupBoxImportFormat
            // 
            this.groupBoxImportFormat.BackColor = Color.White;
            this.groupBoxImportFormat.Controls.Add(this.btnAsVoucher);
            this.groupBoxImportFormat.Controls.Add(this.btnAsInvoice);
            this.groupBoxImportFormat.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.groupBoxImportFormat.ForeColor = Color.FromArgb(52, 58, 64);
            this.groupBoxImportFormat.Location = new Point(17, 193);
            this.groupBoxImportFormat.Name = "groupBoxImportFormat";
            this.groupBoxImportFormat.Padding = new Padding(15, 10, 15, 15);
            this.groupBoxImportFormat.Size = new Size(562, 81);
            this.groupBoxImportFormat.TabIndex = 3;
            this.groupBoxImportFormat.TabStop = false;
            this.groupBoxImportFormat.Text = "Choose Import Format";
            // 
            // btnAsVoucher
            // 
            this.btnAsVoucher.BackColor = Color.FromArgb(248, 249, 250);
            this.btnAsVoucher.Cursor = Cursors.Hand;
            this.btnAsVoucher.FlatAppearance.BorderColor = Color.FromArgb(221, 221, 221);
            this.btnAsVoucher.FlatStyle = FlatStyle.Flat;
            this.btnAsVoucher.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnAsVoucher.ForeColor = Color.FromArgb(52, 58, 64);
            this.btnAsVoucher.Location = new Point(22, 23);
            this.btnAsVoucher.Name = "btnAsVoucher";
            this.btnAsVoucher.Padding = new Padding(11, 6, 11, 6);
            this.btnAsVoucher.Size = new Size(248, 41);
            this.btnAsVoucher.TabIndex = 1;
            this.btnAsVoucher.Text = "As Voucher";
            this.btnAsVoucher.UseVisualStyleBackColor = false;
            this.btnAsVoucher.Click += new EventHandler(this.ImportFormatButton_Click);
            // 
            // btnAsInvoice
            // 
            this.btnAsInvoice.BackColor = Color.FromArgb(33, 150, 243);
            this.btnAsInvoice.Cursor = Cursors.Hand;
            this.btnAsInvoice.FlatAppearance.BorderColor = Color.FromArgb(33, 150, 243);
            this.btnAsInvoice.FlatStyle = FlatStyle.Flat;
            this.btnAsInvoice.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnAsInvoice.ForeColor = Color.White;
            this.btnAsInvoice.Location = new Point(292, 23);
            this.btnAsInvoice.Name = "btnAsInvoice";
            this.btnAsInvoice.Padding = new Padding(11, 6, 11, 6);
            this.btnAsInvoice.Size = new Size(248, 41);
            this.btnAsInvoice.TabIndex = 0;
            this.btnAsInvoice.Text = "As Invoice";
            this.btnAsInvoice.UseVisualStyleBackColor = false;
            this.btnAsInvoice.Click += new EventHandler(this.ImportFormatButton_Click);
            // 
            // groupBoxGstFormat
            // 
            this.groupBoxGstFormat.BackColor = Color.White;
            this.groupBoxGstFormat.Controls.Add(this.lblColumnWiseExample);
            this.groupBoxGstFormat.Controls.Add(this.lblRowWiseExample);
            this.groupBoxGstFormat.Controls.Add(this.btnGstRateColumn);
            this.groupBoxGstFormat.Controls.Add(this.btnGstRateRow);
            this.groupBoxGstFormat.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.groupBoxGstFormat.ForeColor = Color.FromArgb(52, 58, 64);
            this.groupBoxGstFormat.Location = new Point(18, 107);
            this.groupBoxGstFormat.Name = "groupBoxGstFormat";
            this.groupBoxGstFormat.Padding = new Padding(15, 10, 15, 15);
            this.groupBoxGstFormat.Size = new Size(562, 146);
            this.groupBoxGstFormat.TabIndex = 2;
            this.groupBoxGstFormat.TabStop = false;
            this.groupBoxGstFormat.Text = "Choose GST Rate Format";
            // 
            // lblColumnWiseExample
            // 
            this.lblColumnWiseExample.Font = new Font("Segoe UI", 9F);
            this.lblColumnWiseExample.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblColumnWiseExample.Location = new Point(292, 126);
            this.lblColumnWiseExample.Margin = new Padding(2, 0, 2, 0);
            this.lblColumnWiseExample.Name = "lblColumnWiseExample";
            this.lblColumnWiseExample.Size = new Size(248, 16);
            this.lblColumnWiseExample.TabIndex = 5;
            this.lblColumnWiseExample.Text = "Example: GST rates in separate columns";
            this.lblColumnWiseExample.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblRowWiseExample
            // 
            this.lblRowWiseExample.Font = new Font("Segoe UI", 9F);
            this.lblRowWiseExample.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblRowWiseExample.Location = new Point(22, 126);
            this.lblRowWiseExample.Margin = new Padding(2, 0, 2, 0);
            this.lblRowWiseExample.Name = "lblRowWiseExample";
            this.lblRowWiseExample.Size = new Size(248, 16);
            this.lblRowWiseExample.TabIndex = 4;
            this.lblRowWiseExample.Text = "Example: Each row has individual GST rate";
            this.lblRowWiseExample.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnGstRateColumn
            // 
            this.btnGstRateColumn.BackColor = Color.FromArgb(248, 249, 250);
            this.btnGstRateColumn.Cursor = Cursors.Hand;
            this.btnGstRateColumn.FlatAppearance.BorderColor = Color.FromArgb(221, 221, 221);
            this.btnGstRateColumn.FlatStyle = FlatStyle.Flat;
            this.btnGstRateColumn.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnGstRateColumn.ForeColor = Color.FromArgb(52, 58, 64);
            this.btnGstRateColumn.Location = new Point(292, 24);
            this.btnGstRateColumn.Name = "btnGstRateColumn";
            this.btnGstRateColumn.Padding = new Padding(11, 6, 11, 6);
            this.btnGstRateColumn.Size = new Size(248, 41);
            this.btnGstRateColumn.TabIndex = 1;
            this.btnGstRateColumn.Text = "GST Rate Column Wise";
            this.btnGstRateColumn.UseVisualStyleBackColor = false;
            this.btnGstRateColumn.Click += new EventHandler(this.GstFormatButton_Click);
            // 
            // btnGstRateRow
            // 
            this.btnGstRateRow.BackColor = Color.FromArgb(33, 150, 243);
            this.btnGstRateRow.Cursor = Cursors.Hand;
            this.btnGstRateRow.FlatAppearance.BorderColor = Color.FromArgb(33, 150, 243);
            this.btnGstRateRow.FlatStyle = FlatStyle.Flat;
            this.btnGstRateRow.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnGstRateRow.ForeColor = Color.White;
            this.btnGstRateRow.Location = new Point(22, 24);
            this.btnGstRateRow.Name = "btnGstRateRow";
            this.btnGstRateRow.Padding = new Padding(11, 6, 11, 6);
            this.btnGstRateRow.Size = new Size(248, 41);
            this.btnGstRateRow.TabIndex = 0;
            this.btnGstRateRow.Text = "GST Rate Row Wise";
            this.btnGstRateRow.UseVisualStyleBackColor = false;
            this.btnGstRateRow.Click += new EventHandler(this.GstFormatButton_Click);
            // 
            // groupBoxCreditDebit
            // 
            this.groupBoxCreditDebit.BackColor = Color.White;
            this.groupBoxCreditDebit.Controls.Add(this.btnDebitNote);
            this.groupBoxCreditDebit.Controls.Add(this.btnCreditNote);
            this.groupBoxCreditDebit.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.groupBoxCreditDebit.ForeColor = Color.FromArgb(52, 58, 64);
            this.groupBoxCreditDebit.Location = new Point(18, 18);
            this.groupBoxCreditDebit.Name = "groupBoxCreditDebit";
            this.groupBoxCreditDebit.Padding = new Padding(15, 10, 15, 15);
            this.groupBoxCreditDebit.Size = new Size(562, 81);
            this.groupBoxCreditDebit.TabIndex = 0;
            this.groupBoxCreditDebit.TabStop = false;
            this.groupBoxCreditDebit.Text = "Choose Credit Note or Debit Note";
            // 
            // btnDebitNote
            // 
            this.btnDebitNote.BackColor = Color.FromArgb(248, 249, 250);
            this.btnDebitNote.Cursor = Cursors.Hand;
            this.btnDebitNote.FlatAppearance.BorderColor = Color.FromArgb(221, 221, 221);
            this.btnDebitNote.FlatStyle = FlatStyle.Flat;
            this.btnDebitNote.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnDebitNote.ForeColor = Color.FromArgb(52, 58, 64);
            this.btnDebitNote.Location = new Point(292, 24);
            this.btnDebitNote.Name = "btnDebitNote";
            this.btnDebitNote.Padding = new Padding(11, 6, 11, 6);
            this.btnDebitNote.Size = new Size(248, 41);
            this.btnDebitNote.TabIndex = 1;
            this.btnDebitNote.Text = "Debit Note";
            this.btnDebitNote.UseVisualStyleBackColor = false;
            this.btnDebitNote.Click += new EventHandler(this.VoucherButton_Click);
            // 
            // btnCreditNote
            // 
            this.btnCreditNote.BackColor = Color.FromArgb(33, 150, 243);
            this.btnCreditNote.Cursor = Cursors.Hand;
            this.btnCreditNote.FlatAppearance.BorderColor = Color.FromArgb(33, 150, 243);
            this.btnCreditNote.FlatStyle = FlatStyle.Flat;
            this.btnCreditNote.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnCreditNote.ForeColor = Color.White;
            this.btnCreditNote.Location = new Point(22, 24);
            this.btnCreditNote.Name = "btnCreditNote";
            this.btnCreditNote.Padding = new Padding(11, 6, 11, 6);
            this.btnCreditNote.Size = new Size(248, 41);
            this.btnCreditNote.TabIndex = 0;
            this.btnCreditNote.Text = "Credit Note";
            this.btnCreditNote.UseVisualStyleBackColor = false;
            this.btnCreditNote.Click += new EventHandler(this.VoucherButton_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Font = new Font("Segoe UI", 9F);
            this.lblDescription.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblDescription.Location = new Point(15, 277);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(562, 20);
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Text = "GST can be set column-wise (single or CGST/SGST/IGST columns) or row-wise with multiple rates.";
            // 
            // btnNeedHelp
            // 
            this.btnNeedHelp.BackColor = Color.FromArgb(248, 249, 250);
            this.btnNeedHelp.Cursor = Cursors.Hand;
            this.btnNeedHelp.FlatAppearance.BorderColor = Color.FromArgb(158, 158, 158);
            this.btnNeedHelp.FlatAppearance.MouseDownBackColor = Color.FromArgb(222, 226, 230);
            this.btnNeedHelp.FlatAppearance.MouseOverBackColor = Color.FromArgb(233, 236, 239);
            this.btnNeedHelp.FlatStyle = FlatStyle.Flat;
            this.btnNeedHelp.Font = new Font("Segoe UI", 9F);
            this.btnNeedHelp.ForeColor = Color.FromArgb(108, 117, 125);
            this.btnNeedHelp.Image = Properties.Resources.icons8_help_20;
            this.btnNeedHelp.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnNeedHelp.Location = new Point(508, 11);
            this.btnNeedHelp.Name = "button1";
            this.btnNeedHelp.Padding = new Padding(2, 0, 2, 0);
            this.btnNeedHelp.Size = new Size(100, 28);
            this.btnNeedHelp.TabIndex = 14;
            this.btnNeedHelp.Text = "Need Help";
            this.btnNeedHelp.TextAlign = ContentAlignment.MiddleRight;
            this.btnNeedHelp.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnNeedHelp.UseVisualStyleBackColor = false;
            this.btnNeedHelp.Click += new EventHandler(this.BtnNeedHelp_Click);
            // 
            // frmCreditDebitNote
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(240, 248, 255);
            this.ClientSize = new Size(620, 584);
            this.Controls.Add(this.btnNeedHelp);
            this.Controls.Add(this.panelCard);
            this.Controls.Add(this.lblSubHeading);
            this.Controls.Add(this.lblMainHeading);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCreditDebitNote";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Credit & Debit Notes";
            this.Load += new EventHandler(this.frmCreditDebitNote_Load);
            this.panelCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbExample)).EndInit();
            this.groupBoxImportFormat.ResumeLayout(false);
            this.groupBoxGstFormat.ResumeLayout(false);
            this.groupBoxCreditDebit.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
