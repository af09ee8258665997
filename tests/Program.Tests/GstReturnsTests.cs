/*
 * Tests the GST return features through the managers and the form that the GST screens use. It
 * builds a combined GSTR-2A/2B purchase table from portal-style workbooks and exports it to a
 * Tally import sheet. It reconciles a purchase register against 2B rows, then summarises and
 * filters the result. It also imports GST logins from CSV and builds Amazon B2C sales and
 * credit-note rows. The constructor gives each test a fresh temporary folder and the en-IN
 * culture, and Dispose undoes both. The login tests touch the program's login store and remove
 * their own records in finally blocks. Private manager methods are reached through reflection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClosedXML.Excel;
using ExcelManager;
using ExcelToTally.BLManager;
using Xunit;

namespace ExcelToTally.Tests
{
    /// <summary>
    /// GSTR-2A/2B purchase sheet, GSTR-2B reconciliation and the Amazon B2C report, through the
    /// managers the GST screens call. Dates are typed as the portal gives them (dd/mm/yyyy), read
    /// in the Indian culture the program's users have.
    /// </summary>
    public class GstReturnsTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the runner's
        /// culture before the constructor changes it, and Dispose can put it back.
        /// </summary>
        private readonly CultureInfo culture = CultureInfo.CurrentCulture;
        /// <summary>
        /// The GUID suffix gives each test instance its own folder, so repeated or parallel runs
        /// never share files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "GstReturnsTests-" + Guid.NewGuid().ToString("N"));

        public GstReturnsTests()
        {
            // Fixing the culture means the managers' date handling and the expected strings below
            // both follow en-IN rather than the machine's settings.
            CultureInfo.CurrentCulture = new CultureInfo("en-IN");
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            CultureInfo.CurrentCulture = culture;
            // The recursive delete removes every workbook and CSV a test wrote into the folder.
            Directory.Delete(folder, true);
        }

        /// <summary>A portal B2B sheet: title rows, the header in row 5, sub-headers in row 6.</summary>
        private string PortalWorkbook(string name, params object[][] invoices)
        {
            // The layout is a title in row 1, the header in row 5, sub-headers in row 6 and
            // invoices from row 7. The nulls leave blanks under group headings such as "Invoice
            // Details" and "Tax Amount". Each invoice array must follow this column order: GSTIN,
            // name, number, type, date, value, rate, taxable value, IGST, CGST, SGST, cess.
            string path = Path.Combine(folder, name);
            using (var workbook = new XLWorkbook())
            {
                IXLWorksheet sheet = workbook.Worksheets.Add("B2B");
                sheet.Cell(1, 1).Value = "Goods and Services Tax - " + name;
                object[][] rows =
                {
                    new object[] { "GSTIN of supplier", "Trade/Legal name", "Invoice Details", null, null, null, "Rate (%)", "Taxable Value (₹)", "Tax Amount" },
                    new object[] { null, null, "Invoice number", "Invoice type", "Invoice Date", "Invoice Value(₹)", null, null, "Integrated Tax(₹)", "Central Tax(₹)", "State/UT Tax(₹)", "Cess(₹)" },
                };
                // The two header rows come first, so index 0 lands on row 5 and the first invoice
                // lands on row 7.
                object[][] all = rows.Concat(invoices).ToArray();
                for (int r = 0; r < all.Length; r++)
                    for (int c = 0; c < all[r].Length; c++)
                        sheet.Cell(5 + r, c + 1).Value = XLCellValue.FromObject(all[r][c]);
                // SaveAs runs inside the using block, so the file is complete before the workbook
                // is disposed.
                workbook.SaveAs(path);
            }
            return path;
        }

        [Fact]
        public void Gstr2bRowsAreMatchedTo2aMovedIntoTheMonthAndMarkedWhenMissing()
        {
            // Acme is intra-state, so its tax is split into 900 CGST and 900 SGST. Coastal is
            // dated in February, and every other invoice is dated in March.
            object[] acme = { "27AAPFU0939F1ZV", "Acme Supplies", "INV-101", "Regular", "05/03/2024", 11800, 18, 10000, 0, 900, 900, 0 };
            object[] coastal = { "24AAACC1206D1ZM", "Coastal Goods", "CG-7", "Regular", "28/02/2024", 2360, 18, 2000, 360, 0, 0, 0 };
            object[] bright = { "29AAGCB7383J1Z4", "Bright Traders", "BT/22", "Regular", "12/03/2024", 5600, 12, 5000, 600, 0, 0, 0 };
            object[] delta = { "33AABCT3518Q1Z3", "Delta Industries", "D-55", "Regular", "20/03/2024", 1050, 5, 1000, 50, 0, 0, 0 };
            string twoA = PortalWorkbook("GSTR2A.xlsx", acme, coastal, bright);
            // The 2B workbook carries an extra invoice, Delta, that the 2A workbook lacks. This
            // exercises the NOT FOUND path.
            string twoB = PortalWorkbook("GSTR2B.xlsx", acme, coastal, bright, delta);

            DataTable purchase = GstrFacadeManager.BuildGstr2a2bTable(new[] { twoA }, new[] { twoB });

            // Expected dates use the same format string under the current culture, so the
            // comparison does not depend on the culture's date separator.
            string Day(int month, int day) => new DateTime(2024, month, day).ToString("dd/MM/yyyy");
            // Each row is joined as invoice number, invoice date, bill date, taxable value, GST
            // rate and remark. The trailing space on matched rows is an empty remark. D-55 has an
            // empty rate because it has no 2A row.
            Assert.Equal(
                new[]
                {
                    $"INV-101 {Day(3, 5)} {Day(3, 5)} 10000 18 ",
                    // February is outside the March period most invoices are in: billed on the 1st.
                    $"CG-7 {Day(2, 28)} {Day(3, 1)} 2000 18 DATE ADJUSTED",
                    $"BT/22 {Day(3, 12)} {Day(3, 12)} 5000 12 ",
                    $"D-55 {Day(3, 20)} {Day(3, 20)} 1000  NOT FOUND",
                },
                purchase.Rows.Cast<DataRow>().Select(r => string.Join(" ", new[] { "Invoice No", "Invoice Date", "Bill Date", "Taxable Value", "GST Rate", "Remark" }.Select(c => r[c]))));

            // Export to Tally leaves out the invoice that is only in 2B.
            Gstr2a2bTallyImportSheet sheet = Gstr2a2bTallyImportSheet.Create(purchase);
            // Three rows are exportable and one is skipped, the NOT FOUND row D-55.
            Assert.Equal(new[] { 3, 1 }, new[] { sheet.ExportableRowCount, sheet.SkippedRowCount });
            // The written sheet is read back with headers in row 1 across columns A to I.
            DataTable written = ExcelReader.Read(new ExcelReadInfo { FilePath = sheet.FilePath, SheetName = "Tally Import Sheet", HeaderRow = "A1:I" }).Tables[0];
            Assert.Equal(new[] { "INV-101", "CG-7", "BT/22" }, written.Rows.Cast<DataRow>().Select(r => r["Invoice No"].ToString()));
            // The invoice value from the portal's Invoice Value column comes back as a double,
            // 11800.
            Assert.Equal(11800d, written.Rows[0]["Invoice Value"]);
        }

        /// <summary>
        /// Reconciles a register against 2B. 2B rows: GST, Invoice, Value, CGST, SGST, IGST, Party,
        /// Date, Taxable, CESS; register rows: GSTIN, Party, Invoice, Date, Gross, Purchase, IGST,
        /// CGST, SGST, Cess.
        /// </summary>
        private static DataTable Reconcile(object[][] twoBRows, object[][] registerRows)
        {
            // The 2B columns follow the order of GSTR2BColumns.Values, so each positional 2B row
            // must list its values in that order. Columns added by name only are string columns,
            // so every amount goes in as text. This lets the tests feed forms like "11,800.00" and
            // "11 800".
            DataTable twoB = new DataTable();
            foreach (string column in GstrCommon.GSTR2BColumns.Values)
                twoB.Columns.Add(column);
            DataTable register = new DataTable();
            foreach (string column in new[] { "GSTIN/UIN", "Particulars", "Supplier Invoice No.", "Date", "Gross Total", "Purchase", "IGST", "CGST", "SGST", "Cess" })
                register.Columns.Add(column);
            foreach (object[] row in twoBRows)
                twoB.Rows.Add(row);
            foreach (object[] row in registerRows)
                register.Rows.Add(row);
            // The keys are 2B column names and the values are register column names. This map
            // tells Reconcile which register column to compare with each 2B field.
            var map = new Dictionary<string, string>
            {
                { "GST", "GSTIN/UIN" }, { "Party", "Particulars" }, { "Invoice", "Supplier Invoice No." }, { "Date", "Date" }, { "Value", "Gross Total" },
                { "Taxable", "Purchase" }, { "IGST", "IGST" }, { "CGST", "CGST" }, { "SGST", "SGST" }, { "CESS", "Cess" }
            };
            return new Gstr2b_reconcile_manager().Reconcile(twoB, register, map);
        }

        /// <summary>
        /// Rows with a null Remarks are the blank separators between records, so only record rows
        /// are turned into "match number, sheet, invoice, remark" lines.
        /// </summary>
        private static IEnumerable<string> RecoLines(DataTable reco) =>
            reco.Rows.Cast<DataRow>().Where(r => !r.IsNull("Remarks")).Select(r => $"{r["Match No"]} {r["Sheet"]} {r["Invoice Number"]} {r["Remarks"]}");

        [Fact]
        public void ReconciliationPairsRegisterAnd2bOnGstinAndInvoiceNumberAndComparesAmounts()
        {
            // Acme still pairs despite a lower-case GSTIN and "inv 0101" against "INV/0101", and
            // "11,800.00" equals 11800. Coastal pairs on GSTIN and invoice but differs in gross
            // (2400 against 2360) and IGST (400 against 360), so it is a Mismatch. Echo exists
            // only in the register and Delta only in 2B. The register-only row is numbered before
            // the 2B-only row.
            DataTable reco = Reconcile(
                new[]
                {
                    new object[] { "27AAPFU0939F1ZV", "INV/0101", "11800", "900", "900", "0", "Acme Supplies", "05/03/2024", "10000", "0" },
                    new object[] { "24AAACC1206D1ZM", "CG-7", "2360", "0", "0", "360", "Coastal Goods", "28/02/2024", "2000", "0" },
                    new object[] { "33AABCT3518Q1Z3", "D-55", "1050", "0", "0", "50", "Delta Industries", "20/03/2024", "1000", "0" },
                },
                new[]
                {
                    new object[] { "27aapfu0939f1zv", "Acme Supplies", "inv 0101", "05/03/2024", "11,800.00", "10000", "0", "900", "900", "0" },
                    new object[] { "24AAACC1206D1ZM", "Coastal Goods", "CG-7", "01/03/2024", "2400", "2000", "400", "0", "0", "0" },
                    new object[] { "27AABCE2207R1ZH", "Echo Enterprises", "E-9", "18/03/2024", "2360", "2000", "0", "180", "180", "0" },
                });

            Assert.Equal(
                new[]
                {
                    "1 Tally Sheet inv 0101 Match", "1 GSTR 2B Sheet INV/0101 Match",
                    "2 Tally Sheet CG-7 Mismatch - Values don't match with GSTR2B", "2 GSTR 2B Sheet CG-7 Mismatch - Values don't match with DayBook",
                    "3 Tally Sheet E-9 Not found in GSTR2B",
                    "4 GSTR 2B Sheet D-55 Not found in DayBook",
                },
                RecoLines(reco));

            // Records, not the blank rows between them; matched pairs, not their two rows.
            DataTable summary = new Gstr2b_summary_manager().Generate(reco);
            // All Records is 6, the six remark lines. Match and Mismatch count pairs, so each is
            // 1. Total Unmatched 3 is 1 not found in 2B, plus 1 not found in the day book, plus 1
            // mismatch.
            Assert.Equal(
                new[] { "All Records 6", "Match 1", "Not found in GSTR2B 1", "Not found in DayBook 1", "Mismatch 1", "Total Unmatched 3" },
                summary.Rows.Cast<DataRow>().Take(6).Select(r => r["Category"] + " " + r["Count"]));
        }

        [Fact]
        public void ReconciliationComparesIgst()
        {
            // Gross and taxable values agree, and only IGST differs (1800 in 2B against 2000
            // booked). The pair is still reported as a mismatch.
            DataTable reco = Reconcile(
                new[] { new object[] { "29AAGCB7383J1Z4", "BT/22", "11800", "0", "0", "1800", "Bright Traders", "12/03/2024", "10000", "0" } },
                new[] { new object[] { "29AAGCB7383J1Z4", "Bright Traders", "BT/22", "12/03/2024", "11800", "10000", "2000", "0", "0", "0" } });

            Assert.Equal(
                new[] { "1 Tally Sheet BT/22 Mismatch - Values don't match with GSTR2B", "1 GSTR 2B Sheet BT/22 Mismatch - Values don't match with DayBook" },
                RecoLines(reco));
        }

        [Fact]
        public void ReconciliationKeepsTheSignOfACreditAndReadsAmountsWithSpaces()
        {
            // CN-4 is negative in 2B (-1180) but booked positive (1180), so it mismatches rather
            // than being treated as equal. "11 800" with a space parses to 11800, so INV-5
            // matches.
            DataTable reco = Reconcile(
                new[]
                {
                    new object[] { "27AAPFU0939F1ZV", "CN-4", "-1180", "-90", "-90", "0", "Acme Supplies", "05/03/2024", "-1000", "0" },
                    new object[] { "27AAPFU0939F1ZV", "INV-5", "11800", "900", "900", "0", "Acme Supplies", "06/03/2024", "10000", "0" },
                },
                new[]
                {
                    new object[] { "27AAPFU0939F1ZV", "Acme Supplies", "CN-4", "05/03/2024", "1180", "1000", "0", "90", "90", "0" },
                    new object[] { "27AAPFU0939F1ZV", "Acme Supplies", "INV-5", "06/03/2024", "11 800", "10000", "0", "900", "900", "0" },
                });

            Assert.Equal(
                new[]
                {
                    "1 Tally Sheet CN-4 Mismatch - Values don't match with GSTR2B", "1 GSTR 2B Sheet CN-4 Mismatch - Values don't match with DayBook",
                    "2 Tally Sheet INV-5 Match", "2 GSTR 2B Sheet INV-5 Match",
                },
                RecoLines(reco));
            // The first 2B row in the output is CN-4's half of pair 1. Its Total Value holds the
            // decimal -1180 with the sign kept.
            Assert.Equal(-1180m, reco.Rows.Cast<DataRow>().First(r => (string)r["Sheet"] == "GSTR 2B Sheet")["Total Value"]);
        }

        [Fact]
        public void Gstr2aSheetsWithTheirHeadersInPlaceKeepTheirFirstRow()
        {
            // The import renames F-named columns from the first row only; a sheet with headers
            // keeps that row as an invoice.
            DataTable twoA = new DataTable();
            foreach (string column in new[] { "GSTIN of supplier", "Invoice number", "Rate (%)" })
                twoA.Columns.Add(column);
            twoA.Rows.Add("27AAPFU0939F1ZV", "INV-101", "18");
            twoA.Rows.Add("29AAGCB7383J1Z4", "BT/22", "12");
            var import = new Gstr2a_import_manager();
            // ExcelReadHandler is private. It is given a table whose columns already have real
            // headers, and both rows must survive.
            typeof(Gstr2a_import_manager).GetMethod("ExcelReadHandler", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(import, new object[] { twoA });
            Assert.Equal(new[] { "INV-101", "BT/22" }, twoA.Rows.Cast<DataRow>().Select(r => r["Invoice number"]));

            // A sheet with its headers and no invoice is refused.
            string empty = Path.Combine(folder, "Empty2A.xlsx");
            using (var workbook = new XLWorkbook())
            {
                IXLWorksheet sheet = workbook.Worksheets.Add("B2B");
                sheet.Cell(1, 1).Value = "GSTIN of supplier";
                sheet.Cell(1, 2).Value = "Invoice number";
                workbook.SaveAs(empty);
            }
            // Process returns false for a B2B sheet that has header cells but no invoice rows.
            Assert.False(import.Process(new ExcelReadInfo { FilePath = empty, SheetName = "B2B", HeaderRow = "A1:X" }));

            // Columns that already carry the GSTIN header are not replaced by the first invoice.
            DataTable twoB = new DataTable();
            foreach (string column in new[] { "GSTIN of supplier", "Trade/Legal name", "Invoice number", "Invoice Value(₹)" })
                twoB.Columns.Add(column);
            twoB.Rows.Add("27AAPFU0939F1ZV", "Acme Supplies", "INV-101", "11800");
            twoB.Rows.Add("29AAGCB7383J1Z4", "Bright Traders", "BT/22", "5600");
            // Format receives columns that already have the GSTIN header and must keep both
            // invoice rows.
            DataTable formatted = GstrCommon.Format(twoB);
            Assert.Equal(new[] { "INV-101", "BT/22" }, formatted.Rows.Cast<DataRow>().Select(r => r["Invoice number"]));
        }

        [Fact]
        public void EachGstr2bRowIsUsedOnce()
        {
            // These helpers fix the GSTIN, date and tax so that only the invoice number, and the
            // booked gross for bookings, vary between rows.
            object[] twoBRow(string invoice) => new object[] { "27AAPFU0939F1ZV", invoice, "1180", "90", "90", "0", "Acme Supplies", "05/03/2024", "1000", "0" };
            object[] booking(string invoice, string value) => new object[] { "27AAPFU0939F1ZV", "Acme Supplies", invoice, "05/03/2024", value, "1000", "0", "90", "90", "0" };

            // A-1 is booked twice against one 2B row, A-2 listed twice in 2B against one booking,
            // A-3 booked twice with other values against one 2B row.
            DataTable reco = Reconcile(
                new[] { twoBRow("A-1"), twoBRow("A-2"), twoBRow("A-2"), twoBRow("A-3") },
                new[] { booking("A-1", "1180"), booking("A-1", "1180"), booking("A-2", "1180"), booking("A-3", "1200"), booking("A-3", "1300") });

            Assert.Equal(
                new[]
                {
                    "1 Tally Sheet A-1 Match", "1 GSTR 2B Sheet A-1 Match",
                    "2 Tally Sheet A-1 Not found in GSTR2B",
                    "3 Tally Sheet A-2 Match", "3 GSTR 2B Sheet A-2 Match",
                    "4 Tally Sheet A-3 Mismatch - Values don't match with GSTR2B", "4 GSTR 2B Sheet A-3 Mismatch - Values don't match with DayBook",
                    "5 Tally Sheet A-3 Not found in GSTR2B",
                    "6 GSTR 2B Sheet A-2 Not found in DayBook",
                },
                RecoLines(reco));
        }

        [Fact]
        public void TotalUnmatchedListsTheMismatchesItCounts()
        {
            DataTable reco = Reconcile(
                new[] { new object[] { "24AAACC1206D1ZM", "CG-7", "2360", "0", "0", "360", "Coastal Goods", "28/02/2024", "2000", "0" } },
                new[]
                {
                    new object[] { "24AAACC1206D1ZM", "Coastal Goods", "CG-7", "01/03/2024", "2400", "2000", "400", "0", "0", "0" },
                    new object[] { "27AABCE2207R1ZH", "Echo Enterprises", "E-9", "18/03/2024", "2360", "2000", "0", "180", "180", "0" },
                });
            using (var form = new frmGstr2bRecoResult())
            {
                // The details grid gets the full reconciliation, and the summary grid gets the
                // category counts built from it.
                form.LoadTables(new Gstr2b_summary_manager().Generate(reco), reco);
                form.Show();
                var summary = (DataGridView)form.Controls.Find("dgvRecoSummary", true).Single();
                var details = (DataGridView)form.Controls.Find("dgvRecoDetails", true).Single();

                // Selecting the Total Unmatched summary row must filter the details to exactly the
                // rows it counts: both halves of the CG-7 mismatch and the Echo invoice missing
                // from 2B.
                summary.CurrentCell = summary.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[0].Value.ToString() == "Total Unmatched").Cells[0];

                Assert.Equal(
                    new[] { "Mismatch - Values don't match with GSTR2B", "Mismatch - Values don't match with DayBook", "Not found in GSTR2B" },
                    details.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Remark"].Value));
            }
        }

        [Fact]
        public void OverwritingChangedGstLoginsSucceeds()
        {
            // GUID-based client names keep the test records apart from any real logins in the
            // store.
            string changed = "Client " + Guid.NewGuid().ToString("N"), added = "Client " + Guid.NewGuid().ToString("N");
            string csv = Path.Combine(folder, "logins.csv");
            File.WriteAllLines(csv, new[] { "Client Name,GST User ID,GST Password", changed + ",acme_gst,new-pass", added + ",bright_gst,pass-2" });
            // The existing record with the old password makes the changed client a duplicate on
            // import.
            GstLoginDataManager.AddGstLogin(new GstLoginRecord { ClientName = changed, GSTUserId = "acme_gst", GSTPassword = "old-pass" });
            GenericColumnMapping mapping = GstLoginImportProcessor.CreateGstLoginMapping(GenericImportHelper.ReadFileHeaders(csv));
            try
            {
                // The first pass saves the new client and reports the changed one; the user answers Yes.
                Assert.Equal(new[] { changed }, GstLoginImportProcessor.ProcessGstLoginImport(csv, mapping).DuplicateKeys);
                // The third argument is the overwrite answer. With it, the changed password
                // replaces the old one and the import reports two successful rows.
                GenericImportResult result = GstLoginImportProcessor.ProcessGstLoginImport(csv, mapping, true);

                Assert.True(result.Success);
                Assert.Equal(2, result.SuccessfulImports);
                Assert.Equal("new-pass", GstLoginDataManager.GetGstLoginByClientName(changed).GSTPassword);
            }
            finally
            {
                // Runs whether or not the asserts pass. It rewrites the store without the two test
                // clients and leaves other records as they were.
                GstLoginDataManager.SaveGstLogins(GstLoginDataManager.LoadGstLogins().Where(r => r.ClientName != changed && r.ClientName != added).ToList());
            }
        }

        [Fact]
        public void AQuotedCommaInAnImportedGstPasswordIsKept()
        {
            string client = "Client " + Guid.NewGuid().ToString("N");
            string csv = Path.Combine(folder, "logins.csv");
            // The password field is quoted, so its comma belongs to the value and must not split
            // the row into an extra column.
            File.WriteAllLines(csv, new[] { "Client Name,GST User ID,GST Password", client + ",acme,\"pa,ss\"" });
            // The reads the GST login screen's Map Columns & Import makes.
            GenericColumnMapping mapping = GstLoginImportProcessor.CreateGstLoginMapping(GenericImportHelper.ReadFileHeaders(csv));
            try
            {
                Assert.True(GstLoginImportProcessor.ProcessGstLoginImport(csv, mapping).Success);
                Assert.Equal("pa,ss", GstLoginDataManager.GetGstLoginByClientName(client).GSTPassword);
            }
            finally
            {
                GstLoginDataManager.SaveGstLogins(GstLoginDataManager.LoadGstLogins().Where(r => r.ClientName != client).ToList());
            }
        }

        [Fact]
        public void AddingAGstLoginLeavesAnUnreadableLoginFileAlone()
        {
            // This is the real login file under the application-data folder. Its bytes are saved
            // so the user's data can be restored afterwards.
            string file = FilePathManager.GetFilePath(FileType.GstLoginData, Environment.SpecialFolder.ApplicationData);
            byte[] saved = File.Exists(file) ? File.ReadAllBytes(file) : null;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            try
            {
                // Content that is not a login list must make AddGstLogin return false and leave
                // the file byte-for-byte unchanged.
                File.WriteAllText(file, "not a login list");
                Assert.False(GstLoginDataManager.AddGstLogin(new GstLoginRecord { ClientName = "Client", GSTUserId = "acme", GSTPassword = "pass" }));
                Assert.Equal("not a login list", File.ReadAllText(file));
            }
            finally
            {
                // With no file before the test, the file is deleted again. Otherwise the saved
                // bytes are written back.
                if (saved == null)
                    File.Delete(file);
                else
                    File.WriteAllBytes(file, saved);
            }
        }

        [Fact]
        public void AmazonShipmentsBecomeSalesAndRefundsCreditNotesWithPositiveAmounts()
        {
            // The Amazon report uses dd-MM-yyyy dates and fractional tax rates such as 0.09.
            // Refund rows carry negative amounts. The Cancel row appears in neither expected
            // table.
            string csv = Path.Combine(folder, "amazon.csv");
            File.WriteAllLines(csv, new[]
            {
                "Invoice Number,Invoice Date,Transaction Type,Quantity,Item Description,Sku,Hsn/sac,Tax Exclusive Gross,Invoice Amount,Cgst Rate,Sgst Rate,Igst Rate,Cgst Tax,Sgst Tax,Igst Tax,Bill To City,Ship To State,Customer Bill To Gstid",
                "AMZ-1,05-05-2024,Shipment,2,Bottle,BOTTLE-1L,7323,800,944,0.09,0.09,0,72,72,0,PUNE,MAHARASHTRA,",
                "AMZ-2,09-05-2024,Shipment,1,Bedsheet,SHEET-DBL,6304,1000,1120,0,0,0.12,0,0,120,BENGALURU,KARNATAKA,29AAGCB7383J1Z4",
                "AMZ-CN-1,15-05-2024,Refund,1,Bottle,BOTTLE-1L,7323,-400,-472,0.09,0.09,0,-36,-36,0,PUNE,MAHARASHTRA,",
                "AMZ-9,16-05-2024,Cancel,1,Bottle,BOTTLE-1L,7323,400,472,0.09,0.09,0,36,36,0,PUNE,MAHARASHTRA,",
            });
            // The rows AmazonB2CManager.Process builds from the report before it posts them.
            DataTable report = ExcelReader.ReadCsv(new ExcelReadInfo { FilePath = csv }).Tables[0];
            // Both builders are private static methods taking the report table, and they are
            // invoked by name.
            DataTable Build(string builder) => (DataTable)typeof(AmazonB2CManager)
                .GetMethod(builder, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { report });
            string[] columns = { "VOUCHER NO#", "PARTY NAME", "ITEM NAME", "QTY", "VALUE", "TOTAL", "GST RATE", "PUR TYPE", "AMOUNT 1", "AMOUNT 3", "GST REGN TYPE", "PLACE OF SUPPLY" };
            IEnumerable<string> Rows(DataTable table) => table.Rows.Cast<DataRow>().Select(r => string.Join("|", columns.Select(c => r[c])));

            // The CGST and SGST rates 0.09 + 0.09 give "18.00" and purchase type Local. An IGST
            // rate gives Inter. AMOUNT 1 carries CGST and AMOUNT 3 carries IGST. A blank bill-to
            // GSTID gives Unregistered, and a filled one gives Regular. Place of supply is the
            // ship-to state.
            Assert.Equal(
                new[]
                {
                    "AMZ-1|Amazon Party|BOTTLE-1L|2|800|944|18.00|Local|72|0|Unregistered|MAHARASHTRA",
                    "AMZ-2|Amazon Party|SHEET-DBL|1|1000|1120|12.00|Inter|0|120|Regular|KARNATAKA",
                },
                Rows(Build("CreateSalesDataSetAmzb2c")));
            // The refund's negative taxable value (-400), invoice amount (-472) and CGST (-36)
            // appear as positive 400, 472 and 36 in the credit-note row.
            Assert.Equal(
                new[] { "AMZ-CN-1|Amazon Party|BOTTLE-1L|1|400|472|18.00|Local|36|0|Unregistered|MAHARASHTRA" },
                Rows(Build("CreateCreditNoteDataSetAmzb2c")));
        }
    }
}
