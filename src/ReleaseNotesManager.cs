/*
 * Fetches release notes as JSON from the release service and decides whether the installed
 * version's note still needs to be shown. GetLatestRelease and GetInstalledReleaseNote format an
 * AppConstants URL with the edition, and the second also adds the escaped installed version. Both
 * pass the URL to Fetch, which downloads the reply, deserialises it into a PublishedRelease and
 * maps that to a ReleaseNote. GetPendingReleaseNote compares the stored LastWhatsNewVersion with
 * the installed version. Once RecordInstalledVersionAsShown has saved that version, the pending
 * note stays null until the product version changes.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Release notes from the release service: the latest release of this edition, the note of
    /// the installed version, and whether the installed version's note has been shown
    /// (AppSettings.LastWhatsNewVersion). Any failure gives null.
    /// </summary>
    public static class ReleaseNotesManager
    {
        private static string Edition
        {
            // Program.UseDravivia chooses which edition's releases the service URLs ask for.
            get { return Program.UseDravivia ? "dravivia" : "excel-to-tally"; }
        }

        private static string InstalledVersion
        {
            get { return Application.ProductVersion; }
        }

        public static ReleaseNote GetLatestRelease()
        {
            return Fetch(string.Format(AppConstants.LATEST_RELEASE_API_URL, Edition));
        }

        public static ReleaseNote GetInstalledReleaseNote()
        {
            // The version is escaped before it is placed in the URL.
            return Fetch(string.Format(AppConstants.RELEASE_BY_VERSION_API_URL, Uri.EscapeDataString(InstalledVersion), Edition));
        }

        /// <summary>
        /// The installed version's note while it has not been shown yet, else null.
        /// </summary>
        public static ReleaseNote GetPendingReleaseNote()
        {
            // This is an exact string comparison, so any change to the product version, even in
            // its last part, makes the note pending again.
            if (AppInfo.AppSettings.LastWhatsNewVersion == InstalledVersion)
                return null;

            return GetInstalledReleaseNote();
        }

        public static void RecordInstalledVersionAsShown()
        {
            AppInfo.AppSettings.LastWhatsNewVersion = InstalledVersion;
            SettingsManager.UpdateSetting(AppInfo.AppSettings);
        }

        /// <summary>
        /// A release whose version cannot be read is never newer.
        /// </summary>
        public static bool IsNewerThanInstalled(ReleaseNote release)
        {
            Version released, installed;
            // Versions compare part by part as numbers, so "1.10.0" is newer than "1.9.5" even
            // though it sorts lower as text.
            return release != null
                && Version.TryParse(release.Version, out released)
                && Version.TryParse(InstalledVersion, out installed)
                && released > installed;
        }

        private static ReleaseNote Fetch(string url)
        {
            var json = DownloadManager.GetText(url);
            // Blank text from the download gives null without any attempt to parse it.
            if (string.IsNullOrWhiteSpace(json))
                return null;

            try
            {
                var published = new JavaScriptSerializer().Deserialize<PublishedRelease>(json);
                // A reply that has no version counts as no release.
                return published == null || string.IsNullOrEmpty(published.Version) ? null : ToReleaseNote(published);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to read release notes from: " + url, LogLevel.Warning);
                return null;
            }
        }

        private static ReleaseNote ToReleaseNote(PublishedRelease published)
        {
            DateTime releaseDate;
            // An unreadable or missing date leaves releaseDate at DateTime.MinValue, because
            // TryParse sets it to that value when it fails.
            DateTime.TryParse(published.ReleaseDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out releaseDate);
            // A blank blog link falls back to the general release notes page, and missing
            // highlights become an empty list, with each Tag becoming the highlight's Category.
            return new ReleaseNote
            {
                Version = published.Version,
                ReleaseDate = releaseDate,
                Url = string.IsNullOrEmpty(published.BlogUrl) ? AppConstants.RELEASE_NOTES_URL : published.BlogUrl,
                Highlights = (published.Highlights ?? new System.Collections.Generic.List<PublishedHighlight>())
                    .Select(h => new ReleaseHighlight { Category = h.Tag, Text = h.Text })
                    .ToList()
            };
        }
    }
}
