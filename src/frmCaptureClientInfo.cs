using System;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Takes the customer's name and mobile number when the add-computer page cannot be opened,
    /// and passes them to the lead service so that support can add the computer.
    /// </summary>
    public partial class frmCaptureClientInfo : BaseForm
    {
        private readonly string _clientCode;

        /// <param name="clientCode">The customer code the request is for; empty when unknown.</param>
        public frmCaptureClientInfo(string clientCode)
        {
            InitializeComponent();
            _clientCode = clientCode ?? string.Empty;
        }

        private void frmCaptureClientInfo_Load(object sender, EventArgs e)
        {
            Icon = Properties.Resources.icon;
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtName.Text))
            {
                lblError.Text = "Please enter your name.";
                return;
            }
            if (txtMobileNo.Text.Trim().Length != 10)
            {
                lblError.Text = "Please enter your 10-digit mobile number.";
                return;
            }

            try
            {
                Cursor = Cursors.WaitCursor;
                var name = string.IsNullOrEmpty(_clientCode) ? txtName.Text.Trim() : txtName.Text.Trim() + " (" + _clientCode + ")";
                new WebClientManager().NewLead(name, txtMobileNo.Text.Trim(), CompanyFileManager.Read());
                DialogService.ShowInfo("Thank you. Our team will call you to add this computer to your subscription.");
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
