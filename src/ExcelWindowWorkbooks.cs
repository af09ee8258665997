/*
 * Lists the workbooks open in Excel by pairing Excel window titles with paths from Excel's
 * recent-file lists in the current user's registry. FindAll collects the titles first and reads
 * the registry only when there is at least one title. It keeps recent entries that point to
 * existing files with a workbook extension. Each title is then mapped to the first path whose file
 * name matches it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace ExcelToTally
{
    public static class ExcelWindowWorkbooks
    {
        /// <summary>
        /// These are compared against a lowercased extension, so each entry here must stay
        /// lowercase.
        /// </summary>
        private static readonly string[] WorkbookExtensions = new[] { ".xlsx", ".xlsm", ".xls" };
        /// <summary>
        /// Matches optional whitespace followed by one bracketed group, such as " [Read-Only]".
        /// </summary>
        private static readonly Regex RecentFilePrefixRegex = new Regex(@"\s*\[[^\]]*\]");

        public static List<OpenWorkbook> FindAll()
        {
            var titles = GetExcelWindowTitles();
            if (!titles.Any())
            {
                return new List<OpenWorkbook>();
            }

            var mruPaths = GetRecentWorkbookPaths();
            // Each title takes the first matching path in registry order. Titles with no match
            // drop out, and two titles that resolve to the same path yield one workbook.
            return titles
                .Select(workbookName =>
                    mruPaths.FirstOrDefault(path => WorkbookFileMatchesTitle(path, workbookName)))
                .Where(path => path != null)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .Select(path => new OpenWorkbook(Path.GetFileName(path), path))
                .ToList();
        }

        private static List<string> GetExcelWindowTitles()
        {
            // Keeps only titles ending in " - Excel", ignoring case, then reduces each one to its
            // document name.
            return VisibleWindowTitles.FindAll()
                .Where(title => title.EndsWith(" - Excel", StringComparison.OrdinalIgnoreCase))
                .Select(RemoveFlashFillWorkbookNumber)
                .Where(name => !string.IsNullOrEmpty(name))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        private static string RemoveFlashFillWorkbookNumber(string title)
        {
            // Worked example: "Book1.xlsx [Read-Only] - Excel" splits to "Book1.xlsx [Read-Only]",
            // and the replace plus trim leaves "Book1.xlsx".
            var documentName = title.Split(new[] { " - " }, StringSplitOptions.None)[0];
            return RecentFilePrefixRegex.Replace(documentName, string.Empty).Trim();
        }

        private static bool WorkbookFileMatchesTitle(string path, string workbookName)
        {
            // Also matching on the name without its extension lets a title such as "Book1" pair
            // with "C:\Data\Book1.xlsx".
            return string.Equals(Path.GetFileName(path), workbookName, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Path.GetFileNameWithoutExtension(path), workbookName,
                    StringComparison.OrdinalIgnoreCase);
        }

        private static List<string> GetRecentWorkbookPaths()
        {
            // With no Office key there are no recent lists, so the result is an empty list rather
            // than an error.
            using (var officeKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office"))
            {
                if (officeKey == null)
                {
                    return new List<string>();
                }

                // Each subkey name is passed on as an Office version. Paths from every version and
                // user list are merged, filtered and deduplicated ignoring case.
                return officeKey.GetSubKeyNames()
                    .SelectMany(EnumerateRecentFilePaths)
                    .SelectMany(ReadRecentWorkbookPaths)
                    .Where(LooksLikeWorkbookPath)
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .ToList();
            }
        }

        /// <summary>
        /// Lazily yields key paths, not keys: first the version's own File MRU, then one File MRU
        /// for each subkey of User MRU. Whether each key exists is checked later by
        /// ReadRecentWorkbookPaths.
        /// </summary>
        private static IEnumerable<string> EnumerateRecentFilePaths(string officeVersion)
        {
            var excelRootPath = Path.Combine(@"Software\Microsoft\Office", officeVersion, "Excel");
            yield return Path.Combine(excelRootPath, "File MRU");

            // Because this is an iterator, the User MRU key stays open until enumeration finishes
            // or is abandoned.
            using (var userMruKey = Registry.CurrentUser.OpenSubKey(
                Path.Combine(excelRootPath, "User MRU")))
            {
                if (userMruKey == null)
                {
                    yield break;
                }

                var userSids = userMruKey.GetSubKeyNames();
                foreach (var userSid in userSids)
                {
                    yield return Path.Combine(excelRootPath, "User MRU", userSid, "File MRU");
                }
            }
        }

        private static List<string> ReadRecentWorkbookPaths(string mruKeyPath)
        {
            using (var mruKey = Registry.CurrentUser.OpenSubKey(mruKeyPath))
            {
                if (mruKey == null)
                {
                    return new List<string>();
                }

                // Only values whose names start with "Item " are read. Non-string values arrive as
                // null, and ParseRecentFileEntry drops them.
                return mruKey.GetValueNames()
                    .Where(name => name.StartsWith("Item ", StringComparison.OrdinalIgnoreCase))
                    .Select(name => ParseRecentFileEntry(mruKey.GetValue(name) as string))
                    .Where(path => path != null)
                    .ToList();
            }
        }

        private static string ParseRecentFileEntry(string entry)
        {
            if (string.IsNullOrEmpty(entry))
            {
                return null;
            }

            // The path is whatever follows the last '*': "abc*C:\Books\x.xlsx" gives
            // "C:\Books\x.xlsx", and an entry without '*' gives null.
            var separatorIndex = entry.LastIndexOf('*');
            return separatorIndex >= 0 ? entry.Substring(separatorIndex + 1) : null;
        }

        private static bool LooksLikeWorkbookPath(string path)
        {
            // The extension is lowercased first, so "Book.XLSM" passes. The file must also exist
            // on disk at the time of the check.
            return WorkbookExtensions.Contains(Path.GetExtension(path).ToLowerInvariant())
                && File.Exists(path);
        }
    }

    public class OpenWorkbook
    {
        public string Name { get; private set; }
        public string FullName { get; private set; }

        /// <summary>The workbook's path, which is what a copy is made from.</summary>
        public string FileName
        {
            get { return FullName; }
        }

        /// <summary>The sheet Excel shows for the workbook, when Excel said.</summary>
        public string SheetName { get; set; }

        /// <summary>The window of the Excel that holds the workbook, or 0 when not known.</summary>
        public int Hwnd { get; set; }

        public OpenWorkbook(string name, string fullName)
        {
            Name = name;
            FullName = fullName;
        }

        /// <summary>
        /// True whenever FullName differs from Name. FindAll sets Name to FullName's file name, so
        /// any path that includes a folder counts as saved.
        /// </summary>
        public bool IsSaved
        {
            get { return !string.Equals(FullName, Name, StringComparison.OrdinalIgnoreCase); }
        }

        public override string ToString()
        {
            return IsSaved ? Name : Name + " (not saved yet)";
        }
    }
}
