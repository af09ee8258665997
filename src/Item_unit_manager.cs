/*
 * Turns a table of unit rows into one XML import envelope string. ConvertToXml writes the fixed
 * HEADER and REQUESTDESC parts and lets AccountCommon.AddCompanyTag add the company element. It
 * then calls RemotableClass once per row to append a TALLYMESSAGE/UNIT element inside REQUESTDATA.
 * The writer and its StringWriter exist only for one call, so nothing carries over between calls.
 */
using System;
using System.Xml;
using System.IO;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class Item_unit_manager : IAccount
    {
        public string ConvertToXml(System.Data.DataTable table, ExtraInfo info)
        {
            // Fragment conformance skips document-level checks, and OmitXmlDeclaration leaves out
            // the <?xml ...?> line, so the returned text starts directly at ENVELOPE.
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
                    // Every row becomes one unit, with no filtering, so an empty table yields an
                    // empty REQUESTDATA element.
                    foreach (System.Data.DataRow dataRow in table.Rows)
                    {
                        RemotableClass(dataRow, writer);
                    }
                    // These four closes end REQUESTDATA, IMPORTDATA, BODY and ENVELOPE, mirroring
                    // the opens above.
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();

                    // Close flushes the writer's buffered output into stringWriter; reading the
                    // string before this could give an incomplete document.
                    writer.Close();
                }
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Writes one unit for a row. The SYMBOL, FORMAL NAME, DECIMAL PLACES and DATE columns must
        /// exist, or the DataRow indexer throws partway through the element.
        /// </summary>
        private void RemotableClass(System.Data.DataRow dr, XmlWriter writer)
        {
            writer.WriteStartElement("TALLYMESSAGE");
            writer.WriteStartElement("UNIT");
            writer.WriteAttributeString("NAME", dr["SYMBOL"].ToString());
            writer.WriteAttributeString("RESERVEDNAME", "");
            writer.WriteStartElement("NAME");
            writer.WriteString(dr["SYMBOL"].ToString());
            writer.WriteEndElement();
            // ORIGINALNAME holds the formal name only when it differs from the symbol. For SYMBOL
            // "kg" and FORMAL NAME "Kilogram" it is "Kilogram", but for "Nos" and "Nos" it stays
            // empty; the comparison is exact and case-sensitive.
            string symbol = string.Empty;
            if (dr["SYMBOL"].ToString() != dr["FORMAL NAME"].ToString())
            {
                symbol = dr["FORMAL NAME"].ToString();
            }
            writer.WriteStartElement("ORIGINALNAME");
            writer.WriteString(symbol);
            writer.WriteEndElement();
            writer.WriteStartElement("DECIMALPLACES");
            writer.WriteString(dr["DECIMAL PLACES"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ASORIGINAL");
            writer.WriteString("YES");
            writer.WriteEndElement();
            writer.WriteStartElement("ISSIMPLEUNIT");
            writer.WriteString("YES");
            writer.WriteEndElement();
            // Accepts the UQC header with or without a space before the bracket; if neither header
            // exists, REPORTINGUQCNAME is written empty instead of throwing.
            string uqcSymbol = string.Empty;
            if (dr.Table.Columns.Contains("UNIQUE QUANTITY CODE (UQC)"))
            {
                uqcSymbol = dr["UNIQUE QUANTITY CODE (UQC)"].ToString();
            }
            else if (dr.Table.Columns.Contains("UNIQUE QUANTITY CODE(UQC)"))
            {
                uqcSymbol = dr["UNIQUE QUANTITY CODE(UQC)"].ToString();
            }
            writer.WriteStartElement("REPORTINGUQCDETAILS.LIST");
            writer.WriteStartElement("APPLICABLEFROM");
            writer.WriteString(DateHelper.FormatDate(dr["DATE"].ToString()));
            writer.WriteEndElement();
            writer.WriteStartElement("REPORTINGUQCNAME");
            writer.WriteString(uqcSymbol);
            writer.WriteEndElement();
            // Closes REPORTINGUQCDETAILS.LIST, UNIT and TALLYMESSAGE, which leaves the writer back
            // inside REQUESTDATA for the next row.
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }


    }
}
