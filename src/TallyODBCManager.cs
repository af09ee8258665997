/*
 * Sends an XML request by HTTP POST to the Tally server and port of the currently selected company
 * and returns the response text. SendRequest can save the request to a timestamped file, and stops
 * with an empty string when the company, server or port is missing. It then calls Connect, which
 * writes the body, reads the reply as UTF-8 and logs both, capped by TruncateForLog. Connect turns
 * a WebException into a TallyConnectionException typed by its status. SendRequest either logs that
 * failure and returns an empty string, or lets it propagate.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using ExcelToTally;

namespace ExcelToTally
{
    public class TallyODBCManager
    {
        /// <summary>
        /// Invoked, if set, only when no company, server or port is configured; failures during the
        /// HTTP call do not raise it.
        /// </summary>
        public static Action OnConnectionFailed { get; set; }

        /// <summary>
        /// Timeout is in milliseconds. With doNotThrowError true, any failure gives an empty
        /// string, which looks the same as an empty reply; with false, exceptions from Connect
        /// reach the caller.
        /// </summary>
        public static string SendRequest(string requestData, int timeout, bool doNotThrowError = true)
        {
            string fileName = "file_";
            string filePath;
            // The millisecond timestamp keeps successive dumps apart; two requests in the same
            // millisecond write to the same file.
            filePath = fileName + (DateTime.Now).ToString("yyyyMMdd_HHmmss_fff") + ".xml";
            // This runs before the company check, so the request is saved even when it is never
            // sent.
            if (AppInfo.LicenseInfo.Features.Contains(601))
            {
                File.WriteAllText(Path.Combine(Application.StartupPath, filePath), requestData);
            }

            Company? company = AppInfo.CurrentSelection.Company;
            // A missing server or port returns an empty string here even when doNotThrowError is
            // false.
            if (company == null || string.IsNullOrEmpty(company.TallyServer) || string.IsNullOrEmpty(company.TallyPort))
            {
                if (OnConnectionFailed != null)
                    OnConnectionFailed();

                return string.Empty;
            }

            string response;

            if (doNotThrowError)
            {
                try
                {
                    response = Connect(requestData, company.TallyServer!, company.TallyPort!, timeout);
                }
                catch (Exception ex)
                {
                    // This catches every exception type, not only TallyConnectionException, and
                    // logs it as a warning.
                    Logger.LogException(ex, $"Tally connection failed for '{company.TallyServer}:{company.TallyPort}'", LogLevel.Warning);
                    response = string.Empty;
                }
            }
            else
            {
                response = Connect(requestData, company.TallyServer!, company.TallyPort!, timeout);
            }
            return response;
        }

        private static string Connect(string requestData, string tallyOdbc, string tallyPort, int timeout = 5000)
        {
            // Plain HTTP to the host and port with no path, so the request goes to the server's
            // root.
            var url = $"http://{tallyOdbc}:{tallyPort}";
            TallyDiagnosticsManager.LogDebug($"HTTP Connect - Creating request to: {url}");
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.Method = "POST";
            httpWebRequest.Timeout = timeout;
            TallyDiagnosticsManager.LogDebug($"HTTP Connect - Method: POST, Timeout: {httpWebRequest.Timeout}ms");

            SecurityHelper.ConfigureTLS();
            TallyDiagnosticsManager.LogDebug($"HTTP Connect - Writing request data ({requestData.Length} chars)");
            TallyDiagnosticsManager.LogDebug("HTTP Connect - Request XML: " + TruncateForLog(requestData));

            try
            {
                HttpWebResponse httpResponse;
                string result;

                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write(requestData);
                    streamWriter.Close();
                }
                TallyDiagnosticsManager.LogDebug("HTTP Connect - Request sent, waiting for response...");

                // HttpWebRequest also throws WebException for an error HTTP status, so a 4xx or
                // 5xx reply is raised as an exception and never read.
                httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                TallyDiagnosticsManager.LogDebug($"HTTP Connect - Response received. StatusCode: {(int)httpResponse.StatusCode} {httpResponse.StatusDescription}");

                // The reply is decoded as UTF-8 whatever charset the server declares.
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream(), System.Text.Encoding.UTF8))
                {
                    result = streamReader.ReadToEnd();
                    httpResponse.Close();
                }

                TallyDiagnosticsManager.LogDebug($"HTTP Connect - Response read successfully ({result.Length} chars)");
                TallyDiagnosticsManager.LogDebug("HTTP Connect - Response XML: " + TruncateForLog(result));

                return result;
            }
            catch (WebException webEx)
            {
                // Convert WebException to more specific TallyConnectionException
                throw ConvertToTallyException(webEx, tallyOdbc, tallyPort, timeout);
            }
        }

        /// <summary>
        /// Keeps debug logs bounded: a 10000-char reply is logged as its first 4000 chars plus "...
        /// [truncated, 10000 chars total]".
        /// </summary>
        private static string TruncateForLog(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            if (value.Length <= 4000)
            {
                return value;
            }

            return value.Substring(0, 4000) + $"... [truncated, {value.Length} chars total]";
        }

        /// <summary>
        /// Converts WebException to TallyConnectionException with proper error categorization.
        /// Makes it possible to check specific error types in calling code.
        /// </summary>
        private static TallyConnectionException ConvertToTallyException(WebException webEx, string server, string port, int timeout)
        {
            var status = webEx.Status;

            switch (status)
            {
                case WebExceptionStatus.ConnectFailure:
                    return new TallyConnectionException(
                        TallyErrorType.ConnectionFailed,
                        $"Cannot connect to Tally at {server}:{port}. Check that Tally is running.",
                        webEx);

                case WebExceptionStatus.Timeout:
                    // Integer division truncates, so 5000 ms reads "5s", 1500 ms reads "1s" and
                    // anything under 1000 ms reads "0s".
                    int timeoutSeconds = timeout / 1000;
                    return new TallyConnectionException(
                        TallyErrorType.Timeout,
                        $"Request timed out after {timeoutSeconds}s. Tally may be busy processing a large dataset.",
                        webEx);

                case WebExceptionStatus.NameResolutionFailure:
                    return new TallyConnectionException(
                        TallyErrorType.InvalidAddress,
                        $"Invalid server address '{server}'. Check the server name.",
                        webEx);

                // HTTP error statuses (ProtocolError) and every other status end up here as
                // Unknown, with the WebException message kept.
                default:
                    return new TallyConnectionException(
                        TallyErrorType.Unknown,
                        $"Network error: {webEx.Message}",
                        webEx);
            }
        }
    }
}
