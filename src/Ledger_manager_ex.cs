/*
 * Turns a table of ledger rows into an XML import envelope returned as a string: the header
 * requests a data import, the request description names the masters report and gets company
 * variables from AccountCommon, and the request data holds one ledger create message per row. Each
 * ledger carries its name, optional address, tax, country, registration and state fields, its
 * group as parent, and a GST duty head when the group is the tax group. Versions other than
 * TallyErp9 also get GST registration and mailing detail lists. Optional fields come through
 * GetRowValue, so a missing column or null cell just drops the element.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace ExcelToTally
{
    public class Ledger_manager_ex : IAccount
    {
        public string ConvertToXml(DataTable ledgers, ExtraInfo info)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            // Fragment conformance with no declaration makes the output just the ENVELOPE element
            // with no XML prologue, and Indent spreads it over lines.
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;

            using (StringWriter sw = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(sw, settings))
                {
                    writer.WriteStartElement("ENVELOPE");

                    // header
                    writer.WriteStartElement("HEADER");
                    writer.WriteStartElement("TALLYREQUEST");
                    writer.WriteString("Import Data");
                    writer.WriteEndElement();
                    writer.WriteEndElement();

                    // body
                    writer.WriteStartElement("BODY");
                    writer.WriteStartElement("IMPORTDATA");

                    // request desc
                    writer.WriteStartElement("REQUESTDESC");
                    writer.WriteStartElement("REPORTNAME");
                    writer.WriteString("All Masters");
                    writer.WriteEndElement();
                    // Company variables go inside REQUESTDESC after REPORTNAME; with no company
                    // selected nothing is added.
                    AccountCommon.AddCompanyTag(writer);
                    writer.WriteEndElement();

                    // request data
                    writer.WriteStartElement("REQUESTDATA");

                    // One message is written per row in table order; an empty table still yields
                    // the whole envelope with an empty REQUESTDATA.
                    foreach (DataRow ledgRow in ledgers.Rows)
                    {
                        this.WriteLedgerXml(ledgRow, writer);
                    }

                    // Closes REQUESTDATA, IMPORTDATA, BODY and ENVELOPE, in that order.
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    // Closing flushes everything buffered into the StringWriter before its text is
                    // read.
                    writer.Close();
                }

                return sw.ToString();
            }
        }

        /// <summary>
        /// Writes one ledger create message. "Name" and "Group" are read by indexer and must exist
        /// as columns; other fields go through GetRowValue and are written only when non-empty,
        /// while the mailing name and language name always repeat the ledger name and ASORIGINAL
        /// and SORTPOSITION are always fixed values.
        /// </summary>
        private void WriteLedgerXml(DataRow row, XmlWriter writer)
        {
            writer.WriteStartElement("TALLYMESSAGE");
            writer.WriteStartElement("LEDGER");
            string ledgerName = row["Name"].ToString();
            writer.WriteAttributeString("NAME", ledgerName);
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");

            // name
            writer.WriteStartElement("NAME");
            writer.WriteString(ledgerName);
            writer.WriteEndElement();

            // address
            string address1 = GetRowValue(row, "Address1");
            string address2 = GetRowValue(row, "Address2");
            string address3 = GetRowValue(row, "Address3");

            // ADDRESS.LIST appears only when some line is filled, and blank lines are skipped, so
            // empty Address1 and Address2 with a filled Address3 give a single ADDRESS.
            if (!string.IsNullOrEmpty(address1) || !string.IsNullOrEmpty(address2) || !string.IsNullOrEmpty(address3))
            {
                writer.WriteStartElement("ADDRESS.LIST");
                writer.WriteAttributeString("TYPE", "String");

                if (!string.IsNullOrEmpty(address1))
                {
                    writer.WriteStartElement("ADDRESS");
                    writer.WriteString(address1);
                    writer.WriteEndElement();
                }

                if (!string.IsNullOrEmpty(address2))
                {
                    writer.WriteStartElement("ADDRESS");
                    writer.WriteString(address2);
                    writer.WriteEndElement();
                }

                if (!string.IsNullOrEmpty(address3))
                {
                    writer.WriteStartElement("ADDRESS");
                    writer.WriteString(address3);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }

            // mail names
            writer.WriteStartElement("MAILINGNAME.LIST");
            writer.WriteAttributeString("TYPE", "String");
            writer.WriteStartElement("MAILINGNAME");
            writer.WriteString(ledgerName);
            writer.WriteEndElement();
            writer.WriteEndElement();

            // pan
            var pan = GetRowValue(row, "PANNo");
            if (!string.IsNullOrEmpty(pan))
            {
                writer.WriteStartElement("INCOMETAXNUMBER");
                writer.WriteString(pan);
                writer.WriteEndElement();
            }

            // country name
            var country = GetRowValue(row, "Country");
            if (!string.IsNullOrEmpty(country))
            {
                writer.WriteStartElement("COUNTRYNAME");
                writer.WriteString(country);
                writer.WriteEndElement();
            }

            // registration type
            var regType = GetRowValue(row, "RegistrationType");
            if (!string.IsNullOrEmpty(regType))
            {
                writer.WriteStartElement("GSTREGISTRATIONTYPE");
                writer.WriteString(regType);
                writer.WriteEndElement();
            }

            // group and tax group handling
            var ledgerGroup = row["Group"].ToString();
            writer.WriteStartElement("PARENT");
            writer.WriteString(ledgerGroup);
            writer.WriteEndElement();
            // Only the exact, case-sensitive group text "Duties & Taxes" adds the tax type and
            // duty head, and the head comes from the ledger name and may be empty.
            if (ledgerGroup == "Duties & Taxes")
            {
                writer.WriteStartElement("TAXTYPE");
                writer.WriteString("GST");
                writer.WriteEndElement();
                writer.WriteStartElement("GSTDUTYHEAD");
                writer.WriteString(this.GetGstDutyHead(ledgerName));
                writer.WriteEndElement();
            }

            // country
            if (!string.IsNullOrEmpty(country))
            {
                writer.WriteStartElement("COUNTRYOFRESIDENCE");
                writer.WriteString(country);
                writer.WriteEndElement();
            }

            // gst no
            var gstNo = GetRowValue(row, "GSTNo");
            if (!string.IsNullOrEmpty(gstNo))
            {
                writer.WriteStartElement("PARTYGSTIN");
                writer.WriteString(gstNo);
                writer.WriteEndElement();
            }

            // state
            var state = GetRowValue(row, "State");
            if (!string.IsNullOrEmpty(state))
            {
                writer.WriteStartElement("LEDSTATENAME");
                writer.WriteString(state);
                writer.WriteEndElement();
            }

            // == AS ORIGINAL == Yes
            writer.WriteStartElement("ASORIGINAL");
            writer.WriteString("YES");
            writer.WriteEndElement();

            // SORT POSITION, DEFAULT FOR PYMT//RCPT //INT
            writer.WriteStartElement("SORTPOSITION");
            writer.WriteString("1000");
            writer.WriteEndElement();

            // version compare
            if (AppInfo.AppSettings.TallyVersion != TallyVersion.TallyErp9)
            {
                this.WriteGstAndMailingDetails(writer, row);
            }

            // language
            writer.WriteStartElement("LANGUAGENAME.LIST");
            writer.WriteStartElement("NAME.LIST");
            writer.WriteStartElement("NAME");
            writer.WriteString(ledgerName);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();

            // Closes LEDGER, then TALLYMESSAGE.
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the registration and mailing detail lists, both stamped with the same fixed
        /// APPLICABLEFROM value. The mailing list always has APPLICABLEFROM and MAILINGNAME;
        /// registration type, GSTIN, state, country and address lines are written only when
        /// non-empty, and the State column also fills the place of supply.
        /// </summary>
        private void WriteGstAndMailingDetails(XmlWriter writer, DataRow row)
        {
            string registrationType = this.GetRowValue(row, "RegistrationType");
            string gst = this.GetRowValue(row, "GSTNo");
            string state = this.GetRowValue(row, "State");
            string country = this.GetRowValue(row, "Country");
            string mailName = row["Name"].ToString();

            // ledger gst registration
            writer.WriteStartElement("LEDGSTREGDETAILS.LIST");

            writer.WriteStartElement("APPLICABLEFROM");
            writer.WriteString("20230401");
            writer.WriteEndElement();

            if (!string.IsNullOrEmpty(registrationType))
            {
                writer.WriteStartElement("GSTREGISTRATIONTYPE");
                writer.WriteString(registrationType);
                writer.WriteEndElement();
            }

            if (!string.IsNullOrEmpty(state))
            {
                writer.WriteStartElement("PLACEOFSUPPLY");
                writer.WriteString(state);
                writer.WriteEndElement();
            }

            if (!string.IsNullOrEmpty(gst))
            {
                writer.WriteStartElement("GSTIN");
                writer.WriteString(gst);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();

            // ledger mailing details
            writer.WriteStartElement("LEDMAILINGDETAILS.LIST");
            string address1 = this.GetRowValue(row, "Address1");
            string address2 = this.GetRowValue(row, "Address2");
            string address3 = this.GetRowValue(row, "Address3");

            if (!string.IsNullOrEmpty(address1) || !string.IsNullOrEmpty(address2) || !string.IsNullOrEmpty(address3))
            {
                writer.WriteStartElement("ADDRESS.LIST");
                writer.WriteAttributeString("TYPE", "String");

                if (!string.IsNullOrEmpty(address1))
                {
                    writer.WriteStartElement("ADDRESS");
                    writer.WriteString(address1);
                    writer.WriteEndElement();
                }

                if (!string.IsNullOrEmpty(address2))
                {
                    writer.WriteStartElement("ADDRESS");
                    writer.WriteString(address2);
                    writer.WriteEndElement();
                }

                if (!string.IsNullOrEmpty(address3))
                {
                    writer.WriteStartElement("ADDRESS");
                    writer.WriteString(address3);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }

            writer.WriteStartElement("APPLICABLEFROM");
            writer.WriteString("20230401");
            writer.WriteEndElement();

            writer.WriteStartElement("MAILINGNAME");
            writer.WriteString(mailName);
            writer.WriteEndElement();

            if (!string.IsNullOrEmpty(state))
            {
                writer.WriteStartElement("STATE");
                writer.WriteString(state);
                writer.WriteEndElement();
            }

            if (!string.IsNullOrEmpty(country))
            {
                writer.WriteStartElement("COUNTRY");
                writer.WriteString(country);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Matching ignores case and is checked in the order CGST, IGST, SGST, so "Output igst 18%"
        /// gives "IGST", a name holding both CGST and SGST gives "CGST", and a name with none gives
        /// an empty head.
        /// </summary>
        private string GetGstDutyHead(string ledgerName)
        {
            string ledName = ledgerName.ToUpperInvariant();
            if (ledName.Contains("CGST"))
            {
                return "CGST";
            }
            else if (ledName.Contains("IGST"))
            {
                return "IGST";
            }
            else if (ledName.Contains("SGST"))
            {
                return "SGST/UTGST";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns empty for a missing column or a DBNull cell, so callers treat absent and blank
        /// fields alike; other values go through ToString.
        /// </summary>
        private string GetRowValue(DataRow row, string columnName)
        {
            if (row.Table.Columns.Contains(columnName) && row[columnName] != DBNull.Value)
            {
                return row[columnName].ToString();
            }

            return string.Empty;
        }
    }
}
