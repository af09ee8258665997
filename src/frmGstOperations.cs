/*
 * Shows a menu of GST tasks and opens each one as a modal dialog. The three operation handlers
 * restyle the buttons in groupBoxGstTypes, record the clicked button in ActiveButton and then open
 * their dialog. The "Add as Quick Action" handler turns ActiveButton into a label and passes it,
 * with the account type, to QuickActionHelper. The login buttons open their dialogs without
 * touching that state. Exceptions from opening dialogs go to ErrorHandler.
 */
using System;
using System.Windows.Forms;

namespace ExcelToTally
{
    public partial class frmGstOperations : BaseForm
    {
        /// <summary>
        /// Holds the operation button last clicked. It stays null until Load runs, and in that case
        /// GetSavedQuickActionName falls back to "GST Operations".
        /// </summary>
        private Button ActiveButton;

        public bool QuickActionAdded { get; set; } = false;

        public frmGstOperations()
        {
            InitializeComponent();
            // Must follow InitializeComponent so the controls already exist when the helper walks
            // the form.
            AccessibilityHelper.ApplyAccessibilityToForm(this);
        }

        private void frmGstOperations_Load(object sender, EventArgs e)
        {
            // Matches the designer, which draws btnGstr2bReconcile in the active blue. A quick
            // action added before any click is therefore named "GSTR 2B Reconcile".
            ActiveButton = btnGstr2bReconcile;
        }
       
        private void btnGstr2aImport_Click(object sender, EventArgs e)
        {
            try
            {
                // Resetting first leaves exactly one blue button in the group. Style and
                // ActiveButton are set before ShowDialog, so the selection stays even if the
                // dialog is cancelled.
                ResetButtonStates();
                SetActiveButtonStyle(btnGstr2aImport);
                ActiveButton = btnGstr2aImport;
                frmGstr2aImport frmGstr2aImport = new frmGstr2aImport();
                frmGstr2aImport.ShowDialog();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void btnGstr2bImport_Click(object sender, EventArgs e)
        {
            try
            {
                ResetButtonStates();
                SetActiveButtonStyle(btnGstr2bImport);
                ActiveButton = btnGstr2bImport;
                frmGstr2a2bImport frmGstr2a2bImport = new frmGstr2a2bImport();
                frmGstr2a2bImport.ShowDialog();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void btnGstr2bReconcile_Click(object sender, EventArgs e)
        {
            try
            {
                ResetButtonStates();
                SetActiveButtonStyle(btnGstr2bReconcile);
                ActiveButton = btnGstr2bReconcile;
                frmGstr2bReconcile frmGSTR2BReconcile = new frmGstr2bReconcile();
                frmGSTR2BReconcile.ShowDialog();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void ResetButtonStates()
        {
            var color = System.Drawing.Color.FromArgb(248, 249, 250);
            var textColor = System.Drawing.Color.FromArgb(52, 58, 64);
            var normalBorder = System.Drawing.Color.FromArgb(221, 221, 221);

            // Visits only the group box's direct children, so the login, help and quick action
            // buttons keep their own colours. The colours are the designer's unselected defaults.
            foreach (Control control in groupBoxGstTypes.Controls)
            {
                if (control is Button button)
                {
                    button.BackColor = color;
                    button.ForeColor = textColor;
                    button.FlatAppearance.BorderColor = normalBorder;
                }
            }
        }

        private void SetActiveButtonStyle(Button button)
        {
            // The same blue the designer gives btnGstr2bReconcile at startup, so a restyled button
            // looks like the initial selection.
            button.BackColor = System.Drawing.Color.FromArgb(33, 150, 243);
            button.ForeColor = System.Drawing.Color.White;
            button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(33, 150, 243);
        }

        private void btnNeedHelp_Click(object sender, EventArgs e)
        {
            try
            {
                AccountType accountType = GetAccountType();
                frmVideoTutorials frmVideoTutorials = new frmVideoTutorials(TutorialTopicMapper.GetDynamicTutorialTopic(this.GetType().Name, accountType));
                frmVideoTutorials.ShowDialog();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private string GetSavedQuickActionName()
        {
            // Compares references against the three fields. Any other value, including null, gets
            // the generic name.
            if (ActiveButton == btnGstr2bReconcile)
            {
                return "GSTR 2B Reconcile";
            }
            else if (ActiveButton == btnGstr2aImport)
            {
                return "GSTR 2A Import";
            }
            else if (ActiveButton == btnGstr2bImport)
            {
                return "GSTR 2B Import";
            }

            return "GST Operations";
        }

        private AccountType GetAccountType()
        {
            // Returns the same value for every selection, so the help topic and the quick action's
            // account type do not vary with ActiveButton.
            return AccountType.GstR2bImport;
        }

         private void btnAddToQuickActions_Click(object sender, EventArgs e)
         {
            string quickActionName = GetSavedQuickActionName();
            AccountType accountType = GetAccountType();
            QuickActionHelper.HandleAddToQuickActions(quickActionName, accountType, this);
        }

        private void btnManageGSTLogins_Click(object sender, EventArgs e)
        {
            try
            {
                // The login dialogs leave ActiveButton and the button styling unchanged, so a
                // saved quick action still names the last GST operation.
                frmManageGSTLogin frmManageGSTLogin = new frmManageGSTLogin();
                frmManageGSTLogin.ShowDialog();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void btnLoginToGSTPortal_Click(object sender, EventArgs e)
        {
            try
            {
                frmGSTLogin frmGSTLogin = new frmGSTLogin();
                frmGSTLogin.ShowDialog();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }
    }
}
