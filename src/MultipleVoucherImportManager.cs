/*
 * Turns the rows of one sheet into vouchers, shaped by the VoucherProfile given at construction,
 * which every override reads and which is the only instance state. GetFieldMappings lists the
 * fields to match to sheet columns. ReadLayout and FillUnmatchedFields then correct or fill column
 * choices from sample rows. FindRowProblems reports row checks in sheet order, and PrepareForTally
 * expands item rows into an inventory table. ProcessAdditionalLogic works on a copy of the data:
 * it renames parties from Tally, runs the VoucherBuilder, and fails the import when any row has an
 * amount with no ledger to post it to.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// One Excel sheet can bring in many vouchers at once. A manager that imports the same kind of
    /// row again and again extends this and fills in its own profile and rules.
    /// </summary>
    public class MultipleVoucherImportManager : ImportManagerBase
    {
        /// <summary>The GST rates a rate column is recognised by.</summary>
        private static readonly HashSet<decimal> GstRates = new HashSet<decimal>
        {
            0, 0.1M, 0.25M, 1, 1.5M, 3, 5, 6, 7.5M, 12, 18, 28, 40
        };

        /// <summary>The shape of the rows this manager imports.</summary>
        private readonly VoucherProfile Profile;

        /// <summary>
        /// The base class only receives the profile's AccountType, so everything else an instance
        /// does follows from the profile kept here.
        /// </summary>
        public MultipleVoucherImportManager(VoucherProfile profile) : base(profile.AccountType)
        {
            Profile = profile;
        }

        public override string Title { get { return Profile.Subject; } }
        public override List<string> Signature { get { return Profile.SignatureWords; } }
        public override string VoucherType { get { return Profile.VoucherType; } }

        public override bool NeedsCompanyState { get { return true; } }

        public override bool HasReviewScreen { get { return true; } }

        /// <summary>
        /// The rules the vouchers are built by. A manager that needs other rules overrides this.
        /// </summary>
        public virtual VoucherRules Rules { get { return new VoucherRules(); } }

        /// <summary>
        /// Fields a manager adds beyond the common per-row set. Empty by default.
        /// </summary>
        protected virtual IEnumerable<FieldMapping> ExtraFields()
        {
            // An empty array, so the AddRange of extra fields in GetFieldMappings adds nothing
            // unless a derived manager overrides this.
            return new FieldMapping[] { };
        }

        public override List<LedgerTarget> GetLedgerTargets()
        {
            // Only the two base ledger targets take their names from the profile and get true as
            // the third argument; the tax, round off and exemption targets use fixed names.
            return new List<LedgerTarget>
            {
                new LedgerTarget("BaseLocal", Profile.LocalLedgerName, true),
                new LedgerTarget("BaseInter", Profile.InterLedgerName, true),
                new LedgerTarget("Cgst", "CGST", false),
                new LedgerTarget("Sgst", "SGST", false),
                new LedgerTarget("Igst", "IGST", false),
                new LedgerTarget("Cess", "Cess", false),
                new LedgerTarget("RoundOff", "Round off", false),
                new LedgerTarget("Exempt", "GST exempted (bill gaps)", false)
            };
        }

        public override List<FieldMapping> GetFieldMappings()
        {
            // Fields are added in a fixed order. Bill number, date, party name and taxable value
            // pass true as the third argument, and the other asked fields pass false.
            var mappings = new List<FieldMapping>();
            mappings.Add(BillNumberField());
            mappings.Add(FieldMappings.Ask("Date", "Bill date", true,
                new[] { "date" }));
            mappings.Add(FieldMappings.Ask("PARTY NAME", Profile.PartyLabel, true,
                new[] { "party", "supplier", "customer", "buyer", "trade", "legal name", "outlet", "retailer" }));

            mappings.Add(FieldMappings.Ask("TAXABLE VALUE", "Taxable value", true,
                new[] { "taxable", "basic", "net value", "base value", "assessable" }).AsAmount());
            mappings.Add(FieldMappings.Ask("TOTAL", "Invoice value", false,
                new[] { "invoice value", "bill value", "grand total", "total amount" }).AsAmount());

            mappings.Add(FieldMappings.Ask("GSTIN", "GST number", false,
                new[] { "gstin", "gst no", "gst number" }));
            // The lone keyword "rate" can also pick up an item's rate column, which is one reason
            // ReadLayout may move a column between RATE and GST RATE.
            mappings.Add(FieldMappings.Ask("GST RATE", "GST rate %", false,
                new[] { "rate" }));
            mappings.Add(FieldMappings.Ask("Narration", "Narration", false,
                new[] { "narration", "remark", "description" }));

            // Return notes also ask for the original bill number, under the profile's
            // NoteNumberColumn name, and for a reason.
            if (Profile.IsReturnNote)
            {
                mappings.Add(FieldMappings.Ask(Profile.NoteNumberColumn, "Original bill number", false,
                    new[] { "original invoice", "original bill", "against invoice", "invoice no", "bill no" }));
                mappings.Add(FieldMappings.Ask("REASON", "Reason for the return", false,
                    new[] { "reason", "nature of return" }));
            }

            if (Profile.HasItems)
            {
                mappings.AddRange(ItemFields());
            }

            // The tax amount, reference and address fields are added for every profile, whether or
            // not it has items.
            mappings.AddRange(HiddenFields());

            if (Profile.HasItems)
            {
                mappings.AddRange(VoucherOptionalFields.ForItemVouchers());
            }
            mappings.AddRange(VoucherOptionalFields.ForAllVouchers(Profile));

            mappings.AddRange(VoucherOptionalFields.OtherLedgers());

            mappings.AddRange(ExtraFields());
            // Derived fields come last among the shared groups, after any fields a derived manager
            // adds.
            mappings.AddRange(DerivedFields());

            // Without items the target ledger cannot come from the item table, so it is asked for.
            if (!Profile.HasItems)
            {
                // This is the only LEDGER NAME field for profiles without items; ReadLayout looks
                // it up with First, which throws if it is missing.
                mappings.Add(FieldMappings.Ask("LEDGER NAME", Profile.BaseLedgerLabel, false,
                    new[] { "ledger name" }));
            }

            return mappings;
        }

        public override void ReadLayout(DataTable sampleRows, List<FieldMapping> fields)
        {
            // On an item bill the column taken for the item rate may really hold GST rates.
            if (Profile.HasItems)
            {
                // Item profiles return here, so the ledger column check below runs only for
                // profiles without items.
                MoveGstRateColumn(sampleRows, fields);
                return;
            }

            // A ledger column is kept only when its values name the base ledger.
            var ledger = fields.First(field => field.FieldName == "LEDGER NAME");
            // An unmapped field has an empty ExcelColumn. Example: with a base ledger name
            // starting "Sales", sample values "Sales 18%" and "local sales" keep the column, but
            // one "Freight" value clears it.
            if (!string.IsNullOrEmpty(ledger.ExcelColumn) && !NamesBaseLedger(sampleRows, ledger.ExcelColumn))
            {
                ledger.ExcelColumn = string.Empty;
            }
        }

        /// <summary>
        /// When the column taken for the item rate holds nothing but GST rates, it is handed to the
        /// GST rate field if that has no column yet, and the item rate is left blank.
        /// </summary>
        private static void MoveGstRateColumn(DataTable sampleRows, List<FieldMapping> fields)
        {
            // Both lookups use First and throw if a field is absent; for item profiles
            // GetFieldMappings adds RATE through ItemFields and always adds GST RATE.
            var itemRate = fields.First(field => field.FieldName == "RATE");
            var gstRate = fields.First(field => field.FieldName == "GST RATE");

            if (string.IsNullOrEmpty(itemRate.ExcelColumn) || !HoldsGstRates(sampleRows, itemRate.ExcelColumn))
            {
                return;
            }

            // A GST rate field that already has a value keeps it, but the item rate column is
            // cleared either way.
            if (!gstRate.HasValue)
            {
                gstRate.ExcelColumn = itemRate.ExcelColumn;
            }

            itemRate.ExcelColumn = string.Empty;
        }

        private static bool HoldsGstRates(DataTable sampleRows, string column)
        {
            if (!sampleRows.Columns.Contains(column))
            {
                return false;
            }

            // Blank cells are dropped before the test, and DBNull cells convert to an empty
            // string, so blanks neither pass nor fail a column.
            var values = (from DataRow row in sampleRows.Rows
                          select Convert.ToString(row[column]).Trim())
                         .Where(value => value.Length > 0)
                         .ToList();

            decimal parsed;
            // A column of only blanks returns false because of Any. Example: "5", "18" and "12.00"
            // all parse to decimals in GstRates, so the result is true; a single "250" makes it
            // false. Parsing follows the current culture.
            return values.Any() && values.All(value => decimal.TryParse(value, out parsed) && GstRates.Contains(parsed));
        }

        private bool NamesBaseLedger(DataTable sampleRows, string column)
        {
            if (!sampleRows.Columns.Contains(column))
            {
                return false;
            }

            // Only the first space-separated word of the base ledger name is looked for in the
            // column's values.
            var baseWord = Profile.BaseLedgerName.Split(' ').First();
            var values = (from DataRow row in sampleRows.Rows
                          select Convert.ToString(row[column]).Trim())
                         .Where(name => name.Length > 0)
                         .ToList();

            // The match is a case-insensitive substring test, and every non-blank sample value
            // must contain the word.
            return values.Any() && values.All(name => name.IndexOf(baseWord, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private FieldMapping BillNumberField()
        {
            // Ordinary bills match invoice and bill number headings.
            if (!Profile.IsReturnNote)
            {
                return FieldMappings.Ask("SL NO", "Bill number", true,
                    new[] { "invoice no", "invoice number", "inv no", "inv number", "bill no", "bill number", "voucher no" });
            }

            // Example: a NoteLabel of "Debit Note" gives the label "Debit Note number" and the
            // keywords "debit note no" and "debit note number", plus "note no" and "voucher no".
            return FieldMappings.Ask("SL NO", Profile.NoteLabel + " number", true,
                new[] { Profile.NoteLabel.ToLower() + " no", Profile.NoteLabel.ToLower() + " number", "note no", "voucher no" });
        }

        /// <summary>
        /// The stock item side of a row.
        /// </summary>
        private IEnumerable<FieldMapping> ItemFields()
        {
            // Item name and quantity pass true as the third argument; the other item fields pass
            // false.
            yield return FieldMappings.Ask("ITEM NAME", "Item name", true,
                new[] { "item", "product", "stock item", "part description" });
            yield return FieldMappings.Ask("QTY", "Quantity", true,
                new[] { "qty", "quantity" });
            yield return FieldMappings.Ask("ITEM UNIT", "Unit", false,
                new[] { "unit", "uom" });
            yield return FieldMappings.Ask("RATE", "Item rate", false,
                new[] { "price", "unit price", "item rate" });
            yield return FieldMappings.Ask("HSN", "HSN code", false,
                new[] { "hsn" });
            // On item profiles the ledger is read per item row, matched by the broader keyword
            // "ledger".
            yield return FieldMappings.Ask("LEDGER NAME", Profile.BaseLedgerLabel + " for each item", false,
                new[] { "ledger" });

            // Godown and batch go through Hidden, so they are built by FieldMappings.Optional
            // rather than Ask.
            yield return Hidden("GODOWN", "Godown", "godown");
            yield return Hidden("BATCH LOT NO", "Batch number", "batch", "lot no");
        }

        /// <summary>
        /// The tax amounts, the reference and the address columns, used where the sheet has them.
        /// </summary>
        private IEnumerable<FieldMapping> HiddenFields()
        {
            // Each tax amount is marked AsAmount, like the taxable value and invoice total.
            yield return Hidden("CGST", "CGST amount", "central tax", "cgst").AsAmount();
            yield return Hidden("SGST", "SGST amount", "state tax", "sgst", "ut tax").AsAmount();
            yield return Hidden("IGST", "IGST amount", "integrated tax", "igst").AsAmount();
            yield return Hidden("CESS", "Cess amount", "cess").AsAmount();
            yield return Hidden("GST AMOUNT", "Total GST amount", "total gst", "total tax", "tax amount").AsAmount();

            yield return Hidden("REF NO", "Reference number", "reference", "ref no");
            yield return Hidden("ADDRESS 1", "Address line 1", "address");
            yield return Hidden("ADDRESS 2", "Address line 2");
            yield return Hidden("STATE", "State", "state");
            yield return Hidden("PLACE OF SUPPLY", "Place of supply", "place of supply");
            yield return Hidden("PINCODE", "Pincode", "pincode", "pin code");
        }

        /// <summary>
        /// The columns the voucher builder fills in itself, and the ledger, amount and sign of each
        /// further ledger slot.
        /// </summary>
        private IEnumerable<FieldMapping> DerivedFields()
        {
            // Fixed column names come first, then the entries for the numbered ledger slots.
            foreach (var column in DerivedColumns())
            {
                yield return FieldMappings.Derived(column);
            }

            // Slots 2 to 20 inclusive, so 19 slots. Slots that IsOtherLedgerSlot accepts get only
            // a derived sign and no derived ledger or amount. Sign(1) is added in DerivedColumns,
            // so every slot from 1 to 20 has a derived sign.
            for (int slot = 2; slot <= 20; slot++)
            {
                if (!VoucherFields.IsOtherLedgerSlot(slot))
                {
                    yield return FieldMappings.Derived(VoucherFields.Ledger(slot));
                    yield return FieldMappings.Derived(VoucherFields.AmountAt(slot));
                }

                yield return FieldMappings.Derived(VoucherFields.Sign(slot));
            }
        }

        private IEnumerable<string> DerivedColumns()
        {
            yield return "AUTO DATE";
            yield return "Voucher Select";
            yield return "VOUCHER NO#";
            yield return VoucherFields.Sign(1);
            yield return "SALE TYPE";
            yield return "SUPPLIERS DATE";
            // The profile's party column name is derived, separate from the asked "PARTY NAME"
            // field.
            yield return Profile.PartyNameColumn;
        }

        /// <summary>
        /// Protected and static, so a derived manager's ExtraFields can build optional fields the
        /// same way.
        /// </summary>
        protected static FieldMapping Hidden(string fieldName, string label, params string[] keywords)
        {
            return FieldMappings.Optional(fieldName, label, keywords);
        }

        /// <summary>
        /// A reference number with no column of its own takes the bill number's column.
        /// </summary>
        public override void FillUnmatchedFields(List<FieldMapping> fields)
        {
            // FirstOrDefault and the null checks below let this run on a field list without either
            // field, doing nothing.
            var reference = fields.FirstOrDefault(field => field.FieldName == "REF NO");
            var billNumber = fields.FirstOrDefault(field => field.FieldName == "SL NO");
            // A reference that already has a value, or a bill number with no column, leaves the
            // fields as they are.
            if (reference == null || billNumber == null || reference.HasValue || string.IsNullOrEmpty(billNumber.ExcelColumn))
            {
                return;
            }

            reference.ExcelColumn = billNumber.ExcelColumn;
        }

        public override List<RowProblem> FindRowProblems(DataTable mappedData, IList<int> excelRows, List<FieldMapping> mappings)
        {
            var totalField = mappings.FirstOrDefault(field => field.FieldName == "TOTAL");
            // hasTotal is true only when a TOTAL field exists and is mapped to a column.
            var hasTotal = totalField != null && !string.IsNullOrEmpty(totalField.ExcelColumn);

            var problems = BillRowChecker.Check(mappedData, excelRows, hasTotal);
            if (Profile.HasItems)
            {
                problems.AddRange(BillRowChecker.CheckItems(mappedData, excelRows));
            }

            // Item problems are appended after the bill problems, and sorting by ExcelRow restores
            // sheet order. OrderBy is stable, so problems on the same row keep the bill-then-item
            // order.
            return problems.OrderBy(problem => problem.ExcelRow).ToList();
        }

        public override DataTable PrepareForTally(DataTable reviewedRows)
        {
            // Without items the reviewed table is returned as the same instance, unchanged.
            return Profile.HasItems ? InventoryTable.From(reviewedRows, Profile) : reviewedRows;
        }

        public override ProcessingResult ProcessAdditionalLogic(DataTable data, List<FieldMapping> mappings, ImportContext context)
        {
            var result = new ProcessingResult(true);

            try
            {
                // The builder and the party renaming change only this copy, so the caller's table
                // stays as it was even when the import fails.
                var prepared = data.Copy();

                // With no context this passes null as the Tally ledger list.
                result.RenamedParties = PartyFromTally.Apply(prepared, TallyLedgersOf(context));

                // LedgersOf falls back to a new VoucherLedgers when the context or its Ledgers is
                // null, but the context itself is passed on as given.
                var builder = new VoucherBuilder(Profile, Rules, LedgersOf(context), context);
                builder.Build(prepared);

                // Rows with an amount but no ledger to post it to stop the import.
                var missing = builder.MissingLedgers.Distinct().ToList();
                // Example: if the builder records "Freight", "Freight" and "Packing", Distinct
                // leaves two names and the message lists "Freight, Packing".
                if (missing.Any())
                {
                    result.Success = false;
                    result.Messages.Add("These rows have an amount but no Tally ledger to put it in:\n\n"
                        + string.Join(", ", missing)
                        + "\n\nPlease fill those ledgers in and try again.");
                    return result;
                }

                // Builder outputs and the prepared table are set on the result only when no ledger
                // is missing.
                result.BillGaps = builder.BillGaps;
                result.ReverseChargeBills = builder.ReverseChargeBills;
                result.ClearedGstinRows = builder.ClearedGstinRows;
                result.ProcessedData = prepared;
                result.Messages.Add("Prepared " + prepared.Rows.Count + " rows");
            }
            catch (Exception ex)
            {
                // Any exception while preparing becomes a failed result with the exception
                // message, and it is logged rather than rethrown.
                result.Success = false;
                result.Messages.Add("We could not prepare this data: " + ex.Message);
                Logger.LogException(ex, "Error preparing " + Profile.Subject + " import", LogLevel.Error);
            }

            return result;
        }

        private static VoucherLedgers LedgersOf(ImportContext context)
        {
            return context != null && context.Ledgers != null ? context.Ledgers : new VoucherLedgers();
        }

        private static List<TallyItem> TallyLedgersOf(ImportContext context)
        {
            return context == null ? null : context.TallyLedgers;
        }

        private static string CompanyStateOf(ImportContext context)
        {
            // Gives an empty string when there is no context.
            return context == null ? string.Empty : context.CompanyState;
        }
    }
}
