/*
 * Turns each row of a payment sheet into one accounting voucher inside a Tally import envelope,
 * and returns the envelope as an indented XML string with no declaration. ConvertToXml writes the
 * fixed header and request description once, then hands every table row, in order, to
 * WriteVoucher. WriteVoucher writes the voucher header, then up to six debit ledger lines, each
 * with two cost-centre allocations and one bill allocation, and finally the party ledger line. The
 * two methods share only the XmlWriter, so WriteVoucher must run between the opening and the
 * closing of REQUESTDATA.
 */
using System;
using System.Data;
using System.Xml;
using System.Windows.Forms; 
using ExcelToTally;

using System.IO;

namespace ExcelToTally
{
    /// <summary>
    /// Rows are read by column name: Voucher Type, AUTO DATE, Narration, REF NO, Ledger, AMT,
    /// Ledger1 to Ledger6, AMT1 to AMT6, numbered COST CATEGORY and COST CENTRE columns, and
    /// numbered REF NO and REF TYPE columns. Any column that is read but missing makes the DataRow
    /// indexer throw.
    /// </summary>
    public class PaymentCostCenterManager : IAccount
   {
       

        /// <summary>
        /// Rows are written in table order, one voucher per row, with no grouping or merging of
        /// rows.
        /// </summary>
        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            // Write all the data into an xml string first
            XmlWriterSettings settings = new XmlWriterSettings();
            // Fragment conformance and OmitXmlDeclaration make the output start directly at
            // ENVELOPE, with no XML prolog.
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
                    writer.WriteEndElement(); // HEADER

                    writer.WriteStartElement("BODY");
                    writer.WriteStartElement("IMPORTDATA");
                    writer.WriteStartElement("REQUESTDESC");
                    writer.WriteStartElement("REPORTNAME");
                    writer.WriteString("Vouchers");
                    writer.WriteEndElement();
                    // The company tag goes inside REQUESTDESC, after REPORTNAME.
                    AccountCommon.AddCompanyTag(writer);
                    writer.WriteEndElement(); // REQUESTDESC

                    writer.WriteStartElement("REQUESTDATA");

                    foreach (DataRow row in table.Rows)
                    {
                        WriteVoucher(row, writer);

                    }
                    writer.WriteEndElement(); // REQUESTDATA
                    writer.WriteEndElement(); // IMPORTDATA
                    writer.WriteEndElement(); // BODY
                    writer.WriteEndElement(); // ENVELOPE

