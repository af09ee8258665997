/*
 * Opens a URL in the user's default web browser, optionally in a private window. LaunchBrowser
 * reads the current user's chosen http handler from the registry, cuts its command line down to
 * the executable path, and picks arguments by matching that path against a few known browser file
 * names. When no path can be found, it hands the URL to the shell instead, which opens it in a
 * normal window whatever mode was asked for.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace ExcelToTally
{
    public class BrowserLaunchManager
    {
        // Launch in Private/Incognito mode
        public static void LaunchBrowserInPrivateMode(string url)
        {
            LaunchBrowser(url, isIncognitoMode: true);
        }

        // Universal method to launch browser with options
        public static void LaunchBrowser(string url, bool isIncognitoMode)
        {
            string browserPath = GetDefaultBrowserPath();

            if (string.IsNullOrEmpty(browserPath))
            {
                // Shell execution lets Windows open the URL with its registered handler, so the
                // private-mode flag cannot apply on this path.
                Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
                return;
            }

            // Arguments are chosen from the executable's file name, so an unrecognised browser
            // gets only the quoted URL.
            string arguments = isIncognitoMode ? GetIncognitoArguments(browserPath, url) : GetOpenNewWindowArguments(browserPath, url);

            Process.Start(new ProcessStartInfo
            {
                FileName = browserPath,
                Arguments = arguments,
                UseShellExecute = false,
                WindowStyle = ProcessWindowStyle.Maximized
            });
        }

        private static string GetDefaultBrowserPath()
        {
            string browserPath = null;
            try
            {
                // A missing key leaves the path null. Exceptions are swallowed by the empty catch
                // below, and whatever path was gathered so far is returned.
                using (RegistryKey urlAssociationKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice"))
                {
                    if (urlAssociationKey != null)
                    {
                        string progId = urlAssociationKey.GetValue("ProgId")?.ToString();
                        using (RegistryKey classKey = Registry.ClassesRoot.OpenSubKey(progId + @"\shell\open\command"))
                        {
                            if (classKey != null)
                            {
                                // The command key's default value is a full command line, and Trim
                                // only strips the outer quotes. For example, "C:\Apps\browser.exe"
                                // -- "%1" becomes C:\Apps\browser.exe" -- "%1, and cutting after
                                // the first .exe then leaves C:\Apps\browser.exe.
                                browserPath = classKey.GetValue(null)?.ToString().Trim('"');

                                if (browserPath.Contains(".exe"))
                                {
                                    int exeIndex = browserPath.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
                                    browserPath = browserPath.Substring(0, exeIndex + 4);
                                }
                            }
                        }
                    }
                }
            }
            catch {}
            return browserPath;
        }

        // Wraps the URL in quotes so it is passed to the browser as a single argument
        private static string QuoteUrl(string url)
        {
            if (url == null) return string.Empty;
            // Embedded double quotes are percent-encoded so they cannot end the quoted argument
            // early. A null URL yields an empty argument string.
            return "\"" + url.Replace("\"", "%22") + "\"";
        }

        // Commands to open a new normal window
        private static string GetOpenNewWindowArguments(string browserPath, string url)
        {
            // Browsers are matched by substring of the lower-cased path. Every branch passes only
            // the quoted URL; the known browsers get a leading space, which Windows command-line
            // parsing skips.
            string path = browserPath.ToLower();
            if (path.Contains("chrome.exe") || path.Contains("brave.exe") || path.Contains("vivaldi.exe"))
                return $" {QuoteUrl(url)}";

            if (path.Contains("msedge.exe"))
                return $" {QuoteUrl(url)}";

            if (path.Contains("firefox.exe"))
                return $" {QuoteUrl(url)}";

            if (path.Contains("opera.exe"))
                return $" {QuoteUrl(url)}";

            return QuoteUrl(url);
        }

        // Commands to open an incognito/private window
        private static string GetIncognitoArguments(string browserPath, string url)
        {
            // Each known browser gets its own private-window switch ahead of the URL, and chrome,
            // brave and vivaldi share --incognito. Any other browser gets only the URL, so it
            // opens in a normal window.
            string path = browserPath.ToLower();
            if (path.Contains("chrome.exe") || path.Contains("brave.exe") || path.Contains("vivaldi.exe"))
                return $"--incognito {QuoteUrl(url)}";

            if (path.Contains("msedge.exe"))
                return $"--inprivate {QuoteUrl(url)}";

            if (path.Contains("firefox.exe"))
                return $"-private-window {QuoteUrl(url)}";

            if (path.Contains("opera.exe"))
                return $"--private {QuoteUrl(url)}";

            return QuoteUrl(url);
        }
    }
}
