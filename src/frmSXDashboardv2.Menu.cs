/*
 * Handles the dashboard's menu items. Each click launches a helper executable (downloading it to a
 * fixed local folder if it is missing), opens a modal feedback or settings dialog, shows release
 * notes, or confirms and starts an update. All handlers except mnuWhatsNew_Click pass exceptions
 * to ErrorHandler.HandleError instead of letting them reach the UI thread. The form's Dispose
 * override is also here.
 */
using System;
using System.Net;
using System.IO;
using System.Web;
using System.Diagnostics;
using System.Net.Security;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Windows.Forms.VisualStyles;
using System.Drawing.Drawing2D;
using System.Dynamic;

namespace ExcelToTally
{
    public partial class frmSXDashboardv2 : BaseForm
    {
        /// <summary>
        /// Starts the local copy if it exists; otherwise downloads it to that same path and starts
        /// it only if the file is present afterwards.
        /// </summary>
        private void openUVQSMenuItem_Click(object sender, EventArgs e)
        {
			try
			{
                if (File.Exists("C:\\EXCEL_TALLY\\UltraViewerQS.exe"))
                {
                    Process.Start("C:\\EXCEL_TALLY\\UltraViewerQS.exe");
                }
                else
                {
                    Cursor.Current = Cursors.WaitCursor;
                    WebClient webClient = new WebClient();
                    // Sets the process-wide protocol to TLS 1.2 only, so later requests made
                    // anywhere in this process use it too.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    webClient.DownloadFile(new Uri("https://www.vendor.example/setup/UltraViewerQS.exe"), "C:\\EXCEL_TALLY\\UltraViewerQS.exe");
                    if (File.Exists("C:\\EXCEL_TALLY\\UltraViewerQS.exe"))
                    {
                        Process.Start("C:\\EXCEL_TALLY\\UltraViewerQS.exe");
                    }
                }
			}
			catch (Exception ex)
			{
				ErrorHandler.HandleError(ex, "");
                // After any failure, the file at the path is deleted so a partial download is not
                // launched on the next click. This also removes a complete copy if Process.Start
                // itself threw.
                if (File.Exists("C:\\EXCEL_TALLY\\UltraViewerQS.exe"))
                {
                    File.Delete("C:\\EXCEL_TALLY\\UltraViewerQS.exe");
                }
			}
			finally
			{
				// Resets the cursor on every path, including the one where the wait cursor was
				// never set.
				Cursor.Current = Cursors.Default;
			}
        }

		private void sendFeedbackMenuItem_Click(object sender, EventArgs e)
		{
            try
            {
                frmFeedback frm = new frmFeedback();
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
				ErrorHandler.HandleError(ex, "");
            }
		}

        /// <summary>
        /// Returns true only for Yes. Button2 (No) is the default, so pressing Enter declines.
        /// </summary>
        private bool ConfirmInstallNow()
        {
            return MessageBox.Show(
                "Check for updates and install the latest version now?" + Environment.NewLine + Environment.NewLine +
                "Excel To Tally will close during the update, and may ask for administrator permission to restart." + Environment.NewLine +
                "Please finish and save any pending work before continuing.",
                "Confirm Update",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

		private void mnuWhatsNew_Click(object sender, EventArgs e)
		{
            frmWhatsNew.ShowOnDemand(this);
		}

		private void mnuInstall_Click(object sender, EventArgs e)
		{
            try
            {
                // If a release is already known, its notes dialog asks for confirmation; otherwise
                // the generic prompt does. InstallUpdate runs only after a yes.
                if (AppInfo.AvailableRelease != null ? frmWhatsNew.ConfirmUpdate(this, AppInfo.AvailableRelease) : ConfirmInstallNow())
                    UpdateManager.InstallUpdate();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "");
            }
		}

        private void mnuSettings_Click(object sender, EventArgs e)
        {
            try
            {
                frmSettings frm = new frmSettings();
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
				ErrorHandler.HandleError(ex, "");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on explicit disposal, not when called from a
            // finalizer.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }

}
