/*
 * Builds an XML import envelope that creates one duty-and-tax ledger for each table row that has a
 * ledger name. ConvertToXml writes the fixed header and request description and filters the rows.
 * It hands each kept row to ProcessLedger, which appends a TALLYMESSAGE/LEDGER element to the
 * shared writer inside REQUESTDATA. The text is returned only after the writer is closed.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class Ledger_duties_taxes_manager : IAccount
    {
        public string ConvertToXml(System.Data.DataTable table, ExtraInfo info)
        {
            // With no XML declaration, the returned text begins at the ENVELOPE element.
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
                    // Field<string> returns null for a DBNull cell, so rows without a Ledger Name
                    // are skipped, while an empty string still passes. The column must exist and
                    // hold strings, or Field throws.
                    System.Data.DataRow[] filteredRows = table.AsEnumerable().Where(row => row.Field<string>("Ledger Name") != null).ToArray();

                    foreach (System.Data.DataRow dataRow in filteredRows)
                    {
                        ProcessLedger(dataRow, writer);
                    }

                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();

                    // Closing flushes the writer into stringWriter before the text is read below.
                    writer.Close();
                }

                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Writes one ledger for a row. It reads Group, Type Of Duty, Tax Type, ROUNDING METHOD,
        /// PERCENTAGE CALCULATION, ROUNDING LIMIT and ALIAS, so each of these columns must exist
        /// even when blank.
        /// </summary>
        private void ProcessLedger(System.Data.DataRow dr, System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("TALLYMESSAGE");
            writer.WriteStartElement("LEDGER");
            var ledgerName = dr["Ledger Name"].ToString();
            writer.WriteAttributeString("NAME", ledgerName);
            // GetUniqueRemoteID is called afresh for every ledger, and ACTION asks for creation.
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteStartElement("NAME");
            writer.WriteString(ledgerName);
            writer.WriteEndElement();
            writer.WriteStartElement("PARENT");
            writer.WriteString(dr["Group"].ToString());
            writer.WriteEndElement();
            // TAXTYPE is filled from the Type Of Duty column and GSTDUTYHEAD from the Tax Type
            // column, so the header names do not line up one to one with the element names.
            writer.WriteStartElement("TAXTYPE");
            writer.WriteString(dr["Type Of Duty"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("GSTDUTYHEAD");
            writer.WriteString(dr["Tax Type"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ROUNDINGMETHOD");
            writer.WriteString(dr["ROUNDING METHOD"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("RATEOFTAXCALCULATION");
            writer.WriteString(dr["PERCENTAGE CALCULATION"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ROUNDINGLIMIT");
            writer.WriteString(dr["ROUNDING LIMIT"].ToString());
            writer.WriteEndElement();
            // The name list holds the ledger name first and the alias second. A blank ALIAS still
            // writes an empty second NAME element.
            writer.WriteStartElement("LANGUAGENAME.LIST");
            writer.WriteStartElement("NAME.LIST");
            writer.WriteStartElement("NAME");
            writer.WriteString(ledgerName);
            writer.WriteEndElement();
            writer.WriteStartElement("NAME");
            writer.WriteString(dr["ALIAS"].ToString());
            writer.WriteEndElement();
            // Closes NAME.LIST, LANGUAGENAME.LIST, LEDGER and TALLYMESSAGE in turn.
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }


    }
}
