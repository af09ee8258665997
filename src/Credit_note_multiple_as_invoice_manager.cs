/*
 * Turns a spreadsheet table of credit notes into a Tally import envelope and returns it as an XML
 * string. ConvertToXml writes the fixed header and request description, then groups rows by
 * distinct SL No and Party Name. It hands each group to ProcessEachDataRow, which writes one
 * VOUCHER whose header fields come from the group's first row. Every row in the group can then add
 * up to twenty ledger entries: slot 1 is the party line from Party Name and Total, and slots 2 to
 * 20 come from Ledger n and Amount n, each signed by its Dr# Cr# column. The ExtraInfo passed to
 * ConvertToXml is kept in a field so the ledger writer can decide whether to add bank allocations.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace ExcelToTally
{
    /// <summary>
    /// Credit notes with multiple ledger lines entered as invoice
    /// </summary>
    public class Credit_note_multiple_as_invoice_manager : AccountWithCount, IAccount
    {
        #region Fields

        /// <summary>
        /// Set at the start of each ConvertToXml call and read by WriteLedgerBillAllocation, so
        /// ledger entries can only be written during a ConvertToXml call; before the first call it
        /// is null.
        /// </summary>
        private ExtraInfo extraInfo;

        #endregion

        #region Properties

        /// <summary>
        /// Fixed to the credit-note kind in the constructor; no method in this class branches on
        /// it.
        /// </summary>
        internal AccountType AccountType { get; set; }

        internal bool IsProcessed { get; set; }

        #endregion

        #region Constructors
        public Credit_note_multiple_as_invoice_manager()
        {
            // Upper bound of the slot loop in ProcessEachDataRow: slot 1 is the party line, and
            // slots 2 to 20 map to the Ledger 2/Amount 2 through Ledger 20/Amount 20 column pairs.
            ColumnCount = 20;
            AccountType = AccountType.Credit_note_multiple_as_invoice;

        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the whole envelope in memory and returns it. The table must have SL No and Party
        /// Name columns, or ToTable throws. An empty table still yields a complete ENVELOPE with no
        /// REQUESTDATA.
        /// </summary>
        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            extraInfo = info;
            XmlWriterSettings settings = new XmlWriterSettings();
            // Fragment conformance with no declaration makes the returned string start directly at
            // the ENVELOPE element, with no XML prologue.
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;

            using (var stringWriter = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(stringWriter, settings))
                {

                    // --------------------------------
                    writer.WriteStartElement("ENVELOPE");
                    // ------------- Header -------------
                    writer.WriteStartElement("HEADER");
                    writer.WriteStartElement("TALLYREQUEST");
                    writer.WriteString("Import Data");
                    writer.WriteEndElement(); // tallyrequest end tag
                    writer.WriteEndElement(); // header end tag

                    // -- Start body --
                    writer.WriteStartElement("BODY");
                    writer.WriteStartElement("IMPORTDATA");
                    // ------------- Request Desc ------------
                    writer.WriteStartElement("REQUESTDESC");
                    // ---------------------------------------
                    writer.WriteStartElement("REPORTNAME");
                    writer.WriteString("All Masters");
                    writer.WriteEndElement(); // reportname end tag
                    // Adds the company element inside REQUESTDESC, so it has to run before
                    // REQUESTDESC is closed on the next line.
                    AccountCommon.AddCompanyTag(writer);
                    writer.WriteEndElement(); // request desc end tag

                    DataView view = new DataView(table);
                    // Distinct pairs of SL No and Party Name define the vouchers: rows sharing
                    // both values become one voucher. Two rows with SL No 5 for party A and one
                    // row with SL No 5 for party B give two vouchers.
                    DataTable distinctValues = view.ToTable(true, new string[] { "SL No", "Party Name" });

                    foreach (DataRow dr in distinctValues.Rows)
                    {
                        // REQUESTDATA is opened and closed for every pair, so a pair with an empty
                        // SL No still leaves an empty REQUESTDATA element in the output.
                        writer.WriteStartElement("REQUESTDATA");
                        if (!string.IsNullOrEmpty(dr[0].ToString()))
                        {
                            // dr[0] and dr[1] are SL No and Party Name, in the order given to
                            // ToTable. A null Party Name becomes an empty string here, and the
                            // ISNULL filter in ProcessEachDataRow matches that empty string.
                            ProcessEachDataRow(dr[0].ToString(), dr[1].ToString(), table, writer);
                        }
                        writer.WriteEndElement(); // request data end tag
                    }

                    writer.WriteEndElement();// importdata end tag
                    writer.WriteEndElement();// body end tag
                    // --------------------------------

                    writer.WriteEndElement();// envelope end tag

                    // Closing the writer flushes everything into stringWriter before ToString
                    // reads it below.
                    writer.Close();
                }

                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Writes one voucher for all rows that share a single SL No and Party Name pair. Header
        /// fields come from the first matching row, and ledger entries come from every matching
        /// row.
        /// </summary>
        private void ProcessEachDataRow(string slNo, string partyName, DataTable originalTable, XmlWriter writer)
        {
            // Single quotes are doubled so that a value containing an apostrophe stays inside the
            // filter's string literal. ISNULL turns a null Party Name into an empty string so it
            // matches the value passed in.
            DataRow[] drArr = originalTable.Select("[SL No]='" + slNo.Replace("'", "''") + "' and ISNULL([Party Name], '')='" + partyName.Replace("'", "''") + "'");
            // Only this first row supplies the voucher header fields; the other rows in the group
            // contribute ledger entries only.
            DataRow dr = drArr[0];

            string type = dr["Voucher Select"].ToString();
            // AUTO DATE feeds the DATE element; the reference dates come from other columns
            // further down.
            string Date = DateHelper.FormatDate(dr["AUTO DATE"].ToString());
            string vchNumber = dr["VOUCHER No#"].ToString();
            slNo = dr["VOUCHER No#"].ToString();

            // tally message wrapper

            writer.WriteStartElement("TALLYMESSAGE");
            writer.WriteStartElement("VOUCHER");
            // Each voucher gets a fresh REMOTEID from StringHelper. VCHTYPE carries the same
            // Voucher Select value that is written to VOUCHERTYPENAME.
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteAttributeString("VCHTYPE", type);

            writer.WriteStartElement("STATENAME");
            writer.WriteString(dr["STATE"].ToString());
            writer.WriteEndElement(); // state name end tag

            // BUYER NAME is chosen when both columns exist. If neither exists, the empty column
            // name makes the row lookups below throw an ArgumentException.
            string buyerSupplierColumn = string.Empty;
            if (originalTable.Columns.Contains("BUYER NAME"))
            {
                buyerSupplierColumn = "BUYER NAME";
            }
            else if (originalTable.Columns.Contains("SUPPLIER NAME"))
            {
                buyerSupplierColumn = "SUPPLIER NAME";
            }

            writer.WriteStartElement("BASICBUYERNAME");
            writer.WriteString(dr[buyerSupplierColumn].ToString());
            writer.WriteEndElement(); // basic buyer name end tag

            // for address
            writer.WriteStartElement("ADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");
            // Reads exactly ADDRESS 1 to ADDRESS 4. A missing column among these throws, while an
            // empty cell writes an empty ADDRESS element.
            for (int i = 0; i < 4; i++)
            {
                writer.WriteStartElement("ADDRESS");
                writer.WriteString(dr[$"ADDRESS {i + 1}"].ToString());
                writer.WriteEndElement(); // address end tag
            }
            writer.WriteEndElement(); // address.list end tag

            writer.WriteStartElement("GSTREGISTRATIONTYPE");
            writer.WriteString(dr["GST REGN TYPE"].ToString());
            writer.WriteEndElement(); // gstn registration type end tag

            writer.WriteStartElement("STATENAME");
            writer.WriteString(dr["STATE"].ToString());
            writer.WriteEndElement(); // state name end tag

            writer.WriteStartElement("COUNTRYOFRESIDENCE");
            writer.WriteString(dr["COUNTRY"].ToString());
            writer.WriteEndElement(); // country of residence end tag

            writer.WriteStartElement("PARTYPINCODE");
            writer.WriteString(dr["PINCODE"].ToString());
            writer.WriteEndElement(); // party pincode end tag

            writer.WriteStartElement("PARTYGSTIN");
            writer.WriteString(dr["GSTIN"].ToString());
            writer.WriteEndElement(); // party gstin end tag

            writer.WriteStartElement("PARTYNAME");
            writer.WriteString(dr[buyerSupplierColumn].ToString());
            writer.WriteEndElement(); // party name end tag


            writer.WriteStartElement("PLACEOFSUPPLY");
            writer.WriteString(dr["PLACE OF SUPPLY"].ToString());
            writer.WriteEndElement(); // place of supply end tag

            // basic buyer address list
            writer.WriteStartElement("BASICBUYERADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");
            // Writes the same four address columns again, this time under the buyer address list.
            for (int i = 0; i < 4; i++)
            {
                writer.WriteStartElement("BASICBUYERADDRESS");
                writer.WriteString(dr[$"ADDRESS {i + 1}"].ToString());
                writer.WriteEndElement(); // basicbayeradress end tag
            }
            writer.WriteEndElement(); // basicbuyeradress list end tag
            // ------

            writer.WriteStartElement("DATE");
            writer.WriteString(Date);
            writer.WriteEndElement(); // date end tag

            // Uses Suppliers Date when that column exists and Date otherwise; see
            // getReferenceDate.
            string effectiveDate = getReferenceDate(dr);

            writer.WriteStartElement("REFERENCEDATE");
            writer.WriteString(effectiveDate);
            writer.WriteEndElement(); // reference date end tag

            writer.WriteStartElement("NARRATION");
            writer.WriteString(dr["Narration"].ToString());
            writer.WriteEndElement(); // narration end tag


            writer.WriteStartElement("VOUCHERTYPENAME");
            writer.WriteString(type);
            writer.WriteEndElement(); // vouchertypename end tag

            writer.WriteStartElement("AUTOCOSTLEVEL");
            writer.WriteString(dr["COST CENTRE CLASS"].ToString());
            writer.WriteEndElement(); // autocostlevel end tag

            writer.WriteStartElement("REFERENCE");
            writer.WriteString(dr["REF NO"].ToString());
            writer.WriteEndElement(); // reference end tag

            // The consignee fields reuse the party's own STATE, GSTIN, PINCODE and PLACE OF SUPPLY
            // values.
            writer.WriteStartElement("CONSIGNEESTATENAME");
            writer.WriteString(dr["STATE"].ToString());
            writer.WriteEndElement(); // conssignee state name end tag

            writer.WriteStartElement("CONSIGNEEGSTIN");
            writer.WriteString(dr["GSTIN"].ToString());
            writer.WriteEndElement(); // conssignee gstin end tag

            writer.WriteStartElement("CONSIGNEEPINCODE");
            writer.WriteString(dr["PINCODE"].ToString());
            writer.WriteEndElement(); // conssignee pincode end tag

            writer.WriteStartElement("PLACEOFSUPPLY");
            writer.WriteString(dr["PLACE OF SUPPLY"].ToString());
            writer.WriteEndElement(); // conssignee pos end tag

            writer.WriteStartElement("ISINVOICE");
            writer.WriteString("Yes");
            writer.WriteEndElement(); // isinvoice end tag

            writer.WriteStartElement("PERSISTEDVIEW");
            writer.WriteString("Invoice Voucher View");
            writer.WriteEndElement(); // persisted view end tag

            writer.WriteStartElement("VOUCHERNUMBER");
            writer.WriteString(vchNumber);
            writer.WriteEndElement(); // vouchernumber end tag


            // An empty VATPARTYTRANSRETURNNUMBER is written here; a second one carrying CREDIT
            // NOTE NO follows after PARTYLEDGERNAME.
            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString("");
            writer.WriteEndElement(); // partyvat transactionnumber end tag

            writer.WriteStartElement("PARTYLEDGERNAME");
            // DataRow lookups by name are case-insensitive when there is no exact match, so PARTY
            // NAME reads the Party Name column used for grouping.
            writer.WriteString(dr["PARTY NAME"].ToString());
            writer.WriteEndElement(); // party ledger name end tag

            writer.WriteStartElement("VATPARTYTRANSRETURNDATE");
            // BUYERS DATE is read without a Contains check, so the table must have this column.
            writer.WriteString(DateHelper.FormatDate(dr["BUYERS DATE"].ToString()));
            writer.WriteEndElement(); // date end tag

            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString(dr["CREDIT NOTE NO"].ToString());
            writer.WriteEndElement(); // partyvattransactionnumber end tag

            writer.WriteStartElement("GSTNATUREOFRETURN");
            writer.WriteString(dr["REASON"].ToString());
            writer.WriteEndElement(); // gst nature of return end tag

            writer.WriteStartElement("EFFECTIVEDATE");
            // DataManager derives this value from the table together with the first row.
            writer.WriteString(DataManager.GetEffectiveDate(originalTable, dr));
            writer.WriteEndElement(); // effective date end tag

            // SUPPLIER DATE is also required, because there is no Contains check. It feeds a
            // second REFERENCEDATE after the one taken from getReferenceDate.
            string referenceDate = DateHelper.FormatDate(dr["SUPPLIER DATE"].ToString());
            writer.WriteStartElement("REFERENCEDATE");
            writer.WriteString(referenceDate);
            writer.WriteEndElement(); // refeerence date end tag

            // Every row in the group is tried for slots 1 to ColumnCount. A slot emits an entry
            // only if its columns exist and its amount and ledger cells are non-empty. If a group
            // has two rows and each has a Total, the voucher gets two party entries.
            foreach (DataRow item in drArr)
            {
                for (int i = 1; i <= ColumnCount; i++)
                {
                    // Only slot 1 carries a bill reference, and it is always taken from the first
                    // row dr, not from the row item being written.
                    string refNo = i == 1 ? dr["REF NO"].ToString() : string.Empty;
                    WriteLedgerBillAllocationWithParameter(item, writer, i,refNo);
                }
            }



            writer.WriteEndElement(); // voucher end tag
            writer.WriteEndElement(); // tallymessage end tag
        }

        /// <summary>
        /// Returns the formatted Suppliers Date when the table has that column and the formatted
        /// Date otherwise. A table with neither column throws on the lookup.
        /// </summary>
        private string getReferenceDate(DataRow dr)
        {
            if (dr.Table.Columns.Contains("Suppliers Date"))
            {
                return DateHelper.FormatDate(dr["Suppliers Date"].ToString());
            }
            else
            {
                return DateHelper.FormatDate(dr["Date"].ToString());
            }
        }

        /// <summary>
        /// Maps a slot number to columns and signs the amount: slot 1 reads Party Name and Total,
        /// slot n reads Ledger n and Amount n, and the direction comes from Dr# Cr#n. A missing
        /// column or an empty amount makes the slot write nothing.
        /// </summary>
        private void WriteLedgerBillAllocationWithParameter(DataRow dr, XmlWriter writer, int slNo, string refNo)
        {
            string ledgerColName = string.Empty;
            string amountColName = string.Empty;

            if (slNo == 1)
            {
                ledgerColName = "Party Name";
                amountColName = "Total";
            }
            else
            {
                ledgerColName = "Ledger " + slNo;
                amountColName = "Amount " + slNo;
            }

            //check if the fields present in distinct contents
            //if not found return
            if (!dr.Table.Columns.Contains(ledgerColName))
                return;

            if (!dr.Table.Columns.Contains(amountColName))
                return;

            string amount = dr[amountColName].ToString();

            // if 'total' value is not found/empty then return
            if (String.IsNullOrEmpty(amount))
                return;

            // The caller passes 1 to ColumnCount, so the suffix is the slot number: slot 1 reads
            // Dr# Cr#1 and slot 7 reads Dr# Cr#7.
            string columnNumeral = slNo == 0 ? string.Empty : slNo.ToString();
            string drCrPostfix = "Dr# Cr#" + columnNumeral;

            if (!dr.Table.Columns.Contains(drCrPostfix))
                return;
            string isDeemedPositive = string.Empty;
            // The party line in slot 1 gets ISDEEMEDPOSITIVE NO, and every other ledger line gets
            // YES.
            isDeemedPositive = slNo > 1 ? "YES" : "NO";

            // Only the exact text Cr. leaves the amount as it is; Dr., a blank or any other text
            // adds a leading minus. For example, Total 1000 with Dr# Cr#1 = Dr. gives -1000, while
            // Amount 3 of 250 with Cr. stays 250.
            string isDebit = dr[drCrPostfix].ToString() == "Cr." ? "YES" : "NO";

            if (isDebit == "NO")
            {
                amount = "-" + amount;
            }
            // A blank or null ledger cell skips the slot even when its amount is filled.
            if (dr[ledgerColName] != null && !String.IsNullOrEmpty(Convert.ToString(dr[ledgerColName])))
            {
                WriteLedgerBillAllocation(dr, dr[ledgerColName].ToString(), amount, isDeemedPositive, writer, refNo);
            }
        }

        /// <summary>
        /// Writes one LEDGERENTRIES.LIST. The same signed amount goes into the ledger AMOUNT, the
        /// bill allocation and the bank allocation.
        /// </summary>
        private void WriteLedgerBillAllocation(DataRow dr, string ledgerName, string amount, string isDeemedPositive, XmlWriter writer,string refNumber)
        {
            writer.WriteStartElement("LEDGERENTRIES.LIST");

            writer.WriteStartElement("REMOVEZEROENTRIES");
            writer.WriteString("NO");
            writer.WriteEndElement(); // removezeroentries end tag


            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(isDeemedPositive);
            writer.WriteEndElement(); // isdeemedpositive end tag

            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(ledgerName);
            writer.WriteEndElement(); // ledgername end tag

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement(); // amount end tag

            // Only slot-1 entries receive a non-empty reference, so only they get a bill
            // allocation named after REF NO; an empty REF NO leaves it out.
            if (!string.IsNullOrEmpty(refNumber))
            {
                writer.WriteStartElement("BILLALLOCATIONS.LIST");

                writer.WriteStartElement("NAME");
                writer.WriteString(refNumber);
                writer.WriteEndElement(); // name end tag

                writer.WriteStartElement("AMOUNT");
                writer.WriteString(amount);
                writer.WriteEndElement(); // amount end tag

                writer.WriteEndElement(); // billallocations.list end tag
            }

            // Reads the field set by ConvertToXml; when the flag is on, every ledger entry gets
            // its own bank allocation built from its row.
            if (extraInfo.IsBankAllocationEnabled)
            {
                WriteBankAllocationList(writer, dr, amount);// bankallocations.list end tag
            }


            writer.WriteEndElement(); //leadeger.entries end tag
        }

        /// <summary>
        /// Writes a category allocation holding one cost centre, taken from the row's Cost Category
        /// and Cost Centre columns; isCr is written unchanged into ISDEEMEDPOSITIVE.
        /// </summary>
        private void WriteCostTrackerList(XmlWriter writer, DataRow dr, string amount, string isCr)
        {
            writer.WriteStartElement("CATEGORYALLOCATIONS.LIST");

            writer.WriteStartElement("CATEGORY");
            writer.WriteString(dr["Cost Category"].ToString());
            writer.WriteEndElement(); // category end tag

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(isCr);
            writer.WriteEndElement(); // isdeemedpositive end tag

            writer.WriteStartElement("COSTCENTREALLOCATIONS.LIST");
            writer.WriteStartElement("NAME");
            writer.WriteString(dr["Cost Centre"].ToString());
            writer.WriteEndElement(); // name end tag

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement(); // amount end tag
            writer.WriteEndElement(); // costcentreallocations.list end tag
            writer.WriteEndElement(); // categoryallorcation list end tag
        }

        /// <summary>
        /// All bank details come from the row being written, and each listed column must exist or
        /// the lookup throws. Dates go through DateHelper.FormatDate, and the amount keeps the
        /// ledger entry's sign.
        /// </summary>
        private void WriteBankAllocationList(XmlWriter writer, DataRow dr, string amount)
        {
            writer.WriteStartElement("BANKALLOCATIONS.LIST");
            writer.WriteStartElement("DATE");
            writer.WriteString(DateHelper.FormatDate(dr["DATE"].ToString()));
            writer.WriteEndElement(); // date end tag

            writer.WriteStartElement("INSTRUMENTDATE");
            writer.WriteString(DateHelper.FormatDate(dr["INSTRUMENT DATE"].ToString()));
            writer.WriteEndElement(); // instrument date end tag

            writer.WriteStartElement("BANKPARTYNAME");
            writer.WriteString(dr["BANK PARTY NAME"].ToString());
            writer.WriteEndElement(); // bank party name end tag

            writer.WriteStartElement("PAYMENTFAVOURING");
            writer.WriteString(dr["PAYMENT FAVOURING"].ToString());
            writer.WriteEndElement(); // payment favouring end tag

            writer.WriteStartElement("BANKNAME");
            writer.WriteString(dr["BANK NAME"].ToString());
            writer.WriteEndElement(); // bank name end tag

            writer.WriteStartElement("BANKERSDATE");
            writer.WriteString(DateHelper.FormatDate(dr["BANK DATE"].ToString()));
            writer.WriteEndElement(); // bankers date end tag

            writer.WriteStartElement("ACCOUNTNUMBER");
            writer.WriteString(dr["ACCOUNT NUMBER"].ToString());
            writer.WriteEndElement(); // account number end tag

            writer.WriteStartElement("IFSCODE");
            writer.WriteString(dr["IFSC CODE"].ToString());
            writer.WriteEndElement(); // ifs code end tag

            writer.WriteStartElement("TRANSACTIONTYPE");
            writer.WriteString(dr["TRANSACTION TYPE"].ToString());
            writer.WriteEndElement(); // transaction type end tag

            writer.WriteStartElement("INSTRUMENTNUMBER");
            writer.WriteString(dr["INSTRUMENT NUMBER"].ToString());
            writer.WriteEndElement(); // instrument number end tag

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement(); // amount end tag

            writer.WriteEndElement(); // bankallocations
        }

        #endregion
    }
}
