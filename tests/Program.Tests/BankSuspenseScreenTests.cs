using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ExcelToTally.Tests
{
    /// <summary>
    /// The bank suspense screen against the Tally stand-in: a voucher already posted to the bank
    /// ledger is found, and a ledger typed into a pending row clears it.
    /// </summary>
    public class BankSuspenseScreenTests : IClassFixture<TallyStandInFixture>
    {
        /// <summary>
        /// Each row gives date, amount and narration. The date fills both date columns and the
        /// amount both amount columns; Ledger 1 is Suspense A/C on Dr. and Ledger 2 is the bank on
        /// Cr.
        /// </summary>
        private static DataTable Statement(params string[][] rows)
        {
            var table = new DataTable { Columns = { "AUTO DATE", "DATE", "Voucher Select", "Ledger 1", "DR# CR# ", "Amount 1", "Ledger 2", "DR# CR# 1", "Amount 2", "Narration", "REF NO" } };
            foreach (string[] row in rows)
                table.Rows.Add(row[0], row[0], "Payment", "Suspense A/C", "Dr.", row[1], "HDFC Bank", "Cr.", row[1], row[2], "");
            return table;
        }

        [Fact]
        public void CheckInTallyFindsTheVoucherAlreadyPosted()
        {
            // The stand-in's seed holds a 25,000.00 payment from HDFC Bank dated 15 April 2024.
            DataTable statement = Statement(new[] { "2024-04-15", "25000", "APRIL RENT" }, new[] { "2024-04-20", "40000", "SALARY APRIL" });
            // Adds the RowKey column; FindInTally reads it, and IsMatched is asked by that key
            // below.
            BankRowKeys.AddKeyColumn(statement);

            BankTallyMatch match = BankTallyMatch.FindInTally(statement, "HDFC Bank");

            // The first row has the seeded voucher's date and amount, and the second has no
            // counterpart: one matched for 25000, one new.
            Assert.Equal(new[] { 1, 1 }, new[] { match.MatchedCount, match.NewCount });
            Assert.Equal(25000m, match.MatchedAmount);
            Assert.True(match.IsMatched(statement.Rows[0]["RowKey"].ToString()));
        }

        [Fact]
        public void ALedgerTypedIntoAPendingRowClearsIt()
        {
            // The narration is unique to each run, and the second row's narration contains the
            // first's.
            string narration = "BILLPAY " + Guid.NewGuid().ToString("N");
            DataTable statement = Statement(new[] { "2024-04-08", "850", narration }, new[] { "2024-04-10", "2300", "NEFT " + narration });
            var ledgers = new DataTable { Columns = { "Name" } };
            ledgers.Rows.Add("Office Rent");
            using (var form = new frmBankSuspenseV2(new ExtraInfo { BankLedgerName = "HDFC Bank" }, AccountType.Bank_1))
            {
                form.LoadTable(statement, ledgers, new DataTable { Columns = { "Name" }, Rows = { { "Payment" } } });
                form.Show();
                // Pumps queued window messages so the shown form finishes loading before its
                // controls are read.
                for (int i = 0; i < 10; i++) Application.DoEvents();
                var grid = (DataGridView)form.Controls.Find("grid", true).Single();

                // The ledger is typed into the first pending row, and the user moves on to the next.
                grid.CurrentCell = grid.Rows[0].Cells["Ledger1"];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "Office Rent";
                // Moving the current cell to another row ends the edit and commits the typed
                // ledger to the bound row.
                grid.CurrentCell = grid.Rows[1].Cells["Ledger1"];
                for (int i = 0; i < 10; i++) Application.DoEvents();

                Assert.Equal("Office Rent", statement.Rows[0]["Ledger 1"]);
                // Once cleared, the first row leaves the grid of pending rows, so only the second
                // row's narration is left.
                Assert.Equal(new[] { "NEFT " + narration }, grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells["Narration"].Value));
                form.ConfirmBeforeClose = false;
            }
        }

        [Fact]
        public void WithNoFilterTheBulkApplyCountIsTheTableRowCount()
        {
            // 200 pending rows with amounts 1 to 200.
            DataTable statement = Statement(Enumerable.Range(1, 200).Select(i => new[] { "2024-04-08", i.ToString(), "UPI " + i }).ToArray());
            var ledgers = new DataTable { Columns = { "Name" }, Rows = { { "Office Rent" } } };
            using (var form = new frmBankSuspenseV2(new ExtraInfo { BankLedgerName = "HDFC Bank" }, AccountType.Bank_1))
            {
                form.LoadTable(statement, ledgers, new DataTable { Columns = { "Name" }, Rows = { { "Payment" } } });
                form.Show();
                for (int i = 0; i < 10; i++) Application.DoEvents();
                // The Total card takes away the pending-rows filter; no search is typed.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form.Controls.Find("pnlTotalCard", true).Single(), new object[] { EventArgs.Empty });

                // Choosing a bulk ledger updates lblApplyScope. With the filter gone, its count is
                // the full 200 rows of the table.
                form.Controls.Find("cmbBulkLedger", true).Single().Text = "Office Rent";

                Assert.Equal("Applies to all 200 visible rows", form.Controls.Find("lblApplyScope", true).Single().Text);
                form.ConfirmBeforeClose = false;
            }
        }
    }
}
