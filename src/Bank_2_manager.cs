using System.Data;
using System.Xml;

namespace ExcelToTally
{
    /// <summary>
    /// The single-column bank layout: one amount, "Amount 1", on the side "DR# CR# " names for
    /// "Ledger 1"; "Ledger 2", the bank, takes the same amount on the other side.
    /// </summary>
    public class Bank_2_manager : Bank_1_manager
    {
        protected override void AddLedgerEntries(DataRow row, XmlWriter writer)
        {
            string drCr = row["DR# CR# "].ToString();
            string amount = row["Amount 1"].ToString();
            AddLedgerEntry(row, row["Ledger 1"].ToString(), drCr, amount, false, writer);
            AddLedgerEntry(row, row["Ledger 2"].ToString(), drCr == "Dr." ? "Cr." : "Dr.", amount, true, writer);
        }
    }
}
