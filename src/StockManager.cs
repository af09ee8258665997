/*
 * Builds a Tally voucher import in which table rows that share an SL No value form one voucher.
 * ConvertToXml writes the envelope once and takes the distinct SL No values. For each one it opens
 * a REQUESTDATA element and, when the value is non-empty, fills it with a voucher from
 * WriteVoucher. WriteVoucher writes header fields from the group's first row, then a party entry
 * for GROSS, an entry with an inventory allocation per row, and an entry for each other filled
 * column. The sign and ISDEEMEDPOSITIVE flag depend on info.Mode. IsInvoice, read during
 * WriteVoucher, picks the ledger list element and adds the invoice fields.
 */
namespace ExcelToTally
{
    using System;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Xml;

    public class StockManager : IAccount
    {
        /// <summary>
        /// False until set, so by default entries use ALLLEDGERENTRIES.LIST and no invoice fields
        /// are written.
        /// </summary>
        private bool isInvoice;

        private string[] excludedColumns;

        public StockManager()
        {
            // Names are upper case because column names are upper-cased before lookup. A column
            // not listed here that holds a non-empty cell becomes its own ledger entry, named
            // after the column.
            this.excludedColumns = new string[] { "DATE", "DATE1", "VOUCHER SELECT", "DAY", "MONTH", "VOUCHER NO#", "REF NO", "SL NO", "PARTY NAME", "GROSS", "LEDGER", "ITEM NAME", "QTY", "ITEM UNIT", "RATE", "VALUE", "NARRATION", "NAME", "STATE" };
        }

