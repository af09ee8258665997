/*
 * Runs the steps the export screens use, without their dialogs, on workbooks built from the
 * shipped templates, against the Tally server that TallyStandInFixture starts. Workbook fills a
 * template sheet under its header row. Read parses the file and runs ExtraTableProcessManager on
 * it. The tests then check ledger validation and mapping, posting voucher XML, and an import that
 * ImportHistory logs and ImportUndo reverses. The fixture is shared across the class through
 * IClassFixture, so vouchers and ledgers one test creates stay in Tally for the next. The
 * constructor runs before every test and points the static AppInfo.CurrentSelection at this
 * fixture's port.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ClosedXML.Excel;
using ExcelManager;
using Xunit;

namespace ExcelToTally.Tests
{
    /// <summary>
    /// The export pipeline's jobs as AccountFacade runs them, on workbooks filled in from the
    /// shipped templates, against the Tally stand-in: read and reshape, the checks against Tally,
    /// the post, and the import history with its undo. The dialogs between the steps are left out.
    /// </summary>
    public class ExportPipelineTests : IClassFixture<TallyStandInFixture>
    {
        public ExportPipelineTests(TallyStandInFixture tally)
        {
            tally.SelectCompany();
        }

        /// <summary>
        /// The type's template with the rows typed in under its header row (a null row is left
        /// blank), saved as a new workbook.
        /// </summary>
        private static string Workbook(AccountType type, params Dictionary<string, string>[] rows)
        {
            // The template is taken from beside the test binaries, under the file name
            // ExcelFileHelper gives for the type. The filled copy is saved under a new Guid name
            // in the temp folder, so the template itself is never changed.
            string template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ExcelFileHelper.GetFileName(type));
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsm");
            // The header row number is the first run of digits in the reader's HeaderRow range;
            // for example, "A5:Z" gives 5.
            int headerRow = int.Parse(Regex.Match(ExcelFileHelper.GetReaderInfo(type, template).HeaderRow, "\\d+").Value);
            using (var book = new XLWorkbook(template))
            {
                IXLWorksheet sheet = book.Worksheet(1);
                // Maps each header text in that row to its column number. A row key with no
                // matching header throws KeyNotFoundException.
                var columns = sheet.Row(headerRow).CellsUsed().ToDictionary(c => c.GetString(), c => c.Address.ColumnNumber);
                // Row i is written at headerRow + 1 + i, so a null entry leaves its row blank and
                // pushes the later rows down by one.
                for (int i = 0; i < rows.Length; i++)
                    foreach (var cell in rows[i] ?? new Dictionary<string, string>())
                        sheet.Cell(headerRow + 1 + i, columns[cell.Key]).Value = cell.Value;
                book.SaveAs(path);
            }
            return path;
        }

        /// <summary>A sales-with-inventory line: voucher, party, quantity and rate of Widget.</summary>
        private static Dictionary<string, string> Sale(string slNo, string voucherNo, string party, int qty, int rate, int total)
        {
            return new Dictionary<string, string>
            {
                ["SL NO"] = slNo, ["AUTO DATE"] = "2024-05-10", ["Voucher Select"] = "Sales", ["VOUCHER NO."] = voucherNo,
                ["PARTY NAME"] = party, ["TOTAL"] = total.ToString(), ["LEDGER NAME"] = "Sales", ["ITEM NAME"] = "Widget",
                ["QTY"] = qty.ToString(), ["ITEM UNIT"] = "Nos", ["RATE"] = rate.ToString(), ["VALUE"] = (qty * rate).ToString()
            };
        }

        /// <summary>AccountFacade.Process's read: the workbook, then ExtraTableProcessManager.</summary>
        private static DataTable Read(AccountType type, string path)
        {
            DataSet data = ExcelReader.Read(ExcelFileHelper.GetReaderInfo(type, path), 1);
            return new ExtraTableProcessManager().Process(type, data, path);
        }

        private static int SalesVouchersInTally()
        {
            var request = new VoucherPullRequest(VoucherPullBy.VoucherType, "Sales", new DateTime(2024, 4, 1), new DateTime(2025, 3, 31), VoucherPullMethod.Collection);
            // Counts "<VOUCHER " tags in the reply for sales vouchers dated April 2024 to March
            // 2025. The trailing space keeps longer tag names that begin with VOUCHER out of the
            // count.
            return Regex.Matches(new PullTallyDataManager().GetVouchers(request).ResponseXml, "<VOUCHER ").Count;
        }

        [Fact]
        public void ReadKeepsTheFilledRowsAndAnEmptySheetGivesNone()
        {
            string path = Workbook(AccountType.Sales_with_inventory,
                Sale("1", "S-1", "Acme Supplies", 5, 100, 700), null, Sale("1", "S-1", "Acme Supplies", 2, 100, 700));

            DataTable table = Read(AccountType.Sales_with_inventory, path);

            // The blank row between them is dropped; each line gets the model's side column.
            Assert.Equal(new[] { "5", "2" }, table.Rows.Cast<DataRow>().Select(r => r["QTY"].ToString()));
            Assert.True(table.Columns.Contains("Voucher Select1"));
            Assert.Empty(Read(AccountType.Sales_with_inventory, Workbook(AccountType.Sales_with_inventory)).Rows);
        }

        [Fact]
        public void ValidationListsTheMissingPartyWhoseCreationReachesTally()
        {
            DataTable table = Read(AccountType.Sales_with_inventory, Workbook(AccountType.Sales_with_inventory,
                Sale("1", "S-1", "Bright Retail", 1, 100, 100), Sale("2", "S-2", "Acme Supplies", 1, 100, 100)));

            var validation = new LedgerValidationManager();
            validation.Process(table, AccountType.Sales_with_inventory, ExcelFileHelper.GetManager(AccountType.Sales_with_inventory));

            // The second party is already in Tally, so only the new one is reported, put under
            // Sundry Debtors.
            DataRow missing = validation.NewLedgers.Rows.Cast<DataRow>().Single();
            Assert.Equal("Bright Retail", missing["Name"]);
            Assert.Equal("Sundry Debtors", missing["Group"]);
            Assert.Equal("Bright Retail", validation.TallyMismatches.Rows[0]["ExcelLedgerName"]);

            // Created as the ledger creation screen does.
            var creation = new ImportRun
            {
                AccountType = AccountType.Ledger,
                RecordCount = 1,
                RequestXml = new Ledger_manager_ex().ConvertToXml(validation.NewLedgers, new ExtraInfo()),
                StartedAt = DateTime.Now
            };
            Assert.Equal(1, ImportHistory.PushToTally(creation, 600000).ImportedRecords);
            Assert.Contains(new PullTallyDataManager().GetLedgers(), l => l.Name == "Bright Retail");

            // A name mapped to a Tally ledger instead replaces the sheet's name in every cell.
            var mapping = validation.TallyMismatches;
            // The mismatch table is changed in place. UpdateTable takes each ExcelLedgerName to
            // TallyLedgerName pair from it and writes into the read table.
            mapping.Rows[0]["TallyLedgerName"] = "Acme Supplies";
            MismatchTableUpdater.UpdateTable(mapping, table);
            Assert.All(table.Rows.Cast<DataRow>(), r => Assert.Equal("Acme Supplies", r["PARTY NAME"]));
        }

        [Fact]
        public void PostSendsTheVouchersThatTallyThenHolds()
        {
            // S-11 spans two lines and S-12 has one, so three rows make two vouchers.
            DataTable table = Read(AccountType.Sales_with_inventory, Workbook(AccountType.Sales_with_inventory,
                Sale("1", "S-11", "Acme Supplies", 5, 100, 700), Sale("1", "S-11", "Acme Supplies", 2, 100, 700),
                Sale("2", "S-12", "Acme Supplies", 3, 100, 300)));
            int before = SalesVouchersInTally();

            // AccountFacade.SendToTally's steps.
            string xml = ExcelFileHelper.GetManager(AccountType.Sales_with_inventory).ConvertToXml(table, new ExtraInfo());
            string response = TallyODBCManager.SendRequest(xml, 600000, true);
            // ProcessResponse is given null as its second argument. Its Success flag and
            // FinalResponse carry the outcome, and TallyResponseParser counts the created vouchers
            // in that final response.
            TallyResponseResult result = TallyResponseErrorHandler.ProcessResponse(response, null);

            Assert.True(result.Success);
            Assert.Equal(2, TallyResponseParser.Parse(result.FinalResponse).Created);
            // The count is compared with the one taken before the post, since earlier tests in the
            // class may have added sales vouchers to the shared Tally.
            Assert.Equal(before + 2, SalesVouchersInTally());
        }

        [Fact]
        public void HistoryRecordsTheImportAndUndoDeletesOnlyWhatItCreated()
        {
            // Office Rent is already in Tally: the masters read before the push keep it out of the undo.
            string path = Workbook(AccountType.Ledger,
                new Dictionary<string, string> { ["Ledger Name"] = "Northwind Traders", ["Group"] = "Sundry Debtors" },
                new Dictionary<string, string> { ["Ledger Name"] = "Office Rent", ["Group"] = "Indirect Expenses" },
                new Dictionary<string, string> { ["Ledger Name"] = "Electricity Charges", ["Group"] = "Indirect Expenses" });
            DataTable table = Read(AccountType.Ledger, path);
            // RecordCount is the three rows read, while Tally is expected to create only two. The
            // ExtraInfo carries the file path.
            var run = new ImportRun
            {
                AccountType = AccountType.Ledger,
                FilePath = path,
                RecordCount = table.Rows.Count,
                RequestXml = ExcelFileHelper.GetManager(AccountType.Ledger).ConvertToXml(table, new ExtraInfo { FilePath = path }),
                StartedAt = DateTime.Now
            };

            ImportLogEntry entry = ImportHistory.PushToTally(run, 600000);

            Assert.Equal(2, entry.TallyResponse.Created);
            // ForExport is given the three rows sent and run.TallyResponse, which is read after
            // the push.
            Assert.True(ExportResult.ForExport(AccountType.Ledger, 3, run.TallyResponse, TimeSpan.Zero, 0, entry).AllowsUndo);
            Assert.Contains(ImportHistory.GetAll(), e => e.LogId == entry.LogId);
            Assert.Contains(new PullTallyDataManager().GetLedgers(), l => l.Name == "Northwind Traders");

            // A null blocking reason lets the undo go ahead. Run then deletes the two ledgers the
            // import created and leaves the one that was already there.
            Assert.Null(ImportUndo.FindBlockingReason(entry));
            Assert.Equal(2, ImportUndo.Run(entry).Response.Deleted);
            List<string> ledgers = new PullTallyDataManager().GetLedgers().Select(l => l.Name).ToList();
            Assert.DoesNotContain("Northwind Traders", ledgers);
            Assert.DoesNotContain("Electricity Charges", ledgers);
            Assert.Contains("Office Rent", ledgers);
            // The log entry, read again from the history, is now marked undone.
            Assert.True(ImportHistory.GetAll().Single(e => e.LogId == entry.LogId).IsUndone);
        }
    }
}
