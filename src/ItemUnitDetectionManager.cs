/*
 * Checks that every unit named in an import table exists in Tally, and offers to create any that
 * are missing. Process returns true at once for account types outside SupportedTypes, for tables
 * that name no units, and when Tally already has them all. Otherwise it opens frmItemUnitCreation
 * with the missing units and an applicable-from date. It returns true only if that dialog ends
 * with Yes. ExtractUnits reads the UNITS or the Item Unit column, depending on the account type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    public class ItemUnitDetectionManager
    {
        /// <summary>
        /// Must match the cases in ExtractUnits: a type listed here but not handled there yields no
        /// units, and Process then returns true.
        /// </summary>
        private static readonly List<AccountType> SupportedTypes = new List<AccountType> { AccountType.Stock_item, AccountType.Purchase_with_inventory,
            AccountType.Sales_with_inventory, AccountType.Credit_note_with_inventory, AccountType.Debit_note_with_inventory,
            AccountType.Debit_note_multiple, AccountType.Credit_note_multiple, AccountType.Stock_journal};

        public bool Process(AccountType accountType, DataTable dataTable, ExtraInfo extraInfo)
        {
            if (!SupportedTypes.Contains(accountType))
                return true;

            List<string> uniqueUnits = ExtractUnits(dataTable, accountType);

            if (uniqueUnits.Count == 0)
                return true;

            // Get existing units from Tally
            PullTallyDataManager tallyDataManager = new PullTallyDataManager(600000);
            List<TallyItem> existingUnits = tallyDataManager.GetUnits();

            // The comparison ignores case, in line with the set's comparer, so "nos" in the sheet
            // and "NOS" in Tally count as the same unit.
            List<string> missingUnits = uniqueUnits.Where(u => !existingUnits.Any(e => e.Name.Equals( u, StringComparison.OrdinalIgnoreCase))).ToList();

            if (missingUnits.Count == 0)
                return true;

            string date = DateHelper.GetApplicableFromDate(dataTable);
            frmItemUnitCreation frmiuc = new frmItemUnitCreation(missingUnits, date, extraInfo);

            // Any result other than Yes, including closing the window, makes Process return false.
            if (frmiuc.ShowDialog() != System.Windows.Forms.DialogResult.Yes)
            {
                return false;
            }
            return true;
        }

        private List<string> ExtractUnits(DataTable dataTable, AccountType accountType)
        {
            // Case-insensitive set, so "kg", "KG" and " Kg " (after Trim) collapse to one entry
            // and the first spelling seen is kept.
            HashSet<string> uniqueUnits = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            switch (accountType)
            {
                // Single unit column
                case AccountType.Stock_item:
                    // A missing column is not an error; the table then contributes no units and
                    // Process returns true.
                    if (dataTable.Columns.Contains("UNITS"))
                    {
                        foreach (DataRow row in dataTable.Rows)
                        {
                            string unit = row["UNITS"].ToString().Trim();
                            if (!string.IsNullOrEmpty(unit))
                                uniqueUnits.Add(unit);
                        }
                    }
                    break;

                case AccountType.Sales_with_inventory:
                case AccountType.Purchase_with_inventory:
                case AccountType.Credit_note_multiple:
                case AccountType.Debit_note_multiple:
                case AccountType.Credit_note_with_inventory:
                case AccountType.Debit_note_with_inventory:
                    // Inventory voucher types read the "Item Unit" column instead of UNITS.
                    if (dataTable.Columns.Contains("Item Unit"))
                    {
                        foreach (DataRow row in dataTable.Rows)
                        {
                            string unit = row["Item Unit"].ToString().Trim();
                            if (!string.IsNullOrEmpty(unit))
                                uniqueUnits.Add(unit);
                        }
                    }
                    break;

                // Handled the same way as Stock_item, using the UNITS column.
                case AccountType.Stock_journal:
                    if (dataTable.Columns.Contains("UNITS"))
                    {
                        foreach (DataRow row in dataTable.Rows)
                        {
                            string unit = row["UNITS"].ToString().Trim();
                            if (!string.IsNullOrEmpty(unit))
                                uniqueUnits.Add(unit);
                        }
                    }
                    break;
            }

            return uniqueUnits.ToList();
        }
    }
}
