using System.Data;
using System.IO;
using System.Xml;

namespace ExcelToTally
{
    /// <summary>
    /// Builds an import message that renames existing stock items. Each row needs the columns OLD
    /// ITEM NAMES and NEW ITEM NAMES.
    /// </summary>
    public class Alter_stockItem_names_manager : IAccount
    {
        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            // As for ledger renames, the import is sent as an alteration.
            AppInfo.OperationType = "ALTER";

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;

            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlWriter x = XmlWriter.Create(stringWriter, settings))
                {
                    x.WriteStartElement("ENVELOPE");

                    x.WriteStartElement("HEADER");
                    x.WriteStartElement("TALLYREQUEST");
                    x.WriteString("Import Data");
                    x.WriteEndElement();
                    x.WriteEndElement();

                    x.WriteStartElement("BODY");
                    x.WriteStartElement("IMPORTDATA");

                    x.WriteStartElement("REQUESTDESC");
                    x.WriteStartElement("REPORTNAME");
                    x.WriteString("All Masters");
                    x.WriteEndElement();
                    AccountCommon.AddCompanyTag(x);
                    x.WriteEndElement();

                    x.WriteStartElement("REQUESTDATA");
                    foreach (DataRow row in table.Rows) CreateStockItemTags(row, x);
                    x.WriteEndElement();
                    x.WriteEndElement();
                    x.WriteEndElement();
                    x.WriteEndElement();

                    x.Close();
                }

                return stringWriter.ToString();
            }
        }

        private void CreateStockItemTags(DataRow row, XmlWriter writer)
        {
            writer.WriteStartElement("TALLYMESSAGE");
            writer.WriteStartElement("STOCKITEM");
            // The NAME attribute picks out the existing item by its old name; the NAME element
            // carries the new one.
            writer.WriteAttributeString("NAME", row["OLD ITEM NAMES"].ToString());
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Alter");

            writer.WriteStartElement("NAME");
            writer.WriteString(row["NEW ITEM NAMES"].ToString());
            writer.WriteEndElement();

            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
