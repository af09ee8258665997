using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace ExcelToTally
{
    /// <summary>
    /// Fetches text and files from the vendor's servers for the update check and the updater.
    /// Failures are logged and give null or false, so a machine without internet carries on.
    /// </summary>
    public static class DownloadManager
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(15);

        /// <summary>
        /// The published "application version,Excel version" line, kept on the website under the
        /// same name as the local version file; null when it cannot be had.
        /// </summary>
        public static string GetAppVersion()
        {
            return GetText(AppConstants.WEBSITE_URL + "/" + FilePathManager.GetFileName(FileType.AppVersion));
        }

        /// <summary>
        /// The body of a 2xx answer, or null.
        /// </summary>
        public static string GetText(string url)
        {
            var bytes = GetBytes(url);
            return bytes == null ? null : System.Text.Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Saves what the URL answers to the path; false when nothing was saved.
        /// </summary>
        public static bool DownloadFile(string url, string path)
        {
            var bytes = GetBytes(url);
            if (bytes == null || bytes.Length == 0)
                return false;

            try
            {
                File.WriteAllBytes(path, bytes);
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to save download to: " + path, LogLevel.Warning);
                return false;
            }
        }

        private static byte[] GetBytes(string url)
        {
            try
            {
                // Run off the caller's thread so that waiting cannot deadlock on the UI thread.
                return Task.Run(async () =>
                {
                    using (var client = new HttpClient { Timeout = Timeout })
                    using (var response = await client.GetAsync(url).ConfigureAwait(false))
                    {
                        return response.IsSuccessStatusCode
                            ? await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false)
                            : null;
                    }
                }).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Download failed: " + url, LogLevel.Warning);
                return null;
            }
        }
    }
}
