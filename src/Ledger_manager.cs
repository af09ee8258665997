/*
 * Turns a DataTable of ledger rows into an XML import envelope and returns it as a string.
 * ConvertToXml writes the fixed ENVELOPE, HEADER, BODY and IMPORTDATA frame with an All Masters
 * request description. It then hands each row whose Group is not null to CreateTallyMessage, which
 * writes one TALLYMESSAGE holding a LEDGER element. Optional fields are written only when
 * IsColumnNotEmpty finds text. WriteAccountingDetails adds GST registration and mailing detail
 * lists unless the configured version is TallyErp9. The writing methods share one open XmlWriter,
 * so each must close exactly the elements it opens.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using System.Xml;

namespace ExcelToTally
{
    /// <summary>
    /// Implements IAccount for ledger master records; it holds no fields, so each call depends only
    /// on its arguments and on the application settings read while writing.
    /// </summary>
    public class Ledger_manager : IAccount
    {
        /// <summary>
        /// The table must have a Group column, because Field&lt;string&gt; reads it for every row.
        /// When no row qualifies, the full envelope is still returned with an empty REQUESTDATA
        /// element.
        /// </summary>
        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            // Fragment conformance together with OmitXmlDeclaration makes the output start
            // directly at ENVELOPE with no XML declaration; Indent only changes the layout.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;

            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(stringWriter, settings))
                {
                    writer.WriteStartElement("ENVELOPE");

                    // HEADER carries only the request kind; the ledgers themselves go under
                    // BODY/IMPORTDATA/REQUESTDATA below.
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

                    // The company element must be written while REQUESTDESC is still the open
                    // element, after REPORTNAME and before REQUESTDESC is closed.
                    AccountCommon.AddCompanyTag(writer);

                    writer.WriteEndElement();

                    writer.WriteStartElement("REQUESTDATA");

                    // Field<string> yields null for DBNull, so rows with an empty Group cell are
                    // skipped, while an empty string still passes. Example: three rows with Group
                    // values A, DBNull and B produce two TALLYMESSAGE elements.
                    foreach (var row in table.AsEnumerable().Where(row => row.Field<string>("Group") != null))
                    {
                        CreateTallyMessage(row, writer);
                    }

                    // Closes REQUESTDATA; the three closes that follow unwind IMPORTDATA, BODY and
                    // ENVELOPE in reverse order of opening.
                    writer.WriteEndElement();

                    writer.WriteEndElement();//IMPORTDATA
                    writer.WriteEndElement();//BODY
                    writer.WriteEndElement();//ENVELOPE
                    // Closing flushes the writer's buffered output into stringWriter, so the
                    // string read below holds the complete document.
                    writer.Close();
                }
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Child elements follow a fixed order, and each optional element is written only for a
        /// non-empty cell. Reading a column the table lacks throws from the DataRow indexer, so the
        /// sheet must carry every column named here.
        /// </summary>
        void CreateTallyMessage(DataRow row, XmlWriter writer)
        {
            writer.WriteStartElement("TALLYMESSAGE");

            writer.WriteStartElement("LEDGER");
            // Ledger Name is not checked, so a DBNull cell becomes an empty NAME attribute and an
            // empty NAME element. REMOTEID is requested from StringHelper once for each ledger.
            var name = row["Ledger Name"].ToString();
            writer.WriteAttributeString("NAME", name);
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());

            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteStartElement("NAME");
            writer.WriteString(row["Ledger Name"].ToString());
            writer.WriteEndElement();

            // ADDRESS.LIST is opened only when at least one of the three address cells has text.
            // It then holds one ADDRESS for each filled cell, in column order: with Address1 and
            // Address3 filled and Address2 blank, it has two children.
            if (IsColumnNotEmpty(row, "Address1") || IsColumnNotEmpty(row, "Address2") || IsColumnNotEmpty(row, "Address3"))
            {
                writer.WriteStartElement("ADDRESS.LIST");
                writer.WriteAttributeString("TYPE", "String");
                if (IsColumnNotEmpty(row, "Address1"))
                {
                    writer.WriteStartElement("ADDRESS");
                    writer.WriteString(row["Address1"].ToString());
                    writer.WriteEndElement();
                }

                if (IsColumnNotEmpty(row, "Address2"))
                {
                    writer.WriteStartElement("ADDRESS");
                    writer.WriteString(row["Address2"].ToString());
                    writer.WriteEndElement();
                }

                if (IsColumnNotEmpty(row, "Address3"))
                {
                    writer.WriteStartElement("ADDRESS");
                    writer.WriteString(row["Address3"].ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            if (IsColumnNotEmpty(row, "MAILING NAME"))
            {
                writer.WriteStartElement("MAILINGNAME.LIST");
                writer.WriteAttributeString("TYPE", "String");

                writer.WriteStartElement("MAILINGNAME");
                writer.WriteString(row["MAILING NAME"].ToString());
                writer.WriteEndElement();

                writer.WriteEndElement();
            }

            if (IsColumnNotEmpty(row, "PIN"))
            {
                writer.WriteStartElement("PINCODE");
                writer.WriteString(row["PIN"].ToString());
                writer.WriteEndElement();
            }

            if (IsColumnNotEmpty(row, "PAN"))
            {
                writer.WriteStartElement("INCOMETAXNUMBER");
                writer.WriteString(row["PAN"].ToString());
                writer.WriteEndElement();
            }

            if (IsColumnNotEmpty(row, "VAT NO"))
            {
                writer.WriteStartElement("VATTINNUMBER");
                writer.WriteString(row["VAT NO"].ToString());
                writer.WriteEndElement();
            }

            // REG TYPE is written here as VATDEALERTYPE and again below as GSTREGISTRATIONTYPE,
            // with the same text.
            if (IsColumnNotEmpty(row, "REG TYPE"))
            {
                writer.WriteStartElement("VATDEALERTYPE");
                writer.WriteString(row["REG TYPE"].ToString());
                writer.WriteEndElement();
            }

            // COUNTRY is written here as COUNTRYNAME and again below as COUNTRYOFRESIDENCE.
            if (IsColumnNotEmpty(row, "COUNTRY"))
            {
                writer.WriteStartElement("COUNTRYNAME");
                writer.WriteString(row["COUNTRY"].ToString());
                writer.WriteEndElement();
            }

            if (IsColumnNotEmpty(row, "REG TYPE"))
            {
                writer.WriteStartElement("GSTREGISTRATIONTYPE");
                writer.WriteString(row["REG TYPE"].ToString());
                writer.WriteEndElement();
            }

            // DataTable column lookup ignores case when names are unique, so GROUP here reads the
            // same column as the Group filter in ConvertToXml.
            if (IsColumnNotEmpty(row, "GROUP"))
            {
                writer.WriteStartElement("PARENT");
                writer.WriteString(row["GROUP"].ToString());
                writer.WriteEndElement();
            }

            if (IsColumnNotEmpty(row, "COUNTRY"))
            {
                writer.WriteStartElement("COUNTRYOFRESIDENCE");
                writer.WriteString(row["COUNTRY"].ToString());
                writer.WriteEndElement();
            }

            if (IsColumnNotEmpty(row, "GSTIN NO"))
            {
                writer.WriteStartElement("PARTYGSTIN");
                writer.WriteString(row["GSTIN NO"].ToString());
                writer.WriteEndElement();
            }

            if (IsColumnNotEmpty(row, "State"))
            {
                writer.WriteStartElement("LEDSTATENAME");
                writer.WriteString(row["State"].ToString());
                writer.WriteEndElement();
            }

            // This flag and the two below are copied verbatim, so the cells must already hold the
            // text the importer expects for these flags.
            if (IsColumnNotEmpty(row, "ECOMMERCE"))
            {
                writer.WriteStartElement("ISECOMMOPERATOR");
                writer.WriteString(row["ECOMMERCE"].ToString());
                writer.WriteEndElement();
            }

            if (IsColumnNotEmpty(row, "Maintain Bill By Bill Balance"))
            {
                writer.WriteStartElement("ISBILLWISEON");
                writer.WriteString(row["Maintain Bill By Bill Balance"].ToString());
                writer.WriteEndElement();
            }

            if (IsColumnNotEmpty(row, "Cost centre"))
            {
                writer.WriteStartElement("ISCOSTCENTRESON");
                writer.WriteString(row["Cost centre"].ToString());
                writer.WriteEndElement();
            }

            // ASORIGINAL and SORTPOSITION are fixed values written for every ledger, whatever the
            // row holds.
            writer.WriteStartElement("ASORIGINAL");
            writer.WriteString("YES");
            writer.WriteEndElement();

            // The column name has two spaces between Inventory and Affected and must match
            // exactly.
            if (IsColumnNotEmpty(row, "Is Inventory  Affected"))
            {
                writer.WriteStartElement("AFFECTSSTOCK");
                writer.WriteString(row["Is Inventory  Affected"].ToString());
                writer.WriteEndElement();
            }

            writer.WriteStartElement("SORTPOSITION");
            writer.WriteString("1000");
            writer.WriteEndElement();

            // The column name ends with a space. When an F8 column exists and its cell is exactly
            // "Dr.", the amount gets a leading minus: 2500 with Dr. becomes -2500, while Cr.,
            // blank or any other text leaves 2500. Without an F8 column, the amount is written
            // unchanged.
            if (IsColumnNotEmpty(row, "Opening Balance "))
            {
                writer.WriteStartElement("OPENINGBALANCE");
                var value = row["Opening Balance "].ToString();
                if (row.Table.Columns.Contains("F8"))
                {
                    value = row["F8"].ToString() == "Dr." ? "-" + value: value;
                }

                writer.WriteString(value);
                writer.WriteEndElement();
            }

            if (IsColumnNotEmpty(row, "EMAIL"))
            {
                writer.WriteStartElement("EMAIL");
                writer.WriteString(row["EMAIL"].ToString());
                writer.WriteEndElement();
            }

            if (IsColumnNotEmpty(row, "CONTACT PERSON"))
            {
                writer.WriteStartElement("LEDGERCONTACT");
                writer.WriteString(row["CONTACT PERSON"].ToString());
                writer.WriteEndElement();
            }

            if (IsColumnNotEmpty(row, "MOBILE"))
            {
                writer.WriteStartElement("LEDGERMOBILE");
                writer.WriteString(row["MOBILE"].ToString());
                writer.WriteEndElement();
            }

            // The GST and mailing detail lists are added for every version except TallyErp9; they
            // are placed after the contact fields and before the alias list.
            if (AppInfo.AppSettings.TallyVersion != TallyVersion.TallyErp9)
            {
                WriteAccountingDetails(writer, row);
            }

            // With an alias, NAME.LIST repeats the ledger name first and then the alias; without
            // one, no language name list is written.
            if (IsColumnNotEmpty(row, "Alias"))
            {
                writer.WriteStartElement("LANGUAGENAME.LIST");
                writer.WriteStartElement("NAME.LIST");
                writer.WriteStartElement("NAME");
                writer.WriteString(row["Ledger Name"].ToString());
                writer.WriteEndElement();
                writer.WriteStartElement("NAME");
                writer.WriteString(row["Alias"].ToString());
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            // Closes LEDGER and then TALLYMESSAGE, balancing the two elements opened at the top of
            // this method.
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
        /// <summary>
        /// A cell counts as empty when its text is null or empty. DBNull.Value renders as an empty
        /// string, so blank spreadsheet cells are skipped. A column absent from the table throws
        /// instead of returning false.
        /// </summary>
        private bool IsColumnNotEmpty(DataRow row, string columnName)
        {
            return !string.IsNullOrEmpty(row[columnName]?.ToString());
        }


        /// <summary>
        /// Writes into the LEDGER element that is still open; each list here is left out entirely
        /// when none of the cells it depends on is filled.
        /// </summary>
        void WriteAccountingDetails(XmlWriter writer, DataRow row)
        {
            // The registration list needs REG TYPE or GSTIN NO; State alone does not open it, so
            // PLACEOFSUPPLY appears only alongside one of them. APPLICABLEFROM is a fixed value,
            // not read from the row.
            if (IsColumnNotEmpty(row, "REG TYPE") || IsColumnNotEmpty(row, "GSTIN NO"))
            {
                writer.WriteStartElement("LEDGSTREGDETAILS.LIST");
                writer.WriteStartElement("APPLICABLEFROM");
                writer.WriteString("20230401");
                writer.WriteEndElement();
                if (IsColumnNotEmpty(row, "REG TYPE"))
                {
                    writer.WriteStartElement("GSTREGISTRATIONTYPE");
                    writer.WriteString(row["REG TYPE"].ToString());
                    writer.WriteEndElement();
                }

                if (IsColumnNotEmpty(row, "State"))
                {
                    writer.WriteStartElement("PLACEOFSUPPLY");
                    writer.WriteString(row["State"].ToString());
                    writer.WriteEndElement();
                }

                if (IsColumnNotEmpty(row, "GSTIN NO"))
                {
                    writer.WriteStartElement("GSTIN");
                    writer.WriteString(row["GSTIN NO"].ToString());
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }

            // Any of these seven cells opens the mailing list. For example, a row with only
            // COUNTRY filled still gets a list holding APPLICABLEFROM and COUNTRY.
            if (IsColumnNotEmpty(row, "Address1") || IsColumnNotEmpty(row, "Address2") || IsColumnNotEmpty(row, "Address3") || IsColumnNotEmpty(row, "PIN") || IsColumnNotEmpty(row, "MAILING NAME") || IsColumnNotEmpty(row, "State") || IsColumnNotEmpty(row, "COUNTRY"))
            {
                writer.WriteStartElement("LEDMAILINGDETAILS.LIST");

                // Uses the same address rule as the top-level ADDRESS.LIST, repeated inside the
                // mailing details.
                if (IsColumnNotEmpty(row, "Address1") || IsColumnNotEmpty(row, "Address2") || IsColumnNotEmpty(row, "Address3"))
                {
                    writer.WriteStartElement("ADDRESS.LIST");
                    writer.WriteAttributeString("TYPE", "String");
                    if (IsColumnNotEmpty(row, "Address1"))
                    {
                        writer.WriteStartElement("ADDRESS");
                        writer.WriteString(row["Address1"].ToString());
                        writer.WriteEndElement();
                    }

                    if (IsColumnNotEmpty(row, "Address2"))
                    {
                        writer.WriteStartElement("ADDRESS");
                        writer.WriteString(row["Address2"].ToString());
                        writer.WriteEndElement();
                    }

                    if (IsColumnNotEmpty(row, "Address3"))
                    {
                        writer.WriteStartElement("ADDRESS");
                        writer.WriteString(row["Address3"].ToString());
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }

                // APPLICABLEFROM is written in every mailing list, after any addresses and before
                // the PIN, name, state and country fields.
                writer.WriteStartElement("APPLICABLEFROM");
                writer.WriteString("20230401");
                writer.WriteEndElement();

                if (IsColumnNotEmpty(row, "PIN"))
                {
                    writer.WriteStartElement("PINCODE");
                    writer.WriteString(row["PIN"].ToString());
                    writer.WriteEndElement();
                }

                if (IsColumnNotEmpty(row, "MAILING NAME"))
                {
                    writer.WriteStartElement("MAILINGNAME");
                    writer.WriteString(row["MAILING NAME"].ToString());
                    writer.WriteEndElement();
                }

                if (IsColumnNotEmpty(row, "State"))
                {
                    writer.WriteStartElement("STATE");
                    writer.WriteString(row["State"].ToString());
                    writer.WriteEndElement();
                }

                if (IsColumnNotEmpty(row, "COUNTRY"))
                {
                    writer.WriteStartElement("COUNTRY");
                    writer.WriteString(row["COUNTRY"].ToString());
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
        }
    }
}
