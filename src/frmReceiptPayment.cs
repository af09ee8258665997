/*
 * A dialog where the user picks Receipts or Payments, keeps that choice in _clickedType, and acts
 * on it through three buttons. Both type buttons share one click handler, which restyles them and
 * maps the clicked button's Name to an AccountType. Open Template passes the choice to
 * ProcessManager and closes the dialog. Need Help opens a tutorial chosen from this form's type
 * name and the choice. Add as Quick Action passes a label and the choice to QuickActionHelper.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace ExcelToTally
{
    public class frmReceiptPayment : BaseForm
    {
        /// <summary>
        /// Current selection; it is only ever set to Receipts or Payments, and starts as Receipts.
        /// </summary>
        private AccountType _clickedType;
        /// <summary>
        /// This form's own code never writes the flag; outside code can read and change it through
        /// QuickActionAdded.
        /// </summary>
        private bool _quickActionAdded = false;

        private System.ComponentModel.IContainer components = null;
        private Label lblMainHeading;
        private Label lblSubHeading;
        private Panel panelCard;
        private PrimaryButton btnOpenTemplate;
        private GroupBox groupBoxReceiptPayment;
        private Button btnPayment;
        private Button btnReceipt;
        private Label lblDescription;
        private Button btnNeedHelp;
        private Button btnAddasQuickAction;

        public bool QuickActionAdded
        {
            get => _quickActionAdded;
            set => _quickActionAdded = value;
        }

        public frmReceiptPayment()
        {
            // Set before InitializeComponent so the field already holds the default that matches
            // the designer's highlighted Receipt button.
            this._clickedType = AccountType.Receipts;
            this.InitializeComponent();
        }

        private void frmReceiptPayment_Load(object sender, EventArgs e)
        {
            try
            {
                this.Icon = Properties.Resources.icon;
                // Only Receipt is restyled here; Payment keeps its neutral colors from
                // InitializeComponent.
                this.HighlightActiveButton(this.btnReceipt);
                this._clickedType = AccountType.Receipts;
            }
            catch (Exception exception)
            {
                ErrorHandler.HandleError(exception, "", ErrorType.None);
            }
        }

        private void TransactionTypeButton_Click(object sender, EventArgs e)
        {
            try
            {
                Button button = sender as Button;
                if (button == null)
                {
                    return;
                }

                // Both buttons are cleared first, so only the clicked one is left highlighted.
                this.ResetTransactionTypeButtons();
                this.HighlightActiveButton(button);

                // The choice rests on the designer Name string; a renamed button falls to default
                // and selects Receipts.
                switch (button.Name)
                {
                    case "btnReceipt":
                        this._clickedType = AccountType.Receipts;
                        break;
                    case "btnPayment":
                        this._clickedType = AccountType.Payments;
                        break;
                    default:
                        this._clickedType = AccountType.Receipts;
                        break;
                }
            }
            catch (Exception exception)
            {
                ErrorHandler.HandleError(exception, "", ErrorType.None);
            }
        }

        private void ResetTransactionTypeButtons()
        {
            // These match the unselected colors InitializeComponent gives btnPayment; change both
            // together or the first render differs from later resets.
            Color surfaceColor = Color.FromArgb(248, 249, 250);
            Color primaryTextColor = Color.FromArgb(52, 58, 64);
            Color neutralBorder = Color.FromArgb(221, 221, 221);
            
            this.btnReceipt.BackColor = surfaceColor;
            this.btnReceipt.ForeColor = primaryTextColor;
            this.btnReceipt.FlatAppearance.BorderColor = neutralBorder;
            this.btnPayment.BackColor = surfaceColor;
            this.btnPayment.ForeColor = primaryTextColor;
            this.btnPayment.FlatAppearance.BorderColor = neutralBorder;
        }

        private void HighlightActiveButton(Button button)
        {
            Color accentColor = Color.FromArgb(33, 150, 243);
            
            button.BackColor = accentColor;
            button.ForeColor = Color.White;
            button.FlatAppearance.BorderColor = accentColor;
        }

        private void BtnOpenTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                // Close runs only after LaunchOption returns; if it throws, the catch reports the
                // error and the dialog stays open.
                ProcessManager.LaunchOption(this._clickedType);
                this.Close();
            }
            catch (Exception exception)
            {
                ErrorHandler.HandleError(exception, "", ErrorType.None);
            }
        }

        private void BtnNeedHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Never null here; it is only held as AccountType? for the mapper call.
                AccountType? accountType = this._clickedType;
                frmVideoTutorials frmVideoTutorial = new frmVideoTutorials(
                    TutorialTopicMapper.GetDynamicTutorialTopic(this.GetType().Name, accountType));
                frmVideoTutorial.ShowDialog();
            }
            catch (Exception exception)
            {
                ErrorHandler.HandleError(exception, "", ErrorType.None);
            }
        }

        private void BtnAddTransactionTypeToQuickAction_Click(object sender, EventArgs e)
        {
            string format = this.GetCurrentTransactionTypeFormat();
            // Passes this form itself along with the label and the selected type.
            QuickActionHelper.HandleAddToQuickActions(format, this._clickedType, this);
        }
        
        /// <summary>
        /// Turns the selection into a label, e.g. Payments gives "Payments"; the default branch is
        /// not reached, since the field only holds the two listed values.
        /// </summary>
        private string GetCurrentTransactionTypeFormat()
        {
            switch (this._clickedType)
            {
                case AccountType.Payments:
                    return "Payments";

                case AccountType.Receipts:
                    return "Receipts";

                default:
                    return "Receipt/Payment";
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer component container, if one was created, before the base form
            // disposes its controls.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblMainHeading = new Label();
            this.lblSubHeading = new Label();
            this.panelCard = new Panel();
            this.btnAddasQuickAction = new Button();
            this.btnOpenTemplate = new PrimaryButton();
            this.groupBoxReceiptPayment = new GroupBox();
            this.btnPayment = new Button();
            this.btnReceipt = new Button();
            this.lblDescription = new Label();
            this.btnNeedHelp = new Button();
            this.panelCard.SuspendLayout();
            this.groupBoxReceiptPayment.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMainHeading
            // 
            this.lblMainHeading.AutoSize = true;
            this.lblMainHeading.Font = new Font("Segoe UI", 16.2F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblMainHeading.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblMainHeading.Location = new Point(9, 6);
            this.lblMainHeading.Name = "lblMainHeading";
            this.lblMainHeading.Size = new Size(212, 30);
            this.lblMainHeading.TabIndex = 0;
            this.lblMainHeading.Text = "Receipt && Payment";
            // 
            // lblSubHeading
            // 
            this.lblSubHeading.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblSubHeading.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblSubHeading.Location = new Point(9, 41);
            this.lblSubHeading.Name = "lblSubHeading";
            this.lblSubHeading.Size = new Size(600, 27);
            this.lblSubHeading.TabIndex = 1;
            this.lblSubHeading.Text = "Select the Receipt or Payment template to import from Excel to Tally.";
            // 
            // panelCard
            // 
            this.panelCard.BackColor = Color.White;
            this.panelCard.BorderStyle = BorderStyle.FixedSingle;
            this.panelCard.Controls.Add(this.btnAddasQuickAction);
            this.panelCard.Controls.Add(this.btnOpenTemplate);
            this.panelCard.Controls.Add(this.groupBoxReceiptPayment);
            this.panelCard.Controls.Add(this.lblDescription);
            this.panelCard.Location = new Point(10, 66);
            this.panelCard.Name = "panelCard";
            this.panelCard.Padding = new Padding(15, 15, 15, 15);
            this.panelCard.Size = new Size(600, 256);
            this.panelCard.TabIndex = 2;
            // 
            // btnAddasQuickAction
            // 
            this.btnAddasQuickAction.BackColor = Color.FromArgb(248, 249, 250);
            this.btnAddasQuickAction.Cursor = Cursors.Hand;
            this.btnAddasQuickAction.FlatAppearance.BorderColor = Color.FromArgb(158, 158, 158);
            this.btnAddasQuickAction.FlatAppearance.MouseDownBackColor = Color.FromArgb(222, 226, 230);
            this.btnAddasQuickAction.FlatAppearance.MouseOverBackColor = Color.FromArgb(233, 236, 239);
            this.btnAddasQuickAction.FlatStyle = FlatStyle.Flat;
            this.btnAddasQuickAction.Font = new Font("Segoe UI", 9F);
            this.btnAddasQuickAction.ForeColor = Color.FromArgb(108, 117, 125);
            this.btnAddasQuickAction.Image = Properties.Resources.addpc;
            this.btnAddasQuickAction.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnAddasQuickAction.Location = new Point(18, 214);
            this.btnAddasQuickAction.Name = "btnAddasQuickAction";
            this.btnAddasQuickAction.Padding = new Padding(2, 0, 2, 0);
            this.btnAddasQuickAction.Size = new Size(158, 28);
            this.btnAddasQuickAction.TabIndex = 15;
            this.btnAddasQuickAction.Text = "Add as Quick Action";
            this.btnAddasQuickAction.TextAlign = ContentAlignment.MiddleRight;
            this.btnAddasQuickAction.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnAddasQuickAction.UseVisualStyleBackColor = false;
            this.btnAddasQuickAction.Click += new EventHandler(this.BtnAddTransactionTypeToQuickAction_Click);
            // 
            // btnOpenTemplate
            // 
            this.btnOpenTemplate.Image = Properties.Resources.sheet;
            this.btnOpenTemplate.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnOpenTemplate.Location = new Point(206, 201);
            this.btnOpenTemplate.Name = "btnOpenTemplate";
            this.btnOpenTemplate.Size = new Size(192, 36);
            this.btnOpenTemplate.TabIndex = 1;
            this.btnOpenTemplate.Text = "Open Template";
            this.btnOpenTemplate.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnOpenTemplate.Click += new EventHandler(this.BtnOpenTemplate_Click);
            // 
            // groupBoxReceiptPayment
            // 
            this.groupBoxReceiptPayment.BackColor = Color.White;
            this.groupBoxReceiptPayment.Controls.Add(this.btnPayment);
            this.groupBoxReceiptPayment.Controls.Add(this.btnReceipt);
            this.groupBoxReceiptPayment.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.groupBoxReceiptPayment.ForeColor = Color.FromArgb(52, 58, 64);
            this.groupBoxReceiptPayment.Location = new Point(18, 18);
            this.groupBoxReceiptPayment.Name = "groupBoxReceiptPayment";
            this.groupBoxReceiptPayment.Padding = new Padding(15, 10, 15, 15);
            this.groupBoxReceiptPayment.Size = new Size(562, 130);
            this.groupBoxReceiptPayment.TabIndex = 0;
            this.groupBoxReceiptPayment.TabStop = false;
            this.groupBoxReceiptPayment.Text = "Select Transaction Type";
            // 
            // btnPayment
            // 
            this.btnPayment.BackColor = Color.FromArgb(248, 249, 250);
            this.btnPayment.Cursor = Cursors.Hand;
            this.btnPayment.FlatAppearance.BorderColor = Color.FromArgb(221, 221, 221);
            this.btnPayment.FlatStyle = FlatStyle.Flat;
            this.btnPayment.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnPayment.ForeColor = Color.FromArgb(52, 58, 64);
            this.btnPayment.Location = new Point(292, 61);
            this.btnPayment.Name = "btnPayment";
            this.btnPayment.Padding = new Padding(11, 6, 11, 6);
            this.btnPayment.Size = new Size(248, 41);
            this.btnPayment.TabIndex = 1;
            this.btnPayment.Text = "Payment";
            this.btnPayment.UseVisualStyleBackColor = false;
            this.btnPayment.Click += new EventHandler(this.TransactionTypeButton_Click);
            // 
            // btnReceipt
            // 
            this.btnReceipt.BackColor = Color.FromArgb(33, 150, 243);
            this.btnReceipt.Cursor = Cursors.Hand;
            this.btnReceipt.FlatAppearance.BorderColor = Color.FromArgb(33, 150, 243);
            this.btnReceipt.FlatStyle = FlatStyle.Flat;
            this.btnReceipt.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnReceipt.ForeColor = Color.White;
            this.btnReceipt.Location = new Point(22, 61);
            this.btnReceipt.Name = "btnReceipt";
            this.btnReceipt.Padding = new Padding(11, 6, 11, 6);
            this.btnReceipt.Size = new Size(248, 41);
            this.btnReceipt.TabIndex = 0;
            this.btnReceipt.Text = "Receipt";
            this.btnReceipt.UseVisualStyleBackColor = false;
            this.btnReceipt.Click += new EventHandler(this.TransactionTypeButton_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Font = new Font("Segoe UI", 9F);
            this.lblDescription.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblDescription.Location = new Point(18, 161);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(562, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Each template includes a single Debit and a single Credit column.";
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
            this.btnNeedHelp.Location = new Point(508, 9);
            this.btnNeedHelp.Name = "btnNeedHelp";
            this.btnNeedHelp.Padding = new Padding(2, 0, 2, 0);
            this.btnNeedHelp.Size = new Size(100, 28);
            this.btnNeedHelp.TabIndex = 14;
            this.btnNeedHelp.Text = "Need Help";
            this.btnNeedHelp.TextAlign = ContentAlignment.MiddleRight;
            this.btnNeedHelp.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnNeedHelp.UseVisualStyleBackColor = false;
            this.btnNeedHelp.Click += new EventHandler(this.BtnNeedHelp_Click);
            // 
            // frmReceiptPayment
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(240, 248, 255);
            this.ClientSize = new Size(620, 332);
            this.Controls.Add(this.btnNeedHelp);
            this.Controls.Add(this.panelCard);
            this.Controls.Add(this.lblSubHeading);
            this.Controls.Add(this.lblMainHeading);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReceiptPayment";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Receipt & Payment";
            this.Load += new EventHandler(this.frmReceiptPayment_Load);
            this.panelCard.ResumeLayout(false);
            this.groupBoxReceiptPayment.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
