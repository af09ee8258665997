using System;
using System.Data;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Bank Suspense specific columns that are not relevant to other import forms.
    /// </summary>
    public static class BankSuspenseColumns
    {
        // Special ledger name for applying settings to all rows
        public const string SuspenseLedgerName = "Suspense A/C";
        
        /// <summary>
        /// Use consts strings here so we don't have to worry about misspellings later.
        /// </summary>
        public const string LedgerOne = "Ledger 1";
        public const string LedgerTwo = "Ledger 2";
        public const string SerialNumber = "SrNo";
        /// <summary>
        /// This hidden column exists so rows sort by numeric amount and not by the text of the
        /// amount.
        /// </summary>
        public const string AmountSortKey = "AmountSortKey"; // Hidden numeric column for sorting by amount
        /// <summary>
        /// The column header text includes the "#" characters and the trailing space, and lookups
        /// only match the exact string.
        /// </summary>
        public const string DrCr = "DR# CR# ";
        public const string Amount = "Amount 1";
        public const string Narration = "Narration"; // narration of the party
        public const string VoucherSelect = "Voucher Select";
        public const string DetectedLedger = "Detected Ledger Name";
        public const string PartyDetected = "Party Detected"; // Party Detected flag to track suspense ledger updates
        /// <summary>
        /// Each row's key ties a grid row to its table row, so the two stay matched after sorting
        /// or filtering.
        /// </summary>
        public const string RowKey = "RowKey"; // Unique key to prevent grid/table row mixups

        public const string CreditPrefix = "Cr"; // Prefix to indicate this is a Credit
        public const string DebitPrefix = "Dr"; // Prefix to indicate this is a Debit

        /// <summary>
        /// These positions are fixed, and moving the Ledger 1 or Voucher Select columns in the grid
        /// would break code that indexes by them.
        /// </summary>
        public const int LedgerOneColumnIndex = 1;
        public const int VoucherSelectColumnIndex = 3;
    }

    /// <summary>
    /// Data manager for Bank Suspense narration keywords.
    /// Handles creating sample files and exporting narration keywords.
    /// </summary>
    public class BankSuspenseDataManager
    {
        /// <summary>
        /// Downloads a sample Excel file with the correct column structure and example data.
        /// </summary>
        public static void DownloadSampleFile()
        {
            try
            {
                // Create DataTable with sample data
                var sampleData = new System.Data.DataTable();
                // These headers must match the ExportToExcel layout so that an edited sample can
                // be imported the same way as an export.
                sampleData.Columns.Add("Narration Keyword", typeof(string));
                sampleData.Columns.Add("Voucher Type", typeof(string));
                sampleData.Columns.Add("Ledger Name", typeof(string));

                // Add 3 dummy records to make life easier for those who want to edit
                var examples = new[]
                {
                    new { NarrationKeyword = "NEFT", VoucherType = "Payment", LedgerName = "Bank Charges" },
                    new { NarrationKeyword = "RTGS", VoucherType = "Payment", LedgerName = "Transfer Expenses" },
                    new { NarrationKeyword = "IMPS", VoucherType = "Receipt", LedgerName = "Cash Deposits" }
                };

                foreach (var example in examples)
                {
                    var row = sampleData.NewRow();
                    row["Narration Keyword"] = example.NarrationKeyword;
                    row["Voucher Type"] = example.VoucherType;
                    row["Ledger Name"] = example.LedgerName;
                    sampleData.Rows.Add(row);
                }

                // Save the workbook with a sensible filename
                string filename = "Bank_Suspense_Sample_Template.xls";

                ExcelSaveManager.Save(sampleData, filename);

                // The message promises three columns and three examples, so it has to change
                // whenever the table above changes.
                DialogService.ShowInfo("Sample file downloaded successfully.\n\nThe file contains:\n• 3 columns: Narration Keyword, Voucher Type, Ledger Name\n• 3 example records to guide you\n\nYou can modify this file and import it.");
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// Exports the Bank Suspense narration keywords to an Excel file in the standard import format.
        /// </summary>
        /// <param name="suspenseTable">The DataTable containing the Bank Suspense data to export</param>
        public static void ExportToExcel(DataTable suspenseTable)
        {
            try
            {
                // A null table and an empty table are treated the same way, and no file is written
                // for either.
                if (suspenseTable == null || suspenseTable.Rows.Count == 0)
                {
                    MessageBox.Show("No Bank Suspense records to export.", "Export", 
                                  MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Create DataTable with 3 columns: Narration Keyword, Voucher Type, and Ledger Name
                var exportTable = new System.Data.DataTable();
                exportTable.Columns.Add("Narration Keyword", typeof(string));
                exportTable.Columns.Add("Voucher Type", typeof(string));
                exportTable.Columns.Add("Ledger Name", typeof(string));

                // Export all rows directly to the table
                foreach (DataRow row in suspenseTable.Rows)
                {
                    var exportRow = exportTable.NewRow();
                    // The source columns are NarrationKeyword, VoucherSelect and LedgerName,
                    // without spaces, and a missing column throws and ends up in the catch below.
                    // DBNull.ToString() returns an empty string, so empty cells export as blanks.
                    exportRow["Narration Keyword"] = row["NarrationKeyword"]?.ToString() ?? "";
                    exportRow["Voucher Type"] = row["VoucherSelect"]?.ToString() ?? "";
                    exportRow["Ledger Name"] = row["LedgerName"]?.ToString() ?? "";
                    exportTable.Rows.Add(exportRow);
                }

                // Generate filename and save
                string filename = $"Bank_Suspense_{DateTime.Now:yyyy_MM_dd_HHmm}.xls";

                ExcelSaveManager.Save(exportTable, filename);
                
                DialogService.ShowInfo("Bank Suspense records exported successfully.");
            }
            catch (Exception ex)
            {
                // Unlike DownloadSampleFile, this method logs the error itself and shows its own
                // message instead of calling ErrorHandler.
                Logger.LogException(ex, "Error exporting Bank Suspense data to Excel", LogLevel.Warning);
                MessageBox.Show("Failed to export Bank Suspense data to Excel.", "Export Error", 
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
