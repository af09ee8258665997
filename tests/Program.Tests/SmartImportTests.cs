/*
 * Each test builds a small workbook or DataTable, runs it through the Excel import screen or the
 * classes behind it, and reads back the result from the screen's controls, from the saved setups,
 * or from the vouchers Tally returns through PullTallyDataManager. Screens that open modal dialogs
 * are driven by a WinForms Timer whose Tick answers whichever form is on top, while the test pumps
 * messages with Application.DoEvents. Tests that save setups first point FilePathManager at a new
 * temp folder and put it back in finally, so one test's setups are never seen by another. The
 * class fixture and the constructor select the Tally company and set its state before each test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace ExcelToTally.Tests
{
    /// <summary>
    /// The Excel import screen takes a purchase register to Tally; the rules it rests on:
    /// matching a workbook's columns to the details Tally needs, keeping and finding saved
    /// setups, and the row checks before posting.
    /// </summary>
    public class SmartImportTests : IClassFixture<TallyStandInFixture>
    {
        /// <summary>
        /// xUnit shares one fixture across the class but builds a new instance of this class per
        /// test, so SelectCompany and the state name are set again before every test.
        /// </summary>
        public SmartImportTests(TallyStandInFixture tally)
        {
            tally.SelectCompany();
            // The state Tally gives for the stand-in's company when it is picked from the list.
            AppInfo.CurrentSelection.Company.StateName = "Maharashtra";
        }

        /// <summary>
        /// Single throws unless exactly one control under the form has this name, at any depth.
        /// </summary>
        private static void Click(Form form, string button)
        {
            var target = (Button)form.Controls.Find(button, true).Single();
            // BeginInvoke queues the click instead of running it now, so the Tick handler that
            // calls this returns first; otherwise a button that opens a modal dialog would hold
            // the handler until that dialog closed.
            form.BeginInvoke(new Action(target.PerformClick));
        }

        [Fact]
        public void PurchaseRegisterHandedToTheScreenIsPostedToTally()
        {
            // Two bills, one charged CGST and SGST and one charged IGST; every cell is added as
            // text.
            DataTable register = new DataTable();
            foreach (string column in new[] { "Supplier Name", "GSTIN", "Invoice No", "Invoice Date", "Taxable Value", "GST Rate", "CGST", "SGST", "IGST", "Invoice Value" })
                register.Columns.Add(column);
            register.Rows.Add("Acme Supplies", "27AAPFU0939F1ZV", "A-101", "05/04/2024", "10000", "18", "900", "900", "0", "11800");
            register.Rows.Add("Karnataka Mills", "29AAPFU0939F1ZR", "KM-7", "10/04/2024", "20000", "18", "0", "0", "3600", "23600");
            // The Guid keeps the file name apart from other runs; the file is deleted once the
            // screen has closed.
            string path = Path.Combine(Path.GetTempPath(), "si-register-" + Guid.NewGuid().ToString("N") + ".xlsx");
            // The last argument names the register's amount columns.
            XlsxTableWriter.Write(register, path, new[] { "Taxable Value", "GST Rate", "CGST", "SGST", "IGST", "Invoice Value" });

            // Holds the type name of each form the driver acted on, so the test can check
            // afterwards that both the setup prompt and the review were reached.
            var asked = new List<string>();
            // InitialFilePath hands the workbook to the screen, so no file picker is opened.
            using (var form = new frmExcelImport(AccountType.Multiple_purchase_as_invoice) { InitialFilePath = path })
            using (var driver = new Timer { Interval = 300 })
            {
                // Each step: a dialog on top gets the answer a user gives it; with none open, the
                // screen's main button goes on to the next step.
                driver.Tick += (s, e) =>
                {
                    // OpenForms lists forms in the order they opened, so the last visible one is
                    // the dialog on top when one is open.
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    // frmSaveSetup gets its secondary button, the review gets Export, ledger
                    // creation gets Create, and result and message boxes are closed; any other
                    // form is left alone and not recorded.
                    if (top == form) Click(form, "btnPrimary");
                    else if (top is frmSaveSetup) Click(top, "btnSecondary");
                    else if (top is frmImportReview) Click(top, "btnExport");
                    else if (top is frmLedgerCreation) Click(top, "btnCreate");
                    else if (top is frmExportResult || top.GetType().Name == "MessageBoxForm") top.Close();
                    else return;
                    // Only forms that were acted on reach this line.
                    asked.Add(top.GetType().Name);
                };
                // The screen is shown before the driver starts, so the first tick finds it on top
                // and presses its main button.
                form.Show();
                driver.Start();
                // Messages are pumped until the screen is closed or hidden, with a 60 second cap
                // so a step that never ends stops the loop; if the cap is hit the assertion below
                // fails.
                Stopwatch clock = Stopwatch.StartNew();
                while (!form.IsDisposed && form.Visible && clock.Elapsed.TotalSeconds < 60) Application.DoEvents();
                Assert.True(form.IsDisposed || !form.Visible);
            }
            // Deleted after the using block, once the screen and its timer are disposed.
            File.Delete(path);

            Assert.Contains(nameof(frmSaveSetup), asked);
            Assert.Contains(nameof(frmImportReview), asked);
            // Purchase vouchers for April 2024 are pulled back from Tally as XML; each becomes
            // "number party: ledger amount, ..." with its ledger lines sorted ordinally, and the
            // vouchers are sorted too, so Tally's order does not matter.
            string xml = new PullTallyDataManager(30000).GetVouchers(new VoucherPullRequest(VoucherPullBy.VoucherType, "Purchase",
                new DateTime(2024, 4, 1), new DateTime(2024, 4, 30), VoucherPullMethod.Collection)).ResponseXml;
            // Worked from the first row: 10000 at 18% gives 900 CGST and 900 SGST, and the party
            // line carries the invoice value 11800 against the negative lines, 11800 - 900 - 900 -
            // 10000 = 0. The second bill is 20000 plus 3600 IGST, 23600. The LocalName EndsWith
            // test takes both ALLLEDGERENTRIES.LIST and LEDGERENTRIES.LIST elements.
            Assert.Equal(new[] { "A-101 Acme Supplies: Acme Supplies 11800, Input CGST @ 9% -900, Input SGST @ 9% -900, Purchase Local GST @ 18% -10000",
                                 "KM-7 Karnataka Mills: Input IGST @ 18% -3600, Karnataka Mills 23600, Purchase Inter GST @ 18% -20000" },
                XDocument.Parse(xml).Descendants("VOUCHER").Select(v => (string)v.Element("VOUCHERNUMBER") + " " + (string)v.Element("PARTYLEDGERNAME") + ": "
                    + string.Join(", ", v.Descendants().Where(e => e.Name.LocalName.EndsWith("LEDGERENTRIES.LIST"))
                        .Select(e => (string)e.Element("LEDGERNAME") + " " + (string)e.Element("AMOUNT")).OrderBy(t => t, StringComparer.Ordinal)))
                    .OrderBy(t => t, StringComparer.Ordinal));
        }

        /// <summary>
        /// The list starts with an empty entry, as every column list handed to AutoMapColumns in
        /// these tests does; the rest are the register's headings in sheet order.
        /// </summary>
        private static readonly List<string> RegisterColumns = new List<string>
        {
            string.Empty, "Supplier Name", "GSTIN", "Invoice No", "Invoice Date", "Taxable Value", "GST Rate", "Remarks"
        };

        /// <summary>
        /// First throws when no field has this name, so a field dropped from the mapping fails
        /// here; an unmatched field gives back its ExcelColumn as it is, which the tests check with
        /// IsNullOrEmpty.
        /// </summary>
        private static string ColumnOf(List<FieldMapping> fields, string fieldName)
        {
            return fields.First(field => field.FieldName == fieldName).ExcelColumn;
        }

        [Fact]
        public void PurchaseRegisterColumnsAreMatchedToTheBillDetails()
        {
            // A new list of fields is taken from GetFieldMappings for each run, so the second
            // mapping below does not start from the first one's matches.
            List<FieldMapping> fields = ColumnMappingManager.GetFieldMappings(AccountType.Multiple_purchase_as_invoice);
            // The third argument is the set of columns that hold only text; empty here, so any
            // column may give an amount.
            ColumnMappingManager.AutoMapColumns(fields, RegisterColumns, new HashSet<string>());

            // Each heading is matched to the detail Tally needs: Invoice No as the bill number,
            // Invoice Date as the date, Remarks as the narration.
            Assert.Equal("Invoice No", ColumnOf(fields, "SL NO"));
            Assert.Equal("Invoice Date", ColumnOf(fields, "Date"));
            Assert.Equal("Supplier Name", ColumnOf(fields, "PARTY NAME"));
            Assert.Equal("Taxable Value", ColumnOf(fields, "TAXABLE VALUE"));
            Assert.Equal("GSTIN", ColumnOf(fields, "GSTIN"));
            Assert.Equal("GST Rate", ColumnOf(fields, "GST RATE"));
            Assert.Equal("Remarks", ColumnOf(fields, "Narration"));

            // An amount is never read from a column that holds only text, however its heading reads.
            fields = ColumnMappingManager.GetFieldMappings(AccountType.Multiple_purchase_as_invoice);
            // With "Taxable Value" marked text-only, TAXABLE VALUE is left unmatched even though
            // its heading is the one matched above.
            ColumnMappingManager.AutoMapColumns(fields, RegisterColumns, new HashSet<string> { "Taxable Value" });
            Assert.True(string.IsNullOrEmpty(ColumnOf(fields, "TAXABLE VALUE")));
        }

        [Fact]
        public void SavedSetupIsFoundForFilesThatHaveItsColumns()
        {
            // A new folder per test, so GetConfigurations below sees only what this test saved.
            string folder = Path.Combine(Path.GetTempPath(), "si-setups-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            FilePathManager.SetExcelTallyMappingFolder(folder);
            try
            {
                List<FieldMapping> fields = ColumnMappingManager.GetFieldMappings(AccountType.Multiple_purchase_as_invoice);
                ColumnMappingManager.AutoMapColumns(fields, RegisterColumns, new HashSet<string>());
                // A default value on a field must be saved with the setup and come back on load,
                // as the assertion further down checks.
                fields.First(field => field.FieldName == "Narration").DefaultData = "April purchases";
                // SaveConfiguration reports success as true.
                Assert.True(ImportConfigurationManager.SaveConfiguration(new ImportConfiguration
                {
                    ConfigurationName = "Register",
                    AccountType = AccountType.Multiple_purchase_as_invoice,
                    FieldMappings = fields
                }));

                // Setups are read back from the folder, not taken from the object saved above.
                List<ImportConfiguration> setups = ImportConfigurationManager.GetConfigurations(AccountType.Multiple_purchase_as_invoice);
                // The file's headings are handed over upper-cased, so the match must not depend on
                // case; the empty first entry goes along too.
                ImportConfiguration found = SetupMatcher.FindBest(setups, RegisterColumns.Select(c => c.ToUpper()));
                Assert.Equal("Register", found.ConfigurationName);
                Assert.Equal("April purchases", found.FieldMappings.First(field => field.FieldName == "Narration").DefaultData);
                // Setups are kept per account type: a sales lookup in the same folder finds none.
                Assert.Empty(ImportConfigurationManager.GetConfigurations(AccountType.Multiple_sales_as_invoice));

                // A file without one of the setup's columns gets no setup, and is told which is missing.
                List<string> withoutGstin = RegisterColumns.Where(column => column != "GSTIN").ToList();
                // A setup needs every column it maps: without GSTIN, FindBest gives null.
                Assert.Null(SetupMatcher.FindBest(setups, withoutGstin));
                // MissingColumns names the one absent heading, as the setup saved it.
                Assert.Equal(new List<string> { "GSTIN" }, SetupMatcher.MissingColumns(found, withoutGstin));

                // UniqueName adds " (2)" when the name is taken.
                Assert.Equal("Register (2)", ImportConfigurationManager.UniqueName("Register"));
                // After the rename the old name loads as null and the new one loads.
                Assert.True(ImportConfigurationManager.RenameConfiguration("Register", "Supplier register"));
                Assert.Null(ImportConfigurationManager.LoadConfiguration("Register"));
                Assert.NotNull(ImportConfigurationManager.LoadConfiguration("Supplier register"));
            }
            finally
            {
                // The mapping folder is reset to null before the temp folder is deleted.
                FilePathManager.SetExcelTallyMappingFolder(null);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ASavedSetupIsListedInTheMappingManager()
        {
            string folder = Path.Combine(Path.GetTempPath(), "si-setups-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            FilePathManager.SetExcelTallyMappingFolder(folder);
            try
            {
                // The setup is saved with unmatched fields; only its name is checked in the list.
                ImportConfigurationManager.SaveConfiguration(new ImportConfiguration
                {
                    ConfigurationName = "Register",
                    AccountType = AccountType.Multiple_purchase_as_invoice,
                    FieldMappings = ColumnMappingManager.GetFieldMappings(AccountType.Multiple_purchase_as_invoice)
                });
                // The grid is read right after Show with no DoEvents, so its rows must be filled
                // while the form loads.
                using (var manager = new frmMappingManager())
                {
                    manager.Show();
                    DataGridView grid = (DataGridView)manager.Controls.Find("dgvMappings", true).Single();
                    // Exactly one row, read from the column named MappingName.
                    Assert.Equal(new[] { "Register" }, grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells["MappingName"].Value));
                }
            }
            finally
            {
                FilePathManager.SetExcelTallyMappingFolder(null);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ReplacingLedgerTwoWithTheExemptLedgerWritesItAsTyped()
        {
            // A table already in the posted column layout, with Ledger 2 holding the purchase
            // ledger before the replacement.
            DataTable posted = new DataTable();
            foreach (string column in new[] { "SL NO", "PARTY NAME", "Voucher Select", "TAXABLE VALUE", "GST RATE", "Ledger 2", "Amount 2" }) posted.Columns.Add(column);
            posted.Rows.Add("A-1", "Acme Supplies", "Purchase", "1000", "18", "Purchase Local GST @ 18%", "1000");
            // Empty lists and a matcher with no Tally items leave the review with only the table;
            // ExemptLedger is the ledger name the review is given.
            var request = new ImportReviewRequest
            {
                Table = posted, Profile = VoucherProfile.For(AccountType.Multiple_purchase_as_invoice), ReverseChargeBills = new List<BillReference>(),
                RenamedParties = new List<RenamedParty>(), NotMatchingBills = new List<BillGap>(), Matcher = new LedgerMatcher(new List<TallyItem>()),
                ExemptLedger = "Exempt Purchase GST"
            };
            // The timer is needed because the confirmation opens modally inside the Replace click
            // and would otherwise hold the test.
            using (var review = new frmImportReview(request))
            using (var confirm = new Timer { Interval = 200 })
            {
                // Shown before the combo text is set, so the review has loaded its controls.
                review.Show();
                review.Controls.Find("cmbReplaceLedger", true).Single().Text = "Exempt Purchase GST";
                // The confirmation is answered Apply.
                confirm.Tick += (s, e) => Application.OpenForms.OfType<frmConfirmBulkApply>().ToList().ForEach(dialog => Click(dialog, "btnApply"));
                // Started before the click: PerformClick does not return until the modal
                // confirmation closes, and only the tick can press Apply.
                confirm.Start();
                ((Button)review.Controls.Find("btnReplace", true).Single()).PerformClick();
                // Stopped at once so no later tick touches another dialog.
                confirm.Stop();
                // Turned off so Close does not ask for confirmation.
                review.ConfirmBeforeClose = false;
                review.Close();
            }
            // The replacement lands in the caller's own DataTable, written exactly as typed in the
            // combo.
            Assert.Equal("Exempt Purchase GST", posted.Rows[0]["Ledger 2"]);
        }

        /// <summary>Saves the setup "Register", matched to the register's columns.</summary>
        private static void SaveRegisterSetup()
        {
            // The setup is matched to RegisterColumns, so it maps Supplier Name, GSTIN, Remarks
            // and the rest by those headings.
            List<FieldMapping> fields = ColumnMappingManager.GetFieldMappings(AccountType.Multiple_purchase_as_invoice);
            ColumnMappingManager.AutoMapColumns(fields, RegisterColumns, new HashSet<string>());
            ImportConfigurationManager.SaveConfiguration(new ImportConfiguration
            {
                ConfigurationName = "Register",
                AccountType = AccountType.Multiple_purchase_as_invoice,
                FieldMappings = fields
            });
        }

        /// <summary>Shows the screen, goes on to its column matching and picks the setup "Register".</summary>
        private static void OpenRegisterSetup(frmExcelImport form)
        {
            // Shown first, since the step buttons and the combo only act on a loaded form.
            form.Show();
            var setups = (SearchableComboBox)form.Controls.Find("cmbMapping", true).Single();
            // The main button is pressed until the setups combo shows, at most three times; if it
            // never shows, the selection still runs and the caller's assertions fail.
            for (int step = 0; step < 3 && !setups.Visible; step++) ((Button)form.Controls.Find("btnPrimary", true).Single()).PerformClick();
            // Selecting the item loads that setup's mapping into the screen.
            setups.SelectedItem = "Register";
        }

        [Fact]
        public void SetupPickedForAFileWithoutOneOfItsColumnsLeavesThatDetailNeeded()
        {
            string folder = Path.Combine(Path.GetTempPath(), "si-setups-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            FilePathManager.SetExcelTallyMappingFolder(folder);
            DataTable register = new DataTable();
            // The workbook has every heading the saved setup maps except Supplier Name.
            foreach (string column in new[] { "GSTIN", "Invoice No", "Invoice Date", "Taxable Value", "GST Rate" }) register.Columns.Add(column);
            register.Rows.Add("27AAPFU0939F1ZV", "A-1", "05/04/2024", "1000", "18");
            string path = Path.Combine(folder, "no-supplier.xlsx");
            XlsxTableWriter.Write(register, path, new[] { "Taxable Value", "GST Rate" });
            try
            {
                // Saved before the screen opens, so the screen finds it in the folder.
                SaveRegisterSetup();
                using (var form = new frmExcelImport(AccountType.Multiple_purchase_as_invoice) { InitialFilePath = path })
                {
                    OpenRegisterSetup(form);

                    // Each mapping grid row carries its FieldMapping in Tag, so the PARTY NAME row
                    // is found through that and not by its display text.
                    DataGridViewRow supplier = ((DataGridView)form.Controls.Find("dgvMapping", true).Single()).Rows.Cast<DataGridViewRow>()
                        .Single(row => ((FieldMapping)row.Tag).FieldName == "PARTY NAME");
                    // The setup's Supplier Name column is not in this file, so the detail is left
                    // without a column.
                    Assert.True(string.IsNullOrEmpty(supplier.Cells["ExcelName"].Value as string));
                    // The status strip names the detail still needed.
                    Assert.StartsWith("Still needed (*): Supplier name.", form.Controls.OfType<StatusStrip>().Single().Items["statusMessage"].Text);
                }
            }
            finally
            {
                FilePathManager.SetExcelTallyMappingFolder(null);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void UndoAfterRenamingTheOpenSetupPutsItBackUnderItsNewName()
        {
            string folder = Path.Combine(Path.GetTempPath(), "si-setups-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            FilePathManager.SetExcelTallyMappingFolder(folder);
            DataTable register = new DataTable();
            // Skip(1) drops the empty first entry, so the workbook's headings are exactly the
            // setup's columns.
            foreach (string column in RegisterColumns.Skip(1)) register.Columns.Add(column);
            register.Rows.Add("Acme Supplies", "27AAPFU0939F1ZV", "A-1", "05/04/2024", "1000", "18", "ok");
            string path = Path.Combine(folder, "register.xlsx");
            XlsxTableWriter.Write(register, path, new[] { "Taxable Value", "GST Rate" });
            try
            {
                SaveRegisterSetup();
                using (var form = new frmExcelImport(AccountType.Multiple_purchase_as_invoice) { InitialFilePath = path })
                using (var namer = new Timer { Interval = 200 })
                {
                    // The setup "Register" is open on screen before the rename.
                    OpenRegisterSetup(form);

                    // Renamed on screen, the name dialog answered with the new name.
                    namer.Tick += (s, e) => Application.OpenForms.OfType<frmSaveSetup>().ToList().ForEach(dialog =>
                    {
                        dialog.Controls.Find("txtName", true).Single().Text = "Supplier register";
                        Click(dialog, "btnSave");
                    });
                    // Started before the click because the name dialog is modal and holds the
                    // click until it closes.
                    namer.Start();
                    ((Button)form.Controls.Find("btnRenameSetup", true).Single()).PerformClick();
                    // Stopped at once so no later tick answers another name dialog.
                    namer.Stop();

                    // A fixed narration replaces the Remarks column, and is saved to the setup.
                    ((DataGridView)form.Controls.Find("dgvMapping", true).Single()).Rows.Cast<DataGridViewRow>()
                        .Single(row => ((FieldMapping)row.Tag).FieldName == "Narration").Cells["DefaultData"].Value = "April purchases";
                    // DoEvents lets the grid edit be handled and saved before the setup is read
                    // back from the folder.
                    Application.DoEvents();
                    // The edit is saved under the new name.
                    Assert.Equal("April purchases", ImportConfigurationManager.LoadConfiguration("Supplier register").FieldMappings.First(field => field.FieldName == "Narration").DefaultData);

                    // The note's text ends with an Undo link.
                    var note = (LinkLabel)form.Controls.Find("lnkSetupStatus", true).Single();
                    Assert.EndsWith("Undo", note.Text);
                    // OnLinkClicked is not public on LinkLabel, so it is called through reflection
                    // with the first link, acting as a user's click.
                    typeof(LinkLabel).GetMethod("OnLinkClicked", Private).Invoke(note, new object[] { new LinkLabelLinkClickedEventArgs(note.Links[0]) });
                }

                // After Undo the old name is still gone, while the setup under the new name has
                // Narration matched to Remarks again in place of the fixed text.
                Assert.Null(ImportConfigurationManager.LoadConfiguration("Register"));
                Assert.Equal("Remarks", ColumnOf(ImportConfigurationManager.LoadConfiguration("Supplier register").FieldMappings, "Narration"));
            }
            finally
            {
                FilePathManager.SetExcelTallyMappingFolder(null);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void JournalLinesSitBetweenTheMappingGridAndTheSetupBarOnALowWindow()
        {
            DataTable journal = new DataTable();
            // A journal sheet: three detail columns and one amount column per ledger.
            foreach (string column in new[] { "Date", "Voucher No", "Reference", "Narration", "Voucher Type", "Rent", "Electricity", "Bank" }) journal.Columns.Add(column);
            journal.Rows.Add("05/04/2024", "J-1", "R-1", "April rent", "Journal", "1000", "500", "1500");
            string path = Path.Combine(Path.GetTempPath(), "si-journal-" + Guid.NewGuid().ToString("N") + ".xlsx");
            // The amount columns are Rent, Electricity and Bank.
            XlsxTableWriter.Write(journal, path, new[] { "Rent", "Electricity", "Bank" });

            // As on a small screen, where the form's minimum size gives way: the five detail rows
            // do not all fit above the journal lines.
            using (var form = new frmExcelImport(AccountType.Journal)
                { InitialFilePath = path, WindowState = FormWindowState.Normal, MinimumSize = System.Drawing.Size.Empty, Size = new System.Drawing.Size(960, 560) })
            {
                // Shown at 960 by 560, a height where the detail rows and the journal lines cannot
                // both fit at full size.
                form.Show();
                Control lines = form.Controls.Find("dgvJournalLines", true).Single();
                // The main button is pressed until the journal lines show, at most three times.
                for (int step = 0; step < 3 && !lines.Visible; step++) ((Button)form.Controls.Find("btnPrimary", true).Single()).PerformClick();
                // Deleted while the screen is still open.
                File.Delete(path);

                // The lines must sit below the mapping grid and end above both the setups combo
                // and the save button, so none of them overlap.
                Assert.True(lines.Visible);
                Assert.True(lines.Top >= form.Controls.Find("dgvMapping", true).Single().Bottom);
                Assert.True(lines.Bottom <= form.Controls.Find("cmbMapping", true).Single().Top);
                Assert.True(lines.Bottom <= form.Controls.Find("btnSaveMapping", true).Single().Top);
            }
        }

        [Fact]
        public void RowsWithProblemsAreReportedByExcelRowAndLeftOutByBill()
        {
            // The manager supplies both the fields and the row checks, so mapping and checking run
            // on one account type.
            ImportManagerBase manager = ImportManagerFactory.GetManager(AccountType.Multiple_purchase_as_invoice);
            List<FieldMapping> fields = manager.GetFieldMappings();
            ColumnMappingManager.AutoMapColumns(fields, RegisterColumns, new HashSet<string>());

            // Four bills: A-1 is sound, B-1 is dated 31 February, C-1's GSTIN is to be reported as
            // a typing mistake, and D-1 has a taxable value of 0.
            DataTable sheet = new DataTable();
            foreach (string column in RegisterColumns.Skip(1)) sheet.Columns.Add(column);
            sheet.Rows.Add("Acme Supplies", "27AAPFU0939F1ZV", "A-1", "05/04/2024", "1000", "18", "ok");
            sheet.Rows.Add("Bad Date Co", "", "B-1", "31/02/2024", "500", "5", "");
            sheet.Rows.Add("Typo Traders", "27AAPFU0939F1ZA", "C-1", "06/04/2024", "700", "12", "");
            sheet.Rows.Add("No Value Ltd", "", "D-1", "07/04/2024", "0", "18", "");

            // The list gives the Excel row number of each sheet row in order, 4 to 7, so problems
            // are reported by those numbers.
            MappedRows mapped = manager.MapRows(sheet, fields, new List<int> { 4, 5, 6, 7 });
            List<RowProblem> problems = manager.FindRowProblems(mapped.Table, mapped.ExcelRows, fields);

            // Rows 5, 6 and 7 each have at least one problem and row 4 none; Distinct allows
            // several problems on one row.
            Assert.Equal(new[] { 5, 6, 7 }, problems.Select(problem => problem.ExcelRow).Distinct().OrderBy(row => row));
            Assert.Contains(problems, problem => problem.BillNumber == "B-1" && problem.Problem.Contains("not a date"));
            Assert.Contains(problems, problem => problem.BillNumber == "C-1" && problem.Problem.Contains("typing mistake"));
            // Only one bill, A-1, is free of problems; WithoutBillsOf leaves out every row of a
            // bill that has one.
            Assert.Equal(1, mapped.CountBillsWithout(problems));
            Assert.Equal(new[] { "A-1" }, mapped.WithoutBillsOf(problems).Rows.Cast<DataRow>().Select(row => row["SL NO"].ToString()));
        }

        [Fact]
        public void CessAloneLeavesTheGstToBeWorkedOutFromTheRate()
        {
            // The row gives only a CESS amount, no CGST, SGST or IGST.
            DataTable sale = new DataTable();
            foreach (string column in new[] { "TAXABLE VALUE", "GST RATE", "CESS" }) sale.Columns.Add(column);
            sale.Rows.Add("100000", "28", "15000");

            // The taxable value is passed as 100000m.
            TaxAmounts tax = new TaxSplitter().Split(sale.Rows[0], 100000m, false);

            // 100000 at 28% is 28000, split here into 14000 CGST and 14000 SGST with IGST 0, while
            // the given cess of 15000 is kept as it is.
            Assert.Equal(new[] { 14000m, 14000m, 0m, 15000m }, new[] { tax.Cgst, tax.Sgst, tax.Igst, tax.Cess });
        }

        [Fact]
        public void ReverseChargeBillKeepsItsOtherLedgerLinesAndBalances()
        {
            // One reverse charge bill with an extra ledger line of 500 for loading charges.
            ImportManagerBase manager = ImportManagerFactory.GetManager(AccountType.Multiple_purchase_as_invoice);
            List<FieldMapping> fields = manager.GetFieldMappings();
            DataTable sheet = new DataTable();
            foreach (string column in new[] { "Supplier Name", "GSTIN", "Invoice No", "Invoice Date", "Taxable Value", "GST Rate", "Reverse Charge", "Other ledger 1", "Other ledger 1 amount", "Invoice Value" })
                sheet.Columns.Add(column);
            sheet.Rows.Add("Acme Supplies", "27AAPFU0939F1ZV", "RC-1", "09/04/2024", "10000", "18", "Yes", "Loading Charges", "500", "10500");
            // The headings go in with an empty first entry, as in the other mapping calls.
            ColumnMappingManager.AutoMapColumns(fields, new[] { string.Empty }.Concat(sheet.Columns.Cast<DataColumn>().Select(c => c.ColumnName)).ToList(), new HashSet<string>());
            var ledgers = new VoucherLedgers();
            // BaseLocalKey is given the local purchase ledger.
            ledgers.Set(VoucherLedgers.BaseLocalKey, "Purchase Local GST @ 18%");

            // MapRows gets Excel row 2 for the one sheet row.
            ProcessingResult result = manager.ProcessAdditionalLogic(manager.MapRows(sheet, fields, new List<int> { 2 }).Table, fields,
                new ImportContext { CompanyState = "Maharashtra", Ledgers = ledgers });

            // The bill is listed as reverse charge and shows no gap between its lines and its
            // total.
            Assert.Single(result.ReverseChargeBills);
            Assert.Empty(result.BillGaps);
            DataRow bill = result.ProcessedData.Rows[0];
            // TOTAL is 10500, the taxable 10000 plus the 500 line with no GST added; amount slot 7
            // holds the 500 and slot 3 is left empty.
            Assert.Equal(new[] { "10500", "500", string.Empty }, new[] { bill["TOTAL"], bill[VoucherFields.AmountAt(7)], bill[VoucherFields.AmountAt(3)] });
        }

        [Fact]
        public void RegistrationTypeGivenInTheSheetIsKeptAndABlankOneComesFromTheGstin()
        {
            ImportManagerBase manager = ImportManagerFactory.GetManager(AccountType.Ledger);
            List<FieldMapping> fields = manager.GetFieldMappings();
            DataTable sheet = new DataTable();
            // The sheet's headings are matched to the ledger fields by AutoMapColumns below.
            foreach (string column in new[] { "Ledger Name", "Group", "GSTIN NO", "REG TYPE" }) sheet.Columns.Add(column);
            sheet.Rows.Add("Comp Supplier", "Sundry Creditors", "27AAPFU0939F1ZV", "Composition");
            sheet.Rows.Add("Walk-in Buyer", "Sundry Debtors", "", "consumer");
            sheet.Rows.Add("Karnataka Mills", "Sundry Creditors", "29AAPFU0939F1ZR", "");
            sheet.Rows.Add("Cash Buyer", "Sundry Debtors", "", "");
            ColumnMappingManager.AutoMapColumns(fields, new List<string> { string.Empty, "Ledger Name", "Group", "GSTIN NO", "REG TYPE" }, new HashSet<string>());

            // No context values are given, since only the registration type is checked.
            DataTable sent = manager.ProcessAdditionalLogic(manager.MapRows(sheet, fields, new List<int> { 2, 3, 4, 5 }).Table, fields, new ImportContext()).ProcessedData;

            // A given type is kept, with "consumer" written as "Consumer"; a blank one becomes
            // Regular when a GSTIN is given and Unregistered when not.
            Assert.Equal(new[] { "Composition", "Consumer", "Regular", "Unregistered" }, sent.Rows.Cast<DataRow>().Select(row => row["REG TYPE"].ToString()));
        }

        /// <summary>
        /// Used for the reflection calls on the forms' private handlers and fields and on
        /// LinkLabel's OnLinkClicked.
        /// </summary>
        private const System.Reflection.BindingFlags Private = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;

        /// <summary>A paid licence held in memory only: the program cannot write it to disk.</summary>
        private class LicenceInMemory : NewLicenseInfo
        {
            /// <summary>
            /// Reading this property throws NotSupportedException, so any code that reads every
            /// public property of the licence fails on it.
            /// </summary>
            public string NotWritten => throw new NotSupportedException();
        }

        [Fact]
        public void MainWindowSmartImportNeedsTheFeatureAndChargesOneImportForPaymentsPosted()
        {
            // Three payments, two to Office Rent, all in the first ten days of April 2024.
            DataTable payments = new DataTable();
            foreach (string column in new[] { "Date", "Paid To", "Amount", "Voucher No" }) payments.Columns.Add(column);
            payments.Rows.Add("05/04/2024", "Office Rent", "15000", "P-1");
            payments.Rows.Add("06/04/2024", "Acme Supplies", "2500", "P-2");
            payments.Rows.Add("07/04/2024", "Office Rent", "1200", "P-3");
            string path = Path.Combine(Path.GetTempPath(), "si-payments-" + Guid.NewGuid().ToString("N") + ".xlsx");
            // Amount is the one amount column.
            XlsxTableWriter.Write(payments, path, new[] { "Amount" });

            // Collects the text of each message box the driver closes.
            var told = new List<string>();
            var dashboard = new frmDashboard();
            // The mode is set through reflection on its PropertyInfo.
            var mode = typeof(ValidationManager).GetProperty(nameof(ValidationManager.ApplicationMode));
            // The licence and mode are kept so the finally block can put them back.
            NewLicenseInfo before = AppInfo.LicenseInfo;
            object modeBefore = mode.GetValue(null);
            AppInfo.LicenseInfo = new LicenceInMemory { ClientID = "1001" };
            mode.SetValue(null, LicenseType.PaidLicense);
            using (var driver = new Timer { Interval = 300 })
            {
                // The home screen: Vouchers, Payments, the file dropped on it, the bank named, then
                // each step as in the register test.
                Stopwatch clock = Stopwatch.StartNew();
                // A screen open for over 90 seconds is disposed so the test cannot hang; while the
                // choice buttons show, the third group and its first choice are picked and the
                // file is dropped on the screen; otherwise the ledger names are opened once, then
                // the main button moves on.
                driver.Tick += (s, e) =>
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if (top is frmExcelImport screen)
                    {
                        Control ledgers = screen.Controls.Find("btnChangeLedgers", true).Single();
                        if (clock.Elapsed.TotalSeconds > 90) screen.Dispose();
                        else if (screen.Controls.Find("btnImportGroup3", true).Single().Visible)
                        {
                            ((Button)screen.Controls.Find("btnImportGroup3", true).Single()).PerformClick();
                            ((Button)screen.Controls.Find("btnImportChoice1", true).Single()).PerformClick();
                            screen.GetType().GetMethod("panelFile_DragDrop", Private).Invoke(screen, new object[] { screen,
                                new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
                        }
                        else if (ledgers.Visible && ledgers.Text != "Change ledger names") Click(screen, "btnChangeLedgers");
                        else Click(screen, "btnPrimary");
                    }
                    else if (top is frmLedgerNames)
                    {
                        // The first row of the ledger names panel has a single text box, filled
                        // with the bank ledger name.
                        top.Controls.Find("panelLedgers", true).Single().Controls[0].Controls.OfType<TextBox>().Single().Text = "HDFC Bank";
                        Click(top, "btnSave");
                    }
                    else if (top is frmSaveSetup) Click(top, "btnSecondary");
                    else if (top is frmExportSummary) Click(top, "btnSend");
                    else if (top is frmExportResult) top.Close();
                    else if (top?.GetType().Name == "MessageBoxForm")
                    {
                        // The message text is read from the message box's private field before it
                        // is closed.
                        told.Add((string)top.GetType().GetField("msgbox_text", Private).GetValue(top));
                        top.Close();
                    }
                };
                driver.Start();
                try
                {
                    // The click handler is private, so it is invoked through reflection with a
                    // null sender.
                    dashboard.GetType().GetMethod("btnSmartImport_Click", Private).Invoke(dashboard, new object[] { null, EventArgs.Empty });
                    // Without the feature the only result is this one message; no import screen is
                    // left open.
                    Assert.Equal(new[] { "Smart Excel Import needs the Smart Excel Import feature, which your licence does not include." }, told);
                    Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is frmExcelImport);

                    // The feature is switched on by adding the SmartImport account type number to
                    // the licence's features.
                    AppInfo.LicenseInfo.Features.Add((int)AccountType.SmartImport);
                    // The assertions right after this call read what the import queued, so they
                    // rely on the screen having finished by the time it returns.
                    dashboard.GetType().GetMethod("btnSmartImport_Click", Private).Invoke(dashboard, new object[] { null, EventArgs.Empty });
                    // With no licence server the charge waits in the licence's queue.
                    Assert.Equal(new[] { 1 }, AppInfo.LicenseInfo.PendingSmartImportUsages.Select(usage => usage.SheetCount));
                    // The user is told that the usage will be updated later.
                    Assert.Contains(told, message => message.Contains("Smart Excel Import usage will be updated"));
                }
                finally
                {
                    // The mode and licence are restored even when an assertion fails, so later
                    // tests see the machine's licence.
                    mode.SetValue(null, modeBefore);
                    AppInfo.LicenseInfo = before;
                    dashboard.Dispose();
                    File.Delete(path);
                }
            }

            // Payments from 1 to 10 April 2024 are pulled back from Tally.
            string xml = new PullTallyDataManager(30000).GetVouchers(new VoucherPullRequest(VoucherPullBy.VoucherType, "Payment",
                new DateTime(2024, 4, 1), new DateTime(2024, 4, 10), VoucherPullMethod.Collection)).ResponseXml;
            // Only vouchers with an HDFC Bank line are kept, so all three posted payments are
            // found, by number and party.
            Assert.Equal(new[] { "P-1 Office Rent", "P-2 Acme Supplies", "P-3 Office Rent" },
                XDocument.Parse(xml).Descendants("VOUCHER").Where(v => v.Descendants("LEDGERNAME").Any(l => l.Value == "HDFC Bank"))
                    .Select(v => (string)v.Element("VOUCHERNUMBER") + " " + (string)v.Element("PARTYLEDGERNAME")).OrderBy(t => t, StringComparer.Ordinal));
        }
    }
}
