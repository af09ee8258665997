/*
 * Turns a spreadsheet of sales lines into a Tally import envelope, with one invoice VOUCHER per
 * distinct pair of SL No and Party Name. ConvertToXml writes the fixed envelope and request header
 * and calls CreateSalesInvoiceVoucherManager for each pair. That method selects the pair's rows
 * through ColumnFilter, writes header and party fields from the first row, then adds a party
 * ledger entry and one ledger line for each filled ledger and amount pair on every row.
 * AccountType decides signs and deemed-positive flags: the Purchase_as_invoice branches apply only
 * when a subclass or later code sets that value instead of the constructor's Sales_as_invoice.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace ExcelToTally
{
    #region Sales_as_invoice_manager

    public class Sales_as_invoice_manager : AccountWithCount, IAccount
    {
        /// <summary>
        /// Protected, so subclasses can switch this converter to Purchase_as_invoice and change
        /// signs, flags and the supplier date.
        /// </summary>
        protected AccountType AccountType { get; set; }
        public Sales_as_invoice_manager()
        {
           
            // Sets the inherited ColumnCount to 30 and the default AccountType to
            // Sales_as_invoice.
            ColumnCount = 30;
            AccountType = AccountType.Sales_as_invoice;
        }


        /// <summary>
        /// Same envelope layout as the purchase converter: HEADER with "Import Data", then BODY,
        /// IMPORTDATA and REQUESTDESC, followed by REQUESTDATA holding the vouchers. The result is
        /// returned as a string with no XML declaration.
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

                    DataView dv = new DataView(table);
                    // Distinct rows on SL No and Party Name; each becomes exactly one voucher.
                    DataTable distinctTable = dv.ToTable(true, new string[] { "SL No", "Party Name" });
                    foreach (DataRow distinctRow in distinctTable.Rows)
                    {
                        CreateSalesInvoiceVoucherManager(distinctRow, table, writer);
                    }

                    writer.WriteEndElement();

                    writer.WriteEndElement();
                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    // Flushes the writer before the StringWriter text is read.
                    writer.Close();
                }

                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Unlike the purchase converter, a blank SL NO is not skipped. ColumnFilter turns a null
        /// value into an IS NULL test, so rows without a serial are still grouped into a voucher.
        /// </summary>
        private void CreateSalesInvoiceVoucherManager(DataRow currentRow, DataTable dt, XmlWriter writer)
        {
            DataRow[] rows = dt.Select(ColumnFilter(currentRow, "SL NO") +
                                       " and " + ColumnFilter(currentRow, "Party Name"));
            // Header fields come from the first matching row only.
            currentRow = rows[0];
            string vName = currentRow["Voucher Select"].ToString();
            string date;
            date = DateHelper.FormatDate(currentRow["AUTO DATE"].ToString());

            writer.WriteStartElement("TALLYMESSAGE");
            writer.WriteStartElement("VOUCHER");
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

            // The buyer address list repeats ADDRESS 1 and ADDRESS 2 instead of reading separate
            // columns.
            writer.WriteStartElement("BASICBUYERADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");
            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(currentRow["ADDRESS 1"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(currentRow["ADDRESS 2"].ToString());
            writer.WriteEndElement();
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
            writer.WriteString(DataManager.GetEffectiveDate(dt, currentRow));
            writer.WriteEndElement();


            writer.WriteStartElement("VOUCHERTYPENAME");
            writer.WriteString(vName);
            writer.WriteEndElement();

            writer.WriteStartElement("AUTOCOSTLEVEL");
            writer.WriteString(currentRow["COST CENTRE CLASS"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("VOUCHERNUMBER");
            writer.WriteString(currentRow["VOUCHER NO#"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("REFERENCE");
            writer.WriteString(currentRow["REF NO"].ToString());
            writer.WriteEndElement();

            // Writes the consignee fields and a PLACEOFSUPPLY element from the sheet.
            // PLACEOFSUPPLY is written again further down.
            WriteBasicBuyerFieldsAndPlaceOfSupply(writer, currentRow);

            writer.WriteStartElement("NARRATION");
            writer.WriteString(currentRow["NARRATION"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ISINVOICE");
            writer.WriteString("Yes");
            writer.WriteEndElement();
            writer.WriteStartElement("PERSISTEDVIEW");
            writer.WriteString("Invoice Voucher View");
            writer.WriteEndElement();

            // The supplier date is read only for Purchase_as_invoice. REFERENCEDATE is omitted
            // when that branch is not taken or the formatted date comes back empty.
            var suppDate = AccountType == AccountType.Purchase_as_invoice ? DateHelper.FormatDate(currentRow["SUPPLIER DATE"].ToString()) : string.Empty;
            if (!string.IsNullOrEmpty(suppDate))
            {
                writer.WriteStartElement("REFERENCEDATE");
                writer.WriteString(suppDate);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("PARTYGSTIN");
            writer.WriteString(currentRow["GSTIN"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("GSTREGISTRATIONTYPE");
            writer.WriteString(currentRow["GST REGN TYPE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("COUNTRYOFRESIDENCE");
            writer.WriteString(currentRow["COUNTRY"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("PLACEOFSUPPLY");
            writer.WriteString(currentRow["PLACE OF SUPPLY"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("STATENAME");
            writer.WriteString(currentRow["STATE"].ToString());
            writer.WriteEndElement();

            // buyerName holds a column name, not a value: BUYER NAME is used when present,
            // otherwise SUPPLIER NAME. The table needs one of the two for the lookup below.
            string buyerName = String.Empty;
            if (dt.Columns.Contains("BUYER NAME"))
            {
                buyerName = "BUYER NAME";
            }
            else if (dt.Columns.Contains("SUPPLIER NAME"))
            {
                buyerName = "SUPPLIER NAME";
            }

            // The chosen column feeds only BASICBUYERNAME. PARTY NAME fills the party, ledger and
            // base party names.
            string supName =currentRow[buyerName].ToString();
            var partyName = currentRow["PARTY NAME"].ToString();

            writer.WriteStartElement("PARTYNAME");
            writer.WriteString(partyName);
            writer.WriteEndElement();

            writer.WriteStartElement("PARTYLEDGERNAME");
            writer.WriteString(partyName);
            writer.WriteEndElement();
            writer.WriteStartElement("BASICBASEPARTYNAME");
            writer.WriteString(partyName);
            writer.WriteEndElement();
            writer.WriteStartElement("BASICBUYERNAME");
            writer.WriteString(supName);
            writer.WriteEndElement();
            
            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString(currentRow["REF NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("VATPARTYTRANSRETURNDATE");
            writer.WriteString(date);
            writer.WriteEndElement();


            // The party entry is written before any other ledger line.
            WriteLedgerEntries(writer, currentRow);

            foreach (DataRow dr in rows)
            {
                // startIndex is reset for each row.
                int startIndex = 10;
                // Thirty pairs are read for each row: columns (10,11), (12,13) … (68,69). The
                // table therefore needs at least 70 columns.
                for (int i = 0; i < 30; i++)
                {
                    var column = dr.Table.Columns[startIndex];
                    var nextColumn = dr.Table.Columns[startIndex+1];
                    if (!string.IsNullOrEmpty(dr[column.ColumnName].ToString()))
                    {
                        string ledgerName = dr[column.ColumnName].ToString();
                        string amount = dr[nextColumn.ColumnName].ToString();
                        // Unlike the purchase converter, a ledger is written only when both its
                        // name and its amount are filled in.
                        if (!string.IsNullOrEmpty(amount))
                        {
                            WriteLedgerTag(writer, ledgerName, amount, currentRow);
                        }
                        
                    }
                    startIndex += 2;
                }
            }

            // Closes VOUCHER and then TALLYMESSAGE, matching the order they were opened.
            writer.WriteEndElement(); //end of voucher
            writer.WriteEndElement(); //end of TALLYMESSAGE
        }

        /// <summary>
        /// For Sales_as_invoice the party is deemed positive and TOTAL is negated as text. Example:
        /// TOTAL 1180 gives YES and -1180. For Purchase_as_invoice it gives NO and 1180.
        /// </summary>
        private void WriteLedgerEntries(XmlWriter writer, DataRow dr)
        {
            writer.WriteStartElement("LEDGERENTRIES.LIST");
            string voucherType = dr["Voucher Select"].ToString();
            string isDeemedPositive = AccountType == AccountType.Purchase_as_invoice ? "NO" : "YES";
            string amount = AccountType == AccountType.Purchase_as_invoice ? dr["TOTAL"].ToString() : "-" + dr["TOTAL"].ToString();
            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(dr["PARTY NAME"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(isDeemedPositive);
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();

            writer.WriteStartElement("BILLALLOCATIONS.LIST");
            writer.WriteStartElement("NAME");
            // The bill allocation is named by SL NO here, whereas the purchase-with-inventory
            // converter uses REF NO.
            writer.WriteString(dr["SL NO"].ToString());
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
        /// Builds one term of a DataTable.Select filter. Example: SL NO 7 gives [SL NO]='7', a null
        /// gives [SL NO] IS NULL, and A'B becomes 'A''B' so the quote does not end the literal.
        /// </summary>
        internal static string ColumnFilter(DataRow row, string columnName)
        {
            if (row.IsNull(columnName))
            {
                return "[" + columnName + "] IS NULL";
            }
            return "[" + columnName + "]='" + row[columnName].ToString().Replace("'", "''") + "'";
        }

        /// <summary>
        /// The consignee state and place of supply both come from PLACE OF SUPPLY, the consignee
        /// GSTIN from the party's GSTIN, and the consignee pincode is written empty.
        /// </summary>
        private static void WriteBasicBuyerFieldsAndPlaceOfSupply(XmlWriter writer, DataRow dr)
        {
            writer.WriteStartElement("CONSIGNEESTATENAME");
            writer.WriteString(dr["PLACE OF SUPPLY"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("CONSIGNEEGSTIN");
            writer.WriteString(dr["GSTIN"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("CONSIGNEEPINCODE");
            writer.WriteString("");
            writer.WriteEndElement();

            writer.WriteStartElement("PLACEOFSUPPLY");
            writer.WriteString(dr["PLACE OF SUPPLY"].ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// For Sales_as_invoice the amount is written unchanged with ISDEEMEDPOSITIVE NO.
        /// </summary>
        private void WriteLedgerTag(XmlWriter writer, string rName, string amount, DataRow dr)
        {
            string vName = dr["Voucher Select"].ToString();
            
            string isDeemedPositive = "NO";

            // For Purchase_as_invoice a ledger named exactly RoundOff is flagged YES and keeps its
            // own sign.
            if (rName == "RoundOff" && AccountType == AccountType.Purchase_as_invoice)
            {
                if (AccountType == AccountType.Purchase_as_invoice)
                {
                    isDeemedPositive = "YES";
                }
            }
            else
            {
                // For other Purchase_as_invoice ledgers the sign is flipped as text: "150" becomes
                // "-150", and "-20" becomes "20". Every minus in the string is removed, not just a
                // leading one.
                if (AccountType == AccountType.Purchase_as_invoice)
                {
                    isDeemedPositive = "YES";
                    if (amount.Contains("-"))
                    {
                        amount = amount.Replace("-", "");
                    }
                    else
                    {
                        amount = "-" + amount;
                    }
                }
            }
            

            writer.WriteStartElement("LEDGERENTRIES.LIST");
            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(rName);
            writer.WriteEndElement();
            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(isDeemedPositive);
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();

            writer.WriteEndElement(); //end of LEDGERENTRIES.LIST

        }
    }

    #endregion
}
