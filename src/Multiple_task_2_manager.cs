using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml;

namespace ExcelToTally
{
    /// <summary>
    /// Builds accounting vouchers from sheets whose rows carry numbered ledger slots: "Ledger n",
    /// "Amount n" and "Dr# Cr#n" for n from 1 to ColumnCount, with the voucher type in "Voucher
    /// Select". Each row is one voucher, unless ExtraInfo.IsSimilarVoucherNoSingleEntry is set: then
    /// the rows sharing a "VOUCHER NO#" make one voucher. The shells for Multiple_simple, the cost
    /// centre layouts and the vouchers without inventory only change the settings below.
    /// </summary>
    public class Multiple_task_2_manager : AccountWithCount, IAccount
    {
        public AccountType AccountType { get; set; }

        /// <summary>
        /// Set by the layouts whose first ledger takes no amount from the sheet: "Ledger 1" then
        /// carries the total of the row's other ledger amounts, on the side its "Dr# Cr#1" names.
        /// </summary>
        protected bool SkipLedgerAmount1Column { get; set; }

        /// <summary>
        /// When set, the vouchers are written as invoices (invoice view, LEDGERENTRIES.LIST).
        /// </summary>
        protected bool IsSalesInvoice { get; set; }

        bool receiveData = true;

        public Multiple_task_2_manager()
        {
            ColumnCount = 20;
            AccountType = AccountType.Multiple_task_2;
        }

        /// <summary>
        /// Whether the party details are read into the voucher: the party is "Ledger 1", and GSTIN,
        /// GST REGN TYPE, STATE, COUNTRY, PLACE OF SUPPLY and the ADDRESS columns are read where
        /// the sheet has them. On by default.
        /// </summary>
        protected void SetReceiveData(bool value)
        {
            receiveData = value;
        }

        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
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

                    writer.WriteStartElement("REQUESTDATA");
                    bool singleEntry = info != null && info.IsSimilarVoucherNoSingleEntry;
                    foreach (List<DataRow> rows in GroupVouchers(table, singleEntry))
                    {
                        AddVoucher(rows, writer);
                    }
                    writer.WriteEndElement();

                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.Close();
                }
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// One group per row; with singleEntry, rows with the same non-blank "VOUCHER NO#" join
        /// the group of the first of them, in sheet order.
        /// </summary>
        private static List<List<DataRow>> GroupVouchers(DataTable table, bool singleEntry)
        {
            var groups = new List<List<DataRow>>();
            var byNumber = new Dictionary<string, List<DataRow>>();
            foreach (DataRow row in table.Rows)
            {
                string number = singleEntry ? row["VOUCHER NO#"].ToString().Trim() : string.Empty;
                if (number.Length > 0 && byNumber.TryGetValue(number, out List<DataRow> group))
                {
                    group.Add(row);
                    continue;
                }
                group = new List<DataRow> { row };
                groups.Add(group);
                if (number.Length > 0)
                {
                    byNumber[number] = group;
                }
            }
            return groups;
        }

