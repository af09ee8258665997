/*
 * Pins down the string rules of StringHelper and EmptyRowFilter with xUnit facts. Remote ids
 * differ on each call and mark a voucher as made by the app, minus signs on amounts combine,
 * invoice numbers written differently give one key, and rows blank in every read column are
 * removed.
 */
using System;
using System.Data;
using Xunit;

namespace ExcelToTally.Tests
{
    /// <summary>
    /// Text rules the converters rely on: voucher ids, amount signs, reconciliation keys and
    /// empty sheet rows.
    /// </summary>
    public class ConverterTextTests
    {
        [Fact]
        public void RemoteIdsAreNewEachTimeAndMarkVouchersAsCreatedByTheApp()
        {
            string id = StringHelper.GetUniqueRemoteID();
            Assert.NotEqual(id, StringHelper.GetUniqueRemoteID());
            Assert.True(new ExistingTallyVoucher(id, "Sales", DateTime.Today).IsCreatedByApp);
        }

        [Fact]
        public void MinusSignsCancelOutOrAreStripped()
        {
            // A "-" sign argument flips the amount's sign, so "-50" gives "50" and "50" gives
            // "-50"; an empty sign leaves "-50" as it is.
            Assert.Equal("50", StringHelper.HanldeAmountWithSign("-50", "-"));
            Assert.Equal("-50", StringHelper.HanldeAmountWithSign("50", "-"));
            Assert.Equal("-50", StringHelper.HanldeAmountWithSign("-50", ""));
            Assert.Equal("1,250.50", StringHelper.RemoveAmountMinusSign("-1,250.50"));
        }

        [Fact]
        public void InvoiceNumbersWrittenDifferentlyGiveOneKey()
        {
            Assert.Equal(StringHelper.NormalizeInvoiceNumber("INV-0012"), StringHelper.NormalizeInvoiceNumber("inv/0012 "));
            Assert.NotEqual(StringHelper.NormalizeInvoiceNumber("INV-12"), StringHelper.NormalizeInvoiceNumber("INV-13"));
        }

        [Fact]
        public void RowsBlankInEveryReadColumnAreDroppedDespiteAddedDefaults()
        {
            DataTable table = new DataTable();
            table.Columns.Add("PARTY NAME");
            table.Rows.Add("Acme");
            table.Rows.Add(" ");
            // The defaulted column is added after the rows exist, so both rows hold "Sales" in it,
            // and the blank row must still be dropped.
            table.Columns.Add(new DataColumn("Voucher Select") { DefaultValue = "Sales" });

            DataTable result = new EmptyRowFilter().Process(table, AccountType.Sales_without_inventory);

            Assert.Single(result.Rows);
            Assert.Equal("Acme", result.Rows[0]["PARTY NAME"]);
        }
    }
}
