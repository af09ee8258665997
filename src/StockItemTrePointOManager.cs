/*
 * Turns each row of a stock-item table into one STOCKITEM master inside a single ENVELOPE of XML
 * text. ConvertToXml writes the fixed header and request description, then passes every row, in
 * table order, to WriteAccount, which emits one TALLYMESSAGE. WriteAccount calls WriteDutyHead
 * four times to build the per-head GST rate entries. All three methods write to one shared
 * XmlWriter, so every element opened must be closed in nesting order before control returns. The
 * finished text is post-processed once to collapse doubled ampersand escapes.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace ExcelToTally
{
    /// <summary>
    /// Exports stock-item masters through the IAccount contract; it holds no fields, so no state
    /// carries over between calls to ConvertToXml.
    /// </summary>
    public class StockItemTrePointOManager : IAccount
    {
        /// <summary>
        /// Builds the whole document in memory and returns it as one string; an empty table still
        /// yields the envelope with an empty REQUESTDATA element.
        /// </summary>
        public string ConvertToXml(DataTable table,ExtraInfo info)
        {
            // Fragment conformance and an omitted declaration make the output start directly at
            // ENVELOPE with no XML declaration; Indent puts each element on its own line.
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

                    // AddCompanyTag writes into the still-open REQUESTDESC, after REPORTNAME and
                    // before the element is closed, so whatever it writes becomes part of the
                    // request description.
                    AccountCommon.AddCompanyTag(xmlWriter);

                    xmlWriter.WriteEndElement(); // REquestDesc

                    // Request data begins
                    xmlWriter.WriteStartElement("REQUESTDATA");

                    // Rows are written in table order, one TALLYMESSAGE per row; nothing here
                    // merges duplicates, so two rows with the same NAME give two STOCKITEM
                    // entries.
                    foreach (DataRow row in table.Rows)
                    {
                        WriteAccount(row, xmlWriter);
                    }

                    // Request data ends
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteEndElement(); // IMPORTDATA
                    xmlWriter.WriteEndElement(); // BODY
                    xmlWriter.WriteEndElement(); // ENVELOPE
                    // Close flushes buffered output into stringWriter; the ToString below must run
                    // after this point, or the tail of the document could be missing.
                    xmlWriter.Close();
                }
                // Collapses the "&amp;amp;" that ToTallyString and the writer's own escaping
                // produce back to a single escaped ampersand.
                return stringWriter.ToString().Replace("&amp;amp;", "&amp;");
            }
        }

        // According to the given structure in data row, a xml element is written
        private void WriteAccount(DataRow row, XmlWriter xmlWriter)
        {
            // The converted NAME is kept in a local so the NAME attribute and the first NAME in
            // LANGUAGENAME.LIST match. Every column read through the indexer must exist, or
            // DataRow throws ArgumentException; only HSNDESC is checked first.
            var name = row["NAME"].ToTallyString();
            xmlWriter.WriteStartElement("TALLYMESSAGE");

            xmlWriter.WriteStartElement("STOCKITEM");
            // The attribute must be written straight after WriteStartElement and before any child
            // element; moving it later makes XmlWriter throw InvalidOperationException.
            xmlWriter.WriteAttributeString("NAME", name);

            xmlWriter.WriteStartElement("MAILINGNAME.LIST");
            xmlWriter.WriteString(row["PART NO"].ToString());
            xmlWriter.WriteEndElement(); // MAILINGNAME.LIST

            xmlWriter.WriteStartElement("PARENT");
            xmlWriter.WriteString(row["Under"].ToTallyString());
            xmlWriter.WriteEndElement(); // PARENT

            xmlWriter.WriteStartElement("CATEGORY");
            xmlWriter.WriteString(row["CATEGORY"].ToTallyString());
            xmlWriter.WriteEndElement(); // CATEGORY

            xmlWriter.WriteStartElement("GSTAPPLICABLE");
            // WriteRaw bypasses escaping, so the "&#4;" prefix reaches the output as a character
            // reference; the cell text after it is also unescaped.
            xmlWriter.WriteRaw("&#4;" + row["GST APPLICABLE"].ToString());
            xmlWriter.WriteEndElement(); //GSTAPPLICABLE

            // With nothing written between start and end, the writer emits this as an empty
            // element, as it does for SALESTAXCESSAPPLICABLE below.
            xmlWriter.WriteStartElement("TAXCLASSIFICATIONNAME");
            xmlWriter.WriteEndElement(); // TAXCLASSIFICATIONNAME

            xmlWriter.WriteStartElement("GSTTYPEOFSUPPLY");
            xmlWriter.WriteString(row["TYPE OF SUPPLY"].ToString());
            xmlWriter.WriteEndElement(); // GSTTYPEOFSUPPLY

            xmlWriter.WriteStartElement("SALESTAXCESSAPPLICABLE");
            xmlWriter.WriteEndElement(); // SALESTAXCESSAPPLICABLE

            xmlWriter.WriteStartElement("BASEUNITS");
            xmlWriter.WriteString(row["UNITS"].ToString());
            xmlWriter.WriteEndElement(); // BASEUNITS

            xmlWriter.WriteStartElement("ADDITIONALUNITS");
            xmlWriter.WriteString(row["ALTERNATE UNITS"].ToString());
            xmlWriter.WriteEndElement(); // ADDITIONALUNITS

            xmlWriter.WriteStartElement("ASORIGINAL");
            xmlWriter.WriteString("YES");
            xmlWriter.WriteEndElement(); //ASORIGINAL

            xmlWriter.WriteStartElement("GODOWNNAME");
            xmlWriter.WriteString(row["GODOWN"].ToString());
            xmlWriter.WriteEndElement(); // GODOWNNAME

            // Godown, opening balance, value and rate are written again inside
            // BATCHALLOCATIONS.LIST from the same cells, so a change to one set must be mirrored
            // in the other.
            xmlWriter.WriteStartElement("OPENINGBALANCE");
            xmlWriter.WriteString(row["QUANTITY"].ToString());
            xmlWriter.WriteEndElement(); // OPENINGBALANCE

            xmlWriter.WriteStartElement("OPENINGVALUE");
            // The value is negated by a text prefix: a VALUE of 1500 becomes "-1500", an empty
            // cell gives just "-", and a cell already holding "-1500" gives "--1500".
            xmlWriter.WriteString("-" +row["VALUE"].ToString());
            xmlWriter.WriteEndElement(); // OPENINGVALUE

            xmlWriter.WriteStartElement("OPENINGRATE");
            xmlWriter.WriteString(row["RATE"].ToString());
            xmlWriter.WriteEndElement(); // OPENINGRATE

            xmlWriter.WriteStartElement("GSTDETAILS.LIST");

            xmlWriter.WriteStartElement("APPLICABLEFROM");
            // The same APPLICABLE FROM cell, passed through FormatDate, dates the GST, HSN and MRP
            // details; the cost and price lists read APPLICABLE FROM1 and APPLICABLE FROM2
            // instead.
            xmlWriter.WriteString(row["APPLICABLE FROM"].ToString().FormatDate());
            xmlWriter.WriteEndElement(); // APPLICABLEFROM

            xmlWriter.WriteStartElement("TAXABILITY");
            xmlWriter.WriteString(row["GST TAXABILITY"].ToString());
            xmlWriter.WriteEndElement(); // TAXABILITY

                xmlWriter.WriteStartElement("SRCOFGSTDETAILS");
                xmlWriter.WriteRaw("Specify Details Here");
                xmlWriter.WriteEndElement(); // SRCOFGSTDETAILS

                // STATEWISEDETAILS.LIST
                xmlWriter.WriteStartElement("STATEWISEDETAILS.LIST");
                xmlWriter.WriteStartElement("STATENAME");
                xmlWriter.WriteRaw("&#4;Any");
                xmlWriter.WriteEndElement(); // STATENAME

                double IGSTTax = 0;
                if (!string.IsNullOrEmpty(row["INTEGRATED TAX"].ToString()))
                {
                    IGSTTax = Convert.ToDouble(row["INTEGRATED TAX"]);
                }
                double CGST, SGST;
                // CGST and SGST each take half the integrated rate; 18 gives 9 and 9, while 5
                // gives 2.5 and 2.5.
                CGST = SGST = IGSTTax / 2;

                // write duty head
                WriteDutyHead("CGST", "Based " + row["CALCULATION TYPE"].ToString(), CGST.ToString(), xmlWriter);
                // All four heads share the valuation text "Based " plus the CALCULATION TYPE cell.
                // The rates are formatted by double.ToString under the current culture, so 2.5 may
                // appear as "2,5" where the decimal separator is a comma. Cess is copied from its
                // cell as text.
                WriteDutyHead("SGST/UTGST", "Based " + row["CALCULATION TYPE"].ToString(), SGST.ToString(), xmlWriter);
                WriteDutyHead("IGST", "Based " + row["CALCULATION TYPE"].ToString(), IGSTTax.ToString(), xmlWriter);
                WriteDutyHead("Cess", "Based " + row["CALCULATION TYPE"].ToString(), row["CESS"].ToString(), xmlWriter);

                xmlWriter.WriteEndElement(); // STATEWISEDETAILS.LIST

            xmlWriter.WriteEndElement(); // GSTDETAILS.LIST

            xmlWriter.WriteStartElement("HSNDETAILS.LIST");

            xmlWriter.WriteStartElement("APPLICABLEFROM");
            xmlWriter.WriteString(row["APPLICABLE FROM"].ToString().FormatDate());
            xmlWriter.WriteEndElement(); // APPLICABLEFROM

            xmlWriter.WriteStartElement("HSNCODE");
            xmlWriter.WriteString(row["HSN/SAC"].ToString());
            xmlWriter.WriteEndElement(); // HSNCODE

            // When IsColumnPresent reports false, the HSN element is left out entirely rather than
            // written empty.
            if(row.Table.IsColumnPresent("HSNDESC"))
            {
                xmlWriter.WriteStartElement("HSN");
                xmlWriter.WriteString(row["HSNDESC"].ToString());
                xmlWriter.WriteEndElement(); // HSN
            }

            xmlWriter.WriteStartElement("SRCOFHSNDETAILS");
            xmlWriter.WriteString("Specify Details Here");
            xmlWriter.WriteEndElement(); // SRCOFHSNDETAILS

            xmlWriter.WriteEndElement(); // HSNDETAILS.LIST

            xmlWriter.WriteStartElement("DENOMINATOR");
            xmlWriter.WriteString(row["EQUAL TO"].ToString());
            xmlWriter.WriteEndElement(); // DENOMINATOR

            xmlWriter.WriteStartElement("CONVERSION");
            xmlWriter.WriteString(row["WHERE"].ToString());
            xmlWriter.WriteEndElement(); // CONVERSION

            xmlWriter.WriteStartElement("GSTREPUOM");
            xmlWriter.WriteString(row["REPORTING UQC"].ToString());
            xmlWriter.WriteEndElement(); // GSTREPUOM

            xmlWriter.WriteStartElement("STANDARDCOSTLIST.LIST");

            xmlWriter.WriteStartElement("DATE");
            xmlWriter.WriteString(row["APPLICABLE FROM1"].ToString().FormatDate());
            xmlWriter.WriteEndElement(); // DATE

            xmlWriter.WriteStartElement("RATE");
            xmlWriter.WriteString(row["RATE1"].ToString());
            xmlWriter.WriteEndElement(); // RATE

            xmlWriter.WriteEndElement(); // STANDARDCOSTLIST.LIST

            xmlWriter.WriteStartElement("STANDARDPRICELIST.LIST");

            xmlWriter.WriteStartElement("DATE");
            xmlWriter.WriteString(row["APPLICABLE FROM2"].ToString().FormatDate());
            xmlWriter.WriteEndElement(); // DATE

            xmlWriter.WriteStartElement("RATE");
            xmlWriter.WriteString(row["RATE2"].ToString());
            xmlWriter.WriteEndElement(); // RATE

            xmlWriter.WriteEndElement(); // STANDARDPRICELIST.LIST

            xmlWriter.WriteStartElement("COSTINGMETHOD");
            xmlWriter.WriteString(row["COSTING"].ToString());
            xmlWriter.WriteEndElement(); // COSTINGMETHOD

            xmlWriter.WriteStartElement("VALUATIONMETHOD");
            xmlWriter.WriteString(row["MARKET VALUATION"].ToString());
            xmlWriter.WriteEndElement(); // VALUATIONMETHOD

            xmlWriter.WriteStartElement("LANGUAGENAME.LIST");
            xmlWriter.WriteStartElement("NAME.LIST");
            xmlWriter.WriteAttributeString("TYPE", "String");
            // NAME.LIST holds the item name first and the alias second; the second NAME element is
            // written unconditionally from the Alias cell.
            xmlWriter.WriteStartElement("NAME");
            xmlWriter.WriteString(name);
            xmlWriter.WriteEndElement(); // name
            xmlWriter.WriteStartElement("NAME");
            xmlWriter.WriteString(row["Alias"].ToString().ToTallyString());
            xmlWriter.WriteEndElement(); // name

            xmlWriter.WriteEndElement(); // name.list

            xmlWriter.WriteEndElement(); // languagename.list

            xmlWriter.WriteStartElement("MRPDETAILS.LIST");

            xmlWriter.WriteStartElement("FROMDATE");
            xmlWriter.WriteString(row["APPLICABLE FROM"].ToString().FormatDate());
            xmlWriter.WriteEndElement(); // FROMDATE

            xmlWriter.WriteStartElement("MRPRATEDETAILS.LIST");

            xmlWriter.WriteStartElement("STATENAME");
            xmlWriter.WriteRaw("&#4;Any");
            xmlWriter.WriteEndElement(); // STATENAME

            xmlWriter.WriteStartElement("MRPRATE");
            xmlWriter.WriteString(row["MRP"].ToString());
            xmlWriter.WriteEndElement(); // MRPRATE

            xmlWriter.WriteEndElement(); // MRPRATEDETAILS.LIST

            xmlWriter.WriteEndElement(); // MRPDETAILS.LIST

            xmlWriter.WriteStartElement("ISBATCHWISEON");
            xmlWriter.WriteString(row["MAINTAIN BATCHES"].ToString());
            xmlWriter.WriteEndElement(); // ISBATCHWISEON

            xmlWriter.WriteStartElement("HASMFGDATE");
            xmlWriter.WriteString(row["TRACK MF DATE"].ToString());
            xmlWriter.WriteEndElement(); // HASMFGDATE

            xmlWriter.WriteStartElement("ISPERISHABLEON");
            xmlWriter.WriteString(row["EXPIRY DATES"].ToString());
            xmlWriter.WriteEndElement(); // ISPERISHABLEON

            xmlWriter.WriteStartElement("BATCHALLOCATIONS.LIST");

            xmlWriter.WriteStartElement("GODOWNNAME");
            xmlWriter.WriteString(row["GODOWN"].ToString());
            xmlWriter.WriteEndElement(); // GODOWNNAME

            xmlWriter.WriteStartElement("BATCHNAME");
            // Every item's allocation carries this same fixed batch name.
            xmlWriter.WriteRaw("Primary Batch");
            xmlWriter.WriteEndElement(); // BATCHNAME

            xmlWriter.WriteStartElement("OPENINGBALANCE");
            xmlWriter.WriteString(row["QUANTITY"].ToString());
            xmlWriter.WriteEndElement(); // OPENINGBALANCE

            xmlWriter.WriteStartElement("OPENINGVALUE");
            xmlWriter.WriteString("-" + row["VALUE"].ToString());
            xmlWriter.WriteEndElement(); // OPENINGVALUE

            xmlWriter.WriteStartElement("OPENINGRATE");
            xmlWriter.WriteString(row["RATE"].ToString());
            xmlWriter.WriteEndElement(); // OPENINGRATE

            xmlWriter.WriteEndElement(); // BATCHALLOCATIONS.LIST

            // These close STOCKITEM and then TALLYMESSAGE; dropping either would nest the next
            // row's TALLYMESSAGE inside this one.
            xmlWriter.WriteEndElement(); // stockitem

            xmlWriter.WriteEndElement(); // TALLYMESSAGE
        }

        // Write GST dutyHeadDetails
        private static void WriteDutyHead(string dutyhead, string rateValuationType, string taxRate, XmlWriter xmlWriter)
        {
            // Emits one RATEDETAILS.LIST holding the head name, valuation type and rate. The rate
            // gets a leading space: a taxRate of "9" becomes " 9", and an empty cess cell becomes
            // a single space.
            xmlWriter.WriteStartElement("RATEDETAILS.LIST");
            xmlWriter.WriteStartElement("GSTRATEDUTYHEAD");
            xmlWriter.WriteString(dutyhead);
            xmlWriter.WriteEndElement(); // GSTRATEDUTYHEAD
            xmlWriter.WriteStartElement("GSTRATEVALUATIONTYPE");
            xmlWriter.WriteString(rateValuationType);
            xmlWriter.WriteEndElement(); // GSTRATEVALUATIONTYPE
            xmlWriter.WriteStartElement("GSTRATE");
            xmlWriter.WriteString(" " + taxRate);
            xmlWriter.WriteEndElement(); // GSTRATE
            xmlWriter.WriteEndElement(); // RATEDETAILS.LIST
        }
    }
}
