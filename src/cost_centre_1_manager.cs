/*
 * Builds a Tally "Import Data" envelope tagged "Vouchers" and writes one accounting voucher for
 * each table row. ConvertToXml writes the fixed header. AddMessages reads the row's voucher type
 * and formatted date and opens a TALLYMESSAGE. AddVoucherTag writes the voucher header and up to
 * 18 ledger entries, and AddCategoryAllocations writes the two cost allocations attached to each
 * entry. The helpers share the single XmlWriter and depend on this nested call order, with each
 * caller closing the elements it opened.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace ExcelToTally
{
    public class Cost_centre_1_manager : IAccount
    {
        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.ConformanceLevel = ConformanceLevel.Fragment;
            xmlWriterSettings.OmitXmlDeclaration = true;
            xmlWriterSettings.Indent = true;
            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(stringWriter, xmlWriterSettings))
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
                    writer.WriteString("Vouchers");
                    writer.WriteEndElement();
                    AccountCommon.AddCompanyTag(writer);
                    writer.WriteEndElement();
                    writer.WriteStartElement("REQUESTDATA");
                    // Rows are not grouped: each row becomes its own voucher, and a row whose
                    // ledger cells are all empty still yields a voucher with no entries.
                    foreach (DataRow row in table.Rows)
                    {
                        this.AddMessages(row, writer);
                    }
                    // Closes REQUESTDATA, IMPORTDATA, BODY and ENVELOPE in that order.
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.Close();
                }
                return stringWriter.ToString();
            }
        }

        private void AddMessages(DataRow row, XmlWriter writer)
        {
            string vchType = row["Voucher Type"].ToString();
            // The formatted date is reused for both DATE and EFFECTIVEDATE.
            string date = DateHelper.FormatDate(row["AUTO DATE"].ToString());
            writer.WriteStartElement("TALLYMESSAGE");
            this.AddVoucherTag(row, writer, vchType, date);
            writer.WriteEndElement();
        }

        private void AddVoucherTag(DataRow row, XmlWriter writer, string vchType, string date)
        {
            writer.WriteStartElement("VOUCHER");
            // A fresh REMOTEID is requested for every voucher written.
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteAttributeString("VCHTYPE", vchType);
            writer.WriteAttributeString("OBJVIEW", "Accounting Voucher View");
            writer.WriteStartElement("DATE");
            writer.WriteString(date);
            writer.WriteEndElement();
            writer.WriteStartElement("NARRATION");
            writer.WriteString(row["Narration"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("VOUCHERTYPENAME");
            // DataTable column lookup falls back to a case-insensitive match, so "VOUCHER TYPE"
            // reads the same column as "Voucher Type" unless the table has both spellings.
            writer.WriteString(row["VOUCHER TYPE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("VOUCHERNUMBER");
            writer.WriteString(row["REF NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("PARTYLEDGERNAME");
            writer.WriteString(row["PARTY NAME"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("FBTPAYMENTTYPE");
            writer.WriteString("Default");
            writer.WriteEndElement();
            writer.WriteStartElement("PERSISTEDVIEW");
            writer.WriteString("Accounting Voucher View");
            writer.WriteEndElement();
            writer.WriteStartElement("VCHGSTCLASS");
            // VCHGSTCLASS is written empty.
            writer.WriteEndElement();
            writer.WriteStartElement("EFFECTIVEDATE");
            writer.WriteString(date);
            writer.WriteEndElement();
            writer.WriteStartElement("ADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(row["ADDRESS 1"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(row["ADDRESS 2"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteStartElement("STATENAME");
            writer.WriteString(row["STATE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("COUNTRYOFRESIDENCE");
            writer.WriteString(row["COUNTRY"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("GSTREGISTRATIONTYPE");
            writer.WriteString(row["REGN TYPE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("PARTYGSTIN");
            writer.WriteString(row["GSTIN"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("PARTYNAME");
            writer.WriteString(row["SUPPLIER NAME"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("PLACEOFSUPPLY");
            writer.WriteString(row["PLACE OF SUPPLY"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICBUYERADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");
            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(row["ADDRESS 1"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(row["ADDRESS 2"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
            // Slot 1 is the party line and reads "Party Name" and "Total", while slots 2 to 18
            // read "Ledger n" and "Amount n". The ledger column is looked up before the empty
            // check, so every one of those columns must exist even when unused.
            for (int i = 1; i <= 18; i++)
            {
                string ledgercode = "Ledger " + i.ToString();
                string amount = "Amount " + i.ToString();
                if (i == 1)
                {
                    ledgercode = "Party Name";
                    amount = "Total";
                }
                string ledger = row[ledgercode].ToString();
                // An empty or DBNull ledger cell skips the slot, so no entry, bill or cost
                // allocation is written for it.
                if (string.IsNullOrEmpty(ledger))
                {
                    continue;
                }
                string type0 = row["Dr# Cr#" + i.ToString()].ToString();
                // Only the exact text "Dr." counts as a debit: it prefixes a minus sign and sets
                // ISDEEMEDPOSITIVE to "Yes". Any other text, including an empty cell, leaves the
                // amount unsigned and the flag "No". For example, an Amount 3 of 1500 marked "Dr."
                // is written as "-1500".
                string sign = (type0 == "Dr.") ? "-" : "";
                string isSuspense = type0 == "Dr." ? "Yes" : "No";
                string sAmount = sign + row[amount].ToString();
                writer.WriteStartElement("ALLLEDGERENTRIES.LIST");
                writer.WriteStartElement("LEDGERNAME");
                writer.WriteString(ledger);
                writer.WriteEndElement();
                writer.WriteStartElement("ISDEEMEDPOSITIVE");
                writer.WriteString(isSuspense);
                writer.WriteEndElement();
                writer.WriteStartElement("AMOUNT");
                writer.WriteString(sAmount);
                writer.WriteEndElement();

                // Each written entry gets a "New Ref" bill allocation named from "REF NO n" with
                // the same signed amount, even when that cell is empty.
                writer.WriteStartElement("BILLALLOCATIONS.LIST");
                string colRefNo = "REF NO " + i.ToString();
                var refNo = row[colRefNo].ToString();
                writer.WriteStartElement("NAME");
                writer.WriteString(refNo);
                writer.WriteEndElement();
                writer.WriteStartElement("BILLTYPE");
                writer.WriteString("New Ref");
                writer.WriteEndElement();
                writer.WriteStartElement("AMOUNT");
                writer.WriteString(sAmount);
                writer.WriteEndElement();
                writer.WriteEndElement();

                // Each slot writes two category allocations: first from "COST CATEGORY n" and
                // "COST CENTRE n", then from the same names with "A" appended. For slot 3 these
                // are "COST CATEGORY 3" and "COST CATEGORY 3A". Both are written even when their
                // cells are empty, and each carries the entry's full signed amount.
                string index = i.ToString();
                string costCategory = row["COST CATEGORY " + index].ToString();
                string costCentre = row["COST CENTRE " + index].ToString();
                AddCategoryAllocations(writer, costCategory, costCentre, sAmount, isSuspense);
                index += "A";
                costCategory = row["COST CATEGORY " + index].ToString();
                costCentre = row["COST CENTRE " + index].ToString();
                AddCategoryAllocations(writer, costCategory, costCentre, sAmount, isSuspense);

                // Closes this slot's ALLLEDGERENTRIES.LIST.
                writer.WriteEndElement();
            }
            // Closes VOUCHER, and AddMessages then closes the TALLYMESSAGE.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one category that holds exactly one cost centre with the given signed amount, and
        /// its ISDEEMEDPOSITIVE repeats the entry's debit flag.
        /// </summary>
        private void AddCategoryAllocations(XmlWriter writer, string cat, string costCentre, string amount, string isSuspense)
        {
            writer.WriteStartElement("CATEGORYALLOCATIONS.LIST");
            writer.WriteStartElement("CATEGORY");
            writer.WriteString(cat);
            writer.WriteEndElement();
            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(isSuspense);
            writer.WriteEndElement();
            writer.WriteStartElement("COSTCENTREALLOCATIONS.LIST");
            writer.WriteStartElement("NAME");
            writer.WriteString(costCentre);
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
