/*
 * Recognises an Excel file whose first table carries the converter's column headers, and names and
 * prunes statement files in the download folder. IsConvertedBankSheet first filters by extension,
 * then gets reader info from ExcelFileHelper, reads the sheet through ExcelManager.ExcelReader and
 * checks the headers. Any exception is logged and reported as not converted.
 * BuildStatementFilePath and DeleteExpiredDownloads both use the folder from FilePathManager, so
 * files built by the first are removed by the second once older than three days.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Helpers for detecting converted Dravivia statement sheets and for naming and expiring
    /// downloaded statements.
    /// </summary>
    public static class DraviViaImportHelper
    {
        /// <summary>
        /// Matched case-insensitively, so "BOOK.XLSX" counts; a null path becomes empty, has no
        /// extension and matches none.
        /// </summary>
        private static readonly string[] ExcelExtensions = { ".xlsx", ".xls", ".xlsm" };
        /// <summary>
        /// A table qualifies only when all five names appear as column names, in any order,
        /// ignoring case and surrounding spaces; extra columns do not matter.
        /// </summary>
        private static readonly string[] RequiredSheetHeaders =
        {
            "Date",
            "Debit",
            "Credit",
            "Description",
            "Reference No"
        };

        public static bool IsExcelFile(string filePath)
        {
            string extension = Path.GetExtension(filePath ?? string.Empty);
            return ExcelExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase);
        }

        public static bool IsConvertedBankSheet(string filePath)
        {
            try
            {
                if (!IsExcelFile(filePath))
                    return false;

                ExcelReadInfo readInfo = ExcelFileHelper.GetBankReaderInfo(AccountType.Dravivia_Bank, filePath);
                if (string.IsNullOrEmpty(readInfo.SheetName))
                    return false;

                DataSet dataSet = ExcelManager.ExcelReader.ReadWithoutErrorDialog(readInfo, 1);
                if (dataSet == null || dataSet.Tables.Count == 0)
                    return false;

                return HasConverterTemplateHeaders(dataSet.Tables[0]);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Unable to detect whether the selected file is a converted Dravivia sheet", LogLevel.Warning);
                return false;
            }
        }

        private static bool HasConverterTemplateHeaders(DataTable table)
        {
            List<string> columns = table.Columns.Cast<DataColumn>()
                .Select(column => column.ColumnName.Trim())
                .ToList();

            return RequiredSheetHeaders.All(requiredHeader => columns.Any(columnName =>
                string.Equals(columnName, requiredHeader, StringComparison.OrdinalIgnoreCase)));
        }

        public static void DeleteExpiredDownloads()
        {
            try
            {
                string downloadFolder = FilePathManager.GetDraviViaDownloadFolderPath();
                // Local time is used on both sides of the comparison: a file last written four
                // days ago is deleted, one written two days ago is kept. An exception on any file
                // ends the loop for this call.
                DateTime cutoff = DateTime.Now.AddDays(-3);

                foreach (string filePath in Directory.GetFiles(downloadFolder).Where(filePath =>
                    File.GetLastWriteTime(filePath) < cutoff))
                {
                    File.Delete(filePath);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Unable to clean up old Dravivia downloads", LogLevel.Warning);
            }
        }

        public static string BuildStatementFilePath(DraviViaDocument document)
        {
            // The display name's extension is replaced by ".xlsx" and the short id keeps
            // same-named documents apart, e.g. "May Statement.pdf" with id "a1b2c3d4-e5f6-..."
            // gives "May Statement_a1b2c3d4.xlsx".
            string safeFileName = SanitizeFileName(Path.GetFileNameWithoutExtension(document.DisplayFileName));
            string shortDocumentId = ShortDocumentId(document.Id);
            return Path.Combine(FilePathManager.GetDraviViaDownloadFolderPath(),
                $"{safeFileName}_{shortDocumentId}.xlsx");
        }

        private static string ShortDocumentId(string documentId)
        {
            string noHyphens = (documentId ?? string.Empty).Replace("-", string.Empty);
            // Ids of eight or fewer characters after removing hyphens are kept whole; a null id
            // yields an empty suffix, so the name ends in "_.xlsx".
            return noHyphens.Length > 8 ? noHyphens.Substring(0, 8) : noHyphens;
        }

        private static string SanitizeFileName(string fileName)
        {
            char[] invalidCharacters = Path.GetInvalidFileNameChars();
            string sanitized = new string(fileName.Where(character => !invalidCharacters.Contains(character)).ToArray());
            // A name left empty or blank once invalid characters are removed falls back to
            // "DraviviaBank".
            return string.IsNullOrWhiteSpace(sanitized) ? "DraviviaBank" : sanitized.Trim();
        }
    }
}
