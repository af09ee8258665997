/*
 * Collects free-text feedback and an optional reply address, then emails them through SMTP with
 * SSL on a worker thread so the dialog stays responsive. The Send click handler checks the text,
 * locks the inputs with SetSending, builds the message body, awaits Send, and then either thanks
 * the user and closes or writes the failure into the status label. SetSending(true) and
 * SetSending(false) bracket every send attempt.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Sends the user's feedback by email to the feedback addresses in AppConstants.
    /// </summary>
    public partial class frmFeedback : BaseForm
    {
        public frmFeedback()
        {
            InitializeComponent();
        }

        private void frmFeedback_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = Properties.Resources.icon;
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// The method is async void, so every exception is caught here. The finally block checks
        /// IsDisposed because the success path has already called Close before it runs.
        /// </summary>
        private async void btnSend_Click(object sender, EventArgs e)
        {
            // Text that is only whitespace counts as empty, and nothing is sent.
            if (string.IsNullOrWhiteSpace(txtFeedback.Text))
            {
                lblStatus.Text = "Please write your feedback first.";
                txtFeedback.Focus();
                return;
            }

            SetSending(true);
            try
            {
                // The body is built on the UI thread before Task.Run, so the worker never reads
                // controls. The reply line is included even when the email box is blank.
                string body = txtFeedback.Text.Trim() + Environment.NewLine + Environment.NewLine
                    + "Reply to: " + txtEmail.Text.Trim() + Environment.NewLine
                    + "Version: " + Application.ProductVersion;
                // The blocking SmtpClient.Send runs off the UI thread. The await resumes on the UI
                // thread, so the controls touched afterwards are safe to use.
                await Task.Run(() => Send(body));
                DialogService.ShowInfo("Thank you, your feedback was sent.");
                Close();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Unable to send feedback", LogLevel.Warning);
                lblStatus.Text = "Unable to send your feedback. Please check your internet connection and try again.";
            }
            finally
            {
                if (!IsDisposed)
                {
                    SetSending(false);
                }
            }
        }

        /// <summary>
        /// Touches no controls. Any SMTP or address failure is thrown back to btnSend_Click, which
        /// shows it in the status label.
        /// </summary>
        private static void Send(string body)
        {
            using (var message = new MailMessage())
            using (var client = new SmtpClient(AppConstants.FEEDBACK_EMAIL_SMTP_HOST, AppConstants.FEEDBACK_EMAIL_SMTP_PORT))
            {
                message.From = new MailAddress(AppConstants.FEEDBACK_EMAIL_FROM_ADDRESS, AppConstants.FEEDBACK_EMAIL_FROM_NAME);
                message.To.Add(AppConstants.FEEDBACK_EMAIL_TO_1);
                message.To.Add(AppConstants.FEEDBACK_EMAIL_TO_2);
                message.Subject = "Feedback from Excel To Tally";
                message.Body = body;
                client.EnableSsl = true;
                client.Credentials = new NetworkCredential(AppConstants.FEEDBACK_EMAIL_USERNAME, AppConstants.FEEDBACK_EMAIL_PASSWORD);
                client.Send(message);
            }
        }

        /// <summary>
        /// Disabling the inputs prevents double submission. The status is cleared only when sending
        /// starts, so an error message stays visible after the reset.
        /// </summary>
        private void SetSending(bool sending)
        {
            btnSend.Enabled = !sending;
            btnSend.Text = sending ? "Sending…" : "Send";
            txtFeedback.Enabled = !sending;
            txtEmail.Enabled = !sending;
            if (sending)
            {
                lblStatus.Text = string.Empty;
            }
        }
    }
}
