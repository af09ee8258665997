/*
 * Groups the rows of a stock-journal table by their SL No value and writes one Stock Journal
 * VOUCHER per group inside a Vouchers import envelope. ConvertToXml finds the distinct SL No
 * values and passes each one to WriteVoucher. WriteVoucher re-selects all rows with that value,
 * takes the voucher-level fields from the first of them, and then calls OutwardInventory and
 * InwardInventory for every row. All methods share one XmlWriter, so the element nesting spans the
 * calls.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;

namespace ExcelToTally
{
    public class Stock_journal_manager : IAccount
    {

        public string ConvertToXml(DataTable table,ExtraInfo info)
        {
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
                    xmlWriter.WriteString("Vouchers");
                    xmlWriter.WriteEndElement(); // reportname

                    AccountCommon.AddCompanyTag(xmlWriter);

                    xmlWriter.WriteEndElement(); // REquestDesc

                    // Request data begins
                    xmlWriter.WriteStartElement("REQUESTDATA");

                    // ToTable with distinct set to true returns one row per different SL No value.
                    // Rows sharing a number need not be adjacent: with SL No values 1, 2, 1, the
                    // two rows numbered 1 end up in the same voucher.
                    var vw = new DataView(table);
                    var distinctValues = vw.ToTable(true, "SL No");
                    foreach (DataRow row in distinctValues.Rows)
                    {
                        WriteVoucher(table, row, xmlWriter);
                    }

                    // Request data ends
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteEndElement(); // IMPORTDATA
                    xmlWriter.WriteEndElement(); // BODY
                    xmlWriter.WriteEndElement(); // ENVELOPE
                    xmlWriter.Close();
                }
                // Unlike the master exporters, "&amp;" is left escaped here.
                return stringWriter.ToString();
            }
        }

        private void WriteVoucher(DataTable table, DataRow initRow, XmlWriter xmlWriter)
        {
            // Rows with no SL No are fetched with IS NULL and together form one voucher. Otherwise
            // the value is compared as quoted text with each single quote doubled, as the filter
            // syntax requires; an SL No of 7'B gives the filter [SL No]='7''B'.
            var rows = initRow.IsNull("SL No")
                ? table.Select("[SL No] IS NULL")
                : table.Select("[SL No]='" + initRow["SL No"]?.ToString().Replace("'", "''") + "'");
            // The first matching row alone supplies the date, voucher number, reference and
            // narration; those cells on later rows of the group are ignored.
            var row = rows[0];
            xmlWriter.WriteStartElement("TALLYMESSAGE");
            xmlWriter.WriteStartElement("VOUCHER");
            xmlWriter.WriteAttributeString("VCHTYPE", "Stock Journal");
            // GetUniqueRemoteID is called once per voucher. All four attributes must be written
            // before the DATE child element opens.
            xmlWriter.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            xmlWriter.WriteAttributeString("ACTION", "Create");
            xmlWriter.WriteAttributeString("OBJVIEW", "Consumption Voucher View");
            xmlWriter.WriteStartElement("DATE");
            xmlWriter.WriteString(row["Date"].ToString().FormatDate());
            xmlWriter.WriteEndElement(); // date


            xmlWriter.WriteStartElement("VOUCHERTYPENAME");
            xmlWriter.WriteString("Stock Journal");
            xmlWriter.WriteEndElement(); // vouchertypename

            xmlWriter.WriteStartElement("VOUCHERNUMBER");
            xmlWriter.WriteString(row["VOUCHER NO#"].ToString());
            xmlWriter.WriteEndElement(); // vouchernumber

            xmlWriter.WriteStartElement("PERSISTEDVIEW");
            xmlWriter.WriteString("Consumption Voucher View");
            xmlWriter.WriteEndElement(); // persistedview
            xmlWriter.WriteStartElement("VCHGSTCLASS");
            xmlWriter.WriteString("");
            xmlWriter.WriteEndElement(); // VCHGSTCLASS

            xmlWriter.WriteStartElement("VCHENTRYMODE");
            xmlWriter.WriteString("Use for Stock Journal");
            xmlWriter.WriteEndElement(); // VCHENTRYMODE

            // The destination godown is a fixed literal, independent of the GODOWN IN column used
            // in the inward batch allocations.
            xmlWriter.WriteStartElement("DESTINATIONGODOWN");
            xmlWriter.WriteString("Main Location");
            xmlWriter.WriteEndElement(); // DESTINATIONGODOWN

            // EFFECTIVEDATE repeats the DATE value, taken from the same cell.
            xmlWriter.WriteStartElement("EFFECTIVEDATE");
            xmlWriter.WriteString(row["Date"].ToString().FormatDate());
            xmlWriter.WriteEndElement(); // EFFECTIVEDATE

            xmlWriter.WriteStartElement("REFERENCE");
            xmlWriter.WriteString(row["REF NO"].ToString());
            xmlWriter.WriteEndElement(); // REFERENCE

            xmlWriter.WriteStartElement("NARRATION");
            xmlWriter.WriteString(row["NARRATION"].ToString());
            xmlWriter.WriteEndElement(); // NARRATION

            // Each row adds one outward entry followed by one inward entry, so a group of three
            // rows gives OUT, IN, OUT, IN, OUT, IN in row order.
            foreach (var r in rows)
            {
                OutwardInventory(r, xmlWriter);
                InwardInventory(r, xmlWriter);
            }
            // These close VOUCHER and then TALLYMESSAGE, the two elements opened at the start of
            // this method.
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes the produced item's entry with ISDEEMEDPOSITIVE set to NO and the AMOUNT IN text
        /// without any sign prefix.
        /// </summary>
        private void InwardInventory(DataRow row, XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("INVENTORYENTRIESIN.LIST");
            xmlWriter.WriteStartElement("STOCKITEMNAME");
            xmlWriter.WriteString(row["STOCK ITEM IN"].ToString());
            xmlWriter.WriteEndElement(); // STOCKITEMNAME
            xmlWriter.WriteStartElement("ISDEEMEDPOSITIVE");
            xmlWriter.WriteString("NO");
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("ISLASTDEEMEDPOSITIVE");
            xmlWriter.WriteString("NO");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("RATE");
            xmlWriter.WriteString(row["RATE IN"].ToString());
            xmlWriter.WriteEndElement();
            // Amount and quantity are read once and reused. The amount appears in the entry and in
            // its batch allocation, and the quantity appears four times, as ACTUALQTY and
            // BILLEDQTY at both levels.
            var value = row["AMOUNT IN"].ToString();
            xmlWriter.WriteStartElement("AMOUNT");
            xmlWriter.WriteString(value);
            xmlWriter.WriteEndElement();
            var qty = row["QTY IN"].ToString();
            xmlWriter.WriteStartElement("ACTUALQTY");
            xmlWriter.WriteString(qty);
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("BILLEDQTY");
            xmlWriter.WriteString(qty);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("BATCHALLOCATIONS.LIST");

            // MFDON takes the raw cell text, while the expiry date below goes through FormatDate.
            xmlWriter.WriteStartElement("MFDON");
            xmlWriter.WriteString(row["MFG DATE IN"].ToString());
            xmlWriter.WriteEndElement(); // MFDON

            xmlWriter.WriteStartElement("GODOWNNAME");
            xmlWriter.WriteString(row["GODOWN IN"].ToString());
            xmlWriter.WriteEndElement(); // GODOWNNAME

            xmlWriter.WriteStartElement("BATCHNAME");
            xmlWriter.WriteString(row["BATCH NO IN"].ToString());
            xmlWriter.WriteEndElement(); // BATCHNAME

            xmlWriter.WriteStartElement("AMOUNT");
            xmlWriter.WriteString(value);
            xmlWriter.WriteEndElement(); // AMOUNT

            xmlWriter.WriteStartElement("ACTUALQTY");
            xmlWriter.WriteString(qty);
            xmlWriter.WriteEndElement(); // ACTUALQTY
            xmlWriter.WriteStartElement("BILLEDQTY");
            xmlWriter.WriteString(qty);
            xmlWriter.WriteEndElement(); // BILLEDQTY

            // JD is a fixed literal, and P and the element text both carry the formatted expiry
            // date. The attributes are written before WriteString, as XmlWriter requires.
            xmlWriter.WriteStartElement("EXPIREYPERIOD");
            xmlWriter.WriteAttributeString("JD", "44651");
            xmlWriter.WriteAttributeString("P", row["EXPIRY DATE IN"].ToString().FormatDate());
            xmlWriter.WriteString(row["EXPIRY DATE IN"].ToString().FormatDate());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement(); // BATCHALLOCATIONS.LIST
            xmlWriter.WriteEndElement(); // inventoryentries.list
        }

        private void OutwardInventory(DataRow row, XmlWriter xmlWriter)
        {
            // The consumed item goes in the outward list, INVENTORYENTRIESOUT.LIST.
            xmlWriter.WriteStartElement("INVENTORYENTRIESOUT.LIST");
            xmlWriter.WriteStartElement("STOCKITEMNAME");
            xmlWriter.WriteString(row["STOCK ITEM OUT"].ToString());
            xmlWriter.WriteEndElement(); // STOCKITEMNAME
            xmlWriter.WriteStartElement("ISDEEMEDPOSITIVE");
            xmlWriter.WriteString("YES");
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("ISLASTDEEMEDPOSITIVE");
            xmlWriter.WriteString("YES");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("RATE");
            xmlWriter.WriteString(row["RATE OUT"].ToString());
            xmlWriter.WriteEndElement();
            // The amount is negated with a minus-sign prefix on the text: an AMOUNT OUT of 750
            // becomes "-750" in both the entry and its batch allocation, and an empty cell yields
            // "-".
            var value = "-" + row["AMOUNT OUT"].ToString();
            xmlWriter.WriteStartElement("AMOUNT");
            xmlWriter.WriteString(value);
            xmlWriter.WriteEndElement();
            var qty = row["QTY OUT"].ToString();
            xmlWriter.WriteStartElement("ACTUALQTY");
            xmlWriter.WriteString(qty);
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("BILLEDQTY");
            xmlWriter.WriteString(qty);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("BATCHALLOCATIONS.LIST");

            xmlWriter.WriteStartElement("MFDON");
            xmlWriter.WriteString(row["MFG DATE OUT"].ToString());
            xmlWriter.WriteEndElement(); // MFDON

            xmlWriter.WriteStartElement("GODOWNNAME");
            xmlWriter.WriteString(row["GODOWN OUT"].ToString());
            xmlWriter.WriteEndElement(); // GODOWNNAME

            xmlWriter.WriteStartElement("BATCHNAME");
            xmlWriter.WriteString(row["BATCH NO OUT"].ToString());
            xmlWriter.WriteEndElement(); // BATCHNAME

            xmlWriter.WriteStartElement("AMOUNT");
            xmlWriter.WriteString(value);
            xmlWriter.WriteEndElement(); // AMOUNT

            xmlWriter.WriteStartElement("ACTUALQTY");
            xmlWriter.WriteString(qty);
            xmlWriter.WriteEndElement(); // ACTUALQTY
            xmlWriter.WriteStartElement("BILLEDQTY");
            xmlWriter.WriteString(qty);
            xmlWriter.WriteEndElement(); // BILLEDQTY

            // This uses the same fixed JD value and formatted date pair as InwardInventory, read
            // here from EXPIRY DATE OUT.
            xmlWriter.WriteStartElement("EXPIREYPERIOD");
            xmlWriter.WriteAttributeString("JD", "44651");
            xmlWriter.WriteAttributeString("P", row["EXPIRY DATE OUT"].ToString().FormatDate());
            xmlWriter.WriteString(row["EXPIRY DATE OUT"].ToString().FormatDate());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement(); // BATCHALLOCATIONS.LIST
            xmlWriter.WriteEndElement(); // inventoryentries.list
        }
    }
}
