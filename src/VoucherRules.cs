using System;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>Per-type rules for interstate detection and tax ledgers.</summary>
    public class VoucherRules
    {
        /// <summary>True when the party's state differs from the company
        /// state. A blank state is treated as intra-state.</summary>
        public virtual bool IsInterState(DataRow row, string companyState)
        {
            // STATE is compared as it stands, ignoring case. A state spelt differently from
            // companyState therefore counts as interstate.
            string state = RowSteps.Has(row, "STATE") ? RowSteps.Text(row, "STATE") : string.Empty;
            if (state.Length == 0)
                return false;
            return !string.Equals(state, companyState, StringComparison.OrdinalIgnoreCase);
        }

        public virtual bool WritesTaxLines(DataRow row)
        {
            return true;
        }
    }

    public class PurchaseRules : VoucherRules
    {
        private static readonly string[] Yes = { "y", "yes", "true", "1" };

        public override bool IsInterState(DataRow row, string companyState)
        {
            // The GSTIN's state decides when known; otherwise STATE.
            // A blank state is treated as intra-state.
            string state = PlaceOfSupply(row);
            if (state.Length == 0)
                return false;
            return !string.Equals(state, companyState, StringComparison.OrdinalIgnoreCase);
        }

        public override bool WritesTaxLines(DataRow row)
        {
            // Reverse-charge rows get no tax lines, because the buyer pays the tax rather than the
            // supplier.
            return !IsReverseCharge(row);
        }

        public static bool IsReverseCharge(DataRow row)
        {
            if (!RowSteps.Has(row, "REVERSE CHARGE"))
                return false;
            string value = RowSteps.Text(row, "REVERSE CHARGE");
            // Only y, yes, true and 1 count, ignoring case. Any other text, such as "no" or "Y.",
            // means the row is not reverse charge.
            return Yes.Any(word => String.Equals(value, word, StringComparison.OrdinalIgnoreCase));
        }

        private static string PlaceOfSupply(DataRow row)
        {
            // GetStateNameFromGSTIN runs without checking the GSTIN first, so an empty result is
            // expected for a bad or blank GSTIN.
            string state = RowSteps.Has(row, "GSTIN")
                ? StateManager.GetStateNameFromGSTIN(RowSteps.Text(row, "GSTIN"))
                : string.Empty;
            // The GSTIN's state wins when known; otherwise STATE.
            if (state.Length > 0) return state;
            return RowSteps.Has(row, "STATE") ? RowSteps.Text(row, "STATE") : string.Empty;
        }
    }
}
