/*
 * Compares the ledger names in an imported spreadsheet table with the ledgers read from Tally, and
 * collects each name that has no match as a new ledger to create and as a mismatch. Process is the
 * entry point. It loads the Tally ledgers, picks which columns to check from the account type, and
 * sends each cell through UpdateValidation, or through inline party handling for PARTY NAME. Both
 * paths share _createdLedgersNames, so each exact name is handled once across rows and columns.
 * When GST detection is on, rows are also rewritten from the Tally ledger whose GSTIN matches.
 * Callers then read NewLedgers and TallyMismatches as tables that are rebuilt on every read.
 */
using ExcelToTally;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    public class LedgerValidationManager
    {
        /// <summary>
        /// Holds every name already dealt with, whether it matched Tally or was queued as new. It
        /// is created with the instance and never cleared, so a name seen in an earlier Process
        /// call on the same object is skipped in later calls.
        /// </summary>
        private List<string> _createdLedgersNames = new List<string>();
        private AccountType _accountType;
        /// <summary>
        /// Ledgers to create and names that have no Tally match; both are replaced with empty lists
        /// at the start of each Process call.
        /// </summary>
        private List<TallyItem> _newLedgers;
        private List<TallyMismatch> _tallyMismatches;
        private List<TallyItem> _tallyLedgers;
        /// <summary>
        /// When true, the GSTIN pass at the end of Process leaves PARTY NAME as the spreadsheet
        /// gave it instead of overwriting it with the Tally ledger name.
        /// </summary>
        private bool _IsPartyAlreadyMatched;
        private DataTable _tallyLedgersAsTable;

        /// <summary>
        /// Builds a new DataTable from the current list on each access, so repeated reads do not
        /// share rows; before the first Process call the list is null and an empty table with
        /// columns is returned.
        /// </summary>
        public DataTable NewLedgers => TallyValidationHelper.ConvertToTable(_newLedgers);

        public DataTable TallyMismatches => TallyValidationHelper.ConvertToTable(_tallyMismatches);

        public List<TallyItem> TallyLedgers
        {
            get => _tallyLedgers;
            private set => _tallyLedgers = value;
        }

        public bool IsPartyAlreadyMatched
        {
            get => _IsPartyAlreadyMatched;
            set => _IsPartyAlreadyMatched = value;
        }

        public DataTable TallyLedgersAsTable
        {
            get => _tallyLedgersAsTable;
            private set => _tallyLedgersAsTable = value;
        }

        /// <summary>
        /// Checks the table's ledger columns against Tally and may write into the table itself
        /// (ledger names, party names, addresses, supplier and buyer names). Any exception is
        /// passed to ErrorHandler and not rethrown, so results gathered before the failure stay in
        /// the lists.
        /// </summary>
        public void Process(DataTable table, AccountType accountType, IAccount accountManager)
        {
            try
            {
                _accountType = accountType;
                _newLedgers = new List<TallyItem>();
                _tallyMismatches = new List<TallyMismatch>();

                PullTallyDataManager pullTallyDataManager = new PullTallyDataManager(600000);
                TallyLedgers = pullTallyDataManager.GetLedgers();
                // A null or empty result becomes an empty list, so the later lookups run and every
                // non-skipped name ends up treated as new.
                if (TallyLedgers == null || TallyLedgers.Count == 0)
                {
                    TallyLedgers = new List<TallyItem>();
                }
                switch (accountType)
                {
                    case AccountType.Ledger:
                        // Before validation, a row whose GSTIN NO exactly equals a Tally ledger's
                        // GSTIN gets that ledger's name. UpdateValidation then finds the name in
                        // Tally and does not queue it as new.
                        if (AppInfo.AppSettings.IsGstDetectionEnabled)
                        {
                            foreach (DataRow dataRow in table.Rows)
                            {
                                if (!string.IsNullOrEmpty(dataRow["GSTIN NO"].ToString()))
                                {
                                    // The comparison is exact, with no trimming or case folding,
                                    // and the first matching Tally ledger wins.
                                    TallyItem tallyItem = TallyLedgers.FirstOrDefault(x => x.GSTNo == dataRow["GSTIN NO"].ToString());
                                    if (tallyItem != null)
                                    {
                                        dataRow["Ledger Name"] = tallyItem.Name;
                                    }
                                }
                            }
                        }

                        foreach (DataRow row in table.Rows)
                        {
                            // The row's own "Group" column, or "Suspense A/c" when it is blank, is
                            // passed as the default group. When it is anything but "Suspense A/c",
                            // the name-based guess is skipped.
                            UpdateValidation(TallyLedgers, row, "Ledger Name", string.IsNullOrEmpty(row["Group"].ToString()) ? "Suspense A/c" : row["Group"].ToString());
                        }
                        break;

                    // Bank layouts check both ledger columns with the default group, so unmatched
                    // names get a group guessed from the name or taken from the account type.
                    case AccountType.Bank_1:
                    case AccountType.Bank_2:
                    case AccountType.Bank_5:
                    case AccountType.Bank_6:
                    case AccountType.Dravivia_Bank:
                        foreach (DataRow row in table.Rows)
                        {
                            UpdateValidation(TallyLedgers, row, "Ledger 1");
                            UpdateValidation(TallyLedgers, row, "Ledger 2");
                        }
                        break;

                    // Payments, Auto and Receipts are handled here through Debit and Credit only;
                    // the party-name branch further down is never reached for them.
                    case AccountType.Payments:
                    case AccountType.Auto:
                    case AccountType.Receipts:
                        foreach (DataRow row in table.Rows)
                        {
                            UpdateValidation(TallyLedgers, row, "Debit");
                            UpdateValidation(TallyLedgers, row, "Credit");
                        }
                        break;

                    // This bank layout checks five columns per row. The bank-name column goes
                    // through the same ledger check as the others.
                    case AccountType.Bank_3:
                        foreach (DataRow row in table.Rows)
                        {
                            UpdateValidation(TallyLedgers, row, "Ledger 1");
                            UpdateValidation(TallyLedgers, row, "Ledger 2");
                            UpdateValidation(TallyLedgers, row, "Ledger 3");
                            UpdateValidation(TallyLedgers, row, "RECEIVED FROM");
                            UpdateValidation(TallyLedgers, row, "BANK NAME");
                        }
                        break;

                    case AccountType.Multiple_task_2:
                    case AccountType.Purchase_without_inventory:
                    case AccountType.Cost_centre:
                    case AccountType.Sales_as_invoice:
                    case AccountType.Multiple_simple:
                    case AccountType.Cost_centre_multiple:
                    case AccountType.Cost_centre_columnar:
                    case AccountType.Sales_with_inventory:
                    case AccountType.Purchase_with_inventory:
                    case AccountType.Sales_order:
                    case AccountType.Purchase_order:
                    case AccountType.Purchase_as_invoice:
                    case AccountType.Sales_without_inventory:
                    case AccountType.Multiple_sales:
                    case AccountType.Multiple_purchase:
                    case AccountType.Multiple_purchase_as_invoice:
                    case AccountType.Multiple_sales_as_invoice:
                    case AccountType.Bank_4:
                    case AccountType.Credit_note_multiple:
                    case AccountType.Credit_note_without_inventory:
                    case AccountType.Debit_note_multiple:
                    case AccountType.Debit_note_without_inventory:
                    case AccountType.Purchase_inventory:
                    case AccountType.Cost_centre_3:
                    case AccountType.Journal:
                    case AccountType.Credit_note_multiple_as_invoice:
                    case AccountType.Debit_note_multiple_as_invoice:
                    case AccountType.Credit_note_as_invoice:
                    case AccountType.Debit_note_as_invoice:
                    case AccountType.Credit_note_with_inventory:
                    case AccountType.Debit_note_with_inventory:
                    case AccountType.Day_book:
                        {
                            // The cast assumes the account manager passed for these types is an
                            // AccountWithCount; ColumnCount sets how many numbered "Ledger n"
                            // columns are probed.
                            var columnCount = ((AccountWithCount)accountManager).ColumnCount;
                            // Columns are probed from "Ledger 1" to "Ledger ColumnCount", and
                            // missing ones are skipped. For example, a count of 3 with only Ledger
                            // 1 and Ledger 3 present checks those two. Blank cells are skipped
                            // before the call.
                            for (int i = 1; i <= columnCount; i++)
                            {
                                if (table.Columns.Contains($"Ledger {i}"))
                                {
                                    foreach (DataRow row in table.Rows)
                                    {
                                        string columnName = $"Ledger {i}";
                                        if (!string.IsNullOrEmpty(row[columnName].ToString()))
                                        {
                                            UpdateValidation(TallyLedgers, row, columnName, "Suspense A/c");
                                        }
                                    }
                                }
                            }

                            // Party-name and LEDGER NAME handling applies to the listed types.
                            // Cost_centre and Cost_centre_columnar fall to default here, so only
                            // their numbered ledger columns are checked.
                            switch (accountType)
                            {
                                case AccountType.Payments:
                                case AccountType.Multiple_task_2:
                                case AccountType.Purchase_without_inventory:
                                case AccountType.Sales_as_invoice:
                                case AccountType.Multiple_simple:
                                case AccountType.Cost_centre_multiple:
                                case AccountType.Sales_with_inventory:
                                case AccountType.Purchase_with_inventory:
                                case AccountType.Sales_order:
                                case AccountType.Purchase_order:
                                case AccountType.Purchase_as_invoice:
                                case AccountType.Sales_without_inventory:
                                case AccountType.Receipts:
                                case AccountType.Multiple_sales:
                                case AccountType.Multiple_purchase:
                                case AccountType.Multiple_purchase_as_invoice:
                                case AccountType.Multiple_sales_as_invoice:
                                case AccountType.Bank_4:
                                case AccountType.Credit_note_multiple:
                                case AccountType.Credit_note_without_inventory:
                                case AccountType.Debit_note_multiple:
                                case AccountType.Debit_note_without_inventory:
                                case AccountType.Purchase_inventory:
                                case AccountType.Cost_centre_3:
                                case AccountType.Journal:
                                case AccountType.Credit_note_multiple_as_invoice:
                                case AccountType.Debit_note_multiple_as_invoice:
                                case AccountType.Credit_note_as_invoice:
                                case AccountType.Debit_note_as_invoice:
                                case AccountType.Credit_note_with_inventory:
                                case AccountType.Debit_note_with_inventory:
                                case AccountType.Day_book:
                                    foreach (DataRow row in table.Rows)
                                    {
                                        if (table.Columns.Contains("PARTY NAME"))
                                        {
                                            string group = GetLedgerGroup(accountType);

                                            // The party group is chosen in order: the account-type
                                            // group (Sundry Creditors for purchase types, Sundry
                                            // Debtors for sales types), then the row's own Group
                                            // cell, then "Suspense A/c". For Journal with Group
                                            // "Capital Account", the party gets "Capital Account".
                                            string partyGroup = !string.IsNullOrEmpty(group) ? group : "Suspense A/c";
                                            if (string.IsNullOrEmpty(group) && row.Table.Columns.Contains("Group") && !string.IsNullOrEmpty(row["Group"].ToString()))
                                            {
                                                partyGroup = row["Group"].ToString();
                                            }

                                            string partyName = row["PARTY NAME"].ToString();
                                            if (!string.IsNullOrEmpty(partyName))
                                            {
                                                row["PARTY NAME"] = partyName;
                                                // Exact, case-sensitive check against names already
                                                // handled, so "ABC Traders" and "abc traders" are
                                                // looked at separately, though both would match the
                                                // same Tally ledger below.
                                                if (_createdLedgersNames.Count(x => x == partyName) == 0)
                                                {
                                                    string gstNumber = string.Empty;
                                                    if (table.Columns.Contains("GSTIN"))
                                                    {
                                                        gstNumber = row["GSTIN"].ToString();
                                                    }

                                                    // A party matches a Tally ledger by name or alias,
                                                    // ignoring case, or by exact GSTIN equality. The
                                                    // non-blank check on the Tally GSTIN keeps an empty
                                                    // spreadsheet GSTIN from matching ledgers that have
                                                    // none.
                                                    var matchedLedger = TallyLedgers.Where(x =>
                                                        (!string.IsNullOrWhiteSpace(x.Name) && x.Name.ToLower() == partyName.ToLower()) ||
                                                        (!string.IsNullOrWhiteSpace(x.Alias) && x.Alias.ToLower() == partyName.ToLower()) ||
                                                        (!string.IsNullOrWhiteSpace(x.GSTNo) && x.GSTNo == gstNumber)
                                                    );

                                                    // A matched party is only remembered as handled;
                                                    // nothing is queued and the cell is not changed
                                                    // here.
                                                    if (matchedLedger.Count() > 0)
                                                    {
                                                        _createdLedgersNames.Add(partyName);
                                                    }
                                                    else
                                                    {
                                                        var ledger = new TallyItem
                                                        {
                                                            Name = partyName,
                                                            Group = partyGroup,
                                                        };
                                                        if (!string.IsNullOrEmpty(gstNumber)) ledger.GSTNo = gstNumber;

                                                        string pan = string.Empty;
                                                        if (!string.IsNullOrEmpty(gstNumber))
                                                        {
                                                            // The PAN is derived from the GSTIN by StateManager
                                                            // only when a GSTIN is present; otherwise it stays
                                                            // empty.
                                                            pan = StateManager.ExtractPANFromGSTIN(gstNumber);
                                                        }

                                                        ledger.PANNo = pan;

                                                        string state = string.Empty;
                                                        if (table.Columns.Contains("STATE"))
                                                        {
                                                            state = row["STATE"].ToString();
                                                        }
                                                        // An explicit STATE cell takes priority, and the
                                                        // state is derived from the GSTIN only when that
                                                        // cell is missing or blank.
                                                        if (string.IsNullOrEmpty(state) && !string.IsNullOrEmpty(gstNumber))
                                                        {
                                                            state = StateManager.GetStateNameFromGSTIN(gstNumber);
                                                        }
                                                        ledger.State = state;

                                                        string country = string.Empty;
                                                        if (table.Columns.Contains("COUNTRY"))
                                                        {
                                                            country = row["COUNTRY"].ToString();
                                                        }
                                                        // A blank or absent COUNTRY defaults to "India".
                                                        if (string.IsNullOrEmpty(country)) country = "India";
                                                        ledger.Country = country;

                                                        string registrationType = string.Empty;
                                                        if (table.Columns.Contains("GST REGN TYPE"))
                                                        {
                                                            registrationType = row["GST REGN TYPE"].ToString();
                                                        }
                                                        ledger.RegistrationType = registrationType;

                                                        // Copies up to three non-blank ADDRESS cells from
                                                        // the same row into the new ledger.
                                                        AddLedgerAddress(row, ledger);

                                                        _tallyMismatches.Add(new TallyMismatch { ExcelLedgerName = partyName });
                                                        _newLedgers.Add(ledger);
                                                        _createdLedgersNames.Add(partyName);
                                                    }
                                                }
                                            }

                                        }
                                        if (table.Columns.Contains("LEDGER NAME"))
                                        {
                                            UpdateValidation(TallyLedgers, row, "LEDGER NAME");
                                        }
                                    }
                                    break;

                                default:
                                    break;
                            }


                        }

                        break;

                    default:
                        break;
                }

                // Runs after validation, so names added to the mismatch list keep their
                // spreadsheet spelling even when the GSTIN match later rewrites the cell.
                if (table.Columns.Contains("GSTIN") && AppInfo.AppSettings.IsGstDetectionEnabled)
                {
                    // For each row, the first Tally ledger whose trimmed GSTIN equals the row's
                    // trimmed GSTIN supplies the address, mailing name and ledger name.
                    foreach (DataRow row in table.Rows)
                    {
                        var gstNo = row["GSTIN"].ToString();
                        if (!string.IsNullOrEmpty(gstNo))
                        {
                            var ledger = TallyLedgers.FirstOrDefault(x => !string.IsNullOrEmpty(x.GSTNo) && x.GSTNo.Trim() == gstNo.Trim());
                            if (ledger != null)
                            {
                                // Tally address lines are numbered from 1 even when a column is
                                // missing, so the second address line always targets "ADDRESS 2".
                                // Lines beyond the last ADDRESS column present are dropped.
                                int index = 1;
                                foreach (var address in ledger.Address)
                                {
                                    string address_key = "ADDRESS " + index;
                                    if (table.Columns.Contains(address_key))
                                    {
                                        // A non-string column, such as one inferred as numeric
                                        // during import, is replaced with a string column first,
                                        // so that text address lines can be stored.
                                        if (table.Columns[address_key].DataType != typeof(string))
                                        {
                                            AddOrUpdateColumn(table, address_key, typeof(string));
                                        }
                                        row[address_key] = address;
                                    }
                                    index++;
                                }
                                // Supplier and buyer names are only overwritten when the Tally
                                // ledger has a non-empty mailing name.
                                if (table.Columns.Contains("SUPPLIER NAME") && !string.IsNullOrEmpty(ledger.MailingName))
                                {
                                    row["SUPPLIER NAME"] = ledger.MailingName;
                                }
                                if (table.Columns.Contains("BUYER NAME") && !string.IsNullOrEmpty(ledger.MailingName))
                                {
                                    row["BUYER NAME"] = ledger.MailingName;
                                }
                                if (table.Columns.Contains("PARTY NAME") && !IsPartyAlreadyMatched)
                                {
                                    row["PARTY NAME"] = ledger.Name;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }


        }

        /// <summary>
        /// Ensures the table has a column of the given type. An existing column of another type is
        /// rebuilt rather than changed in place, because a DataColumn's type cannot change once it
        /// holds data.
        /// </summary>
        private void AddOrUpdateColumn(DataTable table, string columnName, Type type)
        {
            if (!table.Columns.Contains(columnName))
            {
                table.Columns.Add(columnName, type);
            }
            else if (table.Columns[columnName].DataType != type)
            {
                // The temporary column is inserted at the old column's position, which pushes the
                // old one one place right. When the old column is removed, the renamed copy sits
                // where the original was.
                int originalIndex = table.Columns[columnName]?.Ordinal ?? table.Columns.Count;
                string tempColumnName = $"{columnName}_temp";
                table.Columns.Add(tempColumnName, type);
                table.Columns[tempColumnName].SetOrdinal(originalIndex);

                foreach (DataRow row in table.Rows)
                {
                    // Values are assigned across, so the DataColumn converts each one to the new
                    // type, for example the number 12 to "12" for a string column.
                    row[tempColumnName] = row[columnName];
                }

                // The old column must be removed before the rename, or the rename would clash with
                // the existing name.
                table.Columns.Remove(columnName);
                table.Columns[tempColumnName].ColumnName = columnName;
            }
        }
        /// <summary>
        /// Checks one cell's ledger name against Tally and queues it as new when it is neither
        /// known nor already handled. The default group is used as given unless it is "Suspense
        /// A/c". In that case the group is guessed from the name, and if the guess is still
        /// Suspense, the account-type group is used when it is non-empty.
        /// </summary>
        private void UpdateValidation(List<TallyItem> ledgers, DataRow row, string key, string defaultGroup = "Suspense A/c")
        {
            string ledgerName = row[key].ToString();
            string group = defaultGroup;
            // Blank cells and the markers "Cr.", "Dr." and "Round Off1" are never validated or
            // created.
            if (string.IsNullOrEmpty(ledgerName) || ledgerName == "Cr." || ledgerName == "Dr." || ledgerName == "Round Off1")
            {
                return;
            }

            if (_createdLedgersNames.Count(x => x == ledgerName) > 0)
            {
                return;
            }

            row[key] = ledgerName;

            // Tally names and aliases are compared ignoring case, so "hdfc bank" matches a Tally
            // ledger "HDFC Bank". A match is recorded as handled so later cells skip the lookup.
            if (ledgers.Count(x => x.Name.ToLower() == ledgerName.ToLower() || x.Alias.ToLower() == ledgerName.ToLower()) > 0)
            {
                _createdLedgersNames.Add(ledgerName);
                return;
            }

            // For example, "Freight" under Purchase_as_invoice gets no match from the name guess
            // and becomes "Sundry Creditors". Under Journal the account group is empty, so it
            // stays "Suspense A/c".
            if (group == "Suspense A/c")
            {
                group = GetGroupBasedOnName(ledgerName);
                if (group == "Suspense A/c")
                {
                    string accountGroup = GetLedgerGroup(_accountType);
                    if (!string.IsNullOrEmpty(accountGroup))
                    {
                        group = accountGroup;
                    }
                }
            }

            // New ledgers from this path carry only name, group and address. GSTIN, PAN, state and
            // country are filled in only by the party-name path.
            var newLedger = new TallyItem
            {
                Name = ledgerName,
                Group = group,
            };
            AddLedgerAddress(row, newLedger);

            _tallyMismatches.Add(new TallyMismatch { ExcelLedgerName = ledgerName });
            _newLedgers.Add(newLedger);
            _createdLedgersNames.Add(ledgerName);
        }

        /// <summary>
        /// Maps keywords in the lower-cased, trimmed name to a group, and the first check that
        /// matches wins. "Sales GST" becomes "Sales Accounts" because "sales" is tested before
        /// "gst". Any name containing "gst" lands in "Duties &amp; Taxes", since that test alone
        /// covers the cgst, sgst and igst variants.
        /// </summary>
        string GetGroupBasedOnName(string ledgerName)
        {
            if (string.IsNullOrWhiteSpace(ledgerName))
                return "Suspense A/c";

            string name = ledgerName.ToLower().Trim();

            if (name.Contains("purchase"))
                return "Purchase Accounts";

            if (name.Contains("sales"))
                return "Sales Accounts";

            else if (name.Contains("gst") || name.Contains("cgst") || name.Contains("sgst") || name.Contains("igst") || name.Contains("input cgst") || name.Contains("input sgst") ||
               name.Contains("input igst") || name.Contains("output cgst") || name.Contains("output sgst") || name.Contains("output igst"))
                return "Duties & Taxes";

            else if (name.Contains("round off") || name.Contains("roundoff"))
                return "Indirect Expenses";

            else
                return "Suspense A/c";
        }

        /// <summary>
        /// Addresses are appended in column order and blanks are skipped. With ADDRESS 1 blank and
        /// ADDRESS 2 set to "Main Road", the ledger's first address line is "Main Road".
        /// </summary>
        private void AddLedgerAddress(DataRow row, TallyItem tallyItem)
        {
            string[] addressKeys = { "ADDRESS 1", "ADDRESS 2", "ADDRESS 3" };

            foreach (var key in addressKeys)
            {
                if (row.Table.Columns.Contains(key) && !string.IsNullOrEmpty(row[key].ToString()))
                {
                    tallyItem.Address.Add(row[key].ToString());
                }
            }
        }

        /// <summary>
        /// Only purchase and sales account types have a default party group; every other type,
        /// whether listed or not, gives an empty string, which callers treat as "no group".
        /// </summary>
        private string GetLedgerGroup(AccountType accountType)
        {
            switch (accountType)
            {
                case AccountType.Purchase_without_inventory:
                case AccountType.Purchase_with_inventory:
                case AccountType.Purchase_order:
                case AccountType.Purchase_as_invoice:
                case AccountType.Multiple_purchase:
                case AccountType.Multiple_purchase_as_invoice:
                case AccountType.Purchase_inventory:
                    return "Sundry Creditors";

                case AccountType.Sales_as_invoice:
                case AccountType.Sales_with_inventory:
                case AccountType.Sales_order:
                case AccountType.Sales_without_inventory:
                case AccountType.Multiple_sales:
                case AccountType.Multiple_sales_as_invoice:
                    return "Sundry Debtors";

                case AccountType.Cost_centre_master:
                case AccountType.Cost_centre_category:
                case AccountType.Sales_purchase_auto:
                case AccountType.Multiple_simple:
                case AccountType.Cost_centre_multiple:
                case AccountType.Cost_centre_columnar:
                case AccountType.Receipts:
                case AccountType.Stock_group:
                case AccountType.Item_unit:
                case AccountType.Cost_centre_3:
                default:
                    return string.Empty;
            }
        }
    }
}
