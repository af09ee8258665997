/*
 * Builds an XML fragment that asks for ledgers to be renamed: an ENVELOPE whose HEADER requests
 * "Import Data" and whose BODY holds a REQUESTDESC (the "All Masters" report plus the company tag)
 * and a REQUESTDATA with one TALLYMESSAGE per table row. ConvertToXml first sets the shared
 * AppInfo.OperationType to "ALTER". It then opens the outer elements and hands each DataRow to
 * CreateLedgerTags, which reads the OLD LEDGER NAMES, NEW LEDGER NAMES and NEW MAILING NAMES
 * columns. The text is gathered in a StringWriter and returned as one string.
 */
using System.Data;
using System.IO;
using System.Xml;

namespace ExcelToTally
{
    public class Alter_ledger_names_manager : IAccount
    {
        public string ConvertToXml(DataTable table, ExtraInfo info)
        {

            AppInfo.OperationType = "ALTER";


            // XML related.
            XmlWriterSettings settings = new XmlWriterSettings();
            // Fragment conformance together with OmitXmlDeclaration makes the returned string
            // begin directly with ENVELOPE, with no XML prolog.
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;

            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlWriter x = XmlWriter.Create(stringWriter, settings))
                {
                    // ENVELOPE
                    x.WriteStartElement("ENVELOPE");

                    // HEADER
                    x.WriteStartElement("HEADER");
                    x.WriteStartElement("TALLYREQUEST");
                    x.WriteString("Import Data");
                    x.WriteEndElement();
                    x.WriteEndElement();

                    // BODY
                    x.WriteStartElement("BODY");

                    // IMPORTDATA
                    x.WriteStartElement("IMPORTDATA");

                    // REQUESTDESC
                    x.WriteStartElement("REQUESTDESC");
                    x.WriteStartElement("REPORTNAME");
                    x.WriteString("All Masters");
                    x.WriteEndElement();
                    // The company tag is written inside REQUESTDESC, after REPORTNAME and before
                    // REQUESTDESC is closed.
                    AccountCommon.AddCompanyTag(x);
                    x.WriteEndElement();

                    // REQUESTDATA
                    x.WriteStartElement("REQUESTDATA");
                    // An empty table still yields an empty REQUESTDATA element, so the envelope
                    // keeps its full shape.
                    foreach (DataRow row in table.Rows) CreateLedgerTags(row, x);
                    // These four calls close REQUESTDATA, IMPORTDATA, BODY and ENVELOPE in that
                    // order, matching the opens above.
                    x.WriteEndElement();
                    x.WriteEndElement();
                    x.WriteEndElement();
                    x.WriteEndElement();

                    x.Close();
                }

                // ToString is read only after the inner using block has closed and disposed the
                // XmlWriter, so all buffered output is already in stringWriter.
                return stringWriter.ToString();
            }
        }

        private void CreateLedgerTags(DataRow row, XmlWriter writer)
        {
            writer.WriteStartElement("TALLYMESSAGE");
            writer.WriteStartElement("LEDGER");
            // The NAME attribute picks out the existing ledger by its old name, and the NAME child
            // element carries the new one; a missing column makes the DataRow indexer throw
            // ArgumentException.
            writer.WriteAttributeString("NAME", row["OLD LEDGER NAMES"].ToString());
            // Each ledger gets a fresh remote id on every call.
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Alter");

            writer.WriteStartElement("NAME");
            writer.WriteString(row["NEW LEDGER NAMES"].ToString());
            writer.WriteEndElement();

            // The new mailing name is written twice, under MAILINGNAME.LIST (typed String) and
            // under LEDMAILINGDETAILS.LIST, each with the same fixed APPLICABLEFROM value.
            writer.WriteStartElement("MAILINGNAME.LIST");
            writer.WriteAttributeString("TYPE", "String");
            writer.WriteStartElement("APPLICABLEFROM");
            writer.WriteString("20230401");
            writer.WriteEndElement();
            writer.WriteStartElement("MAILINGNAME");
            writer.WriteString(row["NEW MAILING NAMES"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("LEDMAILINGDETAILS.LIST");
            writer.WriteStartElement("APPLICABLEFROM");
            writer.WriteString("20230401");
            writer.WriteEndElement();
            writer.WriteStartElement("MAILINGNAME");
            writer.WriteString(row["NEW MAILING NAMES"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteEndElement();
            writer.WriteEndElement();
        }

    }
}
