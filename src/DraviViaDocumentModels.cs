/*
 * Models for uploaded documents and their conversion status, with static helpers that turn raw
 * fields into display text. DraviViaDocument's display properties fall back between fields and
 * call DraviViaFileType, DraviViaFileSize and DraviViaDocumentStatus. DraviViaConversionStatus
 * uses the same status classification, so both types agree on what is ready or in progress. Status
 * checks compare against fixed string lists, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ExcelToTally
{
    public class DraviViaDocument
    {
        public string Id { get; set; }

        public string FileName { get; set; }

        public string OriginalFileName { get; set; }

        public long FileSize { get; set; }

        public string FileSizeFormatted { get; set; }

        public int? PageCount { get; set; }

        public string Status { get; set; }

        public int Progress { get; set; }

        public string ErrorMessage { get; set; }

        public DateTime CreatedAt { get; set; }

        public bool HasOutput { get; set; }

        public string DisplayFileName
        {
            get
            {
                // A null, empty or whitespace-only original name falls back to FileName, which may
                // itself be null.
                return string.IsNullOrWhiteSpace(OriginalFileName) ? FileName : OriginalFileName;
            }
        }

        public string FileTypeLabel
        {
            // Built from DisplayFileName, so the label follows the original name's extension when
            // one is set.
            get { return DraviViaFileType.Describe(DisplayFileName); }
        }

        public string DisplaySize
        {
            get
            {
                // A preset FileSizeFormatted wins; otherwise the size is formatted here, which
                // gives empty text for zero or negative sizes.
                return string.IsNullOrWhiteSpace(FileSizeFormatted)
                    ? DraviViaFileSize.Describe(FileSize)
                    : FileSizeFormatted;
            }
        }

        public string DisplayStatus
        {
            get { return DraviViaDocumentStatus.Describe(Status, Progress); }
        }

        public bool IsReadyToImport
        {
            get { return DraviViaDocumentStatus.IsReadyToImport(Status); }
        }

        public bool IsStillProcessing
        {
            get { return DraviViaDocumentStatus.IsStillProcessing(Status); }
        }

        /// <summary>
        /// A statement the server finished with a warning ("CompletedWithWarning", which
        /// DisplayStatus shows as "Completed") may have missing entries; the import screen says so.
        /// </summary>
        public bool DisplayHasMissingEntries
        {
            get { return string.Equals("CompletedWithWarning", Status, StringComparison.OrdinalIgnoreCase); }
        }
    }

    public static class DraviViaFileSize
    {
        private static readonly string[] _units = { "B", "KB", "MB", "GB" };

        /// <summary>
        /// Divides by 1024 until the value is below 1024 or the unit is GB, then shows at most one
        /// decimal in the current culture. 1536 gives "1.5 KB"; 1048575 is 1023.999 KB and rounds
        /// to "1024 KB"; sizes past GB stay in GB.
        /// </summary>
        public static string Describe(long sizeInBytes)
        {
            if (sizeInBytes <= 0) return string.Empty;

            double size = sizeInBytes;
            int unitIndex = 0;
            while (size >= 1024 && unitIndex < _units.Length - 1)
            {
                size /= 1024;
                unitIndex++;
            }
            return string.Format("{0:0.#} {1}", size, _units[unitIndex]);
        }
    }

    public static class DraviViaFileType
    {
        public static string Describe(string fileName)
        {
            // Only the last extension counts and case is ignored, so "a.tar.PDF" gives "PDF"; a
            // null name, or one with no extension, gives "File".
            switch (Path.GetExtension(fileName ?? string.Empty).ToLowerInvariant())
            {
                case ".pdf": return "PDF";
                case ".xls":
                case ".xlsx":
                case ".xlsm": return "Excel";
                case ".csv": return "CSV";
                case ".png":
                case ".jpg":
                case ".jpeg": return "Image";
                default: return "File";
            }
        }
    }

    public class DraviViaConversionStatus
    {
        public string DocumentId { get; set; }

        public string Status { get; set; }

        public int Progress { get; set; }

        public int? PageCount { get; set; }

        public string ErrorMessage { get; set; }

        public bool IsReadyToImport
        {
            get { return DraviViaDocumentStatus.IsReadyToImport(Status); }
        }

        public bool IsStillProcessing
        {
            get { return DraviViaDocumentStatus.IsStillProcessing(Status); }
        }
    }

    public static class DraviViaDocumentStatus
    {
        /// <summary>
        /// ExportFailed and ExportCancelled count as ready too, so a document whose export did not
        /// finish still reports IsReadyToImport.
        /// </summary>
        private static readonly string[] _readyStatuses =
        {
            "Completed", "CompletedWithWarning", "ExportedToTally", "PartiallyExported",
            "ExportFailed", "ExportCancelled"
        };

        /// <summary>
        /// "Failed" is in neither list; only HasFailed recognises it, and unknown statuses are
        /// neither ready nor processing.
        /// </summary>
        private static readonly string[] _inProgressStatuses = { "Pending", "Uploaded", "Queued", "Processing" };

        public static bool IsReadyToImport(string status)
        {
            return Contains(_readyStatuses, status);
        }

        public static bool IsStillProcessing(string status)
        {
            return Contains(_inProgressStatuses, status);
        }

        public static bool HasFailed(string status)
        {
            return string.Equals("Failed", status, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Ready statuses come back as given, except that "CompletedWithWarning" in any case
        /// becomes "Completed". A processing status with progress 40 reads "Processing… 40%"; at
        /// progress 0, or for any other status, the raw status is returned, null included.
        /// </summary>
        public static string Describe(string status, int progress)
        {
            if (IsReadyToImport(status))
            {
                return string.Equals("CompletedWithWarning", status, StringComparison.OrdinalIgnoreCase)
                    ? "Completed"
                    : status;
            }
            if (IsStillProcessing(status) && progress > 0)
            {
                return status + "… " + progress + "%";
            }
            return status;
        }

        private static bool Contains(string[] values, string status)
        {
            foreach (string value in values)
            {
                // Ordinal case-insensitive match; a null status equals no entry, so it is never
                // ready or processing.
                if (string.Equals(value, status, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }

    public class DraviViaDocumentPage
    {
        /// <summary>
        /// Counts and paging flags are stored as given and are not checked against Items.
        /// </summary>
        public List<DraviViaDocument> Items { get; set; }

        public int Page { get; set; }

        public int PageSize { get; set; }

        public int TotalCount { get; set; }

        public int TotalPages { get; set; }

        public bool HasNextPage { get; set; }

        public bool HasPreviousPage { get; set; }
    }

    public class DraviViaExcelSheet
    {
        public int Index { get; set; }

        public string Name { get; set; }

        public int RowCount { get; set; }

        public override string ToString()
        {
            // Index is zero-based, so an unnamed sheet at Index 0 shows as "Sheet 1".
            return string.IsNullOrWhiteSpace(Name) ? "Sheet " + (Index + 1) : Name;
        }
    }
}
