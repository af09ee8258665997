/*
 * Activates and renews the application's license. Keys recognised by LicenseV2Manager go through
 * its activate path, with an optional transfer from another PC; any other key is treated as an
 * older three-part key that is checked with the web service, registered for this machine via
 * Movement, and stored through SetLicenseInfo. Both paths end with ValidationManager.Validate to
 * decide whether activation succeeded. CheckRenewal reuses the same Movement and SetLicenseInfo
 * steps for an existing client ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class LicenseKeyActivation
    {
        #region Activate License

        public static void Activate(string passwordKey)
        {
            if (LicenseV2Manager.IsLicenseKey(passwordKey))
            {
                ActivateV2(passwordKey);
                return;
            }

            // Older keys have exactly three dash-separated parts: email, phone and an encrypted
            // password; any other count is rejected before any network call.
            string[] keySplitter = passwordKey.Split('-');

            if (keySplitter.Length != 3)
            {
                DialogService.ShowInfo("The activation key you entered doesn't look right. Please check it and try again.");
                return;
            }

            string email = keySplitter[0];
            string decryptedPassword = SecurityEngine.Decrypt(keySplitter[2], true);
            if (decryptedPassword != null)
            {
                // If the decrypted text contains a dash, only its second segment is kept, e.g.
                // "x-y-z" becomes "y"; text without a dash is used as is.
                var splitValue = decryptedPassword.Split('-');
                if (splitValue.Length > 1)
                {
                    decryptedPassword = splitValue[1];
                }
            }
            string phone = keySplitter[1];

            var webClientManager = new WebClientManager();

            bool isValid = webClientManager.ValidateUser(email, decryptedPassword, phone);

            if (isValid)
            {
                // A fresh client key is generated and sent with Movement; the same key is then
                // stored as RawKey in SetLicenseInfo.
                string clientKey = KeyGen.Get();

                Result result = webClientManager.Movement(keySplitter[0], clientKey, string.Empty);

                if (result.IsValid)
                {
                    ClientModel client = result.Data as ClientModel;

                    SetLicenseInfo(client, clientKey, keySplitter[0]);

                    // Validation runs after SetLicenseInfo has stored the new values, so it checks
                    // the newly activated license.
                    ValidationManager.Validate();

                    if (ValidationManager.IsValid)
                    {
                        new frmLicenseActivationSuccess().ShowDialog();
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(ValidationManager.InvalidMessage))
                        {
                            DialogService.ShowInfo("We couldn't verify your subscription on this computer. The application will now close. Please contact support for help.");
                        }
                        else
                        {
                            DialogService.ShowInfo(ValidationManager.InvalidMessage);
                        }
                        // On this older path a failed validation closes the application; the V2
                        // path below only shows the message.
                        Application.Exit();
                    }
                }
                else
                {
                    DialogService.ShowInfo(result.Message);
                }
            }
            else
            {
                DialogService.ShowInfo("The details you entered don't match our records. Please check and try again.");
            }
        }

        private static void ActivateV2(string licenseKey)
        {
            var response = LicenseV2Manager.Activate(licenseKey);

            // Only a key bound to another PC leads to a transfer prompt; the transfer's response
            // then replaces the original for the checks below.
            if (response.Code == LicenseV2Codes.BoundElsewhere)
            {
                response = AskToTransfer(licenseKey, response);
            }

            // A failure with an empty message returns without any dialog.
            if (!response.IsOk)
            {
                if (!string.IsNullOrEmpty(response.Message))
                {
                    DialogService.ShowInfo(response.Message);
                }
                return;
            }

            ValidationManager.Validate();

            if (ValidationManager.IsValid)
            {
                new frmLicenseActivationSuccess().ShowDialog();
            }
            else
            {
                DialogService.ShowInfo(string.IsNullOrEmpty(ValidationManager.InvalidMessage)
                    ? "We couldn't verify your subscription on this computer. Please contact support for help."
                    : ValidationManager.InvalidMessage);
            }
        }

        private static LicenseV2Response AskToTransfer(string licenseKey, LicenseV2Response response)
        {
            string question = "This license is registered to another PC." + Environment.NewLine + Environment.NewLine +
                "Move it to this PC? The other PC will stop working. You have used " + response.TransfersUsed +
                " of " + response.TransfersAllowed + " PC transfers allowed this year.";

            // Declining returns a fresh response holding only the BoundElsewhere code, so no
            // transfer request is made.
            if (DialogService.ShowQuestion(question) != DialogResult.Yes)
            {
                return new LicenseV2Response { Code = LicenseV2Codes.BoundElsewhere };
            }

            return LicenseV2Manager.Transfer(licenseKey);
        }

        #endregion

        #region Check Renewal

        public static bool CheckRenewal(string clientID)
        {
            var webClientManager = new WebClientManager();

            ClientModel clientModel = webClientManager.GetCustomer(clientID);

            // Renewal needs both a known customer and a successful Movement with a new client key;
            // either failing returns false and leaves the stored license info unchanged.
            if (clientModel != null)
            {
                string clientKey = KeyGen.Get();

                var result = webClientManager.Movement(clientID, clientKey, string.Empty);

                if (result.IsValid)
                {
                    SetLicenseInfo(clientModel, clientKey, clientID);

                    return true;
                }
            }

            return false;
        }

        #endregion

        #region Internal

        private static void SetLicenseInfo(ClientModel client, string clientKey, string clientId)
        {
            AppInfo.LicenseInfo.ClientID = clientId;

            AppInfo.LicenseInfo.LastStartDate = DateHelper.GetDateAsString(DateTime.Now);

            // An activation date falling on DateTime.MinValue's day is treated as unset and
            // replaced with the current time.
            if (client.Renewal.ActivatedOn.Date == DateTime.MinValue.Date)
            {
                client.Renewal.ActivatedOn = DateTime.Now;
            }

            AppInfo.LicenseInfo.StartDate = DateHelper.GetDateAsString(client.Renewal.ActivatedOn);
            AppInfo.LicenseInfo.ExpiryDate = DateHelper.GetDateAsString(client.Renewal.ExpiresOn);
            AppInfo.LicenseInfo.ClientName = client.FirmName;
            // Days remaining are rounded to the nearest whole day, halves to even, e.g. 29.6 days
            // gives 30; an expired license gives a negative count.
            AppInfo.LicenseInfo.BalanceDays = Convert.ToInt32((client.Renewal.ExpiresOn - DateTime.Now).TotalDays);
            AppInfo.LicenseInfo.Features = ToFeatures(client.FeatureString);
            AppInfo.LicenseInfo.RawKey = clientKey;
            AppInfo.LicenseInfo.ClientGuid = client.ClientID;
            AppInfo.LicenseInfo.ClientPCGuid = client.ClientPC.ClientPCID;
            AppInfo.LicenseInfo.Package = client.Package;

            SmartImportQuota.CopyFromServer(AppInfo.LicenseInfo, client);

            // The product key is written last, after every field and the import quota have been
            // set.
            ValidationManager.WritePaidProductKey();
        }

        private static List<int> ToFeatures(string featureString)
        {
            if (!string.IsNullOrEmpty(featureString))
            {
                // Empty entries become 0, e.g. "1,,3" gives 1, 0, 3; every other entry is parsed
                // with int.Parse.
                return Array.ConvertAll(featureString.Split(','), s => string.IsNullOrEmpty(s) ? 0 : int.Parse(s)).ToList();
            }

            return new List<int> { };
        }

        #endregion
    }
}
