/*
 * Converts a payment table into an import envelope XML fragment, with one two-entry voucher for
 * each table row. ConvertToXml writes the fixed header and a single REQUESTDATA element. AddRow
 * emits each row's VOUCHER and calls CreateLedgerAccountTag once for the debit ledger and once for
 * the credit ledger. The AccountType set in the constructor decides only the order of those two
 * entries, which lets Receipts_manager reuse everything by changing that value.
 */
using System.Data;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class Payment_manager : IAccount
    {
        AccountType accountType;
        /// <summary>
        /// Set by the constructor; a subclass overwrites it after this constructor runs, and AddRow
        /// reads it for every row.
        /// </summary>
        internal AccountType AccountType { get => accountType; set => accountType = value; }

        public Payment_manager()
        {
            AccountType = AccountType.Payments;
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

                    // Each table row becomes its own voucher without any grouping, rows with blank
                    // cells included.
                    foreach (DataRow dataRow in table.Rows)
                    {
                        AddRow(dataRow, writer);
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

        private void AddRow(DataRow dataRow, XmlWriter writer)
        {
            string gstType = dataRow["Voucher Select"].ToString();
            // Debit and Credit hold ledger names, while Amount is the single figure shared by both
            // entries.
            string debit = dataRow["Debit"].ToString();
            string amount = dataRow["Amount"].ToString();
            string credit = dataRow["Credit"].ToString();
            string date = DateHelper.FormatDate(dataRow["AUTO DATE"].ToString());
            string narration = dataRow["Narration"].ToString();
            string index = dataRow["VOUCHER NO#"].ToString();
            string refNo = dataRow["REF NO"].ToString();

            writer.WriteStartElement("TALLYMESSAGE");
            writer.WriteStartElement("VOUCHER");
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteAttributeString("VCHTYPE", gstType);
            writer.WriteStartElement("REFERENCE");
            writer.WriteString(dataRow["REF NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("VOUCHERNUMBER");
            writer.WriteString(index);
            writer.WriteEndElement();

            // Both branches write the same pair, the debit negative with YES and the credit
            // positive with NO; only the order differs. With an Amount of 1000, the debit ledger
            // gets "-1000" and the credit ledger gets "1000".
            if (this.AccountType == AccountType.Receipts)
            {
                CreateLedgerAccountTag(refNo, credit, amount, "NO", writer);
                CreateLedgerAccountTag(refNo, debit, "-" + amount, "YES", writer);
            }
            else
            {
                CreateLedgerAccountTag(refNo, debit, "-" + amount, "YES", writer);
                CreateLedgerAccountTag(refNo, credit, amount, "NO", writer);
            }

            writer.WriteStartElement("VOUCHERTYPENAME");
            writer.WriteString(gstType);
            writer.WriteEndElement();
            writer.WriteStartElement("DATE");
            writer.WriteString(date);
            writer.WriteEndElement();
            // EFFECTIVEDATE reuses the formatted AUTO DATE rather than reading a separate column.
            writer.WriteStartElement("EFFECTIVEDATE");
            writer.WriteString(date);
            writer.WriteEndElement();

            writer.WriteStartElement("NARRATION");
            writer.WriteString(narration);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        private void CreateLedgerAccountTag(string refNo, string ledgerAccountName, string amount, string isDeemedPositiveValue, XmlWriter writer)
        {
            writer.WriteStartElement("ALLLEDGERENTRIES.LIST");

            writer.WriteStartElement("REMOVEZEROENTRIES");
            writer.WriteString("NO");
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(isDeemedPositiveValue);
            writer.WriteEndElement();

            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(ledgerAccountName);
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();

            // BILLALLOCATIONS.LIST is always written; when refNo is empty, its NAME and its AMOUNT
            // are both written empty.
            writer.WriteStartElement("BILLALLOCATIONS.LIST");
            writer.WriteStartElement("NAME");
            writer.WriteString(refNo);
            writer.WriteEndElement();

            if (string.IsNullOrEmpty(refNo))
            {
                amount = string.Empty;
            }
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
