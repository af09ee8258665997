/*
 * Converts a sheet of stock items into Tally stock-item masters, one per row, and returns them as
 * an indented XML import envelope without a declaration. ConvertToXml writes the envelope and
 * calls WriteStockItem for every row in table order. WriteStockItem reads the name, the group and
 * the optional unit, HSN and rate columns, derives the tax heads from the rate, and uses three
 * helpers to write the rate detail blocks. ApplicableFromDate is read while each item is written,
 * so it must be set before ConvertToXml is called.
 */
using System;
using System.Linq;
using System.Data;
using System.Xml;
using ExcelToTally;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;

namespace ExcelToTally
{
    public class StockItemManagerEx : IAccount
    {
        #region IAccount Members

        /// <summary>
        /// Written as APPLICABLEFROM in both the GST details and the HSN details of every item.
        /// </summary>
        public string ApplicableFromDate
        {
            get;
            set;
        }
        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            // Write all the data into an xml string first
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;
            using (StringWriter sw = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(sw, settings))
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
                    writer.WriteEndElement(); //REQUESTDESC

                    writer.WriteStartElement("REQUESTDATA");

                    foreach (DataRow row in table.Rows)
                    {
                        WriteStockItem(row, writer);
                    }

                    writer.WriteEndElement(); //REQUESTDATA
                    writer.WriteEndElement(); //IMPORTDATA
                    writer.WriteEndElement(); //BODY
                    writer.WriteEndElement(); //ENVELOPE

