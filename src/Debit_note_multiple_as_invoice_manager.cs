/*
 * Turns a spreadsheet table of debit notes into a Tally import envelope and returns it as an XML
 * string. ConvertToXml writes the fixed header and groups rows by distinct SL No and Party Name.
 * For each group, ProcessEachDataRow writes one VOUCHER with header fields from its first row and
 * up to twenty ledger entries from every row. WriteLedgerBillAllocationWithParameter chooses each
 * entry's sign and ISDEEMEDPOSITIVE by branching on AccountType, which the constructor sets to the
 * debit-note kind. The ExtraInfo passed to ConvertToXml is held in a field so that each ledger
 * entry can check whether bank allocations are wanted.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace ExcelToTally
{
    /// <summary>
    /// Debit notes with multiple ledger lines entered as invoice
    /// </summary>
    public class Debit_note_multiple_as_invoice_manager : AccountWithCount, IAccount
    {
        #region Fields

        /// <summary>
        /// Assigned at the start of every ConvertToXml call and read while ledger entries are
        /// written; it stays null until the first call.
        /// </summary>
        private ExtraInfo extraInfo;

        #endregion

        #region Properties

        /// <summary>
        /// Set to the debit-note kind in the constructor and read by
        /// WriteLedgerBillAllocationWithParameter to choose the sign rules, so a different value
        /// changes every amount's sign.
        /// </summary>
        internal AccountType AccountType { get; set; }

        internal bool IsProcessed { get; set; }

        #endregion

        #region Constructors
        public Debit_note_multiple_as_invoice_manager()
        {
            AccountType = AccountType.Debit_note_multiple_as_invoice;
            // Slot limit for ProcessEachDataRow: slot 1 is Party Name/Total, and slots 2 to 20 are
            // the Ledger n/Amount n column pairs.
            ColumnCount = 20;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the full envelope in memory. SL No and Party Name columns must exist, or ToTable
        /// throws. An empty table still returns a closed ENVELOPE with no REQUESTDATA.
        /// </summary>
        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            extraInfo = info;
            XmlWriterSettings settings = new XmlWriterSettings();
            // Fragment conformance with no declaration makes the returned text begin directly at
            // ENVELOPE.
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
                    // The company element has to be written before REQUESTDESC is closed on the
                    // next line.
                    AccountCommon.AddCompanyTag(writer);
                    writer.WriteEndElement(); // request desc end tag

                    DataView view = new DataView(table);
                    // One voucher per distinct SL No and Party Name pair: rows repeating both
                    // values merge into one voucher, and the same SL No with two parties becomes
                    // two vouchers.
                    DataTable distinctValues = view.ToTable(true, new string[] { "SL No", "Party Name" });

                    foreach (DataRow dr in distinctValues.Rows)
                    {
                        // REQUESTDATA is written for every pair, so a pair with an empty SL No
                        // leaves an empty element.
                        writer.WriteStartElement("REQUESTDATA");
                        if (!string.IsNullOrEmpty(dr[0].ToString()))
                        {
                            // Index 0 and 1 follow the column order given to ToTable; a null Party
                            // Name reaches here as an empty string.
                            ProcessEachDataRow(dr[0].ToString(), dr[1].ToString(), table, writer);
                        }
                        writer.WriteEndElement(); // request data end tag
                    }

                    writer.WriteEndElement();// importdata end tag
                    writer.WriteEndElement();// body end tag
                    // --------------------------------

                    writer.WriteEndElement();// envelope end tag

                    // Closing flushes the writer so stringWriter holds the complete text when it
                    // is read.
                    writer.Close();
                }

                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Writes the voucher for one SL No and Party Name group: header fields from its first row,
        /// ledger entries from all of its rows.
        /// </summary>
        private void ProcessEachDataRow(string slNo, string partyName, DataTable originalTable, XmlWriter writer)
        {
            // Apostrophes are doubled to keep them inside the filter literal, and ISNULL lets a
            // null Party Name match the empty string passed in.
            DataRow[] drArr = originalTable.Select("[SL No]='" + slNo.Replace("'", "''") + "' and ISNULL([Party Name], '')='" + partyName.Replace("'", "''") + "'");
            // The header fields below come from this row alone; the other rows in the group are
            // used only for ledger entries.
            DataRow dr = drArr[0];

            string type = dr["Voucher Select"].ToString();
            // AUTO DATE feeds DATE; the reference dates use other columns.
            string Date = DateHelper.FormatDate(dr["AUTO DATE"].ToString());
            string vchNumber = dr["VOUCHER No#"].ToString();
            slNo = dr["VOUCHER No#"].ToString();
            // tally message wrapper

            writer.WriteStartElement("TALLYMESSAGE");
            writer.WriteStartElement("VOUCHER");
            // REMOTEID is generated fresh for each voucher, and VCHTYPE repeats the Voucher Select
            // value.
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteAttributeString("VCHTYPE", type);

            writer.WriteStartElement("STATENAME");
            writer.WriteString(dr["STATE"].ToString());
            writer.WriteEndElement(); // state name end tag

            // BUYER NAME is preferred over SUPPLIER NAME. With neither column, the empty name
            // makes the lookups below throw an ArgumentException.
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
            // Reads exactly ADDRESS 1 to ADDRESS 4; a missing column throws, and an empty cell
            // gives an empty element.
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
            // Writes the same four address columns again under the buyer address list.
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

            // The value is taken from Suppliers Date if the table has it, otherwise from Date.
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

            // The consignee block has to sit here, between REFERENCE and ISINVOICE, so the element
            // order matches the header sequence.
            WriteConsigneeInfo(writer, dr);

            writer.WriteStartElement("ISINVOICE");
            writer.WriteString("Yes");
            writer.WriteEndElement(); // isinvoice end tag

            writer.WriteStartElement("PERSISTEDVIEW");
            writer.WriteString("Invoice Voucher View");
            writer.WriteEndElement(); // persisted view end tag

            writer.WriteStartElement("VOUCHERNUMBER");
            writer.WriteString(vchNumber);
            writer.WriteEndElement(); // vouchernumber end tag


            // An empty VATPARTYTRANSRETURNNUMBER is written here; DEBIT NOTE NO fills a second one
            // further down.
            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString("");
            writer.WriteEndElement(); // partyvat transactionnumber end tag

            writer.WriteStartElement("PARTYLEDGERNAME");
            // PARTY NAME resolves to the Party Name column because DataRow name lookups are
            // case-insensitive when there is no exact match.
            writer.WriteString(dr["PARTY NAME"].ToString());
            writer.WriteEndElement(); // party ledger name end tag

            writer.WriteStartElement("VATPARTYTRANSRETURNDATE");
            // SUPPLIERS DATE and DEBIT NOTE NO are read without Contains checks, so both columns
            // must exist.
            writer.WriteString(DateHelper.FormatDate(dr["SUPPLIERS DATE"].ToString()));
            writer.WriteEndElement(); // date end tag

            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString(dr["DEBIT NOTE NO"].ToString());
            writer.WriteEndElement(); // partyvattransactionnumber end tag

            writer.WriteStartElement("GSTNATUREOFRETURN");
            writer.WriteString(dr["REASON"].ToString());
            writer.WriteEndElement(); // gst nature of return end tag

            writer.WriteStartElement("EFFECTIVEDATE");
            // DataManager derives the effective date from the table and the first row.
            writer.WriteString(DataManager.GetEffectiveDate(originalTable, dr));
            writer.WriteEndElement(); // effective date end tag

            // BUYER DATE is preferred over SUPPLIER DATE. With neither column, the empty name
            // makes the lookup below throw.
            string reFormatDate = string.Empty;
            if (originalTable.Columns.Contains("BUYER DATE"))
            {
                reFormatDate = "BUYER DATE";
            }
            else if (originalTable.Columns.Contains("SUPPLIER DATE"))
            {
                reFormatDate = "SUPPLIER DATE";
            }

            string referenceDate = DateHelper.FormatDate(dr[reFormatDate].ToString());
            writer.WriteStartElement("REFERENCEDATE");
            writer.WriteString(referenceDate);
            writer.WriteEndElement(); // refeerence date end tag

            // Each row of the group is tried for slots 1 to ColumnCount; slots with missing
            // columns or empty cells are skipped inside the callee.
            foreach (DataRow item in drArr)
            {
                for (int i = 1; i <= ColumnCount; i++)
                {
                    // The bill reference goes only to slot 1 and is always read from the first row
                    // dr, even while later rows are written.
                    string refNo = i == 1 ? dr["REF NO"].ToString() : string.Empty;
                    WriteLedgerBillAllocationWithParameter(item, writer, i,refNo);
                }
            }



            writer.WriteEndElement(); // voucher end tag
            writer.WriteEndElement(); // tallymessage end tag
        }

        /// <summary>
        /// Writes the consignee block; state, GSTIN, pincode and place of supply come from the
        /// row.
        /// </summary>
        private static void WriteConsigneeInfo(XmlWriter writer, DataRow dr)
        {
            // These consignee values reuse the party's own STATE, GSTIN, PINCODE and PLACE OF
            // SUPPLY columns.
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
        }

        /// <summary>
        /// Prefers Suppliers Date and falls back to Date; a table with neither column throws on the
        /// lookup.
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
        /// Resolves a slot to its ledger, amount and direction columns, then signs the amount
        /// according to AccountType. Slot 1 uses Party Name and Total, and slot n uses Ledger n,
        /// Amount n and Dr# Cr#n. Any missing column or an empty amount ends the call with nothing
        /// written.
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

            // The caller passes 1 to ColumnCount, so the suffix is simply the slot number, for
            // example Dr# Cr#3 for slot 3.
            string columnNumeral = slNo == 0 ? string.Empty : slNo.ToString();
            string drCrPostfix = "Dr# Cr#" + columnNumeral;

            if (!dr.Table.Columns.Contains(drCrPostfix))
                return;
            string isDeemedPositive = string.Empty;
            // Because the constructor sets Debit_note_multiple_as_invoice, the sales and
            // debit-note branch below is the one taken; the other two branches apply only when
            // AccountType holds another value.
            if (this.AccountType == AccountType.Multiple_purchase_as_invoice || this.AccountType == AccountType.Credit_note_multiple_as_invoice)
            {
                // Under the purchase and credit-note rule, slot 1 gets NO and other slots get YES,
                // and only an exact Cr. keeps the amount unsigned.
                isDeemedPositive = slNo > 1 ? "YES" : "NO";

                string isDebitPurchase = dr[drCrPostfix].ToString() == "Cr." ? "YES" : "NO";
                if (isDebitPurchase == "NO")
                {
                    amount = "-" + amount;
                }
            }
            else if (this.AccountType == AccountType.Multiple_sales_as_invoice || this.AccountType == AccountType.Debit_note_multiple_as_invoice)
            {
                // Under the sales and debit-note rule, slot 1 gets ISDEEMEDPOSITIVE YES and every
                // other slot gets NO.
                isDeemedPositive = slNo > 1 ? "NO" : "YES";

                // Only an exact Dr. negates the amount; Cr., a blank or other text leave it
                // positive. For example, Total 1000 with Dr# Cr#1 = Dr. gives -1000, while Amount
                // 2 of 400 with Cr. stays 400.
                string isDebitSales = dr[drCrPostfix].ToString() == "Dr." ? "NO" : "YES";

                if (isDebitSales == "NO")
                {
                    amount = "-" + amount;
                }
            }
            else
            {
                // Fallback rule: ISDEEMEDPOSITIVE follows the direction directly, and a Dr. line
                // is negated, so 300 with Dr. becomes YES and -300.
                string isDebit = dr[drCrPostfix].ToString() == "Dr." ? "YES" : "NO";
                isDeemedPositive = isDebit;
                if (isDeemedPositive == "YES")
                {
                    amount = "-" + amount;
                }
            }
            // A null or blank ledger cell drops the slot even when an amount is present.
            if (dr[ledgerColName] != null && !String.IsNullOrEmpty(Convert.ToString(dr[ledgerColName])))
            {
                WriteLedgerBillAllocation(dr, dr[ledgerColName].ToString(), amount, isDeemedPositive, writer, refNo);
            }
        }

        /// <summary>
        /// Writes one ledger entry; the signed amount is reused unchanged for the bill and bank
        /// allocations.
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

            // Only slot 1 receives a reference, so only the party line can get a bill allocation;
            // an empty REF NO omits it.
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

            // Uses the ExtraInfo stored by ConvertToXml; when enabled, each ledger entry gets a
            // bank allocation built from its own row.
            if (extraInfo.IsBankAllocationEnabled)
            {
                WriteBankAllocationList(writer, dr, amount);// bankallocations.list end tag
            }


            writer.WriteEndElement(); //leadeger.entries end tag
        }

        /// <summary>
        /// Every bank column listed must exist on the row or the lookup throws. Dates go through
        /// DateHelper.FormatDate, and the amount carries the ledger entry's sign.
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
