using System.Data;
using System.Xml;

namespace ExcelToTally
{
    /// <summary>
    /// The bank allocation layout: the bank ledger "BANK NAME" takes "AMOUNT" on the side
    /// "DR# CR# " names and the party "RECEIVED FROM" the same amount on the other side; "Ledger
    /// 1" to "Ledger 3" add lines of their own ("Amount n" on the side "Dr# Cr#n" names). With
    /// bank allocation on, the bank's line carries the instrument details of the row.
    /// </summary>
    public class Bank_3_manager : Bank_1_manager
    {
        protected override void AddLedgerEntries(DataRow row, XmlWriter writer)
        {
            string drCr = row["DR# CR# "].ToString();
            string amount = row["AMOUNT"].ToString();
            AddLedgerEntry(row, row["BANK NAME"].ToString(), drCr, amount, true, writer);
            AddLedgerEntry(row, row["RECEIVED FROM"].ToString(), drCr == "Dr." ? "Cr." : "Dr.", amount, false, writer);
            for (int i = 1; i <= 3; i++)
            {
                AddLedgerEntry(row, row["Ledger " + i].ToString(), row["Dr# Cr#" + i].ToString(), row["Amount " + i].ToString(), false, writer);
            }
        }

        protected override void AddBankAllocation(DataRow row, string amount, XmlWriter writer)
        {
            writer.WriteStartElement("BANKALLOCATIONS.LIST");
            writer.WriteStartElement("DATE");
            writer.WriteString(DateHelper.FormatDate(row["AUTO DATE"].ToString()));
            writer.WriteEndElement();
            writer.WriteStartElement("INSTRUMENTDATE");
            writer.WriteString(DateHelper.FormatDate(row["INSTRUMENT DATE"].ToString()));
            writer.WriteEndElement();
            writer.WriteStartElement("BANKERSDATE");
            writer.WriteString(DateHelper.FormatDate(row["BANK DATE"].ToString()));
            writer.WriteEndElement();
            writer.WriteStartElement("TRANSACTIONTYPE");
            writer.WriteString(row["TRANSACTION TYPE"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("INSTRUMENTNUMBER");
            writer.WriteString(row["INSTRUMENT NUMBER"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("BANKPARTYNAME");
            writer.WriteString(row["RECEIVED FROM"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("PAYMENTFAVOURING");
            writer.WriteString(row["RECEIVED FROM"].ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("AMOUNT");
            writer.WriteString(amount);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
