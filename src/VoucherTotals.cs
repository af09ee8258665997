/*
 * Turns one voucher's rows into signed totals per amount slot: slot 2 feeds Taxable, slots 3 to 6
 * the tax heads, and slots 19 and 20 together RoundOff. LinesTotal adds every slot from 2 to 20,
 * while InvoiceTotal reads the TOTAL column unsigned, and IsBalanced compares the two.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    // Sums a voucher's amount slots, applying each slot's SIGN against the
    // profile's line sign, and compares the stated invoice total with the
    // total of the line slots.
    public class VoucherTotals
    {
        private static IEnumerable<int> Slots()
        {
            // Range(2, 19) yields slots 2 through 20, nineteen in all.
            return Enumerable.Range(2, 19);
        }

        private static decimal Sum(List<DataRow> rows, int slot, string primarySign)
        {
            return rows.Sum(row => SignedAt(row, slot, primarySign));
        }

        private static decimal SignedAt(DataRow row, int slot, string primarySign)
        {
            var amount = RowSteps.Number(row, VoucherFields.AmountAt(slot));
            // A zero amount returns early, so its sign column is never read.
            if (amount == 0) return 0;

            var sign = RowSteps.Has(row, VoucherFields.Sign(slot))
                ? RowSteps.Text(row, VoucherFields.Sign(slot))
                : primarySign;

            // A missing sign column falls back to the line sign; empty text or text equal to the
            // line sign ignoring case keeps the amount, and any other text negates it, so 500
            // becomes -500.
            return sign.Length == 0 || string.Equals(sign, primarySign, StringComparison.OrdinalIgnoreCase)
                ? amount
                : -amount;
        }

        public decimal Taxable        { get; private set; }
        public decimal Cgst           { get; private set; }
        public decimal Sgst           { get; private set; }
        public decimal Igst           { get; private set; }
        public decimal Cess           { get; private set; }
        public decimal RoundOff       { get; private set; }
        public decimal InvoiceTotal   { get; private set; }
        public decimal LinesTotal     { get; private set; }

        public decimal TotalTax
        {
            get { return Cgst + Sgst + Igst; }
        }

        public decimal Difference
        {
            // Rounding to two places absorbs tiny drift: 1180.004 against 1180 gives 0.00, so
            // IsBalanced is true.
            get { return Math.Round(InvoiceTotal - LinesTotal, 2); }
        }

        public bool IsBalanced
        {
            get { return Difference == 0m; }
        }

        public static VoucherTotals Of(IEnumerable<DataRow> rows, VoucherProfile profile)
        {
            // ToList lets the many Sum passes below enumerate the source only once.
            var all       = rows.ToList();
            var primary   = profile.LineSign;

            return new VoucherTotals
            {
                Taxable      = Sum(all, 2, primary),
                Cgst         = Sum(all, 3, primary),
                Sgst         = Sum(all, 4, primary),
                Igst         = Sum(all, 5, primary),
                Cess         = Sum(all, 6, primary),
                RoundOff     = Sum(all, 19, primary) + Sum(all, 20, primary),
                InvoiceTotal = all.Sum(row => RowSteps.Number(row, "TOTAL")),
                LinesTotal   = all.Sum(row => Slots().Sum(slot => SignedAt(row, slot, primary)))
            };
        }
    }
}
