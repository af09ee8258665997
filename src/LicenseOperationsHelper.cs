/*
 * Opens the page for adding a PC to a license, choosing the link from the client's GUID or code.
 * LaunchAddPc and IsAddPcAvailable apply the same gate: the license is valid, license info is
 * loaded and the application runs in paid mode.
 */
using System;
using System.Windows.Forms;

namespace ExcelToTally
{
	public static class LicenseOperationsHelper
    {
        #region . Add PC Operations

        public static bool LaunchAddPc()
        {
            try
            {
                bool isValidLicense = ValidationManager.IsValid && AppInfo.LicenseInfo != null;
                bool isPaidLicense = ValidationManager.ApplicationMode == LicenseType.PaidLicense;

                if (isValidLicense && isPaidLicense)
                {
                    string url = GetAddPcUrl();
                    if (!string.IsNullOrEmpty(url))
                    {
                        ProcessManager.StartProcess(url);
                        return true;
                    }
				}
                else
                {
					DialogService.ShowInfo("This option is available only for an active paid subscription. Please activate your subscription first.");
				}
				// This line is also reached when the URL is empty, so false covers both the
				// blocked case and the no-URL case. Only the blocked case shows a message.
				return false;
            }
            catch (Exception ex)
            {
                // If anything above throws, the client info form is shown instead and the call
                // counts as a success. Only when showing the form also fails is the first
                // exception passed to the error handler.
                try
                {
					// Fallback - show the client info form
					frmCaptureClientInfo frmCaCF = new frmCaptureClientInfo("");
					frmCaCF.ShowDialog();
					return true;
                }
                catch
                {
					ErrorHandler.HandleError(ex, string.Empty, ErrorType.None);
					return false;
				}
            }
        }

        public static string GetAddPcUrl()
        {
            if (AppInfo.LicenseInfo == null)
                return string.Empty;

            // The GUID-based link is used when ClientGuid passes the GUID check; otherwise the
            // code-based link is built from ClientID.
            if (ValidationHelper.IsValidGuid(AppInfo.LicenseInfo.ClientGuid))
                return $"https://app.licensing.example/Checkout/AddPc?clientId={AppInfo.LicenseInfo.ClientGuid.ToString()}";

            return $"https://app.licensing.example/Checkout/AddPcByCode?code={AppInfo.LicenseInfo.ClientID}";
        }

        public static bool IsAddPcAvailable()
        {
            bool isValidLicense = ValidationManager.IsValid && AppInfo.LicenseInfo != null;
            bool isPaidLicense = ValidationManager.ApplicationMode == LicenseType.PaidLicense;
            return isValidLicense && isPaidLicense;
        }

        #endregion
    }
}