        private void AddVoucher(List<DataRow> rows, XmlWriter writer)
        {
            // The voucher's own fields come from its first row.
            DataRow row = rows[0];
            string vchType = row["Voucher Select"].ToString();
            string date = DateHelper.FormatDate(row["AUTO DATE"].ToString());

            writer.WriteStartElement("TALLYMESSAGE");
            writer.WriteStartElement("VOUCHER");
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteAttributeString("VCHTYPE", vchType);
            writer.WriteAttributeString("OBJVIEW", IsSalesInvoice ? "Invoice Voucher View" : "Accounting Voucher View");

            writer.WriteStartElement("DATE");
            writer.WriteString(date);
            writer.WriteEndElement();
            writer.WriteStartElement("EFFECTIVEDATE");
            writer.WriteString(date);
            writer.WriteEndElement();
            writer.WriteStartElement("VOUCHERTYPENAME");
            writer.WriteString(vchType);
            writer.WriteEndElement();
            writer.WriteStartElement("VOUCHERNUMBER");
            writer.WriteString(row["VOUCHER NO#"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("REFERENCE");
            writer.WriteString(row["REF NO"].ToString());
            writer.WriteEndElement();
            if (row.Table.Columns.Contains("DATE"))
            {
                writer.WriteStartElement("REFERENCEDATE");
                writer.WriteString(DateHelper.FormatDate(row["DATE"].ToString()));
                writer.WriteEndElement();
            }
            writer.WriteStartElement("NARRATION");
            writer.WriteString(row["Narration"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ISINVOICE");
            writer.WriteString(IsSalesInvoice ? "Yes" : "No");
            writer.WriteEndElement();

            if (receiveData)
            {
                AddPartyDetails(row, writer);
            }

            foreach (DataRow ledgerRow in rows)
            {
                AddLedgerEntries(ledgerRow, writer);
            }

            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes only the party fields whose columns the sheet has.
        /// </summary>
        private static void AddPartyDetails(DataRow row, XmlWriter writer)
        {
            string[,] fields =
            {
                { "Ledger 1", "PARTYLEDGERNAME" },
                { "Ledger 1", "PARTYNAME" },
                { "GSTIN", "PARTYGSTIN" },
                { "GST REGN TYPE", "GSTREGISTRATIONTYPE" },
                { "STATE", "STATENAME" },
                { "COUNTRY", "COUNTRYOFRESIDENCE" },
                { "PLACE OF SUPPLY", "PLACEOFSUPPLY" },
            };
            for (int i = 0; i < fields.GetLength(0); i++)
            {
                if (row.Table.Columns.Contains(fields[i, 0]))
                {
                    writer.WriteStartElement(fields[i, 1]);
                    writer.WriteString(row[fields[i, 0]].ToString());
                    writer.WriteEndElement();
                }
            }

            if (row.Table.Columns.Contains("ADDRESS 1"))
            {
                writer.WriteStartElement("ADDRESS.LIST");
                writer.WriteAttributeString("TYPE", "String");
                for (int i = 1; row.Table.Columns.Contains("ADDRESS " + i); i++)
                {
                    writer.WriteStartElement("ADDRESS");
                    writer.WriteString(row["ADDRESS " + i].ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes slots 1 to ColumnCount of one row. A slot is left out when its "Ledger n",
        /// "Amount n" or "Dr# Cr#n" column is missing, or its ledger or amount cell is blank.
        /// </summary>
        private void AddLedgerEntries(DataRow row, XmlWriter writer)
        {
            var slots = new List<int>();
            decimal total = 0;
            for (int i = SkipLedgerAmount1Column ? 2 : 1; i <= ColumnCount; i++)
            {
                string amount = ReadAmount(row, i);
                if (amount != null && !string.IsNullOrEmpty(row["Ledger " + i].ToString()))
                {
                    decimal.TryParse(amount, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal value);
                    total += value;
                    slots.Add(i);
                }
            }

            // The first ledger balances the others: it takes their total, and is written first.
            if (SkipLedgerAmount1Column && total != 0 && row.Table.Columns.Contains("Ledger 1") && row.Table.Columns.Contains("Dr# Cr#1")
                && !string.IsNullOrEmpty(row["Ledger 1"].ToString()))
            {
                AddLedgerEntry(row, 1, total.ToString(CultureInfo.InvariantCulture), writer);
            }
            foreach (int i in slots)
            {
                AddLedgerEntry(row, i, row["Amount " + i].ToString(), writer);
            }
        }

        /// <summary>
        /// The amount text of slot n, or null when the slot's columns are missing or its amount is
        /// blank.
        /// </summary>
        private static string ReadAmount(DataRow row, int n)
        {
            DataColumnCollection columns = row.Table.Columns;
            if (!columns.Contains("Ledger " + n) || !columns.Contains("Amount " + n) || !columns.Contains("Dr# Cr#" + n))
            {
                return null;
            }
            string amount = row["Amount " + n].ToString();
            return string.IsNullOrEmpty(amount) ? null : amount;
        }

        /// <summary>
        /// A debit, the exact text "Dr.", is written negative with ISDEEMEDPOSITIVE YES; anything
        /// else is a credit, written as it stands with NO. When the sheet names a cost category
        /// and cost centre for the slot ("Cost Category n", "Cost Centre n"), the whole amount is
        /// allocated to that centre.
        /// </summary>
        private void AddLedgerEntry(DataRow row, int n, string amount, XmlWriter writer)
        {
            bool isDebit = row["Dr# Cr#" + n].ToString() == "Dr.";
            string signedAmount = isDebit ? "-" + amount : amount;
            string isDeemedPositive = isDebit ? "YES" : "NO";

            writer.WriteStartElement(IsSalesInvoice ? "LEDGERENTRIES.LIST" : "ALLLEDGERENTRIES.LIST");
            writer.WriteStartElement("REMOVEZEROENTRIES");
            writer.WriteString("NO");
            writer.WriteEndElement();
            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(isDeemedPositive);
            writer.WriteEndElement();
            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(row["Ledger " + n].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(signedAmount);
            writer.WriteEndElement();

            string category = row.Table.Columns.Contains("Cost Category " + n) ? row["Cost Category " + n].ToString() : string.Empty;
            string centre = row.Table.Columns.Contains("Cost Centre " + n) ? row["Cost Centre " + n].ToString() : string.Empty;
            if (!string.IsNullOrEmpty(category) && !string.IsNullOrEmpty(centre))
            {
                writer.WriteStartElement("CATEGORYALLOCATIONS.LIST");
                writer.WriteStartElement("CATEGORY");
                writer.WriteString(category);
                writer.WriteEndElement();
                writer.WriteStartElement("ISDEEMEDPOSITIVE");
                writer.WriteString(isDeemedPositive);
                writer.WriteEndElement();
                writer.WriteStartElement("COSTCENTREALLOCATIONS.LIST");
                writer.WriteStartElement("NAME");
                writer.WriteString(centre);
                writer.WriteEndElement();
                writer.WriteStartElement("AMOUNT");
                writer.WriteString(signedAmount);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }
    }
}
