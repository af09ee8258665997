using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Works out, before a bank statement is imported, which of its rows are already
    /// sitting in Tally. The match key is date + amount + Dr/Cr.
    ///
    /// It is judged against the requested bank ledger's entries over the statement's own
    /// date range, reaching 30 days further back for cheque clearance lag. Cancelled and
    /// optional vouchers are excluded outright.
    /// </summary>
    public class BankTallyMatch
    {
        /// <summary>
        /// Statement row key -> the Tally voucher sitting over it.
        /// </summary>
        private readonly Dictionary<string, ExistingTallyVoucher> _vouchersByRowKey;

        private BankTallyMatch(VoucherPullRequest request,
            Dictionary<string, ExistingTallyVoucher> vouchersByRowKey)
        {
            Request = request;
            _vouchersByRowKey = vouchersByRowKey;
        }

        public VoucherPullRequest Request { get; }
        public int StatementRowCount { get; private set; }
        public int TallyVoucherCount { get; private set; }

        /// <summary>
        /// How many of the pulled voucher rows carried an Amount and a Date we could read.
        /// </summary>
        public int ReadableTallyVoucherCount { get; private set; }

        public decimal MatchedAmount { get; private set; }

        /// <summary>
        /// Count of statement rows already matched in Tally.
        /// </summary>
        public int MatchedCount
        {
            get { return _vouchersByRowKey.Count; }
        }

        public int NewCount
        {
            // Counts statement rows, including rows with an unreadable date or amount, which can
            // never match and so count as new.
            get { return StatementRowCount - MatchedCount; }
        }

        /// <summary>
        /// True when the range contained vouchers but none of them could be read.
        /// </summary>
        public bool CouldNotReadTallyAmounts
        {
            // Tells "Tally had nothing in range" (false) apart from "Tally had entries but none
            // were usable" (true), which would otherwise both show zero matches.
            get { return TallyVoucherCount > 0 && ReadableTallyVoucherCount == 0; }
        }

        /// <summary>
        /// How many matched vouchers were created by this app, as opposed to entered
        /// by hand in Tally or imported by another source.
        /// </summary>
        public int AppCreatedMatchCount
        {
            get { return _vouchersByRowKey.Values.Count(voucher => voucher.IsCreatedByApp); }
        }

        /// <summary>
        /// How many of the matched rows are already in Tally but were NOT created by
        /// this app -- manual entries or another source.
        /// </summary>
        public int OtherSourceMatchCount
        {
            // Counts any matched voucher whose IsCreatedByApp is false.
            get { return MatchedCount - AppCreatedMatchCount; }
        }

        /// <summary>
        /// True when there are matched vouchers and every one of them has a TallyId,
        /// so a voucher that cannot be deleted is never part of a replace set.
        /// </summary>
        public bool CanReplace
        {
            get
            {
                return MatchedCount > 0
                    && _vouchersByRowKey.Values.All(voucher => voucher.HasTallyId);
            }
        }

        public bool IsMatched(string rowKey)
        {
            return rowKey != null && _vouchersByRowKey.ContainsKey(rowKey);
        }

        public ExistingTallyVoucher FindVoucher(string rowKey)
        {
            ExistingTallyVoucher voucher;
            return rowKey != null && _vouchersByRowKey.TryGetValue(rowKey, out voucher)
                ? voucher
                : null;
        }

        /// <summary>
        /// Pulls the bank ledger's entries over the statement's own date range and
        /// matches the two.
        /// </summary>
        public static BankTallyMatch FindInTally(DataTable statement, string bankLedgerName)
        {
            List<DateTime> dates = statement.Rows.Cast<DataRow>()
                .Select(StatementDate)
                .Where(date => date.HasValue)
                .Select(date => date.Value)
                .ToList();

            // Without dates there is no range to pull; Min and Max would throw on an empty list
            // anyway.
            if (dates.Count == 0)
                throw new InvalidOperationException("The statement has no readable dates to check in Tally.");

            var request = new VoucherPullRequest(
                VoucherPullBy.Ledger,
                bankLedgerName,
                dates.Min().AddDays(-30),
                dates.Max(),
                VoucherPullMethod.Collection);

            VoucherPullResult pulled = new PullTallyDataManager(600000).GetVouchers(request);
            // int.MaxValue leaves the row count of the reader unbounded, so every pulled voucher
            // is read.
            DataTable tally = new TallyVoucherReader(bankLedgerName, int.MaxValue).ReadAll(pulled.ResponseXml);
            return Match(statement, tally, request);
        }

        /// <summary>
        /// TallyVoucherCount is every voucher row that is neither cancelled nor optional;
        /// ReadableTallyVoucherCount is the subset that carries both an Amount and a Date.
        ///
        /// Matching statement rows against the readable rows is one linear pass over each:
        /// an index from each voucher's keys (voucher date and bank date) to its rows, then
        /// one lookup per statement row. A voucher is consumed by the first statement row
        /// that matches it.
        /// </summary>
        public static BankTallyMatch Match(DataTable statement, DataTable tallyVouchers,
            VoucherPullRequest request)
        {
            List<DataRow> vouchers = tallyVouchers.Rows.Cast<DataRow>()
                .Where(voucher => !(bool)voucher["IsCancelledOrOptional"])
                .ToList();

            List<DataRow> readable = vouchers
                .Where(voucher => voucher["Amount"] != DBNull.Value
                               && voucher["Date"] != DBNull.Value)
                .ToList();

            var match = new BankTallyMatch(request, new Dictionary<string, ExistingTallyVoucher>())
                {
                    StatementRowCount = statement.Rows.Count,
                    TallyVoucherCount = vouchers.Count,
                    ReadableTallyVoucherCount = readable.Count
                };

            Dictionary<string, List<DataRow>> voucherIndex = IndexByMatchKey(readable);

            // Vouchers already claimed by a statement row; it keeps two identical statement rows
            // from both matching one voucher, e.g. two 500.00 Dr lines on one day need two
            // vouchers.
            var spent = new HashSet<DataRow>();

            // Statement order decides which voucher a row gets: the first row takes the first
            // unspent candidate.
            foreach (DataRow row in statement.Rows)
                match.MatchRow(row, voucherIndex, spent);

            return match;
        }

        private void MatchRow(DataRow row,
            Dictionary<string, List<DataRow>> voucherIndex,
            HashSet<DataRow> spent)
        {
            string rowKey = StatementKey(row);
            List<DataRow> candidates;
            if (rowKey == null || !voucherIndex.TryGetValue(rowKey, out candidates))
                return;

            DataRow voucher = candidates
                .FirstOrDefault(candidate => !spent.Contains(candidate));
            if (voucher == null)
                return;

            spent.Add(voucher);
            // Keyed by the statement's own RowKey column, not the match key, so duplicate
            // date+amount rows stay separate entries.
            _vouchersByRowKey[row["RowKey"].ToString()] = ReadVoucher(voucher);
            // Totals the Tally amount as stored, not the statement's rounded amount.
            MatchedAmount += (decimal)voucher["Amount"];
        }

        /// <summary>
        /// Indexes each voucher under every key its statement row could carry: the
        /// voucher date and, when present and different, the bank date. A voucher
        /// reachable under two keys still matches only one statement row.
        /// </summary>
        private static Dictionary<string, List<DataRow>> IndexByMatchKey(List<DataRow> vouchers)
        {
            var index = new Dictionary<string, List<DataRow>>();

            foreach (DataRow voucher in vouchers)
            {
                foreach (string key in MatchKeys(voucher))
                {
                    if (!index.ContainsKey(key))
                        index[key] = new List<DataRow>();
                    // Candidates keep the order of the pulled vouchers, which is the order in
                    // which they are handed out.
                    index[key].Add(voucher);
                }
            }

            return index;
        }

        /// <summary>
        /// The voucher's keys: one for its date and one for its bank date when that
        /// is set and differs from the voucher date.
        /// </summary>
        private static IEnumerable<string> MatchKeys(DataRow voucher)
        {
            decimal amount = (decimal)voucher["Amount"];
            string drCr = voucher["DebitCredit"].ToString();
            var claimedKeys = new List<string>
            {
                StatementDateKey((DateTime)voucher["Date"], amount, drCr)
            };

            object bankDate = voucher["BankDate"];
            // A bank date equal to the voucher date would add the same key twice and list the
            // voucher twice under it.
            if (bankDate != DBNull.Value && (DateTime)bankDate != (DateTime)voucher["Date"])
                claimedKeys.Add(StatementDateKey((DateTime)bankDate, amount, drCr));

            return claimedKeys;
        }

        private static string StatementKey(DataRow row)
        {
            DateTime? date = StatementDate(row);
            decimal? amount = StatementAmount(row);
            if (date == null || amount == null)
                return null;

            return StatementDateKey(date.Value, amount.Value, DrCr(row));
        }

        /// <summary>
        /// Uses the rounded absolute amount, so the sign does not affect the key.
        /// </summary>
        private static string StatementDateKey(DateTime date, decimal amount, string drCr)
        {
            // Rounds to two places, e.g. -1234.567 becomes "1234.57", and a date of 5 March 2024
            // gives "20240305|1234.57|Dr".
            decimal roundedAmount = Math.Round(Math.Abs(amount), 2);
            return date.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "|" +
                roundedAmount.ToString("0.00", CultureInfo.InvariantCulture) + "|" + drCr;
        }

        /// <summary>
        /// A statement Dr is a Cr on the bank ledger in Tally, and vice versa.
        /// </summary>
        private static string DrCr(DataRow row)
        {
            // Anything not starting with "Dr", including a blank cell, is treated as a statement
            // Cr and maps to "Dr".
            return row["DR# CR# "].ToString().Trim()
                .StartsWith("Dr", StringComparison.OrdinalIgnoreCase) ? "Cr" : "Dr";
        }

        private static DateTime? StatementDate(DataRow row)
        {
            // With no "AUTO DATE" column, every row gets no date and FindInTally throws.
            if (!row.Table.Columns.Contains("AUTO DATE"))
                return null;

            DateTime date;
            return DateTime.TryParseExact(
                DateHelper.FormatDate(row["AUTO DATE"].ToString()),
                "yyyyMMdd",
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out date)
                ? date
                : (DateTime?)null;
        }

        private static decimal? StatementAmount(DataRow row)
        {
            string value = row["Amount 1"].ToString();
            decimal amount;
            // A value with a comma and no point, under a culture whose decimal separator is a
            // comma, is a decimal comma and goes straight to the current culture.
            bool decimalComma = value.Contains(",") && !value.Contains(".")
                && CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ",";
            // The invariant culture is tried first, so "1,234.50" reads as 1234.50 even when the
            // current culture uses a comma as the decimal separator.
            if (!decimalComma && decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out amount)
                || decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out amount))
                return amount;

            return null;
        }

        private static ExistingTallyVoucher ReadVoucher(DataRow row)
        {
            return new ExistingTallyVoucher(
                row["TallyId"].ToString(),
                row["VoucherType"].ToString(),
                (DateTime)row["Date"]);
        }
    }
}
