/*
 * Turns a table of invoice rows into a Tally XML import envelope, with one voucher for each
 * distinct pair of serial number and party name. ConvertToXml writes the envelope and request
 * header, then calls HandleConversion for each pair inside one open writer. HandleConversion takes
 * the voucher header from the pair's first row, then writes the party ledger entry, the extra
 * ledger entries from fixed column pairs of every row, one inventory entry per row, and the
 * helper-written receipt and optional e-way bill blocks. The signs and ISDEEMEDPOSITIVE values
 * come from GetPlusMinus and GetIsDeemedPositive, both driven by the "Voucher Select1" cell: the
 * party entry uses the normal sense and the other entries use the reversed one. The methods also
 * read the shared AppInfo settings, the current company and the AccountType property.
 */
using System.Data;
using System.IO;
using System.Xml;

namespace ExcelToTally
{
    public class Sales_with_inventory_manager : AccountWithCount, IAccount
    {
        /// <summary>
        /// Read only in HandleConversion, where the value Sales_with_inventory_ex adds the e-way
        /// bill block to every voucher.
        /// </summary>
        public AccountType AccountType { get; set; }

        public Sales_with_inventory_manager()
        {
            // ColumnCount is inherited from AccountWithCount, while HandleConversion reads cells
            // by name and also by the fixed positions 20 to 43.
            ColumnCount = 12;
        }


