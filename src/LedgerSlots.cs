using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Builds the slot list - the targets to triage. Targets posted by rate get one
    /// further slot per rate found: four rates there means four CGST, four SGST and
    /// four IGST slots.
    /// </summary>
    public static class LedgerSlots
    {
        /// <summary>Base-amount targets, multiplied out per rate when the base is posted by rate.</summary>
        private static readonly string[] BaseChargeTargetKeys = { "Base", "BaseLocal", "BaseInter" };

        /// <summary>Tax targets, multiplied out per rate when tax is posted by rate.</summary>
        private static readonly string[] TaxTargetKeys = { "Cgst", "Sgst", "Igst" };

        public static List<LedgerSlot> Build(LedgerSlotRequest request)
        {
            // Every target gets one slot without a rate, even where it is posted by rate; that
            // slot is then marked not included, so the list always holds one slot per target plus
            // the per-rate slots.
            var slots = request.Targets
                .Select(target => FillInMatch(new LedgerSlot(target, null,
                    IncludedFor(target.Key, request)), request))
                .ToList();

            // Per-rate slots follow all rate-less slots, in the order the rates come in the
            // request. Three rates with tax posted by rate and one of them zero gives two Cgst,
            // two Sgst and two Igst slots.
            foreach (var rate in request.Rates)
            {
                foreach (var target in ByRateTargets(request).Where(target => AppliesAtRate(target.Key, rate)))
                {
                    slots.Add(FillInMatch(new LedgerSlot(target, rate, true), request));
                }
            }

            return slots;
        }

        /// <summary>Folds the triage answers into one voucher-ledger object for the rule transform.</summary>
        public static VoucherLedgers ToLedgers(IEnumerable<LedgerSlot> slots)
        {
            var ledgers = new VoucherLedgers();
            foreach (var slot in slots)
            {
                // The name is trimmed before it is stored, so leading or trailing spaces never
                // reach the voucher ledgers. A null name fails here.
                var name = slot.LedgerName.Trim();
                // A slot with a rate goes to the per-rate entry for its key, so it does not
                // overwrite the rate-less entry for the same key.
                if (slot.Rate.HasValue)
                    ledgers.SetForRate(slot.Key, slot.Rate.Value, name);
                else
                    ledgers.Set(slot.Key, name);
            }

            return ledgers;
        }

        private static LedgerSlot FillInMatch(LedgerSlot slot, LedgerSlotRequest request)
        {
            // A name the user already chose for this slot id wins over any suggestion, so
            // rebuilding the list keeps earlier answers.
            if (request.ChosenNames != null && request.ChosenNames.TryGetValue(slot.Id, out var chosen))
                slot.LedgerName = chosen;
            else if (slot.Rate.HasValue)
                slot.LedgerName = LedgerMatcher.SuggestForRate(slot.Key, slot.Rate.Value, request.Profile);
            else
                slot.LedgerName = LedgerMatcher.SuggestFor(slot.Key, request.Profile);

            return slot;
        }

        /// <summary>The targets that get one slot per rate under the request's settings.</summary>
        private static IEnumerable<LedgerTarget> ByRateTargets(LedgerSlotRequest request)
        {
            return request.Targets.Where(target =>
                request.IsBaseByRate && BaseChargeTargetKeys.Contains(target.Key) ||
                request.IsTaxByRate && TaxTargetKeys.Contains(target.Key));
        }

        /// <summary>A zero rate carries no tax, so it gets no tax slot.</summary>
        private static bool AppliesAtRate(string key, decimal rate)
        {
            // A zero rate still gets base slots, since only tax keys are held back at zero.
            return rate > 0 || !TaxTargetKeys.Contains(key);
        }

        /// <summary>
        /// Whether a slot without a rate is posted: not where the same key is posted by rate,
        /// and no round-off when the actual total is used.
        /// </summary>
        private static bool IncludedFor(string key, LedgerSlotRequest request)
        {
            if (BaseChargeTargetKeys.Contains(key)) return !request.IsBaseByRate;
            if (TaxTargetKeys.Contains(key)) return !request.IsTaxByRate;
            // Keys other than base, tax and round-off are always included.
            return key != "RoundOff" || !request.IsActualTotal;
        }
    }
}
