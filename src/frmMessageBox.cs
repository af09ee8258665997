/*
 * Shows a title, a red one-line message and a read-only, scrollable description, and reports the
 * user's choice as DialogResult Yes or No when shown modally. The longer constructor also relabels
 * the two buttons, and the Copy button puts the description text on the clipboard.
 */
using System;
using System.Windows.Forms;
using ExcelToTally.Properties;

namespace ExcelToTally
{
    public partial class frmMessageBox : BaseForm
    {
        public frmMessageBox(string title, string message, string description)
        {
            InitializeComponent();

            Text = title;
            lblMessage.Text = message;
            txtDescription.Text = description;
        }

        public frmMessageBox(string title, string message, string description, string yesButtonTitle, string noButtonTitle)
        {
            InitializeComponent();

            Text = title;
            lblMessage.Text = message;
            txtDescription.Text = description;
            btnYes.Text = yesButtonTitle;
            btnNo.Text = noButtonTitle;
        }

        public string YesButtonTitle { get; set; }

        public string NoButtonTitle { get; set; }

        protected override bool CloseOnEscape => false;

        private void frmMessageBox_Load(object sender, EventArgs e)
        {
            Icon = Resources.icon;
            // Clears any selection so the read-only description does not open with its text
            // highlighted.
            txtDescription.SelectionLength = 0;
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText throws on a null or empty string, so an empty description is
            // skipped.
            if (string.IsNullOrEmpty(txtDescription.Text)) return;
            Clipboard.SetText(txtDescription.Text);
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modally shown form closes it.
            DialogResult = DialogResult.Yes;
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
        }
    }
}
