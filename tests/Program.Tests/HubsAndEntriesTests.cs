/*
 * Drives the program's hub screens, entry screens, link screens, import history and integration
 * import end to end against the Tally company the fixture selects. Each test builds a screen or a
 * DataTable and works it through button clicks, non-public methods reached by reflection, or a
 * timer that answers modal dialogs. It then posts the request XML and reads vouchers, units,
 * ledgers or stock items back to check what arrived. The test that rewrites the saved link files
 * keeps their earlier bytes and restores them afterwards. Template checks expect the shipped files
 * to sit in the test binaries' folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using ClosedXML.Excel;
using ExcelManager;
using Xunit;

namespace ExcelToTally.Tests
{
    /// <summary>
    /// The template hubs, the typed and generated entries, import history, the unit and stock item
    /// screens and the integration import, against the Tally stand-in. Screens are shown without
    /// their modal steps: where a button would open a dialog, the step under it is called.
    /// </summary>
    public class HubsAndEntriesTests : IClassFixture<TallyStandInFixture>
    {
        /// <summary>
        /// Matches only non-public members, instance or static, so Call and the field lookups reach
        /// private handlers and statics alike; a public member under the same name is not found.
        /// </summary>
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;

        /// <summary>
        /// xUnit builds a new instance for every test while sharing the fixture, so the company is
        /// selected again before each test.
        /// </summary>
        public HubsAndEntriesTests(TallyStandInFixture tally)
        {
            tally.SelectCompany();
        }

        /// <summary>
        /// Searches the whole control tree, not just direct children; Single throws when the name
        /// is missing or used twice, so a renamed or duplicated control fails here.
        /// </summary>
        private static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>
        /// GetMethod returns null when no member matches and throws when the name is overloaded;
        /// exceptions raised inside the method arrive wrapped in TargetInvocationException.
        /// </summary>
        private static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, Private).Invoke(target, args);

        /// <summary>
        /// Depth first, each control followed by its descendants, so buttons inside group boxes and
        /// panels are included.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

        /// <summary>The account type Open Template would launch with the hub's current choices.</summary>
        private static AccountType Chosen(Form hub)
        {
            // Hubs expose their choice through a parameterless DetermineAccountType or, failing
            // that, GetTutorialTopic.
            MethodInfo mapping = hub.GetType().GetMethod("DetermineAccountType", Private) ?? hub.GetType().GetMethod("GetTutorialTopic", Private);
            if (mapping != null)
                return (AccountType)mapping.Invoke(hub, null);
            // Otherwise the hub must hold exactly one AccountType field, whose value is read;
            // Single throws when there are none or several.
            return (AccountType)hub.GetType().GetFields(Private).Single(f => f.FieldType == typeof(AccountType)).GetValue(hub);
        }

        private static List<XElement> VouchersInTally(string voucherType, DateTime from, DateTime to)
        {
            // Pulls vouchers of one type within the date range as a collection, then takes every
            // VOUCHER element at any depth of the response.
            var request = new VoucherPullRequest(VoucherPullBy.VoucherType, voucherType, from, to, VoucherPullMethod.Collection);
            return XDocument.Parse(new PullTallyDataManager(30000).GetVouchers(request).ResponseXml).Descendants("VOUCHER").ToList();
        }

        [Fact]
        public void EachHubOpensAndEveryOptionOpensATemplateShippedBesideTheProgram()
        {
            // Each hub is shown, each qualifying option is clicked in turn, and the template file
            // named for the resulting account type must exist.
            foreach (Form hub in new Form[] { new frmSalesPurchase(), new frmCreditDebitNote(), new frmReceiptPayment(), new frmLedger(), new frmInventory(), new frmDataTools() })
            {
                using (hub)
                {
                    hub.Show();
                    // The option buttons; the mapping buttons open their keyword editors and the bank
                    // PDF button its import screen instead.
                    List<Button> options = AllControls(hub).OfType<Button>().Where(b => b.Parent is GroupBox && !b.Name.Contains("Mapping") && b.Name != "btnBankPdfToExcel").ToList();
                    // An empty list would mean the filter matched no buttons and the inner loop
                    // would pass without checking anything.
                    Assert.NotEmpty(options);
                    foreach (Button option in options)
                    {
                        // Clicking sets the hub's choice; Chosen then reads the choice back from
                        // the hub rather than from the button.
                        option.PerformClick();
                        string template = ExcelFileHelper.GetFileName(Chosen(hub));
                        // The message names the hub, option and template, so a failure points at
                        // the missing file.
                        Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, template)), hub.Name + ": " + option.Text + " -> " + template);
                    }
                    hub.Close();
                }
            }
        }

        [Fact]
        public void ThreePaymentsTypedInDirectToTallyLandAsThreeVouchers()
        {
            using (var form = new frmForm1())
            {
                form.Show();
                // Without a licence the export stays off; the posting under it is what it calls.
                Assert.False(Find<Button>(form, "btnExport").Enabled);

                // Date, voucher type and both ledgers are set once and their four boxes checked;
                // the loop changes only amount and narration, and all three vouchers are later
                // expected on that one date.
                Find<DateTimePicker>(form, "dtpDate").Value = new DateTime(2024, 6, 3);
                Find<Control>(form, "cmbVoucher").Text = "Payment";
                Find<Control>(form, "cmbDebit").Text = "Office Rent";
                Find<Control>(form, "cmbCredit").Text = "HDFC Bank";
                foreach (string box in new[] { "chkDate", "chkVoucher", "chkDebit", "chkCredit" })
                    Find<CheckBox>(form, box).Checked = true;

                TextBox narration = Find<TextBox>(form, "txtNarration");
                for (int part = 1; part <= 3; part++)
                {
                    // Parts 1, 2 and 3 carry amounts 1000, 2000 and 3000.
                    Find<TextBox>(form, "txtAmount").Text = (part * 1000).ToString();
                    narration.Text = "June rent part " + part;
                    // Enter in the narration adds the entry and types no line break there.
                    var enter = new KeyEventArgs(Keys.Return);
                    // The key handler is called directly with the narration box as sender and a
                    // Return event, the same pair a real key press would give it.
                    Call(form, "HandleFieldKeyDown", narration, enter);
                    Assert.True(enter.SuppressKeyPress);
                    Assert.Equal(string.Empty, narration.Text);
                }

                // entryTable is the form's private list of added rows.
                var entries = (DataTable)typeof(frmForm1).GetField("entryTable", Private).GetValue(form);
                // PushBatchToTally is static, so it is invoked with a null target; only rows whose
                // Voucher Select is Payment are passed.
                var entry = (ImportLogEntry)typeof(frmForm1).GetMethod("PushBatchToTally", Private)
                    .Invoke(null, new object[] { AccountType.Payments, new Payment_manager(), entries.Select("[Voucher Select] = 'Payment'") });
                // Once sent, the list no longer holds unsent entries to ask about.
                form.ConfirmBeforeClose = false;
                form.Close();

                // Created counts vouchers Tally reports as made; the narrations read back in order
                // confirm each entry became its own voucher.
                Assert.Equal(3, entry.TallyResponse.Created);
                List<XElement> vouchers = VouchersInTally("Payment", new DateTime(2024, 6, 3), new DateTime(2024, 6, 3));
                Assert.Equal(new[] { "June rent part 1", "June rent part 2", "June rent part 3" }, vouchers.Select(v => (string)v.Element("NARRATION")));
            }
        }

        [Fact]
        public void ALedgerMatchedInDirectToTallyIsTheOneItsVoucherNames()
        {
            using (var form = new frmForm1())
            using (var answer = new Timer { Interval = 200 })
            {
                form.Show();
                Find<DateTimePicker>(form, "dtpDate").Value = new DateTime(2024, 6, 10);
                Find<Control>(form, "cmbVoucher").Text = "Payment";
                Find<Control>(form, "cmbDebit").Text = "Rent Office";
                Find<Control>(form, "cmbCredit").Text = "HDFC Bank";
                Find<TextBox>(form, "txtAmount").Text = "1500";
                Find<TextBox>(form, "txtNarration").Text = "Matched rent";
                Find<Button>(form, "btnAdd").PerformClick();

                // The ledger screen: "Rent Office" matched to the Tally ledger, then Skip & Continue;
                // the result window is closed.
                answer.Tick += (s, e) =>
                {
                    // Every 200 ms the tick looks at each open modal form; ToList copies the list
                    // first because closing a form changes Application.OpenForms during the loop.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        if (dialog is frmLedgerCreation)
                        {
                            DataGridView matches = Find<DataGridView>(dialog, "dgvMismatches");
                            // The mismatch row for the sheet's name gets the existing ledger as
                            // its Tally name, so the voucher should post under that ledger.
                            matches.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["ExcelLedger"].Value == "Rent Office").Cells["TallyLedger"].Value = "Office Rent";
                            Find<Button>(dialog, "btnSkip").PerformClick();
                        }
                        else
                            dialog.Close();
                    }
                };
                // Started before ExportEntries because that call does not return until its dialogs
                // close.
                answer.Start();
                // What Export runs once the licence lets it.
                Call(form, "ExportEntries");
                form.ConfirmBeforeClose = false;
                form.Close();
            }

            XElement voucher = VouchersInTally("Payment", new DateTime(2024, 6, 10), new DateTime(2024, 6, 10)).Single(v => (string)v.Element("NARRATION") == "Matched rent");
            // Neither ledger keeps the sheet's spelling: both names in the voucher, in entry
            // order, are the ones Tally holds.
            Assert.Equal(new[] { "Office Rent", "HDFC Bank" }, voucher.Descendants("LEDGERNAME").Select(l => l.Value));
        }

        [Fact]
        public void AContraEntryNotSentByExportStaysInTheList()
        {
            using (var form = new frmForm1())
            using (var answer = new Timer { Interval = 200 })
            {
                form.Show();
                Find<DateTimePicker>(form, "dtpDate").Value = new DateTime(2024, 6, 11);
                // A payment and a contra entry of 400 each are added through the Add button.
                foreach (string[] typed in new[] { new[] { "Payment", "Office Rent", "HDFC Bank" }, new[] { "Contra", "HDFC Bank", "Cash" } })
                {
                    Find<Control>(form, "cmbVoucher").Text = typed[0];
                    Find<Control>(form, "cmbDebit").Text = typed[1];
                    Find<Control>(form, "cmbCredit").Text = typed[2];
                    Find<TextBox>(form, "txtAmount").Text = "400";
                    Find<Button>(form, "btnAdd").PerformClick();
                }

                // The result window is closed.
                answer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close());
                answer.Start();
                Call(form, "ExportEntries");
                // Stopped once the export has returned, so no later form is closed by a tick.
                answer.Stop();

                var entries = (DataTable)typeof(frmForm1).GetField("entryTable", Private).GetValue(form);
                // Only the contra row remains, so the payment row was taken out of the list while
                // the contra row was left.
                Assert.Equal(new[] { "Contra" }, entries.Rows.Cast<DataRow>().Select(r => (string)r["Voucher Select"]));
                form.ConfirmBeforeClose = false;
                form.Close();
            }
        }

        /// <summary>A typed payment to "Godown Rent", a ledger Tally does not have.</summary>
        private static DataTable GodownRentPayment()
        {
            // The columns a typed entry list holds; one payment row with blank narration, voucher
            // number and reference.
            var entries = new DataTable();
            foreach (string column in new[] { "AUTO DATE", "Voucher Select", "Debit", "Credit", "Amount", "Narration", "VOUCHER NO#", "REF NO" })
                entries.Columns.Add(column);
            entries.Rows.Add("12-Jun-2024", "Payment", "Godown Rent", "HDFC Bank", "900", "", "", "");
            return entries;
        }

        /// <summary>The ledger screen Export opens for the payments' ledgers Tally does not have.</summary>
        private static frmLedgerCreation LedgerScreen(DataTable entries)
        {
            // Process fills the new-ledger, Tally-ledger and mismatch collections the ledger
            // screen is built from; the screen also gets an empty extra table.
            var validation = new LedgerValidationManager();
            validation.Process(entries, AccountType.Payments, new Payment_manager());
            return new frmLedgerCreation(validation.NewLedgers, validation.TallyLedgers, validation.TallyMismatches, new DataTable(), AccountType.Payments, new ExtraInfo());
        }

        [Fact]
        public void ATallyNameRejectedInTheLedgerScreenLeavesTheSheetsName()
        {
            DataTable entries = GodownRentPayment();
            using (var form = LedgerScreen(entries))
            {
                form.Show();
                DataGridView matches = Find<DataGridView>(form, "dgvMismatches");
                DataGridView ledgers = Find<DataGridView>(form, "dgvLedgers");
                // Edits the first mismatch row's Tally cell through the grid's editing control, so
                // the grid's end-edit handling runs as it would for typed text.
                void Link(string tallyName)
                {
                    matches.CurrentCell = matches.Rows[0].Cells["TallyLedger"];
                    matches.BeginEdit(true);
                    matches.EditingControl.Text = tallyName;
                    matches.EndEdit();
                }
                // Linked to a Tally ledger, the sheet's ledger is not created.
                Link("Office Rent");
                // Once linked to an existing ledger, the sheet's ledger leaves the creation list.
                Assert.Empty(((DataTable)ledgers.DataSource).Rows);
                // A Tally name typed in another case is not a Tally ledger: the cell is blanked and
                // the ledger is to be created again.
                Link("office rent");
                Assert.Equal(string.Empty, matches.CurrentCell.Value);
                Assert.Equal(new[] { "Godown Rent" }, ((DataTable)ledgers.DataSource).Rows.Cast<DataRow>().Select(r => r["Name"]));
                Find<Button>(form, "btnSkip").PerformClick();

                // Applies the screen's recorded links to the entries; with the link rejected, the
                // debit keeps the sheet's name.
                MismatchTableUpdater.UpdateTable(form.MisMatchRecords, entries);
            }
            Assert.Equal("Godown Rent", entries.Rows[0]["Debit"]);
        }

        [Fact]
        public void ASimilarCompanysLinksAppliedInTheLedgerAndStockItemScreensStayThatCompanys()
        {
            // Both link file paths come from FilePathManager's private methods, and their current
            // bytes are kept, null for a missing file, so the finally block can restore or delete
            // them.
            string[] paths = new[] { "GetLedgerMismatchFilePath", "GetStockItemMismatchFilePath" }
                .Select(name => (string)typeof(FilePathManager).GetMethod(name, Private).Invoke(null, null)).ToArray();
            byte[][] saved = paths.Select(path => File.Exists(path) ? File.ReadAllBytes(path) : null).ToArray();
            // Writes a link file holding one similar company with one sheet-to-Tally link; the
            // folder is created first in case it is missing.
            void SaveLinks(string path, string excelName, string tallyName)
            {
                var similar = new MismatchesByCompany { CompanyName = "Demo Traders Pune" };
                similar.Records.Add(new MismatchRecord { ExcelLedgerName = excelName, TallyLedgerName = tallyName });
                var data = new LedgerMismatchData();
                data.Records.Add(similar);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                JsonManager.Write(data, path);
            }
            // Turns every company's links into one line each and sorts them ordinally, so the
            // assertion does not depend on write order.
            IEnumerable<string> SavedLinks(string path) => JsonManager.Read<LedgerMismatchData>(path).Records
                .SelectMany(company => company.Records.Select(link => $"{company.CompanyName}: {link.ExcelLedgerName} {link.TallyLedgerName}")).OrderBy(line => line, StringComparer.Ordinal);
            try
            {
                SaveLinks(paths[0], "Godown Rent", "Office Rent");
                using (var form = LedgerScreen(GodownRentPayment()))
                {
                    form.Show();
                    // Choosing the similar company and applying its mapping, then Skip, should
                    // save the link under the current company as well.
                    Find<ComboBox>(form, "cmbSuspenseCompany").SelectedItem = "Demo Traders Pune";
                    Find<Button>(form, "btnApplyMapping").PerformClick();
                    Find<Button>(form, "btnSkip").PerformClick();
                }
                // The similar company's own line stays, and it sorts first because, ordinally, a
                // space sorts before a colon.
                Assert.Equal(new[] { "Demo Traders Pune: Godown Rent Office Rent", "Demo Traders: Godown Rent Office Rent" }, SavedLinks(paths[0]));

                // The same check for stock items, with a one-row sheet whose item name is the one
                // the saved link covers.
                SaveLinks(paths[1], "Gadget", "Widget");
                var sheet = new DataTable();
                foreach (string column in new[] { "Item NAME", "Item Unit", "HSN", "GST Rate" })
                    sheet.Columns.Add(column);
                sheet.Rows.Add("Gadget", "Nos", "8471", "18");
                var items = new StockItemValidationManager();
                items.Process(sheet, AccountType.Credit_note_multiple, ExcelFileHelper.GetManager(AccountType.Credit_note_multiple));
                using (var form = new frmStockItemCreation(items.NewStockItems, items.TallyStockItems, items.TallyMismatches, new DataTable(),
                    AccountType.Credit_note_multiple, new ExtraInfo(), "01-04-2024"))
                {
                    form.Show();
                    Find<ComboBox>(form, "cmbSuspenseCompany").SelectedItem = "Demo Traders Pune";
                    Find<Button>(form, "btnApplyMapping").PerformClick();
                    Find<Button>(form, "btnSkip").PerformClick();
                }
                Assert.Equal(new[] { "Demo Traders Pune: Gadget Widget", "Demo Traders: Gadget Widget" }, SavedLinks(paths[1]));
            }
            finally
            {
                // Runs even when an assertion fails, so later tests and runs find the files as
                // they were.
                for (int i = 0; i < paths.Length; i++)
                {
                    if (saved[i] == null)
                        File.Delete(paths[i]);
                    else
                        File.WriteAllBytes(paths[i], saved[i]);
                }
            }
        }

        [Fact]
        public void MonthlyAutoEntriesForAQuarterLandAsThreeVouchers()
        {
            // The request the Auto Entries screen reads from its boxes: every month on day 5.
            var request = new AutoEntryRequest
            {
                VoucherType = "Payment", DebitLedger = "Office Rent", CreditLedger = "HDFC Bank", Narration = "Quarter rent",
                FromDate = new DateTime(2024, 7, 1), ToDate = new DateTime(2024, 9, 30), MinimumAmount = 5000, MaximumAmount = 5000,
                RoundingDigits = AutoEntryWording.RoundingDigits[0], Repeat = AutoEntryRepeat.Monthly, RepeatMonthDay = 5,
                RepeatWeekday = DayOfWeek.Monday, EveryFewDays = 1, AllowedWeekdays = new HashSet<DayOfWeek>(Enum.GetValues(typeof(DayOfWeek)).Cast<DayOfWeek>())
            };
            // With minimum and maximum both 5000 the amount is fixed, and seed 1 makes any other
            // random choice repeatable.
            AutoEntryResult created = new AutoEntryGenerator(new Random(1)).Create(request);
            Assert.True(created.IsSuccess, created.Problem);

            // Continue to Review hands this table to the export pipeline as AccountType.Auto.
            var data = new DataSet { Tables = { AutoEntryGenerator.ReadyForTally(created.Entries) } };
            DataTable table = new ExtraTableProcessManager().Process(AccountType.Auto, data, null);
            // The run carries the converted XML and a row count, the same shape every push in this
            // class uses.
            var run = new ImportRun
            {
                AccountType = AccountType.Auto,
                RecordCount = table.Rows.Count,
                RequestXml = ExcelFileHelper.GetManager(AccountType.Auto).ConvertToXml(table, new ExtraInfo()),
                StartedAt = DateTime.Now
            };

            Assert.Equal(3, ImportHistory.PushToTally(run, 30000).TallyResponse.Created);
            IEnumerable<XElement> vouchers = VouchersInTally("Payment", request.FromDate, request.ToDate).Where(v => (string)v.Element("NARRATION") == "Quarter rent");
            // A monthly repeat on day 5 across a range of three whole months gives exactly three
            // dates, read back in the yyyyMMdd form.
            Assert.Equal(new[] { "20240705", "20240805", "20240905" }, vouchers.Select(v => (string)v.Element("DATE")));
        }

        [Fact]
        public void ImportHistoryListsAnImportAndItsDetailsOpen()
        {
            var table = new DataTable();
            foreach (string column in new[] { "SL NO", "AUTO DATE", "Voucher Select", "Debit", "Credit", "Amount", "Narration", "VOUCHER NO#", "REF NO" })
                table.Columns.Add(column);
            table.Rows.Add("1", "12-Aug-2024", "Payment", "Office Rent", "HDFC Bank", "700", "History check", "", "");
            // The history screen is then expected to show this push as its newest import.
            ImportLogEntry entry = ImportHistory.PushToTally(new ImportRun
            {
                AccountType = AccountType.Payments, RecordCount = 1, StartedAt = DateTime.Now,
                RequestXml = new Payment_manager().ConvertToXml(table, new ExtraInfo())
            }, 30000);

            using (var history = new frmImportHistory())
            {
                history.Show();
                // Rows[0] is taken as the newest import; Single requires the screen to hold
                // exactly one grid.
                DataGridViewRow newest = AllControls(history).OfType<DataGridView>().Single().Rows[0];
                Assert.Equal(new object[] { entry.TemplateName, TallyStandInFixture.CompanyName, 1 },
                    new[] { newest.Cells["Import"].Value, newest.Cells["Company"].Value, newest.Cells["Imported"].Value });
                history.Close();
            }

            using (var details = new frmImportDetails(entry))
            {
                details.Show();
                // The details grid pairs a name with a value; the placeholder row is skipped, and
                // names become dictionary keys, so a repeated name would throw.
                var rows = AllControls(details).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                    .ToDictionary(r => (string)r.Cells[0].Value, r => (string)r.Cells[1].Value);
                Assert.Equal(TallyStandInFixture.CompanyName, rows["Company"]);
                // A single voucher's date, shown in the format it had in the table.
                Assert.Equal("12-Aug-2024", rows["Voucher dates"]);
                details.Close();
            }
        }

        [Fact]
        public void AUnitAndAStockItemCreatedFromTheirScreensReachTally()
        {
            using (var units = new frmItemUnitCreation(new List<string> { "Pkt" }, "01-04-2024", new ExtraInfo()))
            {
                units.Show();
                // What Create sends: the listed unit, not the grid's blank row for a new one.
                var table = (DataTable)Call(units, "PrepareUnitData");
                Assert.Equal(new[] { "Pkt" }, table.Rows.Cast<DataRow>().Select(r => r["SYMBOL"]));
                ImportHistory.PushToTally(new ImportRun { AccountType = AccountType.Item_unit, RecordCount = 1, StartedAt = DateTime.Now,
                    RequestXml = new Item_unit_manager().ConvertToXml(table, null) }, 30000);
                // Turned off before Close, as in the entry tests, so closing does not stop to ask.
                units.ConfirmBeforeClose = false;
                units.Close();
            }
            Assert.Contains(new PullTallyDataManager(30000).GetUnits(), u => u.Name == "Pkt");

            var sheet = new DataTable();
            foreach (string column in new[] { "Item NAME", "Item Unit", "HSN", "GST Rate" })
                sheet.Columns.Add(column);
            sheet.Rows.Add("Gizmo", "Pkt", "8471", "18");
            var validation = new StockItemValidationManager();
            validation.Process(sheet, AccountType.Credit_note_multiple, ExcelFileHelper.GetManager(AccountType.Credit_note_multiple));
            // The screen is given this same table, and the rows converted below are expected to
            // carry the group typed into its grid.
            DataTable newItems = validation.NewStockItems;
            using (var items = new frmStockItemCreation(newItems, validation.TallyStockItems, validation.TallyMismatches, new DataTable(),
                AccountType.Credit_note_multiple, new ExtraInfo(), "01-04-2024"))
            {
                items.Show();
                // The group typed in the screen's grid, then what Create sends.
                Find<DataGridView>(items, "dgvStockItems").Rows[0].Cells["colGroup"].Value = "Finished Goods";
                // Uses the same applicable-from date the screen was opened with.
                var creator = new StockItemManagerEx { ApplicableFromDate = "01-04-2024" };
                ImportHistory.PushToTally(new ImportRun { AccountType = AccountType.Stock_item, RecordCount = 1, StartedAt = DateTime.Now,
                    RequestXml = creator.ConvertToXml(newItems, new ExtraInfo()) }, 30000);
                items.ConfirmBeforeClose = false;
                items.Close();
            }
            // A raw collection export of every StockItem, searched for the new item by its NAME
            // attribute.
            string stockItems = TallyODBCManager.SendRequest("<ENVELOPE><HEADER><VERSION>1</VERSION><TALLYREQUEST>Export</TALLYREQUEST><TYPE>Collection</TYPE><ID>Items</ID></HEADER>"
                + "<BODY><DESC><TDL><TDLMESSAGE><COLLECTION NAME=\"Items\"><TYPE>StockItem</TYPE></COLLECTION></TDLMESSAGE></TDL></DESC></BODY></ENVELOPE>", 30000, true);
            XElement gizmo = XDocument.Parse(stockItems).Descendants("STOCKITEM").Single(i => (string)i.Attribute("NAME") == "Gizmo");
            // The item must sit under the typed group and use the unit created earlier in this
            // test.
            Assert.Equal(new[] { "Finished Goods", "Pkt" }, new[] { (string)gizmo.Element("PARENT"), (string)gizmo.Element("BASEUNITS") });
        }

        [Fact]
        public void TheShippedLedgerTemplateMapsTheCustomersSheetWithItsOpeningBalance()
        {
            // A GUID file name keeps runs from sharing a workbook.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            using (var book = new XLWorkbook())
            {
                IXLWorksheet sheet = book.AddWorksheet("Sheet1");
                // A header row, then one customer with an opening balance.
                string[][] cells = { new[] { "Name", "Under", "Opening Balance", "Address" }, new[] { "Metro Stores", "Sundry Debtors", "5000", "Pune" } };
                for (int r = 0; r < cells.Length; r++)
                    for (int c = 0; c < cells[r].Length; c++)
                        sheet.Cell(r + 1, c + 1).Value = cells[r][c];
                book.SaveAs(path);
            }
            // The shipped templates, put where README says the program reads them.
            string templates = FilePathManager.GetFilePath(FileType.Integration);
            Directory.CreateDirectory(Path.GetDirectoryName(templates));
            // Overwrites any integration file already there with the one shipped beside the tests.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "integration.json"), templates, true);

            using (var form = new frmIntegration())
            {
                form.Show();
                Find<ComboBox>(form, "cmbTemplates").SelectedItem = "Ledgers";
                Find<TextBox>(form, "txtFileName").Text = path;
                // Import's steps: the template's sheet read, reshaped by its manager, converted as a ledger import.
                var integration = (Integration)Call(form, "GetMapping");
                DataTable read = ExcelReader.Read((ExcelReadInfo)Call(form, "GetExcelInfo", integration), 1).Tables[0];
                DataTable ledgers = new Ledger_integration_manager(integration.Mapping).Process(read);
                string xml = ExcelFileHelper.GetManager(AccountType.Ledger).ConvertToXml(ledgers, new ExtraInfo());
                // The opening balance from the sheet must survive the mapping and the ledger
                // conversion.
                Assert.Contains("<OPENINGBALANCE>5000</OPENINGBALANCE>", xml);
                ImportHistory.PushToTally(new ImportRun { AccountType = AccountType.Ledger, RecordCount = 1, StartedAt = DateTime.Now, RequestXml = xml }, 30000);
                form.Close();
            }

            // Single fails if the ledger is missing or appears twice after the push.
            TallyItem ledger = new PullTallyDataManager(30000).GetLedgers().Single(l => l.Name == "Metro Stores");
            Assert.Equal("Sundry Debtors", ledger.Group);
        }
    }
}
