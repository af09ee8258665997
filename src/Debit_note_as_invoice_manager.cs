/*
 * Turns a spreadsheet DataTable of debit notes into a Tally import envelope returned as an XML
 * string, with one VOUCHER for each distinct SL No and Party Name pair. ConvertToXml writes the
 * wrapper, and GenerateSingleDataTallyMessage writes each voucher's header from the first row of
 * its group. WritePartyLedgerEntry then writes the party line, and WriteLedgerEntryXML writes one
 * line per filled ledger/amount column pair of every row in the group. The AccountType property
 * decides the signs, the deemed-positive flags and whether REFERENCEDATE is written: each branch
 * tests for Purchase_as_invoice, while the constructor sets Debit_note_as_invoice. All methods
 * share one XmlWriter, so elements must close in the order they were opened.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace ExcelToTally {
    public class Debit_note_as_invoice_manager : AccountWithCount, IAccount {
        /// <summary>
        /// Backing field for AccountType. The methods below read it to choose deemed-positive flags
        /// and amount signs, and to decide whether SUPPLIER DATE is read.
        /// </summary>
        AccountType accountType;

        /// <summary>
        /// The setter is protected, so only this class or a derived one can change the type after
        /// the constructor has set it.
        /// </summary>
        protected AccountType AccountType {
            get { return accountType; }
            set { accountType = value; }
        }

        /// <summary>
        /// Sets AccountType to Debit_note_as_invoice, which skips every Purchase_as_invoice branch
        /// below, and sets ColumnCount to 30, matching the 30 column pairs that the ledger loop
        /// walks.
        /// </summary>
        public Debit_note_as_invoice_manager() {
            DatabaseHelper.CheckForTables();
            DatabaseHelper.InsertUpdate();

            ColumnCount = 30;
            this.AccountType = AccountType.Debit_note_as_invoice;
        }

        /// <summary>
        /// Writes the same envelope layout as the credit note class: REPORTNAME All Masters, the
        /// company tag inside REQUESTDESC, then one TALLYMESSAGE per distinct SL No and Party Name
        /// pair. An empty table yields an empty REQUESTDATA element.
        /// </summary>
        public string ConvertToXml(DataTable table, ExtraInfo info) {
            XmlWriterSettings settings = new XmlWriterSettings();
            // Fragment conformance with no declaration lets the writer emit the bare ENVELOPE root
            // without an XML prolog.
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

                    AccountCommon.AddCompanyTag(writer);

                    writer.WriteEndElement();

                    writer.WriteStartElement("REQUESTDATA");

                    var DataViewOn = new DataView(table);

                    // Distinct rows by SL No and Party Name: for example, three spreadsheet lines
                    // with SL No 7 and the same party become one voucher with all their ledger
                    // lines.
                    var dtab = DataViewOn.ToTable(true, "SL No", "Party Name");

                    foreach (DataRow row in dtab.Rows) {
                        GenerateSingleDataTallyMessage(row, table, writer);
                    }

                    // This and the next three calls close REQUESTDATA, IMPORTDATA, BODY and
                    // ENVELOPE, the four elements still open.
                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    // Close flushes the writer into stringWriter before the string is read below.
                    writer.Close();
                }

                return stringWriter.ToString();
                
            }
        }

        /// <summary>
        /// Writes one TALLYMESSAGE/VOUCHER for the SL NO and Party Name in row. Row comes from the
        /// distinct two-column table, so it is swapped for a full source row first.
        /// </summary>
        private void GenerateSingleDataTallyMessage(DataRow row, DataTable table, XmlWriter writer) {
            // Selects every source row of this voucher. All of them add ledger lines, while only
            // the first supplies header values and the party TOTAL.
            var rows = table.Select(Sales_as_invoice_manager.ColumnFilter(row, "SL NO") + " and " + Sales_as_invoice_manager.ColumnFilter(row, "Party Name"));

            row = rows[0];

            // The same text goes to the VCHTYPE attribute and to VOUCHERTYPENAME.
            var vchType = row["Voucher Select"].ToString();

            // The formatted AUTO DATE is used for both DATE and VATPARTYTRANSRETURNDATE.
            string automatedDate = DateHelper.FormatDate(row["AUTO DATE"].ToString());

            writer.WriteStartElement("TALLYMESSAGE");

            writer.WriteStartElement("VOUCHER");
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteAttributeString("VCHTYPE", vchType);

            ////CONSIGNEE Address
            ////======================
            writer.WriteStartElement("ADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");

            // ADDRESS 1 and ADDRESS 2 fill both the consignee list and the buyer address list, as
            // two entries each even when a cell is blank.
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
            // EFFECTIVEDATE is computed by DataManager from the table and the first row,
            // separately from AUTO DATE.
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
            writer.WriteString(row["REF NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("NARRATION");
            writer.WriteString(row["NARRATION"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ISINVOICE");
            writer.WriteString("Yes");
            writer.WriteEndElement();

            writer.WriteStartElement("PERSISTEDVIEW");
            writer.WriteString("Invoice Voucher View");
            writer.WriteEndElement();

            // SUPPLIER DATE is read only when AccountType is Purchase_as_invoice. Otherwise
            // supplierDate stays empty and REFERENCEDATE is left out, so under
            // Debit_note_as_invoice the SUPPLIER DATE column is never touched.
            var supplierDate = this.AccountType == AccountType.Purchase_as_invoice ? DateHelper.FormatDate(row["SUPPLIER DATE"].ToString()) : string.Empty;

            if (!string.IsNullOrEmpty(supplierDate)) {

                writer.WriteStartElement("REFERENCEDATE");
                writer.WriteString(supplierDate);
                writer.WriteEndElement();
            }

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

            // The table must have a BUYER NAME or a SUPPLIER NAME column, and BUYER NAME wins when
            // both exist. The value is written only to BASICBUYERNAME.
            var accountFieldName = string.Empty;

            //Debit note at purchase will have "Supplier Name" and for sales will have "Buyer Name"
            if (table.Columns.Contains("BUYER NAME")) {
                accountFieldName = "BUYER NAME";
            }else if(table.Columns.Contains("SUPPLIER NAME")) {
                accountFieldName = "SUPPLIER NAME";
            }

            var buyerName = row[accountFieldName].ToString();

            // PARTY NAME fills the three party name elements and the party ledger line, so they
            // always name the same ledger.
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

            ///START DEBIT NOTE DETAILS
            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString(row["REF NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("VATPARTYTRANSRETURNDATE");
            writer.WriteString(automatedDate);
            writer.WriteEndElement();
            ///END DEBIT NOTE DETAILS

            ///WRITE PARTY LEDGER ENTRY
            WritePartyLedgerEntry(writer, row);
            ///END PARTY LEDGER ENTRY

            foreach (DataRow voucherRow in rows) {
                // The party line is already written, so it is always the first ledger entry. Each
                // source row is then scanned from column index 10.
                int voucherColIndex = 10;

                // Thirty name/amount pairs: colIndex 0 reads columns 10 and 11, and colIndex 29
                // reads 68 and 69, so the table needs at least 70 columns or the Columns indexer
                // throws.
                for (int colIndex = 0; colIndex < 30; colIndex++) {
                    var voucherLedgerColumn = voucherRow.Table.Columns[voucherColIndex];
                    var voucherLedgerAmountColumn = voucherRow.Table.Columns[voucherColIndex + 1];

                    // DBNull and blank cells give an empty string from ToString, so pairs with no
                    // ledger name are skipped, and a named ledger with a blank amount is skipped
                    // as well.
                    if (!string.IsNullOrEmpty(voucherRow[voucherLedgerColumn.ColumnName].ToString())) {
                        string ledgerName = voucherRow[voucherLedgerColumn.ColumnName].ToString();
                        string ledgerAmount = voucherRow[voucherLedgerAmountColumn.ColumnName].ToString();

                        if (!string.IsNullOrEmpty(ledgerAmount)) {
                            //Write the ledger entry
                            WriteLedgerEntryXML(writer, ledgerName, ledgerAmount, row);
                        }
                    }
                    // Steps by two on every pass, written or not, so names and amounts stay
                    // paired.
                    voucherColIndex += 2;
                }
            }

            // Closes VOUCHER and then TALLYMESSAGE.
            writer.WriteEndElement();
            writer.WriteEndElement();
        }


        ////Party name entry
        private void WritePartyLedgerEntry(XmlWriter writer, DataRow row) {
            // Opens the party entry that holds the name, the flag, the amount and one bill
            // allocation.
            writer.WriteStartElement("LEDGERENTRIES.LIST");

            var vchType = row["Voucher Select"].ToString();

            // Purchase_as_invoice gives NO with TOTAL as entered. Any other type, including the
            // constructor's Debit_note_as_invoice, gives YES with "-" prefixed to TOTAL, so a
            // TOTAL of 1180 is written as -1180.
            var deemedPositive = this.AccountType == AccountType.Purchase_as_invoice ? "NO" : "YES";

            var amount = this.AccountType == AccountType.Purchase_as_invoice ? row["TOTAL"].ToString() : "-" + row["TOTAL"].ToString();

            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(row["PARTY NAME"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(deemedPositive);
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();

            writer.WriteStartElement("BILLALLOCATIONS.LIST");

            writer.WriteStartElement("NAME");
            // SL NO names the new bill reference, and the bill amount below reuses the same signed
            // amount as the ledger line.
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
        // parameters - Ledger name, Ledger amount, voucher row
        private void WriteLedgerEntryXML(XmlWriter writer, string ledgerName, string ledgerAmount, DataRow row) {
            var sVchType = row["Voucher Select"].ToString();

            // The default is NO with the amount as entered, which is what every ledger gets under
            // Debit_note_as_invoice. For example, with TOTAL 1180, Sales 1000 and Tax 180, the
            // party line is YES -1180 while Sales and Tax are NO 1000 and NO 180.
            var deemedPositive = "NO";

            
            // Only a ledger named exactly RoundOff takes this branch. Its amount is never
            // sign-flipped, and only under Purchase_as_invoice is it flagged YES.
            if (ledgerName == "RoundOff") {
                if (this.AccountType == AccountType.Purchase_as_invoice) {
                    deemedPositive = "YES";
                }
            }else {
                // Under Purchase_as_invoice, any other ledger becomes YES with its sign flipped:
                // "-250" becomes "250", and "250" becomes "-250".
                if (this.AccountType == AccountType.Purchase_as_invoice) {
                    deemedPositive = "YES";

                    ////Invert the sign of the amount
                    if (ledgerAmount.Contains("-")) { //Has negative symbol then remove it
                        ledgerAmount = ledgerAmount.Replace("-", "");
                    } else { //Has positive symbol then make it negative
                        ledgerAmount = "-" + ledgerAmount;
                    }
                }
            }

            // Unlike the party line, these entries carry no bill allocation.
            writer.WriteStartElement("LEDGERENTRIES.LIST");

            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(ledgerName);
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(deemedPositive);
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(ledgerAmount);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
}
