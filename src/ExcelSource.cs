using System;
using System.IO;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// A workbook chosen for import and the file it is read from. A workbook is read from a
    /// working copy in the read buffer, so one that Excel holds open can still be read; one that
    /// is open in Excel is copied by Excel itself, so its unsaved changes are read too.
    /// </summary>
    public class ExcelSource
    {
        private static readonly string[] SupportedExtensions = { ".xlsx", ".xlsm", ".xls" };

        private readonly string buffer;

        private ExcelSource(string filePath, string readPath, string openSheetName, string buffer)
        {
            FilePath = filePath;
            ReadPath = readPath;
            OpenSheetName = openSheetName;
            this.buffer = buffer;
        }

        /// <summary>The workbook as the user knows it.</summary>
        public string FilePath { get; private set; }

        /// <summary>The file that is read: the working copy, or the workbook itself when no copy was made.</summary>
        public string ReadPath { get; private set; }

        public string FileName
        {
            get { return Path.GetFileName(FilePath); }
        }

        /// <summary>The sheet Excel shows for the workbook, or null when it is not known.</summary>
        public string OpenSheetName { get; private set; }

        /// <summary>True when Excel made the copy, so unsaved changes are in it.</summary>
        public bool IsReadFromOpenExcel { get; private set; }

        /// <summary>True when Excel could not be asked, so unsaved changes may be missing.</summary>
        public bool MayMissUnsavedChanges { get; private set; }

        public static bool IsSupportedFile(string path)
        {
            return !string.IsNullOrEmpty(path)
                && SupportedExtensions.Contains(Path.GetExtension(path).ToLowerInvariant());
        }

        /// <summary>
        /// A workbook picked from the disk. When Excel has it open, Excel makes the copy;
        /// otherwise the file is copied. Null when no copy could be made.
        /// </summary>
        public static ExcelSource FromOriginal(string path, string buffer)
        {
            // Null when Excel did not answer in time.
            WorkbookLookup lookup = OpenExcelWorkbooks.Find(path);
            if (lookup != null && lookup.IsOpen)
            {
                ExcelSource fromExcel = CopyThroughExcel(path, lookup.CopyFileName, lookup.OpenSheetName, buffer);
                if (fromExcel != null) return fromExcel;
            }

            ExcelSource source = CopyFile(path, null, buffer);
            if (source != null) source.MayMissUnsavedChanges = lookup == null || lookup.IsOpen;
            return source;
        }

        /// <summary>
        /// A workbook picked from the ones open in Excel. When Excel cannot make the copy (it may
        /// be waiting on an open box), its window is brought forward and the saved file is read.
        /// </summary>
        public static ExcelSource FromWorkbook(string file, string sheet, string buffer, Action activate)
        {
            WorkbookLookup lookup = OpenExcelWorkbooks.Find(file);
            bool isOpen = lookup != null && lookup.IsOpen;
            ExcelSource source = CopyThroughExcel(file, isOpen ? lookup.CopyFileName : Path.GetFileName(file),
                sheet ?? (isOpen ? lookup.OpenSheetName : null), buffer);
            if (source != null) return source;

            if (activate != null) activate();
            source = CopyFile(file, sheet, buffer);
            if (source != null) source.MayMissUnsavedChanges = true;
            return source;
        }

        /// <summary>A workbook handed in by another screen, read where it is. Null when it is not there.</summary>
        public static ExcelSource FromFile(string path)
        {
            return File.Exists(path) ? new ExcelSource(path, path, null, null) : null;
        }

        /// <summary>The same workbook read once more, for changes made since. Null when it cannot be read.</summary>
        public ExcelSource ReadAgain()
        {
            ExcelSource again = HasCopy ? FromOriginal(FilePath, buffer) : FromFile(FilePath);
            // The old copy goes only once the new read worked.
            if (again != null) DeleteCopy();
            return again;
        }

        /// <summary>Removes the working copy, if one was made.</summary>
        public void DeleteCopy()
        {
            if (!HasCopy) return;
            try
            {
                string folder = Path.GetDirectoryName(ReadPath);
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Could not delete the working copy " + ReadPath, LogLevel.Warning);
            }
        }

        private bool HasCopy
        {
            get { return !string.Equals(ReadPath, FilePath, StringComparison.OrdinalIgnoreCase); }
        }

        private static ExcelSource CopyThroughExcel(string file, string copyName, string sheet, string buffer)
        {
            string copy = NewCopyPath(buffer, copyName);
            if (OpenExcelWorkbooks.SaveCopy(file, copy) && File.Exists(copy))
                return new ExcelSource(file, copy, sheet, buffer) { IsReadFromOpenExcel = true };

            Directory.Delete(Path.GetDirectoryName(copy), true);
            return null;
        }

        private static ExcelSource CopyFile(string file, string sheet, string buffer)
        {
            string copy = NewCopyPath(buffer, Path.GetFileName(file));
            try
            {
                File.Copy(file, copy, true);
                return new ExcelSource(file, copy, sheet, buffer);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Could not copy " + file + " for reading", LogLevel.Warning);
                Directory.Delete(Path.GetDirectoryName(copy), true);
                return null;
            }
        }

        /// <summary>Each copy gets a folder of its own, so it keeps the workbook's file name.</summary>
        private static string NewCopyPath(string buffer, string fileName)
        {
            string folder = Path.Combine(buffer, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, fileName);
        }
    }
}
