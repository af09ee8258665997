/*
 * Turns a DataTable of sales rows into a Tally import XML envelope, with one voucher for each
 * distinct pair of SL No and Party Name. ConvertToXml writes the ENVELOPE, HEADER and BODY
 * skeleton and calls WriteVoucher once per group. WriteVoucher takes the header fields from the
 * group's first row, then passes every row of the group through WriteLedgerEntry once per numbered
 * column set. WriteLedgerEntry picks the columns and signs the amount, and WriteLedgerEntries
 * writes each LEDGERENTRIES.LIST with optional bill and bank allocations. The ExtraInfo given to
 * ConvertToXml is stored in a field and read by the private writers, so they depend on
 * ConvertToXml having stored it first.
 */
using ExcelToTally;

using System;


using System.Data;

using System.IO;

using System.Linq;




using System.Xml;

namespace ExcelToTally

{
    /// <summary>
    /// Builds invoice-style vouchers in which each source row can carry up to ColumnCount ledger
    /// lines, spread over numbered Ledger/Amount/Dr Cr column sets.
    /// </summary>
    public class Multiple_sales_as_invoice_manager: AccountWithCount, IAccount
    {
        /// <summary>
        /// Set at the start of every ConvertToXml call; WriteLedgerEntries reads it to decide
        /// whether bank allocations are written, so it holds the options of the most recent
        /// conversion.
        /// </summary>
        ExtraInfo ei;
        /// <summary>
        /// ColumnCount bounds the loop in WriteVoucher: suffixes 1 to 20 are tried for each row,
        /// and suffixes whose columns are absent are skipped.
        /// </summary>
        public Multiple_sales_as_invoice_manager()
        {
            // To ensure you have only 20 columns.
            ColumnCount = 20;
        }
        #region IAccount Members


        /// <summary>
        /// Convert the Datatable to XML.
        /// </summary>
        /// <param name="table">Validate datatable</param>
        /// <returns>xml string</returns>
        public string ConvertToXml(DataTable table,ExtraInfo info)

