/*
 * Sends JSON, file-upload and download requests to the extraction service and turns each response
 * into typed data or an exception. The public methods build a request through CreateRequest, which
 * adds a bearer token only when one is given. Each call then sends the request on its own new
 * HttpClient. Successful JSON bodies are unwrapped from a response envelope whose Success flag
 * must be true. Error bodies go through MessageFor, which tries these sources in order: the first
 * listed error, the envelope message, a model-state or "message" field, and then a fixed fallback
 * text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace ExcelToTally
{
    /// <summary>
    /// Thin wrapper over the extraction service's JSON API. Every call builds its own client and
    /// request, and every failure surfaces as DraviViaApiException or, for 401,
    /// DraviViaSessionExpiredException.
    /// </summary>
    public static class DraviViaHttp
    {
        public static async Task<T> GetAsync<T>(string route, string accessToken)
        {
            using (HttpRequestMessage request = CreateRequest(HttpMethod.Get, route, accessToken))
            {
                // The await sits inside the using block so that the request is not disposed before
                // the send finishes.
                return await SendAsync<T>(request);
            }
        }

        /// <summary>
        /// Without a token (sign-in, refresh and device sign-in) the request goes out with no
        /// Authorization header.
        /// </summary>
        public static async Task<T> PostAsync<T>(string route, object body, string accessToken = null)
        {
            using (HttpRequestMessage request = CreateRequest(HttpMethod.Post, route, accessToken))
            {
                request.Content = CreateJsonContent(body);
                return await SendAsync<T>(request);
            }
        }

        public static async Task<T> PostFileAsync<T>(string route, string filePath, string accessToken)
        {
            using (HttpRequestMessage request = CreateRequest(HttpMethod.Post, route, accessToken))
            using (MultipartFormDataContent content = new MultipartFormDataContent())
            {
                // The whole file is read into memory before the request goes out. A missing or
                // unreadable file throws here, and nothing is sent.
                ByteArrayContent fileContent = new ByteArrayContent(File.ReadAllBytes(filePath));
                fileContent.Headers.ContentType = new MediaTypeHeaderValue(ContentTypeFor(filePath));
                // The server receives the bytes under the form field "file", named by the file
                // name without its directory.
                content.Add(fileContent, "file", Path.GetFileName(filePath));
                request.Content = content;
                return await SendAsync<T>(request);
            }
        }

        public static async Task<DraviViaDownload> DownloadAsync(string route, string accessToken)
        {
            using (HttpRequestMessage request = CreateRequest(HttpMethod.Get, route, accessToken))
            using (HttpClient client = CreateClient())
            using (HttpResponseMessage response = await client.SendAsync(request))
            {
                if (!response.IsSuccessStatusCode)
                {
                    HttpStatusCode statusCode = response.StatusCode;
                    // The body is read as text before throwing so that the exception message and
                    // code can come from it. On success the body is read as raw bytes instead.
                    string erroredContent = await ReadContentAsync(response);
                    ThrowErrorResponse(statusCode, erroredContent);
                }

                // FileName is null when the response has no Content-Disposition header.
                return new DraviViaDownload
                {
                    Content = await response.Content.ReadAsByteArrayAsync(),
                    FileName = DisplayFileNameFor(response)
                };
            }
        }

        private static async Task<T> SendAsync<T>(HttpRequestMessage request)
        {
            using (HttpClient client = CreateClient())
            using (HttpResponseMessage response = await client.SendAsync(request))
            {
                // The body is read before the status check because both the error path and the
                // success path parse it.
                string content = await ReadContentAsync(response);
                if (!response.IsSuccessStatusCode)
                {
                    ThrowErrorResponse(response.StatusCode, content);
                }

                // A body that cannot be parsed yields null here, because DeserializeEnvelope logs
                // the error and swallows it.
                DraviViaApiResponse<T> envelope = DeserializeEnvelope<DraviViaApiResponse<T>>(content);
                if (envelope == null)
                {
                    throw new DraviViaApiException("Dravivia request failed. Please try again.");
                }

                // A 2xx response whose envelope reports failure still throws, with the message
                // taken from the same body.
                if (!envelope.Success)
                {
                    throw new DraviViaApiException(MessageFor(content));
                }

                return envelope.Data;
            }
        }

        private static string ContentTypeFor(string filePath)
        {
            // The extension is lower-cased so that ".PDF" matches. A path with no extension gets
            // an empty string and falls to the default.
            switch (Path.GetExtension(filePath).ToLowerInvariant())
            {
                case ".pdf":
                    return "application/pdf";
                case ".xlsx":
                    return "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                case ".xls":
                    return "application/vnd.ms-excel";
                case ".csv":
                    return "text/csv";
                default:
                    return "application/octet-stream";
            }
        }

        private static HttpClient CreateClient()
        {
            // This sets a process-wide setting, so it affects every connection in the process and
            // not only these clients.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // Each call gets a new client with a 180-second timeout. A slow upload or extraction
            // beyond that ends in a timeout exception rather than a response.
            return new HttpClient
            {
                Timeout = TimeSpan.FromSeconds(180.0)
            };
        }

        private static HttpRequestMessage CreateRequest(HttpMethod method, string route, string accessToken)
        {
            HttpRequestMessage httpRequestMessage = new HttpRequestMessage(method, BuildUrl(route));
            httpRequestMessage.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            if (!string.IsNullOrEmpty(accessToken))
            {
                httpRequestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
            }
            return httpRequestMessage;
        }

        private static string BuildUrl(string route)
        {
            // The route's leading slashes are trimmed so that "/jobs/1" and "jobs/1" both join the
            // base with exactly one slash.
            return "https://api.dravivia.com/api".TrimEnd('/') + "/" + route.TrimStart('/');
        }

        private static StringContent CreateJsonContent(object body)
        {
            // A null body is sent as an empty JSON object rather than an empty request body.
            string content = new JavaScriptSerializer().Serialize(body ?? new object());
            return new StringContent(content, Encoding.UTF8, "application/json");
        }

        private static async Task<string> ReadContentAsync(HttpResponseMessage response)
        {
            return response.Content == null ? string.Empty : await response.Content.ReadAsStringAsync();
        }

        private static string DisplayFileNameFor(HttpResponseMessage response)
        {
            // The null-conditionals cover a response with no content or no headers.
            ContentDispositionHeaderValue contentDisposition = response.Content?.Headers?.ContentDisposition;
            if (contentDisposition == null)
            {
                return null;
            }

            // The header value is often quoted, as in "\"report.xlsx\"", which becomes
            // report.xlsx.
            return contentDisposition.FileName?.Trim('"');
        }

        private static void ThrowErrorResponse(HttpStatusCode statusCode, string content)
        {
            string text = MessageFor(content);
            // A 401 maps to the session-expired exception and carries no error code. Every other
            // status carries the first error's code, which may be null.
            if (statusCode == HttpStatusCode.Unauthorized)
            {
                throw new DraviViaSessionExpiredException(text);
            }

            throw new DraviViaApiException(text, CodeFor(content));
        }

        private static string CodeFor(string content)
        {
            DraviViaApiError firstError = ErrorFor(content);
            return firstError?.Code;
        }

        private static DraviViaApiError ErrorFor(string content)
        {
            if (string.IsNullOrWhiteSpace(content))
            {
                return null;
            }

            // An unparseable body gives null, the same as a body with no errors.
            if (!(DeserializeEnvelope<DraviViaApiResponse<object>>(content) is DraviViaApiResponse<object> draviViaApiResponse))
            {
                return null;
            }

            if (draviViaApiResponse.Errors == null || draviViaApiResponse.Errors.Count == 0)
            {
                return null;
            }

            // Only the first error is used. Later errors in the list never reach the caller.
            return draviViaApiResponse.Errors[0];
        }

        private static string MessageFor(string content)
        {
            if (string.IsNullOrWhiteSpace(content))
            {
                return "Dravivia request failed. Please try again.";
            }

            DraviViaApiError draviViaApiError = ErrorFor(content);
            if (draviViaApiError != null && !string.IsNullOrWhiteSpace(draviViaApiError.Message))
            {
                return draviViaApiError.Message;
            }

            // The body is parsed again here, so a single MessageFor call may parse the same text
            // up to three times.
            if (DeserializeEnvelope<DraviViaApiResponse<object>>(content) is DraviViaApiResponse<object> draviViaApiResponse && !string.IsNullOrWhiteSpace(draviViaApiResponse.Message))
            {
                return draviViaApiResponse.Message;
            }

            string text = AspNetValidationMessageFor(content);
            if (!string.IsNullOrWhiteSpace(text))
            {
                return text;
            }

            return "Dravivia request failed. Please try again.";
        }

        private static string AspNetValidationMessageFor(string content)
        {
            // Covers bodies that are not shaped like the envelope, read as a plain JSON object.
            if (!(DeserializeEnvelope<Dictionary<string, object>>(content) is Dictionary<string, object> dictionary))
            {
                return null;
            }

            // When JavaScriptSerializer reads into object it turns nested JSON objects into
            // dictionaries and arrays into object[]. The first non-empty message array found
            // supplies its first entry.
            if (dictionary.TryGetValue("modelState", out var modelStateValue) && modelStateValue is Dictionary<string, object> modelState)
            {
                foreach (object messages in modelState.Values)
                {
                    if (messages is object[] array && array.Length != 0)
                    {
                        return Convert.ToString(array[0]);
                    }
                }
            }

            // The key lookup is case-sensitive, so only a lowercase "message" key matches.
            if (dictionary.TryGetValue("message", out var message))
            {
                return Convert.ToString(message);
            }

            return null;
        }

        private static T DeserializeEnvelope<T>(string content) where T : class
        {
            try
            {
                // The length limit is raised so that large response bodies are not rejected by the
                // serializer's default maximum.
                return new JavaScriptSerializer
                {
                    MaxJsonLength = int.MaxValue
                }.Deserialize<T>(content);
            }
            catch (Exception ex)
            {
                // Parse failures are logged as warnings rather than thrown, so callers fall
                // through to their null handling and fallback messages.
                Logger.LogException(ex, "Unable to read Dravivia response body", LogLevel.Warning);
                return null;
            }
        }
    }
}
