/*
 * Reads and edits a DataTable of bank statement rows through fixed column names ("Ledger 1",
 * "Amount 1", "DR# CR# ", "Narration", "Detected Ledger Name"). A row counts as pending suspense
 * when its ledger text is blank or contains "Suspense A/C"; otherwise it counts as cleared, and
 * most counts, sums and groupings start from that split. Some methods add computed columns in
 * place (SrNo, AmountSortKey, Party Detected), and later methods read those columns back. Grouping
 * buckets rows case-insensitively by ledger or party text and splits amounts into debit and credit
 * by the direction column. Keyword rules are built from detected ledger names through the
 * detection engine, applied to pending rows, and can be reverted to "Suspense A/C".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Helpers for the bank suspense table.
    /// </summary>
    public static class BankSuspenseTable
    {
        /// <summary>
        /// Inserts a "SrNo" column at position 0 and sets all rows from 1..N.
        /// </summary>
        public static void AddSerialNumberColumn(DataTable table)
        {
            // SetOrdinal(0) moves the new column to the front after Add. Numbers follow the
            // current Rows collection order, not any view or sort order, so three rows get 1, 2, 3
            // in that order.
            DataColumn col = new DataColumn("SrNo", typeof(int));
            table.Columns.Add(col);
            col.SetOrdinal(0);

            int sn = 1;
            foreach (DataRow row in table.Rows)
            {
                row["SrNo"] = sn;
                sn++;
            }
            // The table is renamed as a side effect, so anything that looks the table up by name
            // afterwards sees "BankSuspenseClear".
            table.TableName = "BankSuspenseClear";
        }

        /// <summary>
        /// Adds a numeric sort key holding the absolute value of the "Amount 1" column.
        /// </summary>
        public static void AddAmountSortColumn(DataTable table)
        {
            // The column check makes a second call a no-op, so keys already stored are not
            // recomputed after amounts change.
            if (table == null || table.Columns.Contains("AmountSortKey"))
                return;

            table.Columns.Add(new DataColumn("AmountSortKey", typeof(double)));
            foreach (DataRow row in table.Rows)
                row["AmountSortKey"] = GetAmountSortKey(row);
        }

        private static double GetAmountSortKey(DataRow row)
        {
            if (!row.Table.Columns.Contains("Amount 1"))
                return 0;

            // Parsing uses NumberStyles.Any with the invariant culture, so "1,234.50" gives 1234.5
            // and "(100)" gives -100. DBNull, whose text is empty, and any unparsable text give 0.
            if (!double.TryParse(
                    row["Amount 1"]?.ToString(),
                    NumberStyles.Any,
                    CultureInfo.InvariantCulture,
                    out double amount))
                return 0;

            // Taking the absolute value sorts rows by size whatever their sign, so -250 and 250
            // both get the key 250.
            return Math.Abs(amount);
        }

        /// <summary>
        /// A blank ledger or one containing "Suspense A/C" anywhere, in any case, is pending. For
        /// example, "HDFC suspense a/c" is pending. A null row or a table without "Ledger 1" reads
        /// as blank, so it is pending too.
        /// </summary>
        public static bool IsPendingSuspense(DataRow row)
        {
            string ledger = GetLedgerName(row);
            if (string.IsNullOrEmpty(ledger))
                return true;

            return ledger.IndexOf("Suspense A/C", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public static bool IsClearedSuspense(DataRow row)
        {
            // Cleared is the exact complement of pending, so the pending and cleared results
            // together cover every row.
            return !IsPendingSuspense(row);
        }

        private static string GetLedgerName(DataRow row)
        {
            if (row == null || !row.Table.Columns.Contains("Ledger 1"))
                return string.Empty;

            // Trimming makes a whitespace-only ledger count as blank, and therefore as pending.
            return row["Ledger 1"]?.ToString().Trim() ?? string.Empty;
        }

        public static int CountPendingSuspense(DataTable table)
        {
            if (table == null)
                return 0;

            // AcceptChanges drops deleted rows from Rows and marks added or modified rows
            // Unchanged before counting. Reading a deleted row's value would throw, so this step
            // matters. The side effect is that callers lose the RowState change tracking.
            table.AcceptChanges();

            int count = 0;
            foreach (DataRow row in table.Rows)
            {
                if (IsPendingSuspense(row))
                    count++;
            }
            return count;
        }

        /// <summary>Sums the amounts of rows whose DR#/CR# direction starts with the given prefix.</summary>
        public static AmountTotal SumAmountByDirection(
            IEnumerable<DataRow> rows, string directionPrefix)
        {
            // A null sequence returns a fresh, unfilled total rather than null.
            AmountTotal t = new AmountTotal();
            if (rows == null)
                return t;

            foreach (DataRow row in rows)
            {
                if (HasDirection(row, directionPrefix))
                {
                    t.Total += GetAmount(row);
                    t.Count++;
                }
            }
            return t;
        }

        private static bool HasDirection(DataRow row, string directionPrefix)
        {
            // The column name must match exactly, including its trailing space. The direction text
            // is then matched by prefix, so "Dr", "DR" and "Dr." all match the prefix "Dr".
            if (!row.Table.Columns.Contains("DR# CR# "))
                return false;

            string dir = row["DR# CR# "]?.ToString().Trim();
            return !string.IsNullOrEmpty(dir)
                && dir.StartsWith(directionPrefix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Amounts are summed with the sign they parse to. This differs from AmountSortKey, which
        /// stores absolute values.
        /// </summary>
        public static decimal SumPendingSuspenseAmount(DataTable table)
        {
            if (table == null || !table.Columns.Contains("Amount 1"))
                return 0;

            decimal sum = 0;
            foreach (DataRow row in table.Rows)
            {
                if (IsPendingSuspense(row))
                    sum += GetAmount(row);
            }
            return sum;
        }

        public static decimal SumClearedSuspenseAmount(DataTable table)
        {
            if (table == null || !table.Columns.Contains("Amount 1"))
                return 0;

            decimal sum = 0;
            foreach (DataRow row in table.Rows)
            {
                if (IsClearedSuspense(row))
                    sum += GetAmount(row);
            }
            return sum;
        }

        private static decimal GetAmount(DataRow row)
        {
            if (!row.Table.Columns.Contains("Amount 1"))
                return 0;

            // Here decimal.TryParse uses the current culture and default number style. So "(100)"
            // gives 0 here, while the sort key reads it as 100, and a comma-decimal culture can
            // read "1,5" differently from the sort key.
            if (!decimal.TryParse(row["Amount 1"]?.ToString(), out decimal amt))
                return 0;

            return amt;
        }

        public static void AddPartyDetectedColumn(DataTable table)
        {
            if (table == null || table.Columns.Contains("Party Detected"))
                return;

            // The empty-string default means rows added later get "" rather than DBNull.
            var col = new DataColumn("Party Detected", typeof(string))
            {
                DefaultValue = string.Empty,
            };
            table.Columns.Add(col);

            foreach (DataRow row in table.Rows)
                row["Party Detected"] = GetPartyDetected(table, row);
        }

        private static string GetPartyDetected(DataTable table, DataRow row)
        {
            // A non-blank detected ledger wins. Only when it is blank is a party name taken from
            // the narration text.
            string detected = GetColumnValue(table, row, "Detected Ledger Name").Trim();
            if (!string.IsNullOrEmpty(detected))
                return detected;

            string narration = GetColumnValue(table, row, "Narration");
            return PartyNameExtractor.Extract(narration);
        }

        public static int CountPendingPartyDetected(DataTable table)
        {
            // Both columns must exist, because the check reads the party text and the pending
            // state of each row.
            if (table == null
                || !table.Columns.Contains("Party Detected")
                || !table.Columns.Contains("Ledger 1"))
                return 0;

            int count = 0;
            foreach (DataRow row in table.Rows)
            {
                if (IsPendingPartyDetected(table, row))
                    count++;
            }
            return count;
        }

        private static bool IsPendingPartyDetected(DataTable table, DataRow row)
        {
            // A row counts only when its party text is non-blank and its ledger still marks it as
            // pending.
            string party = row["Party Detected"]?.ToString().Trim();
            return !string.IsNullOrEmpty(party) && IsPendingSuspense(row);
        }

        public static bool IsAmountColumnNumeric(DataTable table)
        {
            if (table == null || !table.Columns.Contains("Amount 1"))
                return false;

            // This checks the column's declared type, not its contents. A string column full of
            // numeric text returns false, as do types such as byte or uint that are not in the
            // list.
            Type t = table.Columns["Amount 1"].DataType;
            return t == typeof(double) || t == typeof(int) || t == typeof(long)
                || t == typeof(decimal) || t == typeof(float)
                || t == typeof(short);
        }

        public static List<LedgerTotal> GetClearedLedgerTotals(DataTable table)
        {
            if (table == null || !table.Columns.Contains("Ledger 1"))
                return new List<LedgerTotal>();

            // Only cleared rows are grouped, keyed by trimmed ledger name. The result orders by
            // TotalAmount descending, with ties broken alphabetically ignoring case.
            return GroupRowsByText(
                    table.Rows.Cast<DataRow>().Where(IsClearedSuspense),
                    GetLedgerName)
                .OrderByDescending(l => l.TotalAmount)
                .ThenBy(l => l.LedgerName, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        public static List<LedgerTotal> GetDetectedPartyTotals(
            DataTable table, string pendingPartyRowFilter)
        {
            if (table == null || !table.Columns.Contains("Party Detected"))
                return new List<LedgerTotal>();

            // Rows come from DataTable.Select using the caller's filter expression. The result
            // orders by row count first, then by total, then by name.
            return GroupRowsByText(table.Select(pendingPartyRowFilter), GetPartyDetectedValue)
                .OrderByDescending(x => x.RowCount)
                .ThenByDescending(x => x.TotalAmount)
                .ThenBy(x => x.LedgerName, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        private static string GetPartyDetectedValue(DataRow row)
        {
            return row["Party Detected"]?.ToString().Trim() ?? string.Empty;
        }

        private static IEnumerable<LedgerTotal> GroupRowsByText(
            IEnumerable<DataRow> rows, Func<DataRow, string> getText)
        {
            // The case-insensitive keys put "ABC Traders" and "abc traders" in one bucket, named
            // with whichever spelling appears first.
            var groups = new Dictionary<string, LedgerTotal>(
                StringComparer.OrdinalIgnoreCase);

            foreach (DataRow row in rows)
            {
                string text = getText(row);
                // Fetching the bucket, or creating and adding it when absent, means every row with
                // the same text updates the same LedgerTotal instance.
                var total = groups.TryGetValue(text, out LedgerTotal foundTotal)
                    ? foundTotal : new LedgerTotal { LedgerName = text };
                if (!groups.ContainsKey(text))
                    groups.Add(text, total);
                AddAmounts(total, row);
            }

            // Dictionary values come back in no promised order, so both callers sort them
            // afterwards.
            return groups.Values;
        }

        public static List<LedgerTotal> FilterLedgerTotals(
            IReadOnlyList<LedgerTotal> ledgerTotals,
            string searchText)
        {
            if (ledgerTotals == null)
                return new List<LedgerTotal>();

            // A blank search returns a new list holding every total, in the original order.
            if (string.IsNullOrWhiteSpace(searchText))
                return ledgerTotals.ToList();

            // Matched names go into a case-insensitive set. The filter then keeps every total
            // whose name is in that set, preserving the input order.
            HashSet<string> matches = new HashSet<string>(
                SearchMatcher.FindMatches(
                    ledgerTotals.Select(ledger => ledger.LedgerName),
                    searchText,
                    ledgerTotals.Count),
                StringComparer.OrdinalIgnoreCase);

            return ledgerTotals
                .Where(ledgerTotal => matches.Contains(ledgerTotal.LedgerName)).ToList();
        }

        private static void AddAmounts(LedgerTotal total, DataRow row)
        {
            // RowCount counts every row, including rows whose direction is neither Dr nor Cr. So
            // RowCount can exceed Debit.Count plus Credit.Count.
            total.RowCount++;

            // Dr is tested first and the method returns, so a row is added to at most one side.
            if (HasDirection(row, "Dr"))
            {
                total.Debit.Total += GetAmount(row);
                total.Debit.Count++;
                return;
            }

            if (HasDirection(row, "Cr"))
            {
                total.Credit.Total += GetAmount(row);
                total.Credit.Count++;
            }
        }

        public static int ApplyLedgerOrVoucher(
            DataRow[] dataRows, string changedValue, int columnIndex)
        {
            // Only index 1 ("Ledger 1") and index 3 ("Voucher Select") are editable. Any other
            // index changes nothing and returns 0.
            string columnName = GetEditableColumnName(columnIndex);
            if (columnName == null)
                return 0;

            int changedCount = 0;
            foreach (DataRow row in dataRows)
            {
                // A row is written only when its value differs ignoring case. Setting "Suspense
                // A/C" over "suspense a/c" leaves the row untouched and uncounted, so the return
                // value is the number of rows actually changed.
                if (!string.Equals(
                        GetColumnValue(row.Table, row, columnName),
                        changedValue,
                        StringComparison.OrdinalIgnoreCase))
                {
                    row[columnName] = changedValue;
                    changedCount++;
                }
            }
            return changedCount;
        }

        private static string GetEditableColumnName(int columnIndex)
        {
            switch (columnIndex)
            {
                case 1: return "Ledger 1";
                case 3: return "Voucher Select";
            }
            return null;
        }

        public static DataRow[] RowsHoldingLedger(DataTable table, string ledgerName)
        {
            if (table == null || !table.Columns.Contains("Ledger 1"))
                return new DataRow[0];

            // A null name becomes empty, so it selects rows whose ledger is blank. Both sides are
            // trimmed and compared ignoring case.
            string current = (ledgerName ?? string.Empty).Trim();
            return table.Rows.Cast<DataRow>()
                .Where(row => BankSuspenseTable.IsLedgerMatch(row, current))
                .ToArray();
        }

        public static int RevertLedgerOnMatchingRows(IEnumerable<DataRow> rows, string appliedLedger)
        {
            if (rows == null || string.IsNullOrWhiteSpace(appliedLedger))
                return 0;

            string current = appliedLedger.Trim();
            // A rule that already points at the suspense ledger has nothing to undo, so it returns
            // 0.
            if (current.Equals("Suspense A/C", StringComparison.OrdinalIgnoreCase))
                return 0;

            int reverted = 0;
            foreach (DataRow row in rows)
            {
                if (!BankSuspenseTable.IsLedgerMatch(row, current))
                    continue;

                // Writing "Suspense A/C" makes the row pending again for every pending and cleared
                // check.
                row["Ledger 1"] = "Suspense A/C";
                reverted++;
            }
            return reverted;
        }

        /// <summary>
        /// Reverts to the suspense ledger all rows whose narration contains the rule's keyword
        /// and that still hold the rule's ledger.
        /// </summary>
        public static int RevertAiRule(DataTable table, BankSuspenseAiEntity aiRecord)
        {
            if (table == null || aiRecord == null || string.IsNullOrWhiteSpace(aiRecord.NarrationKeyword))
                return 0;

            // Rows are first narrowed to those whose narration contains the keyword. The revert
            // then further limits them to rows whose ledger still equals the rule's ledger, and a
            // blank rule ledger reverts nothing.
            return BankSuspenseTable.RevertLedgerOnMatchingRows(
                table.Rows.Cast<DataRow>()
                    .Where(row => NarrationContainsKeyword(row, aiRecord.NarrationKeyword)).ToArray(),
                aiRecord.LedgerName);
        }

        private static bool IsLedgerMatch(DataRow row, string ledgerName)
        {
            return string.Equals(GetLedgerName(row), ledgerName, StringComparison.OrdinalIgnoreCase);
        }

        private static bool NarrationContainsKeyword(DataRow row, string narrationKeyword)
        {
            string narration = GetColumnValue(
                row.Table, row, "Narration");
            // Only the keyword is trimmed, and the comparison ignores case. A missing Narration
            // column reads as "", so no row matches.
            return narration.IndexOf(
                narrationKeyword.Trim(),
                StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public static int CountNarrationMatches(DataTable bankStatementTable, string narrationKeyword)
        {
            if (bankStatementTable == null
                || string.IsNullOrWhiteSpace(narrationKeyword)
                || !bankStatementTable.Columns.Contains("Narration"))
                return 0;

            // Both sides are lower-cased with the current culture, trimmed, and then compared
            // ordinally. Keyword "  NEFT " therefore matches narration "neft-123".
            string kw = narrationKeyword.ToLower().Trim();
            int count = 0;
            foreach (DataRow row in bankStatementTable.Rows)
            {
                string nar = (row["Narration"]?.ToString().ToLower().Trim()) ?? string.Empty;
                if (nar.Contains(kw))
                    count++;
            }
            return count;
        }

        public static void ApplyAiRules(
            DataTable table,
            IEnumerable<BankSuspenseAiEntity> aiRecords)
        {
            // Only pending rows are touched. The rules are enumerated again for each pending row,
            // in their given order.
            foreach (DataRow row in table.Rows)
            {
                if (!IsPendingSuspense(row))
                    continue;

                string nar = row["Narration"]?.ToString().ToLower() ?? string.Empty;

                // The first rule whose keyword appears in the narration wins, and the loop stops
                // there. This holds even when that rule has a blank ledger, which then leaves the
                // ledger unchanged and keeps later rules from applying.
                foreach (var entity in aiRecords)
                {
                    string keyword = entity.NarrationKeyword ?? string.Empty;
                    if (string.IsNullOrEmpty(keyword))
                        continue;

                    // Case is ignored after lower-casing and trimming both sides, so keyword "Rent
                    // " matches narration "RENT PAID JAN".
                    if (nar.ToLower().Trim().Contains(keyword.ToLower().Trim()))
                    {
                        if (!string.IsNullOrEmpty(entity.LedgerName))
                            row["Ledger 1"] = entity.LedgerName;
                        // The voucher is overwritten only when the rule carries one. Either way,
                        // matching stops for this row.
                        if (string.IsNullOrEmpty(entity.VoucherSelect))
                            break;
                        row["Voucher Select"] = entity.VoucherSelect;
                        break;
                    }
                }
            }
        }

        private static string GetColumnValue(DataTable table, DataRow row, string columnName)
        {
            // A missing column yields "" instead of throwing, and DBNull also reads as "".
            if (!table.Columns.Contains(columnName))
                return string.Empty;

            return row[columnName]?.ToString() ?? string.Empty;
        }

        public static List<BankSuspenseAiEntity> BuildAiRecordsFromDetectedLedgers(
            DataTable table,
            LedgerDetectionEngine engine,
            int minimumConfidence)
        {
            var results = new List<BankSuspenseAiEntity>();
            if (engine == null || table == null || !table.Columns.Contains("Detected Ledger Name"))
                return results;

            var names = GetDetectedLedgerNames(table);
            // Names are grouped ignoring case, so one record is built per distinct name. Its Count
            // is the number of rows carrying that name in any casing.
            foreach (var group in names.GroupBy(name => name, StringComparer.OrdinalIgnoreCase))
                results.Add(BuildAiRecordForGroup(engine, group.Key, group.Count(), minimumConfidence));

            return results;
        }

        private static List<string> GetDetectedLedgerNames(DataTable table)
        {
            var names = new List<string>();
            foreach (DataRow row in table.Rows)
            {
                string name = row["Detected Ledger Name"]?.ToString().Trim();
                if (!string.IsNullOrWhiteSpace(name))
                    names.Add(name);
            }
            return names;
        }

        private static BankSuspenseAiEntity BuildAiRecordForGroup(
            LedgerDetectionEngine engine,
            string detectedLedger,
            int count,
            int minimumConfidence)
        {
            // The detected name is passed as both arguments. The suggestion is used only if it
            // exists and reaches the minimum. For example, with a minimum of 80 and a confidence
            // of 75, the record keeps the keyword and count but gets a blank ledger and voucher.
            LedgerSuggestion suggestion = engine.Detect(detectedLedger, detectedLedger);
            bool applyLedger = suggestion.HasSuggestion
                && suggestion.ConfidencePercent >= minimumConfidence;

            // The keyword is the detected ledger name itself, so applying the rule matches
            // narrations that contain that name.
            return new BankSuspenseAiEntity
            {
                Count = count,
                NarrationKeyword = detectedLedger,
                LedgerName = applyLedger ? suggestion.LedgerName : string.Empty,
                VoucherSelect = applyLedger ? suggestion.VoucherType : string.Empty
            };
        }
    }
}
