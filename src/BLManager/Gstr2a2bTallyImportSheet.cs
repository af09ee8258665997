using System;
using System.Data;
using System.IO;
using ExcelManager;

namespace ExcelToTally.BLManager
{
    /// <summary>
    /// "Tally Import Sheet" report of the GSTR 2A/2B reconciliation: one <c>.xlsx</c> holding
    /// the purchase-matched invoice rows.
    /// </summary>
    public class Gstr2a2bTallyImportSheet
    {
        /// <summary>
        /// Temp subdirectories created less than a day ago are left in place.
        /// </summary>
        private static readonly TimeSpan TempDirMaxAge = TimeSpan.FromDays(1);

        private static readonly string[] TallyColumns =
        {
            "Invoice No", "Bill Date", "Party Name", "GST No", "Taxable Value",
            "GST Rate", "Cess", "InvoiceValue(2B)", "Remark"
        };

        /// <summary>
        /// "Invoice Value" is the name after the rename in FilterForTallyColumns, not the source
        /// name "InvoiceValue(2B)".
        /// </summary>
        private static readonly string[] NumericColumns =
        {
            "Taxable Value", "GST Rate", "Cess", "Invoice Value"
        };

        public string FilePath { get; private set; }

        /// <summary>Rows written to the "Tally Import Sheet" tab.</summary>
        public int ExportableRowCount { get; private set; }

        /// <summary>
        /// Rows left out of the "Tally Import Sheet" tab: the "NOT FOUND" rows.
        /// </summary>
        public int SkippedRowCount { get; private set; }

        /// <summary>
        /// Builds the workbook from <paramref name="gstrTable"/>, the table
        /// <c>BuildPurchaseTable</c> returns. No file is written when no row is exportable.
        /// </summary>
        public static Gstr2a2bTallyImportSheet Create(DataTable gstrTable)
        {
            var exportable = FilterForTallyColumns(gstrTable);

            var sheet = new Gstr2a2bTallyImportSheet
            {
                ExportableRowCount = exportable.Rows.Count,
                // "NOT FOUND | ..." rows are the only rows the filter drops.
                SkippedRowCount = gstrTable.Rows.Count - exportable.Rows.Count,
            };

            if (sheet.ExportableRowCount > 0)
            {
                // Best-effort cleanup of previous runs' files.
                CleanUpOldSignoffSheets();

                sheet.FilePath = CreateTempFilePath();
                // Each call writes to a fresh GUID subdirectory, so concurrent or repeated runs
                // never share a file.
                XlsxTableWriter.Write(exportable, sheet.FilePath, NumericColumns);
            }

            return sheet;
        }

        /// <summary>
        /// Maps the purchase table to the nine columns of the "Tally Import Sheet" tab,
        /// in <see cref="TallyColumns"/> order, with "InvoiceValue(2B)" renamed to "Invoice Value".
        /// </summary>
        private static DataTable FilterForTallyColumns(DataTable gstrTable)
        {
            var filtered = new DataTable();
            foreach (var column in TallyColumns)
            {
                filtered.Columns.Add(column, typeof(string));
            }

            foreach (DataRow row in gstrTable.Rows)
            {
                if (IsUnmatchedRow(row))
                {
                    continue;
                }
                var newRow = filtered.NewRow();
                foreach (var column in TallyColumns)
                {
                    // Every name in TallyColumns must exist in the source table, or this indexer
                    // throws.
                    newRow[column] = row[column];
                }
                filtered.Rows.Add(newRow);
            }

            // Renamed once every row has been copied under the name this table was built with.
            filtered.Columns["InvoiceValue(2B)"].ColumnName = "Invoice Value";
            return filtered;
        }

        /// <summary>A "NOT FOUND | ..." row is the reconciliation report's alone.</summary>
        private static bool IsUnmatchedRow(DataRow row)
        {
            // Matches a prefix, so "NOT FOUND | DATE ADJUSTED" is excluded too. A null Remark
            // converts to an empty string and is kept.
            return Convert.ToString(row["Remark"])
                .StartsWith(Gstr2b_import_manager.NotFoundRemark, StringComparison.OrdinalIgnoreCase);
        }

        private static string CreateTempFilePath()
        {
            var directory = Path.Combine(TempDir, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            return Path.Combine(directory, "GSTR 2A-2B Purchase.xlsx");
        }

        private static string TempDir
        {
            get { return Path.Combine(Path.GetTempPath(), "ExcelToTallyGstr"); }
        }

        /// <summary>Removes <c>ExcelToTallyGstr</c> subdirectories older than a day. Runs from <see cref="Create"/>.</summary>
        private static void CleanUpOldSignoffSheets()
        {
            if (!Directory.Exists(TempDir))
            {
                return;
            }

            foreach (var directory in Directory.GetDirectories(TempDir))
            {
                // Age is measured from creation time, not last write.
                if (DateTime.Now - Directory.GetCreationTime(directory) < TempDirMaxAge)
                {
                    continue;
                }
                try
                {
                    Directory.Delete(directory, true);
                }
                catch (IOException ex)
                {
                    Logger.LogException(ex, "Could not delete an old GSTR import sheet: " + directory, LogLevel.Debug);
                }
            }
        }
    }
}