        {

            // All set Configuration in info.
            ei = info;
            //To Set XML file setting, This one is expected format of the tally

            var settings = new XmlWriterSettings();

            // Fragment conformance lets the writer produce output without enforcing document-level
            // rules, and the declaration is left out so the output starts directly at ENVELOPE.
            settings.ConformanceLevel = ConformanceLevel.Fragment;

            settings.OmitXmlDeclaration = true;

            settings.Indent = true;


            // The StringWriter gathers all output, and its text becomes the return value once the
            // XmlWriter has been closed.
            using (var sw = new StringWriter())

            {


                // Write the Tally XML file using xmlwriter

                using (var writer = XmlWriter.Create(sw, settings))

                {

                    //Start Envelope

                    writer.WriteStartElement("ENVELOPE");


                    //Start Header

                    writer.WriteStartElement("HEADER");

                    // The header holds only the request kind; the vouchers themselves go inside
                    // BODY/IMPORTDATA.
                    writer.WriteStartElement("TALLYREQUEST");

                    writer.WriteString("Import Data");

                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    //End Header


                    //Start Body

                    writer.WriteStartElement("BODY");


                    //Start Import_Data

                    writer.WriteStartElement("IMPORTDATA");

                    //Start Request Description
                    writer.WriteStartElement("REQUESTDESC");

                    writer.WriteStartElement("REPORTNAME");

                    writer.WriteString("All Masters");

                    writer.WriteEndElement();

                    // The company tag is written inside REQUESTDESC, after REPORTNAME and before
                    // the closing of REQUESTDESC, so the call must stay between these two lines.
                    AccountCommon.AddCompanyTag(writer);

                    writer.WriteEndElement();
                    //End Request Description

                    DataView view = new DataView(table);

                    // ToTable(true, ...) keeps one row per distinct (SL No, Party Name) pair, in
                    // the order each pair first appears; a serial shared by two party names
                    // therefore yields two vouchers.
                    foreach (DataRow row in view.ToTable(true,"SL No", "Party Name").Rows)
                    {
                        //Start Request Data
                        writer.WriteStartElement("REQUESTDATA");

                        //if there is a Serial no grouping.
                        string serialNo = row[0].ToString();
                        // A REQUESTDATA element is still written for a pair with an empty serial,
                        // but it stays empty because no voucher is written into it.
                        if (!string.IsNullOrEmpty(serialNo))
                        {
                           
                            WriteVoucher(serialNo, row[1].ToString(), table, writer);
                        }


                        writer.WriteEndElement(); //End Request Data
                    }


                    //End Import Data
                    writer.WriteEndElement();


                    //End Body
                    writer.WriteEndElement();

                    //End Envelope
                    writer.WriteEndElement();


                    // Closing flushes all buffered output into sw before its text is read below.
                    writer.Close();
                }
                return sw.ToString();

            }
        }
        /// <summary>
        /// Every row in the group shares one voucher; the first matching row supplies all header
        /// values, and each row adds ledger entries.
        /// </summary>
        private void WriteVoucher(string serialNumber,string partyName,DataTable table,XmlWriter writer)
        {
            // Single quotes are doubled so that names such as O'Neil stay inside the filter
            // literal. For example, serial A'1 gives [SL No]='A''1'. ISNULL maps a null Party Name
            // to an empty string, so it matches the empty string that the distinct view yields for
            // null.
            var rows = table.Select("[SL No]='" + serialNumber.Replace("'", "''") + "' and ISNULL([Party Name], '')='"+partyName.Replace("'", "''")+"'");
            // The group comes from a distinct pair taken from this same table, so at least one row
            // matches.
            var dr = rows[0];
            string vchType = dr["Voucher Select"].ToString();
            string dt = DateHelper.FormatDate(dr["AUTO DATE"].ToString());
            // From here on the voucher number comes from the VOUCHER No# column, not from the SL
            // No used for grouping.
            serialNumber = dr["VOUCHER No#"].ToString();
            //Start Tally Message
            writer.WriteStartElement("TALLYMESSAGE");
            //Start Voucher
            writer.WriteStartElement("VOUCHER");
            // Each voucher gets its own REMOTEID from StringHelper, and its VCHTYPE is taken from
            // the row's Voucher Select value.
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteAttributeString("VCHTYPE", vchType);


            // State Name
            writer.WriteStartElement("STATENAME");
            writer.WriteString(dr["STATE"].ToString());
            writer.WriteEndElement();



            // The party column is BUYER NAME when the table has it, and otherwise SUPPLIER NAME;
            // its value fills both BASICBUYERNAME and PARTYNAME.
            string PARTY_COLUMN = string.Empty;
            if (table.Columns.Contains("BUYER NAME"))
            {
                PARTY_COLUMN = "BUYER NAME";
            }
            else if (table.Columns.Contains("SUPPLIER NAME"))
            {
                PARTY_COLUMN = "SUPPLIER NAME";
            }
            //Party Name
            writer.WriteStartElement("BASICBUYERNAME");
            writer.WriteString(dr[PARTY_COLUMN].ToString());
            writer.WriteEndElement();

            //Address
            writer.WriteStartElement("ADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");

            // The four address columns always produce four ADDRESS elements, in order, even when
            // some of them are empty.
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(dr["ADDRESS 1"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ADDRESS");
            writer.WriteString(dr["ADDRESS 2"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ADDRESS");
            writer.WriteString(dr["ADDRESS 3"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ADDRESS");
            writer.WriteString(dr["ADDRESS 4"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement(); // End Address



            writer.WriteStartElement("GSTREGISTRATIONTYPE");
            writer.WriteString(dr["GST REGN TYPE"].ToString());
            writer.WriteEndElement();

            //CUSTOMER STATE
            writer.WriteStartElement("STATENAME");
            writer.WriteString(dr["STATE"].ToString());
            writer.WriteEndElement();

            // Country
            writer.WriteStartElement("COUNTRYOFRESIDENCE");
            writer.WriteString(dr["COUNTRY"].ToString());
            writer.WriteEndElement();

            //PIN CODE
            writer.WriteStartElement("PARTYPINCODE");
            writer.WriteString(dr["PINCODE"].ToString());
            writer.WriteEndElement();

            //GSTIN
            writer.WriteStartElement("PARTYGSTIN");
            writer.WriteString(dr["GSTIN"].ToString());
            writer.WriteEndElement();


            //Customer Name 
            writer.WriteStartElement("PARTYNAME");
            writer.WriteString(dr[PARTY_COLUMN].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("PLACEOFSUPPLY");
            writer.WriteString(dr["PLACE OF SUPPLY"].ToString());
            writer.WriteEndElement();

            //Address
            writer.WriteStartElement("BASICBUYERADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");

            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(dr["ADDRESS 1"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(dr["ADDRESS 2"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(dr["ADDRESS 3"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(dr["ADDRESS 4"].ToString());
            writer.WriteEndElement();

            writer.WriteEndElement(); // End Address



            //Date

            writer.WriteStartElement("DATE");
            writer.WriteString(dt);
            writer.WriteEndElement();


            //EFFECTIVE DATE
            var effectiveDate = GetInvoiceReferenceDate(dr);





            // The first REFERENCEDATE uses GetInvoiceReferenceDate, which prefers Suppliers Date
            // over Date; another REFERENCEDATE, taken from the BUYER or SUPPLIER DATE column, is
            // written further down.
            writer.WriteStartElement("REFERENCEDATE");

            writer.WriteString(effectiveDate);
            writer.WriteEndElement();

            //NARRATION
            writer.WriteStartElement("NARRATION");
            writer.WriteString(dr["Narration"].ToString());
            writer.WriteEndElement();

            // Voucher Type Name
            writer.WriteStartElement("VOUCHERTYPENAME");
            writer.WriteString(vchType);
            writer.WriteEndElement();

            // Cost Center Name

            writer.WriteStartElement("AUTOCOSTLEVEL");
            writer.WriteString(dr["COST CENTRE CLASS"].ToString()); // On Our notice, Always its class.
            writer.WriteEndElement();

            // Reference Number
            writer.WriteStartElement("REFERENCE");
            writer.WriteString(dr["REF NO"].ToString());
            writer.WriteEndElement();

            // The consignee fields and a second PLACEOFSUPPLY are written at this point, between
            // REFERENCE and ISINVOICE.
            WriteTaxInformation(writer, dr);

            writer.WriteStartElement("ISINVOICE");
            writer.WriteString("Yes");
            writer.WriteEndElement();


            // Invoice Voucher View is the view, when  we create a voucher in our Tally.
            writer.WriteStartElement("PERSISTEDVIEW");
            writer.WriteString("Invoice Voucher View");
            writer.WriteEndElement();

            // serialNumber was replaced by the VOUCHER No# value above, so that value is what is
            // written here.
            writer.WriteStartElement("VOUCHERNUMBER");
            writer.WriteString(serialNumber);
            writer.WriteEndElement();

            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString("");
            writer.WriteEndElement();

            writer.WriteStartElement("PARTYLEDGERNAME");
            // DataTable column lookups ignore case when no two columns differ only by case, so
            // PARTY NAME reads the same column used for grouping as Party Name.
            writer.WriteString(dr["PARTY NAME"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("VATPARTYTRANSRETURNDATE");
            writer.WriteString(DateHelper.FormatDate(dr["SUPPLIERS DATE"].ToString()));
            writer.WriteEndElement();

            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString(dr["DEBIT NOTE NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("GSTNATUREOFRETURN");
            writer.WriteString(dr["REASON"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("EFFECTIVEDATE");
            // DataManager works out the effective date from the table and the first row.
            writer.WriteString(DataManager.GetEffectiveDate(table, dr));
            writer.WriteEndElement();
            //Reference Date   
            string REFER_DATE = string.Empty;
            // The second reference date is taken from BUYER DATE, or from SUPPLIER DATE if only
            // that column exists.
            if (table.Columns.Contains("BUYER DATE"))
            {
                REFER_DATE = "BUYER DATE";
            }
            else if (table.Columns.Contains("SUPPLIER DATE"))
            {
                REFER_DATE = "SUPPLIER DATE";
            }
            string refDt = DateHelper.FormatDate(dr[REFER_DATE].ToString());
            writer.WriteStartElement("REFERENCEDATE");
            writer.WriteString(refDt);
            writer.WriteEndElement();

            //Entries
            foreach (DataRow row in rows)
            {

                // Every row in the group is tried for suffixes 1 to ColumnCount, so a group of 3
                // rows leads to up to 60 WriteLedgerEntry calls.
                for (int i = 1; i <= ColumnCount; i++)
                {
                    // The first row's REF NO is passed only for suffix 1, so only the party line
                    // of each row gets a bill allocation, and that allocation always uses the
                    // first row's reference.
                    string REF_NO = (i == 1) ? dr["REF NO"].ToString() : string.Empty;
                    WriteLedgerEntry(row, writer, i, REF_NO);
                }

            }
            writer.WriteEndElement();//End Voucher


            writer.WriteEndElement();//End Tally Message
        }
        /// <summary>
        /// CONSIGNEESTATENAME - Required for Invoice. It can be empty value.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="dr"></param>
        private static void WriteTaxInformation(XmlWriter writer, DataRow dr)
        {
            #region TAX INFORMATION

            //START - Handling tax.
           
            writer.WriteStartElement("CONSIGNEESTATENAME");
            // The consignee state is the PLACE OF SUPPLY value, not the STATE column.
            writer.WriteString(dr["PLACE OF SUPPLY"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("CONSIGNEEGSTIN");
            writer.WriteString(dr["GSTIN"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("CONSIGNEEPINCODE");
            writer.WriteString(dr["PINCODE"].ToString());
            writer.WriteEndElement();


            writer.WriteStartElement("PLACEOFSUPPLY");
            writer.WriteString(dr["PLACE OF SUPPLY"].ToString());
            writer.WriteEndElement();

            #endregion
        }
        /// <summary>
        /// Uses the Suppliers Date column when the table has it, and otherwise the Date column;
        /// both values are formatted by DateHelper.
        /// </summary>
        private string GetInvoiceReferenceDate(DataRow dr)
        {
            if (dr.Table.Columns.Contains("Suppliers Date"))
            {
                return DateHelper.FormatDate(dr["Suppliers Date"].ToString());
            }
            return DateHelper.FormatDate(dr["Date"].ToString());
        }
        /// <summary>
        /// Maps a suffix to its columns: suffix 1 reads Party Name, Total and Dr# Cr#1, while
        /// suffix n reads Ledger n, Amount n and Dr# Cr#n. If any of these columns is missing, or
        /// the amount is empty, nothing is written.
        /// </summary>
        private void WriteLedgerEntry(DataRow dr, XmlWriter writer, int columnSuffix, string refNo)
        {
            string PARTY_NAME = columnSuffix == 1 ? "Party Name" : "Ledger " + columnSuffix;
            string TOTAL_COLUMN = columnSuffix == 1 ? "Total" : "Amount " + columnSuffix;

            if (!dr.Table.Columns.Contains(PARTY_NAME))
                return;

            if (!dr.Table.Columns.Contains(TOTAL_COLUMN))
                return;

            string total = dr[TOTAL_COLUMN].ToString();
            if (string.IsNullOrEmpty(total))
                return;

            // The loop in WriteVoucher starts at 1, so the suffix is always added here; for
            // example suffix 3 gives the column Dr# Cr#3.
            string columnSuffixValue = columnSuffix == 0 ? string.Empty : columnSuffix.ToString();
            string DRCR_COLUMN = "Dr#" + " " + "Cr#" + columnSuffixValue;

            if (!dr.Table.Columns.Contains(DRCR_COLUMN))
                return;

            // Only the first column set, which is the party line, is flagged as deemed positive;
            // every ledger from suffix 2 upward is flagged NO.
            string IS_DEEMED_POSITIVE = columnSuffix > 1 ? "NO" : "YES";

            // A value of exactly Dr. marks a debit line, whose amount is negated by adding a
            // leading minus sign. For example, Amount 2 = 500 with Dr# Cr#2 = Dr. gives -500,
            // while any other value keeps 500.
            var IS_PARTY_LEDGER = dr[DRCR_COLUMN].ToString() == "Dr." ? "NO" : "YES";

            if (IS_PARTY_LEDGER == "NO")
            {
                total = "-" + total;
            }

            // A column set with an amount but a blank ledger name adds no entry.
            if (dr[PARTY_NAME] != null && !string.IsNullOrEmpty(Convert.ToString(dr[PARTY_NAME])))
            {
                WriteLedgerEntries(dr, dr[PARTY_NAME].ToString(), total, IS_DEEMED_POSITIVE, writer, refNo);
            }
        }
        /// <summary>
        /// Writes a single LEDGERENTRIES.LIST; the signed amount is repeated in the bill allocation
        /// and the bank allocation when these are present.
        /// </summary>
        private void WriteLedgerEntries(DataRow dr, string partyName, string amount, string isDeemedPositive, XmlWriter writer, string refNo)
        {
            writer.WriteStartElement("LEDGERENTRIES.LIST");


            writer.WriteStartElement("REMOVEZEROENTRIES");
            writer.WriteString("NO");
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(isDeemedPositive);
            writer.WriteEndElement();



            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(partyName);
            writer.WriteEndElement();


            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();

            // The bill allocation is written only when WriteVoucher passed a reference, which
            // happens for suffix 1 alone. Its name is the REF NO value, and its amount equals the
            // ledger amount.
            if (!string.IsNullOrEmpty(refNo))
            {
                writer.WriteStartElement("BILLALLOCATIONS.LIST");
                writer.WriteStartElement("NAME");
                writer.WriteString(refNo);
                writer.WriteEndElement();


                writer.WriteStartElement("AMOUNT");
                writer.WriteString(amount);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            // ei must already hold the current ExtraInfo here, so this method can only run inside
            // a ConvertToXml call.
            if (ei.IsBankAllocationEnabled)
            {
                WriteBankAllocation(writer, dr, amount);
            }

            writer.WriteEndElement();
        }
        /// <summary>
        /// Reads the bank columns from the same source row that the ledger line came from, so these
        /// columns must exist whenever bank allocation is enabled.
        /// </summary>
        private void WriteBankAllocation(XmlWriter writer, DataRow dr, string amount)
        {
            // The amount passed in keeps the sign decided in WriteLedgerEntry, so the bank line
            // matches its ledger line.
            writer.WriteStartElement("BANKALLOCATIONS.LIST");

            writer.WriteStartElement("DATE");
            writer.WriteString(DateHelper.FormatDate(dr["DATE"].ToString()));
            writer.WriteEndElement();

            writer.WriteStartElement("INSTRUMENTDATE");
            writer.WriteString(DateHelper.FormatDate(dr["INSTRUMENT DATE"].ToString()));
            writer.WriteEndElement();

            writer.WriteStartElement("BANKPARTYNAME");
            writer.WriteString(dr["BANK PARTY NAME"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("PAYMENTFAVOURING");
            writer.WriteString(dr["PAYMENT FAVOURING"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BANKNAME");
            writer.WriteString(dr["BANK NAME"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BANKERSDATE");
            writer.WriteString(DateHelper.FormatDate(dr["BANK DATE"].ToString()));
            writer.WriteEndElement();

            writer.WriteStartElement("ACCOUNTNUMBER");
            writer.WriteString(dr["ACCOUNT NUMBER"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("IFSCODE");
            writer.WriteString(dr["IFSC CODE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("TRANSACTIONTYPE");
            writer.WriteString(dr["TRANSACTION TYPE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("INSTRUMENTNUMBER");
            writer.WriteString(dr["INSTRUMENT NUMBER"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        #endregion
    }
}