                    writer.Close();
                }
                // This undoes a double escape: a name already containing "&amp;" comes out as
                // "&amp;amp;" after ToTallyString and the writer's own escaping, and is turned
                // back into a single escaped ampersand.
                return sw.ToString().Replace("&amp;amp;", "&amp;");
            }
        }

        /// <summary>
        /// Only the Name and Group columns are required. Unit, HSN and Rate are first checked with
        /// Columns.Contains, so a sheet without them gives empty strings: the matching elements are
        /// left out, or the rate falls back to zero.
        /// </summary>
        private void WriteStockItem(DataRow row, XmlWriter writer)
        {
            // The converted name is used both as the NAME attribute and inside the language name
            // list at the end.
            string name = row["Name"].ToTallyString();
            string group = row["Group"].ToString();
            string unit = (row.Table.Columns.Contains("Unit")) ? row["Unit"].ToString() : string.Empty;
            string HSN = (row.Table.Columns.Contains("HSN")) ? row["HSN"].ToString() : string.Empty;
            string CGST = (row.Table.Columns.Contains("Rate")) ? row["Rate"].ToString() : string.Empty;

            writer.WriteStartElement("TALLYMESSAGE");

            writer.WriteStartElement("STOCKITEM");
            writer.WriteAttributeString("NAME", name);


            // PARENT is left out when Group is blank.
            if (!string.IsNullOrEmpty(group))
            {
                writer.WriteStartElement("PARENT");
                writer.WriteString(group);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("GSTAPPLICABLE");
            // WriteRaw passes the character reference through exactly as written; WriteString
            // would escape its ampersand.
            writer.WriteRaw("&#4;" + "Applicable");
            writer.WriteEndElement();
            
            writer.WriteStartElement("TAXCLASSIFICATIONNAME");
            writer.WriteEndElement();
            
            writer.WriteStartElement("GSTTYPEOFSUPPLY");
            writer.WriteString("Goods");
            writer.WriteEndElement();

            writer.WriteStartElement("SALESTAXCESSAPPLICABLE");
            writer.WriteEndElement();
            if (!string.IsNullOrEmpty(unit))
            {
                writer.WriteStartElement("BASEUNITS");
                writer.WriteString(unit);
                writer.WriteEndElement();
            }
            
            writer.WriteStartElement("ASORIGINAL");
            writer.WriteString("YES");
            writer.WriteEndElement();
            // TryParse leaves zero when Rate is empty or is not a number in the current culture.
            // The item then becomes Nil Rated, with every head at 0.
            double gstRate = 0.0;
            double.TryParse(CGST, out gstRate);
            // CGST and SGST each get half of the rate. For example, 18 gives 9, and 5 gives 2.5.
            double SGST = gstRate / 2;
            // Only an exact zero counts as Nil Rated; any other parsed value is Taxable.
            string taxabaility = (gstRate == 0) ? "Nil Rated" : "Taxable";
            writer.WriteStartElement("GSTDETAILS.LIST");
           
            writer.WriteStartElement("APPLICABLEFROM");
            writer.WriteString(ApplicableFromDate);
            writer.WriteEndElement();

            writer.WriteStartElement("TAXABILITY");
            writer.WriteString(taxabaility);
            writer.WriteEndElement();

            writer.WriteStartElement("SRCOFGSTDETAILS");
            writer.WriteString("Specify Details Here");
            writer.WriteEndElement();

            writer.WriteStartElement("GSTCALCSLABONMRP");
            writer.WriteString("No");
            writer.WriteEndElement();

            writer.WriteStartElement("ISREVERSECHARGEAPPLICABLE");
            writer.WriteString("No");
            writer.WriteEndElement();

            writer.WriteStartElement("ISNONGSTGOODS");
            writer.WriteString("No");
            writer.WriteEndElement();

            writer.WriteStartElement("GSTINELIGIBLEITC");
            writer.WriteString("No");
            writer.WriteEndElement();

            writer.WriteStartElement("INCLUDEEXPFORSLABCALC");
            writer.WriteString("No");
            writer.WriteEndElement();



            // The state-wise details hold the state name and five rate blocks, in the order CGST,
            // SGST/UTGST, IGST, Cess and State Cess.
            writer.WriteStartElement("STATEWISEDETAILS.LIST");
            writer.WriteStartElement("STATENAME");
            writer.WriteRaw("&#4; Any");
            writer.WriteEndElement();
            
            //                GST RATE TAGS
            WriteRates("CGST", "Based on Value", SGST.ToString(), writer);
            WriteRates("SGST/UTGST", "Based on Value", SGST.ToString(), writer);
            // IGST takes the full rate, while the two heads above take half each. ToString follows
            // the current culture, so the decimal separator in a value like 2.5 depends on it.
            WriteRates("IGST", "Based on Value", gstRate.ToString(), writer);
            WriteNANRates("Cess", writer);
            WriteNARates("State Cess", "Based on Value", writer);




            // The slab list holds only whitespace text, so it is written as an element with an end
            // tag rather than a self-closing one.
            writer.WriteStartElement("GSTSLABRATES.LIST");
            writer.WriteString("        ");
            writer.WriteEndElement();



            // Closes STATEWISEDETAILS.LIST. The two temporary slab lists that follow belong to
            // GSTDETAILS.LIST, which is closed right after them.
            writer.WriteEndElement();



            writer.WriteStartElement("TEMPGSTITEMSLABRATES.LIST");
            writer.WriteString("       ");
            writer.WriteEndElement();

            writer.WriteStartElement("TEMPGSTDETAILSLABRATES.LIST");
            writer.WriteString("       ");
            writer.WriteEndElement();
            writer.WriteEndElement();


            // HSN details are written only when an HSN value exists, and the HSN description only
            // when an HSNDESC column is present.
            if (!string.IsNullOrEmpty(HSN))
            {
                writer.WriteStartElement("HSNDETAILS.LIST");
                writer.WriteStartElement("APPLICABLEFROM");
                writer.WriteString(ApplicableFromDate);
                writer.WriteEndElement();

                writer.WriteStartElement("HSNCODE");
                writer.WriteString(HSN);
                writer.WriteEndElement();

                if (DataColumnHelper.IsColumnPresent(row.Table, "HSNDESC"))
                {
                    writer.WriteStartElement("HSN");
                    writer.WriteString(row["HSNDESC"].ToString());
                    writer.WriteEndElement();
                }

                writer.WriteStartElement("SRCOFHSNDETAILS");
                writer.WriteString("Specify Details Here");
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteStartElement("LANGUAGENAME.LIST");
            writer.WriteStartElement("NAME.LIST");
            writer.WriteAttributeString("TYPE", "String");
            writer.WriteStartElement("NAME");
            writer.WriteString(name);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();

            // Closes STOCKITEM, and the next call closes TALLYMESSAGE.
            writer.WriteEndElement();
            writer.WriteEndElement();
          

        }
        /// <summary>
        /// Writes one rate block for a duty head. The rate gets a leading space, so 9 is written as
        /// a space followed by 9.
        /// </summary>
        private static void WriteRates(string header, string type, string Rate, XmlWriter writer)
        {
            writer.WriteStartElement("RATEDETAILS.LIST");
            writer.WriteStartElement("GSTRATEDUTYHEAD");
            writer.WriteString(header);
            writer.WriteEndElement();
            writer.WriteStartElement("GSTRATEVALUATIONTYPE");
            writer.WriteString(type);
            writer.WriteEndElement();
            writer.WriteStartElement("GSTRATE");
            writer.WriteString(" " + Rate);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes a rate block with a head and a valuation type but no GSTRATE element.
        /// </summary>
        private static void WriteNARates(string header, string type, XmlWriter writer)
        {
            writer.WriteStartElement("RATEDETAILS.LIST");
            writer.WriteStartElement("GSTRATEDUTYHEAD");
            writer.WriteString(header);
            writer.WriteEndElement();
            writer.WriteStartElement("GSTRATEVALUATIONTYPE");
            writer.WriteString(type);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
        /// <summary>
        /// Works like WriteNARates, but its valuation type is fixed and written raw, so the
        /// character reference is not escaped.
        /// </summary>
        private static void WriteNANRates(string header, XmlWriter writer)
        {
            writer.WriteStartElement("RATEDETAILS.LIST");
            writer.WriteStartElement("GSTRATEDUTYHEAD");
            writer.WriteString(header);
            writer.WriteEndElement();
            writer.WriteStartElement("GSTRATEVALUATIONTYPE");
            writer.WriteRaw("&#4; Not Applicable");
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
        #endregion
    }
}
