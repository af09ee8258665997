/*
 * Turns a table of cost centre rows into a Tally-style "Import Data" XML envelope whose request is
 * tagged "All Masters". ConvertToXml writes the fixed header and request description, then hands
 * each row to AddMessages, which goes through AddTaliMessage and AddCostCentreTag to wrap one
 * COSTCENTRE element in a TALLYMESSAGE. All three helpers write into the one XmlWriter that
 * ConvertToXml opens, so they are only valid while REQUESTDATA is the open element.
 */
using System.Data;
using System.IO;
using System.Xml;

namespace ExcelToTally
{
    public class Cost_centre_master_manager : IAccount
    {
        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            // Fragment conformance and no declaration let the result come back as bare ENVELOPE
            // text.
            xmlWriterSettings.ConformanceLevel = ConformanceLevel.Fragment;
            xmlWriterSettings.OmitXmlDeclaration = true;
            xmlWriterSettings.Indent = true;
            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(stringWriter, xmlWriterSettings))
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
                    // Whatever AccountCommon.AddCompanyTag writes lands inside REQUESTDESC, after
                    // REPORTNAME.
                    AccountCommon.AddCompanyTag(writer);
                    writer.WriteEndElement();
                    writer.WriteStartElement("REQUESTDATA");
                    // An empty table still yields a complete envelope with an empty REQUESTDATA.
                    foreach (DataRow row in table.Rows)
                    {
                        this.AddMessages(row, writer);
                    }
                    // These four closes end REQUESTDATA, IMPORTDATA, BODY and ENVELOPE, the
                    // elements still open at this point.
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.Close();
                }
                // The writer has already been closed, so all of its buffered output is in the
                // StringWriter when it is read here.
                return stringWriter.ToString();
            }
        }

        private void AddMessages(DataRow row, XmlWriter writer)
        {
            this.AddTaliMessage(row, writer);
        }

        private void AddTaliMessage(DataRow row, XmlWriter writer)
        {
            writer.WriteStartElement("TALLYMESSAGE");
            this.AddCostCentreTag(row, writer);
            writer.WriteEndElement();
        }

        private void AddCostCentreTag(DataRow row, XmlWriter writer)
        {
            writer.WriteStartElement("COSTCENTRE");
            // Every row needs "Name" and "Category" columns, or the indexer throws, and a DBNull
            // cell becomes an empty string. The same name is written again under
            // LANGUAGENAME.LIST.
            writer.WriteAttributeString("NAME", row["Name"].ToString());
            writer.WriteStartElement("PARENT");
            // PARENT is always written empty.
            writer.WriteEndElement();
            writer.WriteStartElement("CATEGORY");
            writer.WriteString(row["Category"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ASORIGINAL");
            writer.WriteString("Yes");
            writer.WriteEndElement();
            writer.WriteStartElement("LANGUAGENAME.LIST");
            writer.WriteStartElement("NAME.LIST");
            writer.WriteAttributeString("TYPE", "String");
            writer.WriteStartElement("NAME");
            writer.WriteString(row["Name"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
