/*
 * Turns a sequence of existing vouchers into one Tally import envelope in which each voucher is
 * marked for deletion, sends it, and parses the reply. Delete is the entry point. BuildDeleteXml
 * writes the envelope header and request description, then calls WriteDeleteMessage once per
 * voucher inside REQUESTDATA. WriteElement writes each text-only child tag.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace ExcelToTally
{
    /// <summary>
    /// Builds and sends Tally delete-voucher requests via XML import.
    /// A voucher is deleted with <c>ACTION="Delete"</c> combined with its REMOTEID,
    /// stated on the VOUCHER tag.
    /// </summary>
    public static class TallyVoucherDelete
    {
        public static TallyResponseData Delete(IEnumerable<ExistingTallyVoucher> vouchers)
        {
            // All vouchers go into a single request, so an empty sequence still sends an envelope
            // whose REQUESTDATA is empty.
            string requestXml = BuildDeleteXml(vouchers);
            string toReturn = TallyODBCManager.SendRequest(requestXml, 600000, false);
            return TallyResponseParser.Parse(toReturn);
        }

        public static string BuildDeleteXml(IEnumerable<ExistingTallyVoucher> vouchers)
        {
            // Fragment conformance with no declaration makes the output begin directly at
            // ENVELOPE.
            XmlWriterSettings settings = new XmlWriterSettings
            {
                ConformanceLevel = ConformanceLevel.Fragment,
                OmitXmlDeclaration = true,
                Indent = true
            };

            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(stringWriter, settings))
                {
                    writer.WriteStartElement("ENVELOPE");
                    writer.WriteStartElement("HEADER");
                    WriteElement(writer, "TALLYREQUEST", "Import Data");
                    writer.WriteEndElement();
                    writer.WriteStartElement("BODY");
                    writer.WriteStartElement("IMPORTDATA");
                    writer.WriteStartElement("REQUESTDESC");
                    WriteElement(writer, "REPORTNAME", "All Masters");
                    AccountCommon.AddCompanyTag(writer);
                    writer.WriteEndElement();
                    writer.WriteStartElement("REQUESTDATA");

                    foreach (ExistingTallyVoucher voucher in vouchers)
                        WriteDeleteMessage(writer, voucher);

                    // These four calls close REQUESTDATA, IMPORTDATA, BODY and ENVELOPE, in that
                    // order.
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }

                // The text is read only after the XmlWriter has been disposed, because disposing
                // it flushes its buffered output into the StringWriter.
                return stringWriter.ToString();
            }
        }

        private static void WriteDeleteMessage(XmlWriter writer, ExistingTallyVoucher voucher)
        {
            // The date goes out as a four-digit year, two-digit month and two-digit day with no
            // separators, whatever the current thread's culture is.
            string date = voucher.Date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);

            writer.WriteStartElement("TALLYMESSAGE");
            writer.WriteStartElement("VOUCHER");
            // XmlWriter needs attributes written before any child element, so all three attributes
            // come before DATE and VOUCHERTYPENAME. The voucher type is sent twice, as an
            // attribute and as a child.
            writer.WriteAttributeString("REMOTEID", voucher.TallyId);
            writer.WriteAttributeString("VCHTYPE", voucher.VoucherTypeName);
            writer.WriteAttributeString("ACTION", "Delete");
            WriteElement(writer, "DATE", date);
            WriteElement(writer, "VOUCHERTYPENAME", voucher.VoucherTypeName);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        private static void WriteElement(XmlWriter writer, string name, string value)
        {
            writer.WriteStartElement(name);
            // WriteString escapes characters such as ampersands and angle brackets, so values are
            // sent as literal text.
            writer.WriteString(value);
            writer.WriteEndElement();
        }
    }
}
