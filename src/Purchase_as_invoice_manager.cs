/*
 * Builds an import envelope XML fragment in which each distinct pair of SL No and Party Name
 * becomes one invoice-view voucher. ConvertToXml collects those pairs, and AddRow reselects the
 * matching source rows through Sales_as_invoice_manager.ColumnFilter, writing header, party and
 * consignee fields from the first match. CreateSalesOrderCompleteTag then adds one party entry for
 * the TOTAL with a new bill reference. Every matched row adds positional name/amount column pairs
 * through CreateLedgerAccounts, which reverses their sign. Consignee fields come from the company
 * in AppInfo.CurrentSelection rather than from the table.
 */
using System;
using System.Linq;
using System.Data;
using System.IO;
using System.Xml;

namespace ExcelToTally
{
    public class Purchase_as_invoice_manager : AccountWithCount,  IAccount
    {

        public Purchase_as_invoice_manager()
        {
            // AddRow's loop runs ColumnCount - 1 times, so this value gives 29 name/amount pairs
            // read per row.
            ColumnCount = 30;
        }

        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.ConformanceLevel = ConformanceLevel.Fragment;
            xmlWriterSettings.OmitXmlDeclaration = true;
            xmlWriterSettings.Indent = true;
            using (StringWriter stringWriter = new StringWriter())
            {
                using (var writer = XmlWriter.Create(stringWriter, xmlWriterSettings))
                {
                    writer.WriteStartElement("ENVELOPE");

                    writer.WriteStartElement("HEADER");
                    writer.WriteStartElement("TALLYREQUEST");
                    writer.WriteString("Import Data");
                    writer.WriteEndElement();
                    writer.WriteEndElement();

                    writer.WriteStartElement("BODY");

                    writer.WriteStartElement("IMPORTDATA");


                    writer.WriteStartElement("REQUESTDESC"); // Request Description Start
                    writer.WriteStartElement("REPORTNAME");
                    writer.WriteString("All Masters");
                    writer.WriteEndElement();

                    AccountCommon.AddCompanyTag(writer); // Add Company Tag // Company Name

                    writer.WriteEndElement(); // Request Description End




                    // Request Data Start 


                    writer.WriteStartElement("REQUESTDATA");

                    DataView dataView = new DataView(table);
                    // The distinct key covers both columns, so the same SL No under two party
                    // names yields two separate vouchers.
                    DataTable dataTable = dataView.ToTable(true, new string[] { "SL No", "Party Name" });

                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        // The distinct row carries only the two key columns; AddRow uses it just
                        // to look up the full source rows.
                        AddRow(dataRow, table, writer);
                    }

                    writer.WriteEndElement(); // Request Data End

                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    writer.Close();
                }
                return stringWriter.ToString();
            }

        }

        private void AddRow(DataRow row1, DataTable table, XmlWriter writer)
        {
            // The two filters are joined with "and", so only rows matching both the SL No and the
            // party name are grouped into this voucher.
            DataRow[] rows = table.Select(Sales_as_invoice_manager.ColumnFilter(row1, "SL NO") + " and " +
                Sales_as_invoice_manager.ColumnFilter(row1, "Party Name"));

            // The parameter is reassigned to the first full source row, which supplies every
            // voucher-level field below.
            row1 = rows[0];

            string gstType = row1["Voucher Select"].ToString();

            string date = DateHelper.FormatDate(row1["AUTO DATE"].ToString());

            writer.WriteStartElement("TALLYMESSAGE");
            writer.WriteStartElement("VOUCHER");
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteAttributeString("VCHTYPE", gstType);

            writer.WriteStartElement("ADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(row1["ADDRESS 1"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(row1["ADDRESS 2"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("BASICBUYERADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");
            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(row1["ADDRESS 1"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(row1["ADDRESS 2"].ToString());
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
            writer.WriteString(DataManager.GetEffectiveDate(table, row1));
            writer.WriteEndElement();


            writer.WriteStartElement("VOUCHERTYPENAME");
            writer.WriteString(gstType);
            writer.WriteEndElement();

            writer.WriteStartElement("AUTOCOSTLEVEL");
            writer.WriteString(row1["COST CENTRE CLASS"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("VOUCHERNUMBER");
            writer.WriteString(row1["VOUCHER NO#"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("REFERENCE");
            writer.WriteString(row1["REF NO"].ToString());
            writer.WriteEndElement();

            // Consignee state, GSTIN and pincode come from the currently selected company;
            // PLACEOFSUPPLY is written here from the company state and again further down from the
            // row's PLACE OF SUPPLY.
            AddConsigneeDetails(writer);

            writer.WriteStartElement("NARRATION");
            writer.WriteString(row1["NARRATION"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ISINVOICE");
            writer.WriteString("Yes");
            writer.WriteEndElement();



            writer.WriteStartElement("PERSISTEDVIEW");
            writer.WriteString("Invoice Voucher View");
            writer.WriteEndElement();

            writer.WriteStartElement("REFERENCEDATE");
            writer.WriteString(DateHelper.FormatDate(row1["SUPPLIER DATE"].ToString()));
            writer.WriteEndElement();

            writer.WriteStartElement("PARTYGSTIN");
            writer.WriteString(row1["GSTIN"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("GSTREGISTRATIONTYPE");
            writer.WriteString(row1["GST REGN TYPE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("COUNTRYOFRESIDENCE");
            writer.WriteString(row1["COUNTRY"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("PLACEOFSUPPLY");
            writer.WriteString(row1["PLACE OF SUPPLY"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("STATENAME");
            writer.WriteString(row1["STATE"].ToString());
            writer.WriteEndElement();

            string partyName = string.Empty;

            // There is no PARTY NAME fallback here: BUYER NAME or SUPPLIER NAME must exist, while
            // PARTY NAME is read separately as the ledger name.
            if (table.Columns.Contains("BUYER NAME"))
            {
                partyName = "BUYER NAME";
            }
            else if (table.Columns.Contains("SUPPLIER NAME"))
            {
                partyName = "SUPPLIER NAME";
            }

            string basicBuyerName = row1[partyName].ToString();
            string ledgerName = row1["PARTY NAME"].ToString();

            writer.WriteStartElement("PARTYNAME");
            writer.WriteString(ledgerName);
            writer.WriteEndElement();

            writer.WriteStartElement("PARTYLEDGERNAME");
            writer.WriteString(ledgerName);
            writer.WriteEndElement();

            writer.WriteStartElement("BASICBASEPARTYNAME");
            writer.WriteString(ledgerName);
            writer.WriteEndElement();

            writer.WriteStartElement("BASICBUYERNAME");
            writer.WriteString(basicBuyerName);
            writer.WriteEndElement();

            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString(row1["REF NO"].ToString());
            writer.WriteEndElement();

            // VATPARTYTRANSRETURNDATE reuses the voucher DATE, while REFERENCEDATE above comes
            // from SUPPLIER DATE.
            writer.WriteStartElement("VATPARTYTRANSRETURNDATE");
            writer.WriteString(date);
            writer.WriteEndElement();

            // The party entry is written once per voucher, from the first row, ahead of the ledger
            // entries of all rows.
            CreateSalesOrderCompleteTag(writer, row1);
            foreach (DataRow row in rows)
            {
                // Columns are read by position, starting at zero-based index 10 (the 11th column),
                // and the start is reset for each row.
                int startingColumnNumber = 11 - 1;

                // Pair i reads indices 10 + 2i and 11 + 2i; the last pass, i = 28, reads indices
                // 66 and 67, so the table needs at least 68 columns. A pair is used only when both
                // its name cell and its amount cell are non-empty.
                for (int i = 0; i < ColumnCount - 1; i++)
                {
                    DataColumn oneCol = row.Table.Columns[startingColumnNumber];
                    DataColumn twoCol = row.Table.Columns[startingColumnNumber + 1];

                    if (!string.IsNullOrEmpty(row[oneCol.ColumnName].ToString()))
                    {
                        string name = row[oneCol.ColumnName].ToString();
                        string amount = row[twoCol.ColumnName].ToString();

                        if (!string.IsNullOrEmpty(amount))
                        {
                            CreateLedgerAccounts(writer, name, amount);
                        }
                    }

                    startingColumnNumber += 2;
                }
            }

            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// The party entry keeps TOTAL as written, with ISDEEMEDPOSITIVE NO, and its bill
        /// allocation names the SL NO as a New Ref carrying the same amount.
        /// </summary>
        private static void CreateSalesOrderCompleteTag(XmlWriter writer, DataRow oneItem)
        {
            string gTotal = oneItem["TOTAL"].ToString();

            writer.WriteStartElement("LEDGERENTRIES.LIST");

            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(oneItem["PARTY NAME"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString("NO");
            writer.WriteEndElement();


            writer.WriteStartElement("AMOUNT");
            writer.WriteString(gTotal);
            writer.WriteEndElement();

            writer.WriteStartElement("BILLALLOCATIONS.LIST");
            writer.WriteStartElement("NAME");
            writer.WriteString(oneItem["SL NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BILLTYPE");
            writer.WriteString("New Ref");
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(gTotal);
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the company through AppInfo.CurrentSelection, so a company has to be selected
        /// before conversion.
        /// </summary>
        private static void AddConsigneeDetails(XmlWriter writer)
        {
            writer.WriteStartElement("CONSIGNEESTATENAME");
            writer.WriteString(AppInfo.CurrentSelection.Company.StateName);
            writer.WriteEndElement();

            writer.WriteStartElement("CONSIGNEEGSTIN");
            writer.WriteString(AppInfo.CurrentSelection.Company.GSTNo);
            writer.WriteEndElement();

            writer.WriteStartElement("CONSIGNEEPINCODE");
            writer.WriteString(AppInfo.CurrentSelection.Company.PinCode);
            writer.WriteEndElement();

            writer.WriteStartElement("PLACEOFSUPPLY");
            writer.WriteString(AppInfo.CurrentSelection.Company.StateName);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Every ledger other than RoundOff has its sign reversed: "250" becomes "-250" and "-250"
        /// becomes "250", and Replace removes every minus sign in the text. RoundOff amounts pass
        /// through unchanged, and all these entries carry ISDEEMEDPOSITIVE YES whatever their
        /// resulting sign.
        /// </summary>
        private static void CreateLedgerAccounts(XmlWriter writer, string ledgerName, string amount)
        {
            if (ledgerName != "RoundOff")
            {
                if (amount.Contains("-"))
                {
                    amount = amount.Replace("-", "");
                }
                else
                {
                    amount = "-" + amount;
                }
            }

            writer.WriteStartElement("LEDGERENTRIES.LIST");

            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(ledgerName);
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString("YES");
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
}
