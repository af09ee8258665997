/*
 * Holds the data shapes for ledger summaries, extracted tables, saved logins and API errors, with
 * no logic beyond small lookups. Raw tables keep each row as a string array, while cleaned tables
 * keep each row as a dictionary keyed by column key, along with extra per-row fields. A fixed
 * column layout gives the keys, labels and relative fill weights of a bank statement table. Saved
 * logins come in two shapes, the current one and an older one. The session-expired exception
 * extends the general API exception, so the order of catch blocks decides which handler sees it.
 */
using System;
using System.Collections.Generic;

namespace ExcelToTally
{
    public class DraviViaLedgerSummary
    {
        public string DocumentId { get; set; }
        public DateTime GeneratedAt { get; set; }
        public int TotalGroups { get; set; }
        public int TotalTransactionsGrouped { get; set; }
        public List<DraviViaLedgerGroup> Groups { get; set; }

        /// <summary>
        /// False when Groups is null as well as when it is empty, so one test covers both cases.
        /// </summary>
        public bool HasGroups => Groups != null && Groups.Count > 0;
    }

    public static class DraviViaBankColumns
    {
        public const string DescriptionKey = "description";
        public const string SerialNumberKey = "srNo";

        /// <summary>
        /// The fill weights add up to 100 (5+10+12+40+11+11+11), and Description has the largest
        /// share at 40.
        /// </summary>
        public static readonly DraviViaCleanedColumn[] All = new[]
        {
            new DraviViaCleanedColumn { Key = SerialNumberKey, Label = "Sr No", FillWeight = 5 },
            new DraviViaCleanedColumn { Key = "date", Label = "Date", FillWeight = 10 },
            new DraviViaCleanedColumn { Key = "referenceNo", Label = "Reference No", FillWeight = 12 },
            new DraviViaCleanedColumn { Key = DescriptionKey, Label = "Description", FillWeight = 40 },
            new DraviViaCleanedColumn { Key = "debit", Label = "Debit", FillWeight = 11 },
            new DraviViaCleanedColumn { Key = "credit", Label = "Credit", FillWeight = 11 },
            new DraviViaCleanedColumn { Key = "balance", Label = "Balance", FillWeight = 11 }
        };
    }

    public class DraviViaCleanedColumn
    {
        public string Key { get; set; }
        public string Label { get; set; }
        public string Original { get; set; }
        public string Type { get; set; }
        public int FillWeight { get; set; }
    }

    public class DraviViaCleanedRow
    {
        public Dictionary<string, string> Data { get; set; }
        public string ExtractedLedgerName { get; set; }
        public string VoucherType { get; set; }
        public bool IsMissingEntry { get; set; }

        /// <summary>
        /// Gives string.Empty both when Data is null and when the key is absent, so a caller cannot
        /// tell these apart from a stored empty string. A key that is present with a null value
        /// still returns null. A null columnKey makes TryGetValue throw ArgumentNullException when
        /// Data is set.
        /// </summary>
        public string ValueOf(string columnKey)
        {
            string value;
            if (Data != null && Data.TryGetValue(columnKey, out value)) return value;
            return string.Empty;
        }
    }

    public class DraviViaCleanedTable
    {
        public int TableIndex { get; set; }
        public int? PageNumber { get; set; }
        /// <summary>
        /// RowCount and ColumnCount are plain settable values, not computed from Rows or Columns,
        /// so they can differ from the list sizes.
        /// </summary>
        public int RowCount { get; set; }
        public int ColumnCount { get; set; }
        public bool HeaderDetected { get; set; }
        public List<DraviViaCleanedColumn> Columns { get; set; }
        public List<DraviViaCleanedRow> Rows { get; set; }
    }

    public class DraviViaCleanedTables
    {
        public string DocumentId { get; set; }
        public string FileName { get; set; }
        public int TableCount { get; set; }
        public int TotalTables { get; set; }
        public List<DraviViaCleanedTable> Tables { get; set; }
        public string UserMessage { get; set; }
    }

    public class DraviViaRawTable
    {
        public int TableIndex { get; set; }
        public int? PageNumber { get; set; }
        /// <summary>
        /// As in the cleaned table, these counts are stored separately and nothing here checks them
        /// against Rows or the length of each row array.
        /// </summary>
        public int RowCount { get; set; }
        public int ColumnCount { get; set; }
        public List<string[]> Rows { get; set; }
    }

    public class DraviViaRawTables
    {
        public string DocumentId { get; set; }
        public string FileName { get; set; }
        public int TableCount { get; set; }
        public List<DraviViaRawTable> Tables { get; set; }
    }

    public class DraviViaStoredLogin
    {
        public string Email { get; set; }
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public string DeviceToken { get; set; }
        public bool KeepSignedIn { get; set; }
    }

    public class DraviViaRememberedDevice
    {
        public string DeviceToken { get; set; }
    }

    /// <summary>
    /// Uses RememberPassword instead of KeepSignedIn and has no DeviceToken, so it must stay
    /// separate from DraviViaStoredLogin to read logins saved in the older shape.
    /// </summary>
    public class DraviViaLoginSavedByOlderVersion
    {
        public string Email { get; set; }
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public bool RememberPassword { get; set; }
    }

    public class DraviViaApiException : Exception
    {
        /// <summary>
        /// Only the two-argument constructor sets this, so it stays null after the message-only and
        /// inner-exception constructors.
        /// </summary>
        public string ErrorCode { get; private set; }

        public DraviViaApiException(string message) : base(message) { }

        public DraviViaApiException(string message, string errorCode) : base(message) { ErrorCode = errorCode; }

        public DraviViaApiException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Derives from DraviViaApiException, so a catch for that type also catches expired sessions
    /// unless this type is caught first.
    /// </summary>
    public class DraviViaSessionExpiredException : DraviViaApiException
    {
        /// <summary>
        /// Has only a message constructor, so it carries no ErrorCode and no inner exception.
        /// </summary>
        public DraviViaSessionExpiredException(string message) : base(message) { }
    }
}
