using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// The ledger groups offered when ledgers are imported: Tally's own groups, or those the
    /// connected company has.
    /// </summary>
    public static class LedgerGroups
    {
        /// <summary>
        /// The groups every Tally company starts with, in alphabetical order.
        /// </summary>
        public static List<string> Standard()
        {
            return new List<string>
            {
                "Bank Accounts", "Bank OD A/c", "Branch / Divisions", "Capital Account", "Cash-in-Hand",
                "Current Assets", "Current Liabilities", "Deposits (Asset)", "Direct Expenses",
                "Direct Incomes", "Duties & Taxes", "Fixed Assets", "Indirect Expenses",
                "Indirect Incomes", "Investments", "Loans & Advances (Asset)", "Loans (Liability)",
                "Misc. Expenses (ASSET)", "Provisions", "Purchase Accounts", "Reserves & Surplus",
                "Sales Accounts", "Secured Loans", "Stock-in-Hand", "Sundry Creditors",
                "Sundry Debtors", "Suspense A/c", "Unsecured Loans"
            };
        }

        /// <summary>
        /// The names of the groups read from Tally, each once, in alphabetical order; empty when
        /// none were read.
        /// </summary>
        public static List<string> FromTally(List<TallyItem> groups)
        {
            return (groups ?? new List<TallyItem>())
                .Select(group => (group.Name ?? string.Empty).Trim())
                .Where(name => name.Length > 0)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderBy(name => name, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }
    }
}
