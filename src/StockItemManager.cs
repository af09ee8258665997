/*
 * Turns each row of a DataTable into a STOCKITEM master and returns them all as one Tally import
 * envelope in an XML string. ConvertToXml writes the envelope and request description once, then
 * passes every row to WriteTallyMessage. That method writes the item's fields, GST rate details,
 * HSN block, cost and price lists, names, MRP and a batch allocation, using static helpers for the
 * repeated RATEDETAILS.LIST blocks. IsWritable guards each optional element, but it returns true,
 * so every guarded element is written and each column it names must exist in the table. The
 * ExtraInfo argument is not read.
 */
namespace ExcelToTally
{
    using System;
    using System.Data;
    using System.IO;
    using System.Xml;

    public class StockItemManager : IAccount
    {
        /// <summary>
        /// Converts the table data to XML.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="info">The information.</param>
        /// <returns>The XML representation of the table data.</returns>
        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            // With Fragment conformance and the declaration omitted, the output starts directly at
            // ENVELOPE with no "<?xml" line. Indent puts each element on its own line.
            XmlWriterSettings xmlSettings = new XmlWriterSettings
            {
                ConformanceLevel = ConformanceLevel.Fragment,
                OmitXmlDeclaration = true,
                Indent = true,
            };

            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, xmlSettings))
                {
                    // Nesting is ENVELOPE > HEADER > TALLYREQUEST, then BODY > IMPORTDATA >
                    // REQUESTDESC and REQUESTDATA. Each WriteEndElement below closes the most
                    // recently opened element, so starts and ends must stay paired in this order.
                    xmlWriter.WriteStartElement("ENVELOPE");

                    xmlWriter.WriteStartElement("HEADER");
                    xmlWriter.WriteStartElement("TALLYREQUEST");
                    xmlWriter.WriteString("Import Data");
                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement("BODY");

                    xmlWriter.WriteStartElement("IMPORTDATA");
                    xmlWriter.WriteStartElement("REQUESTDESC");
                    xmlWriter.WriteStartElement("REPORTNAME");
                    xmlWriter.WriteString("All Masters");
                    xmlWriter.WriteEndElement();
                    // Called while REQUESTDESC is still open, so whatever AddCompanyTag writes
                    // lands inside REQUESTDESC, after REPORTNAME.
                    AccountCommon.AddCompanyTag(xmlWriter);
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement("REQUESTDATA");

                    // One TALLYMESSAGE per row, in the table's row order. An empty table leaves
                    // REQUESTDATA with no children, and the writer emits it as a self-closing
                    // element.
                    foreach (DataRow row in table.Rows)
                    {
                        this.WriteTallyMessage(row, xmlWriter);
                    }

                    // Closes REQUESTDATA, then IMPORTDATA, then BODY. The end call below closes
                    // ENVELOPE.
                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteEndElement();
                    // Close flushes the writer's buffer into stringWriter. The text is read after
                    // the inner using block ends, so the returned string is complete.
                    xmlWriter.Close();
                }

                // Collapses a doubly escaped ampersand back to a single escape. This covers row
                // text that already held "&amp;" and was escaped again by WriteString.
                return stringWriter.ToString().Replace("&amp;amp;", "&amp;");
            }
        }

        /// <summary>
        /// Writes one TALLYMESSAGE/STOCKITEM for a row; the child elements appear in the order of
        /// the calls below. Some constant children are written for every row. Every column lookup
        /// here uses the row indexer, which throws ArgumentException for a column the table lacks.
        /// </summary>
        private void WriteTallyMessage(DataRow row, XmlWriter xmlWriter)
        {
            // Computed once and used twice: as the STOCKITEM NAME attribute and as the first NAME
            // in LANGUAGENAME.LIST. This keeps the two values identical.
            string name = row["NAME"].ToTallyString();
            xmlWriter.WriteStartElement("TALLYMESSAGE");

            xmlWriter.WriteStartElement("STOCKITEM");
            xmlWriter.WriteAttributeString("NAME", name);

            if (this.IsWritable(row, "PART NO"))
            {
                xmlWriter.WriteStartElement("MAILINGNAME.LIST");
                xmlWriter.WriteString(row["PART NO"].ToString());
                xmlWriter.WriteEndElement();
            }

            if (this.IsWritable(row, "Under"))
            {
                xmlWriter.WriteStartElement("PARENT");
                xmlWriter.WriteString(row["Under"].ToTallyString());

                xmlWriter.WriteEndElement();
            }

            if (this.IsWritable(row, "CATEGORY"))
            {
                xmlWriter.WriteStartElement("CATEGORY");
                xmlWriter.WriteString(row["CATEGORY"].ToTallyString());

                xmlWriter.WriteEndElement();
            }

            if (this.IsWritable(row, "GST APPLICABLE"))
            {
                xmlWriter.WriteStartElement("GSTAPPLICABLE");
                // WriteRaw keeps the character reference unescaped. WriteString would turn the
                // ampersand into "&amp;". The cell text after it is also written raw, so it is not
                // escaped.
                xmlWriter.WriteRaw("&#4;" + row["GST APPLICABLE"].ToString());
                xmlWriter.WriteEndElement();
            }

            // Written with no content for every row, so it comes out self-closing. The same holds
            // for SALESTAXCESSAPPLICABLE below.
            xmlWriter.WriteStartElement("TAXCLASSIFICATIONNAME");

            xmlWriter.WriteEndElement();

            if (this.IsWritable(row, "TYPE OF SUPPLY"))
            {
                xmlWriter.WriteStartElement("GSTTYPEOFSUPPLY");
                xmlWriter.WriteString(row["TYPE OF SUPPLY"].ToString());
                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteStartElement("SALESTAXCESSAPPLICABLE");

            xmlWriter.WriteEndElement();

            if (this.IsWritable(row, "UNITS"))
            {
                xmlWriter.WriteStartElement("BASEUNITS");
                xmlWriter.WriteString(row["UNITS"].ToString());
                xmlWriter.WriteEndElement();
            }

            if (this.IsWritable(row, "ALTERNATE UNITS"))
            {
                xmlWriter.WriteStartElement("ADDITIONALUNITS");
                xmlWriter.WriteString(row["ALTERNATE UNITS"].ToString());

                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteStartElement("ASORIGINAL");

            xmlWriter.WriteString("YES");

            xmlWriter.WriteEndElement();

            // GODOWN, QUANTITY, VALUE and RATE are written here at item level and again inside
            // BATCHALLOCATIONS.LIST. Both places therefore carry the same opening figures.
            if (this.IsWritable(row, "GODOWN"))
            {
                xmlWriter.WriteStartElement("GODOWNNAME");
                xmlWriter.WriteString(row["GODOWN"].ToString());
                xmlWriter.WriteEndElement();
            }

            if (this.IsWritable(row, "QUANTITY"))
            {
                xmlWriter.WriteStartElement("OPENINGBALANCE");
                xmlWriter.WriteString(row["QUANTITY"].ToString());
                xmlWriter.WriteEndElement();
            }

            if (this.IsWritable(row, "VALUE"))
            {
                xmlWriter.WriteStartElement("OPENINGVALUE");
                // The cell text is prefixed with "-" without being parsed; for example, 1500
                // becomes "-1500".
                xmlWriter.WriteString("-" + row["VALUE"].ToString());
                xmlWriter.WriteEndElement();
            }

            if (this.IsWritable(row, "RATE"))
            {
                xmlWriter.WriteStartElement("OPENINGRATE");
                xmlWriter.WriteString(row["RATE"].ToString());
                xmlWriter.WriteEndElement();
            }

            ///// Stock Item Multiple GST Rates List Start
            xmlWriter.WriteStartElement("GSTDETAILS.LIST");

            // APPLICABLE FROM supplies three dates: this GST date, the HSN date and the MRP
            // FROMDATE.
            if (this.IsWritable(row, "APPLICABLE FROM"))
            {
                xmlWriter.WriteStartElement("APPLICABLEFROM");
                xmlWriter.WriteString(DateHelper.FormatDate(row["APPLICABLE FROM"].ToString()));
                xmlWriter.WriteEndElement();
            }

            if (this.IsWritable(row, "GST TAXABILITY"))
            {
                xmlWriter.WriteStartElement("TAXABILITY");
                xmlWriter.WriteString(row["GST TAXABILITY"].ToString());
                xmlWriter.WriteEndElement();
            }

            // From here to the end of GSTDETAILS.LIST, each flag and label is a fixed string that
            // does not depend on the row.
            xmlWriter.WriteStartElement("SRCOFGSTDETAILS");
            xmlWriter.WriteString("Specify Details Here");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("GSTCALCSLABONMRP");
            xmlWriter.WriteString("No");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("ISREVERSECHARGEAPPLICABLE");
            xmlWriter.WriteString("No");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("ISNONGSTGOODS");
            xmlWriter.WriteString("No");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("GSTINELIGIBLEITC");
            xmlWriter.WriteString("No");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("INCLUDEEXPFORSLABCALC");
            xmlWriter.WriteString("No");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("STATEWISEDETAILS.LIST");

            xmlWriter.WriteStartElement("STATENAME");
            // Written raw, like the GST APPLICABLE value. This text has a space after the
            // character reference; the STATENAME in MRPRATEDETAILS.LIST has none.
            xmlWriter.WriteRaw("&#4; Any");
            xmlWriter.WriteEndElement();

            double igst = 0.00d;

            if (!string.IsNullOrEmpty(row["INTEGRATED TAX"].ToString()))
            {
                igst = Convert.ToDouble(row["INTEGRATED TAX"]);
            }

            // Half of the integrated rate goes to each of CGST and SGST/UTGST. For example, 18
            // gives 9, 5 gives 2.5 and 0.25 gives 0.125.
            double gst = igst / 2;

            // The three blocks are written in the order CGST, SGST/UTGST, IGST. double.ToString
            // uses the current culture, so the decimal separator in 2.5 follows that culture.
            WriteGstRateDetail(
                "CGST",
                "Based on Value",
                gst.ToString(),
                xmlWriter);

            WriteGstRateDetail(
                "SGST/UTGST",
                "Based on Value",
                gst.ToString(),
                xmlWriter);

            WriteGstRateDetail(
                "IGST",
                "Based on Value",
                igst.ToString(),
                xmlWriter);

            // The CESS cell is passed as raw text; WriteCess decides whether a rate is written at
            // all.
            WriteCess("Cess", row["CESS"].ToString(), xmlWriter);

            // State Cess gets a duty head and valuation type but no GSTRATE element.
            WriteGstRateAdValoremDetail("State Cess", "Based on Value", xmlWriter);

            // The whitespace text gives this element content, so it is written with a start and
            // end tag rather than self-closing. The two TEMP lists below work the same way.
            xmlWriter.WriteStartElement("GSTSLABRATES.LIST");
            xmlWriter.WriteString("        ");
            xmlWriter.WriteEndElement();

            // Closes STATEWISEDETAILS.LIST. The two TEMP lists that follow are siblings of it
            // inside GSTDETAILS.LIST, which is closed after them.
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("TEMPGSTITEMSLABRATES.LIST");
            xmlWriter.WriteString("       ");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("TEMPGSTDETAILSLABRATES.LIST");
            xmlWriter.WriteString("       ");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
            //// Stock Item Multiple GST Rates List End

            //// GST Classification(HSN) List Start
            if (this.IsWritable(row, "HSN/SAC"))
            {
                // The HSN/SAC guard controls the whole HSNDETAILS.LIST, not just HSNCODE.
                xmlWriter.WriteStartElement("HSNDETAILS.LIST");

                if (this.IsWritable(row, "APPLICABLE FROM"))
                {
                    xmlWriter.WriteStartElement("APPLICABLEFROM");
                    xmlWriter.WriteString(DateHelper.FormatDate(row["APPLICABLE FROM"].ToString()));
                    xmlWriter.WriteEndElement();
                }

                xmlWriter.WriteStartElement("HSNCODE");
                xmlWriter.WriteString(row["HSN/SAC"].ToString());
                xmlWriter.WriteEndElement();

                // HSNDESC is checked with IsColumnPresent rather than IsWritable, so this element
                // depends on whether the table has that column.
                if (row.Table.IsColumnPresent("HSNDESC"))
                {
                    xmlWriter.WriteStartElement("HSN");
                    xmlWriter.WriteString(row["HSNDESC"].ToString());
                    xmlWriter.WriteEndElement();
                }

                xmlWriter.WriteStartElement("SRCOFHSNDETAILS");
                xmlWriter.WriteString("Specify Details Here");
                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndElement();
            }

            //// GST Classification(HSN) List End

            //// Alternate Units of Measure for Reporting List Start

            if (this.IsWritable(row, "EQUAL TO"))
            {
                // DENOMINATOR and CONVERSION are written directly under STOCKITEM, not inside a
                // list element.
                xmlWriter.WriteStartElement("DENOMINATOR");
                xmlWriter.WriteString(row["EQUAL TO"].ToString());
                xmlWriter.WriteEndElement();
            }

            if (this.IsWritable(row, "WHERE"))
            {
                xmlWriter.WriteStartElement("CONVERSION");
                xmlWriter.WriteString(row["WHERE"].ToString());
                xmlWriter.WriteEndElement();
            }

            if (this.IsWritable(row, "REPORTING UQC"))
            {
                xmlWriter.WriteStartElement("GSTREPUOM");
                xmlWriter.WriteString(row["REPORTING UQC"].ToString());
                xmlWriter.WriteEndElement();
            }

            //// Alternate Units of Measure for Reporting List End

            //// Standard Cost List Start

            xmlWriter.WriteStartElement("STANDARDCOSTLIST.LIST");
            // The cost list takes its date and rate from the columns suffixed 1; the price list
            // below uses the columns suffixed 2. The list element is written even when both
            // children are skipped.
            if (this.IsWritable(row, "APPLICABLE FROM1"))
            {
                xmlWriter.WriteStartElement("DATE");
                xmlWriter.WriteString(DateHelper.FormatDate(row["APPLICABLE FROM1"].ToString()));
                xmlWriter.WriteEndElement();
            }

            if (this.IsWritable(row, "RATE1"))
            {
                xmlWriter.WriteStartElement("RATE");
                xmlWriter.WriteString(row["RATE1"].ToString());
                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteEndElement();

            //// Standard Cost List End

            //// Standard Price List Start

            xmlWriter.WriteStartElement("STANDARDPRICELIST.LIST");
            // Same layout as the cost list, but with APPLICABLE FROM2 and RATE2.
            if (this.IsWritable(row, "APPLICABLE FROM2"))
            {
                xmlWriter.WriteStartElement("DATE");
                xmlWriter.WriteString(DateHelper.FormatDate(row["APPLICABLE FROM2"].ToString()));
                xmlWriter.WriteEndElement();
            }

            if (this.IsWritable(row, "RATE2"))
            {
                xmlWriter.WriteStartElement("RATE");
                xmlWriter.WriteString(row["RATE2"].ToString());
                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteEndElement();
            //// Standard Price List End

            if (this.IsWritable(row, "COSTING"))
            {
                xmlWriter.WriteStartElement("COSTINGMETHOD");
                xmlWriter.WriteString(row["COSTING"].ToString());

                xmlWriter.WriteEndElement();
            }

            if (this.IsWritable(row, "MARKET VALUATION"))
            {
                xmlWriter.WriteStartElement("VALUATIONMETHOD");
                xmlWriter.WriteString(row["MARKET VALUATION"].ToString());
                xmlWriter.WriteEndElement();
            }

            //// Primary Name With Language Start

            xmlWriter.WriteStartElement("LANGUAGENAME.LIST");

            // The first NAME is the item name; the optional second one holds the alias. The two
            // end calls below close NAME.LIST and then LANGUAGENAME.LIST.
            xmlWriter.WriteStartElement("NAME.LIST");
            xmlWriter.WriteAttributeString("TYPE", "String");
            xmlWriter.WriteStartElement("NAME");
            xmlWriter.WriteString(name);
            xmlWriter.WriteEndElement();

            if (this.IsWritable(row, "Alias"))
            {
                xmlWriter.WriteStartElement("NAME");
                xmlWriter.WriteString(row["Alias"].ToString().ToTallyString());
                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();

            //// Primary Name With Language End

            //// MRP Details List Start

            xmlWriter.WriteStartElement("MRPDETAILS.LIST");

            if (this.IsWritable(row, "APPLICABLE FROM"))
            {
                xmlWriter.WriteStartElement("FROMDATE");
                xmlWriter.WriteString(DateHelper.FormatDate(row["APPLICABLE FROM"].ToString()));
                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteStartElement("MRPRATEDETAILS.LIST");

            xmlWriter.WriteStartElement("STATENAME");
            // Written raw so the character reference stays unescaped, with no space before Any.
            xmlWriter.WriteRaw("&#4;Any");
            xmlWriter.WriteEndElement();

            if (this.IsWritable(row, "MRP"))
            {
                xmlWriter.WriteStartElement("MRPRATE");
                xmlWriter.WriteString(row["MRP"].ToString());
                xmlWriter.WriteEndElement();
            }

            // Closes MRPRATEDETAILS.LIST; the next end call closes MRPDETAILS.LIST.
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
            //// MRP Details List End

            if (this.IsWritable(row, "MAINTAIN BATCHES"))
            {
                // The batch, manufacturing-date and expiry flags copy the cell text unchanged.
                xmlWriter.WriteStartElement("ISBATCHWISEON");
                xmlWriter.WriteString(row["MAINTAIN BATCHES"].ToString());
                xmlWriter.WriteEndElement();
            }

            if (this.IsWritable(row, "TRACK MF DATE"))
            {
                xmlWriter.WriteStartElement("HASMFGDATE");
                xmlWriter.WriteString(row["TRACK MF DATE"].ToString());
                xmlWriter.WriteEndElement();
            }

            if (this.IsWritable(row, "EXPIRY DATES"))
            {
                xmlWriter.WriteStartElement("ISPERISHABLEON");
                xmlWriter.WriteString(row["EXPIRY DATES"].ToString());
                xmlWriter.WriteEndElement();
            }

            //// Batch Allocation List Start

            xmlWriter.WriteStartElement("BATCHALLOCATIONS.LIST");

            if (this.IsWritable(row, "GODOWN"))
            {
                xmlWriter.WriteStartElement("GODOWNNAME");
                xmlWriter.WriteString(row["GODOWN"].ToString());
                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteStartElement("BATCHNAME");
            // The literal contains no markup characters, so WriteRaw produces the same text
            // WriteString would.
            xmlWriter.WriteRaw("Primary Batch");
            xmlWriter.WriteEndElement();

            if (this.IsWritable(row, "QUANTITY"))
            {
                xmlWriter.WriteStartElement("OPENINGBALANCE");
                xmlWriter.WriteString(row["QUANTITY"].ToString());
                xmlWriter.WriteEndElement();
            }

            if (this.IsWritable(row, "VALUE"))
            {
                xmlWriter.WriteStartElement("OPENINGVALUE");
                // Gives the same "-" plus cell text as the item-level OPENINGVALUE.
                xmlWriter.WriteString($"-{row["VALUE"]}");
                xmlWriter.WriteEndElement();
            }

            if (this.IsWritable(row, "RATE"))
            {
                xmlWriter.WriteStartElement("OPENINGRATE");
                xmlWriter.WriteString(row["RATE"].ToString());
                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteEndElement();
            //// Batch Allocation List End

            xmlWriter.WriteEndElement();
            // The previous end call closes STOCKITEM; this one closes TALLYMESSAGE.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Ignores both arguments and returns true, so every guarded block in WriteTallyMessage is
        /// written.
        /// </summary>
        private bool IsWritable(DataRow row, string columnName)
        {
            return true;
        }

        /// <summary>
        /// Writes one RATEDETAILS.LIST with duty head, valuation type and rate. The rate gets a
        /// leading space, so "9" is written as " 9".
        /// </summary>
        private static void WriteGstRateDetail(string rateDutyHead, string evaluationType, string rate, XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("RATEDETAILS.LIST");

            xmlWriter.WriteStartElement("GSTRATEDUTYHEAD");
            xmlWriter.WriteString(rateDutyHead);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("GSTRATEVALUATIONTYPE");
            xmlWriter.WriteString(evaluationType);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("GSTRATE");
            xmlWriter.WriteString($" {rate}");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Only a rate that parses as a positive double counts. "4.50" gives "Based on Value" and
        /// GSTRATE " 4.5", because the parsed value is re-formatted. An empty cell, "0", "-1" or
        /// "abc" gives the raw Not Applicable valuation and no GSTRATE element.
        /// </summary>
        private static void WriteCess(string rateDutyHead, string rate, XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("RATEDETAILS.LIST");

            xmlWriter.WriteStartElement("GSTRATEDUTYHEAD");
            xmlWriter.WriteString(rateDutyHead);
            xmlWriter.WriteEndElement();

            double value = 0.00d;
            bool isValidNumber = double.TryParse(rate, out value) && value > 0;

            xmlWriter.WriteStartElement("GSTRATEVALUATIONTYPE");
            if (isValidNumber)
            {
                xmlWriter.WriteString("Based on Value");
            }
            else
            {
                xmlWriter.WriteRaw("&#4; Not Applicable");
            }

            xmlWriter.WriteEndElement();

            if (isValidNumber)
            {
                xmlWriter.WriteStartElement("GSTRATE");
                xmlWriter.WriteString($" {value.ToString()}");
                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes a RATEDETAILS.LIST that has a duty head and valuation type but no rate.
        /// </summary>
        private static void WriteGstRateAdValoremDetail(string rateDutyHead, string evaluationType, XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("RATEDETAILS.LIST");

            xmlWriter.WriteStartElement("GSTRATEDUTYHEAD");
            xmlWriter.WriteString(rateDutyHead);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("GSTRATEVALUATIONTYPE");
            xmlWriter.WriteString(evaluationType);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
        }
    }
}
