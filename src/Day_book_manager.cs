/*
 * Converts a day-book table into an import envelope XML fragment and returns it as a string. Rows
 * are grouped by their "SL No" value: ConvertToXml collects the distinct values, and AddRow turns
 * each group into one VOUCHER whose header fields come from the group's first row. Every row in
 * the group then adds ledger entries through CreateLedgerAccountDetails, which scans numbered
 * ledger, amount and Dr/Cr column sets up to ColumnCount. AddLedgerAccountTag writes each entry
 * with an optional bill allocation and an optional bank allocation. The ExtraInfo passed to
 * ConvertToXml is kept in a field because AddLedgerAccountTag reads it later, so the private
 * methods depend on ConvertToXml running first.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace ExcelToTally
{
    /// <summary>
    /// Implements IAccount's ConvertToXml for day-book data; ColumnCount, inherited from
    /// AccountWithCount, bounds the ledger column scan that AddRow runs for every row.
    /// </summary>
    public class Day_book_manager : AccountWithCount, IAccount
    {
        AccountType accountType;
        /// <summary>
        /// Set at the start of each ConvertToXml call and read by AddLedgerAccountTag to decide
        /// whether bank allocations are written.
        /// </summary>
        ExtraInfo info;
        bool isJournal = false;

        internal AccountType AccountType { get => accountType; set => accountType = value; }

        internal bool IsJournal { get => isJournal; set => isJournal = value; }

        public Day_book_manager()
        {
            AccountType = AccountType.Day_book;
            // With 20, AddRow tries ledger sets 1 through 20 for every row: set 1 is the "Party
            // Name"/"Total" pair and sets 2 to 20 are the "Ledger n"/"Amount n" pairs.
            ColumnCount = 20; // Maximum Reference
        }

        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            this.info = info;

            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            // Fragment conformance with no declaration lets the result be returned as a bare
            // ENVELOPE element string.
            xmlWriterSettings.ConformanceLevel = ConformanceLevel.Fragment;
            xmlWriterSettings.OmitXmlDeclaration = true;
            xmlWriterSettings.Indent = true;
            using (StringWriter stringWriter = new StringWriter())
            {
                using (var writer = XmlWriter.Create(stringWriter, xmlWriterSettings))
                {
                    writer.WriteStartElement("ENVELOPE");

                    writer.WriteStartElement("HEADER");
                    writer.WriteStartElement("TALLYREQUEST");
                    writer.WriteString("Import Data");
                    writer.WriteEndElement();
                    writer.WriteEndElement();


                    writer.WriteStartElement("BODY");

                    writer.WriteStartElement("IMPORTDATA");

                    writer.WriteStartElement("REQUESTDESC"); // Request Description Start
                    writer.WriteStartElement("REPORTNAME");
                    writer.WriteString("All Masters");
                    writer.WriteEndElement();

                    AccountCommon.AddCompanyTag(writer); // Add Company Tag // Company Name

                    writer.WriteEndElement(); // Request Description End




                    // Request Data Start 

                    DataView dataView = new DataView(table);
                    // ToTable(true, ...) keeps one row per distinct "SL No" value, so each value
                    // yields one voucher even when several spreadsheet rows share it.
                    DataTable dataTable = dataView.ToTable(true, new string[] { "SL No" });

                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        // A REQUESTDATA element is written for every distinct value, a blank one
                        // included, which then produces an empty element instead of a voucher.
                        writer.WriteStartElement("REQUESTDATA");
                        if (!string.IsNullOrEmpty(dataRow[0].ToString()))
                        {
                            // The same SL No is passed as both index and refNo; AddRow reselects
                            // the full rows from the source table because the distinct table holds
                            // only this one column.
                            AddRow(dataRow[0].ToString(), dataRow[0].ToString(), table, writer);
                        }
                        writer.WriteEndElement(); // Request Data End
                    }

                    // These three closes end IMPORTDATA, BODY and ENVELOPE in that order; HEADER
                    // and REQUESTDESC were already closed above.
                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    writer.WriteEndElement();

                    writer.Close();
                }
                // Read after the writer is closed so that all buffered output has reached the
                // StringWriter.
                return stringWriter.ToString();
            }

        }

        private void AddRow(string index, string refNo, DataTable table, XmlWriter writer)
        {
            // Single quotes in the value are doubled so that a value such as A'1 stays a valid
            // quoted literal inside the Select filter expression.
            DataRow[] rows = table.Select("[SL No]='" + index.Replace("'", "''") + "'");

            // rows[0] supplies every voucher-level field; the value came from this table's own SL
            // No column, so the group is expected to hold at least one row.
            DataRow firstRow = rows[0];

            string gstType = firstRow["Voucher Select"].ToString();

            // DATE comes from AUTO DATE, while REFERENCEDATE and EFFECTIVEDATE are derived
            // separately further down.
            string date = DateHelper.FormatDate(firstRow["AUTO DATE"].ToString());
            // From here on, index holds the voucher number rather than the SL No it arrived with;
            // it is written as VOUCHERNUMBER.
            index = firstRow["VOUCHER No#"].ToString();

            writer.WriteStartElement("TALLYMESSAGE");
            writer.WriteStartElement("VOUCHER");
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteAttributeString("VCHTYPE", gstType);
            writer.WriteAttributeString("OBJVIEW", "Accounting Voucher View");

            writer.WriteStartElement("STATENAME");
            writer.WriteString(firstRow["STATE"].ToString());
            writer.WriteEndElement();


            string partyName = string.Empty;

            // Party column priority is BUYER NAME, then SUPPLIER NAME, then PARTY NAME; one of
            // them must exist for the party lookups below to resolve a column.
            if (table.Columns.Contains("BUYER NAME"))
            {
                partyName = "BUYER NAME";
            }
            else if (table.Columns.Contains("SUPPLIER NAME"))
            {
                partyName = "SUPPLIER NAME";
            }
            else if (table.Columns.Contains("PARTY NAME"))
            {
                partyName = "PARTY NAME";
            }

            writer.WriteStartElement("BASICBUYERNAME");
            writer.WriteString(firstRow[partyName].ToString());
            writer.WriteEndElement();


            // Both address lists are filled from the same four ADDRESS columns, so all four
            // columns must be present in the table.
            writer.WriteStartElement("ADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(firstRow["ADDRESS 1"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ADDRESS");
            writer.WriteString(firstRow["ADDRESS 2"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ADDRESS");
            writer.WriteString(firstRow["ADDRESS 3"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ADDRESS");
            writer.WriteString(firstRow["ADDRESS 4"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();


            writer.WriteStartElement("GSTREGISTRATIONTYPE");
            writer.WriteString(firstRow["GST REGN TYPE"].ToString());
            writer.WriteEndElement();

            // STATENAME is written a second time here, from the same STATE cell.
            writer.WriteStartElement("STATENAME");
            writer.WriteString(firstRow["STATE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("COUNTRYOFRESIDENCE");
            writer.WriteString(firstRow["COUNTRY"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("PARTYPINCODE");
            writer.WriteString(firstRow["PINCODE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("PARTYGSTIN");
            writer.WriteString(firstRow["GSTIN"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("PARTYNAME");
            writer.WriteString(firstRow[partyName].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("PLACEOFSUPPLY");
            writer.WriteString(firstRow["PLACE OF SUPPLY"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BASICBUYERADDRESS.LIST");
            writer.WriteAttributeString("TYPE", "String");
            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(firstRow["ADDRESS 1"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(firstRow["ADDRESS 2"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(firstRow["ADDRESS 3"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BASICBUYERADDRESS");
            writer.WriteString(firstRow["ADDRESS 4"].ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("DATE");
            writer.WriteString(date);
            writer.WriteEndElement();

            string referenceDate = GetReferenceDate(firstRow);

            writer.WriteStartElement("REFERENCEDATE");
            writer.WriteString(referenceDate);
            writer.WriteEndElement();

            writer.WriteStartElement("NARRATION");
            writer.WriteString(firstRow["Narration"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("VOUCHERTYPENAME");
            writer.WriteString(gstType);
            writer.WriteEndElement();

            writer.WriteStartElement("AUTOCOSTLEVEL");
            writer.WriteString(firstRow["COST CENTRE CLASS"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("REFERENCE");
            writer.WriteString(firstRow["REF NO"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("VOUCHERNUMBER");
            writer.WriteString(index);
            writer.WriteEndElement();


            writer.WriteStartElement("VATPARTYTRANSRETURNNUMBER");
            writer.WriteString("");
            writer.WriteEndElement();

            writer.WriteStartElement("PARTYLEDGERNAME");
            // The ledger comes from "PARTY NAME" when that column exists, otherwise from the column
            // that supplied the buyer name above.
            writer.WriteString(firstRow[table.Columns.Contains("PARTY NAME") ? "PARTY NAME" : partyName].ToString());
            writer.WriteEndElement();



            writer.WriteStartElement("EFFECTIVEDATE");
            writer.WriteString(DataManager.GetEffectiveDate(table, firstRow));
            writer.WriteEndElement();
            // Every row of the group adds up to ColumnCount ledger entries, not only the first
            // row, so the party/Total entry from set 1 is written once for each row that has a
            // Total.
            foreach (DataRow row in rows)
            {
                for (int i = 1; i <= ColumnCount; i++)
                {
                    CreateLedgerAccountDetails(row, writer, i);
                }
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Prefers "Suppliers Date" when that column exists and falls back to "Date"; both branches
        /// go through DateHelper.FormatDate, like the voucher DATE.
        /// </summary>
        private string GetReferenceDate(DataRow firstRow)
        {
            if (firstRow.Table.Columns.Contains("Suppliers Date"))
            {
                return DateHelper.FormatDate(firstRow["Suppliers Date"].ToString());
            }
            return DateHelper.FormatDate(firstRow["Date"].ToString());
        }

        /// <summary>
        /// Number 1 maps to the "Party Name"/"Total" pair and other numbers map to "Ledger
        /// n"/"Amount n"; the set is skipped when either column is missing or the amount cell is
        /// empty.
        /// </summary>
        private void CreateLedgerAccountDetails(DataRow dataRow, XmlWriter writer, int number)
        {
            var ledgerColumn = number > 1 ? "Ledger " + number : "Party Name";
            var amountColumn = number > 1 ? "Amount " + number : "Total";

            if (!dataRow.Table.Columns.Contains(ledgerColumn))
                return;
            if (!dataRow.Table.Columns.Contains(amountColumn))
                return;

            var amount = dataRow[amountColumn].ToString();
            if (string.IsNullOrEmpty(amount))
                return;

            // The caller's range starts at 1, so the suffix is always the number itself: set 1
            // reads "Dr# Cr#1" and set 5 reads "Dr# Cr#5".
            string number1 = number == 0 ? string.Empty : number.ToString();

            string drCrColumn = "Dr# Cr#" + number1;
            // A missing Dr/Cr column skips the set entirely, even when the ledger and amount
            // columns are present.
            if (!dataRow.Table.Columns.Contains(drCrColumn))
                return;

            string drCr = string.Empty;
            // Only the exact text "Dr." counts as a debit; any other value, blank included, is
            // treated as a credit.
            drCr = dataRow[drCrColumn].ToString() == "Dr." ? "YES" : "NO";

            // Debits are written negative with ISDEEMEDPOSITIVE YES: a "Dr." amount of 500 becomes
            // "-500", while a credit stays "500" with NO.
            if (drCr == "YES")
            {
                amount = "-" + amount;
            }
            // Convert.ToString turns DBNull into an empty string, so a blank ledger cell skips the
            // entry even when the amount is present.
            if (dataRow[ledgerColumn] != null &&
               !string.IsNullOrEmpty(Convert.ToString(dataRow[ledgerColumn])))
            {
                AddLedgerAccountTag(dataRow, dataRow[ledgerColumn].ToString(),
                    amount, drCr, writer, dataRow["REF NO"].ToString());
            }
        }

        private void AddLedgerAccountTag(DataRow dataRow, string ledgerAccountName, string amount,
            string isDeemedPositiveValue, XmlWriter writer, string refNo)
        {
            writer.WriteStartElement("ALLLEDGERENTRIES.LIST");

            writer.WriteStartElement("REMOVEZEROENTRIES");
            writer.WriteString("NO");
            writer.WriteEndElement();

            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(isDeemedPositiveValue);
            writer.WriteEndElement();

            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(ledgerAccountName);
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();

            // The bill allocation repeats the signed ledger amount and is written only when the
            // row's REF NO is non-empty.
            if (!string.IsNullOrEmpty(refNo))
            {
                writer.WriteStartElement("BILLALLOCATIONS.LIST");
                writer.WriteStartElement("NAME");
                writer.WriteString(refNo);
                writer.WriteEndElement();
                writer.WriteStartElement("AMOUNT");
                writer.WriteString(amount);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            // info is the ExtraInfo stored by ConvertToXml, so this check relies on that call
            // having set it.
            if (info.IsBankAllocationEnabled)
            {
                AddBankAllocation(writer, dataRow, amount);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the bank columns from the same row as the ledger entry, so these columns are
        /// required only when bank allocation is enabled; the dates go through
        /// DateHelper.FormatDate and the amount keeps the ledger entry's sign.
        /// </summary>
        private void AddBankAllocation(XmlWriter writer, DataRow dataRow, string amount)
        {
            writer.WriteStartElement("BANKALLOCATIONS.LIST");
            writer.WriteStartElement("DATE");
            writer.WriteString(DateHelper.FormatDate(dataRow["DATE"].ToString()));
            writer.WriteEndElement();

            writer.WriteStartElement("INSTRUMENTDATE");
            writer.WriteString(DateHelper.FormatDate(dataRow["INSTRUMENT DATE"].ToString()));
            writer.WriteEndElement();

            writer.WriteStartElement("BANKPARTYNAME");
            writer.WriteString(dataRow["BANK PARTY NAME"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("PAYMENTFAVOURING");
            writer.WriteString(dataRow["PAYMENT FAVOURING"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BANKNAME");
            writer.WriteString(dataRow["BANK NAME"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("BANKERSDATE");
            writer.WriteString(DateHelper.FormatDate(dataRow["BANK DATE"].ToString()));
            writer.WriteEndElement();

            writer.WriteStartElement("ACCOUNTNUMBER");
            writer.WriteString(dataRow["ACCOUNT NUMBER"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("IFSCODE");
            writer.WriteString(dataRow["IFSC CODE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("TRANSACTIONTYPE");
            writer.WriteString(dataRow["TRANSACTION TYPE"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("INSTRUMENTNUMBER");
            writer.WriteString(dataRow["INSTRUMENT NUMBER"].ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
}
