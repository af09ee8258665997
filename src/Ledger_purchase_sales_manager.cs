/*
 * Produces an XML import envelope that creates ledgers with GST details, one for each table row
 * whose Group cell is not null. ConvertToXml writes the fixed header and request description,
 * filters the rows, and calls ProcessLedger for each kept row. ProcessLedger writes fixed flags, a
 * GSTDETAILS.LIST with state-wise rates and a name list, and it hands each rate block to
 * CreateRateDetails. All three methods write to the same XmlWriter, so each must leave it at the
 * nesting level where it found it.
 */
using System.Xml;
using System.IO;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class Ledger_purchase_sales_manager : IAccount
    {
        public string ConvertToXml(System.Data.DataTable table, ExtraInfo info)
        {
            // No XML declaration is written, so the output starts at ENVELOPE.
            var settings = new XmlWriterSettings();
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;
            using (System.IO.StringWriter stringWriter = new System.IO.StringWriter())
            {
                using (System.Xml.XmlWriter writer = XmlWriter.Create(stringWriter, settings))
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
                    // Inclusion depends on Group here. A row with a DBNull Group is skipped even
                    // if it names a ledger, and a row with a Group but a DBNull Ledger Name still
                    // produces a ledger whose name is empty.
                    System.Data.DataRow[] filteredRows = table.AsEnumerable().Where(row => row.Field<string>("Group") != null).ToArray();
                    foreach (System.Data.DataRow dataRow in filteredRows)
                    {
                        ProcessLedger(dataRow, writer);
                    }

                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();

                    // Close flushes buffered output so the string read below is complete.
                    writer.Close();

                }
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Writes one ledger for a row. It reads Ledger Name, Group, GST APPLICABLE, TYPE OF
        /// SUPPLY, APPLICABLE FROM, HSN/SAC, DESCRIPTION, TAXABILITY, NATURE OF TRANSACTION, IS NON
        /// GST GOODS, CGST, SGST, IGST, CESS and Alias, and any missing column makes the indexer
        /// throw mid-element.
        /// </summary>
        private void ProcessLedger(System.Data.DataRow dr, XmlWriter writer)
        {
            writer.WriteStartElement("TALLYMESSAGE");
            writer.WriteStartElement("LEDGER");
            var ledgerName = dr["Ledger Name"].ToString();
            writer.WriteAttributeString("NAME", ledgerName);
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteStartElement("NAME");
            writer.WriteString(ledgerName);
            writer.WriteEndElement();
            writer.WriteStartElement("PARENT");
            writer.WriteString(dr["Group"].ToString());
            writer.WriteEndElement();
            // ISCOSTCENTRESON, ASORIGINAL, AFFECTSSTOCK and SORTPOSITION are fixed values, the
            // same for every ledger whatever the row holds.
            writer.WriteStartElement("ISCOSTCENTRESON");
            writer.WriteString("YES");
            writer.WriteEndElement();
            writer.WriteStartElement("ASORIGINAL");
            writer.WriteString("YES");
            writer.WriteEndElement();
            writer.WriteStartElement("AFFECTSSTOCK");
            writer.WriteString("YES");
            writer.WriteEndElement();
            writer.WriteStartElement("SORTPOSITION");
            writer.WriteString("1000");
            writer.WriteEndElement();
            writer.WriteStartElement("GSTAPPLICABLE");
            // As with STATENAME below, WriteRaw keeps the character reference literal. The
            // appended cell text is not escaped either, so it must already be valid XML text.
            writer.WriteRaw("&#4; " + dr["GST APPLICABLE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("GSTTYPEOFSUPPLY");
            writer.WriteString(dr["TYPE OF SUPPLY"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("GSTDETAILS.LIST");
            writer.WriteStartElement("APPLICABLEFROM");
            writer.WriteString(DateHelper.FormatDate(dr["APPLICABLE FROM"].ToString()));
            writer.WriteEndElement();
            writer.WriteStartElement("HSNCODE");
            writer.WriteString(dr["HSN/SAC"].ToString());
            writer.WriteEndElement();
            // Opened and closed with no content, this gives an empty HSNMASTERNAME element.
            writer.WriteStartElement("HSNMASTERNAME");
            writer.WriteEndElement();
            writer.WriteStartElement("HSN");
            writer.WriteString(dr["DESCRIPTION"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("TAXABILITY");
            writer.WriteString(dr["TAXABILITY"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("GSTNATUREOFTRANSACTION");
            writer.WriteString(dr["NATURE OF TRANSACTION"].ToString());
            writer.WriteEndElement();
            // Reverse charge, ineligible ITC and the slab flag are always NO, while IS NON GST
            // GOODS is copied from the row.
            writer.WriteStartElement("ISREVERSECHARGEAPPLICABLE");
            writer.WriteString("NO");
            writer.WriteEndElement();
            writer.WriteStartElement("ISNONGSTGOODS");
            writer.WriteString(dr["IS NON GST GOODS"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("GSTINELIGIBLEITC");
            writer.WriteString("NO");
            writer.WriteEndElement();
            writer.WriteStartElement("INCLUDEEXPFORSLABCALC");
            writer.WriteString("NO");
            writer.WriteEndElement();
            writer.WriteStartElement("STATEWISEDETAILS.LIST");
            writer.WriteStartElement("STATENAME");
            // Raw again so the character reference stays a reference instead of being escaped to
            // "&amp;#4;".
            writer.WriteRaw("&#4; Any");
            writer.WriteEndElement();
            // Four RATEDETAILS.LIST blocks are written in this fixed order under
            // STATEWISEDETAILS.LIST. Each takes its rate text unchanged from CGST, SGST, IGST or
            // CESS, so a blank cell gives an empty GSTRATE.
            CreateRateDetails(writer, "Central Tax", dr["CGST"].ToString());
            CreateRateDetails(writer, "State Tax", dr["SGST"].ToString());
            CreateRateDetails(writer, "Integrated Tax", dr["IGST"].ToString());
            CreateRateDetails(writer, "Cess", dr["CESS"].ToString());
            // Closes STATEWISEDETAILS.LIST and then GSTDETAILS.LIST, so the name list below sits
            // directly under LEDGER.
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteStartElement("LANGUAGENAME.LIST");
            writer.WriteStartElement("NAME.LIST");
            writer.WriteStartElement("NAME");
            writer.WriteString(ledgerName);
            writer.WriteEndElement();
            writer.WriteStartElement("NAME");
            // DataTable column lookup falls back to a case-insensitive match, so an ALIAS header
            // also satisfies "Alias".
            writer.WriteString(dr["Alias"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();

        }

        /// <summary>
        /// Writes one rate block with a fixed Based on Value valuation. The caller must already
        /// have STATEWISEDETAILS.LIST open.
        /// </summary>
        private void CreateRateDetails(XmlWriter writer, string head, string rate)
        {
            writer.WriteStartElement("RATEDETAILS.LIST");
            writer.WriteStartElement("GSTRATEDUTYHEAD");
            writer.WriteString(head);
            writer.WriteEndElement();
            writer.WriteStartElement("GSTRATEVALUATIONTYPE");
            writer.WriteString("Based on Value");
            writer.WriteEndElement();
            writer.WriteStartElement("GSTRATE");
            writer.WriteString(rate);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