        /// <summary>
        /// Returns the whole envelope as one string. The table must contain every column that
        /// HandleConversion and its callees read by name, because a missing name makes the DataRow
        /// indexer throw.
        /// </summary>
        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            // With the declaration omitted, the returned text starts directly at the ENVELOPE
            // element.
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;
            using (StringWriter sw = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(sw, settings))
                {
                    writer.WriteStartElement("ENVELOPE");

                    writer.WriteStartElement("HEADER");

                    writer.WriteStartElement("TALLYREQUEST");
                    writer.WriteString("Import Data");
                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    writer.WriteStartElement("BODY");

                    writer.WriteStartElement("IMPORTDATA");

                    writer.WriteStartElement("REQUESTDESC");

                    writer.WriteStartElement("REPORTNAME");
                    writer.WriteString("All Masters");
                    writer.WriteEndElement();
                    // The company tag goes inside REQUESTDESC after REPORTNAME, because
                    // REQUESTDESC is closed only on the next line.
                    AccountCommon.AddCompanyTag(writer);
                    writer.WriteEndElement();

                    writer.WriteStartElement("REQUESTDATA");

                    DataView view = new DataView(table);
                    // ToTable(true, ...) keeps one row per distinct SL No and Party Name pair, so
                    // rows (1, A), (1, A), (2, B) give two vouchers. The distinct rows hold only
                    // these two columns, and HandleConversion uses them only as keys. Its lookups
                    // of "SL NO" and "Party Name" still resolve because DataTable column names
                    // fall back to case-insensitive matching.
                    foreach (DataRow row in view.ToTable(true, new string[] { "SL No", "Party Name" }).Rows)
                    {
                        HandleConversion(row, table, writer);
                    }

                    // Closes REQUESTDATA, then IMPORTDATA, BODY and ENVELOPE, in reverse order of
                    // opening.
                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    writer.WriteEndElement();
                    writer.Close();
                }
                // The XmlWriter has been closed and disposed by this point, so all of its buffered
                // output is in the StringWriter.
                return sw.ToString();
            }

        }

        /// <summary>
        /// Writes one complete TALLYMESSAGE for one serial and party pair. The currentEntry
        /// argument is replaced by the first full table row of the pair, which supplies every
        /// header field.
        /// </summary>
        private void HandleConversion(DataRow currentEntry, DataTable table, XmlWriter xmlWriter)
        {
            // A pair with a blank serial number produces no voucher, so rows without SL NO are
            // left out of the output.
            if (string.IsNullOrEmpty(currentEntry["SL NO"].ToString()))
            {
                return;
            }
            // Single quotes are doubled so that a serial or party name containing an apostrophe
            // does not break the filter expression. The pair was taken from this same table, so at
            // least one row matches, and rows keeps table order.
            var rows = table.Select("[SL NO] = '" + currentEntry["SL NO"].ToString().Replace("'", "''") + "' and [Party Name]='" + currentEntry["Party Name"].ToString().Replace("'", "''") + "'");
            currentEntry = rows[0];

            // "Voucher Select" names the voucher type for VCHTYPE and VOUCHERTYPENAME, while the
            // amount signs are driven by "Voucher Select1".
            var voucherType = currentEntry["Voucher Select"].ToString();
            string date = DateHelper.FormatDate(currentEntry["AUTO DATE"].ToString());
            xmlWriter.WriteStartElement("TALLYMESSAGE");

            xmlWriter.WriteStartElement("VOUCHER");
            // Each voucher gets its own REMOTEID from the helper.
            xmlWriter.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            xmlWriter.WriteAttributeString("ACTION", "Create");
            xmlWriter.WriteAttributeString("VCHTYPE", voucherType);

            // The dispatch-from block is written for every Tally version except TallyErp9.
            if (AppInfo.AppSettings.TallyVersion != TallyVersion.TallyErp9)
            {
                DispatchFromAddress(xmlWriter);
            }
            // Both address lines are always written, even when their cells are empty.
            xmlWriter.WriteStartElement("ADDRESS.LIST");
            xmlWriter.WriteAttributeString("TYPE", "String");

            xmlWriter.WriteStartElement("ADDRESS");
            xmlWriter.WriteString(currentEntry["ADDRESS 1"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("ADDRESS");
            xmlWriter.WriteString(currentEntry["ADDRESS 2"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("PARTYGSTIN");
            xmlWriter.WriteString(currentEntry["GSTIN"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("PARTYPINCODE");
            xmlWriter.WriteString(currentEntry["PINCODE"].ToString());
            xmlWriter.WriteEndElement();

            // The buyer address, consignee state, GSTIN and pincode come from the C-prefixed
            // columns, while the party fields above come from the unprefixed ones.
            xmlWriter.WriteStartElement("BASICBUYERADDRESS.LIST");
            xmlWriter.WriteAttributeString("TYPE", "String");

            xmlWriter.WriteStartElement("BASICBUYERADDRESS");
            xmlWriter.WriteString(currentEntry["CADDRESS 1"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("BASICBUYERADDRESS");
            xmlWriter.WriteString(currentEntry["CADDRESS 2"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("CONSIGNEESTATENAME");
            xmlWriter.WriteString(currentEntry["CSTATE"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("CONSIGNEEGSTIN");
            xmlWriter.WriteString(currentEntry["CGSTIN"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("CONSIGNEEPINCODE");
            xmlWriter.WriteString(currentEntry["CPINCODE"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("STATENAME");
            xmlWriter.WriteString(currentEntry["STATE"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("COUNTRYOFRESIDENCE");
            xmlWriter.WriteString(currentEntry["COUNTRY"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("ISOPTIONAL");
            xmlWriter.WriteString("No");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("GUID");
            xmlWriter.WriteString("");
            xmlWriter.WriteEndElement();

            // The same formatted AUTO DATE fills DATE, EFFECTIVEDATE and a VATPARTYTRANSRETURNDATE
            // further down.
            xmlWriter.WriteStartElement("DATE");
            xmlWriter.WriteString(date);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("EFFECTIVEDATE");
            xmlWriter.WriteString(date);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("VOUCHERTYPENAME");
            xmlWriter.WriteString(voucherType);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("VOUCHERNUMBER");
            xmlWriter.WriteString(currentEntry["VOUCHER NO#"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("REFERENCE");
            xmlWriter.WriteString(currentEntry["REF NO"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("NARRATION");
            xmlWriter.WriteString(currentEntry["NARRATION"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("ISINVOICE");
            xmlWriter.WriteString("Yes");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("PERSISTEDVIEW");
            xmlWriter.WriteString("Invoice Voucher View");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("AUTOCOSTLEVEL");
            xmlWriter.WriteString(currentEntry["COST CENTRE CLASS"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("PLACEOFSUPPLY");
            xmlWriter.WriteString(currentEntry["PLACE OF SUPPLY"].ToString());
            xmlWriter.WriteEndElement();

            // The CONSIGNEE cell fills BASICBUYERNAME, PARTYMAILINGNAME, PARTYLEDGERNAME and
            // BASICBASEPARTYNAME. PARTYNAME comes from BUYER NAME, and the party ledger entry uses
            // PARTY NAME.
            var consigneeName = currentEntry["CONSIGNEE"].ToString();
            xmlWriter.WriteStartElement("BASICBUYERNAME");
            xmlWriter.WriteString(consigneeName);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("PARTYMAILINGNAME");
            xmlWriter.WriteString(consigneeName);
            xmlWriter.WriteEndElement();

            var refDate = DateHelper.FormatDate(currentEntry["Supplier Date"].ToString());

            xmlWriter.WriteStartElement("REFERENCEDATE");
            xmlWriter.WriteString(refDate);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("GSTREGISTRATIONTYPE");
            xmlWriter.WriteString(currentEntry["GST REGN TYPE"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("PARTYNAME");
            xmlWriter.WriteString(currentEntry["BUYER NAME"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("PARTYLEDGERNAME");
            xmlWriter.WriteString(consigneeName);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("BASICBASEPARTYNAME");
            xmlWriter.WriteString(consigneeName);
            xmlWriter.WriteEndElement();

            // BUYERS DATE is the only column here checked for presence; every other column is read
            // unconditionally.
            if (table.Columns.Contains("BUYERS DATE"))
            {
                xmlWriter.WriteStartElement("VATPARTYTRANSRETURNDATE");
                xmlWriter.WriteString(DateHelper.FormatDate(currentEntry["BUYERS DATE"].ToString()));
                xmlWriter.WriteEndElement();
            }

            //---- export-start-----

            xmlWriter.WriteStartElement("SHIPPINGBILLNO");
            xmlWriter.WriteString(currentEntry["SHIPPING BILL NO"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("SHIPPINGBILLDATE");
            // The shipping bill date is read from the column named DATE1.
            xmlWriter.WriteString(DateHelper.FormatDate(currentEntry["DATE1"].ToString()));
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("PORTCODE");
            xmlWriter.WriteString(currentEntry["PORT CODE"].ToString());
            xmlWriter.WriteEndElement();

            //------ export-end ------

            xmlWriter.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            xmlWriter.WriteString(currentEntry["DEBIT NOTE NO"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("GSTNATUREOFRETURN");
            xmlWriter.WriteString(currentEntry["REASON"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            xmlWriter.WriteString(currentEntry["REF NO"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("VATPARTYTRANSRETURNDATE");
            xmlWriter.WriteString(date);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("IRNACKDATE");
            xmlWriter.WriteString(DateHelper.FormatDate(currentEntry["ACK DATE"].ToString()));
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("IRNACKNO");
            xmlWriter.WriteString(currentEntry["ACK NO"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("IRN");
            xmlWriter.WriteString(currentEntry["IRN"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("BILLTOPLACE");
            xmlWriter.WriteString(currentEntry["BILL TO PLACE"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("SHIPTOPLACE");
            xmlWriter.WriteString(currentEntry["SHIP TO PLACE"].ToString());
            xmlWriter.WriteEndElement();

            // The party ledger entry is written before all other ledger and inventory entries of
            // the voucher.
            LedgerEntryForPurchase(xmlWriter, currentEntry);

            // Every row of the pair contributes its ledger cells, so a ledger filled on three rows
            // yields three separate entries.
            foreach (var currentRow in rows)
            {
                // The columns are found by position: i = 20, 22, ..., 42 gives twelve pairs, (20,
                // 21) through (42, 43), with the ledger name at the even index and its amount just
                // after it. The table therefore needs at least 44 columns. For example, a filled
                // cell at index 22 with 90 at index 23 yields one entry for 90, signed by
                // AllLedgerEntries.
                for (int i = 20; i < 43; i = i + 2)
                {
                    DataColumn ledgerColumn = currentRow.Table.Columns[i];
                    DataColumn amountColumn = currentRow.Table.Columns[i + 1];
                    // A pair whose ledger cell is empty is skipped, even if its amount cell holds
                    // a value.
                    if (!string.IsNullOrEmpty(currentRow[ledgerColumn.ColumnName].ToString()))
                    {
                        string ledger = currentRow[ledgerColumn.ColumnName].ToString();
                        string amount = currentRow[amountColumn.ColumnName].ToString();
                        AllLedgerEntries(xmlWriter, ledger, amount, currentEntry);
                    }
                }
            }

            // Inventory entries follow the ledger entries, one for each row of the pair.
            WriteInventoryEntry(xmlWriter, currentEntry, voucherType);

            WithInventoryHelper.WriteReceipt(xmlWriter, currentEntry);

            // Only the Sales_with_inventory_ex account type adds the e-way bill block.
            if (this.AccountType == AccountType.Sales_with_inventory_ex)
            {
                EWayBillHelper.WriteEWayBillEntry(xmlWriter, currentEntry);
            }
            // Closes VOUCHER and then TALLYMESSAGE, the two elements opened at the start of this
            // method.
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes the dispatch-from address from the currently selected company rather than from
        /// the row.
        /// </summary>
        private void DispatchFromAddress(XmlWriter writer)
        {
            // Both Place and StateName must be filled in. Name and PinCode are not checked and can
            // be written as empty elements.
            if (string.IsNullOrEmpty(AppInfo.CurrentSelection.Company.Place) || string.IsNullOrEmpty(AppInfo.CurrentSelection.Company.StateName))
            {
                return;
            }

            writer.WriteStartElement("DISPATCHFROMADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");

            // Place is written both as the dispatch address and as the dispatch place.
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
        /// Writes the party side of every voucher, whatever its type. For example, with Voucher
        /// Select1 "Sales" and TOTAL 1180, it writes ISDEEMEDPOSITIVE YES and amount -1180. With
        /// "Purchase", it writes NO and 1180.
        /// </summary>
        private void LedgerEntryForPurchase(XmlWriter writer, DataRow currentEntry)
        {
            writer.WriteStartElement("LEDGERENTRIES.LIST");

            string isDeemedPositive = GetIsDeemedPositive(currentEntry["Voucher Select1"].ToString());
            string amount = GetPlusMinus(currentEntry["Voucher Select1"].ToString()) + currentEntry["TOTAL"].ToString();

            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(currentEntry["PARTY NAME"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(isDeemedPositive);
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();

            // The bill allocation opens a new reference named after REF NO, carrying the same
            // signed amount as the ledger entry.
            writer.WriteStartElement("BILLALLOCATIONS.LIST");

            writer.WriteStartElement("NAME");
            writer.WriteString(currentEntry["REF NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BILLTYPE");
            writer.WriteString("New Ref");
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();



            writer.WriteEndElement();//BILLALLOCATIONS.LIST


            writer.WriteEndElement(); //LEDGERENTRIES
        }

        /// <summary>
        /// The match is exact and case-sensitive, so only "Purchase" and "CREDIT NOTE" take the
        /// first branch. Any other value, including an empty one, is handled like a sale. Normal:
        /// Purchase or CREDIT NOTE give "", others give "-". Reversed: Purchase or CREDIT NOTE give
        /// "-", others give "".
        /// </summary>
        private string GetPlusMinus(string voucherType, bool reverse = false)
        {
            if (voucherType == "Purchase" || voucherType == "CREDIT NOTE")
            {
                if (!reverse)
                {
                    return "";
                }
                else
                {
                    return "-";
                }
            }

            if (!reverse)
            {
                return "-";
            }
            else
            {
                return "";

            }
        }

        /// <summary>
        /// Mirrors GetPlusMinus for the same voucher type and reverse flag, so a "-" sign always
        /// pairs with YES and an empty sign with NO.
        /// </summary>
        private string GetIsDeemedPositive(string voucherType, bool reverse = false)
        {
            if (voucherType == "Purchase" || voucherType == "CREDIT NOTE")
            {
                if (!reverse)
                {
                    return "NO";
                }
                else
                {
                    return "YES";
                }
            }
            else
            {
                if (!reverse)
                {
                    return "YES";
                }
                else
                {
                    return "NO";

                }
            }
        }

        /// <summary>
        /// Writes one additional ledger entry with the reversed sign, so it sits on the opposite
        /// side of the party entry.
        /// </summary>
        private void AllLedgerEntries(XmlWriter writer, string ledger, string amount, DataRow currentEntry)
        {
            var voucherType = currentEntry["Voucher Select"].ToString();
            var isDeemedPositive = GetIsDeemedPositive(currentEntry["Voucher Select1"].ToString(), true);
            var plusMinus = GetPlusMinus(currentEntry["Voucher Select1"].ToString(), true);

            amount = plusMinus + amount;
            // For example, under Purchase the reversed sign is "-", so an amount cell of -20
            // becomes "--20" and then "20". Replace removes every "--" in the string, not only a
            // leading one.
            if (amount.Contains("--"))
            {
                amount = amount.Replace("--", "");
            }

            if (voucherType == "Purchase" && plusMinus.Contains("-"))
            {
                amount = amount.Replace("--", "");
            }

            // Unlike the party entry, these entries carry no bill allocation.
            writer.WriteStartElement("LEDGERENTRIES.LIST");

            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(ledger);
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(isDeemedPositive);
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Re-selects the pair's rows from the row's own table with the same filter as
        /// HandleConversion, then writes one inventory entry per row, including rows whose ITEM
        /// NAME is empty.
        /// </summary>
        private void WriteInventoryEntry(XmlWriter xmlWriter, DataRow currentEntry, string voucherType)
        {

            DataTable table = currentEntry.Table;

            var rows = table.Select("[SL NO]='" + currentEntry["SL NO"].ToString().Replace("'", "''") + "' and [Party Name]='" + currentEntry["Party Name"].ToString().Replace("'", "''") + "'");

            foreach (var row in rows) //item details
            {
                var ledger = row["LEDGER NAME"].ToString();
                WriteAllInventoryEntries(xmlWriter, row, ledger, voucherType);
            }
        }

        /// <summary>
        /// The sign is reversed relative to the party entry and is read from this row's own Voucher
        /// Select1. For example, a Sales row with VALUE 500 gives NO and "500", and a Purchase row
        /// gives YES and "-500". The same signed value fills the inventory, accounting, cost centre
        /// and batch AMOUNT elements.
        /// </summary>
        private void WriteAllInventoryEntries(XmlWriter writer, DataRow currentRow, string ledger, string voucherType)
        {
            var isDeemedPositive = GetIsDeemedPositive(currentRow["Voucher Select1"].ToString(), true);
            var plusMinus = GetPlusMinus(currentRow["Voucher Select1"].ToString(), true);

            writer.WriteStartElement("ALLINVENTORYENTRIES.LIST");

            // All five description lines are always written, with blank cells giving empty
            // elements.
            writer.WriteStartElement("BASICUSERDESCRIPTION.LIST");

            writer.WriteStartElement("BASICUSERDESCRIPTION");
            writer.WriteString(currentRow["DESC 1"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICUSERDESCRIPTION");
            writer.WriteString(currentRow["DESC 2"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICUSERDESCRIPTION");
            writer.WriteString(currentRow["DESC 3"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICUSERDESCRIPTION");
            writer.WriteString(currentRow["DESC 4"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICUSERDESCRIPTION");
            writer.WriteString(currentRow["DESC 5"].ToString());
            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteStartElement("STOCKITEMNAME");
            writer.WriteString(currentRow["ITEM NAME"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(isDeemedPositive);
            writer.WriteEndElement();

            writer.WriteStartElement("RATE");
            writer.WriteString(currentRow["RATE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("DISCOUNT");
            writer.WriteString(currentRow["DISC %"].ToString());
            writer.WriteEndElement();

            var value = currentRow["VALUE"].ToString();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(plusMinus + value);
            writer.WriteEndElement();

            // QTY fills both the actual and the billed quantity, here and again in the batch
            // allocation.
            var qty = currentRow["QTY"].ToString();

            writer.WriteStartElement("ACTUALQTY");
            writer.WriteString(qty);
            writer.WriteEndElement();

            writer.WriteStartElement("BILLEDQTY");
            writer.WriteString(qty);
            writer.WriteEndElement();

            // The accounting allocation posts the row's value to LEDGER NAME. The optional cost
            // block below stays nested inside it until the element is closed further down.
            writer.WriteStartElement("ACCOUNTINGALLOCATIONS.LIST");

            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(ledger);
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(isDeemedPositive);
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(plusMinus + value);
            writer.WriteEndElement();

            // The category and cost-centre block is written only when COST CENTRE is filled in.
            // CATEGORY takes the COST CATEGORY cell and NAME takes the COST CENTRE cell.
            if (!string.IsNullOrEmpty(currentRow["COST CENTRE"].ToString()))
            {
                writer.WriteStartElement("CATEGORYALLOCATIONS.LIST");

                writer.WriteStartElement("CATEGORY");
                writer.WriteString(currentRow["COST CATEGORY"].ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("ISDEEMEDPOSITIVE");
                writer.WriteString(isDeemedPositive);
                writer.WriteEndElement();

                writer.WriteStartElement("COSTCENTREALLOCATIONS.LIST");

                writer.WriteStartElement("NAME");
                writer.WriteString(currentRow["COST CENTRE"].ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("AMOUNT");
                writer.WriteString(plusMinus + value);
                writer.WriteEndElement();

                writer.WriteEndElement();//COSTCENTREALLOCATIONS.LIST

                writer.WriteEndElement();//CATEGORYALLOCATIONS.LIST
            }

            writer.WriteEndElement(); //ACCOUNTINGALLOCATIONS.LIST

            // The GODOWN cell serves as both the source and the destination godown of the single
            // batch allocation.
            writer.WriteStartElement("BATCHALLOCATIONS.LIST");

            var godown = currentRow["GODOWN"].ToString();

            writer.WriteStartElement("GODOWNNAME");
            writer.WriteString(godown);
            writer.WriteEndElement();

            writer.WriteStartElement("BATCHNAME");
            writer.WriteString(currentRow["BATCH LOT NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("DESTINATIONGODOWNNAME");
            writer.WriteString(godown);
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(plusMinus + value);
            writer.WriteEndElement();

            writer.WriteStartElement("ACTUALQTY");
            writer.WriteString(qty);
            writer.WriteEndElement();

            writer.WriteStartElement("BILLEDQTY");
            writer.WriteString(qty);
            writer.WriteEndElement();

            writer.WriteEndElement();//BATCHALLOCATIONS

            writer.WriteEndElement();//ALLINVENTORYENTRIES.LIST
        }

    }
}
