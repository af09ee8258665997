/*
 * Prepares payment vouchers. The user maps the date, the payee, the amount and optional numbers.
 * The paying bank or cash ledger is chosen once through the single ledger target.
 * ProcessAdditionalLogic copies the mapped table and gives every row the date step, the voucher
 * type "Payment", and that ledger as the Credit side.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ExcelToTally
{
    /// <summary>Imports money going out of the bank or cash</summary>
    public class PaymentImportManager : ImportManagerBase
    {
        public PaymentImportManager() : base(AccountType.Payments)
        {
        }

        public override string Title { get { return "Payments"; } }

        public override List<string> Signature
        {
            get { return new List<string> { "payment", "paid", "paid to", "voucher", "amount" }; }
        }

        public override string VoucherType { get { return "Payment"; } }

        public override List<LedgerTarget> GetLedgerTargets()
        {
            // ChosenLedger reads the answer to this "Base" target from context.Ledgers.Base.
            return new List<LedgerTarget>
            {
                new LedgerTarget("Base", "Paid from (bank or cash)", true)
            };
        }

        public override List<FieldMapping> GetFieldMappings()
        {
            List<FieldMapping> mappings = new List<FieldMapping>();
            mappings.Add(FieldMappings.Ask("Date", "Payment date", true, "date"));
            // The payee is the debit side of each payment and must be mapped.
            mappings.Add(FieldMappings.Ask("Debit", "Paid to", true, "paid to", "party", "payee", "supplier", "ledger", "name"));
            mappings.Add(FieldMappings.Ask("Amount", "Amount", true, "amount", "value", "paid").AsAmount());
            mappings.Add(FieldMappings.Ask("VOUCHER NO#", "Voucher number", false, "voucher no", "voucher number", "reference"));
            mappings.Add(FieldMappings.Ask("REF NO", "Reference number", false, "reference", "ref no", "cheque"));
            mappings.Add(FieldMappings.Ask("Narration", "Narration", false, "narration", "remark", "description"));
            mappings.Add(FieldMappings.Derived("AUTO DATE"));
            mappings.Add(FieldMappings.Derived("Voucher Select"));
            // Credit is never mapped from the file; every row gets the ledger chosen for the Base
            // target.
            mappings.Add(FieldMappings.Derived("Credit"));
            return mappings;
        }

        public override ProcessingResult ProcessAdditionalLogic(DataTable data, List<FieldMapping> mappings, ImportContext context)
        {
            ProcessingResult result = new ProcessingResult(true);
            try
            {
                DataTable processed = data.Copy();
                // This is read once before the loop. If context or its ledgers is null, the result
                // is an empty string, and Credit is blanked on each row rather than the step
                // throwing.
                string bankOrCash = ChosenLedger(context);

                foreach (DataRow row in processed.Rows)
                {
                    RowSteps.SetDate(row, "Date", "AUTO DATE");
                    RowSteps.SetConstant(row, "Voucher Select", "Payment");
                    RowSteps.SetConstant(row, "Credit", bankOrCash);
                    // RowSteps.CopyWhenEmpty links REF NO and VOUCHER NO# for each row.
                    RowSteps.CopyWhenEmpty(row, "REF NO", "VOUCHER NO#");
                }

                result.ProcessedData = processed;
                result.Messages.Add("Prepared " + processed.Rows.Count + " payments");
            }
            catch (Exception ex)
            {
                // Errors become a failed result with a message and a log entry, not an exception.
                result.Success = false;
                result.Messages.Add("We could not prepare this data: " + ex.Message);
                Logger.LogException(ex, "Error preparing payment import", LogLevel.Error);
            }
            return result;
        }

        private static string ChosenLedger(ImportContext context)
        {
            return context != null && context.Ledgers != null ? context.Ledgers.Base : string.Empty;
        }
    }
}
