/*
 * Builds an import envelope as an XML fragment string, with one cost category master for each
 * table row. ConvertToXml writes the fixed HEADER and REQUESTDESC parts, then loops over the rows
 * and passes each one to AddCostCategoryTag inside its own TALLYMESSAGE element. The two methods
 * share only the open XmlWriter, so the category must be written between that message's start and
 * end tags. An empty table still gives a whole envelope, with an empty REQUESTDATA.
 */
using System.Data;
using System.IO;
using System.Xml;

namespace ExcelToTally
{
    /// <summary>
    /// Writes one cost category master per table row inside a single import envelope for all
    /// masters: the category "Name" and whether it takes revenue and non-revenue items.
    /// </summary>
    public class Cost_centre_category_manager : IAccount
    {
        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            // With Fragment conformance and no declaration, the text starts straight at ENVELOPE
            // and has no XML declaration line. Indent puts each element on a line of its own.
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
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
                    // The company element goes inside REQUESTDESC, after REPORTNAME and before
                    // REQUESTDESC closes on the next line.
                    AccountCommon.AddCompanyTag(writer);
                    writer.WriteEndElement();
                    writer.WriteStartElement("REQUESTDATA");
                    foreach (DataRow row in table.Rows)
                    {
                        writer.WriteStartElement("TALLYMESSAGE");
                        this.AddCostCategoryTag(row, writer);
                        writer.WriteEndElement();
                    }
                    // These four calls close REQUESTDATA, IMPORTDATA, BODY and ENVELOPE, in that
                    // order.
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.Close();
                }
                // This is read only after the inner using has ended, so everything the writer
                // holds has already reached the StringWriter.
                return stringWriter.ToString();
            }
        }

        private void AddCostCategoryTag(DataRow row, XmlWriter writer)
        {
            // The Name cell is written twice, once as the NAME attribute and once in
            // LANGUAGENAME.LIST. Each cell is copied as text through ToString, so a DBNull cell
            // becomes empty. A missing column makes the DataRow indexer throw.
            writer.WriteStartElement("COSTCATEGORY");
            writer.WriteAttributeString("NAME", row["Name"].ToString());
            writer.WriteStartElement("ALLOCATEREVENUE");
            writer.WriteString(row["Allocate Revenue Items"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ALLOCATENONREVENUE");
            writer.WriteString(row["Allocate Non Revenue Items"].ToString());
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
