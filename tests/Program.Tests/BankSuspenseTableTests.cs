/*
 * Checks BankSuspenseMappings and BankSuspenseTable on small in-memory statements that carry only
 * the columns these rules read, and SuspenseClearMigrationHelper against real files. Saved
 * keywords belong to a company. Tests that save some load a company name holding a fresh GUID, so
 * runs do not see each other's records. The migration test keeps the bytes of each file it
 * overwrites and puts them back at the end, even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace ExcelToTally.Tests
{
    /// <summary>
    /// The rules of the bank suspense screen: saved keywords clear pending rows and can be
    /// reverted, a cleared ledger moves back to Suspense A/C, and cleared rows total by ledger.
    /// </summary>
    public class BankSuspenseTableTests
    {
        /// <summary>
        /// Row values are narration, Ledger 1, side, amount and voucher type, in column order.
        /// </summary>
        private static DataTable Statement(params object[][] rows)
        {
            var table = new DataTable { Columns = { "Narration", "Ledger 1", "DR# CR# ", "Amount 1", "Voucher Select" } };
            foreach (object[] row in rows)
                table.Rows.Add(row);
            return table;
        }

        private static string Ledger(DataTable table, int row) => table.Rows[row]["Ledger 1"].ToString();

        [Fact]
        public void SavedKeywordClearsOnlyPendingRowsAndRevertPutsThemBack()
        {
            DataTable table = Statement(
                new object[] { "NEFT ACME TRADERS 0041", "Suspense A/C", "Dr.", "1000", "Payment" },
                new object[] { "NEFT ACME TRADERS 0042", "Office Rent", "Dr.", "500", "Payment" },
                new object[] { "ATM CASH", "Suspense A/C", "Dr.", "200", "Payment" });
            var mappings = BankSuspenseMappings.LoadForCompany("Bank test " + Guid.NewGuid().ToString("N"));
            // SearchText is a DataTable filter expression. ColumnIndex 1 is Ledger 1 in this
            // table's column order.
            mappings.Remember(new BankSuspenseClearExRecord { SearchText = "Narration LIKE '%ACME%'", Keyword = "ACME", Ledger = "Acme Traders", ColumnIndex = 1 });
            // A keyword that only points back to suspense is never kept.
            mappings.Remember(new BankSuspenseClearExRecord { SearchText = "Narration LIKE '%ATM%'", Ledger = "Suspense A/C", ColumnIndex = 1 });

            mappings.ApplyTo(table);
            // Row 0 is pending and matches, so it takes Acme Traders. Row 1 matches but already
            // holds a ledger and is left alone. Row 2 would match only the suspense keyword, which
            // was not kept.
            Assert.Equal(new[] { "Acme Traders", "Office Rent", "Suspense A/C" }, new[] { Ledger(table, 0), Ledger(table, 1), Ledger(table, 2) });
            Assert.Equal(1, mappings.AppliedKeywordCount);
            // Only row 2 still sits on Suspense A/C.
            Assert.Equal(1, BankSuspenseTable.CountPendingSuspense(table));

            // Returns the one row put back. The keyword itself stays remembered, so the count of
            // applied keywords is unchanged.
            Assert.Equal(1, mappings.RevertAllApplied(table));
            Assert.Equal(new[] { "Suspense A/C", "Office Rent", "Suspense A/C" }, new[] { Ledger(table, 0), Ledger(table, 1), Ledger(table, 2) });
            Assert.Equal(1, mappings.AppliedKeywordCount);

            // Another company's keywords go through the same rule set.
            Assert.Equal(1, BankSuspenseMappings.ApplyRecords(table, new[] { new BankSuspenseClearExRecord { SearchText = "Narration LIKE '%ATM%'", Ledger = "Cash", ColumnIndex = 1 } }));
            Assert.Equal("Cash", Ledger(table, 2));
        }

        [Fact]
        public void MigratingLegacyKeywordsLeavesAnUnreadableSavedFileAlone()
        {
            // The real saved-keyword file and the legacy file under the user's application data
            // are used. Their bytes, null when absent, are kept for the finally block.
            string target = FilePathManager.GetSuspenseClearFilePath();
            string legacyRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CISCO-Ex");
            string legacy = Path.Combine(legacyRoot, "META-DATA", "ASSEMBLY", "suspenseClear.json");
            byte[] Keep(string path) => File.Exists(path) ? File.ReadAllBytes(path) : null;
            void Put(string path, byte[] bytes) { if (bytes == null) File.Delete(path); else File.WriteAllBytes(path, bytes); }
            byte[] savedTarget = Keep(target), savedLegacy = Keep(legacy);
            bool hadLegacyRoot = Directory.Exists(legacyRoot);
            Directory.CreateDirectory(Path.GetDirectoryName(legacy));
            try
            {
                // JSON cut off inside an array, so it cannot be parsed.
                const string cutShort = "{\"Records\":[{\"CompanyName\":\"Saved Co\",\"Records\":[";
                File.WriteAllText(target, cutShort);
                File.WriteAllText(legacy, "{\"Records\":[{\"CompanyName\":\"Legacy Co\"}]}");
                // With a legacy file waiting and an unreadable target, the migration must leave
                // the target exactly as it was.
                SuspenseClearMigrationHelper.MigrateSuspenseClearData();
                Assert.Equal(cutShort, File.ReadAllText(target));
            }
            finally
            {
                Put(target, savedTarget);
                // The legacy root is deleted as a whole only when this test created it.
                if (hadLegacyRoot)
                    Put(legacy, savedLegacy);
                else
                    Directory.Delete(legacyRoot, true);
            }
        }

        [Fact]
        public void MovingALedgerBackToSuspenseTouchesOnlyItsRowsAndForgetsItsKeywords()
        {
            DataTable table = Statement(
                new object[] { "RENT APRIL", "Office Rent", "Dr.", "500", "Payment" },
                new object[] { "RENT MAY", "office rent ", "Dr.", "500", "Payment" },
                new object[] { "SALARY", "Salary", "Dr.", "3000", "Payment" });
            var mappings = BankSuspenseMappings.LoadForCompany("Bank test " + Guid.NewGuid().ToString("N"));
            mappings.Remember(new BankSuspenseClearExRecord { SearchText = "Narration LIKE '%RENT%'", Ledger = "Office Rent", ColumnIndex = 1 });

            // Matching ignores case and trailing spaces: 'office rent ' counts, 'Salary' does not.
            DataRow[] rows = BankSuspenseTable.RowsHoldingLedger(table, "Office Rent");
            Assert.Equal(2, rows.Length);
            // Both found rows go back to Suspense A/C, giving a count of 2.
            Assert.Equal(2, BankSuspenseTable.RevertLedgerOnMatchingRows(rows, "Office Rent"));
            // The name is matched despite its case and leading space, and the one remembered
            // keyword is dropped.
            Assert.Equal(1, mappings.ForgetLedger(" OFFICE RENT"));
            Assert.Equal(new[] { "Suspense A/C", "Suspense A/C", "Salary" }, new[] { Ledger(table, 0), Ledger(table, 1), Ledger(table, 2) });
            // These rows now hold Suspense A/C, so reverting them to it changes none.
            Assert.Equal(0, BankSuspenseTable.RevertLedgerOnMatchingRows(rows, "Suspense A/C"));
        }

        [Fact]
        public void ClearedRowsTotalByLedgerLargestFirst()
        {
            DataTable table = Statement(
                new object[] { "RENT", "Office Rent", "Dr.", "1000", "Payment" },
                new object[] { "RENT", "OFFICE RENT", "Dr.", "500", "Payment" },
                new object[] { "RENT REFUND", "Office Rent", "Cr.", "200", "Receipt" },
                new object[] { "SALARY", "Salary", "Dr.", "3000", "Payment" },
                new object[] { "UNKNOWN", "Suspense A/C", "Dr.", "50", "Payment" });

            // The Suspense A/C row counts as not cleared and is left out. 'Office Rent' and
            // 'OFFICE RENT' fold into one ledger.
            List<LedgerTotal> totals = BankSuspenseTable.GetClearedLedgerTotals(table);
            // Salary's 3000 ranks ahead of Office Rent's 1500 debit and 200 credit.
            Assert.Equal(new[] { "Salary", "Office Rent" }, totals.Select(total => total.LedgerName));
            LedgerTotal rent = totals[1];
            // Three rows: two debits, 1000 + 500 = 1500, and the 200 receipt on the credit side.
            Assert.Equal(3, rent.RowCount);
            Assert.Equal(1500m, rent.Debit.Total);
            Assert.Equal(2, rent.Debit.Count);
            Assert.Equal(200m, rent.Credit.Total);
            // The filter matches part of a ledger name regardless of case, so 'sal' finds Salary
            // only.
            Assert.Equal(new[] { "Salary" }, BankSuspenseTable.FilterLedgerTotals(totals, "sal").Select(total => total.LedgerName));
        }
    }
}