                    writer.Close();
                }
                // The string is read only after the writer's using block has closed and flushed
                // it, so every end tag is already in sw.
                return sw.ToString();
            }
            
        }


        /// <summary>
        /// Writes one TALLYMESSAGE for one row. The debit side is made of up to six Ledger and AMT
        /// slots, each written with a leading minus and ISDEEMEDPOSITIVE Yes. The credit side is a
        /// single party line for the Ledger column, with the unsigned AMT value and
        /// ISDEEMEDPOSITIVE No.
        /// </summary>
        private void WriteVoucher(DataRow row, XmlWriter writer)
        {
            string voucherType = row["Voucher Type"].ToString();
            // The same formatted date is reused for DATE and EFFECTIVEDATE.
            string auto_date = DateHelper.FormatDate(row["AUTO DATE"].ToString());

            writer.WriteStartElement("TALLYMESSAGE");

            writer.WriteStartElement("VOUCHER");
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteAttributeString("VCHTYPE", voucherType);
            writer.WriteAttributeString("OBJVIEW", "Accounting Voucher View");

            writer.WriteStartElement("DATE");
            writer.WriteString(auto_date);
            writer.WriteEndElement();

            writer.WriteStartElement("NARRATION");
            writer.WriteString(row["Narration"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("VOUCHERTYPENAME");
            writer.WriteString(row["VOUCHER TYPE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("VOUCHERNUMBER");
            writer.WriteString(row["REF NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("PARTYLEDGERNAME");
            writer.WriteString(row["Ledger"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("FBTPAYMENTTYPE");
            writer.WriteString("Default");
            writer.WriteEndElement();

            writer.WriteStartElement("VOUCHERTYPENAME");
            writer.WriteString(voucherType);
            writer.WriteEndElement();

            writer.WriteStartElement("VOUCHERNUMBER");
            writer.WriteEndElement();

            writer.WriteStartElement("PERSISTEDVIEW");
            writer.WriteString("Accounting Voucher View");
            writer.WriteEndElement();

            writer.WriteStartElement("VCHGSTCLASS");
            writer.WriteEndElement();

            writer.WriteStartElement("EFFECTIVEDATE");
            writer.WriteString(auto_date);
            writer.WriteEndElement();

            // count chooses the suffix of the COST CATEGORY and COST CENTRE columns. It runs
            // across all the slots and grows by two only for slots that are written. For example,
            // with Ledger1 and Ledger3 filled and Ledger2 empty, Ledger1 uses suffixes 1 and 2,
            // and Ledger3 uses 3 and 4, not 5 and 6.
            int count = 1;

            // Slots 1 to 6 are tried in order. An empty Ledger cell skips its whole slot,
            // including the amount, the cost allocations and the bill allocation.
            for (int i = 1; i <= 6; i++)
            {
                if (!string.IsNullOrEmpty(row["Ledger" + i.ToString()].ToString()))
                {

                    writer.WriteStartElement("ALLLEDGERENTRIES.LIST");

                    writer.WriteStartElement("LEDGERNAME");
                    writer.WriteString(row["Ledger" + i.ToString()].ToString());
                    writer.WriteEndElement();

                    writer.WriteStartElement("GSTCLASS");
                    writer.WriteEndElement();

                    writer.WriteStartElement("ISDEEMEDPOSITIVE");
                    writer.WriteString("Yes");
                    writer.WriteEndElement();

                    writer.WriteStartElement("LEDGERFROMITEM");
                    writer.WriteString("No");
                    writer.WriteEndElement();

                    writer.WriteStartElement("REMOVEZEROENTRIES");
                    writer.WriteString("No");
                    writer.WriteEndElement();

                    writer.WriteStartElement("ISLASTDEEMEDPOSITIVE");
                    writer.WriteString("Yes");
                    writer.WriteEndElement();

                    writer.WriteStartElement("AMOUNT");

                    // The minus sign is added as text to whatever the AMT cell holds, so a cell of
                    // 1500 becomes -1500.
                    writer.WriteString( "-" + row["AMT" + i.ToString()].ToString());
                    writer.WriteEndElement();
                    // Each written ledger gets exactly two category allocations. Both carry the
                    // full slot amount; it is not split between them.
                    for (int j = 1; j <= 2; j++)
                    {
                        writer.WriteStartElement("CATEGORYALLOCATIONS.LIST");

                        writer.WriteStartElement("CATEGORY");
                        writer.WriteString(row["COST CATEGORY" + count.ToString()].ToString());
                        writer.WriteEndElement();

                        writer.WriteStartElement("ISDEEMEDPOSITIVE");
                        writer.WriteString("Yes");
                        writer.WriteEndElement();

                        writer.WriteStartElement("COSTCENTREALLOCATIONS.LIST");
                        writer.WriteStartElement("NAME");
                        writer.WriteString(row["COST CENTRE" + count.ToString()].ToString());
                        writer.WriteEndElement();

                        writer.WriteStartElement("AMOUNT");
                        writer.WriteString("-" + row["AMT" + i.ToString()].ToString());
                        writer.WriteEndElement();
                        // These two end calls close COSTCENTREALLOCATIONS.LIST and then
                        // CATEGORYALLOCATIONS.LIST, in that order.
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                        count = count + 1;
                    }

                    writer.WriteStartElement("BILLALLOCATIONS.LIST");
                    writer.WriteStartElement("NAME");
                    // Bill reference columns are offset by one from the ledger slot. Slot 1 reads
                    // REF NO and REF TYPE, slot 2 reads REF NO1 and REF TYPE1, and slot 6 reads
                    // REF NO5 and REF TYPE5.
                    string refNo = i == 1 ? row["REF NO"].ToString() : row["REF NO" + (i - 1).ToString()].ToString();
                    string refType = i == 1 ? row["REF TYPE"].ToString() : row["REF TYPE" + (i - 1).ToString()].ToString();
                    writer.WriteString(refNo);
                    writer.WriteEndElement();

                    writer.WriteStartElement("BILLTYPE");
                    writer.WriteString(refType);
                    writer.WriteEndElement();

                    writer.WriteStartElement("AMOUNT");
                    writer.WriteString("-" + row["AMT" + i.ToString()].ToString());
                    writer.WriteEndElement();
                    // Closes BILLALLOCATIONS.LIST, and the next call closes this slot's
                    // ALLLEDGERENTRIES.LIST.
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
            }
           
            // The party line comes after all debit slots. It carries the AMT value unsigned and
            // the flag No, the opposite sign and flag of the slot lines above.
            writer.WriteStartElement("ALLLEDGERENTRIES.LIST");

            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(row["Ledger"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("GSTCLASS");
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString("No");
            writer.WriteEndElement();

            writer.WriteStartElement("LEDGERFROMITEM");
            writer.WriteString("No");
            writer.WriteEndElement();

            writer.WriteStartElement("REMOVEZEROENTRIES");
            writer.WriteString("No");
            writer.WriteEndElement();

            writer.WriteStartElement("ISPARTYLEDGER");
            writer.WriteString("Yes");
            writer.WriteEndElement();

            writer.WriteStartElement("ISLASTDEEMEDPOSITIVE");
            writer.WriteString("No");
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(row["AMT"].ToString());
            writer.WriteEndElement();

            writer.WriteEndElement(); // ALLLEDGERENTRIES.LIST


            writer.WriteEndElement(); // VOUCHER
            writer.WriteEndElement(); // TALLYMESSAGE
        }



    }
}
