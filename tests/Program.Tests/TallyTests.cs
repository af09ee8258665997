/*
 * Tests the program's Tally classes against a Tally server that xUnit shares across the whole
 * class. Before each test, the company is selected. The tests then list companies and pull
 * masters. They also build a one-row payments sheet and convert it to request XML. Some tests push
 * that XML and read the voucher back by ledger, then undo it. Another sends the XML straight to
 * Tally to check how Tally's error reaches the export result.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ExcelToTally.Tests
{
    /// <summary>
    /// The program's own Tally classes against the Tally stand-in.
    /// </summary>
    public class TallyTests : IClassFixture<TallyStandInFixture>
    {
        /// <summary>
        /// xUnit builds one fixture for the class, so vouchers pushed by one test remain visible to
        /// the others unless they are undone.
        /// </summary>
        private readonly TallyStandInFixture tally;

        public TallyTests(TallyStandInFixture tally)
        {
            this.tally = tally;
            // xUnit constructs a new instance for every test, so each test starts with the
            // fixture's company selected.
            tally.SelectCompany();
        }

        [Fact]
        public void CompanyListComesBackForServerAndPort()
        {
            var companies = TallyConnectionManager.GetCompaniesFromConnection("127.0.0.1", tally.Port, true);

            Assert.Equal(new[] { "Demo Traders", "Second Company" }, companies.Select(c => c.Name));
            // Each company carries the port it was fetched from, here the fixture's port.
            Assert.All(companies, c => Assert.Equal(tally.Port, c.TallyPort));
            Assert.Equal("27AAAPA1234A1Z5", companies[0].GSTNo);
            // The selection is left as it was.
            Assert.Equal(TallyStandInFixture.CompanyName, AppInfo.CurrentSelection.Company.Name);
        }

        [Fact]
        public void PulledMastersEqualTheSeed()
        {
            var pull = new PullTallyDataManager(30000);

            // The seed's ledgers beside the two every company has, each under its group.
            Assert.Equal(new[] { "Acme Supplies/Sundry Creditors", "Cash/Cash-in-Hand", "HDFC Bank/Bank Accounts", "Office Rent/Indirect Expenses", "Profit & Loss A/c/", "Sales/Sales Accounts" },
                pull.GetLedgers().Select(l => l.Name + "/" + l.Group).OrderBy(n => n, StringComparer.Ordinal));
            var groups = pull.GetGroups();
            Assert.Equal(28, groups.Count);
            // A group's parent is held in its Group property.
            Assert.Contains(groups, g => g.Name == "Bank Accounts" && g.Group == "Current Assets");
            Assert.Equal(new[] { "Widget" }, pull.GetStockItems().Select(i => i.Name));
            Assert.Equal(new[] { "Nos" }, pull.GetUnits().Select(u => u.Name));
        }

        /// <summary>A payments sheet of one row, converted as the pipeline converts it.</summary>
        private static ImportRun PaymentRun(string debitLedger, string narration)
        {
            var table = new DataTable();
            foreach (string column in new[] { "Voucher Select", "AUTO DATE", "VOUCHER NO#", "REF NO", "Debit", "Credit", "Amount", "Narration" })
                table.Columns.Add(column);
            // Values follow the column order above. Credit is fixed to HDFC Bank, so the voucher
            // appears under that ledger in PulledForBank.
            table.Rows.Add("Payment", "2024-05-10", "7", "CHQ-7", debitLedger, "HDFC Bank", "1500", narration);
            return new ImportRun
            {
                AccountType = AccountType.Payments,
                FilePath = "Payments.xlsm",
                RecordCount = 1,
                StartedAt = DateTime.Now,
                RequestXml = ExcelFileHelper.GetManager(AccountType.Payments).ConvertToXml(table, new ExtraInfo())
            };
        }

        /// <summary>The bank ledger's vouchers in May 2024, as BankTallyMatch reads them.</summary>
        private static DataTable PulledForBank()
        {
            // The range covers all of May 2024, which includes the 2024-05-10 date that PaymentRun
            // writes.
            var request = new VoucherPullRequest(VoucherPullBy.Ledger, "HDFC Bank", new DateTime(2024, 5, 1), new DateTime(2024, 5, 31), VoucherPullMethod.Collection);
            return new TallyVoucherReader("HDFC Bank", int.MaxValue).ReadAll(new PullTallyDataManager(30000).GetVouchers(request).ResponseXml);
        }

        [Fact]
        public void PaymentImportIsPulledBackByLedgerAndItsUndoDeletesIt()
        {
            ImportLogEntry entry = ImportHistory.PushToTally(PaymentRun("Office Rent", "May rent"), 30000);

            Assert.Equal(1, entry.TallyResponse.Created);
            // The row is selected by narration, so other vouchers in the ledger don't matter.
            // Single fails if the narration appears zero times or more than once.
            DataRow pulled = PulledForBank().Rows.Cast<DataRow>().Single(r => (string)r["Narration"] == "May rent");
            // The voucher is seen from HDFC Bank, which was credited. So the party is the debited
            // Office Rent, and the side is Cr for 1500.
            Assert.Equal(new object[] { new DateTime(2024, 5, 10), "Payment", "Office Rent", 1500m, "Cr" },
                new[] { pulled["Date"], pulled["VoucherType"], pulled["Party"], pulled["Amount"], pulled["DebitCredit"] });

            Assert.True(entry.CanUndo);
            // Null means nothing blocks the undo.
            Assert.Null(ImportUndo.FindBlockingReason(entry));
            ImportUndoResult undo = ImportUndo.Run(entry);

            Assert.Equal(1, undo.Response.Deleted);
            Assert.DoesNotContain(PulledForBank().Rows.Cast<DataRow>(), r => (string)r["Narration"] == "May rent");
            // The history is reread through GetAll, so the stored entry is checked rather than the
            // local one.
            Assert.True(ImportHistory.GetAll().Single(e => e.LogId == entry.LogId).IsUndone);
        }

        [Fact]
        public void ImportNamingAnUnknownLedgerShowsTallysError()
        {
            // Petty Expenses is not among the seeded ledgers, so Tally rejects the voucher.
            ImportRun run = PaymentRun("Petty Expenses", "Unknown ledger");
            // The request is sent directly rather than through PushToTally, so no history entry is
            // written.
            string reply = TallyODBCManager.SendRequest(run.RequestXml, 30000, true);

            // Only an out-of-range date asks the user; this error reaches the export result as is.
            TallyResponseResult handled = TallyResponseErrorHandler.ProcessResponse(reply, () => throw new InvalidOperationException("no retry"));
            ExportResult result = ExportResult.ForExport(AccountType.Payments, 1, handled.FinalResponse, TimeSpan.Zero, 0, null);

            Assert.Equal("Ledger 'Petty Expenses' does not exist!", result.TallyResponse.LineError);
            // A line error with zero vouchers created yields CompletedWithErrors.
            Assert.Equal(ExportOutcome.CompletedWithErrors, result.Outcome);
            Assert.Equal(0, result.TallyResponse.Created);
        }
    }
}
