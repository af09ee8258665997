using System;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// The "Would you like to buy it now?" prompt, written once and used wherever
    /// a user is turned away for a feature they do not have.
    ///
    /// The purchase link comes from the V2 server, so only a V2-licensed machine
    /// gets one; everyone else is sent to the upgrade page.
    /// </summary>
    public static class FeaturePurchasePrompt
    {
        /// <summary>
        /// These ids are sent to the server as featureId when asking for a purchase link.
        /// </summary>
        public const int INVENTORY_FEATURE_ID = 904;
        public const int SMART_IMPORT_FEATURE_ID = 504;

        public static bool CanOffer
        {
            get
            {
                return LicenseV2Manager.IsActive;
            }
        }

        public static void Offer(int featureId, string reason)
        {
            string message = reason + Environment.NewLine
                + Environment.NewLine
                + "Would you like to buy it now?";

            // Nothing is fetched unless the user answers Yes.
            if (DialogService.ShowQuestion(message) != DialogResult.Yes)
            {
                return;
            }

            // Offer does not check CanOffer itself, so callers are expected to check it before
            // calling.
            OpenPurchaseLink(featureId);
        }

        public static void OpenPurchasePage(int featureId)
        {
            if (!CanOffer)
            {
                OpenUpgradePage();
                return;
            }

            OpenPurchaseLink(featureId);
        }

        /*
         * The upgrade page on the old server, found by the client's GUID when it
         * is valid and by its client code otherwise.
         */
        public static void OpenUpgradePage()
        {
            // When the GUID is not valid, the client code is used instead.
            if (ValidationHelper.IsValidGuid(AppInfo.LicenseInfo.ClientGuid))
            {
                ProcessManager.StartProcess("https://app.talrero.com/Checkout/Upgrade?clientId=" + AppInfo.LicenseInfo.ClientGuid.ToString());
            }
            else
            {
                ProcessManager.StartProcess("https://app.talrero.com/Checkout/UpgradeByCode?code=" + AppInfo.LicenseInfo.ClientID);
            }
        }

        /// <summary>
        /// Fetches the link first and only opens it once it has one, showing a
        /// wait cursor while it looks.
        /// </summary>
        private static void OpenPurchaseLink(int featureId)
        {
            // The finally block restores the default cursor even if fetching the link throws.
            Cursor.Current = Cursors.WaitCursor;

            string link;
            try
            {
                link = LicenseV2Manager.CreatePurchaseLink(featureId);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // A null or empty link, such as one from a failed call, ends in a message instead of
            // opening the browser.
            if (string.IsNullOrEmpty(link))
            {
                DialogService.ShowInfo("We could not open the purchase page. Please check your internet connection and try again, or contact us.");
                return;
            }

            System.Diagnostics.Process.Start(link);
        }
    }
}
