/*
 * Turns a spreadsheet of purchase lines into a Tally import envelope, with one VOUCHER for each
 * distinct pair of SL No and Party Name. ConvertToXml writes the fixed envelope and request
 * header, then hands each pair to CreatePurchaseInvVoucher. That method reselects all rows of the
 * pair and writes the header fields from the first row, a party ledger entry, the extra ledger
 * pairs of every row and one inventory entry per row. GetPositive and GetNegative turn the Voucher
 * Select1 text into the ISDEEMEDPOSITIVE flag and the amount sign, and the party entry asks for
 * the inverse of what the ledger and stock entries use. All output goes through one XmlWriter, so
 * every element must be closed in the reverse order it was opened.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace ExcelToTally
{
    #region Purchase_with_inventory_manager

    public class Purchase_with_inventory_manager : AccountWithCount,IAccount
    {
        /// <summary>
        /// Chooses optional output: when it is Purchase_with_inventory_ex, each voucher also gets
        /// an e-way bill block. The setter is internal, so other code in the assembly can change it
        /// after construction.
        /// </summary>
        internal AccountType AccountType { get; set; }
        /// <summary>
        /// Starts as a plain Purchase_with_inventory converter with ColumnCount 12.
        /// </summary>
        public Purchase_with_inventory_manager()
        {
            ColumnCount = 12;
            AccountType = AccountType.Purchase_with_inventory;
        }

        /// <summary>
        /// Builds the whole envelope in memory and returns it as one string. With Fragment
        /// conformance and no declaration, the text begins directly at ENVELOPE.
        /// </summary>
        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            XmlWriterSettings settings = new XmlWriterSettings
            {
                ConformanceLevel = ConformanceLevel.Fragment,
                OmitXmlDeclaration = true,
                Indent = true
            };

            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(stringWriter, settings))
                {
                    // ENVELOPE holds a HEADER that asks Tally to import data, followed by a BODY
                    // with the request description and the vouchers.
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
                    // AccountCommon writes into REQUESTDESC while it is still open, after
                    // REPORTNAME and before the end tag on the next line.
                    AccountCommon.AddCompanyTag(writer);
                    writer.WriteEndElement();

                    writer.WriteStartElement("REQUESTDATA");

                    DataView dv = new DataView(table);
                    // ToTable with distinct set to true keeps one row per SL No and Party Name
                    // combination, so a voucher that spans many item rows is written once.
                    // Example: rows (1, A), (1, A), (2, A) give two vouchers.
                    DataTable distinctTable = dv.ToTable(true, new string[] { "SL No", "Party Name" });
                    foreach (DataRow distinctRow in distinctTable.Rows)
                    {
                        CreatePurchaseInvVoucher(distinctRow, table, writer);
                    }

                    // Closes REQUESTDATA, then IMPORTDATA, BODY and finally ENVELOPE, mirroring
                    // the opening order.
                    writer.WriteEndElement();

                    writer.WriteEndElement();
                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    // Closing the writer flushes its buffered text, so the StringWriter holds the
                    // complete envelope when it is read below.
                    writer.Close();
                }

                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// currentRow arrives as a row of the distinct table, which has only SL No and Party Name;
        /// the full item rows for that pair are fetched from dt.
        /// </summary>
        private void CreatePurchaseInvVoucher(DataRow currentRow, DataTable dt, XmlWriter writer)
        {
            // A blank SL NO yields no voucher, so such rows are skipped entirely.
            if (string.IsNullOrEmpty(currentRow["SL NO"].ToString()))
            {
                return;
            }
            // Single quotes are doubled so a value such as A'B becomes 'A''B' and stays a valid
            // literal in the filter expression.
            DataRow[] rows = dt.Select("[SL NO] = '" + currentRow["SL NO"].ToString().Replace("'","''") + "' and [Party Name]='" + currentRow["Party Name"].ToString().Replace("'","''") + "'");
            // From here on currentRow is the first full row of the voucher, and every header field
            // is read from it. Later rows are read only for ledger pairs and stock lines.
            currentRow = rows[0];
            // Voucher Select names the voucher type for VCHTYPE and VOUCHERTYPENAME. Sign and
            // deemed-positive choices use Voucher Select1 instead.
            string vName = currentRow["Voucher Select"].ToString();

            string date;
            // Formatted once and reused for DATE and for the second VATPARTYTRANSRETURNDATE
            // further down.
            date = DateHelper.FormatDate(currentRow["AUTO DATE"].ToString());
            writer.WriteStartElement("TALLYMESSAGE");
            writer.WriteStartElement("VOUCHER");
            // Each voucher gets its own REMOTEID from StringHelper, so two vouchers in one run do
            // not share one.
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteAttributeString("VCHTYPE", vName);

            writer.WriteStartElement("ADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(currentRow["ADDRESS 1"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(currentRow["ADDRESS 2"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
            
            writer.WriteStartElement("PARTYGSTIN");
            writer.WriteString(currentRow["GSTIN"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("PARTYPINCODE");
            writer.WriteString(currentRow["PINCODE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BASICBUYERADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");
            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(currentRow["CADDRESS 1"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(currentRow["CADDRESS 2"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();

            // The consignee state, GSTIN and pincode come from the currently selected company
            // rather than the spreadsheet, so every voucher in a run carries the same values.
            // PLACEOFSUPPLY below uses the same state name.
            writer.WriteStartElement("CONSIGNEESTATENAME");
            writer.WriteString(AppInfo.CurrentSelection.Company.StateName);
            writer.WriteEndElement();
            writer.WriteStartElement("CONSIGNEEGSTIN");
            writer.WriteString(AppInfo.CurrentSelection.Company.GSTNo);
            writer.WriteEndElement();
            writer.WriteStartElement("CONSIGNEEPINCODE");
            writer.WriteString(AppInfo.CurrentSelection.Company.PinCode);
            writer.WriteEndElement();
            writer.WriteStartElement("STATENAME");
            writer.WriteString(currentRow["STATE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("COUNTRYOFRESIDENCE");
            writer.WriteString(currentRow["COUNTRY"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ISOPTIONAL");
            writer.WriteString("No");
            writer.WriteEndElement();

            writer.WriteStartElement("GUID");
            writer.WriteString("");
            writer.WriteEndElement();
            writer.WriteStartElement("DATE");
            writer.WriteString(date);
            writer.WriteEndElement();

            writer.WriteStartElement("EFFECTIVEDATE");
            // DataManager derives the effective date from the whole table and the header row, not
            // from AUTO DATE alone.
            writer.WriteString(DataManager.GetEffectiveDate(dt,currentRow));
            writer.WriteEndElement();
            writer.WriteStartElement("VOUCHERTYPENAME");
            writer.WriteString(vName);
            writer.WriteEndElement();
            writer.WriteStartElement("VOUCHERNUMBER");
            writer.WriteString(currentRow["VOUCHER NO#"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("REFERENCE");
            writer.WriteString(currentRow["REF NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("NARRATION");
            writer.WriteString(currentRow["NARRATION"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ISINVOICE");
            writer.WriteString("Yes");
            writer.WriteEndElement();
            writer.WriteStartElement("PERSISTEDVIEW");
            writer.WriteString("Invoice Voucher View");
            writer.WriteEndElement();
            writer.WriteStartElement("AUTOCOSTLEVEL");
            writer.WriteString(currentRow["COST CENTRE CLASS"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("PLACEOFSUPPLY");
            writer.WriteString(AppInfo.CurrentSelection.Company.StateName);
            writer.WriteEndElement();

            // The CONSIGNEE value fills BASICBUYERNAME, PARTYMAILINGNAME, PARTYLEDGERNAME and
            // BASICBASEPARTYNAME. PARTYNAME takes SUPPLIER NAME instead.
            string buyerName = currentRow["CONSIGNEE"].ToString();
            writer.WriteStartElement("BASICBUYERNAME");
            writer.WriteString(buyerName);
            writer.WriteEndElement();
            writer.WriteStartElement("PARTYMAILINGNAME");
            writer.WriteString(buyerName);
            writer.WriteEndElement();

            // Supplier Date becomes REFERENCEDATE and is formatted the same way as the voucher
            // date.
            var suppDate = DateHelper.FormatDate(currentRow["Supplier Date"].ToString());
            writer.WriteStartElement("REFERENCEDATE");
            writer.WriteString(suppDate);
            writer.WriteEndElement();

            writer.WriteStartElement("GSTREGISTRATIONTYPE");
            writer.WriteString(currentRow["GST REGN TYPE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("PARTYNAME");            
            writer.WriteString(currentRow["SUPPLIER NAME"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("PARTYLEDGERNAME");
            writer.WriteString(buyerName);
            writer.WriteEndElement();
            writer.WriteStartElement("BASICBASEPARTYNAME");
            writer.WriteString(buyerName);
            writer.WriteEndElement();
            writer.WriteStartElement("VATPARTYTRANSRETURNDATE");
            writer.WriteString(DateHelper.FormatDate(currentRow["BUYERS DATE"].ToString()));
            writer.WriteEndElement();

            writer.WriteStartElement("SHIPPINGBILLNO");
            writer.WriteString(currentRow["SHIPPING BILL NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("SHIPPINGBILLDATE");
            // The DATE1 column supplies the shipping bill date.
            writer.WriteString(DateHelper.FormatDate(currentRow["DATE1"].ToString()));
            writer.WriteEndElement();

            writer.WriteStartElement("PORTCODE");
            writer.WriteString(currentRow["PORT CODE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString(currentRow["CREDIT NOTE NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("GSTNATUREOFRETURN");
            writer.WriteString(currentRow["REASON"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString(currentRow["REF NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("VATPARTYTRANSRETURNDATE");
            writer.WriteString(date);
            writer.WriteEndElement();

            // The e-invoice acknowledgement date, number and IRN are copied from their columns as
            // they stand.
            writer.WriteStartElement("IRNACKDATE");
            writer.WriteString(DateHelper.FormatDate(currentRow["ACK DATE"].ToString()));
            writer.WriteEndElement();

            writer.WriteStartElement("IRNACKNO");
            writer.WriteString(currentRow["ACK NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("IRN");
            writer.WriteString(currentRow["IRN"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BILLTOPLACE");
            writer.WriteString(currentRow["BILL TO PLACE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("SHIPTOPLACE");
            writer.WriteString(currentRow["SHIP TO PLACE"].ToString());
            writer.WriteEndElement();

            //write main ledger item entry
            WritePartyLedgerEntry(writer,currentRow);

            // Every row of the voucher is scanned, so a ledger named on several rows yields
            // several entries.
            foreach (DataRow dr in rows)
            {
                // Columns are read in pairs from index 20 up to index 43: i = 20, 22, …, 42 gives
                // 12 pairs, with the ledger name in column i and its amount in column i + 1. The
                // table therefore needs at least 44 columns.
                for (int i = 20; i < 43; i=i+2)
                {
                    var column = dr.Table.Columns[i];
                    var nextColumn = dr.Table.Columns[i + 1];
                    // Only the ledger name has to be filled in. An empty amount still produces an
                    // entry, carrying just the sign prefix.
                    if (!string.IsNullOrEmpty(dr[column.ColumnName].ToString()))
                    {
                        string ledgerName = dr[column.ColumnName].ToString();
                        string amount = dr[nextColumn.ColumnName].ToString();
                        WriteAdditionalLedgerEntry(writer, ledgerName, amount, currentRow);
                    }
                }
            }

            // Writes one stock entry for each row of this SL NO and Party Name, after all ledger
            // entries.
            WriteInventoryEntries(writer, currentRow, vName);

            // WithInventoryHelper receives the header row and writes its element inside the
            // still-open VOUCHER.
            WithInventoryHelper.WriteReceipt(writer,currentRow);

            // Added only when AccountType has been changed from the constructor's default to
            // Purchase_with_inventory_ex.
            if (AccountType == AccountType.Purchase_with_inventory_ex)
            {
                EWayBillHelper.WriteEWayBillEntry(writer,currentRow);
            }

            writer.WriteEndElement(); //end of voucher
            writer.WriteEndElement(); //end of TALLYMESSAGE
        }

        /// <summary>
        /// Passes inverse = true so the party entry is the opposite of the stock and extra ledger
        /// entries. Example: Voucher Select1 "Purchase" with TOTAL 1180 gives ISDEEMEDPOSITIVE YES
        /// and AMOUNT -1180. Any other value, such as "DEBIT NOTE", gives NO and 1180.
        /// </summary>
        private void WritePartyLedgerEntry(XmlWriter writer, DataRow dr)
        {
            writer.WriteStartElement("LEDGERENTRIES.LIST");
            string deemedPositive = GetPositive(dr["Voucher Select1"].ToString(),true);
            // The sign is prefixed as text, so a TOTAL that already carries a minus turns into a
            // double minus here.
            string amount = GetNegative(dr["Voucher Select1"].ToString(),true) + dr["TOTAL"].ToString();
            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(dr["PARTY NAME"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(deemedPositive);
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();

            // A single New Ref bill is created, named by REF NO, for the same signed amount as the
            // ledger entry.
            writer.WriteStartElement("BILLALLOCATIONS.LIST");
            writer.WriteStartElement("NAME");
            writer.WriteString(dr["REF NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BILLTYPE");
            writer.WriteString("New Ref");
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();

            writer.WriteEndElement(); //end of BILLALLOCATIONS.LIST


            writer.WriteEndElement(); //end of LEDGERENTRIES.LIST
        }

       
       

        /// <summary>
        /// Returns the sign prefix for an amount. For exactly "Purchase" or "CREDIT NOTE"
        /// (case-sensitive) it gives "" normally and "-" when inverse; for any other text,
        /// including empty, it gives "-" normally and "" when inverse.
        /// </summary>
        private string GetNegative(string v, bool inverse=false)
        {
            if (v == "Purchase" || v == "CREDIT NOTE")
            {
                if (!inverse)
                    return "";
                return "-";
            }

            if (!inverse)
                return "-";
            return "";

        }

        /// <summary>
        /// Mirrors GetNegative so the flag always matches the sign: YES goes with "-" and NO with
        /// "". "Purchase" or "CREDIT NOTE" gives NO, or YES when inverse; anything else gives YES,
        /// or NO when inverse.
        /// </summary>
        private string GetPositive(string v, bool inverse = false)
        {
            if (v == "Purchase" || v == "CREDIT NOTE")
            {
                if (!inverse)
                    return "NO";
                return "YES";
            }

            if(!inverse)
                return "YES";

            return "NO";
            
        }

        /// <summary>
        /// Writes one non-inventory ledger line with the non-inverse sign, so it always carries the
        /// opposite sign from the party entry.
        /// </summary>
        private void WriteAdditionalLedgerEntry(XmlWriter writer, string ledgerName, string amount, DataRow dr)
        {
            var vName = dr["Voucher Select"].ToString();
            var deemedPositive = GetPositive(dr["Voucher Select1"].ToString());
            var sign = GetNegative(dr["Voucher Select1"].ToString());
            // The sign is prefixed to the text of the amount. Example: for a non-Purchase Voucher
            // Select1, "-50" becomes "--50", and removing "--" leaves "50", so an already negative
            // amount flips to positive.
            amount = sign + amount;
            if (amount.Contains("--"))
                amount = amount.Replace("--", "");
            if (vName == "Purchase" && sign.Contains("-"))
                amount = amount.Replace("--", "");

            writer.WriteStartElement("LEDGERENTRIES.LIST");
            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(ledgerName);
            writer.WriteEndElement();
            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(deemedPositive);
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();
            writer.WriteEndElement(); //end of LEDGERENTRIES.LIST
        }

        /// <summary>
        /// Reselects with the same filter as CreatePurchaseInvVoucher, on the table of the header
        /// row, so it visits the same rows in the same order.
        /// </summary>
        private void WriteInventoryEntries(XmlWriter writer, DataRow currentRow, string vName)
        {
            DataRow[] rows = currentRow.Table.Select("[SL NO]='" + currentRow["SL NO"].ToString().Replace("'", "''") + "' and [Party Name]='" + currentRow["Party Name"].ToString().Replace("'", "''") + "'");
            foreach (DataRow row in rows)
            {
                string ledgerName = row["LEDGER NAME"].ToString();
                // The row's LEDGER NAME becomes the accounting allocation ledger for that stock
                // line.
                WriteInventoryEntry(writer, row, ledgerName, vName);
            }
        }

        /// <summary>
        /// Writes one ALLINVENTORYENTRIES.LIST for a spreadsheet row. The same signed VALUE is used
        /// for the item, its accounting allocation, the optional cost centre and the batch
        /// allocation, so all four agree.
        /// </summary>
        private void WriteInventoryEntry(XmlWriter writer, DataRow currentRow, string ledgerName, string vName)
        {
            writer.WriteStartElement("ALLINVENTORYENTRIES.LIST");
            // All five description lines are written, even when their columns are empty.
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

            var itemName = currentRow["ITEM NAME"].ToString();
            writer.WriteStartElement("STOCKITEMNAME");
            writer.WriteString(itemName);
            writer.WriteEndElement();

            // Non-inverse sign, as for the extra ledgers. Example: Voucher Select1 "Purchase" with
            // VALUE 500 gives ISDEEMEDPOSITIVE NO and AMOUNT 500, balancing the party's -500 side.
            var negSign = GetNegative(currentRow["Voucher Select1"].ToString());
            var deemedPositive = GetPositive(currentRow["Voucher Select1"].ToString());
            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(deemedPositive);
            writer.WriteEndElement();
            writer.WriteStartElement("RATE");
            // RATE and DISC % are copied as text without any arithmetic, so their format must
            // already suit Tally.
            writer.WriteString(currentRow["RATE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("DISCOUNT");
            writer.WriteString(currentRow["DISC %"].ToString());
            writer.WriteEndElement();
            var amount = currentRow["VALUE"].ToString();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(negSign + amount);
            writer.WriteEndElement();
            // The single QTY value is used for both actual and billed quantity, here and again in
            // the batch allocation.
            var qty = currentRow["QTY"].ToString();
            writer.WriteStartElement("ACTUALQTY");
            writer.WriteString(qty);
            writer.WriteEndElement();
            writer.WriteStartElement("BILLEDQTY");
            writer.WriteString(qty);
            writer.WriteEndElement();

            writer.WriteStartElement("ACCOUNTINGALLOCATIONS.LIST");
            
            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(ledgerName);
            writer.WriteEndElement();
            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(deemedPositive);
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(negSign + amount);
            writer.WriteEndElement();

            // The cost centre block is written only when COST CENTRE is filled in. COST CATEGORY
            // goes into CATEGORY and COST CENTRE goes into NAME.
            if (!string.IsNullOrEmpty(currentRow["COST CENTRE"].ToString()))
            {
                writer.WriteStartElement("CATEGORYALLOCATIONS.LIST");
                writer.WriteStartElement("CATEGORY");
                writer.WriteString(currentRow["COST CATEGORY"].ToString());
                writer.WriteEndElement();
                writer.WriteStartElement("ISDEEMEDPOSITIVE");
                writer.WriteString(deemedPositive);
                writer.WriteEndElement();
                writer.WriteStartElement("COSTCENTREALLOCATIONS.LIST");
                writer.WriteStartElement("NAME");
                writer.WriteString(currentRow["COST CENTRE"].ToString());
                writer.WriteEndElement();
                writer.WriteStartElement("AMOUNT");
                writer.WriteString(negSign + amount);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            // Closed only after the optional cost centre block, so CATEGORYALLOCATIONS.LIST stays
            // nested inside the accounting allocation.
            writer.WriteEndElement(); //end of ACCOUNTINGALLOCATIONS.LIST

            writer.WriteStartElement("BATCHALLOCATIONS.LIST");
            // The same godown is written as both source and destination.
            string godownName = currentRow["GODOWN"].ToString();
            writer.WriteStartElement("GODOWNNAME");
            writer.WriteString(godownName);
            writer.WriteEndElement();
            var batchLotNo = currentRow["BATCH LOT NO"].ToString();
            writer.WriteStartElement("BATCHNAME");
            writer.WriteString(batchLotNo);
            writer.WriteEndElement();
            writer.WriteStartElement("DESTINATIONGODOWNNAME");
            writer.WriteString(godownName);
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(negSign + amount);
            writer.WriteEndElement();
            writer.WriteStartElement("ACTUALQTY");
            writer.WriteString(qty);
            writer.WriteEndElement();
            writer.WriteStartElement("BILLEDQTY");
            writer.WriteString(qty);
            writer.WriteEndElement();
            // The column check lets sheets without ORDER DUE DATE still convert, because reading a
            // missing column through the row indexer throws.
            if (currentRow.Table.Columns.Contains("ORDER DUE DATE"))
            {
                writer.WriteStartElement("ORDERDUEDATE");
                writer.WriteString(DateHelper.FormatDate(currentRow["ORDER DUE DATE"].ToString()));
                writer.WriteEndElement();
            }
            
            writer.WriteEndElement(); //end of BATCHALLOCATIONS.LIST


            writer.WriteEndElement(); //end of ALLINVENTORYENTRIES.LIST
        }
    }

    #endregion
}
