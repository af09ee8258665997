/*
 * Traces one bank statement through two steps. DraviViaBankTableBuilder.Build turns
 * DraviViaBankRow objects into a table numbered by serial, and SXBankTransformer.Transform turns
 * that table into voucher rows posted against the bank ledger whose name it is given. A debit
 * becomes a Payment and a credit becomes a Receipt.
 */
using System.Collections.Generic;
using System.Data;
using Xunit;

namespace ExcelToTally.Tests
{
    /// <summary>
    /// A converted statement's rows become the bank table, which becomes Payment and Receipt
    /// vouchers against the bank ledger.
    /// </summary>
    public class DraviViaStatementTests
    {
        /// <summary>
        /// Builds a row whose balance is always "0". The party is the ledger name taken from the
        /// statement and may be null.
        /// </summary>
        private static DraviViaBankRow Row(string serial, string date, string reference, string description, string debit, string credit, string party)
        {
            var data = new Dictionary<string, string>
            {
                ["date"] = date, ["referenceNo"] = reference, ["description"] = description,
                ["debit"] = debit, ["credit"] = credit, ["balance"] = "0"
            };
            return new DraviViaBankRow(new DraviViaCleanedRow { Data = data, ExtractedLedgerName = party }, serial);
        }

        [Fact]
        public void StatementRowsBecomePaymentsAndReceiptsAgainstTheBank()
        {
            DataTable statement = DraviViaBankTableBuilder.Build(new List<DraviViaBankRow>
            {
                Row("1", "01/04/2024", "CHQ12", "Rent April", "1,250.50", "", "Landlord"),
                Row("2", "02/04/2024", "", "Interest", "", "80", null),
                Row("3", "03/04/2024", "", "Opening balance", "", "", null),
            });

            Assert.Equal("1", statement.Rows[0]["Sr No"]);
            // A null party comes out as an empty string in the party column.
            Assert.Equal("", statement.Rows[1][DraviViaBankTableBuilder.PartyNameColumn]);

            DataTable vouchers = new SXBankTransformer().Transform(statement, "HDFC Bank");

            // The third row has neither a debit nor a credit, so only two vouchers come out of
            // three rows.
            Assert.Equal(2, vouchers.Rows.Count);
            DataRow payment = vouchers.Rows[0];
            Assert.Equal("Payment", payment["Voucher Select"]);
            Assert.Equal("Dr.", payment["DR# CR# "]);
            // The thousands separator is dropped, so "1,250.50" becomes "1250.50".
            Assert.Equal("1250.50", payment["Amount 1"]);
            Assert.Equal("HDFC Bank", payment["Ledger 2"]);
            // The reference is added after the description with " | Ref: ". The receipt row has no
            // reference, so its narration is the description alone.
            Assert.Equal("Rent April | Ref: CHQ12", payment["Narration"]);
            Assert.Equal("Landlord", payment["Detected Ledger Name"]);
            DataRow receipt = vouchers.Rows[1];
            Assert.Equal("Receipt", receipt["Voucher Select"]);
            Assert.Equal("Cr.", receipt["DR# CR# "]);
            Assert.Equal("Interest", receipt["Narration"]);
        }
    }
}
