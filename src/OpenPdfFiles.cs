/*
 * Window titles are split on " - " and each part that starts with a PDF file name yields an open
 * name. Those names select recent-items shortcuts from the last week, whose targets are read
 * through one shared WScript.Shell COM object and kept only if they still exist as PDFs. The
 * recent targets, newest first, are placed ahead of the top-level PDFs in Downloads, Desktop and
 * Personal, and each open name takes the first path whose file name equals it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace ExcelToTally
{
    // Finds the full paths of PDFs that are currently open in a visible window.
    public static class OpenPdfFiles
    {
        /// <summary>
        /// Shortcuts last written more than seven days before now are ignored.
        /// </summary>
        private static readonly TimeSpan RecentFilesWindow = TimeSpan.FromDays(7);
        /// <summary>
        /// The name may contain spaces but no path-invalid characters and must be followed by
        /// whitespace or the end, e.g. "invoice.pdf (SECURED)" captures "invoice.pdf".
        /// </summary>
        private static readonly Regex TitlePdfFilePattern = new Regex(@"^(?<name>[^\\/:*?""<>|]+?\.pdf)(\s|$)", RegexOptions.IgnoreCase);
        /// <summary>
        /// Strips a trailing copy number, e.g. "statement (2)" becomes "statement".
        /// </summary>
        private static readonly Regex DuplicateSuffixPattern = new Regex(@" \(\d+\)$");

        // Each open PDF name is resolved to the first matching path among recent shortcuts
        // and the common document folders; names that match no file are dropped.
        public static List<string> FindAll()
        {
            // Without open names there is nothing to resolve, so no COM object is created and no
            // folder is scanned.
            List<string> openPdfNames = OpenPdfNamesFromWindows();
            if (!openPdfNames.Any()) return new List<string>();

            List<string> recentPdfPaths = PdfPathsFromRecentFiles(openPdfNames);
            // Recent targets come first, so a recently opened file wins over a same-named file in
            // a common folder; ToList scans the folders once rather than once per name.
            List<string> paths = recentPdfPaths.Concat(CommonPdfPaths()).ToList();

            // Two names that resolve to the same path are returned once, compared ignoring case.
            return openPdfNames
                .Select(pdfName => paths.FirstOrDefault(path => PathMatchesFileName(path, pdfName)))
                .Where(path => path != null)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        // File names of PDFs with a visible window, taken from the start of each
        // " - " separated part of the window titles.
        private static List<string> OpenPdfNamesFromWindows()
        {
            // A title such as "a.pdf - b.pdf - Viewer" yields both "a.pdf" and "b.pdf"; "Viewer"
            // fails the pattern.
            return VisibleWindowTitles.FindAll()
                .SelectMany(title => title.Split(new[] {" - "}, StringSplitOptions.RemoveEmptyEntries))
                .Select(part => TitlePdfFilePattern.Match(part.Trim()))
                .Where(match => match.Success)
                .Select(match => match.Groups["name"].Value)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        private static bool PathMatchesFileName(string path, string pdfName)
        {
            // Only file names are compared, so the folder is irrelevant and list order decides
            // which path wins.
            return string.Equals(Path.GetFileName(path), pdfName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Despite the parameter name, it receives the open PDF file names.
        /// </summary>
        private static List<string> PdfPathsFromRecentFiles(List<string> openPdfPaths)
        {
            List<FileInfo> recentShortcuts = RecentPdfShortcuts(openPdfPaths);
            if (!recentShortcuts.Any()) return new List<string>();

            object shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell"));
            try
            {
                // ToList runs every shortcut read inside the try, before the finally releases the
                // shell.
                return recentShortcuts
                    .Select(shortcut => PdfPathFromRecentShortcut(shell, shortcut))
                    .Where(RecentPdfExists)
                    .ToList();
            }
            finally
            {
                Marshal.FinalReleaseComObject(shell);
            }
        }

        // Recent-items shortcuts from the last week whose names match an open PDF, newest first.
        private static List<FileInfo> RecentPdfShortcuts(List<string> openPdfPaths)
        {
            var recentDir = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.Recent));
            if (!recentDir.Exists) return new List<FileInfo>();

            // Extensions are dropped because shortcut names are compared after removing ".lnk" and
            // ".pdf".
            HashSet<string> openPdfNames = new HashSet<string>(
                openPdfPaths.Select(Path.GetFileNameWithoutExtension),
                StringComparer.OrdinalIgnoreCase);
            DateTime cutoff = DateTime.Now - RecentFilesWindow;

            // Newest first, so the most recently used target is tried first when names repeat.
            return recentDir.GetFiles("*.lnk")
                .Where(shortcut => shortcut.LastWriteTime >= cutoff)
                .Where(shortcut => openPdfNames.Contains(OpenPdfFileNameWithoutCopySuffix(shortcut)))
                .OrderByDescending(shortcut => shortcut.LastWriteTime)
                .ToList();
        }

        private static string OpenPdfFileNameWithoutCopySuffix(FileInfo shortcut)
        {
            // "statement (2).pdf.lnk" becomes "statement (2).pdf", then "statement (2)", then
            // "statement".
            string name = Path.GetFileNameWithoutExtension(shortcut.Name);
            // A shortcut named "statement.lnk" has no ".pdf" part and stays "statement".
            if (name.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
                name = Path.GetFileNameWithoutExtension(name);
            return DuplicateSuffixPattern.Replace(name, string.Empty);
        }

        private static string PdfPathFromRecentShortcut(dynamic shell, FileInfo shortcut)
        {
            dynamic link = null;
            try
            {
                link = shell.CreateShortcut(shortcut.FullName);
                // The target may be empty or not a PDF; RecentPdfExists filters such results out.
                return (string)link.TargetPath;
            }
            catch (COMException ex)
            {
                // An unreadable shortcut need not stop the rest from being checked.
                Logger.LogException(ex, "Skipped a recent shortcut that could not be read: " + shortcut.Name, LogLevel.Debug);
                // The null is dropped later by RecentPdfExists.
                return null;
            }
            finally
            {
                // The link object is released whether reading it succeeded or failed.
                if (link != null) Marshal.FinalReleaseComObject(link);
            }
        }

        private static IEnumerable<string> CommonDocumentFolders()
        {
            foreach (string folder in new[]
            {
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads"),
                Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                Environment.GetFolderPath(Environment.SpecialFolder.Personal)
            }) yield return folder;
        }

        private static IEnumerable<string> CommonPdfPaths()
        {
            // Missing folders are skipped, and GetFiles searches only the top level, not
            // subfolders.
            return CommonDocumentFolders()
                .Where(Directory.Exists)
                .SelectMany(folder => Directory.GetFiles(folder, "*.pdf"));
        }

        private static bool RecentPdfExists(string path)
        {
            // Rejects null results from failed shortcuts, non-PDF targets and files no longer on
            // disk.
            return !string.IsNullOrEmpty(path)
                && string.Equals(Path.GetExtension(path), ".pdf", StringComparison.OrdinalIgnoreCase)
                && File.Exists(path);
        }
    }
}
