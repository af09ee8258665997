/*
 * Turns a spreadsheet DataTable of credit notes into a Tally import envelope and returns it as an
 * XML string. ConvertToXml writes the fixed ENVELOPE, HEADER and BODY wrapper, then groups the
 * rows by distinct SL No and Party Name. GenerateSingleDataTallyMessage writes one VOUCHER per
 * group and takes the header fields from the first row of that group. It then writes the credited
 * party line through WritePartyLedgerEntry and one debit line for each filled ledger/amount column
 * pair of every row in the group through WriteAllLedgerEntryXML. All methods share one XmlWriter,
 * so every element they open must be closed in order before the caller writes the next one.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace ExcelToTally {
    /// <summary>
    /// Builds the import XML for credit notes entered as invoices. ColumnCount comes from
    /// AccountWithCount; the party is credited and the other ledgers debited.
    /// </summary>
    public class Credit_note_as_invoice_manager : AccountWithCount, IAccount {
        /// <summary>
        /// Runs the DatabaseHelper table check and insert/update before any conversion, and sets
        /// ColumnCount to 30, the same number of ledger name/amount column pairs that the loop in
        /// GenerateSingleDataTallyMessage walks.
        /// </summary>
        public Credit_note_as_invoice_manager() {
            DatabaseHelper.CheckForTables();
            DatabaseHelper.InsertUpdate();

            ColumnCount = 30;
        }

        /// <summary>
        /// Returns the whole envelope as one string. The table must hold SL No, Party Name and
        /// every other named column read below. An empty table still yields the full wrapper, with
        /// an empty REQUESTDATA element.
        /// </summary>
        public string ConvertToXml(DataTable table, ExtraInfo info) {
            XmlWriterSettings settings = new XmlWriterSettings();
            // Fragment conformance with the declaration omitted lets the writer emit the bare
            // ENVELOPE root without an XML prolog; Indent only changes the layout.
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;

            using (StringWriter stringWriter = new StringWriter()) {
                using (XmlWriter writer = XmlWriter.Create(stringWriter, settings))
                  {
                    //Generate the Xml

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

                    // The company element is written inside REQUESTDESC, after REPORTNAME and
                    // before REQUESTDESC is closed on the next line.
                    AccountCommon.AddCompanyTag(writer);

                    writer.WriteEndElement();

                    writer.WriteStartElement("REQUESTDATA");

                    var DataViewOn = new DataView(table);

                    // ToTable with distinct set to true keeps one row per unique SL No and Party
                    // Name pair. For example, three spreadsheet rows that share SL No 5 and the
                    // same party produce a single voucher, and all three contribute ledger lines.
                    var dtab = DataViewOn.ToTable(true, "SL No", "Party Name");

                    foreach (DataRow row in dtab.Rows) {
                        GenerateSingleDataTallyMessage(row, table, writer);
                    }

                    // This and the next three calls close REQUESTDATA, IMPORTDATA, BODY and
                    // ENVELOPE in that order, matching the four elements still open at this point.
                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    // Close flushes everything the writer buffered into stringWriter; the string
                    // is read only after the inner using block has ended.
                    writer.Close();
                }

                return stringWriter.ToString();
                
            }
        }

        /// <summary>
        /// Writes one complete TALLYMESSAGE/VOUCHER for the SL NO and Party Name in row. That row
        /// comes from the distinct two-column table, so it is replaced by a full source row before
        /// any other column is read.
        /// </summary>
        private void GenerateSingleDataTallyMessage(DataRow row, DataTable table, XmlWriter writer) {
            // Selects every source row that belongs to this voucher. Only the first of them
            // supplies header values, while all of them add ledger lines in the loop at the end.
            var rows = table.Select(Sales_as_invoice_manager.ColumnFilter(row, "SL NO") + " and " + Sales_as_invoice_manager.ColumnFilter(row, "Party Name"));

            row = rows[0];

            // Voucher Select feeds both the VCHTYPE attribute and VOUCHERTYPENAME, so the two
            // always carry the same text.
            var vchType = row["Voucher Select"].ToString();

            // This one formatted AUTO DATE value is written both to DATE and to
            // VATPARTYTRANSRETURNDATE.
            string automatedDate = DateHelper.FormatDate(row["AUTO DATE"].ToString());

            writer.WriteStartElement("TALLYMESSAGE");

            writer.WriteStartElement("VOUCHER");
            // A fresh remote id is requested for each voucher written.
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteAttributeString("VCHTYPE", vchType);

            ////CONSIGNEE Address
            ////======================
            writer.WriteStartElement("ADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");

            // ADDRESS 1 and ADDRESS 2 fill both this consignee list and the buyer address list
            // below, always as two entries each, even when a cell is blank.
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(row["ADDRESS 1"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ADDRESS");
            writer.WriteString(row["ADDRESS 2"].ToString());
            writer.WriteEndElement();

            writer.WriteEndElement(); 
            ////======================


            ////BUYER ADDRESS
            ////======================
            writer.WriteStartElement("BASICBUYERADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");

            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(row["ADDRESS 1"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(row["ADDRESS 2"].ToString());
            writer.WriteEndElement();

            writer.WriteEndElement(); 
            ////======================


            writer.WriteStartElement("ISOPTIONAL");
            writer.WriteString("No");
            writer.WriteEndElement();

            writer.WriteStartElement("GUID");
            writer.WriteString("");
            writer.WriteEndElement();

            writer.WriteStartElement("DATE");
            writer.WriteString(automatedDate);
            writer.WriteEndElement();

            writer.WriteStartElement("EFFECTIVEDATE");
            // EFFECTIVEDATE is computed by DataManager from the whole table and this first row,
            // separately from the AUTO DATE used for DATE.
            writer.WriteString(DataManager.GetEffectiveDate(table, row));
            writer.WriteEndElement();

            writer.WriteStartElement("VOUCHERTYPENAME");
            writer.WriteString(vchType);
            writer.WriteEndElement();

            writer.WriteStartElement("AUTOCOSTLEVEL");
            writer.WriteString(row["COST CENTRE CLASS"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("VOUCHERNUMBER");
            writer.WriteString(row["VOUCHER NO#"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("REFERENCE");
            // REF NO is written both here as REFERENCE and later as VATPARTYTRANSRETURNNUMBER.
            writer.WriteString(row["REF NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("NARRATION");
            writer.WriteString(row["NARRATION"].ToString());
            writer.WriteEndElement();

            // ISINVOICE and PERSISTEDVIEW are fixed values, identical for every voucher this class
            // writes.
            writer.WriteStartElement("ISINVOICE");
            writer.WriteString("Yes");
            writer.WriteEndElement();

            writer.WriteStartElement("PERSISTEDVIEW");
            writer.WriteString("Invoice Voucher View");
            writer.WriteEndElement();

            writer.WriteStartElement("PARTYGSTIN");
            writer.WriteString(row["GSTIN"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("GSTREGISTRATIONTYPE");
            writer.WriteString(row["GST REGN TYPE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("COUNTRYOFRESIDENCE");
            writer.WriteString(row["COUNTRY"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("PLACEOFSUPPLY");
            writer.WriteString(row["PLACE OF SUPPLY"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("STATENAME");
            writer.WriteString(row["STATE"].ToString());
            writer.WriteEndElement();

            // The table must have a BUYER NAME or a SUPPLIER NAME column. When both exist, BUYER
            // NAME is chosen, and the chosen value is used only for BASICBUYERNAME.
            var accountFieldName = string.Empty;

            //Purchase Credit note (Debit note) will have "Supplier Name" and for Sales will have "Buyer Name"
            if (table.Columns.Contains("BUYER NAME")) {
                accountFieldName = "BUYER NAME";
            }else if(table.Columns.Contains("SUPPLIER NAME")) {
                accountFieldName = "SUPPLIER NAME";
            }

            var buyerName = row[accountFieldName].ToString();

            // PARTY NAME fills PARTYNAME, PARTYLEDGERNAME, BASICBASEPARTYNAME and the party ledger
            // line, so all four always name the same ledger.
            var partyName = row["PARTY NAME"].ToString();

            writer.WriteStartElement("PARTYNAME");
            writer.WriteString(partyName);
            writer.WriteEndElement();

            writer.WriteStartElement("PARTYLEDGERNAME");
            writer.WriteString(partyName);
            writer.WriteEndElement();

            writer.WriteStartElement("BASICBASEPARTYNAME");
            writer.WriteString(partyName);
            writer.WriteEndElement();

            ///START BUYER DETAILS
            writer.WriteStartElement("BASICBUYERNAME");
            writer.WriteString(buyerName);
            writer.WriteEndElement();
            ///END BUYER DETAILS

            ///START CREDIT NOTE DETAILS
            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString(row["REF NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("VATPARTYTRANSRETURNDATE");
            writer.WriteString(automatedDate);
            writer.WriteEndElement();
            ///END CREDIT NOTE DETAILS

            ///WRITE PARTY LEDGER ENTRY
            WritePartyLedgerEntry(writer, row);
            ///END PARTY LEDGER ENTRY

            foreach (DataRow voucherRow in rows) {
                // The party line has already been written, so it always comes first inside
                // VOUCHER. Each source row of the group is then scanned from column index 10 in
                // name/amount pairs.
                int voucherColIndex = 10;

                // Thirty pairs are read: colIndex 0 reads columns 10 and 11, colIndex 1 reads 12
                // and 13, and colIndex 29 reads 68 and 69. The table therefore needs at least 70
                // columns, otherwise the Columns indexer throws.
                for (int colIndex = 0; colIndex < 30; colIndex++) {
                    var voucherLedgerColumn = voucherRow.Table.Columns[voucherColIndex];
                    var voucherLedgerAmountColumn = voucherRow.Table.Columns[voucherColIndex+1];                   

                    // A blank or DBNull cell gives an empty string from ToString, so a pair with
                    // no ledger name is skipped, and the inner check also skips a named ledger
                    // whose amount is blank.
                    if (!string.IsNullOrEmpty(voucherRow[voucherLedgerColumn.ColumnName].ToString())) {
                        string ledgerName = voucherRow[voucherLedgerColumn.ColumnName].ToString();
                        string ledgerAmount = voucherRow[voucherLedgerAmountColumn.ColumnName].ToString();

                        if (!string.IsNullOrEmpty(ledgerAmount)) {
                            //Write the ledger entry
                            WriteAllLedgerEntryXML(writer, ledgerName, ledgerAmount);
                        }
                    }

                    // Advances by two whether or not the pair was written, which keeps each name
                    // column aligned with its amount column.
                    voucherColIndex += 2;
                }
            }

            // Closes VOUCHER first and then TALLYMESSAGE, the two elements this method opened.
            writer.WriteEndElement();
            writer.WriteEndElement();
        }


        ////Party name entry
        private static void WritePartyLedgerEntry(XmlWriter writer, DataRow row) {
            // The party is credited: not deemed positive, with TOTAL as entered.
            var amount = row["TOTAL"].ToString();

            // The entry and its single bill allocation carry the same TOTAL string, so the bill
            // amount always equals the party ledger amount.
            writer.WriteStartElement("LEDGERENTRIES.LIST");

            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(row["PARTY NAME"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString("NO");
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();

            writer.WriteStartElement("BILLALLOCATIONS.LIST");

            writer.WriteStartElement("NAME");
            // SL NO becomes the name of the new bill reference, tying the bill to the voucher's
            // serial number.
            writer.WriteString(row["SL NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BILLTYPE");
            writer.WriteString("New Ref");
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteEndElement(); //Close ledger entries
        }


        // Purpose- to frame a single ledger entry
        // return type - NONE
        // parameters - Ledger name, Ledger amount
        private static void WriteAllLedgerEntryXML(XmlWriter writer, string lnodeName, string lAmount) {
            // Every other ledger is debited: deemed positive, with its amount negated.
            var deemedPositive = "YES";

            // Unlike the party line, these ledger entries carry no bill allocation.
            writer.WriteStartElement("LEDGERENTRIES.LIST");

            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(lnodeName);
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(deemedPositive);
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            // The amount passes through StringHelper.HanldeAmountWithSign with "-" instead of
            // being written as entered, unlike the party TOTAL.
            writer.WriteString(StringHelper.HanldeAmountWithSign(lAmount, "-"));
            writer.WriteEndElement();

            writer.WriteEndElement(); //Close ledger entries
        }
    }
}
