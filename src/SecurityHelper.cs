using System;
using System.Diagnostics;
using System.Net;
using System.Security.Principal;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// TLS for outgoing requests, and administrator rights for files that need them.
    /// </summary>
    public static class SecurityHelper
    {
        public static void ConfigureTLS()
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
        }

        public static bool IsUserAdministrator()
        {
            try
            {
                using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                    return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to check administrator rights", LogLevel.Warning);
                return false;
            }
        }

        /// <summary>
        /// Offers to restart the program as administrator so that it can <paramref name="action"/>;
        /// the current instance exits when the user agrees.
        /// </summary>
        public static void PromptAndRelaunchAsAdmin(string action)
        {
            if (IsUserAdministrator())
                return;
            if (DialogService.ShowQuestion($"Administrator rights are needed to {action}.\n\nRestart the program as administrator?") != DialogResult.Yes)
                return;
            try
            {
                Process.Start(new ProcessStartInfo(Application.ExecutablePath) { UseShellExecute = true, Verb = "runas" });
                Application.Exit();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to restart as administrator");
            }
        }
    }
}
