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
        public SmartImportTests(TallyStandInFixture tally)
        {
            tally.SelectCompany();
            // The state Tally gives for the stand-in's company when it is picked from the list.
            AppInfo.CurrentSelection.Company.StateName = "Maharashtra";
        }

        private static void Click(Form form, string button)
        {
            var target = (Button)form.Controls.Find(button, true).Single();
            form.BeginInvoke(new Action(target.PerformClick));
        }

        [Fact]
        public void PurchaseRegisterHandedToTheScreenIsPostedToTally()
        {
            DataTable register = new DataTable();
            foreach (string column in new[] { "Supplier Name", "GSTIN", "Invoice No", "Invoice Date", "Taxable Value", "GST Rate", "CGST", "SGST", "IGST", "Invoice Value" })
                register.Columns.Add(column);
            register.Rows.Add("Acme Supplies", "27AAPFU0939F1ZV", "A-101", "05/04/2024", "10000", "18", "900", "900", "0", "11800");
            register.Rows.Add("Karnataka Mills", "29AAPFU0939F1ZR", "KM-7", "10/04/2024", "20000", "18", "0", "0", "3600", "23600");
            string path = Path.Combine(Path.GetTempPath(), "si-register-" + Guid.NewGuid().ToString("N") + ".xlsx");
            XlsxTableWriter.Write(register, path, new[] { "Taxable Value", "GST Rate", "CGST", "SGST", "IGST", "Invoice Value" });

            var asked = new List<string>();
            using (var form = new frmExcelImport(AccountType.Multiple_purchase_as_invoice) { InitialFilePath = path })
            using (var driver = new Timer { Interval = 300 })
            {
                // Each step: a dialog on top gets the answer a user gives it; with none open, the
                // screen's main button goes on to the next step.
                driver.Tick += (s, e) =>
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if (top == form) Click(form, "btnPrimary");
                    else if (top is frmSaveSetup) Click(top, "btnSecondary");
                    else if (top is frmImportReview) Click(top, "btnExport");
                    else if (top is frmLedgerCreation) Click(top, "btnCreate");
                    else if (top is frmExportResult || top.GetType().Name == "MessageBoxForm") top.Close();
                    else return;
                    asked.Add(top.GetType().Name);
                };
                form.Show();
                driver.Start();
                Stopwatch clock = Stopwatch.StartNew();
                while (!form.IsDisposed && form.Visible && clock.Elapsed.TotalSeconds < 60) Application.DoEvents();
                Assert.True(form.IsDisposed || !form.Visible);
            }
            File.Delete(path);

            Assert.Contains(nameof(frmSaveSetup), asked);
            Assert.Contains(nameof(frmImportReview), asked);
            string xml = new PullTallyDataManager(30000).GetVouchers(new VoucherPullRequest(VoucherPullBy.VoucherType, "Purchase",
                new DateTime(2024, 4, 1), new DateTime(2024, 4, 30), VoucherPullMethod.Collection)).ResponseXml;
            Assert.Equal(new[] { "A-101 Acme Supplies: Acme Supplies 11800, Input CGST @ 9% -900, Input SGST @ 9% -900, Purchase Local GST @ 18% -10000",
                                 "KM-7 Karnataka Mills: Input IGST @ 18% -3600, Karnataka Mills 23600, Purchase Inter GST @ 18% -20000" },
                XDocument.Parse(xml).Descendants("VOUCHER").Select(v => (string)v.Element("VOUCHERNUMBER") + " " + (string)v.Element("PARTYLEDGERNAME") + ": "
                    + string.Join(", ", v.Descendants().Where(e => e.Name.LocalName.EndsWith("LEDGERENTRIES.LIST"))
                        .Select(e => (string)e.Element("LEDGERNAME") + " " + (string)e.Element("AMOUNT")).OrderBy(t => t, StringComparer.Ordinal)))
                    .OrderBy(t => t, StringComparer.Ordinal));
        }

        private static readonly List<string> RegisterColumns = new List<string>
        {
            string.Empty, "Supplier Name", "GSTIN", "Invoice No", "Invoice Date", "Taxable Value", "GST Rate", "Remarks"
        };

        private static string ColumnOf(List<FieldMapping> fields, string fieldName)
        {
            return fields.First(field => field.FieldName == fieldName).ExcelColumn;
        }

        [Fact]
        public void PurchaseRegisterColumnsAreMatchedToTheBillDetails()
        {
            List<FieldMapping> fields = ColumnMappingManager.GetFieldMappings(AccountType.Multiple_purchase_as_invoice);
            ColumnMappingManager.AutoMapColumns(fields, RegisterColumns, new HashSet<string>());

            Assert.Equal("Invoice No", ColumnOf(fields, "SL NO"));
            Assert.Equal("Invoice Date", ColumnOf(fields, "Date"));
            Assert.Equal("Supplier Name", ColumnOf(fields, "PARTY NAME"));
            Assert.Equal("Taxable Value", ColumnOf(fields, "TAXABLE VALUE"));
            Assert.Equal("GSTIN", ColumnOf(fields, "GSTIN"));
            Assert.Equal("GST Rate", ColumnOf(fields, "GST RATE"));
            Assert.Equal("Remarks", ColumnOf(fields, "Narration"));

            // An amount is never read from a column that holds only text, however its heading reads.
            fields = ColumnMappingManager.GetFieldMappings(AccountType.Multiple_purchase_as_invoice);
            ColumnMappingManager.AutoMapColumns(fields, RegisterColumns, new HashSet<string> { "Taxable Value" });
            Assert.True(string.IsNullOrEmpty(ColumnOf(fields, "TAXABLE VALUE")));
        }

        [Fact]
        public void SavedSetupIsFoundForFilesThatHaveItsColumns()
        {
            string folder = Path.Combine(Path.GetTempPath(), "si-setups-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            FilePathManager.SetExcelTallyMappingFolder(folder);
            try
            {
                List<FieldMapping> fields = ColumnMappingManager.GetFieldMappings(AccountType.Multiple_purchase_as_invoice);
                ColumnMappingManager.AutoMapColumns(fields, RegisterColumns, new HashSet<string>());
                fields.First(field => field.FieldName == "Narration").DefaultData = "April purchases";
                Assert.True(ImportConfigurationManager.SaveConfiguration(new ImportConfiguration
                {
                    ConfigurationName = "Register",
                    AccountType = AccountType.Multiple_purchase_as_invoice,
                    FieldMappings = fields
                }));

                List<ImportConfiguration> setups = ImportConfigurationManager.GetConfigurations(AccountType.Multiple_purchase_as_invoice);
                ImportConfiguration found = SetupMatcher.FindBest(setups, RegisterColumns.Select(c => c.ToUpper()));
                Assert.Equal("Register", found.ConfigurationName);
                Assert.Equal("April purchases", found.FieldMappings.First(field => field.FieldName == "Narration").DefaultData);
                Assert.Empty(ImportConfigurationManager.GetConfigurations(AccountType.Multiple_sales_as_invoice));

                // A file without one of the setup's columns gets no setup, and is told which is missing.
                List<string> withoutGstin = RegisterColumns.Where(column => column != "GSTIN").ToList();
                Assert.Null(SetupMatcher.FindBest(setups, withoutGstin));
                Assert.Equal(new List<string> { "GSTIN" }, SetupMatcher.MissingColumns(found, withoutGstin));

                Assert.Equal("Register (2)", ImportConfigurationManager.UniqueName("Register"));
                Assert.True(ImportConfigurationManager.RenameConfiguration("Register", "Supplier register"));
                Assert.Null(ImportConfigurationManager.LoadConfiguration("Register"));
                Assert.NotNull(ImportConfigurationManager.LoadConfiguration("Supplier register"));
            }
            finally
            {
                FilePathManager.SetExcelTallyMappingFolder(null);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void RowsWithProblemsAreReportedByExcelRowAndLeftOutByBill()
        {
            ImportManagerBase manager = ImportManagerFactory.GetManager(AccountType.Multiple_purchase_as_invoice);
            List<FieldMapping> fields = manager.GetFieldMappings();
            ColumnMappingManager.AutoMapColumns(fields, RegisterColumns, new HashSet<string>());

            DataTable sheet = new DataTable();
            foreach (string column in RegisterColumns.Skip(1)) sheet.Columns.Add(column);
            sheet.Rows.Add("Acme Supplies", "27AAPFU0939F1ZV", "A-1", "05/04/2024", "1000", "18", "ok");
            sheet.Rows.Add("Bad Date Co", "", "B-1", "31/02/2024", "500", "5", "");
            sheet.Rows.Add("Typo Traders", "27AAPFU0939F1ZA", "C-1", "06/04/2024", "700", "12", "");
            sheet.Rows.Add("No Value Ltd", "", "D-1", "07/04/2024", "0", "18", "");

            MappedRows mapped = manager.MapRows(sheet, fields, new List<int> { 4, 5, 6, 7 });
            List<RowProblem> problems = manager.FindRowProblems(mapped.Table, mapped.ExcelRows, fields);

            Assert.Equal(new[] { 5, 6, 7 }, problems.Select(problem => problem.ExcelRow).Distinct().OrderBy(row => row));
            Assert.Contains(problems, problem => problem.BillNumber == "B-1" && problem.Problem.Contains("not a date"));
            Assert.Contains(problems, problem => problem.BillNumber == "C-1" && problem.Problem.Contains("typing mistake"));
            Assert.Equal(1, mapped.CountBillsWithout(problems));
            Assert.Equal(new[] { "A-1" }, mapped.WithoutBillsOf(problems).Rows.Cast<DataRow>().Select(row => row["SL NO"].ToString()));
        }
    }
}
