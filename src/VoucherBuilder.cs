using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Turns cleaned rows into Tally voucher lines. Each row gets a base line, tax lines and
    /// other ledger lines. Each bill's tax lines are then folded and its total balanced.
    ///
    /// Read the columns the file has; never write a column it does not.
    /// </summary>
    public class VoucherBuilder
    {
        private const decimal HALVES = 2m;

        private const decimal PERCENT = 100m;

        /// <summary>The CGST, SGST and IGST line slots.</summary>
        private static readonly int[] TAX_SLOTS = { 3, 4, 5 };

        private readonly VoucherProfile profile;
        private readonly VoucherRules rules;
        private readonly VoucherLedgers ledgers;
        private readonly string companyState;
        private readonly bool matchTaxByRate;
        private readonly bool matchBaseByRate;
        private readonly bool useActualTotal;
        private readonly TaxSplitter splitter = new TaxSplitter();
        private readonly TaxLedgerFinder taxLedgerFinder;

        /// <summary>Bills whose lines do not agree with the invoice value.</summary>
        public List<BillGap> BillGaps { get; private set; }

        /// <summary>Bills whose rows write no tax lines.</summary>
        public List<BillReference> ReverseChargeBills { get; private set; }

        /// <summary>Ledgers that were needed but not set, in the order they were first needed.</summary>
        public List<string> MissingLedgers { get; private set; }

        /// <summary>GSTIN cells that were blanked while tidying.</summary>
        public int ClearedGstinRows { get; private set; }

        public VoucherBuilder(VoucherProfile profile, VoucherRules rules, VoucherLedgers ledgers, ImportContext context)
        {
            this.profile = profile;
            this.rules = rules ?? new VoucherRules();
            this.ledgers = ledgers ?? new VoucherLedgers();
            this.companyState = context == null ? string.Empty : context.CompanyState;
            this.matchTaxByRate = context != null && context.MatchTaxLedgerByRate;
            this.matchBaseByRate = context != null && context.MatchBaseLedgerByRate;
            this.useActualTotal = context != null && context.UseActualTotal;
            this.taxLedgerFinder = new TaxLedgerFinder(
                context == null ? null : context.TallyLedgers, profile.TaxLedgerHint);
        }

        public void Build(DataTable table)
        {
            ClearedGstinRows = 0;
            BillGaps = new List<BillGap>();
            ReverseChargeBills = new List<BillReference>();
            MissingLedgers = new List<string>();

            foreach (DataRow row in table.Rows)
            {
                BuildRow(row);
            }

            // Rows are grouped by bill only after every row is tidied, since the bill key is read
            // from the tidied row.
            foreach (List<DataRow> invoice in GroupByBill(table))
            {
                BuildLines(invoice);
            }
        }

        private void BuildRow(DataRow row)
        {
            RowSteps.SetDate(row, "Date", "AUTO DATE");
            RowSteps.SetConstant(row, "Voucher Select", profile.VoucherType);
            RowSteps.CopyWhenEmpty(row, "SL NO", "VOUCHER NO#");
            // Counts rows whose GSTIN was blanked; reset on every build.
            if (RowSteps.TidyGstin(row)) ClearedGstinRows++;
            RowSteps.TidyStates(row);
            RowSteps.SetFromGstin(row, companyState);
            RowSteps.TidyRegistrationType(row);
            RowSteps.CopyWhenEmpty(row, "SUPPLIER DATE", "SUPPLIERS DATE");
            RowSteps.StandardiseDates(row, VoucherOptionalFields.DateColumns);
            RowSteps.SetConstant(row, VoucherFields.Sign(1), profile.PartySign);
            // Sale type is set after the states are tidied and filled from the GSTIN, since the
            // inter-state test reads them.
            RowSteps.SetConstant(row, "SALE TYPE", rules.IsInterState(row, companyState) ? "Inter" : "Local");
        }

        public static IEnumerable<List<DataRow>> GroupByBill(DataTable table)
        {
            // Bills keep the order of their first row, and rows keep their table order within a
            // bill, so a bill's first and last rows are its first and last in the file.
            return table.Rows.Cast<DataRow>()
                .GroupBy(row => BillReference.Of(row).Key)
                .Select(group => group.ToList());
        }

        private void BuildLines(List<DataRow> invoice)
        {
            decimal linesTotal = 0;
            foreach (DataRow line in invoice)
            {
                linesTotal += BuildLine(line);
            }
            // Folding runs after every row's lines are written, and the lines' total was summed
            // before it, so merging does not change the figure the bill is balanced against.
            FoldSmallTaxLines(invoice);
            BalanceBill(invoice, linesTotal);
        }

        private static void FoldSmallTaxLines(List<DataRow> invoice)
        {
            foreach (int slot in TAX_SLOTS)
            {
                FoldEachRateGroup(invoice, slot);
            }
            // Slot 6 is merged whatever the ledger names, unlike the tax slots, and the merged
            // line keeps the first line's ledger.
            FoldExtraLines(invoice, 6);
        }

        /// <summary>
        /// Merges every filled line of one slot into a single line on the bill's last row,
        /// under the first line's ledger and sign.
        /// </summary>
        private static void FoldExtraLines(List<DataRow> invoice, int slot)
        {
            string ledgerColumn = VoucherFields.Ledger(slot);
            string amountColumn = VoucherFields.AmountAt(slot);
            string signColumn = VoucherFields.Sign(slot);
            // The first row stands for the whole table: every row shares its columns, so a slot
            // the file lacks is skipped entirely.
            if (!RowSteps.Has(invoice[0], ledgerColumn) || !RowSteps.Has(invoice[0], amountColumn))
            {
                return;
            }

            List<DataRow> rows = invoice.Where(row => RowSteps.Text(row, ledgerColumn).Length > 0).ToList();
            if (!rows.Any())
            {
                return;
            }
            string name = RowSteps.Text(rows[0], ledgerColumn);
            string sign = RowSteps.Has(rows[0], signColumn)
                ? RowSteps.Text(rows[0], signColumn) : string.Empty;
            decimal total = rows.Sum(r => RowSteps.Number(r, amountColumn));

            foreach (DataRow row in rows)
            {
                ClearLine(row, slot);
            }
            // The merged line goes on the bill's last row, which may not be one of the rows that
            // held the slot.
            DataRow last = invoice[invoice.Count - 1];
            last[ledgerColumn] = name;
            last[amountColumn] = Round(total).ToString();
            if (RowSteps.Has(last, signColumn))
            {
                last[signColumn] = sign;
            }
        }

        private static void FoldEachRateGroup(List<DataRow> invoice, int slot)
        {
            string ledgerColumn = VoucherFields.Ledger(slot);
            string amountColumn = VoucherFields.AmountAt(slot);
            if (!RowSteps.Has(invoice[0], ledgerColumn) || !RowSteps.Has(invoice[0], amountColumn))
            {
                return;
            }

            // Lines are grouped by ledger name, case-insensitively, so each rate's ledger ends up
            // as one line per bill on the last row of its group; a ledger used only once is left
            // where it is.
            foreach (List<DataRow> rateGroup in invoice
                .Where(row => RowSteps.Text(row, ledgerColumn).Length > 0)
                .GroupBy(row => RowSteps.Text(row, ledgerColumn), StringComparer.OrdinalIgnoreCase)
                .Select(group => group.ToList())
                .Where(rows => rows.Count > 1))
            {
                // The sum is taken before any line is cleared; clearing first would lose the
                // amounts being merged.
                decimal sum = rateGroup.Sum(r => RowSteps.Number(r, amountColumn));
                foreach (DataRow row in rateGroup.Take(rateGroup.Count - 1))
                {
                    ClearLine(row, slot);
                }
                rateGroup[rateGroup.Count - 1][amountColumn] = Round(sum).ToString();
            }
        }

        /// <summary>Empties one component line completely, including its crossing sign.</summary>
        private static void ClearLine(DataRow row, int slot)
        {
            row[VoucherFields.Ledger(slot)] = string.Empty;
            row[VoucherFields.AmountAt(slot)] = string.Empty;
            string sign = VoucherFields.Sign(slot);
            if (RowSteps.Has(row, sign))
            {
                row[sign] = string.Empty;
            }
        }

        private decimal BuildLine(DataRow row)
        {
            decimal taxableValue = RowSteps.Number(row, "TAXABLE VALUE");
            // A zero taxable value writes no lines for the row; its own TOTAL counts towards the
            // bill instead, so the bill still balances.
            if (taxableValue == decimal.Zero)
            {
                return ActualTotal(row);
            }

            bool interState = rules.IsInterState(row, companyState);
            TaxAmounts components = splitter.Split(row, taxableValue, interState);

            string baseSide = interState ? "BaseInter" : "BaseLocal";
            string baseLabel = interState ? profile.InterLedgerName : profile.LocalLedgerName;
            // The rate from the split chooses the base ledger when matching by rate is on.
            decimal computed = BaseAmount(row, 2, BaseLedgerFor(row, components.Rate, baseSide), taxableValue, baseLabel);

            // Reverse-charge rows keep their base and other ledger lines but write no tax lines,
            // and their bill is listed once.
            if (!rules.WritesTaxLines(row))
            {
                MarkReverseCharge(row);
                return computed + ExtraLines(row);
            }

            // CGST and SGST each take half the rate when their ledger is searched; IGST takes the
            // whole rate. At 18 percent, CGST and SGST look for 9 and IGST for 18.
            computed += BaseAmount(row, 3, taxByRate("Cgst", "cgst", components.Rate, HalfRate(components.Rate)), components.Cgst, "CGST");
            computed += BaseAmount(row, 4, taxByRate("Sgst", "sgst", components.Rate, HalfRate(components.Rate)), components.Sgst, "SGST");
            computed += BaseAmount(row, 5, taxByRate("Igst", "igst", components.Rate, components.Rate), components.Igst, "IGST");
            computed += BaseAmount(row, 6, ledgers.Cess, components.Cess, "Cess");
            computed += ExtraLines(row);
            return computed;
        }

        /// <summary>The extra ledgers beyond the tax columns: each Other ledger (N) / amount pair in turn.</summary>
        private decimal ExtraLines(DataRow row)
        {
            decimal computed = 0;
            for (int slot = 7; slot <= VoucherFields.LastOtherLedgerSlot; slot++)
            {
                string ledger = RowSteps.Has(row, VoucherFields.Ledger(slot))
                    ? RowSteps.Text(row, VoucherFields.Ledger(slot)) : string.Empty;
                decimal amount = RowSteps.Number(row, VoucherFields.AmountAt(slot));
                computed += BaseAmount(row, slot, ledger, amount, "Other ledger");
            }
            return computed;
        }

        /// <summary>Notes the row's bill as a reverse charge bill, once per bill.</summary>
        private void MarkReverseCharge(DataRow row)
        {
            BillReference bill = BillReference.Of(row);
            if (!ReverseChargeBills.Any(known => known.IsSameBill(bill)))
            {
                ReverseChargeBills.Add(bill);
            }
        }

        /// <summary>A row with a zero taxable value counts with its own TOTAL.</summary>
        private decimal ActualTotal(DataRow row)
        {
            return RowSteps.Number(row, "TOTAL");
        }

        /// <summary>The base-value account for a row: its own ledger name first, then, when
        /// asked for, the ledger for its rate, then the generic one for its side.</summary>
        private string BaseLedgerFor(DataRow row, decimal rate, string sideDefault)
        {
            string own = RowSteps.Has(row, "LEDGER NAME") ? RowSteps.Text(row, "LEDGER NAME") : string.Empty;
            if (own.Length > 0)
            {
                return own;
            }
            string generic = ledgers.Get(sideDefault);
            if (!matchBaseByRate)
            {
                return generic;
            }
            string byRate = ledgers.GetForRate(sideDefault, rate);
            // No base ledger for the rate falls back to the side's generic ledger.
            return byRate.Length > 0 ? byRate : generic;
        }

        /// <summary>The tax account for one component. Where the ledgers file has one for this
        /// rate it is preferred; otherwise the company's own ledgers are searched for a ledger
        /// of the component's rate before falling back to the generic account.</summary>
        private string taxByRate(string sideDefault, string finderKey, decimal rate, decimal componentRate)
        {
            string generic = ledgers.Get(sideDefault);
            if (!matchTaxByRate)
            {
                return generic;
            }
            string byRate = ledgers.GetForRate(sideDefault, rate);
            // A rate-specific ledger from the ledgers file wins over a search of the company's
            // ledgers; the generic ledger is the search's fallback.
            return byRate.Length > 0 ? byRate : taxLedgerFinder.Find(finderKey, componentRate, generic);
        }

        private static decimal HalfRate(decimal rate)
        {
            // A zero or negative rate gives zero rather than a negative half.
            return rate <= decimal.Zero ? decimal.Zero : rate / HALVES;
        }

        private decimal BaseAmount(DataRow row, int slot, string ledger, decimal amount, string label)
        {
            // A zero amount writes nothing and asks for no ledger, so an unused slot never shows
            // as missing.
            if (amount == decimal.Zero)
            {
                return decimal.Zero;
            }
            if (string.IsNullOrEmpty(ledger))
            {
                // A missing ledger is listed each time it is needed, and the amount is left out of
                // the lines' total, so the bill shows a gap or round off for it.
                MissingLedgers.Add(label);
                return decimal.Zero;
            }
            string ledgerColumn = VoucherFields.Ledger(slot);
            string amountColumn = VoucherFields.AmountAt(slot);
            // A column the file lacks is not written, and its amount is not counted either.
            if (!RowSteps.Has(row, ledgerColumn) || !RowSteps.Has(row, amountColumn))
            {
                return decimal.Zero;
            }
            decimal rounded = Round(amount);
            row[ledgerColumn] = ledger;
            // The rounded amount is both written and returned, so the lines' total matches what
            // the voucher shows.
            row[amountColumn] = rounded.ToString();
            RowSteps.SetConstant(row, VoucherFields.Sign(slot), profile.LineSign);
            return rounded;
        }

        /// <summary>
        /// Sets the bill's total on its first line. A difference beyond the round-off limit is
        /// reported as a gap and the lines' total is used; a smaller one is posted to round off,
        /// unless the lines' own total is asked for.
        /// </summary>
        private void BalanceBill(List<DataRow> invoice, decimal linesTotal)
        {
            DataRow first = invoice[0];
            if (!RowSteps.Has(first, "TOTAL"))
            {
                return;
            }

            decimal actualTotal = StoredInvoiceValue(invoice);
            // A stored total of zero or less is not trusted; the lines' total rounded to whole
            // units stands in, so 1234.56 of lines gives 1235 and a round-off of 0.44.
            decimal invoiceValue = actualTotal > decimal.Zero ? actualTotal : Math.Round(linesTotal, MidpointRounding.AwayFromZero);
            decimal difference = Round(invoiceValue - linesTotal);

            // Only a difference beyond the limit is reported; the bill's total is then set to what
            // the lines add up to, so the voucher still balances.
            if (difference != decimal.Zero && !WithinThreshold(difference))
            {
                BillGaps.Add(new BillGap
                {
                    BillNumber = RowSteps.Text(first, "SL NO"),
                    PartyName = RowSteps.Text(first, "PARTY NAME"),
                    BillDate = RowSteps.Text(first, "Date"),
                    InvoiceValue = invoiceValue,
                    LinesTotal = Round(linesTotal),
                });
                first["TOTAL"] = Round(linesTotal).ToString();
            }
            else if (useActualTotal)
            {
                first["TOTAL"] = Round(linesTotal).ToString();
            }
            else
            {
                if (difference != decimal.Zero)
                {
                    PostRoundOff(invoice.Last(), difference);
                }
                first["TOTAL"] = invoiceValue.ToString();
            }

            // Only the first row carries the bill's total; later rows are blanked so the total is
            // not counted once per row.
            foreach (DataRow subsequent in invoice.Skip(1))
            {
                subsequent["TOTAL"] = string.Empty;
            }
        }

        /// <summary>The bill's stored invoice value: the sum of its lines' totals where they
        /// differ, otherwise the first line's total.</summary>
        private static decimal StoredInvoiceValue(List<DataRow> invoice)
        {
            List<decimal> totals = invoice
                .Select(row => RowSteps.Number(row, "TOTAL"))
                .Where(total => total != decimal.Zero)
                .ToList();
            // Totals repeated on every row of a bill are counted once; differing totals are taken
            // as per-row amounts and summed. Totals of 500, 500 give 500; totals of 300, 200 give
            // 500.
            return totals.Distinct().Count() > 1 ? totals.Sum() : RowSteps.Number(invoice[0], "TOTAL");
        }

        /// <summary>Books the rounding residual on the invoice's last line.</summary>
        private void PostRoundOff(DataRow lastLine, decimal difference)
        {
            if (string.IsNullOrEmpty(ledgers.RoundOff))
            {
                MissingLedgers.Add("Round off");
                return;
            }

            // A positive difference means the lines fall short of the invoice, so round off goes
            // on slot 19 with the line sign; a shortfall the other way goes on slot 20 with the
            // party sign. The amount itself is always written unsigned.
            int slot = difference > decimal.Zero ? 19 : 20;
            string ledgerColumn = VoucherFields.Ledger(slot);
            string amountColumn = VoucherFields.AmountAt(slot);
            if (!RowSteps.Has(lastLine, ledgerColumn) || !RowSteps.Has(lastLine, amountColumn))
            {
                return;
            }
            lastLine[ledgerColumn] = ledgers.RoundOff;
            lastLine[amountColumn] = Math.Abs(difference).ToString();
            string signColumn = VoucherFields.Sign(slot);
            if (RowSteps.Has(lastLine, signColumn))
            {
                lastLine[signColumn] = difference > decimal.Zero ? profile.LineSign : profile.PartySign;
            }
        }

        private bool WithinThreshold(decimal difference)
        {
            // A limit of zero or less turns the check off, so any difference is posted to round
            // off instead of reported as a gap.
            return profile.RoundOffLimit <= decimal.Zero || Math.Abs(difference) <= profile.RoundOffLimit;
        }

        private static decimal Round(decimal amount)
        {
            return Money.Round(amount);
        }
    }

    /// <summary>
    /// Rounds every monetary figure this tool writes to two decimal places, halves away
    /// from zero.
    /// </summary>
    public static class Money
    {
        public const int Decimals = 2;

        public static decimal Round(decimal amount)
        {
            return Math.Round(amount, Decimals, MidpointRounding.AwayFromZero);
        }

        public static string RoundText(string amountText)
        {
            decimal amount;
            // Text that does not parse as a number is returned unchanged.
            return decimal.TryParse(amountText, out amount) ? Round(amount).ToString() : amountText;
        }
    }

    /// <summary>An invoice whose lines do not agree with its stated amount.</summary>
    public class BillGap : BillReference
    {
        public string BillDate { get; set; }
        public decimal InvoiceValue { get; set; }
        public decimal LinesTotal { get; set; }

        public decimal Gap
        {
            get { return InvoiceValue - LinesTotal; }
        }

        /// <summary>A shortfall can be posted as exempted; an excess cannot.</summary>
        public bool CanPostAsExempted
        {
            // Positive when the invoice value exceeds the lines' total.
            get { return Gap > 0; }
        }
    }
}
