/*
 * Checks converter output by taking each account type's template through these steps in order: the
 * template's DataSet from ExcelReader, rows added by column name, AcceptChanges,
 * ExtraTableProcessManager.Process, then ConvertToXml of the chosen IAccount. The resulting string
 * is parsed back with character checking off and compared element by element. Entries flattens
 * each voucher's ledger lines into strings, so a voucher's sides and signs compare as one array.
 * All tests share the class fixture, whose company is selected again for each test. A few tests
 * send XML to the fixture's server or set fields on AppInfo.CurrentSelection.Company, and that
 * state stays for later tests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using ExcelManager;
using Xunit;

namespace ExcelToTally.Tests
{
    /// <summary>
    /// Each converter family as AccountFacade runs it: the shipped template read by ExcelReader,
    /// rows typed in as a user would, ExtraTableProcessManager, then the converter that
    /// ExcelFileHelper.GetManager picks. The checks are on the XML Tally would receive, or on what
    /// the Tally stand-in holds after it.
    /// </summary>
    public class ConverterTests : IClassFixture<TallyStandInFixture>
    {
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so SelectCompany runs before
        /// every test against the one shared fixture.
        /// </summary>
        public ConverterTests(TallyStandInFixture tally)
        {
            tally.SelectCompany();
        }

        /// <summary>The template of the type, read as AccountFacade.Process reads it.</summary>
        private static DataSet Template(AccountType type)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ExcelFileHelper.GetFileName(type));
            // Table 0 takes the data rows; table 1 holds the model row whose cells and column
            // names the tests below change.
            return ExcelReader.Read(ExcelFileHelper.GetReaderInfo(type, path), 1);
        }

        /// <summary>Adds a row: column names and values alternate.</summary>
        private static void Add(DataSet data, params string[] cells)
        {
            DataRow row = data.Tables[0].NewRow();
            // Cells alternate column name and value, so an odd count throws at cells[i + 1], and
            // an unknown column name throws from the DataRow indexer. Values go in as strings: a
            // column retyped to double converts "1" to 1, and cells not named stay DBNull.
            for (int i = 0; i < cells.Length; i += 2)
            {
                row[cells[i]] = cells[i + 1];
            }
            data.Tables[0].Rows.Add(row);
        }

        /// <summary>The rest of AccountFacade's way to the XML sent to Tally.</summary>
        private static XElement Convert(AccountType type, DataSet data, ExtraInfo info = null, IAccount manager = null)
        {
            // A call without info gets a fresh ExtraInfo, so flags such as IsBankAllocationEnabled
            // stay off unless a test passes its own.
            info = info ?? new ExtraInfo();
            // Rows read from a sheet come unchanged, as a data adapter's Fill leaves them.
            data.Tables[0].AcceptChanges();
            // Process turns the DataSet into the one table the converter reads; FilePath is null
            // unless the test's ExtraInfo sets it.
            DataTable table = new ExtraTableProcessManager().Process(type, data, info.FilePath);
            if (type == AccountType.Multiple_task_2)
            {
                // Only for Multiple_task_2 is this flag set here, from the eighth cell of the
                // model row; only the exact text "Yes" sets it, so "yes" or an empty cell leaves
                // it false.
                info.IsSimilarVoucherNoSingleEntry = data.Tables[1].Rows[0][7].ToString() == "Yes";
            }
            // A manager passed in replaces the one GetManager picks, so a test can convert the
            // same rows with another stock item converter.
            return Parse((manager ?? ExcelFileHelper.GetManager(type)).ConvertToXml(table, info));
        }

        /// <summary>The XML as Tally reads it, with the control characters the converters write.</summary>
        private static XElement Parse(string xml)
        {
            // With character checking off, references to control characters load instead of
            // throwing an XmlException.
            using (XmlReader reader = XmlReader.Create(new StringReader(xml), new XmlReaderSettings { CheckCharacters = false }))
            {
                return XElement.Load(reader);
            }
        }

        /// <summary>"ledger amount deemed-positive" for each ledger line of each voucher.</summary>
        private static List<string[]> Entries(XElement xml, string list = "ALLLEDGERENTRIES.LIST")
        {
            // For "Acme Supplies" with AMOUNT 1180 and ISDEEMEDPOSITIVE NO the string is "Acme
            // Supplies 1180 NO". Only direct children of VOUCHER count, and a line without one of
            // the three elements throws a NullReferenceException; invoice types pass
            // LEDGERENTRIES.LIST instead of the default.
            return xml.Descendants("VOUCHER").Select(voucher => voucher.Elements(list)
                .Select(e => e.Element("LEDGERNAME").Value + " " + e.Element("AMOUNT").Value + " " + e.Element("ISDEEMEDPOSITIVE").Value)
                .ToArray()).ToList();
        }

        [Fact]
        public void PurchaseWithoutInventoryTakesLedgerNamesAndSidesFromTheModelRows()
        {
            DataSet data = Template(AccountType.Purchase_without_inventory);
            // The user names the ledgers of the amount columns in row 1.
            data.Tables[1].Columns[10].ColumnName = "Purchase 18%";
            data.Tables[1].Columns[11].ColumnName = "Input IGST";
            Add(data, "AUTO DATE", "2024-04-05", "Voucher Select", "Purchase", "VOUCHER NO#", "P-1", "REF NO", "INV-7",
                "Ledger 1", "Acme Supplies", "Amount 1", "1180", "Amount 2", "1000", "Amount 3", "180", "GSTIN", "27AAACA1234A1Z5");

            XElement xml = Convert(AccountType.Purchase_without_inventory, data);

            XElement voucher = xml.Descendants("VOUCHER").Single();
            Assert.Equal("Purchase", voucher.Attribute("VCHTYPE").Value);
            // DATE is the row's AUTO DATE 2024-04-05 written as 20240405.
            Assert.Equal("20240405", voucher.Element("DATE").Value);
            Assert.Equal("Acme Supplies", voucher.Element("PARTYLEDGERNAME").Value);
            Assert.Equal("27AAACA1234A1Z5", voucher.Element("PARTYGSTIN").Value);
            // The party in Ledger 1 takes the whole 1180 as NO, and each named amount column is
            // written negative with YES; 1000 + 180 = 1180.
            Assert.Equal(new[] { "Acme Supplies 1180 NO", "Purchase 18% -1000 YES", "Input IGST -180 YES" }, Entries(xml)[0]);
        }

        [Fact]
        public void MultipleTask2JoinsRowsOfOneVoucherNumberOnlyWhenTheModelSaysYes()
        {
            // Both settings run on the same two rows of voucher number J-1, so only the flag
            // changes the result.
            foreach (string single in new[] { "No", "Yes" })
            {
                DataSet data = Template(AccountType.Multiple_task_2);
                data.Tables[1].Rows[0][7] = single;
                foreach (string[] line in new[] { new[] { "Rent", "Dr.", "500", "Cash", "Cr.", "500" }, new[] { "Power", "Dr.", "200", "Cash", "Cr.", "200" } })
                {
                    Add(data, "AUTO DATE", "2024-04-05", "Voucher Select", "Journal", "VOUCHER NO#", "J-1",
                        "Ledger 1", line[0], "Dr# Cr#1", line[1], "Amount 1", line[2], "Ledger 2", line[3], "Dr# Cr#2", line[4], "Amount 2", line[5]);
                }

                List<string[]> vouchers = Entries(Convert(AccountType.Multiple_task_2, data));

                if (single == "No")
                {
                    // With "No" each row becomes its own voucher: Dr. makes Rent -500 YES and Cr.
                    // makes Cash 500 NO.
                    Assert.Equal(new[] { "Rent -500 YES", "Cash 500 NO" }, vouchers[0]);
                    Assert.Equal(2, vouchers.Count);
                }
                else
                {
                    // With "Yes" the two rows join into one voucher and keep their row order.
                    Assert.Equal(new[] { "Rent -500 YES", "Cash 500 NO", "Power -200 YES", "Cash 200 NO" }, vouchers.Single());
                }
            }
        }

        [Fact]
        public void CostCentreMultipleGivesTheFirstLedgerTheTotalAndAllocatesEachLine()
        {
            DataSet data = Template(AccountType.Cost_centre_multiple);
            // The voucher type comes from the first cell of the model row; the added row has no
            // Voucher Select cell.
            data.Tables[1].Rows[0][0] = "Payment";
            Add(data, "AUTO DATE", "2024-04-05", "VOUCHER NO#", "1", "Ledger 1", "HDFC Bank",
                "Ledger 2", "Travel", "Amount 2", "300", "Cost Category 2", "Primary Cost Category", "Cost Centre 2", "Sales Team",
                "Ledger 3", "Hotel", "Amount 3", "450.50", "Cost Category 3", "Primary Cost Category", "Cost Centre 3", "Sales Team");

            XElement xml = Convert(AccountType.Cost_centre_multiple, data);

            Assert.Equal("Payment", xml.Descendants("VOUCHER").Single().Attribute("VCHTYPE").Value);
            // Ledger 1 has no amount cell and receives the sum of the other lines, 300 + 450.50 =
            // 750.50, while each other line is written negative with YES.
            Assert.Equal(new[] { "HDFC Bank 750.50 NO", "Travel -300 YES", "Hotel -450.50 YES" }, Entries(xml)[0]);
            // ElementAt(1) is the Travel line; its cost centre allocation carries the line's own
            // signed amount, -300.
            XElement centre = xml.Descendants("ALLLEDGERENTRIES.LIST").ElementAt(1).Descendants("COSTCENTREALLOCATIONS.LIST").Single();
            Assert.Equal("Sales Team", centre.Element("NAME").Value);
            Assert.Equal("-300", centre.Element("AMOUNT").Value);
        }

        [Fact]
        public void CostCentreReadsItsSheetOfTheLedgerTemplateAndReachesTally()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ExcelFileHelper.GetFileName(AccountType.Cost_centre));
            // Without its sheet, Template's read would wait on an error dialog.
            Assert.NotNull(ExcelReader.ReadWithoutErrorDialog(ExcelFileHelper.GetReaderInfo(AccountType.Cost_centre, path)));
            DataSet data = Template(AccountType.Cost_centre);
            // Column 11 names the ledger of Amount 2, so 300 goes to Office Rent and Ledger 1
            // balances it with 300 NO.
            data.Tables[1].Columns[11].ColumnName = "Office Rent";
            Add(data, "AUTO DATE", "2024-04-05", "Voucher Select", "Payment", "VOUCHER NO#", "C-1", "Ledger 1", "HDFC Bank", "Amount 2", "300");

            XElement xml = Convert(AccountType.Cost_centre, data);

            Assert.Equal(new[] { "HDFC Bank 300 NO", "Office Rent -300 YES" }, Entries(xml)[0]);
            // The converted XML is sent to the fixture's server and its response parsed; Created
            // of 1 means the one voucher was accepted.
            Assert.Equal(1, TallyResponseParser.Parse(TallyODBCManager.SendRequest(xml.ToString(), 600000, true)).Created);
        }

        [Fact]
        public void BankFormatsWriteTheStatementLinesOnTheirSides()
        {
            // The three formats take the same row and must give the same voucher.
            foreach (AccountType type in new[] { AccountType.Bank_1, AccountType.Bank_5, AccountType.Bank_6 })
            {
                DataSet data = Template(type);
                Add(data, "AUTO DATE", "2024-04-05", "DATE", "2024-04-05", "Voucher Select", "Payment", "Ledger 1", "Rent",
                    "DR# CR# ", "Dr.", "Amount 1", "5000", "Ledger 2", "HDFC Bank", "DR# CR# 1", "Cr.", "Amount 2", "5000", "Narration", "April rent");
                // A row with no ledger continues the narration of the row above.
                Add(data, "Narration", "paid by NEFT");

                // IsBankAllocationEnabled adds the BANKALLOCATIONS.LIST checked below.
                XElement xml = Convert(type, data, new ExtraInfo { IsBankAllocationEnabled = true });

                Assert.Equal(new[] { "Rent -5000 YES", "HDFC Bank 5000 NO" }, Entries(xml).Single());
                // The two narration cells join with one space: "April rent" and "paid by NEFT".
                Assert.Equal("April rent paid by NEFT", xml.Descendants("NARRATION").Single().Value);
                // The bank allocation's BANKERSDATE is the row's date written as 20240405.
                Assert.Equal("20240405", xml.Descendants("BANKALLOCATIONS.LIST").Single().Element("BANKERSDATE").Value);
            }

            DataSet single = Template(AccountType.Bank_2);
            // Bank_2 has one amount: Acme Ltd, marked Cr., gets 900 NO, and Ledger 2 takes the
            // opposite side, -900 YES.
            Add(single, "AUTO DATE", "2024-04-06", "Voucher Select", "Receipt", "Ledger 1", "Acme Ltd", "DR# CR# ", "Cr.", "Amount 1", "900", "Ledger 2", "HDFC Bank");
            Assert.Equal(new[] { "Acme Ltd 900 NO", "HDFC Bank -900 YES" }, Entries(Convert(AccountType.Bank_2, single)).Single());

            DataSet allocation = Template(AccountType.Bank_3);
            // The BANK NAME and RECEIVED FROM pair gives the first two lines from AMOUNT, then the
            // Ledger 1 and Ledger 2 pair adds its own two.
            Add(allocation, "AUTO DATE", "2024-04-06", "Voucher Select", "Receipt", "BANK NAME", "HDFC Bank", "DR# CR# ", "Dr.", "AMOUNT", "900",
                "RECEIVED FROM", "Acme Ltd", "Ledger 1", "Bank Charges", "Dr# Cr#1", "Dr.", "Amount 1", "10", "Ledger 2", "HDFC Bank", "Dr# Cr#2", "Cr.", "Amount 2", "10",
                "TRANSACTION TYPE", "Cheque", "INSTRUMENT NUMBER", "004512");
            XElement bank3 = Convert(AccountType.Bank_3, allocation, new ExtraInfo { IsBankAllocationEnabled = true });
            Assert.Equal(new[] { "HDFC Bank -900 YES", "Acme Ltd 900 NO", "Bank Charges -10 YES", "HDFC Bank 10 NO" }, Entries(bank3).Single());
            // Single shows one bank allocation although HDFC Bank has two lines; it carries the
            // instrument number and the RECEIVED FROM party as PAYMENTFAVOURING.
            XElement cheque = bank3.Descendants("BANKALLOCATIONS.LIST").Single();
            Assert.Equal("004512", cheque.Element("INSTRUMENTNUMBER").Value);
            Assert.Equal("Acme Ltd", cheque.Element("PAYMENTFAVOURING").Value);

            DataSet instrument = Template(AccountType.Bank_4);
            Add(instrument, "SL No", "1", "AUTO DATE", "2024-04-07", "Voucher Select", "Payment", "PARTY NAME", "HDFC Bank", "TOTAL", "750",
                "Ledger 2", "Acme Ltd", "Amount 2", "750", "INSTRUMENT NUMBER", "004513");
            XElement bank4 = Convert(AccountType.Bank_4, instrument, new ExtraInfo { IsBankAllocationEnabled = true });
            // PARTY NAME takes TOTAL as 750 NO against the Amount 2 ledger's -750 YES.
            Assert.Equal(new[] { "HDFC Bank 750 NO", "Acme Ltd -750 YES" }, Entries(bank4).Single());
            // Assert.All also passes when there is no bank allocation; it checks only that each
            // one present has the instrument number.
            Assert.All(bank4.Descendants("BANKALLOCATIONS.LIST"), a => Assert.Equal("004513", a.Element("INSTRUMENTNUMBER").Value));
        }

        [Fact]
        public void AutoEntriesAndTypesWithoutAConverterDebitAndCreditTheirLedgers()
        {
            DataSet data = Template(AccountType.Auto);
            Add(data, "SL NO", "1", "AUTO DATE", "2024-04-05", "Voucher Select", "Journal", "VOUCHER NO#", "A-1",
                "Debit", "Depreciation", "Credit", "Furniture", "Amount", "1200");

            XElement xml = Convert(AccountType.Auto, data);

            // GetManager returns Auto_manager for Custom_3 too, so that type converts as Auto
            // does.
            Assert.IsType<Auto_manager>(ExcelFileHelper.GetManager(AccountType.Custom_3));
            Assert.Equal("A-1", xml.Descendants("VOUCHERNUMBER").Single().Value);
            // The Debit column's ledger is written -1200 YES and the Credit column's 1200 NO.
            Assert.Equal(new[] { "Depreciation -1200 YES", "Furniture 1200 NO" }, Entries(xml).Single());
        }

        [Fact]
        public void JournalSalesInventoryAllocatesTheItemToEachLedgerLine()
        {
            DataSet data = Template(AccountType.Journal_sales_inventory);
            Add(data, "SL No", "1", "AUTO DATE", "2024-04-05", "Voucher Select", "Journal", "VOUCHER NO#", "J-9",
                "PARTY NAME", "Acme Ltd", "TOTAL", "1000", "Ledger 2", "Sales", "Amount 2", "1000",
                "BUYER NAME", "Acme Ltd", "ITEM NAME", "Widget", "QTY", "10", "RATE1", "100");

            XElement xml = Convert(AccountType.Journal_sales_inventory, data);

            Assert.Equal("Accounting Voucher View", xml.Descendants("VOUCHER").Single().Attribute("OBJVIEW").Value);
            // Here the party gets -1000 YES and the Amount 2 ledger 1000 NO.
            Assert.Equal(new[] { "Acme Ltd -1000 YES", "Sales 1000 NO" }, Entries(xml).Single());
            // Last takes the final item allocation, which names the row's Widget with QTY 10.
            XElement item = xml.Descendants("INVENTORYALLOCATIONS.LIST").Last();
            Assert.Equal("Widget", item.Element("STOCKITEMNAME").Value);
            Assert.Equal("10", item.Element("ACTUALQTY").Value);
        }

        [Fact]
        public void DebitNoteAsInvoiceIsCountedForTheLedgerCheckAndNegatesTheParty()
        {
            DataSet data = Template(AccountType.Debit_note_as_invoice);
            data.Tables[1].Columns[10].ColumnName = "Purchase Return";
            Add(data, "SL NO", "1", "AUTO DATE", "2024-04-05", "Voucher Select", "Debit Note", "VOUCHER NO#", "D-1",
                "PARTY NAME", "Acme Supplies", "TOTAL", "500", "Amount 2", "500", "BUYER NAME", "Acme Supplies");

            // The manager is fetched separately only to read ColumnCount; Convert asks GetManager
            // again.
            IAccount manager = ExcelFileHelper.GetManager(AccountType.Debit_note_as_invoice);
            XElement xml = Convert(AccountType.Debit_note_as_invoice, data);

            // LedgerValidationManager reads ColumnCount through this type.
            Assert.Equal(30, ((AccountWithCount)manager).ColumnCount);
            // The party is written -500 YES and the ledger named by column 10 takes 500 NO, the
            // reverse of the credit note below.
            Assert.Equal(new[] { "Acme Supplies -500 YES", "Purchase Return 500 NO" }, Entries(xml, "LEDGERENTRIES.LIST").Single());
        }

        [Fact]
        public void CreditNoteAsInvoiceCreditsThePartyAndDebitsTheOtherLedgers()
        {
            DataSet data = Template(AccountType.Credit_note_as_invoice);
            data.Tables[1].Columns[10].ColumnName = "Sales Return";
            data.Tables[1].Columns[11].ColumnName = "Output IGST";
            Add(data, "SL NO", "1", "AUTO DATE", "2024-04-05", "Voucher Select", "Credit Note", "VOUCHER NO#", "C-1",
                "PARTY NAME", "Acme Retail", "TOTAL", "1180", "Amount 2", "1000", "Amount 3", "180");

            XElement xml = Convert(AccountType.Credit_note_as_invoice, data);

            // For the credit note the party takes TOTAL, 1180, as NO, and the two ledgers named by
            // columns 10 and 11 take 1000 and 180 as negative YES.
            Assert.Equal(new[] { "Acme Retail 1180 NO", "Sales Return -1000 YES", "Output IGST -180 YES" }, Entries(xml, "LEDGERENTRIES.LIST").Single());
        }

        [Fact]
        public void PurchaseAsInvoiceAndStockJournalConvertWithNumericSlNosAndATotalsRow()
        {
            DataSet data = Template(AccountType.Purchase_as_invoice);
            // A sheet of numeric SL NOs is read as a number column.
            data.Tables[0].Columns["SL NO"].DataType = typeof(double);
            data.Tables[1].Columns[10].ColumnName = "Purchase 18%";
            Add(data, "SL NO", "1", "AUTO DATE", "2024-04-05", "Voucher Select", "Purchase", "VOUCHER NO#", "P-3",
                "PARTY NAME", "Acme Supplies", "TOTAL", "1000", "Amount 2", "1000");
            // A row with only TOTAL is the kind of totals row a sheet ends with; only the first
            // voucher is checked below.
            Add(data, "TOTAL", "1000");

            XElement xml = Convert(AccountType.Purchase_as_invoice, data);

            Assert.Equal(new[] { "Acme Supplies 1000 NO", "Purchase 18% -1000 YES" }, Entries(xml, "LEDGERENTRIES.LIST")[0]);

            DataSet journal = Template(AccountType.Stock_journal);
            // The stock journal's column is spelled "SL No" and is retyped the same way.
            journal.Tables[0].Columns["SL No"].DataType = typeof(double);
            Add(journal, "SL No", "1", "Date", "2024-04-05", "STOCK ITEM IN", "Widget", "QTY IN", "10", "RATE IN", "100", "AMOUNT IN", "1000",
                "STOCK ITEM OUT", "Steel Sheet", "QTY OUT", "5", "RATE OUT", "200", "AMOUNT OUT", "1000");
            // Again a row with only the total amount follows the data row.
            Add(journal, "AMOUNT IN", "1000");
            XElement consumed = Convert(AccountType.Stock_journal, journal).Descendants("VOUCHER").First();
            // The item made is listed in, the item consumed out.
            Assert.Equal(new[] { "Widget" }, consumed.Elements("INVENTORYENTRIESIN.LIST").Select(e => (string)e.Element("STOCKITEMNAME")));
            Assert.Equal(new[] { "Steel Sheet" }, consumed.Elements("INVENTORYENTRIESOUT.LIST").Select(e => (string)e.Element("STOCKITEMNAME")));
        }

        [Fact]
        public void LedgerValidationKeepsTheLedgerAsPartyAndGivesTheMailingNameToTheBuyer()
        {
            DataSet ledger = Template(AccountType.Ledger);
            // The ledger is sent to the fixture's company first, so the validation below can find
            // its mailing name there.
            Add(ledger, "Ledger Name", "ABC Traders (Pune)", "Group", "Sundry Debtors", "GSTIN NO", "27AAACA9999A1Z1", "MAILING NAME", "ABC Traders Pvt Ltd");
            TallyODBCManager.SendRequest(Convert(AccountType.Ledger, ledger).ToString(), 600000, true);
            DataSet data = Template(AccountType.Sales_with_inventory);
            Add(data, "SL NO", "1", "AUTO DATE", "2024-04-05", "Voucher Select", "Sales", "PARTY NAME", "ABC Traders (Pune)",
                "GSTIN", "27AAACA9999A1Z1", "BUYER NAME", "ABC Traders (Pune)", "LEDGER NAME", "Sales", "ITEM NAME", "Widget");
            data.Tables[0].AcceptChanges();
            // Only Process runs, without a converter, so the assertions read the table as
            // LedgerValidationManager leaves it.
            DataTable table = new ExtraTableProcessManager().Process(AccountType.Sales_with_inventory, data, null);

            new LedgerValidationManager().Process(table, AccountType.Sales_with_inventory, ExcelFileHelper.GetManager(AccountType.Sales_with_inventory));

            Assert.Equal("ABC Traders (Pune)", table.Rows[0]["PARTY NAME"]);
            // PARTY NAME keeps the ledger name while BUYER NAME changes to the MAILING NAME sent
            // with the ledger.
            Assert.Equal("ABC Traders Pvt Ltd", table.Rows[0]["BUYER NAME"]);
        }

        [Fact]
        public void ItemVouchersTakeTheCategoryAndCentreFromTheirOwnCells()
        {
            foreach (AccountType type in new[] { AccountType.Sales_with_inventory, AccountType.Purchase_with_inventory, AccountType.Sales_order,
                AccountType.Credit_note_with_inventory, AccountType.Debit_note_with_inventory })
            {
                DataSet data = Template(type);
                Add(data, "SL NO", "1", "AUTO DATE", "2024-04-05", "Voucher Select", "Sales", "PARTY NAME", "Acme Ltd", "TOTAL", "1000",
                    "ITEM NAME", "Widget", "QTY", "10", "RATE", "100", "VALUE", "1000", "COST CATEGORY", "Primary Cost Category", "COST CENTRE", "Sales Team");

                // The same row goes to five item voucher types; First takes the allocation of the
                // one item.
                XElement category = Convert(type, data).Descendants("CATEGORYALLOCATIONS.LIST").First();

                Assert.Equal("Primary Cost Category", category.Element("CATEGORY").Value);
                // Single requires exactly one NAME under the allocation, the cost centre's.
                Assert.Equal("Sales Team", category.Descendants("NAME").Single().Value);
            }
        }

        [Fact]
        public void ConsigneeDetailsComeFromTheRow()
        {
            // These values go into the shared AppInfo.CurrentSelection.Company and stay for later
            // tests; they differ from the row's GSTIN and PINCODE, so the assertions tell the two
            // sources apart.
            AppInfo.CurrentSelection.Company.GSTNo = "27AAAPA1234A1Z5";
            AppInfo.CurrentSelection.Company.PinCode = "400001";
            foreach (AccountType type in new[] { AccountType.Multiple_sales, AccountType.Debit_note_multiple_as_invoice, AccountType.Debit_note_with_inventory })
            {
                DataSet data = Template(type);
                Add(data, "SL NO", "1", "AUTO DATE", "2024-04-05", "Voucher Select", "Sales", "PARTY NAME", "Acme Ltd", "TOTAL", "1000",
                    "GSTIN", "27AABCA5678B1Z2", "PINCODE", "411001");

                XElement voucher = Convert(type, data).Descendants("VOUCHER").Single();

                Assert.Equal("27AABCA5678B1Z2", voucher.Element("CONSIGNEEGSTIN").Value);
                Assert.Equal("411001", voucher.Element("CONSIGNEEPINCODE").Value);
            }
        }

        [Fact]
        public void ImportTotalsCountTheItemsOfAPurchase()
        {
            DataSet data = Template(AccountType.Purchase_with_inventory);
            Add(data, "SL NO", "1", "AUTO DATE", "2024-04-05", "Voucher Select", "Purchase", "VOUCHER NO#", "P-1",
                "PARTY NAME", "Acme Supplies", "TOTAL", "1180", "LEDGER NAME", "Purchase 18%", "ITEM NAME", "Widget",
                "QTY", "10", "RATE", "100", "VALUE", "1000", "LEDGER 1", "Input IGST", "AMOUNT 1", "180");

            XElement xml = Convert(AccountType.Purchase_with_inventory, data);

            // FromRequestXml reads one voucher from the request, with 1180 = 1000 item value + 180
            // tax.
            Assert.Equal(1180m, ImportTransactionTotals.FromRequestXml(xml.ToString()).Single().Amount);
        }

        [Fact]
        public void PurchaseWithInventoryExAddsTheEWayBill()
        {
            DataSet data = Template(AccountType.Purchase_with_inventory_ex);
            Add(data, "SL NO", "1", "AUTO DATE", "2024-04-05", "Voucher Select", "Purchase", "VOUCHER NO#", "P-2",
                "PARTY NAME", "Acme Supplies", "TOTAL", "1180", "LEDGER NAME", "Purchase 18%", "ITEM NAME", "Widget",
                "QTY", "10", "RATE", "100", "VALUE", "1000", "LEDGER 1", "Input IGST", "AMOUNT 1", "180", "EWAY BILL NO", "EWB-1");

            XElement xml = Convert(AccountType.Purchase_with_inventory_ex, data);

            // LEDGERENTRIES.LIST holds only the party and the tax ledger; the LEDGER NAME ledger
            // sits inside the item entry, checked below.
            Assert.Equal(new[] { "Acme Supplies 1180 NO", "Input IGST -180 YES" }, Entries(xml, "LEDGERENTRIES.LIST").Single());
            XElement item = xml.Descendants("ALLINVENTORYENTRIES.LIST").Single();
            Assert.Equal("Widget", item.Element("STOCKITEMNAME").Value);
            Assert.Equal("Purchase 18%", item.Descendants("LEDGERNAME").Single().Value);
            Assert.Equal("EWB-1", xml.Descendants("EWAYBILLDETAILS.LIST").Single().Element("BILLNUMBER").Value);
        }

        [Fact]
        public void MastersCarryTheirNamesAndDetails()
        {
            DataSet ledger = Template(AccountType.Ledger);
            // "Opening Balance " ends with a space, as the template's column name does, and Add
            // needs the exact name; F8 "Dr." turns 2500 into -2500.
            Add(ledger, "Ledger Name", "Acme Ltd", "Group", "Sundry Debtors", "Opening Balance ", "2500", "F8", "Dr.");
            XElement ledgerXml = Convert(AccountType.Ledger, ledger).Descendants("LEDGER").Single();
            Assert.Equal("Acme Ltd", ledgerXml.Attribute("NAME").Value);
            Assert.Equal("Sundry Debtors", ledgerXml.Element("PARENT").Value);
            Assert.Equal("-2500", ledgerXml.Element("OPENINGBALANCE").Value);

            DataSet unit = Template(AccountType.Item_unit);
            Add(unit, "SYMBOL", "Nos", "FORMAL NAME", "Numbers", "DECIMAL PLACES", "0");
            // The unit master is named by its SYMBOL.
            Assert.Equal("Nos", Convert(AccountType.Item_unit, unit).Descendants("UNIT").Single().Attribute("NAME").Value);

            DataSet group = Template(AccountType.Stock_group);
            Add(group, "Group Name", "Hardware", "Under Group", "Primary");
            XElement groupXml = Convert(AccountType.Stock_group, group).Descendants("STOCKGROUP").Single();
            Assert.Equal("Hardware", groupXml.Attribute("NAME").Value);
            Assert.Equal("Primary", groupXml.Element("PARENT").Value);

            DataSet item = Template(AccountType.Stock_item);
            Add(item, "NAME", "Widget", "Under", "Hardware", "UNITS", "Nos", "INTEGRATED TAX", "18");
            XElement itemXml = Convert(AccountType.Stock_item, item).Descendants("STOCKITEM").Single();
            Assert.Equal("Widget", itemXml.Attribute("NAME").Value);
            Assert.Equal("Nos", itemXml.Element("BASEUNITS").Value);

            DataSet centre = Template(AccountType.Cost_centre_master);
            Add(centre, "Name", "Sales Team", "Category", "Primary Cost Category");
            Assert.Equal("Primary Cost Category", Convert(AccountType.Cost_centre_master, centre).Descendants("COSTCENTRE").Single().Element("CATEGORY").Value);

            DataSet category = Template(AccountType.Cost_centre_category);
            Add(category, "Name", "Projects", "Allocate Revenue Items", "Yes", "Allocate Non Revenue Items", "No");
            XElement categoryXml = Convert(AccountType.Cost_centre_category, category).Descendants("COSTCATEGORY").Single();
            Assert.Equal("Projects", categoryXml.Attribute("NAME").Value);
            // The "No" of Allocate Non Revenue Items is written as it is to ALLOCATENONREVENUE.
            Assert.Equal("No", categoryXml.Element("ALLOCATENONREVENUE").Value);
        }

        [Fact]
        public void AnAmpersandInAStockGroupOrItemStaysEscaped()
        {
            DataSet group = Template(AccountType.Stock_group);
            Add(group, "Group Name", "Hex Bolts", "Under Group", "Nuts & Bolts");
            // Value returns the parsed text, so "Nuts & Bolts" shows that the converter escaped
            // the ampersand; a bare & would not parse.
            Assert.Equal("Nuts & Bolts", Convert(AccountType.Stock_group, group).Descendants("PARENT").Single().Value);

            DataSet item = Template(AccountType.Stock_item);
            Add(item, "NAME", "Hex Bolt", "Under", "Nuts & Bolts", "UNITS", "Nos", "INTEGRATED TAX", "18", "GODOWN", "Nuts & Bolts Rack");
            // The item goes through StockItemTrePointOManager, chosen with Convert's manager
            // argument.
            XElement itemXml = Convert(AccountType.Stock_item, item, null, new StockItemTrePointOManager());
            Assert.Equal("Nuts & Bolts", itemXml.Descendants("PARENT").Single().Value);
            Assert.Equal("Nuts & Bolts Rack", itemXml.Descendants("GODOWNNAME").First().Value);
        }

        [Fact]
        public void StockItemMrpDetailsBelongToTheItem()
        {
            DataSet item = Template(AccountType.Stock_item);
            Add(item, "NAME", "Widget", "UNITS", "Nos", "INTEGRATED TAX", "18", "MRP", "250");

            XElement stockItem = Convert(AccountType.Stock_item, item, null, new StockItemTrePointOManager()).Descendants("STOCKITEM").Single();

            // MRPRATE is read under MRPDETAILS.LIST as a direct child of STOCKITEM, with the row's
            // MRP of 250.
            Assert.Equal("250", stockItem.Element("MRPDETAILS.LIST").Descendants("MRPRATE").Single().Value);
        }

        [Fact]
        public void HalfOfTheIntegratedRateIsWrittenAsItIs()
        {
            DataSet item = Template(AccountType.Stock_item);
            Add(item, "NAME", "Gold Coin", "UNITS", "Nos", "INTEGRATED TAX", "0.25");
            // StockItemManagerEx takes a plain table of Name, Group and Rate instead of the
            // template's DataSet.
            DataTable entered = new DataTable();
            entered.Columns.Add("Name");
            entered.Columns.Add("Group");
            entered.Columns.Add("Rate");
            entered.Rows.Add("Gold Coin", "Primary", "0.25");

            foreach (XElement xml in new[] { Convert(AccountType.Stock_item, item), Convert(AccountType.Stock_item, item, null, new StockItemTrePointOManager()),
                Parse(new StockItemManagerEx().ConvertToXml(entered, new ExtraInfo())) })
            {
                XElement cgst = xml.Descendants("RATEDETAILS.LIST").First(r => r.Element("GSTRATEDUTYHEAD").Value == "CGST");
                // Half of 0.25 is 0.125, written with a leading space and not rounded to two
                // places, by each of the three converters.
                Assert.Equal(" 0.125", cgst.Element("GSTRATE").Value);
            }
        }

        [Fact]
        public void StockItemsWithABlankRateHaveNone()
        {
            DataSet item = Template(AccountType.Stock_item);
            Add(item, "NAME", "Widget", "UNITS", "Nos", "INTEGRATED TAX", "");

            XElement xml = Convert(AccountType.Stock_item, item);

            XElement igst = xml.Descendants("RATEDETAILS.LIST").First(r => r.Element("GSTRATEDUTYHEAD").Value == "IGST");
            // A blank INTEGRATED TAX gives an IGST rate of " 0", with the same leading space.
            Assert.Equal(" 0", igst.Element("GSTRATE").Value);
            // NotEmpty only checks that the other converter still writes the item.
            Assert.NotEmpty(Convert(AccountType.Stock_item, item, null, new StockItemTrePointOManager()).Descendants("STOCKITEM"));
        }

        [Fact]
        public void AlterItemNamesRenamesByTheOldName()
        {
            DataSet data = Template(AccountType.Alter_item_names);
            Add(data, "OLD ITEM NAMES", "Widgit", "NEW ITEM NAMES", "Widget");

            XElement item = Convert(AccountType.Alter_item_names, data).Descendants("STOCKITEM").Single();

            // The NAME attribute holds the old name that finds the item, and the NAME element the
            // new one.
            Assert.Equal("Widgit", item.Attribute("NAME").Value);
            Assert.Equal("Alter", item.Attribute("ACTION").Value);
            Assert.Equal("Widget", item.Element("NAME").Value);
        }
    }
}
