using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Client of the customer and lead service at AppConstants.BASE_API_URL: key and user checks,
    /// key movement, customer lookup, Smart Import usage, trial leads and their text messages.
    /// A call that gets no good answer (no network, a timeout, an error status) refuses: the
    /// checks return false or null, Movement an invalid Result, and the message calls throw.
    /// </summary>
    public class WebClientManager
    {
        private static readonly TimeSpan DefaultTimeout = TimeSpan.FromSeconds(8);

        /// <summary>
        /// The lead service also sends the trial's text messages.
        /// </summary>
        private const string URL_SEND_OTP = AppConstants.URL_NEW_LEAD + "SendOtp";
        private const string URL_SEND_LEAD_SMS = AppConstants.URL_NEW_LEAD + "SendSms";

        /// <summary>
        /// True when the service holds this machine key for the customer.
        /// </summary>
        public bool ValidateKey(string rawKey, string clientId)
        {
            var answer = Get(string.Format(AppConstants.URL_VALIDATE_KEY, AppConstants.API_KEY, Escape(rawKey), Escape(clientId),
                Escape(Application.ProductVersion)), DefaultTimeout);
            return ReadBool(answer);
        }

        /// <summary>
        /// True when the service knows the customer code with this user name and password.
        /// </summary>
        public bool ValidateUser(string code, string password, string userName)
        {
            var answer = Get(string.Format(AppConstants.URL_VALIDATE_USER, AppConstants.API_KEY, Escape(code), Escape(userName),
                Escape(password)), DefaultTimeout);
            return ReadBool(answer);
        }

        /// <summary>
        /// Moves the customer's licence to the given machine key; Data holds the customer
        /// (ClientModel) when the service accepts.
        /// </summary>
        public Result Movement(string code, string rawKey, string reason)
        {
            var answer = Get(string.Format(AppConstants.URL_MOVEMENT, AppConstants.API_KEY, Escape(code), Escape(rawKey), Escape(reason)),
                DefaultTimeout);
            var result = Deserialize<Result>(answer);
            if (result == null)
            {
                return new Result { IsValid = false, Message = "We couldn't reach the licence server. Please check your internet connection and try again." };
            }
            if (result.Data != null)
            {
                result.Data = new JavaScriptSerializer().ConvertToType<ClientModel>(result.Data);
            }
            return result;
        }

        public ClientModel GetCustomer(string clientId)
        {
            return GetCustomer(clientId, DefaultTimeout);
        }

        /// <summary>
        /// The customer with its plan and Smart Import allowance, or null.
        /// </summary>
        public ClientModel GetCustomer(string clientId, TimeSpan timeout)
        {
            return Deserialize<ClientModel>(Get(string.Format(AppConstants.URL_GET_CUSTOMER, AppConstants.API_KEY, Escape(clientId)), timeout));
        }

        /// <summary>
        /// Reports Smart Import uses; the answer is the customer with the updated allowance, or
        /// null.
        /// </summary>
        public ClientModel RecordSmartImportUsage(string clientId, List<SmartImportUsageEntry> usages, TimeSpan timeout)
        {
            var answer = Post(string.Format(AppConstants.URL_SMART_IMPORT_USAGE, AppConstants.API_KEY, Escape(clientId)), usages, timeout);
            return Deserialize<ClientModel>(answer);
        }

        /// <summary>
        /// Texts the trial OTP to the mobile number.
        /// </summary>
        public void SendOTPSms(string name, string mobileNo, string otp)
        {
            Send(URL_SEND_OTP, new { Name = name, ContactNo = mobileNo, Otp = otp },
                "We couldn't send the OTP. Please check your internet connection and try again.");
        }

        /// <summary>
        /// Texts the new trial user a welcome with the support contacts.
        /// </summary>
        public void SendLeadSms(string name, string mobileNo, string state)
        {
            Send(URL_SEND_LEAD_SMS, new { Name = name, ContactNo = mobileNo, State = state },
                "We couldn't register your trial. Please check your internet connection and try again.");
        }

        /// <summary>
        /// Registers the trial user as a lead.
        /// </summary>
        public void NewLead(string name, string mobileNo, string state)
        {
            Send(AppConstants.URL_NEW_LEAD, new { Name = name, ContactNo = mobileNo, State = state },
                "We couldn't register your trial. Please check your internet connection and try again.");
        }

        private static void Send(string path, object body, string failure)
        {
            if (Post(path, body, DefaultTimeout) == null)
            {
                throw new InvalidOperationException(failure);
            }
        }

        private static string Escape(string value)
        {
            return Uri.EscapeDataString(value ?? string.Empty);
        }

        private static bool ReadBool(string answer)
        {
            bool value;
            return answer != null && bool.TryParse(answer.Trim().Trim('"'), out value) && value;
        }

        private static T Deserialize<T>(string answer) where T : class
        {
            if (string.IsNullOrWhiteSpace(answer))
            {
                return null;
            }
            try
            {
                return new JavaScriptSerializer().Deserialize<T>(answer);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "The customer service sent an answer that could not be read", LogLevel.Warning);
                return null;
            }
        }

        private static string Get(string path, TimeSpan timeout)
        {
            return Call(client => client.GetAsync(AppConstants.BASE_API_URL + "/" + path), timeout, path);
        }

        private static string Post(string path, object body, TimeSpan timeout)
        {
            var json = new JavaScriptSerializer().Serialize(body);
            return Call(client => client.PostAsync(AppConstants.BASE_API_URL + "/" + path,
                new StringContent(json, Encoding.UTF8, "application/json")), timeout, path);
        }

        /// <summary>
        /// The body of a 2xx answer, or null. Runs off the caller's thread so that waiting cannot
        /// deadlock on the Windows Forms synchronization context.
        /// </summary>
        private static string Call(Func<HttpClient, Task<HttpResponseMessage>> send, TimeSpan timeout, string path)
        {
            try
            {
                return Task.Run(async () =>
                {
                    using (var client = new HttpClient { Timeout = timeout })
                    using (var response = await send(client).ConfigureAwait(false))
                    {
                        return response.IsSuccessStatusCode
                            ? await response.Content.ReadAsStringAsync().ConfigureAwait(false)
                            : null;
                    }
                }).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "The customer service could not be reached: " + path.Split('?')[0], LogLevel.Warning);
                return null;
            }
        }
    }
}
