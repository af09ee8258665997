using System.Data;

namespace ExcelToTally
{
    /// <summary>GST components of one row, per tax word.</summary>
    public class TaxAmounts
    {
        public decimal Cgst { get; set; }
        public decimal Sgst { get; set; }
        public decimal Igst { get; set; }
        public decimal Cess { get; set; }
        public decimal Rate { get; set; }

        public bool HasTax
        {
            // Only CGST, SGST and IGST decide; cess alone leaves the rate and total fallbacks to
            // run, and they keep it.
            get { return Cgst != 0m || Sgst != 0m || Igst != 0m; }
        }

        public decimal Total { get { return Cgst + Sgst + Igst + Cess; } }
    }

    /// <summary>Works out the CGST/SGST/IGST/CESS of a row and the GST rate.</summary>
    public class TaxSplitter
    {
        public TaxAmounts Split(DataRow row, decimal taxable, bool isInterState)
        {
            TaxAmounts tax = FromColumns(row);
            // Explicit CGST, SGST or IGST columns win over GST AMOUNT and GST RATE. The
            // isInterState flag is then ignored.
            if (tax.HasTax)
            {
                tax.Rate = RateOf(row, tax, taxable);
                return tax;
            }

            decimal rate = RowSteps.Number(row, "GST RATE");
            decimal amount = RowSteps.Number(row, "GST AMOUNT");
            // A stated total wins over working tax out from the rate. The rate is still carried so
            // the ledger can be picked.
            TaxAmounts split = amount != 0m ? FromTotal(amount, isInterState, rate)
                : rate <= 0m ? new TaxAmounts() : FromRate(taxable, rate, isInterState);
            split.Cess = tax.Cess;
            return split;
        }

        private static TaxAmounts FromColumns(DataRow row)
        {
            return new TaxAmounts
            {
                Cgst = RowSteps.Number(row, "CGST"),
                Sgst = RowSteps.Number(row, "SGST"),
                Igst = RowSteps.Number(row, "IGST"),
                Cess = RowSteps.Number(row, "CESS"),
            };
        }

        private static TaxAmounts FromRate(decimal taxable, decimal rate, bool isInterState)
        {
            if (isInterState)
                return new TaxAmounts { Igst = Round(taxable * rate / 100m), Rate = rate };

            // Each half is rounded on its own. For example, 18% on 100.05 gives 9.0045 per half;
            // if Money.Round rounds to two places, that is 9.00 each, so the total is 18.00
            // instead of 18.01.
            decimal half = Round(taxable * rate / 100m / 2m);
            return new TaxAmounts { Cgst = half, Sgst = half, Rate = rate };
        }

        private static TaxAmounts FromTotal(decimal total, bool isInterState, decimal rate)
        {
            if (isInterState)
                return new TaxAmounts { Igst = total, Rate = rate };

            decimal cgst = Round(total / 2m);
            // SGST takes the remainder, so CGST plus SGST always equals the total. For example, if
            // Money.Round rounds to two places, 10.01 splits into 5.00 and 5.01.
            return new TaxAmounts { Cgst = cgst, Sgst = total - cgst, Rate = rate };
        }

        private static decimal RateOf(DataRow row, TaxAmounts tax, decimal taxable)
        {
            decimal stated = RowSteps.Number(row, "GST RATE");
            if (stated > 0m)
                return stated;
            if (taxable <= 0m)
                return 0m;
            // Cess is left out because it is not part of the GST slab rate. For example, 9 + 9 on
            // 200 gives 9%.
            return Round((tax.Cgst + tax.Sgst + tax.Igst) * 100m / taxable);
        }

        private static decimal Round(decimal value)
        {
            return Money.Round(value);
        }
    }
}
