/*
 * Purchase form of the multiple-voucher import: it supplies PurchaseRules and adds two hidden
 * fields.
 */
using System.Collections.Generic;

namespace ExcelToTally
{
    /// <summary>Imports purchases</summary>
    public class PurchaseImportManager : MultipleVoucherImportManager
    {
        public PurchaseImportManager(VoucherProfile profile) : base(profile)
        {
        }

        public override VoucherRules Rules
        {
            // Each read returns a new PurchaseRules instance.
            get { return new PurchaseRules(); }
        }

        protected override IEnumerable<FieldMapping> ExtraFields()
        {
            // The reverse charge and ITC fields are found by their keywords.
            yield return Hidden("REVERSE CHARGE", "Reverse charge", "reverse charge");
            yield return Hidden("ITC AVAILABLE", "ITC availability", "itc availability");
        }
    }
}
