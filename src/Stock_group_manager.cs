/*
 * Turns each row of a stock-group table into one STOCKGROUP master, wrapped in an envelope with an
 * All Masters request description. ConvertToXml writes the frame and calls WriteAccount once per
 * row, in table order, on a shared XmlWriter. It then collapses the double escaping that
 * WriteAccount's manual ampersand replacement causes.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace ExcelToTally
{
    public class Stock_group_manager : IAccount
    {
        public string ConvertToXml(DataTable table,ExtraInfo info)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;

            using (var stringWriter = new StringWriter())
            {
                using (var xmlWriter = XmlWriter.Create(stringWriter, settings))
                {
                    xmlWriter.WriteStartElement("ENVELOPE");

                    // Header
                    xmlWriter.WriteStartElement("HEADER");
                    xmlWriter.WriteStartElement("TALLYREQUEST");
                    xmlWriter.WriteString("Import Data");
                    xmlWriter.WriteEndElement(); // tallyrequest
                    xmlWriter.WriteEndElement(); // header

                    // Body
                    xmlWriter.WriteStartElement("BODY");
                    xmlWriter.WriteStartElement("IMPORTDATA");

                    // Request description
                    xmlWriter.WriteStartElement("REQUESTDESC");
                    xmlWriter.WriteStartElement("REPORTNAME");
                    xmlWriter.WriteString("All Masters");
                    xmlWriter.WriteEndElement(); // reportname

                    AccountCommon.AddCompanyTag(xmlWriter);

                    xmlWriter.WriteEndElement(); // REquestDesc

                    // Request data begins
                    xmlWriter.WriteStartElement("REQUESTDATA");

                    foreach (DataRow row in table.Rows)
                    {
                        WriteAccount(row, xmlWriter);
                    }

                    // Request data ends
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteEndElement(); // IMPORTDATA
                    xmlWriter.WriteEndElement(); // BODY
                    xmlWriter.WriteEndElement(); // ENVELOPE
                    xmlWriter.Close();
                }
                // WriteAccount pre-escapes "&" as "&amp;", which the writer escapes again to
                // "&amp;amp;"; this turns it back into "&amp;".
                return stringWriter.ToString().Replace("&amp;amp;", "&amp;");
            }
        }

        // According to the given structure in data row, a xml element is written
        private void WriteAccount(DataRow row, XmlWriter xmlWriter)
        {
            // Only the group name is pre-escaped. For example, "Nuts & Bolts" becomes "Nuts &amp;
            // Bolts" here and "Nuts &amp;amp; Bolts" from the writer, and it comes back as "Nuts
            // &amp; Bolts" in the returned text, which reads back as the original name.
            var name = row["Group Name"].ToString();
            name = name.Replace("&", "&amp;");
            xmlWriter.WriteStartElement("TALLYMESSAGE");

            xmlWriter.WriteStartElement("STOCKGROUP");
            xmlWriter.WriteAttributeString("NAME", name);
            xmlWriter.WriteStartElement("PARENT");
            // Under Group and Alias are not pre-escaped, so an ampersand in them is escaped once
            // by the writer. A cell whose text already contains "&amp;" is also collapsed by the
            // final Replace and reads back as a bare ampersand.
            xmlWriter.WriteString(row["Under Group"].ToString());
            xmlWriter.WriteEndElement(); // PARENT
            xmlWriter.WriteStartElement("ISADDABLE");
            xmlWriter.WriteString(row["Quantities Added"].ToString());
            xmlWriter.WriteEndElement(); // ISADDABLE
            xmlWriter.WriteStartElement("LANGUAGENAME.LIST");
            xmlWriter.WriteStartElement("NAME.LIST");

            xmlWriter.WriteStartElement("NAME");
            xmlWriter.WriteString(name);
            xmlWriter.WriteEndElement(); // name
            xmlWriter.WriteStartElement("NAME");
            xmlWriter.WriteString(row["Alias"].ToString());
            xmlWriter.WriteEndElement(); // name

            xmlWriter.WriteEndElement(); // name.list
            // LANGUAGEID is written after NAME.LIST, inside LANGUAGENAME.LIST, with a fixed value;
            // the stock-item export writes no such element.
            xmlWriter.WriteStartElement("LANGUAGEID");
            xmlWriter.WriteString("1033");
            xmlWriter.WriteEndElement(); // languageid
            xmlWriter.WriteEndElement(); // languagename.list

            xmlWriter.WriteEndElement(); // stockgroup
            xmlWriter.WriteEndElement(); // tallymessage
        }
    }
}
