using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    //Applies the voucher/re-export choices for an existing Tally match to a bank export:
    //trimming rows that would be duplicates on export, or collecting vouchers to delete first.
    public static class BankPartialExport
    {
        //Trims the export down to cleared-suspense rows only so they can be posted now.
        //Remembers which rows were exported and how many rows remain pending, so progress
        //can be tracked afterwards.
        public static DataTable PrepareClearedOnly(DataTable fullTable, ExtraInfo extraInfo)
        {
            // These keys are saved as exported; the rest stay in RemainingRowCount for a later
            // pending run.
            List<DataRow> clearedRows = fullTable.Rows.Cast<DataRow>().Where(BankSuspenseTable.IsClearedSuspense).ToList();

            extraInfo.IsClearedOnlyExport = true;
            extraInfo.NewlyExportedRowKeys = BankRowKeys.ReadKeys(clearedRows);
            extraInfo.RemainingRowCount = fullTable.Rows.Count - clearedRows.Count;
            // A cloned table, so the full table stays whole for MarkPostedPendingRows.
            return CloneRows(fullTable, clearedRows);
        }

        //Applies the user's choice about matching existing Tally vouchers to an export table:
        //- null or ExportAll: unchanged.
        //- Replace: delete the matched vouchers from Tally right before posting the export.
        //- DontExport: drop the already-exported rows from the posted table.
        //For cleared-only exports, DontExport also marks pending rows already in Tally
        //as exported so later pending runs don't post them again.
        public static DataTable ApplyExistingEntriesDecision(DataTable exportTable, DataTable fullTable, ExistingEntriesDecision decision, ExtraInfo extraInfo)
        {
            if (decision == null || decision.Choice == ExistingEntriesChoice.ExportAll) return exportTable;

            if (decision.Choice == ExistingEntriesChoice.Replace)
            {
                // Only rows still in the export table are replaced; matches for rows trimmed out
                // earlier are left alone.
                extraInfo.TallyVouchersToReplace = FindVouchersToReplace(exportTable, decision.Match);
                return exportTable;
            }

            if (extraInfo.IsClearedOnlyExport)
            {
                // Uses the full table because pending rows were already removed from a
                // cleared-only export table; NewlyExportedRowKeys must already be set by
                // PrepareClearedOnly.
                MarkPostedPendingRows(fullTable, decision.Match, extraInfo);
            }

            List<DataRow> remainingRows = exportTable.Rows.Cast<DataRow>()
                .Where(row => !decision.Match.IsMatched(GetRowKey(row)))
                .ToList();
            return CloneRows(exportTable, remainingRows);
        }

        //How many rows of this export will be skipped by the Don't Export choice - for reporting.
        public static int CountRowsToSkip(IEnumerable<DataRow> exportRows, BankTallyMatch match)
        {
            return exportRows.Count(row => match.IsMatched(GetRowKey(row)));
        }

        //The match behind each exportable-but-already-posted row, for per-voucher replacing.
        private static List<ExistingTallyVoucher> FindVouchersToReplace(DataTable exportTable, BankTallyMatch match)
        {
            return exportTable.Rows.Cast<DataRow>()
                .Select(row => match.FindVoucher(GetRowKey(row)))
                .Where(voucher => voucher != null)
                .ToList();
        }

        //Marks every pending row already posted in Tally as exported so a later run
        //doesn't post it again.
        private static void MarkPostedPendingRows(DataTable fullTable, BankTallyMatch match, ExtraInfo extraInfo)
        {
            List<string> newlySkippedKeys = fullTable.Rows.Cast<DataRow>()
                .Where(BankSuspenseTable.IsPendingSuspense)
                .Select(GetRowKey)
                .Where(match.IsMatched)
                .ToList();

            extraInfo.NewlyExportedRowKeys.AddRange(newlySkippedKeys);
            // Example: 10 rows, 4 cleared and 2 pending matched in Tally gives 6 remaining, then
            // 4.
            extraInfo.RemainingRowCount -= newlySkippedKeys.Count;
        }

        //Reads one row's identity key, or null when it has none.
        private static string GetRowKey(DataRow row)
        {
            // Returns null, not empty, because ReadKeys drops empty keys.
            return BankRowKeys.ReadKeys(new[] { row }).FirstOrDefault();
        }

        //Copies the given rows into a fresh table so the export only processes those rows.
        private static DataTable CloneRows(DataTable table, IEnumerable<DataRow> rows)
        {
            // Clone copies the columns, including RowKey, without rows, so imported rows keep
            // their keys.
            DataTable clonedTable = table.Clone();

            foreach (DataRow row in rows)
            {
                clonedTable.ImportRow(row);
            }

            return clonedTable;
        }
    }
}
