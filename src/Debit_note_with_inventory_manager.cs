/*
 * Turns the rows of a spreadsheet DataTable into a Tally import XML fragment, where each distinct
 * pair of SL No and Party Name becomes one voucher. ConvertToXml writes the envelope and calls
 * AppendRow once for each pair. AppendRow writes the voucher header from the group's first row,
 * then a party ledger entry, then charge ledger entries from paired ledger and value columns, then
 * one inventory entry for each row of the group. Signs and ISDEEMEDPOSITIVE flags come from
 * GetAmountSign and GetDeemedPositive, keyed on the "Voucher Select1" column: the party entry
 * takes one side, and charges and items take the opposite side. Dispatch details come from the
 * company held in shared AppInfo state.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;

namespace ExcelToTally
{
    /// <summary>
    /// Implements IAccount for debit notes with inventory. AppendRow reads AccountType again to
    /// decide whether to write the e-way bill block.
    /// </summary>
    public class Debit_note_with_inventory_manager : AccountWithCount, IAccount
    {
        public AccountType AccountType { get; set; }

        public Debit_note_with_inventory_manager()
        {
            ColumnCount = 12;
            // AppendRow compares AccountType with Sales_with_inventory_ex, so with the value set
            // here the e-way bill block is written only if a caller assigns another type through
            // the public setter.
            this.AccountType = AccountType.Debit_note_with_inventory;
        }

        /// <summary>
        /// Convert To Xml
        /// </summary>
        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            // Fragment conformance with no declaration lets the writer produce a bare ENVELOPE
            // element, which is returned as a string rather than as a document.
            var settings = new XmlWriterSettings();
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;

            using (var stringWriter = new StringWriter())
            {
                using (var writer = XmlWriter.Create(stringWriter, settings))
                {
                    writer.WriteStartElement("ENVELOPE");

                    writer.WriteStartElement("HEADER");
                    writer.WriteStartElement("TALLYREQUEST");
                    writer.WriteString("Import Data");
                    writer.WriteEndElement(); //TALLYREQUEST
                    writer.WriteEndElement(); //HEADER


                    writer.WriteStartElement("BODY");

                    writer.WriteStartElement("IMPORTDATA");

                    writer.WriteStartElement("REQUESTDESC");
                    writer.WriteStartElement("REPORTNAME");
                    writer.WriteString("All Masters");
                    writer.WriteEndElement();

                    // The company tag is written inside REQUESTDESC, after REPORTNAME, and
                    // AccountCommon decides its content.
                    AccountCommon.AddCompanyTag(writer);

                    writer.WriteEndElement(); //REQUESTDESC

                    writer.WriteStartElement("REQUESTDATA");

                    // GET THE UNIQUE ROWS
                    DataTable dtUniqueRows = new DataView(table).ToTable(true, "SL No", "Party Name");

                    // ToTable with distinct set to true keeps one row for each SL No and Party
                    // Name pair, so a sheet with SL No 1 for parties A and B yields two vouchers.
                    // Rows that share both values form a single voucher.
                    foreach (DataRow dr in dtUniqueRows.Rows)
                    {
                        AppendRow(dr, table, writer);
                    }

                    writer.WriteEndElement(); //REQUESTDATA
                    writer.WriteEndElement(); //IMPORTDATA

                    writer.WriteEndElement(); //BODY
                    writer.WriteEndElement(); //ENVELOPE
                    // Close flushes the writer into stringWriter before its text is read below.
                    writer.Close();
                }

                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Writes one TALLYMESSAGE and VOUCHER for the group named by dr. That row comes from the
        /// distinct table, which holds only SL No and Party Name, so the full group is fetched
        /// again from table before any other column is read.
        /// </summary>
        private void AppendRow(DataRow dr, DataTable table, XmlWriter writer)
        {
            // A group with a blank SL NO writes nothing, not even an empty TALLYMESSAGE.
            if (string.IsNullOrEmpty(dr["SL NO"].ToString()))
            {
                return;
            }

            // Single quotes in the party name are doubled so the Select filter stays a valid
            // string literal, so O'Neil becomes O''Neil. Lookups such as "SL NO" against a "SL No"
            // header work because DataTable matches column names case-insensitively when there is
            // no exact match.
            var dt = table.Select("[SL NO] = '" + dr["SL NO"].ToString() + "' and [Party Name]='" + dr["Party Name"].ToString().Replace("'", "''") + "'");
            // dt is never empty here because the pair was read from the same table. Its first row
            // supplies every voucher-level field written below.
            dr = dt[0];
            var voucherType = dr["Voucher Select"].ToString();
            var date = DateHelper.FormatDate(dr["AUTO DATE"].ToString());

            writer.WriteStartElement("TALLYMESSAGE");

            writer.WriteStartElement("VOUCHER");

            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteAttributeString("VCHTYPE", voucherType);


            // Dispatch details are written for every Tally version setting except TallyErp9, and
            // then only when the company has both a place and a state name.
            if (AppInfo.AppSettings.TallyVersion != TallyVersion.TallyErp9)
            {
                WriteDispatchInfo(writer);
            }
          
            // Both address lines are written every time, even when the cells are empty.
            writer.WriteStartElement("ADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");

            writer.WriteStartElement("ADDRESS");
            writer.WriteString(dr["ADDRESS 1"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ADDRESS");
            writer.WriteString(dr["ADDRESS 2"].ToString());
            writer.WriteEndElement();

            writer.WriteEndElement();

            // GSTIN and PINCODE feed both the party tags here and the consignee tags below. STATE
            // likewise feeds both CONSIGNEESTATENAME and STATENAME.
            writer.WriteStartElement("PARTYGSTIN");
            writer.WriteString(dr["GSTIN"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("PARTYPINCODE");
            writer.WriteString(dr["PINCODE"].ToString());
            writer.WriteEndElement();

            // The buyer address uses its own columns, CADDRESS 1 and CADDRESS 2, not the party
            // address columns.
            writer.WriteStartElement("BASICBUYERADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");

            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(dr["CADDRESS 1"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(dr["CADDRESS 2"].ToString());
            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteStartElement("CONSIGNEESTATENAME");
            writer.WriteString(dr["STATE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("CONSIGNEEGSTIN");
            writer.WriteString(dr["GSTIN"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("CONSIGNEEPINCODE");
            writer.WriteString(dr["PINCODE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("STATENAME");
            writer.WriteString(dr["STATE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("COUNTRYOFRESIDENCE");
            writer.WriteString(dr["COUNTRY"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ISOPTIONAL");
            writer.WriteString("No");
            writer.WriteEndElement();

            writer.WriteStartElement("GUID");
            writer.WriteString("");
            writer.WriteEndElement();

            // The same formatted AUTO DATE is used for DATE, EFFECTIVEDATE and the later
            // VATPARTYTRANSRETURNDATE.
            writer.WriteStartElement("DATE");
            writer.WriteString(date);
            writer.WriteEndElement();

            writer.WriteStartElement("EFFECTIVEDATE");
            writer.WriteString(date);
            writer.WriteEndElement();

            writer.WriteStartElement("VOUCHERTYPENAME");
            writer.WriteString(voucherType);
            writer.WriteEndElement();

            writer.WriteStartElement("VOUCHERNUMBER");
            writer.WriteString(dr["VOUCHER NO#"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("REFERENCE");
            writer.WriteString(dr["REF NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("NARRATION");
            writer.WriteString(dr["NARRATION"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ISINVOICE");
            writer.WriteString("Yes");
            writer.WriteEndElement();

            writer.WriteStartElement("PERSISTEDVIEW");
            writer.WriteString("Invoice Voucher View");
            writer.WriteEndElement();

            writer.WriteStartElement("AUTOCOSTLEVEL");
            writer.WriteString(dr["COST CENTRE CLASS"].ToString());
            writer.WriteEndElement();


            writer.WriteStartElement("PLACEOFSUPPLY");
            writer.WriteString(dr["PLACE OF SUPPLY"].ToString());
            writer.WriteEndElement();

            // The CONSIGNEE cell fills BASICBUYERNAME, PARTYMAILINGNAME, PARTYLEDGERNAME and
            // BASICBASEPARTYNAME. PARTYNAME comes from BUYER NAME instead, and the party ledger
            // entry uses PARTY NAME.
            var consignee = dr["CONSIGNEE"].ToString();
            writer.WriteStartElement("BASICBUYERNAME");
            writer.WriteString(consignee);
            writer.WriteEndElement();

            writer.WriteStartElement("PARTYMAILINGNAME");
            writer.WriteString(consignee);
            writer.WriteEndElement();

            var supplierDate = DateHelper.FormatDate(dr["Supplier Date"].ToString());
            writer.WriteStartElement("REFERENCEDATE");
            writer.WriteString(supplierDate);
            writer.WriteEndElement();

            writer.WriteStartElement("GSTREGISTRATIONTYPE");
            writer.WriteString(dr["GST REGN TYPE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("PARTYNAME");
            writer.WriteString(dr["BUYER NAME"].ToString());//NAME
            writer.WriteEndElement();

            writer.WriteStartElement("PARTYLEDGERNAME");
            writer.WriteString(consignee);
            writer.WriteEndElement();

            writer.WriteStartElement("BASICBASEPARTYNAME");
            writer.WriteString(consignee);
            writer.WriteEndElement();

            // BUYERS DATE is optional. The tag is written only when the sheet has that column,
            // because indexing a DataRow by a missing column name throws.
            if (table.Columns.Contains("BUYERS DATE"))
            {
                writer.WriteStartElement("VATPARTYTRANSRETURNDATE");
                writer.WriteString(DateHelper.FormatDate(dr["BUYERS DATE"].ToString()));
                writer.WriteEndElement();
            }

            writer.WriteStartElement("SHIPPINGBILLNO");
            writer.WriteString(dr["SHIPPING BILL NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("SHIPPINGBILLDATE");
            writer.WriteString(DateHelper.FormatDate(dr["DATE1"].ToString()));
            writer.WriteEndElement();

            writer.WriteStartElement("PORTCODE");
            writer.WriteString(dr["PORT CODE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString(dr["DEBIT NOTE NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("GSTNATUREOFRETURN");
            writer.WriteString(dr["REASON"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString(dr["REF NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("VATPARTYTRANSRETURNDATE");
            writer.WriteString(date);
            writer.WriteEndElement();

            writer.WriteStartElement("IRNACKDATE");
            writer.WriteString(DateHelper.FormatDate(dr["ACK DATE"].ToString()));
            writer.WriteEndElement();

            writer.WriteStartElement("IRNACKNO");
            writer.WriteString(dr["ACK NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("IRN");
            writer.WriteString(dr["IRN"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BILLTOPLACE");
            writer.WriteString(dr["BILL TO PLACE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("SHIPTOPLACE");
            writer.WriteString(dr["SHIP TO PLACE"].ToString());
            writer.WriteEndElement();

            // The party entry is written before the charge and inventory entries and carries the
            // TOTAL from the first row of the group.
            WritePartyLedgerEntry(writer, dr);

            // Charges are read from every row of the group, so a charge repeated on several item
            // rows is written once for each row.
            foreach (DataRow tradeRow in dt)
            {
                // Columns are addressed by position: i runs 20, 22, up to 42, giving twelve ledger
                // and value pairs at indexes 20-21 through 42-43. The table therefore needs at
                // least 44 columns, and a pair whose ledger cell is empty is skipped.
                for (int i = 20; i < 43; i = i + 2)
                {
                    var ledgerColumn = tradeRow.Table.Columns[i];//LEDGER NAME
                    var valueColumn = tradeRow.Table.Columns[i + 1];//VALUE
                    if (string.IsNullOrEmpty(tradeRow[ledgerColumn.ColumnName].ToString()))
                    {
                        continue;
                    }

                    var ledger = tradeRow[ledgerColumn.ColumnName].ToString();
                    var value = tradeRow[valueColumn.ColumnName].ToString();
                    WritePartyCharges(writer, ledger, value, dr);
                }
            }

            // The first row is only used here to find the group. WriteVoucherTradeInfo selects the
            // same SL NO and Party Name rows again and writes one inventory entry for each of
            // them.
            WriteVoucherTradeInfo(writer, dr, voucherType);

            // Receipt details from WithInventoryHelper are written after the inventory entries,
            // inside the same VOUCHER element.
            WithInventoryHelper.WriteReceipt(writer, dr);

            if (this.AccountType == AccountType.Sales_with_inventory_ex)
            {
                EWayBillHelper.WriteEWayBillEntry(writer, dr);
            }

            // The only early return comes before TALLYMESSAGE is opened, so these two closings
            // pair with the starts at the top of the method.
            writer.WriteEndElement(); //VOUCHER
            writer.WriteEndElement(); //TALLYMESSAGE
        }

        /// <summary>
        /// Reads the selected company from shared AppInfo state and writes nothing when Place or
        /// StateName is empty. Name and PinCode are not checked, so they may be written empty.
        /// Place fills both DISPATCHFROMADDRESS and DISPATCHFROMPLACE.
        /// </summary>
        private void WriteDispatchInfo(XmlWriter writer)
        {
            if (String.IsNullOrEmpty(AppInfo.CurrentSelection.Company.Place) || String.IsNullOrEmpty(AppInfo.CurrentSelection.Company.StateName))
            {
                return;
            }

            writer.WriteStartElement("DISPATCHFROMADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");

            writer.WriteStartElement("DISPATCHFROMADDRESS");
            writer.WriteString(AppInfo.CurrentSelection.Company.Place);
            writer.WriteEndElement();

            writer.WriteStartElement("DISPATCHFROMNAME");
            writer.WriteString(AppInfo.CurrentSelection.Company.Name);
            writer.WriteEndElement();

            writer.WriteStartElement("DISPATCHFROMSTATENAME");
            writer.WriteString(AppInfo.CurrentSelection.Company.StateName);
            writer.WriteEndElement();

            writer.WriteStartElement("DISPATCHFROMPINCODE");
            writer.WriteString(AppInfo.CurrentSelection.Company.PinCode);
            writer.WriteEndElement();

            writer.WriteStartElement("DISPATCHFROMPLACE");
            writer.WriteString(AppInfo.CurrentSelection.Company.Place);
            writer.WriteEndElement();


            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the party's ledger entry with a single New Ref bill allocation named after REF
        /// NO. The flag and sign use "Voucher Select1" without negation. For a voucher other than
        /// Purchase or CREDIT NOTE, with a TOTAL of 1180, the entry is ISDEEMEDPOSITIVE YES with
        /// AMOUNT -1180. For Purchase it gives NO and 1180.
        /// </summary>
        private void WritePartyLedgerEntry(XmlWriter writer, DataRow drRow)
        {
            writer.WriteStartElement("LEDGERENTRIES.LIST");
            var deemedPositiveDesided = GetDeemedPositive(drRow["Voucher Select1"].ToString());
            // The same signed text is used for the ledger AMOUNT and for the bill allocation
            // AMOUNT, so the two match.
            var partyValue = GetAmountSign(drRow["Voucher Select1"].ToString()) + drRow["TOTAL"].ToString();

            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(drRow["PARTY NAME"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(deemedPositiveDesided);
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(partyValue);
            writer.WriteEndElement();

            writer.WriteStartElement("BILLALLOCATIONS.LIST");

            writer.WriteStartElement("NAME");
            writer.WriteString(drRow["REF NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BILLTYPE");
            writer.WriteString("New Ref");
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(partyValue);
            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns the text prefix for an amount. Only the exact, case-sensitive strings "Purchase"
        /// and "CREDIT NOTE" form the first group: they give "" normally and "-" when sign is true.
        /// Every other voucher gives "-" normally and "" when sign is true.
        /// </summary>
        private string GetAmountSign(string voucher, bool sign = false)
        {
            if (voucher == "Purchase" || voucher == "CREDIT NOTE")
            {
                if (!sign) return "";
                else return "-";
            }
            else
            {
                if (!sign) return "-";
                return "";
            }
        }

        /// <summary>
        /// Uses the same voucher test as GetAmountSign. With the same voucher and flag, "YES" is
        /// paired with a "-" prefix and "NO" with no prefix. Purchase and CREDIT NOTE give NO, or
        /// YES when negate is true, and all other vouchers give YES, or NO when negate is true.
        /// </summary>
        private string GetDeemedPositive(string voucher, bool negate = false)
        {
            if (voucher == "Purchase" || voucher == "CREDIT NOTE")
            {
                if (!negate) return "NO";
                else return "YES";
            }
            else
            {
                if (!negate) return "YES";
                return "NO";
            }
        }

        /// <summary>
        /// Writes one charge ledger entry on the side opposite the party, by calling both helpers
        /// with negation turned on.
        /// </summary>
        private void WritePartyCharges(XmlWriter writer, string ledgerName, string value, DataRow dr)
        {
            var voucherType = dr["Voucher Select"].ToString();

            var deemedPositiveDesided = GetDeemedPositive(dr["Voucher Select1"].ToString(), true);
            var negativeDesided = GetAmountSign(dr["Voucher Select1"].ToString(), true);
            // The sign is prefixed to the cell text and then every "--" is removed, so a negative
            // cell flips its sign. With a "-" prefix, 50 becomes -50 and -50 becomes 50.
            value = negativeDesided + value;
            if (value.Contains("--"))
            {
                value = value.Replace("--", "");
            }
            if (voucherType == "Purchase" && negativeDesided.Contains("-"))
            {
                value = value.Replace("--", "");
            }

            writer.WriteStartElement("LEDGERENTRIES.LIST");
            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(ledgerName);
            writer.WriteEndElement();
            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(deemedPositiveDesided);
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(value);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Re-selects the group from the row's own table, using the same filter and quote doubling
        /// as AppendRow. It writes one inventory entry for each row, taking that row's LEDGER NAME
        /// as the accounting ledger.
        /// </summary>
        private void WriteVoucherTradeInfo(XmlWriter writer, DataRow drRow, string vchType)
        {
            var rows = drRow.Table.Select("[SL NO]='" + drRow["SL NO"].ToString() + "' and [Party Name]='" + drRow["Party Name"].ToString().Replace("'", "''") + "'");
            foreach (DataRow row in rows)
            {
                var ledgerValue = row["LEDGER NAME"].ToString();
                WriteTradeInforBasic(writer, row, ledgerValue, vchType);
            }
        }

        /// <summary>
        /// Writes one ALLINVENTORYENTRIES.LIST for an item row, with the accounting allocation and
        /// a single batch allocation nested inside it. The flag and sign are negated like the
        /// charges, so items sit on the side opposite the party entry.
        /// </summary>
        private void WriteTradeInforBasic(XmlWriter writer, DataRow drRow, string ledgerValue, string vchType)
        {
            var deemedPositiveDesided = GetDeemedPositive(drRow["Voucher Select1"].ToString(), true);

            var negativeDesided = GetAmountSign(drRow["Voucher Select1"].ToString(), true);

            writer.WriteStartElement("ALLINVENTORYENTRIES.LIST");

            writer.WriteStartElement("BASICUSERDESCRIPTION.LIST");

            // All five description lines are written even when their cells are blank.
            writer.WriteStartElement("BASICUSERDESCRIPTION");
            writer.WriteString(drRow["DESC 1"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BASICUSERDESCRIPTION");
            writer.WriteString(drRow["DESC 2"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BASICUSERDESCRIPTION");
            writer.WriteString(drRow["DESC 3"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BASICUSERDESCRIPTION");
            writer.WriteString(drRow["DESC 4"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BASICUSERDESCRIPTION");
            writer.WriteString(drRow["DESC 5"].ToString());
            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteStartElement("STOCKITEMNAME");
            writer.WriteString(drRow["ITEM NAME"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(deemedPositiveDesided);
            writer.WriteEndElement();

            writer.WriteStartElement("RATE");
            writer.WriteString(drRow["RATE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("DISCOUNT");
            writer.WriteString(drRow["DISC %"].ToString());
            writer.WriteEndElement();

            // The signed amount is reused for the inventory AMOUNT, the accounting allocation, the
            // cost centre allocation and the batch allocation, so all four values agree.
            string amount = drRow["VALUE"].ToString();
            amount = StringHelper.HanldeAmountWithSign(amount, negativeDesided);

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();

            // The QTY text is written unchanged as both the actual and the billed quantity, here
            // and again in the batch allocation.
            var qty = drRow["QTY"].ToString();

            writer.WriteStartElement("ACTUALQTY");
            writer.WriteString(qty);
            writer.WriteEndElement();

            writer.WriteStartElement("BILLEDQTY");
            writer.WriteString(qty);
            writer.WriteEndElement();

            // The accounting allocation stays open until after the optional cost centre block,
            // which is nested inside it.
            writer.WriteStartElement("ACCOUNTINGALLOCATIONS.LIST");

            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(ledgerValue);
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(deemedPositiveDesided);
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();



            // Cost centre allocation is written only when the row names a cost centre. The
            // CATEGORY tag takes the "COST CATEGORY" column and NAME takes "COST CENTRE".
            if (!String.IsNullOrEmpty(drRow["COST CENTRE"].ToString()))
            {
                writer.WriteStartElement("CATEGORYALLOCATIONS.LIST");

                writer.WriteStartElement("CATEGORY");
                writer.WriteString(drRow["COST CATEGORY"].ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("ISDEEMEDPOSITIVE");
                writer.WriteString(deemedPositiveDesided);
                writer.WriteEndElement();

                writer.WriteStartElement("COSTCENTREALLOCATIONS.LIST");
                writer.WriteStartElement("NAME");
                writer.WriteString(drRow["COST CENTRE"].ToString());
                writer.WriteEndElement();
                writer.WriteStartElement("AMOUNT");
                writer.WriteString(amount);
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteEndElement();
            }

            // Closes ACCOUNTINGALLOCATIONS.LIST. The batch allocation that follows is its sibling
            // inside the same inventory entry.
            writer.WriteEndElement();


            //NOW BATCH ALLOCATION
            writer.WriteStartElement("BATCHALLOCATIONS.LIST");
            // The GODOWN cell fills both the source and the destination godown names.
            var godown = drRow["GODOWN"].ToString();
            writer.WriteStartElement("GODOWNNAME");
            writer.WriteString(godown);
            writer.WriteEndElement();

            writer.WriteStartElement("BATCHNAME");
            writer.WriteString(drRow["BATCH LOT NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("DESTINATIONGODOWNNAME");
            writer.WriteString(godown);
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();

            writer.WriteStartElement("ACTUALQTY");
            writer.WriteString(qty);
            writer.WriteEndElement();

            writer.WriteStartElement("BILLEDQTY");
            writer.WriteString(qty);
            writer.WriteEndElement();

            writer.WriteEndElement(); //BATCH ALLOCATION

            writer.WriteEndElement(); //INVENTORY ENTRIES

        }
    }
}
