using System.Data;
using System.IO;
using System.Xml;

namespace ExcelToTally
{
    /// <summary>
    /// Builds one bank voucher per statement row of the double-column bank layout (also used for
    /// Bank_5, Bank_6 and the converted Dravivia statements): "Ledger 1" takes "Amount 1" on the
    /// side "DR# CR# " names, and "Ledger 2", the bank, takes "Amount 2" on the side "DR# CR# 1"
    /// names. The voucher type is "Voucher Select" and its date "AUTO DATE".
    /// </summary>
    public class Bank_1_manager : IAccount
    {
        ExtraInfo info;

        public string ConvertToXml(DataTable table, ExtraInfo info)
        {
            this.info = info;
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
                    foreach (DataRow row in table.Rows)
                    {
                        AddVoucher(row, writer);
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

        private void AddVoucher(DataRow row, XmlWriter writer)
        {
            string vchType = row["Voucher Select"].ToString();
            string date = DateHelper.FormatDate(row["AUTO DATE"].ToString());

            writer.WriteStartElement("TALLYMESSAGE");
            writer.WriteStartElement("VOUCHER");
            writer.WriteAttributeString("REMOTEID", StringHelper.GetUniqueRemoteID());
            writer.WriteAttributeString("ACTION", "Create");
            writer.WriteAttributeString("VCHTYPE", vchType);
            writer.WriteAttributeString("OBJVIEW", "Accounting Voucher View");
            writer.WriteStartElement("DATE");
            writer.WriteString(date);
            writer.WriteEndElement();
            writer.WriteStartElement("EFFECTIVEDATE");
            writer.WriteString(date);
            writer.WriteEndElement();
            writer.WriteStartElement("VOUCHERTYPENAME");
            writer.WriteString(vchType);
            writer.WriteEndElement();
            writer.WriteStartElement("REFERENCE");
            writer.WriteString(row["REF NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("NARRATION");
            writer.WriteString(row["Narration"].ToString());
            writer.WriteEndElement();

            AddLedgerEntries(row, writer);

            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// The two ledger lines of one row; the second is the bank's.
        /// </summary>
        protected virtual void AddLedgerEntries(DataRow row, XmlWriter writer)
        {
            AddLedgerEntry(row, row["Ledger 1"].ToString(), row["DR# CR# "].ToString(), row["Amount 1"].ToString(), false, writer);
            AddLedgerEntry(row, row["Ledger 2"].ToString(), row["DR# CR# 1"].ToString(), row["Amount 2"].ToString(), true, writer);
        }

        /// <summary>
        /// A line with a blank ledger or amount is left out. "Dr." (exactly) makes a debit,
        /// written negative with ISDEEMEDPOSITIVE YES; anything else is a credit. The bank's line
        /// gets a bank allocation dated "DATE" when bank allocation is on.
        /// </summary>
        protected void AddLedgerEntry(DataRow row, string ledger, string drCr, string amount, bool isBank, XmlWriter writer)
        {
            if (string.IsNullOrEmpty(ledger) || string.IsNullOrEmpty(amount))
            {
                return;
            }
            bool isDebit = drCr == "Dr.";
            if (isDebit)
            {
                amount = "-" + amount;
            }

            writer.WriteStartElement("ALLLEDGERENTRIES.LIST");
            writer.WriteStartElement("REMOVEZEROENTRIES");
            writer.WriteString("NO");
            writer.WriteEndElement();
            writer.WriteStartElement("ISDEEMEDPOSITIVE");
            writer.WriteString(isDebit ? "YES" : "NO");
            writer.WriteEndElement();
            writer.WriteStartElement("LEDGERNAME");
            writer.WriteString(ledger);
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();
            if (isBank && info != null && info.IsBankAllocationEnabled)
            {
                AddBankAllocation(row, amount, writer);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// The statement's date is the instrument's and the bank's date; the instrument number is
        /// the row's "REF NO".
        /// </summary>
        protected virtual void AddBankAllocation(DataRow row, string amount, XmlWriter writer)
        {
            string date = DateHelper.FormatDate(row["DATE"].ToString());
            writer.WriteStartElement("BANKALLOCATIONS.LIST");
            writer.WriteStartElement("DATE");
            writer.WriteString(date);
            writer.WriteEndElement();
            writer.WriteStartElement("INSTRUMENTDATE");
            writer.WriteString(date);
            writer.WriteEndElement();
            writer.WriteStartElement("BANKERSDATE");
            writer.WriteString(date);
            writer.WriteEndElement();
            writer.WriteStartElement("INSTRUMENTNUMBER");
            writer.WriteString(row["REF NO"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
