/*
 * Replaces each bill's Excel party name with the Tally ledger name registered under the bill's
 * GSTIN. Tally ledgers are grouped by normalized GSTIN, and each bill looks up the names for its
 * first non-empty GSTIN. When a different name is found, every row of the bill is rewritten and
 * the change is recorded. A GSTIN with one ledger always wins over the Excel name. With several
 * ledgers, the match must already equal the Excel name, so such bills stay unchanged.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    public static class PartyFromTally
    {
        public static List<RenamedParty> Apply(
            DataTable table, List<TallyItem> tallyLedgers)
        {
            var renamed = new List<RenamedParty>();
            // Without the ledger list or either needed column, nothing is changed and an empty
            // list is returned.
            if (tallyLedgers == null
                || !table.Columns.Contains("GSTIN")
                || !table.Columns.Contains("PARTY NAME"))
            {
                return renamed;
            }

            Dictionary<string, List<string>> namesByGstin =
                NamesByGstin(tallyLedgers);

            foreach (List<DataRow> bill
                in VoucherBuilder.GroupByBill(table).ToList())
            {
                string excelName = RowSteps.Text(
                    bill.First(), "PARTY NAME");
                // Only the first row's party name is compared, even if later rows of the bill
                // differ.
                string tallyName = TallyNameFor(namesByGstin, bill, excelName);
                if (tallyName == null || SameName(tallyName, excelName))
                {
                    continue;
                }

                foreach (DataRow row in bill)
                {
                    row["PARTY NAME"] = tallyName;
                }

                renamed.Add(new RenamedParty
                {
                    BillNumber = RowSteps.Text(bill.First(), "SL NO"),
                    PartyName = tallyName,
                    ExcelPartyName = excelName,
                });
            }

            return renamed;
        }

        private static Dictionary<string, List<string>> NamesByGstin(
            List<TallyItem> ledgers)
        {
            // Ledgers lacking a GSTIN or name are dropped; Distinct is case-sensitive, so names
            // differing only in case count as several ledgers for one GSTIN.
            return ledgers
                .Where(ledger => !string.IsNullOrEmpty(ledger.GSTNo)
                    && !string.IsNullOrEmpty(ledger.Name))
                .GroupBy(ledger => StateManager.NormalizeGSTIN(ledger.GSTNo))
                .ToDictionary(
                    group => group.Key,
                    group => group.Select(ledger => ledger.Name).Distinct()
                        .ToList());
        }

        /// <summary>
        /// Returns null when the bill has no GSTIN or Tally has no ledger for
        /// it. With several ledgers on one GSTIN, only the one matching the
        /// Excel name is returned.
        /// </summary>
        private static string TallyNameFor(
            Dictionary<string, List<string>> namesByGstin,
            List<DataRow> bill, string excelName)
        {
            List<string> names;
            string gstin = FirstGstin(bill);
            if (gstin.Length == 0
                || !namesByGstin.TryGetValue(gstin, out names))
            {
                return null;
            }
            if (names.Count == 1)
            {
                return names[0];
            }
            // Null when none of the several names equals the Excel name after trimming and
            // ignoring case.
            return names.FirstOrDefault(tallyName
                => SameName(tallyName, excelName));
        }

        private static string FirstGstin(List<DataRow> bill)
        {
            // Rows are scanned in order, so a blank GSTIN on the first row falls through to the
            // next filled one.
            return bill
                .Select(row => StateManager.NormalizeGSTIN(
                    RowSteps.Text(row, "GSTIN")))
                .FirstOrDefault(gstin => gstin.Length > 0) ?? string.Empty;
        }

        private static bool SameName(string left, string right)
        {
            return string.Equals(left.Trim(), right.Trim(),
                System.StringComparison.OrdinalIgnoreCase);
        }
    }

    public class RenamedParty : BillReference
    {
        public string ExcelPartyName { get; set; }
    }
}
