/*
 * Builds the XML text of an import envelope for debit note rows held in a DataTable and returns it
 * as a string. ConvertToXml writes the fixed header and one REQUESTDATA element per distinct SL No
 * and Party Name pair, calling AddVoucher for each pair whose SL No is not blank. AddVoucher
 * writes the voucher header from the group's first row and sends each row of the group through
 * AddLedgerEntries for positions 1 to ColumnCount. That method chooses the sign and hands
 * non-blank lines to AddAllLedgerEntries, which may add bill and bank allocations. The ExtraInfo
 * argument is kept in a field for the ledger writer, so the private methods depend on ConvertToXml
 * having set it first.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace ExcelToTally
{
    /// <summary>
    /// Names such as "SUPPLIERS DATE" and "Suppliers Date" resolve to the same DataTable column,
    /// because column lookup ignores case unless two columns differ only by case.
    /// </summary>
    public class Debit_note_multiple_manager : AccountWithCount, IAccount
    {
        internal AccountType AccountType { get; set; }
        internal bool IsHorizontalView { get; set; }

        /// <summary>
        /// Overwritten by every ConvertToXml call and read only in AddAllLedgerEntries; passing a
        /// null info throws NullReferenceException once the first ledger line is written.
        /// </summary>
        ExtraInfo _extraInfo;

        public Debit_note_multiple_manager()
        {
            Init();
            // Set after Init(), so the ledger loop always tries positions 1 through 20 for each
            // row.
            ColumnCount = 20;
            AccountType = AccountType.Debit_note_multiple;
        }

        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            _extraInfo = info;
            XmlWriterSettings settings = new XmlWriterSettings();
            // Fragment mode with the declaration omitted means the returned text begins at the
            // ENVELOPE start tag.
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;
            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(stringWriter, settings))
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
                    // Distinct projection on the two key columns: rows (5, X), (5, X) and (6, X)
                    // give two groups, and both (5, X) rows are merged into one voucher.
                    foreach (DataRow row in view.ToTable(true, "SL No", "Party Name").Rows)
                    {
                        writer.WriteStartElement("REQUESTDATA");
                        // A blank or DBNull SL No leaves the REQUESTDATA element empty rather than
                        // skipping it.
                        if (!string.IsNullOrEmpty(row[0].ToString()))
                        {
                            AddVoucher(row[0].ToString(), row[1].ToString(), table, writer);
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    // Flushes pending output into stringWriter before its text is read below.
                    writer.Close();
                }
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Writes one VOUCHER element for the rows matching the given SL No and party name; header
        /// values come from the first match and ledger lines from every match.
        /// </summary>
        void AddVoucher(string slNo, string partyName, DataTable table, XmlWriter writer)
        {
            // Doubling single quotes keeps the values inside the filter's literals, so A'B becomes
            // A''B; ISNULL turns a DBNull party name into '' so it matches the empty string the
            // distinct table produced for it.
            DataRow[] rows = table.Select("[SL No]='" + slNo.Replace("'", "''") + "' and ISNULL([Party Name], '')='" + partyName.Replace("'", "''") + "'");
            // A match is expected because the pair was taken from this table; no match would make
            // this index throw.
            DataRow row = rows[0];
            string Vouchertype = row["Voucher Select"].ToString();
            string Date = DateHelper.FormatDate(row["AUTO DATE"].ToString());
            // From here slNo holds the VOUCHER No# cell, which is what VOUCHERNUMBER receives; the
            // SL No value only served for grouping.
            slNo = row["VOUCHER No#"].ToString();

            writer.WriteStartElement("TALLYMESSAGE");
            writer.WriteStartElement("VOUCHER");
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteAttributeString("VCHTYPE", Vouchertype);
            writer.WriteStartElement("STATENAME");
            writer.WriteString(row["STATE"].ToString());
            writer.WriteEndElement();
            string buyerName = string.Empty;
            // BUYER NAME takes priority over SUPPLIER NAME; with neither column present, the empty
            // column name makes the BASICBUYERNAME and PARTYNAME lookups throw.
            if (table.Columns.Contains("BUYER NAME"))
            {
                buyerName = "BUYER NAME";
            }
            else if (table.Columns.Contains("SUPPLIER NAME"))
            {
                buyerName = "SUPPLIER NAME";
            }
            writer.WriteStartElement("BASICBUYERNAME");
            writer.WriteString(row[buyerName].ToString());
            writer.WriteEndElement();
            // ADDRESS 1 to ADDRESS 4 are all required, since a missing column throws in the row
            // indexer, and each value appears both here and in BASICBUYERADDRESS.LIST.
            writer.WriteStartElement("ADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(row["ADDRESS 1"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(row["ADDRESS 2"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(row["ADDRESS 3"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(row["ADDRESS 4"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteStartElement("GSTREGISTRATIONTYPE");
            writer.WriteString(row["GST REGN TYPE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("STATENAME");
            writer.WriteString(row["STATE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("COUNTRYOFRESIDENCE");
            writer.WriteString(row["COUNTRY"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("PARTYPINCODE");
            writer.WriteString(row["PINCODE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("PARTYGSTIN");
            writer.WriteString(row["GSTIN"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("PARTYNAME");
            writer.WriteString(row[buyerName].ToString());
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
            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(row["ADDRESS 3"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(row["ADDRESS 4"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("DATE");
            writer.WriteString(Date);
            writer.WriteEndElement();
            string referenceDate = GetReferenceDate(row);
            writer.WriteStartElement("REFERENCEDATE");
            writer.WriteString(referenceDate);
            writer.WriteEndElement();
            writer.WriteStartElement("NARRATION");
            writer.WriteString(row["Narration"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("VOUCHERTYPENAME");
            writer.WriteString(Vouchertype);
            writer.WriteEndElement();

            writer.WriteStartElement("AUTOCOSTLEVEL");
            writer.WriteString(row["COST CENTRE CLASS"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("REFERENCE");
            writer.WriteString(row["REF NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("CONSIGNEESTATENAME");
            writer.WriteString(row["STATE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("CONSIGNEEGSTIN");
            writer.WriteString(row["GSTIN"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("CONSIGNEEPINCODE");
            writer.WriteString(row["PINCODE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("PLACEOFSUPPLY");
            writer.WriteString(row["PLACE OF SUPPLY"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("VOUCHERNUMBER");
            writer.WriteString(slNo);
            writer.WriteEndElement();
            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString("");
            writer.WriteEndElement();
            writer.WriteStartElement("PARTYLEDGERNAME");
            writer.WriteString(row["PARTY NAME"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("VATPARTYTRANSRETURNDATE");
            // Return date and number come from SUPPLIERS DATE and DEBIT NOTE NO, where the credit
            // note manager reads BUYERS DATE and CREDIT NOTE NO.
            writer.WriteString(DateHelper.FormatDate(row["SUPPLIERS DATE"].ToString()));
            writer.WriteEndElement();
            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString(row["DEBIT NOTE NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("GSTNATUREOFRETURN");
            writer.WriteString(row["REASON"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("EFFECTIVEDATE");
            writer.WriteString(DataManager.GetEffectiveDate(table, row));
            writer.WriteEndElement();

            // SUPPLIER DATE is a separate required column name, different from the SUPPLIERS DATE
            // read above.
            string referenceDate2 = DateHelper.FormatDate(row["SUPPLIER DATE"].ToString());
            writer.WriteStartElement("REFERENCEDATE");
            writer.WriteString(referenceDate2);
            writer.WriteEndElement();

            // Up to ColumnCount entries per row, so three rows in one group can produce as many as
            // 60 ledger lines, ordered by row and then position.
            foreach (DataRow item in rows)
            {
                for (int columnPosition = 1; columnPosition <= ColumnCount; columnPosition++)
                {
                    // The bill reference goes only to position 1 and always takes REF NO from the
                    // first matched row (row), even while scanning later rows (item).
                    string voucherinumber = columnPosition == 1 ? row["REF NO"].ToString() : string.Empty;
                    AddLedgerEntries(item, writer, columnPosition, voucherinumber);
                }
            }
            writer.WriteEndElement();//VOUCHER
            writer.WriteEndElement();//TALLYMESSAGE
        }

        /// <summary>
        /// Uses the Suppliers Date column if present, otherwise Date, and formats the result with
        /// DateHelper.FormatDate.
        /// </summary>
        string GetReferenceDate(DataRow row)
        {
            if (row.Table.Columns.Contains("Suppliers Date"))
                return DateHelper.FormatDate(row["Suppliers Date"].ToString());

            return DateHelper.FormatDate(row["Date"].ToString());
        }

        /// <summary>
        /// Emits at most one ledger line for a row and column position, quietly returning when a
        /// needed column is absent or the amount is blank.
        /// </summary>
        void AddLedgerEntries(DataRow row, XmlWriter writer, int columnPosition, string voucherNo)
        {
            string ledgerColumn = string.Empty;
            string amountColumn = string.Empty;
            // The party line at position 1 reads Party Name and Total; any other position n reads
            // Ledger n and Amount n, e.g. Ledger 12 and Amount 12.
            if (columnPosition == 1)
            {
                ledgerColumn = "Party Name";
                amountColumn = "Total";
            }
            else
            {
                ledgerColumn = "Ledger " + columnPosition.ToString();
                amountColumn = "Amount " + columnPosition.ToString();
            }
            if (!row.Table.Columns.Contains(ledgerColumn)) return;
            if (!row.Table.Columns.Contains(amountColumn)) return;
            string Amount = row[amountColumn].ToString();
            // Because DBNull becomes an empty string, a missing amount ends the line here
            // regardless of the ledger name.
            if (string.IsNullOrEmpty(Amount)) return;

            string drCrNo = columnPosition == 0 ? string.Empty : columnPosition.ToString();
            // The marker column is numbered after the position, e.g. Dr# Cr#1 for the party line
            // and Dr# Cr#4 for Ledger 4.
            string drCr = "Dr# Cr#" + drCrNo;
            if (!row.Table.Columns.Contains(drCr)) return;
            string isDeemedPositive = string.Empty;
            // The flag follows the marker: exactly "Dr." gives "YES", anything else including
            // blank gives "NO".
            isDeemedPositive = row[drCr].ToString() == "Dr." ? "YES" : "NO";

            // Traced: Dr. with 500 gives YES and -500; Cr. with 500 gives NO and 500; a blank
            // marker also gives NO and 500, where the credit note manager treats a blank marker
            // like Dr. The minus sign is prefixed to the raw cell text.
            if (isDeemedPositive == "YES")
            {
                Amount = "-" + Amount;
            }

            // The line is dropped when the ledger name cell is blank or DBNull, which
            // Convert.ToString turns into an empty string.
            if (row[ledgerColumn] != null && !string.IsNullOrEmpty(Convert.ToString(row[ledgerColumn])))
            {
                AddAllLedgerEntries(row, row[ledgerColumn].ToString(), Amount, isDeemedPositive, writer, voucherNo);
            }
        }

        /// <summary>
        /// Opens one ALLLEDGERENTRIES.LIST element and nests the optional bill and bank blocks
        /// inside it before closing it at the end.
        /// </summary>
        void AddAllLedgerEntries(DataRow row, string ledgerName, string amount, string isDeemedPositive, XmlWriter writer, string voucherNo)
        {
            writer.WriteStartElement("ALLLEDGERENTRIES.LIST");
            writer.WriteStartElement("REMOVEZEROENTRIES");
            writer.WriteString("NO");
            writer.WriteEndElement();
            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(isDeemedPositive);
            writer.WriteEndElement();
            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(ledgerName);
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();

            // Only a party line whose REF NO is not blank gets a bill allocation, with the same
            // signed amount as the ledger line.
            if (!string.IsNullOrEmpty(voucherNo))
            {
                writer.WriteStartElement("BILLALLOCATIONS.LIST");
                writer.WriteStartElement("NAME");
                writer.WriteString(voucherNo);
                writer.WriteEndElement();//NAME
                writer.WriteStartElement("AMOUNT");
                writer.WriteString(amount);
                writer.WriteEndElement();//AMOUNT
                writer.WriteEndElement();//BILLALLOCATIONS.LIST
            }

            // With the option on, each ledger line written, party line included, receives a bank
            // allocation block.
            if (_extraInfo.IsBankAllocationEnabled)
            {
                AddBankAllocation(writer, row, amount);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Pulls each bank field from the row by a fixed column name, so all of these columns must
        /// exist while bank allocation is enabled; DATE, INSTRUMENT DATE and BANK DATE pass through
        /// DateHelper.FormatDate.
        /// </summary>
        void AddBankAllocation(XmlWriter writer, DataRow row, string amount)
        {
            writer.WriteStartElement("BANKALLOCATIONS.LIST");
            writer.WriteStartElement("DATE");
            writer.WriteString(DateHelper.FormatDate(row["DATE"].ToString()));
            writer.WriteEndElement();
            writer.WriteStartElement("INSTRUMENTDATE");
            writer.WriteString(DateHelper.FormatDate(row["INSTRUMENT DATE"].ToString()));
            writer.WriteEndElement();
            writer.WriteStartElement("BANKPARTYNAME");
            writer.WriteString(row["BANK PARTY NAME"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("PAYMENTFAVOURING");
            writer.WriteString(row["PAYMENT FAVOURING"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BANKNAME");
            writer.WriteString(row["BANK NAME"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BANKERSDATE");
            writer.WriteString(DateHelper.FormatDate(row["BANK DATE"].ToString()));
            writer.WriteEndElement();
            writer.WriteStartElement("ACCOUNTNUMBER");
            writer.WriteString(row["ACCOUNT NUMBER"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("IFSCODE");
            writer.WriteString(row["IFSC CODE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("TRANSACTIONTYPE");
            writer.WriteString(row["TRANSACTION TYPE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("INSTRUMENTNUMBER");
            writer.WriteString(row["INSTRUMENT NUMBER"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
