/*
 * Converts a DataTable of spreadsheet rows into an XML import envelope, returned as a string
 * fragment, with one VOUCHER for each distinct pair of SL No and Party Name. ConvertToXml writes
 * the envelope header and request description, then passes each pair to WriteVch, which reads
 * voucher-level fields from the first matching row and writes them once. WriteVch then adds the
 * party ledger entry, tax ledger entries taken from paired columns of every matching row, and one
 * inventory entry per matching row before closing the voucher. The sign and ISDEEMEDPOSITIVE flag
 * of each amount come from the Voucher Select1 text through ChangeAmount and ChangeBasedOnType, so
 * the party line and the item and tax lines land on opposite sides. Every method writes to the one
 * shared XmlWriter in sequence, so element nesting depends on the exact order of start and end
 * calls.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Builds credit-note vouchers with inventory lines; the voucher-level fields and the column
    /// layout it reads are fixed in WriteVch and WriteInventoryEntry.
    /// </summary>
    public class Credit_note_with_inventory_manager : AccountWithCount, IAccount
    {
        /// <summary>
        /// WriteVch compares this against Purchase_with_inventory_ex to decide whether an e-way
        /// bill entry is written; the constructor sets Credit_note_with_inventory, so that entry
        /// appears only if a caller changes the value first.
        /// </summary>
        internal AccountType AccountType { get; set; }
        public Credit_note_with_inventory_manager()
        {
            // ColumnCount belongs to the base class; it is set here along with the account type
            // each time an instance is created.
            ColumnCount = 12;
            AccountType = AccountType.Credit_note_with_inventory;
        }
        /// <summary>
        /// Produces the whole envelope as one string, with ENVELOPE as the outermost element. An
        /// empty table yields an envelope whose REQUESTDATA element is empty.
        /// </summary>
        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            XmlWriterSettings writerSettings = new XmlWriterSettings();
            // Fragment conformance together with OmitXmlDeclaration means the output starts
            // directly at ENVELOPE, with no XML declaration line.
            writerSettings.ConformanceLevel = ConformanceLevel.Fragment;
            writerSettings.OmitXmlDeclaration = true;
            writerSettings.Indent = true;
            using (StringWriter textWriter = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(textWriter, writerSettings))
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
                    // The company element is written inside REQUESTDESC, after REPORTNAME and
                    // before REQUESTDESC is closed.
                    AccountCommon.AddCompanyTag(writer);
                    writer.WriteEndElement();
                    writer.WriteStartElement("REQUESTDATA");
                    DataView dataView = new DataView(table);
                    // ToTable with distinct set to true keeps one row per unique SL No and Party
                    // Name combination, so several spreadsheet rows that share both values become
                    // a single voucher. The other code reads "SL NO" and "PARTY NAME"; the DataRow
                    // indexer matches column names without regard to case when only one column
                    // fits.
                    DataTable dt = dataView.ToTable(true, new string[] { "SL No", "Party Name" });
                    // Each distinct row serves only as a key; WriteVch looks up the full rows for
                    // that key in the original table.
                    foreach (DataRow item in dt.Rows)
                    {
                        WriteVch(item, table, writer);
                    }
                    // These four closes end REQUESTDATA, IMPORTDATA, BODY and ENVELOPE in that
                    // order, matching the starts above.
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    // Closing the writer flushes its buffered output into textWriter, which must
                    // happen before textWriter.ToString is read.
                    writer.Close();
                }
                return textWriter.ToString();
            }
        }
        /// <summary>
        /// Writes one complete TALLYMESSAGE element for the group of rows that share row1's SL NO
        /// and Party Name. Header fields are written first, then the party ledger entry, the tax
        /// entries and the inventory entries, followed by the receipt section and an optional e-way
        /// bill.
        /// </summary>
        void WriteVch(DataRow row1, DataTable table, XmlWriter writer)
        {
            // A key with an empty serial number writes nothing, so rows left blank in that column
            // never produce a voucher.
            if (string.IsNullOrEmpty(row1["SL NO"].ToString())) return;
            // Single quotes are doubled because the values are embedded inside quoted literals in
            // a DataTable filter expression. A party named O'Neil becomes O''Neil in the filter.
            var allRows = table.Select("[SL NO] = '" + row1["SL NO"].ToString().Replace("'", "''") + "' and [Party Name]='" + row1["Party Name"].ToString().Replace("'", "''") + "'");
            // Voucher-level fields are read from the first matching row, so values in the same
            // columns of later rows in the group are ignored for the header.
            row1 = allRows[0];
            string vchType = row1["Voucher Select"].ToString();
            // The formatted voucher date is kept in a variable because it is written both as DATE
            // and later as VATPARTYTRANSRETURNDATE.
            string date = DateHelper.FormatDate(row1["AUTO DATE"].ToString());
            writer.WriteStartElement("TALLYMESSAGE");
            writer.WriteStartElement("VOUCHER");
            // A REMOTEID is requested from the helper once per voucher written.
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteAttributeString("VCHTYPE", vchType);
            writer.WriteStartElement("ADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(row1["ADDRESS 1"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(row1["ADDRESS 2"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteStartElement("PARTYGSTIN");
            writer.WriteString(row1["GSTIN"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("PARTYPINCODE");
            writer.WriteString(row1["PINCODE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICBUYERADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");
            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(row1["CADDRESS 1"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(row1["CADDRESS 2"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteStartElement("CONSIGNEESTATENAME");
            writer.WriteString(row1["STATE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("CONSIGNEEGSTIN");
            writer.WriteString(row1["GSTIN"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("CONSIGNEEPINCODE");
            writer.WriteString(row1["PINCODE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("STATENAME");
            writer.WriteString(row1["STATE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("COUNTRYOFRESIDENCE");
            writer.WriteString(row1["COUNTRY"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ISOPTIONAL");
            writer.WriteString("No");
            writer.WriteEndElement();
            writer.WriteStartElement("GUID");
            writer.WriteString("");
            writer.WriteEndElement();
            writer.WriteStartElement("DATE");
            writer.WriteString(date);
            writer.WriteEndElement();
            writer.WriteStartElement("EFFECTIVEDATE");
            // The effective date is worked out by DataManager from the whole table and the first
            // row of the group, not read from a single cell here.
            writer.WriteString(DataManager.GetEffectiveDate(table, row1));
            writer.WriteEndElement();
            writer.WriteStartElement("VOUCHERTYPENAME");
            writer.WriteString(vchType);
            writer.WriteEndElement();
            writer.WriteStartElement("VOUCHERNUMBER");
            writer.WriteString(row1["VOUCHER NO#"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("REFERENCE");
            writer.WriteString(row1["REF NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("NARRATION");
            writer.WriteString(row1["NARRATION"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ISINVOICE");
            writer.WriteString("Yes");
            writer.WriteEndElement();
            writer.WriteStartElement("PERSISTEDVIEW");
            writer.WriteString("Invoice Voucher View");
            writer.WriteEndElement();
            writer.WriteStartElement("AUTOCOSTLEVEL");
            writer.WriteString(row1["COST CENTRE CLASS"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("PLACEOFSUPPLY");
            writer.WriteString(row1["PLACE OF SUPPLY"].ToString());
            writer.WriteEndElement();
            // The CONSIGNEE cell supplies the buyer name, the mailing name, the party ledger name
            // and the base party name, while PARTYNAME comes from SUPPLIER NAME instead.
            string sName = row1["CONSIGNEE"].ToString();
            writer.WriteStartElement("BASICBUYERNAME");
            writer.WriteString(sName);
            writer.WriteEndElement();
            writer.WriteStartElement("PARTYMAILINGNAME");
            writer.WriteString(sName);
            writer.WriteEndElement();

            // Dates from several columns (Supplier Date, BUYERS DATE, DATE1, ACK DATE) all go
            // through the same formatter as the voucher date before they are written.
            string supDate = DateHelper.FormatDate(row1["Supplier Date"].ToString());
            writer.WriteStartElement("REFERENCEDATE");
            writer.WriteString(supDate);
            writer.WriteEndElement();

            writer.WriteStartElement("GSTREGISTRATIONTYPE");
            writer.WriteString(row1["GST REGN TYPE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("PARTYNAME");
            writer.WriteString(row1["SUPPLIER NAME"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("PARTYLEDGERNAME");
            writer.WriteString(sName);
            writer.WriteEndElement();
            writer.WriteStartElement("BASICBASEPARTYNAME");
            writer.WriteString(sName);
            writer.WriteEndElement();
            writer.WriteStartElement("VATPARTYTRANSRETURNDATE");
            writer.WriteString(DateHelper.FormatDate(row1["BUYERS DATE"].ToString()));
            writer.WriteEndElement();
            writer.WriteStartElement("SHIPPINGBILLNO");
            writer.WriteString(row1["SHIPPING BILL NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("SHIPPINGBILLDATE");
            writer.WriteString(DateHelper.FormatDate(row1["DATE1"].ToString()));
            writer.WriteEndElement();
            writer.WriteStartElement("PORTCODE");
            writer.WriteString(row1["PORT CODE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString(row1["CREDIT NOTE NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("GSTNATUREOFRETURN");
            writer.WriteString(row1["REASON"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString(row1["REF NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("VATPARTYTRANSRETURNDATE");
            writer.WriteString(date);
            writer.WriteEndElement();
            writer.WriteStartElement("IRNACKDATE");
            writer.WriteString(DateHelper.FormatDate(row1["ACK DATE"].ToString()));
            writer.WriteEndElement();
            writer.WriteStartElement("IRNACKNO");
            writer.WriteString(row1["ACK NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("IRN");
            writer.WriteString(row1["IRN"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BILLTOPLACE");
            writer.WriteString(row1["BILL TO PLACE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("SHIPTOPLACE");
            writer.WriteString(row1["SHIP TO PLACE"].ToString());
            writer.WriteEndElement();

            // The party ledger entry is written before any tax or inventory entries, so it is the
            // first LEDGERENTRIES.LIST inside the voucher.
            WriteLedgerEntries(writer, row1);

            // Tax entries are collected from every row in the group, not just the first, so a tax
            // name filled in on two rows gives two ledger entries.
            foreach (var childRow in allRows)
            {
                // Columns are read by position in pairs, with the name at index i and the amount
                // at i+1. For i = 20, 22, ..., 42 that gives twelve pairs, from columns 20 and 21
                // up to 42 and 43, so the table needs at least 44 columns.
                for (int i = 20; i < 43; i += 2)
                {
                    DataColumn col1 = childRow.Table.Columns[i];
                    DataColumn col2 = childRow.Table.Columns[(i + 1)];
                    // A pair whose name cell is empty is skipped entirely, even when its amount
                    // cell holds a value.
                    if (!string.IsNullOrEmpty(childRow[col1.ColumnName].ToString()))
                    {
                        string taxName = childRow[col1.ColumnName].ToString();
                        string taxAmount = childRow[col2.ColumnName].ToString();
                        WriteTax(writer, taxName, taxAmount, row1);
                    }
                }
            }

            // Inventory entries follow the tax entries and come from a second lookup of the same
            // group of rows.
            WriteAllInvertoryEntryList(writer, row1, vchType);
            // The receipt section is written by a shared helper from the first row only, after the
            // inventory entries and before the voucher is closed.
            WithInventoryHelper.WriteReceipt(writer, row1);
            if (AccountType == AccountType.Purchase_with_inventory_ex)
            {
                EWayBillHelper.WriteEWayBillEntry(writer, row1);
            }
            // These two closes end VOUCHER and then TALLYMESSAGE, opened at the start of this
            // method.
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the party's own ledger line, with a single bill allocation named after REF NO
        /// that carries the same signed total.
        /// </summary>
        private void WriteLedgerEntries(XmlWriter writer, DataRow row1)
        {
            writer.WriteStartElement("LEDGERENTRIES.LIST");
            // change=true flips the flag relative to the item and tax lines. For Voucher Select1
            // "CREDIT NOTE" this gives YES here, but NO from the calls that pass false.
            string isDeemedPositive = ChangeBasedOnType(row1["Voucher Select1"].ToString(), true);
            // The sign is prefixed as text to TOTAL. With Voucher Select1 "CREDIT NOTE" and TOTAL
            // 1180 the amount written is "-1180"; with any other value it is "1180" unchanged.
            string tAmount = ChangeAmount(row1["Voucher Select1"].ToString(), true) + row1["TOTAL"].ToString();
            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(row1["PARTY NAME"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(isDeemedPositive);
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(tAmount);
            writer.WriteEndElement();
            // The bill allocation repeats tAmount, so the bill and the ledger line always carry
            // the same signed value.
            writer.WriteStartElement("BILLALLOCATIONS.LIST");
            writer.WriteStartElement("NAME");
            writer.WriteString(row1["REF NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BILLTYPE");
            writer.WriteString("New Ref");
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(tAmount);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns a sign prefix: "-" or an empty string. For exactly "Purchase" or "CREDIT NOTE"
        /// it gives "" when change is false and "-" when it is true; for every other value, an
        /// empty one included, the results are swapped.
        /// </summary>
        string ChangeAmount(string vType, bool change = false)
        {
            // The comparison is exact and case-sensitive, so "Credit Note" falls into the other
            // branch.
            if (vType == "Purchase" || vType == "CREDIT NOTE")
            {
                if (!change)
                {
                    return "";
                }
                else
                {
                    return "-";
                }
            }
            if (!change)
            {
                return "-";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Mirrors ChangeAmount for the same inputs. Whenever ChangeAmount returns "-", this
        /// returns "YES", and "" pairs with "NO", so the sign and the deemed-positive flag stay in
        /// step.
        /// </summary>
        string ChangeBasedOnType(string vType, bool change = false)
        {
            if (vType == "Purchase" || vType == "CREDIT NOTE")
            {
                if (!change)
                {
                    return "NO";
                }
                else
                {
                    return "YES";
                }
            }
            if (!change)
            {
                return "YES";
            }
            else
            {
                return "NO";
            }
        }
        /// <summary>
        /// Writes one tax ledger line. Its side is taken from Voucher Select1 with change=false,
        /// which puts it opposite the party line.
        /// </summary>
        private void WriteTax(XmlWriter writer, string ledgerName, string taxamount, DataRow row1)
        {
            // vType is read from Voucher Select, while the sign and flag come from Voucher
            // Select1, so the two columns can differ.
            string vType = row1["Voucher Select"].ToString();
            string isDeemedPositive = ChangeBasedOnType(row1["Voucher Select1"].ToString(), false);
            string amountSign = ChangeAmount(row1["Voucher Select1"].ToString(), false);
            // The sign is prefixed as text. If the cell already holds a negative value, a "-"
            // prefix produces a doubled minus: "-" plus "-90" gives "--90".
            taxamount = amountSign + taxamount;
            // Removing the doubled minus turns "--90" into "90", so a negative cell combined with
            // a negative prefix is written as positive.
            if (taxamount.Contains("--"))
            {
                taxamount = taxamount.Replace("--", "");
            }
            if (vType == "Purchase" && amountSign.Contains("-"))
            {
                taxamount = taxamount.Replace("--", "");
            }
            // Tax lines carry no bill allocation, unlike the party line.
            writer.WriteStartElement("LEDGERENTRIES.LIST");
            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(ledgerName);
            writer.WriteEndElement();
            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(isDeemedPositive);
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(taxamount);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one inventory entry for each row whose SL NO and Party Name match row1, in the
        /// order Select returns them.
        /// </summary>
        private void WriteAllInvertoryEntryList(XmlWriter writer, DataRow row1, string vchType)
        {
            // row1 is a row of the original table, so row1.Table refers to that table and this
            // filter selects the same group WriteVch found.
            var allRows = row1.Table.Select("[SL NO]='" + row1["SL NO"].ToString().Replace("'", "''") + "' and [Party Name]='" + row1["Party Name"].ToString().Replace("'", "''") + "'");
            foreach (var childRow in allRows)
            {
                string ledgerName = childRow["LEDGER NAME"].ToString();
                WriteInventoryEntry(writer, childRow, ledgerName, vchType);
            }
        }
        /// <summary>
        /// Writes one ALLINVENTORYENTRIES.LIST for a single spreadsheet row. The same signed amount
        /// is reused for the item, its accounting allocation, any cost-centre allocation and the
        /// batch allocation.
        /// </summary>
        private void WriteInventoryEntry(XmlWriter writer, DataRow childRow, string ledgerName, string vchType)
        {
            // The flag and sign use change=false, the same as the tax lines, so item lines fall on
            // the opposite side from the party line.
            string isDeemedPositive = ChangeBasedOnType(childRow["Voucher Select1"].ToString(), false);
            string amountSign = ChangeAmount(childRow["Voucher Select1"].ToString(), false);
            writer.WriteStartElement("ALLINVENTORYENTRIES.LIST");
            writer.WriteStartElement("BASICUSERDESCRIPTION.LIST");
            writer.WriteStartElement("BASICUSERDESCRIPTION");
            writer.WriteString(childRow["DESC 1"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICUSERDESCRIPTION");
            writer.WriteString(childRow["DESC 2"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICUSERDESCRIPTION");
            writer.WriteString(childRow["DESC 3"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICUSERDESCRIPTION");
            writer.WriteString(childRow["DESC 4"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICUSERDESCRIPTION");
            writer.WriteString(childRow["DESC 5"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteStartElement("STOCKITEMNAME");
            writer.WriteString(childRow["ITEM NAME"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(isDeemedPositive);
            writer.WriteEndElement();
            writer.WriteStartElement("RATE");
            writer.WriteString(childRow["RATE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("DISCOUNT");
            writer.WriteString(childRow["DISC %"].ToString());
            writer.WriteEndElement();
            // VALUE and the sign prefix are combined by StringHelper rather than by concatenating
            // them here, as WriteTax does.
            string tAmount = childRow["VALUE"].ToString();
            tAmount = StringHelper.HanldeAmountWithSign(tAmount, amountSign);
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(tAmount);
            writer.WriteEndElement();
            string qty = childRow["QTY"].ToString();
            writer.WriteStartElement("ACTUALQTY");
            writer.WriteString(qty);
            writer.WriteEndElement();
            writer.WriteStartElement("BILLEDQTY");
            writer.WriteString(qty);
            writer.WriteEndElement();
            // The accounting allocation posts the item amount to the row's LEDGER NAME, which is
            // passed in from WriteAllInvertoryEntryList.
            writer.WriteStartElement("ACCOUNTINGALLOCATIONS.LIST");
            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(ledgerName);
            writer.WriteEndElement();
            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(isDeemedPositive);
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(tAmount);
            writer.WriteEndElement();
            // A category allocation is written only when COST CENTRE is filled in; COST CATEGORY
            // is read only inside this branch.
            if (!string.IsNullOrEmpty(childRow["COST CENTRE"].ToString()))
            {
                writer.WriteStartElement("CATEGORYALLOCATIONS.LIST");
                writer.WriteStartElement("CATEGORY");
                writer.WriteString(childRow["COST CATEGORY"].ToString());
                writer.WriteEndElement();
                writer.WriteStartElement("ISDEEMEDPOSITIVE");
                writer.WriteString(isDeemedPositive);
                writer.WriteEndElement();
                writer.WriteStartElement("COSTCENTREALLOCATIONS.LIST");
                writer.WriteStartElement("NAME");
                writer.WriteString(childRow["COST CENTRE"].ToString());
                writer.WriteEndElement();
                writer.WriteStartElement("AMOUNT");
                writer.WriteString(tAmount);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            // This close ends ACCOUNTINGALLOCATIONS.LIST, so any category allocation above stays
            // nested inside it.
            writer.WriteEndElement();
            // The same GODOWN value is written as both the source and the destination godown of
            // the batch.
            writer.WriteStartElement("BATCHALLOCATIONS.LIST");
            string godnName = childRow["GODOWN"].ToString();
            writer.WriteStartElement("GODOWNNAME");
            writer.WriteString(godnName);
            writer.WriteEndElement();
            writer.WriteStartElement("BATCHNAME");
            writer.WriteString(childRow["BATCH LOT NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("DESTINATIONGODOWNNAME");
            writer.WriteString(godnName);
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(tAmount);
            writer.WriteEndElement();
            writer.WriteStartElement("ACTUALQTY");
            writer.WriteString(qty);
            writer.WriteEndElement();
            writer.WriteStartElement("BILLEDQTY");
            writer.WriteString(qty);
            writer.WriteEndElement();
            // ORDER DUE DATE is the only column checked before it is read, so a sheet without it
            // still converts. Every other column named in this class must exist, or the DataRow
            // indexer throws.
            if (childRow.Table.Columns.Contains("ORDER DUE DATE"))
            {
                writer.WriteStartElement("ORDERDUEDATE");
                writer.WriteString(DateHelper.FormatDate(childRow["ORDER DUE DATE"].ToString()));
                writer.WriteEndElement();
            }

            // These two closes end BATCHALLOCATIONS.LIST and then ALLINVENTORYENTRIES.LIST.
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
