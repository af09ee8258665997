using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// A single row in the "Import details" grid.
    /// </summary>
    public class ImportDetailRow
    {
        public string DataType { get; private set; }

        public string ImportedData { get; private set; }

        public string TransactionSummary { get; private set; }

        /// <summary>
        /// Create a details row
        /// </summary>
        /// <param name="dataType">What the row describes, e.g. "Template" or a voucher type such as Sales.</param>
        /// <param name="importedData">e.g. "12 vouchers"</param>
        /// <param name="transactionSummary">e.g. "Sales Total: 1,25,000.00"</param>
        public ImportDetailRow(string dataType, string importedData, string transactionSummary = "")
        {
            this.DataType = dataType;
            this.ImportedData = importedData;
            this.TransactionSummary = transactionSummary;
        }
    }

    /// <summary>
    /// Turns an import history entry into the text shown on Home -> "Import details".
    /// </summary>
    public static class ImportDetails
    {
        /// <summary>
        /// en-IN, so amounts are shown as 1,00,000.00 - the way an Indian accountant reads money.
        /// </summary>
        private static readonly CultureInfo Rupees = new CultureInfo("en-IN");

        /// <summary>
        /// What happened, in plain words
        /// </summary>
        public static string DescribeOutcome(ImportLogEntry entry)
        {
            // Any outcome not listed, including a successful one, reads as "Completed".
            switch (entry.Outcome)
            {
                case ImportOutcome.Undone:
                    return "Undone";
                case ImportOutcome.Failed:
                    return "Failed / No records";
                case ImportOutcome.Partial:
                    return "Partial";
                default:
                    return "Completed";
            }
        }

        /// <summary>
        /// The voucher dates covered by the import, e.g. "02-Apr-2026 to 31-May-2026".
        /// </summary>
        public static string DescribeVoucherDates(ImportLogEntry entry)
        {
            // Both dates are needed for a range; with either one missing the result is empty, and
            // callers then leave out the line or row.
            if (!entry.FirstVoucherDate.HasValue || !entry.LastVoucherDate.HasValue)
            {
                return string.Empty;
            }

            // Month names follow the current culture because no culture is passed here, unlike the
            // amounts, which always use en-IN.
            var first = entry.FirstVoucherDate.Value.ToString("dd-MMM-yyyy");
            var last = entry.LastVoucherDate.Value.ToString("dd-MMM-yyyy");

            // A single-day import shows one date, e.g. "02-Apr-2026" rather than "02-Apr-2026 to
            // 02-Apr-2026".
            return first == last ? first : first + " to " + last;
        }

        /// <summary>
        /// The whole thing as plain text.
        /// </summary>
        public static string Describe(ImportLogEntry entry)
        {
            var lines = new List<string>
            {
                "Template: " + entry.TemplateName,
                "Company: " + entry.Company,
                "Imported on: " + entry.Timestamp.ToString("dd-MMM-yyyy HH:mm"),
                "Status: " + DescribeOutcome(entry)
            };

            // File, voucher dates and Tally message are written only when they hold text, so older
            // or failed entries give no empty "File: " lines.
            AddIfRecorded(lines, "File: ", entry.FileName);
            AddIfRecorded(lines, "Voucher dates: ", DescribeVoucherDates(entry));

            lines.Add("Rows in Excel: " + entry.TotalRecords);
            lines.Add(DescribeTallyResult(entry));

            AddIfRecorded(lines, "Tally message: ", entry.ErrorMessage);

            lines.Add("Undo: " + DescribeUndo(entry));

            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>
        /// Same facts as Describe, as grid rows; empty values are dropped here by RemoveAll instead
        /// of AddIfRecorded.
        /// </summary>
        public static List<ImportDetailRow> BuildRows(ImportLogEntry entry)
        {
            // Summary rows first, the transaction breakdown last
            var rows = new List<ImportDetailRow>
            {
                new ImportDetailRow("Template", entry.TemplateName),
                new ImportDetailRow("Company", entry.Company),
                new ImportDetailRow("Imported on", entry.Timestamp.ToString("dd-MMM-yyyy HH:mm")),
                new ImportDetailRow("Status", DescribeOutcome(entry)),
                new ImportDetailRow("File", entry.FileName),
                new ImportDetailRow("Voucher dates", DescribeVoucherDates(entry)),
                new ImportDetailRow("Rows in Excel", entry.TotalRecords.ToString()),
                new ImportDetailRow("Tally result", DescribeTallyResult(entry)),
                new ImportDetailRow("Tally message", entry.ErrorMessage),
                new ImportDetailRow("Undo", DescribeUndo(entry))
            };

            // Blank values are not worth a row
            rows.RemoveAll(row => string.IsNullOrEmpty(row.ImportedData));

            // Added after the RemoveAll, so transaction rows with an empty Imported Data cell,
            // such as the rejection note, are kept.
            rows.AddRange(BuildTransactionRows(entry));

            return rows;
        }

        /// <summary>
        /// One row per voucher type with its count and total, then one row per other kind of
        /// record with its count.
        /// </summary>
        private static List<ImportDetailRow> BuildTransactionRows(ImportLogEntry entry)
        {
            // A null list means the totals were never recorded for this entry, which is not the
            // same as an empty list: an empty list gives no rows at all.
            if (entry.TransactionTotals == null)
            {
                return new List<ImportDetailRow>
                {
                    new ImportDetailRow("Transactions", "Not recorded", "Not available for imports made before this version")
                };
            }

            var rows = entry.TransactionTotals.Select(total =>
            {
                // Records other than vouchers carry only a count
                if (!total.IsVoucher)
                {
                    return new ImportDetailRow(total.Name, total.Count + " created / updated");
                }

                // en-IN grouping, e.g. 125000 shows as 1,25,000.00.
                var amount = total.Amount.ToString("N2", Rupees);

                return new ImportDetailRow(
                    total.Name,
                    total.Count + (total.Count == 1 ? " voucher" : " vouchers"),
                    total.Amount == decimal.Zero ? string.Empty : total.Name + " Total: " + amount);
            }).ToList();

            // The totals come from the request sent, not from Tally's reply, so rejected records
            // are still counted in them; this note says so.
            if (entry.FailedRecords > 0)
            {
                rows.Add(new ImportDetailRow(
                    string.Empty,
                    string.Empty,
                    $"Tally rejected {entry.FailedRecords} record(s); totals above are what was sent to Tally"));
            }

            return rows;
        }

        private static string DescribeTallyResult(ImportLogEntry entry)
        {
            // With no Tally response recorded, the tool's own imported and failed counts are shown
            // instead.
            var r = entry.TallyResponse;
            if (r == null)
            {
                return $"Imported: {entry.ImportedRecords}, Failed: {entry.FailedRecords}";
            }

            return $"Created: {r.Created}, Altered: {r.Altered}, Ignored: {r.Ignored}, Errors: {r.Errors}";
        }

        private static string DescribeUndo(ImportLogEntry entry)
        {
            // When undone, the time and the delete counts are added only when they were recorded.
            if (entry.IsUndone)
            {
                var text = "Undone";
                if (entry.UndoneAt.HasValue)
                {
                    text += " on " + entry.UndoneAt.Value.ToString("dd-MMM-yyyy HH:mm");
                }

                if (entry.UndoResponse != null)
                {
                    text += $" ({entry.UndoResponse.Deleted} deleted, {entry.UndoResponse.Errors} errors)";
                }

                return text;
            }

            // CanUndo is read only when the import has not been undone.
            return entry.CanUndo ? "Available" : "Not available for this import";
        }

        private static void AddIfRecorded(List<string> lines, string label, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                lines.Add(label + value);
            }
        }
    }
}
