/*
 * Shows one dialog for three password actions, chosen by the PasswordAction passed to the
 * constructor. The constructor hides the unneeded rows and relabels the text to match that action.
 * Clicking the confirm button validates the input, then either turns the lock off or stores the
 * new password through AppPasswordManager. On success it closes the dialog with DialogResult.OK;
 * on failure it shows the message and stays open.
 */
using System;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Add, change or remove the app-lock password.
    /// </summary>
    public partial class frmSetPassword : BaseForm
    {
        /// <summary>
        /// Set once in the constructor; decides which rows show, the wording, the validation steps
        /// and which manager call is made.
        /// </summary>
        private readonly PasswordAction _action;

        public frmSetPassword(PasswordAction passwordAction)
        {
            InitializeComponent();

            _action = passwordAction;
            // Must run after InitializeComponent, because it needs the controls to exist and it
            // overwrites the designer's default texts.
            ApplyActionToLayout();
        }

        // Setting a password has nothing to enter except the new one.
        private bool NeedsCurrentPassword => _action != PasswordAction.Set;

        // Disabling the lock has nothing to set.
        private bool NeedsNewPassword => _action != PasswordAction.Disable;

        private void ApplyActionToLayout()
        {
            // Hidden controls take no space in the top-down flow panel, and the form auto-sizes,
            // so the dialog shrinks around the rows still shown.
            ShowRow(lblCurrentPassword, txtCurrentPassword, NeedsCurrentPassword);
            ShowRow(lblNewPassword, txtNewPassword, NeedsNewPassword);
            ShowRow(lblConfirmPassword, txtConfirmPassword, NeedsNewPassword);

            Text = HeadingFor(_action);
            lblHeading.Text = HeadingFor(_action);
            lblSubHeading.Text = SubHeadingFor(_action);
            btnConfirm.Text = _action == PasswordAction.Disable ? "Turn off" : "Save";
        }

        private static void ShowRow(Label label, TextBox box, bool visible)
        {
            label.Visible = visible;
            box.Visible = visible;
        }

        private string HeadingFor(PasswordAction action)
        {
            switch (action)
            {
                case PasswordAction.Set:
                    return "Set password";
                case PasswordAction.Change:
                    return "Change password";
                // Covers Disable and any other value.
                default:
                    return "Turn off password";
            }
        }

        private string SubHeadingFor(PasswordAction action)
        {
            switch (action)
            {
                case PasswordAction.Set:
                    return "Anyone opening Excel To Tally will need this password.";
                case PasswordAction.Change:
                    return "Enter your current password, then choose a new one.";
                default:
                    return "Enter your current password to turn the lock off.";
            }
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            string problem = ValidationMessage();
            if (problem != null)
            {
                lblError.Text = problem;
                // Returning without setting DialogResult keeps the modal dialog open so the user
                // can correct the entry.
                return;
            }

            ApplyTheChange();

            DialogResult = DialogResult.OK;
        }

        /// <summary>What is wrong with what was typed, or null if all is well.</summary>
        private string ValidationMessage()
        {
            // The current password is checked first, so a wrong current password is reported even
            // if the new entries also fail.
            if (NeedsCurrentPassword && !AppPasswordManager.IsPasswordCorrect(txtCurrentPassword.Text))
                return "Current password is incorrect.";

            if (!NeedsNewPassword)
                return null;

            // "abc" (3 characters) is rejected and "abcd" passes; the designer caps each box at 64
            // characters.
            if (txtNewPassword.Text.Length < 4)
                return string.Format("Password must be at least {0} characters.", 4);

            if (txtNewPassword.Text != txtConfirmPassword.Text)
                return "The two passwords do not match.";

            return null;
        }

        private void ApplyTheChange()
        {
            // Change and Set both end in SetPassword with the new text.
            if (_action == PasswordAction.Disable)
                AppPasswordManager.DisableLock();
            else
                AppPasswordManager.SetPassword(txtNewPassword.Text);
        }
    }
}
