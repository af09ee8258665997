using System;
using System.Windows.Forms;
using System.Drawing;
using ExcelToTally;

namespace ExcelToTally
{
    public class frmBankOperations : BaseForm
    {
        private ExcelToTally.AccountType currentBankOperationType;
        private bool quickActionAdded = false;

        public bool QuickActionAdded
        {
            get { return quickActionAdded; }
            set { quickActionAdded = value; }
        }

        #region Windows Form Designer generated code

        public frmBankOperations()
        {
            InitializeComponent();
            ExcelToTally.ThemeManager.ApplyTheme(this);
            currentBankOperationType = AccountType.Bank_1;
        }

        private void FormLoad(object sender, EventArgs e)
        {
            try 
            {
                this.Icon = global::ExcelToTally.Properties.Resources.icon;
                
                // Bank Double Column is selected by default
                btnBankDoubleColumn.BackColor = Color.FromArgb(33, 150, 243);
                btnBankDoubleColumn.ForeColor = Color.White;
                currentBankOperationType = AccountType.Bank_1;
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void btnBankType_Click(object sender, EventArgs e)
        {
            try
            {
                var clickedButton = sender as Button;
                if (clickedButton == null) return;

                // Reset all buttons to default state
                ResetButtonStates();

                // Set the clicked button as selected
                clickedButton.BackColor = Color.FromArgb(33, 150, 243);
                clickedButton.ForeColor = Color.White;

                // Update the current bank operation type
                switch (clickedButton.Name)
                {
                    case "btnBankDoubleColumn":
                        currentBankOperationType = AccountType.Bank_1;
                        break;
                    case "btnBankSingleColumn":
                        currentBankOperationType = AccountType.Bank_2;
                        break;
                    case "btnBankAllocation":
                        currentBankOperationType = AccountType.Bank_3;
                        break;
                    case "btnBankInstrument":
                        currentBankOperationType = AccountType.Bank_4;
                        break;
                    case "btnBankELDoubleColumn":
                        currentBankOperationType = AccountType.Bank_5;
                        break;
                    case "btnBankELSingleColumn":
                        currentBankOperationType = AccountType.Bank_6;
                        break;
                    default:
                        currentBankOperationType = AccountType.Bank_1;
                        break;
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void ResetButtonStates()
        {
            // Reset all buttons to default theme
            Color defaultBackColor = Color.FromArgb(248, 249, 250);
            Color defaultForeColor = Color.FromArgb(52, 58, 64);

            btnBankDoubleColumn.BackColor = defaultBackColor;
            btnBankDoubleColumn.ForeColor = defaultForeColor;

            btnBankSingleColumn.BackColor = defaultBackColor;
            btnBankSingleColumn.ForeColor = defaultForeColor;

            btnBankAllocation.BackColor = defaultBackColor;
            btnBankAllocation.ForeColor = defaultForeColor;

            btnBankInstrument.BackColor = defaultBackColor;
            btnBankInstrument.ForeColor = defaultForeColor;

            btnBankELDoubleColumn.BackColor = defaultBackColor;
            btnBankELDoubleColumn.ForeColor = defaultForeColor;

            btnBankELSingleColumn.BackColor = defaultBackColor;
            btnBankELSingleColumn.ForeColor = defaultForeColor;
        }

        private void btnOpenTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                ProcessManager.LaunchOption(currentBankOperationType);
                this.Close();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                var tutorialTopic = TutorialTopicMapper.GetDynamicTutorialTopic(this.GetType().Name, (AccountType?)currentBankOperationType);
                var form = new frmVideoTutorials(tutorialTopic);
                form.ShowDialog();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void btnAddToQuickActions_Click(object sender, EventArgs e)
        {
            string operationName = GetOperationName(currentBankOperationType);
            
            ExcelToTally.QuickActionHelper.HandleAddToQuickActions(
                operationName, 
                currentBankOperationType, 
                this);
        }

        private string GetOperationName(AccountType operationType)
        {
            switch (operationType)
            {
                case AccountType.Bank_1:
                    return "Bank Double Column";
                case AccountType.Bank_2:
                    return "Bank Single Column";
                case AccountType.Bank_3:
                    return "Bank Allocation";
                case AccountType.Bank_4:
                    return "Bank Instrument";
                case AccountType.Bank_5:
                    return "Bank EL Double Column";
                case AccountType.Bank_6:
                    return "Bank EL Single Column";
                default:
                    return "Bank Operations";
            }
        }

        private void btnContinuePendingWork_Click(object sender, EventArgs e)
        {
            try
            {
                var form = new frmPendingBankWork();
                form.ShowDialog();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBankOperations));
            this.lblMainHeading = new System.Windows.Forms.Label();
            this.lblSubHeading = new System.Windows.Forms.Label();
            this.panelCard = new System.Windows.Forms.Panel();
            this.btnAddToQuickActions = new System.Windows.Forms.Button();
            this.btnOpenTemplate = new PrimaryButton();
            this.groupBoxBankTypes = new System.Windows.Forms.GroupBox();
            this.btnBankELSingleColumn = new System.Windows.Forms.Button();
            this.btnContinuePendingWork = new System.Windows.Forms.Button();
            this.btnBankELDoubleColumn = new System.Windows.Forms.Button();
            this.btnBankInstrument = new System.Windows.Forms.Button();
            this.btnBankAllocation = new System.Windows.Forms.Button();
            this.btnBankSingleColumn = new System.Windows.Forms.Button();
            this.btnBankDoubleColumn = new System.Windows.Forms.Button();
            this.lblDescription = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.panelCard.SuspendLayout();
            this.groupBoxBankTypes.SuspendLayout();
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
            this.lblMainHeading.Text = "Bank Operations";
            // 
            // lblSubHeading
            // 
            this.lblSubHeading.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubHeading.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblSubHeading.Location = new System.Drawing.Point(9, 41);
            this.lblSubHeading.Name = "lblSubHeading";
            this.lblSubHeading.Size = new System.Drawing.Size(600, 27);
            this.lblSubHeading.TabIndex = 1;
            this.lblSubHeading.Text = "Select the type of bank operation you want to import from Excel to Tally.";
            // 
            // panelCard
            // 
            this.panelCard.BackColor = System.Drawing.Color.White;
            this.panelCard.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCard.Controls.Add(this.btnAddToQuickActions);
            this.panelCard.Controls.Add(this.btnOpenTemplate);
            this.panelCard.Controls.Add(this.groupBoxBankTypes);
            this.panelCard.Controls.Add(this.lblDescription);
            this.panelCard.Location = new System.Drawing.Point(10, 69);
            this.panelCard.Name = "panelCard";
            this.panelCard.Padding = new System.Windows.Forms.Padding(15);
            this.panelCard.Size = new System.Drawing.Size(600, 411);
            this.panelCard.TabIndex = 2;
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
            this.btnAddToQuickActions.Location = new System.Drawing.Point(18, 353);
            this.btnAddToQuickActions.Name = "btnAddToQuickActions";
            this.btnAddToQuickActions.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.btnAddToQuickActions.Size = new System.Drawing.Size(151, 28);
            this.btnAddToQuickActions.TabIndex = 12;
            this.btnAddToQuickActions.Text = "Add as Quick Action";
            this.btnAddToQuickActions.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAddToQuickActions.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAddToQuickActions.UseVisualStyleBackColor = false;
            this.btnAddToQuickActions.Click += new System.EventHandler(this.btnAddToQuickActions_Click);
            // 
            // btnOpenTemplate
            // 
            this.btnOpenTemplate.Image = global::ExcelToTally.Properties.Resources.sheet;
            this.btnOpenTemplate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOpenTemplate.Location = new System.Drawing.Point(204, 349);
            this.btnOpenTemplate.Name = "btnOpenTemplate";
            this.btnOpenTemplate.Size = new System.Drawing.Size(182, 36);
            this.btnOpenTemplate.TabIndex = 1;
            this.btnOpenTemplate.Text = "Open Template";
            this.btnOpenTemplate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOpenTemplate.Click += new System.EventHandler(this.btnOpenTemplate_Click);
            // 
            // groupBoxBankTypes
            // 
            this.groupBoxBankTypes.BackColor = System.Drawing.Color.White;
            this.groupBoxBankTypes.Controls.Add(this.btnBankELSingleColumn);
            this.groupBoxBankTypes.Controls.Add(this.btnContinuePendingWork);
            this.groupBoxBankTypes.Controls.Add(this.btnBankELDoubleColumn);
            this.groupBoxBankTypes.Controls.Add(this.btnBankInstrument);
            this.groupBoxBankTypes.Controls.Add(this.btnBankAllocation);
            this.groupBoxBankTypes.Controls.Add(this.btnBankSingleColumn);
            this.groupBoxBankTypes.Controls.Add(this.btnBankDoubleColumn);
            this.groupBoxBankTypes.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.groupBoxBankTypes.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.groupBoxBankTypes.Location = new System.Drawing.Point(18, 18);
            this.groupBoxBankTypes.Name = "groupBoxBankTypes";
            this.groupBoxBankTypes.Padding = new System.Windows.Forms.Padding(15, 10, 15, 15);
            this.groupBoxBankTypes.Size = new System.Drawing.Size(562, 262);
            this.groupBoxBankTypes.TabIndex = 0;
            this.groupBoxBankTypes.TabStop = false;
            this.groupBoxBankTypes.Text = "Select Bank Operation Type";
            // 
            // btnBankELSingleColumn
            // 
            this.btnBankELSingleColumn.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnBankELSingleColumn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBankELSingleColumn.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnBankELSingleColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBankELSingleColumn.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnBankELSingleColumn.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnBankELSingleColumn.Location = new System.Drawing.Point(287, 91);
            this.btnBankELSingleColumn.Name = "btnBankELSingleColumn";
            this.btnBankELSingleColumn.Padding = new System.Windows.Forms.Padding(11, 6, 11, 6);
            this.btnBankELSingleColumn.Size = new System.Drawing.Size(253, 41);
            this.btnBankELSingleColumn.TabIndex = 3;
            this.btnBankELSingleColumn.Text = "Bank EL Single Column";
            this.btnBankELSingleColumn.UseVisualStyleBackColor = false;
            this.btnBankELSingleColumn.Click += new System.EventHandler(this.btnBankType_Click);
            // 
            // btnContinuePendingWork
            // 
            this.btnContinuePendingWork.BackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            this.btnContinuePendingWork.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnContinuePendingWork.FlatAppearance.BorderSize = 0;
            this.btnContinuePendingWork.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this.btnContinuePendingWork.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(30, 136, 229);
            this.btnContinuePendingWork.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnContinuePendingWork.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnContinuePendingWork.ForeColor = System.Drawing.Color.Black;
            this.btnContinuePendingWork.Location = new System.Drawing.Point(22, 197);
            this.btnContinuePendingWork.Name = "btnContinuePendingWork";
            this.btnContinuePendingWork.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this.btnContinuePendingWork.Size = new System.Drawing.Size(518, 41);
            this.btnContinuePendingWork.TabIndex = 6;
            this.btnContinuePendingWork.Text = "Continue Pending Work";
            this.btnContinuePendingWork.UseVisualStyleBackColor = false;
            this.btnContinuePendingWork.Click += new System.EventHandler(this.btnContinuePendingWork_Click);
            // 
            // btnBankELDoubleColumn
            // 
            this.btnBankELDoubleColumn.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnBankELDoubleColumn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBankELDoubleColumn.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnBankELDoubleColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBankELDoubleColumn.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnBankELDoubleColumn.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnBankELDoubleColumn.Location = new System.Drawing.Point(22, 91);
            this.btnBankELDoubleColumn.Name = "btnBankELDoubleColumn";
            this.btnBankELDoubleColumn.Padding = new System.Windows.Forms.Padding(11, 6, 11, 6);
            this.btnBankELDoubleColumn.Size = new System.Drawing.Size(253, 41);
            this.btnBankELDoubleColumn.TabIndex = 2;
            this.btnBankELDoubleColumn.Text = "Bank EL Double Column";
            this.btnBankELDoubleColumn.UseVisualStyleBackColor = false;
            this.btnBankELDoubleColumn.Click += new System.EventHandler(this.btnBankType_Click);
            // 
            // btnBankInstrument
            // 
            this.btnBankInstrument.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnBankInstrument.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBankInstrument.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnBankInstrument.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBankInstrument.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnBankInstrument.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnBankInstrument.Location = new System.Drawing.Point(22, 144);
            this.btnBankInstrument.Name = "btnBankInstrument";
            this.btnBankInstrument.Padding = new System.Windows.Forms.Padding(11, 6, 11, 6);
            this.btnBankInstrument.Size = new System.Drawing.Size(253, 41);
            this.btnBankInstrument.TabIndex = 4;
            this.btnBankInstrument.Text = "Bank Instrument";
            this.btnBankInstrument.UseVisualStyleBackColor = false;
            this.btnBankInstrument.Click += new System.EventHandler(this.btnBankType_Click);
            // 
            // btnBankAllocation
            // 
            this.btnBankAllocation.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnBankAllocation.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBankAllocation.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnBankAllocation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBankAllocation.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnBankAllocation.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnBankAllocation.Location = new System.Drawing.Point(287, 144);
            this.btnBankAllocation.Name = "btnBankAllocation";
            this.btnBankAllocation.Padding = new System.Windows.Forms.Padding(11, 6, 11, 6);
            this.btnBankAllocation.Size = new System.Drawing.Size(253, 41);
            this.btnBankAllocation.TabIndex = 5;
            this.btnBankAllocation.Text = "Bank Allocation";
            this.btnBankAllocation.UseVisualStyleBackColor = false;
            this.btnBankAllocation.Click += new System.EventHandler(this.btnBankType_Click);
            // 
            // btnBankSingleColumn
            // 
            this.btnBankSingleColumn.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnBankSingleColumn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBankSingleColumn.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnBankSingleColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBankSingleColumn.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnBankSingleColumn.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnBankSingleColumn.Location = new System.Drawing.Point(287, 38);
            this.btnBankSingleColumn.Name = "btnBankSingleColumn";
            this.btnBankSingleColumn.Padding = new System.Windows.Forms.Padding(11, 6, 11, 6);
            this.btnBankSingleColumn.Size = new System.Drawing.Size(253, 41);
            this.btnBankSingleColumn.TabIndex = 1;
            this.btnBankSingleColumn.Text = "Bank Single Column";
            this.btnBankSingleColumn.UseVisualStyleBackColor = false;
            this.btnBankSingleColumn.Click += new System.EventHandler(this.btnBankType_Click);
            // 
            // btnBankDoubleColumn
            // 
            this.btnBankDoubleColumn.BackColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnBankDoubleColumn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBankDoubleColumn.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnBankDoubleColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBankDoubleColumn.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnBankDoubleColumn.ForeColor = System.Drawing.Color.White;
            this.btnBankDoubleColumn.Location = new System.Drawing.Point(22, 38);
            this.btnBankDoubleColumn.Name = "btnBankDoubleColumn";
            this.btnBankDoubleColumn.Padding = new System.Windows.Forms.Padding(11, 6, 11, 6);
            this.btnBankDoubleColumn.Size = new System.Drawing.Size(253, 41);
            this.btnBankDoubleColumn.TabIndex = 0;
            this.btnBankDoubleColumn.Text = "Bank Double Column";
            this.btnBankDoubleColumn.UseVisualStyleBackColor = false;
            this.btnBankDoubleColumn.Click += new System.EventHandler(this.btnBankType_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblDescription.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblDescription.Location = new System.Drawing.Point(18, 283);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(562, 52);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = resources.GetString("lblDescription.Text");
            // 
            // btnHelp
            // 
            this.btnHelp.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnHelp.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(158, 158, 158);
            this.btnHelp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(222, 226, 230);
            this.btnHelp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(233, 236, 239);
            this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelp.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnHelp.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.btnHelp.Image = global::ExcelToTally.Properties.Resources.icons8_help_20;
            this.btnHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHelp.Location = new System.Drawing.Point(508, 11);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.btnHelp.Size = new System.Drawing.Size(100, 28);
            this.btnHelp.TabIndex = 11;
            this.btnHelp.Text = "Need Help";
            this.btnHelp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnHelp.UseVisualStyleBackColor = false;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // frmBankOperations
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(240, 248, 255);
            this.ClientSize = new System.Drawing.Size(620, 492);
            this.Controls.Add(this.panelCard);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lblSubHeading);
            this.Controls.Add(this.lblMainHeading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBankOperations";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Bank Operations";
            this.Load += new System.EventHandler(this.FormLoad);
            this.panelCard.ResumeLayout(false);
            this.groupBoxBankTypes.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblMainHeading;
        private System.Windows.Forms.Label lblSubHeading;
        private System.Windows.Forms.Panel panelCard;
        private System.Windows.Forms.Button btnHelp;
        private PrimaryButton btnOpenTemplate;
        private System.Windows.Forms.GroupBox groupBoxBankTypes;
        private System.Windows.Forms.Button btnBankELSingleColumn;
        private System.Windows.Forms.Button btnBankELDoubleColumn;
        private System.Windows.Forms.Button btnBankInstrument;
        private System.Windows.Forms.Button btnBankAllocation;
        private System.Windows.Forms.Button btnBankSingleColumn;
        private System.Windows.Forms.Button btnBankDoubleColumn;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Button btnAddToQuickActions;
        private System.Windows.Forms.Button btnContinuePendingWork;

        #endregion
    }
}
