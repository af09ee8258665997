/*
 * Wraps the V2 licence server's JSON endpoints as blocking calls. Each public method packs its
 * arguments into an anonymous object and hands it, with an endpoint name, to Post. Post runs
 * PostAsync on the thread pool and waits; PostAsync serialises the body, posts it over HTTPS and
 * deserialises the reply into a LicenseV2Response. Transport errors, non-success statuses and
 * empty replies all become a response with Code "Network" through Unreachable, so callers get a
 * response object instead of an exception.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace ExcelToTally
{
    public static class LicenseV2Client
    {
        /// <summary>
        /// Runs once before the class is first used, and the |= adds TLS 1.2 to the process-wide
        /// protocol set while keeping those already enabled, so it affects every connection in the
        /// process.
        /// </summary>
        static LicenseV2Client()
        {
            // The client defaults of .NET 4.5.1 do not always offer TLS 1.2
            System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;
        }

        public static LicenseV2Response Activate(string licenseKey, string machineKey, string appVersion)
        {
            // The anonymous object's property names become the JSON field names, so renaming these
            // parameters changes what the server receives.
            return Post("activate", new
                {
                    licenseKey,
                    machineKey,
                    appVersion
                });
        }

        public static LicenseV2Response Transfer(string licenseKey, string machineKey, string appVersion)
        {
            return Post("transfer", new
                {
                    licenseKey,
                    machineKey,
                    appVersion
                });
        }

        public static LicenseV2Response Adopt(string clientCode, string clientPCId, string machineKey, string appVersion)
        {
            return Post("adopt", new
                {
                    clientCode,
                    clientPCId,
                    machineKey,
                    appVersion
                });
        }

        public static LicenseV2Response Refresh(string token, string machineKey, string appVersion)
        {
            return Post("refresh", new
                {
                    token,
                    machineKey,
                    appVersion
                });
        }

        public static LicenseV2Response RecordUsage(string token, string machineKey, string appVersion,
                                                    System.Collections.Generic.List<SmartImportUsageEntry> usages)
        {
            return Post("usage", new
                {
                    token,
                    machineKey,
                    appVersion,
                    usages
                });
        }

        public static LicenseV2Response PurchaseLink(string token, string machineKey, string appVersion, int featureId)
        {
            return Post("purchase-link", new
                {
                    token,
                    machineKey,
                    appVersion,
                    featureId
                });
        }

        /// <summary>
        /// Synchronous. The 8 second timeout keeps a machine without internet
        /// from hanging the app.
        /// </summary>
        private static LicenseV2Response Post(string endpoint, object body)
        {
            try
            {
                // Task.Run moves the work off the caller's thread, so GetResult does not block a
                // UI synchronisation context that the awaits would need.
                return Task.Run(() => PostAsync(endpoint, body)).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                // Exceptions such as the HttpClient timeout or a failed deserialisation end here
                // and become a Network response carrying the exception message.
                return Unreachable(ex.Message);
            }
        }

        private static async Task<LicenseV2Response> PostAsync(string endpoint, object body)
        {
            using (var client = new HttpClient())
            {
                client.Timeout = TimeSpan.FromSeconds(8);

                var json = new JavaScriptSerializer().Serialize(body);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync("https://v2api.talrero.com/api/v2/license/" + endpoint, content).ConfigureAwait(false);

                if (!response.IsSuccessStatusCode)
                {
                    // A refusal by status shares the Network code with a lost connection; the
                    // status number, for example 500, appears only in Message.
                    return Unreachable("The license server answered with status " + (int)response.StatusCode);
                }

                var answer = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                // A null result from deserialising is turned into a Network response, so this
                // method never returns null.
                return new JavaScriptSerializer().Deserialize<LicenseV2Response>(answer)
                    ?? Unreachable("The license server sent an empty answer");
            }
        }

        private static LicenseV2Response Unreachable(string reason)
        {
            return new LicenseV2Response
                {
                    Code = "Network",
                    Message = reason
                };
        }
    }
}
