/*
 * Builds a Tally "Import Data" envelope tagged "All Masters" in which each voucher comes from a
 * group of rows rather than a single row. ConvertToXml takes the distinct ("SL No", "Party Name")
 * pairs and, for each pair, opens a REQUESTDATA element and calls AddMessages, which selects the
 * matching rows of the source table. The group's first row supplies the voucher header through
 * AddVoucherTag and the ledger lines through AddLedgerEntries, and every row of the group can add
 * cost centre allocations. All helpers write through the one XmlWriter opened in ConvertToXml.
 */
using System.Data;
using System.IO;
using System.Xml;

namespace ExcelToTally
{
    public class Cost_centre_3_manager : AccountWithCount, IAccount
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
                    writer.WriteString("All Masters");
                    writer.WriteEndElement();
                    AccountCommon.AddCompanyTag(writer);
                    writer.WriteEndElement();

                    DataView view = new DataView(table);
                    // The distinct projection keeps one row per pair: rows (1, A), (1, A) and (2,
                    // B) give two groups.
                    DataTable dt = view.ToTable(true, new string[] { "SL No", "Party Name" });

                    foreach (DataRow row in dt.Rows)
                    {
                        // A REQUESTDATA element is opened for every group, so a pair with an empty
                        // "SL No" still leaves an empty REQUESTDATA behind.
                        writer.WriteStartElement("REQUESTDATA");
                        if (!string.IsNullOrEmpty(row[0].ToString()))
                        {
                            this.AddMessages(row[0].ToString(), row[1].ToString(), table, writer);
                        }
                        writer.WriteEndElement();
                    }
                    // REQUESTDATA is closed inside the loop, so only IMPORTDATA, BODY and ENVELOPE
                    // remain to close here.
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.Close();
                }
                return stringWriter.ToString();
            }
        }

        private void AddMessages(string name, string partyName, DataTable table, XmlWriter writer)
        {
            // Single quotes are doubled so that names containing them stay inside the filter's
            // string literals. ISNULL maps a DBNull party name to '' so it matches the empty
            // string the distinct row gives. For SL No 5 with no party, the filter reads [SL
            // NO]='5' and ISNULL([Party Name], '')=''.
            DataRow[] rows = table.Select("[SL NO]='" + name.Replace("'", "''") + "' and ISNULL([Party Name], '')='" + partyName.Replace("'", "''") + "'");
            // When no rows match, nothing is written, and the REQUESTDATA the caller opened stays
            // empty.
            if (rows.Length == 0) return;
            DataRow row = rows[0];
            string vchType = row["Voucher Select"].ToString();
            string date = DateHelper.FormatDate(row["AUTO DATE"].ToString());
            // The voucher number comes from the first row's "VOUCHER No#" column and replaces the
            // SL No value, which served only for grouping.
            name = row["VOUCHER No#"].ToString();
            writer.WriteStartElement("TALLYMESSAGE");
            this.AddVoucherTag(rows, writer, vchType, date, name, partyName);
            writer.WriteEndElement();
        }

        private void AddVoucherTag(DataRow[] rows, XmlWriter writer, string vchType, string date, string voucherNumber, string partyName)
        {
            // Only the group's first row supplies header fields, and the other rows feed only cost
            // centre allocations.
            DataRow row = rows[0];
            writer.WriteStartElement("VOUCHER");
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteAttributeString("VCHTYPE", vchType);
            writer.WriteAttributeString("OBJVIEW", "Accounting Voucher View");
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
            writer.WriteStartElement("PARTYGSTIN");
            writer.WriteString(row["GSTIN"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("PARTYNAME");
            // PARTYNAME and BASICBUYERNAME take the grouping party name, while PARTYLEDGERNAME
            // below reads the row's "PARTY NAME" column.
            writer.WriteString(partyName);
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
            writer.WriteStartElement("BASICBUYERNAME");
            writer.WriteString(partyName);
            writer.WriteEndElement();
            writer.WriteStartElement("DATE");
            writer.WriteString(date);
            writer.WriteEndElement();

            // Two REFERENCEDATE elements are written: the first from "DATE" and the second, after
            // EFFECTIVEDATE, from "SUPPLIER DATE".
            var supplierDate = DateHelper.FormatDate(row["DATE"].ToString());
            writer.WriteStartElement("REFERENCEDATE");
            writer.WriteString(supplierDate);
            writer.WriteEndElement();
            writer.WriteStartElement("NARRATION");
            writer.WriteString(row["Narration"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("VOUCHERTYPENAME");
            // The "Voucher Select" value serves as both the VCHTYPE attribute and VOUCHERTYPENAME.
            writer.WriteString(vchType);
            writer.WriteEndElement();
            writer.WriteStartElement("REFERENCE");
            writer.WriteString(row["REF NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("VOUCHERNUMBER");
            writer.WriteString(voucherNumber);
            writer.WriteEndElement();
            writer.WriteStartElement("PARTYLEDGERNAME");
            writer.WriteString(row["PARTY NAME"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("EFFECTIVEDATE");
            writer.WriteString(date);
            writer.WriteEndElement();
            supplierDate = DateHelper.FormatDate(row["SUPPLIER DATE"].ToString());
            writer.WriteStartElement("REFERENCEDATE");
            writer.WriteString(supplierDate);
            writer.WriteEndElement();
            // Ledger entries go last inside VOUCHER, which closes right after them.
            this.AddLedgerEntries(rows, writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Walks slots 1 to 18 of the group's first row and writes an entry for each non-empty
        /// ledger. Slot 1 is the party line and uses "Party Name", "Total" and the row's "REF NO"
        /// as its bill reference. Slots 2 to 18 use "Ledger n" and "Amount n" and have no bill
        /// allocation.
        /// </summary>
        private void AddLedgerEntries(DataRow[] rows, XmlWriter writer)
        {
            DataRow row = rows[0];
            for (int i = 1; i <= 18; i++)
            {
                string ledgercode = string.Empty;
                string amount = string.Empty;
                string refNo = string.Empty;
                if (i == 1)
                {
                    ledgercode = "Party Name";
                    amount = "Total";
                    refNo = row["REF NO"].ToString(); ;
                }
                else
                {
                    ledgercode = "Ledger " + i.ToString();
                    amount = "Amount " + i.ToString();
                    refNo = string.Empty;
                }
                // The ledger column is read for every slot, so all 18 must exist, while the slot's
                // other columns are read only when its ledger is non-empty.
                if (!string.IsNullOrEmpty(row[ledgercode].ToString()))
                {
                    string sAmount = row[amount].ToString();
                    // Only the exact text "Dr." marks a debit, which prefixes "-" and sets
                    // ISDEEMEDPOSITIVE to "YES". For example, a Total of 2000 marked "Dr." becomes
                    // "-2000".
                    bool isPositive = row["Dr# Cr#" + i.ToString()].ToString() == "Dr.";
                    if (isPositive)
                        sAmount = "-" + sAmount;
                    writer.WriteStartElement("ALLLEDGERENTRIES.LIST");
                    writer.WriteStartElement("REMOVEZEROENTRIES");
                    writer.WriteString("NO");
                    writer.WriteEndElement();
                    writer.WriteStartElement("ISDEEMEDPOSITIVE");
                    writer.WriteString(isPositive ? "YES" : "NO");
                    writer.WriteEndElement();
                    writer.WriteStartElement("LEDGERNAME");
                    writer.WriteString(row[ledgercode].ToString());
                    writer.WriteEndElement();
                    writer.WriteStartElement("AMOUNT");
                    writer.WriteString(sAmount);
                    writer.WriteEndElement();
                    // Only slot 1 can have a reference, and the bill allocation is written only
                    // when "REF NO" is non-empty.
                    if (!string.IsNullOrEmpty(refNo))
                    {
                        writer.WriteStartElement("BILLALLOCATIONS.LIST");
                        writer.WriteStartElement("NAME");
                        writer.WriteString(refNo);
                        writer.WriteEndElement();
                        writer.WriteStartElement("AMOUNT");
                        writer.WriteString(sAmount);
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }
                    var costCategory = row["COST CATEGORY " + i.ToString()].ToString();
                    // A category block is written only when the first row names a category for
                    // this slot, and its ISDEEMEDPOSITIVE is always "YES", whatever the debit
                    // flag.
                    if (!string.IsNullOrEmpty(costCategory))
                    {
                        writer.WriteStartElement("CATEGORYALLOCATIONS.LIST");
                        writer.WriteStartElement("CATEGORY");
                        writer.WriteString(costCategory);
                        writer.WriteEndElement();
                        writer.WriteStartElement("ISDEEMEDPOSITIVE");
                        writer.WriteString("YES");
                        writer.WriteEndElement();
                        // Every row of the group may add a cost centre under this category. If a
                        // group's "Cost Centre 2" cells read A, B and empty, two allocations are
                        // written, for A and B, each with its own "COST CENTRE AMOUNT 2" and
                        // negated when the ledger is a debit. Cost centres are skipped entirely
                        // when the first row has no category.
                        foreach (DataRow row1 in rows)
                        {
                            if (!string.IsNullOrEmpty(row1["Cost Centre " + i.ToString()].ToString()))
                            {
                                string costAmount = row1["COST CENTRE AMOUNT " + i.ToString()].ToString();
                                if (isPositive)
                                    costAmount = "-" + costAmount;
                                writer.WriteStartElement("COSTCENTREALLOCATIONS.LIST");
                                writer.WriteStartElement("NAME");
                                writer.WriteString(row1["Cost Centre " + i.ToString()].ToString());
                                writer.WriteEndElement();
                                writer.WriteStartElement("AMOUNT");
                                writer.WriteString(costAmount);
                                writer.WriteEndElement();
                                writer.WriteEndElement();
                            }
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Sets the ColumnCount inherited from AccountWithCount to 18.
        /// </summary>
        public Cost_centre_3_manager()
        {
            ColumnCount = 18;
        }
    }
}
