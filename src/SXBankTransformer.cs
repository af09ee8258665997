/*
 * Turns bank statement rows (Debit, Credit, Date, Description and Reference No columns) into a
 * table of two-line vouchers with a fixed column set. Each row is parsed for its amounts to pick a
 * direction. It is then written as a Payment or Receipt posted between a suspense ledger and the
 * given bank ledger. The amount is copied as cleaned text rather than as the parsed number.
 */
using System;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    public class SXBankTransformer
    {
        public DataTable Transform(DataTable source, string bankLedgerName)
        {
            DataTable outDt = CreateOutputTable();

            foreach (DataRow row in source.Rows)
            {
                // Determine Amount and Direction
                decimal debit = ParseAmount(row["Debit"].ToString());
                decimal credit = ParseAmount(row["Credit"].ToString());

                // Rows whose debit and credit both parse to zero, including blank or unparseable
                // cells, produce no voucher.
                if (debit == 0 && credit == 0) continue;

                // If both columns hold positive amounts, the row is treated as a payment and the
                // credit is ignored.
                bool isPayment = debit > 0;
                // The amount stays text with commas removed, so "1,250.00" is written as
                // "1250.00", not as a reformatted decimal.
                string amount = CleanAmount(isPayment ? row["Debit"].ToString() : row["Credit"].ToString());

                DataRow outRow = outDt.NewRow();
                outRow["Voucher Select"] = isPayment ? "Payment" : "Receipt";
                outRow["AUTO DATE"] = row["Date"];
                outRow["DATE"] = row["Date"];
                outRow["DR# CR# "] = isPayment ? "Dr." : "Cr.";
                outRow["DR# CR# 1"] = isPayment ? "Cr." : "Dr.";
                outRow["Amount 1"] = amount;
                outRow["Amount 2"] = amount;
                outRow["Ledger 1"] = "Suspense A/C";
                outRow["Ledger 2"] = bankLedgerName;
                outRow["Narration"] = CombineNarration(row["Description"].ToString(), row["Reference No"].ToString());
                outRow["REF NO"] = row["Reference No"].ToString();
                // Party Name is optional, and a source table without that column leaves this field
                // empty.
                outRow["Detected Ledger Name"] = source.Columns.Contains("Party Name") ? row["Party Name"]?.ToString() ?? string.Empty : string.Empty;

                outDt.Rows.Add(outRow);
            }

            return outDt;
        }

        private DataTable CreateOutputTable()
        {
            // These names must match the ones Transform assigns exactly, including the trailing
            // space in "DR# CR# ".
            return new DataTable
            {
                Columns = { "Voucher Select", "AUTO DATE", "DATE", "DR# CR# ", "DR# CR# 1", "Amount 1", "Amount 2", "Ledger 1", "Ledger 2", "Narration", "REF NO", "Detected Ledger Name" }
            };
        }

        private string CombineNarration(string narration, string refNo)
        {
            // For example, "Rent" with an empty reference stays "Rent", while with "TX9" it
            // becomes "Rent | Ref: TX9".
            if (string.IsNullOrWhiteSpace(refNo)) return narration;
            return $"{narration} | Ref: {refNo}";
        }

        private string CleanAmount(string val)
        {
            if (string.IsNullOrWhiteSpace(val)) return "0";
            return val.Replace(",", "").Trim();
        }

        private decimal ParseAmount(string val)
        {
            if (string.IsNullOrWhiteSpace(val)) return 0;
            // On a failed parse, d is left at 0, so text such as "N/A" counts as no amount.
            // Parsing uses the current culture's number format.
            decimal.TryParse(val.Replace(",", "").Trim(), out decimal d);
            return d;
        }
    }
}