        internal bool IsInvoice
        {
            get
            {
                return this.isInvoice;
            }

            set
            {
                this.isInvoice = value;
            }
        }

        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.ConformanceLevel = ConformanceLevel.Fragment;
            xmlWriterSettings.OmitXmlDeclaration = true;
            xmlWriterSettings.Indent = true;
            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, xmlWriterSettings))
                {
                    xmlWriter.WriteStartElement("ENVELOPE");
                    xmlWriter.WriteStartElement("HEADER");
                    xmlWriter.WriteStartElement("TALLYREQUEST");
                    xmlWriter.WriteString("Import Data");
                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement("BODY");
                    xmlWriter.WriteStartElement("IMPORTDATA");
                    xmlWriter.WriteStartElement("REQUESTDESC");
                    xmlWriter.WriteStartElement("REPORTNAME");

                    xmlWriter.WriteString("All Masters");
                    xmlWriter.WriteEndElement();
                    AccountCommon.AddCompanyTag(xmlWriter);
                    xmlWriter.WriteEndElement();

                    // ToTable with distinct set to true returns one row per distinct SL No value,
                    // and that value is read below as row[0].
                    DataView dataView = new DataView(table);
                    foreach (DataRow row in dataView.ToTable(true, "SL No").Rows)
                    {
                        // Opened for every distinct SL No, so an empty SL No still produces an
                        // empty REQUESTDATA element.
                        xmlWriter.WriteStartElement("REQUESTDATA");

                        if (!string.IsNullOrEmpty((row[0]).ToString()))
                        {
                            this.WriteVoucher(xmlWriter, row, table, info);
                        }

                        xmlWriter.WriteEndElement();
                    }

                    // Closes IMPORTDATA, then BODY, then ENVELOPE. REQUESTDESC was already closed
                    // before the loop.
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteEndElement();
                    xmlWriter.Close();
                }

                return stringWriter.ToString();
            }
        }

        private void WriteVoucher(XmlWriter xmlWriter, DataRow row, DataTable table, ExtraInfo info)
        {
            // Single quotes are doubled so the value cannot end the filter string early; for
            // example, O'1 becomes [SL No]='O''1'. dataRows[0] supplies every header value.
            DataRow[] dataRows = table.Select("[SL No]='" + row[0].ToString().Replace("'", "''") + "'");
            string voucherType = dataRows[0]["Voucher Select"].ToString().ToUpper();
            // True only for the exact, case-sensitive modes SALES, PURCHASE RETURN and CREDIT
            // NOTE. It flips the signs of every entry below.
            bool purchaseMode = info.Mode == "SALES" || info.Mode == "PURCHASE RETURN" || info.Mode == "CREDIT NOTE";

            xmlWriter.WriteStartElement("TALLYMESSAGE");

            xmlWriter.WriteStartElement("VOUCHER");
            // VCHTYPE takes the cell as written, while VOUCHERTYPENAME and VOUCHERTYPEORIGNAME use
            // the upper-cased form.
            xmlWriter.WriteAttributeString("VCHTYPE", dataRows[0]["Voucher Select"].ToString());
            xmlWriter.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            xmlWriter.WriteAttributeString("ACTION", "Create");
            if (info.ViewType == "As Invoice")
            {
                xmlWriter.WriteAttributeString("OBJVIEW", "Invoice Voucher View");
            }
            else
            {
                xmlWriter.WriteAttributeString("OBJVIEW", "Accounting Voucher View");
            }

            xmlWriter.WriteStartElement("DATE");
            // The same Date cell, formatted by DateHelper.FormatDate, is used for DATE,
            // REFERENCEDATE and EFFECTIVEDATE.
            xmlWriter.WriteString(DateHelper.FormatDate(dataRows[0]["Date"].ToString()));
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("REFERENCEDATE");
            xmlWriter.WriteString(DateHelper.FormatDate(dataRows[0]["Date"].ToString()));
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("STATENAME");
            xmlWriter.WriteString(dataRows[0]["State"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("PARTYNAME");
            xmlWriter.WriteString(dataRows[0]["Name"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("PLACEOFSUPPLY");
            xmlWriter.WriteString(dataRows[0]["State"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("NARRATION");
            xmlWriter.WriteString(dataRows[0]["NARRATION"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("VOUCHERTYPENAME");
            xmlWriter.WriteString(voucherType);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("REFERENCE");
            xmlWriter.WriteString(dataRows[0]["REF NO"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("VOUCHERNUMBER");
            xmlWriter.WriteString(dataRows[0]["VOUCHER NO#"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("PARTYLEDGERNAME");
            xmlWriter.WriteString(dataRows[0]["PARTY NAME"].ToString());
            xmlWriter.WriteEndElement();

            if (info.ViewType == "As Invoice")
            {
                xmlWriter.WriteStartElement("PERSISTEDVIEW");
                xmlWriter.WriteString("Invoice Voucher View");
                xmlWriter.WriteEndElement();
            }

            if (this.IsInvoice)
            {
                xmlWriter.WriteStartElement("VOUCHERTYPEORIGNAME");
                xmlWriter.WriteString(voucherType);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("ISINVOICE");
                xmlWriter.WriteString("Yes");
                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteStartElement("EFFECTIVEDATE");
            xmlWriter.WriteString(DateHelper.FormatDate(dataRows[0]["Date"].ToString()));
            xmlWriter.WriteEndElement();

            // Party entry: GROSS 1180 in SALES mode is written as -1180 with deemed Yes; in other
            // modes it is written as 1180 with No. Passing null for the row means no inventory
            // allocation is written.
            string reverseColumnParameter = purchaseMode ? "-" : string.Empty;
            string reverseDeemed = purchaseMode ? "Yes" : "No";
            this.WriteLedgerEntry(xmlWriter, dataRows[0]["PARTY NAME"].ToString(), reverseColumnParameter + dataRows[0]["GROSS"].ToString(), null, reverseDeemed, reverseColumnParameter);

            // Item entries take the opposite sign: VALUE 1000 gives 1000 with No in SALES mode,
            // and -1000 with Yes otherwise. Each row is passed in, so its allocation gets the same
            // prefix and flag.
            string reverseColumnParameter2 = purchaseMode ? "" : "-";
            string reverseDeemed2 = purchaseMode ? "No" : "Yes";

            foreach (DataRow messages in dataRows)
            {
                this.WriteLedgerEntry(xmlWriter, messages["LEDGER"].ToString(), reverseColumnParameter2 + messages["VALUE"].ToString(), messages, reverseDeemed2, reverseColumnParameter2);
            }

            // Runs per row, so a column that is filled in several rows of one group produces one
            // entry for each of those rows.
            foreach (DataRow columnRow in dataRows)
            {
                foreach (DataColumn column in table.Columns)
                {
                    if (!this.excludedColumns.Contains(column.ColumnName.ToUpper()) && !string.IsNullOrEmpty(columnRow[column.ColumnName].ToString()))
                    {
                        string value = columnRow[column.ColumnName].ToString();

                        string revereSingn;
                        string columnDeemed;
                        if (purchaseMode)
                        {
                            // Purchase mode keeps the text as it is and only sets the flag: "-90"
                            // gives Yes, "90" gives No.
                            if (value.Contains("-"))
                            {
                                revereSingn = "-"; columnDeemed = "Yes";
                            }
                            else
                            {
                                revereSingn = string.Empty; columnDeemed = "No";

                            }
                        }
                        else
                        {
                            if (value.Contains("-"))
                            {
                                revereSingn = string.Empty; columnDeemed = "No";
                                // Every '-' becomes a space and the result is trimmed, so "-90"
                                // gives "90" with No. In the else branch, "90" gives "-90" with
                                // Yes.
                                value = value.Replace('-', ' ').Trim();
                            }
                            else
                            {
                                revereSingn = "-"; columnDeemed = "Yes";
                                value = revereSingn + value;
                            }
                        }

                        // The sign argument affects only inventory allocations, and none is
                        // written here because the row is null.
                        this.WriteLedgerEntry(xmlWriter, column.ColumnName, value, null, columnDeemed, revereSingn);
                    }
                }
            }

            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
        }

        private void WriteLedgerEntry(XmlWriter xmlWriter, string column, string value, DataRow stockRow, string deemed, string negative)
        {
            // IsInvoice chooses LEDGERENTRIES.LIST for invoices and ALLLEDGERENTRIES.LIST
            // otherwise.
            string xmlNode = this.IsInvoice ? "LEDGERENTRIES.LIST" : "ALLLEDGERENTRIES.LIST";

            xmlWriter.WriteStartElement(xmlNode); // Initiating New Entry

            xmlWriter.WriteStartElement("LEDGERNAME");
            // Every '#' becomes '.', so a column named A#B yields the ledger name A.B.
            xmlWriter.WriteString(column.Replace('#', '.'));
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("ISDEEMEDPOSITIVE");
            xmlWriter.WriteString(deemed);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("AMOUNT");
            xmlWriter.WriteString(value);
            xmlWriter.WriteEndElement();

            if (stockRow != null)
            {
                this.WriteInventoryAllocation(xmlWriter, stockRow, deemed, negative);
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Uses the same deemed flag as its ledger entry and prefixes VALUE with the sign. QTY is
        /// written to both ACTUALQTY and BILLEDQTY, and RATE is copied unchanged.
        /// </summary>
        private void WriteInventoryAllocation(XmlWriter xmlWriter, DataRow stockRow, string deemed, string negative)
        {
            xmlWriter.WriteStartElement("INVENTORYALLOCATIONS.LIST");
            xmlWriter.WriteStartElement("STOCKITEMNAME");
            xmlWriter.WriteString(stockRow["ITEM NAME"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("ISDEEMEDPOSITIVE");
            xmlWriter.WriteString(deemed);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("RATE");
            xmlWriter.WriteString(stockRow["RATE"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("AMOUNT");
            xmlWriter.WriteString(negative + stockRow["VALUE"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("ACTUALQTY");
            xmlWriter.WriteString(stockRow["QTY"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("BILLEDQTY");
            xmlWriter.WriteString(stockRow["QTY"].ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
        }
    }
}
