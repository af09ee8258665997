using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Script.Serialization;

namespace ExcelToTally
{
    /// <summary>
    /// Reads the active company's reconciliation rules and applies them to a statement table
    /// </summary>
    public class BankSuspenseMappings
    {
        private readonly BankSupenseData allCompanies;
        private readonly BankSuspenseClearByCompany company;

        private BankSuspenseMappings(BankSupenseData allCompanies, BankSuspenseClearByCompany company)
        {
            this.allCompanies = allCompanies;
            this.company = company;
        }

        /// <summary>
        /// Loads the rule set saved for <paramref name="companyName"/>, stripping obsolete
        /// row-state clauses out of the existing rules
        /// </summary>
        public static BankSuspenseMappings LoadForCompany(string companyName)
        {
            // A missing or unreadable rules file starts an empty store, so the first company saved
            // creates the file.
            var allCompanies = JsonManager.Read<BankSupenseData>(FilePathManager.GetSuspenseClearFilePath(), false) ?? new BankSupenseData();
            // Company names are compared exactly, so a change in case or spacing loads a separate,
            // empty rule set.
            var company = allCompanies.Records.FirstOrDefault(record => record.CompanyName == companyName);
            if (company == null)
            {
                // A new company is added to the store straight away; EnsureSaved drops it again on
                // Save if it ends up with no rules.
                company = new BankSuspenseClearByCompany { CompanyName = companyName };
                allCompanies.Records.Add(company);
            }

            // The cleanup runs in memory only; the stored rules stay unchanged until Save is
            // called.
            StripObsoleteRowStateClauses(company);
            return new BankSuspenseMappings(allCompanies, company);
        }

        /// <summary>
        /// Removes obsolete row-state clauses from existing record searches without persisting:
        /// a prior version partitioned records by unmatched/resolved and stored [Remarks] inside
        /// the searches themselves, guaranteeing zero matches against a single table
        /// </summary>
        /// <param name="company">Company rules loaded from storage</param>
        private static void StripObsoleteRowStateClauses(BankSuspenseClearByCompany company)
        {
            foreach (BankSuspenseClearExRecord record in company.Records)
            {
                string stripped = BankSuspenseRule.RemoveRowStateClauses(record.SearchText);
                // A search made up only of row-state clauses strips to empty; it is left as it was
                // rather than blanked, since an empty search would be skipped on apply.
                if (!string.IsNullOrEmpty(stripped))
                {
                    record.SearchText = stripped;
                }
            }
        }

        /// <summary>
        /// The company's AI learning rules - read and written by the in-grid Suggest assist
        /// </summary>
        public List<BankSuspenseAiEntity> AiRecords
        {
            get { return company.AIRecords; }
            set { company.AIRecords = value; }
        }

        /// <summary>
        /// All companies' rule sets held by this instance - clones share the same list
        /// </summary>
        public BankSupenseData AllCompanies
        {
            get { return allCompanies; }
        }

        /// <summary>
        /// Name of the company whose rules are loaded
        /// </summary>
        public string CompanyName
        {
            get { return company.CompanyName; }
        }

        /// <summary>
        /// Number of saved ledger-mapping rules
        /// </summary>
        public int AppliedKeywordCount
        {
            get { return company.Records.Count; }
        }

        /// <summary>
        /// Number of saved learning rules that drive the Row State / Transaction Type columns
        /// </summary>
        public int AppliedAiRuleCount
        {
            get { return company.AIRecords.Count; }
        }

        /// <summary>
        /// Whether any rule is saved for this company
        /// </summary>
        public bool HasAppliedRules
        {
            get { return AppliedKeywordCount > 0 || AppliedAiRuleCount > 0; }
        }

        /// <summary>
        /// Applies the saved ledger-mapping rules and the learning rules to the statement table
        /// </summary>
        /// <param name="table">Statement table to fill in</param>
        public void ApplyTo(DataTable table)
        {
            // Ledger rules run before the learning rules, so the learning rules see the table with
            // ledgers already filled in.
            ApplyRecords(table, company.Records);
            ApplyAiRules(table);
        }

        /// <summary>
        /// Applies the learning rules (Row State → Remarks, Transaction Type → Type) to the
        /// pending rows. This matches by each row's own text, so it always reads the data as it
        /// is right now - moving a rule between searches cannot retarget a rule already applied
        /// </summary>
        /// <param name="table">Statement table to fill in</param>
        public void ApplyAiRules(DataTable table)
        {
            BankSuspenseTable.ApplyAiRules(table, company.AIRecords);
        }

        /// <summary>
        /// Applies a rule set to pending rows, matching each rule against its own
        /// column, or against every column where <see cref="BankSuspenseClearExRecord.ColumnIndex"/> is 3
        /// </summary>
        /// <param name="table">Statement table to fill in</param>
        /// <param name="records">Rules to apply</param>
        /// <returns>Number of row matches applied</returns>
        public static int ApplyRecords(DataTable table, IEnumerable<BankSuspenseClearExRecord> records)
        {
            int applied = 0;
            foreach (BankSuspenseClearExRecord record in records)
            {
                // Blank searches are skipped, because DataTable.Select with an empty filter would
                // return every row.
                string searchText = GetScopedSearchText(record);
                if (string.IsNullOrEmpty(searchText))
                {
                    continue;
                }

                // SearchText is a DataTable filter expression; a malformed one makes Select throw
                // and stops the remaining rules.
                DataRow[] matchedRows = table.Select(searchText);
                applied += BankSuspenseTable.ApplyLedgerOrVoucher(matchedRows, record.Ledger, record.ColumnIndex);
            }

            return applied;
        }

        /// <summary>
        /// Rules never fire on rows already cleared, so an attempt on a cleared row is never
        /// overwritten. Exception: "All columns" rules also match on interpreted format
        /// columns like [Transaction Type], which only exist on pending rows (cleared rows
        /// carry [Remarks]/[Type] instead), so they keep the bare search text
        /// </summary>
        /// <param name="record">Rule to apply</param>
        /// <returns>Search text to select the rows this rule applies to</returns>
        private static string GetScopedSearchText(BankSuspenseClearExRecord record)
        {
            if (string.IsNullOrWhiteSpace(record.SearchText))
            {
                return string.Empty;
            }

            // Column index 3 means "All columns"; every other index is limited to rows that are
            // still pending.
            return record.ColumnIndex == 3 ? record.SearchText : BankSuspenseRule.ScopeToPendingRows(record.SearchText);
        }

        /// <summary>
        /// Remembers a manual assignment, replacing any rule already saved for the same search text and column
        /// </summary>
        /// <param name="rule">Rule to remember</param>
        public void Remember(BankSuspenseClearExRecord rule)
        {
            // A search with no text, or one that points back to the suspense ledger, is never
            // stored, so it can't keep rows in suspense.
            if (string.IsNullOrEmpty(rule.SearchText) || rule.Ledger == "Suspense A/C")
            {
                return;
            }

            // Search text and column together form the identity of a rule; the same text on
            // another column is kept as a separate rule.
            var existing = company.Records.FirstOrDefault(record => record.SearchText == rule.SearchText && record.ColumnIndex == rule.ColumnIndex);
            if (existing == null)
            {
                company.Records.Add(rule);
                return;
            }

            // The existing object is updated in place so its position in the list, and so the
            // order rules are applied in, stays the same.
            existing.Keyword = rule.Keyword;
            existing.Conditions = rule.Conditions;
            existing.Ledger = rule.Ledger;
        }

        /// <summary>
        /// Reverts the table cells this instance applied: ledger rules back to Suspense/Excel value,
        /// learning rules back to their original cell values
        /// </summary>
        /// <param name="table">Statement table to undo</param>
        /// <returns>Number of row matches undone</returns>
        public int RevertAllApplied(DataTable table)
        {
            return RevertAppliedRecords(table) + RevertAppliedAiRules(table);
        }

        /// <summary>
        /// Deletes every mapping saved for the company this instance belongs to, leaving
        /// other companies untouched
        /// </summary>
        public void Forget()
        {
            company.Records.Clear();
            company.AIRecords.Clear();
        }

        /// <summary>
        /// Removes every rule - ledger mappings and learning rules - saved against a ledger
        /// </summary>
        /// <param name="ledgerName">Ledger whose rules should be removed</param>
        /// <returns>Number of rules removed</returns>
        public int ForgetLedger(string ledgerName)
        {
            // Ledger names are matched loosely on both lists, so " Bank Charges" and "bank
            // charges" are removed together.
            int removed = company.Records.RemoveAll(record => SameLedger(record.Ledger, ledgerName));
            removed += company.AIRecords.RemoveAll(aiRecord => SameLedger(aiRecord.LedgerName, ledgerName));
            return removed;
        }

        /// <summary>
        /// Compares two ledger names loosely - Excel cells are often untrimmed or re-cased
        /// relative to the imported ledger master
        /// </summary>
        private static bool SameLedger(string left, string right)
        {
            return string.Equals((left ?? string.Empty).Trim(), (right ?? string.Empty).Trim(), System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Unlike ApplyRecords, this selects with the unscoped search so cleared rows that hold the
        /// rule's ledger can be reverted.
        /// </summary>
        private int RevertAppliedRecords(DataTable table)
        {
            int reverted = 0;
            foreach (BankSuspenseClearExRecord record in company.Records)
            {
                if (record.ColumnIndex == 3 || string.IsNullOrWhiteSpace(record.SearchText))
                {
                    continue; // All-columns rules range over format columns that never hold a ledger value
                }

                DataRow[] matchedRows = table.Select(record.SearchText);
                reverted += BankSuspenseTable.RevertLedgerOnMatchingRows(matchedRows, record.Ledger);
            }

            return reverted;
        }

        private int RevertAppliedAiRules(DataTable table)
        {
            int reverted = 0;
            foreach (BankSuspenseAiEntity aiRecord in company.AIRecords)
            {
                reverted += BankSuspenseTable.RevertAiRule(table, aiRecord);
            }

            return reverted;
        }

        /// <summary>
        /// Captures every rule saved for this company as a JSON snapshot for undo/redo
        /// </summary>
        public string CaptureRules()
        {
            // The lists are shared with the live company, but serialising straight away fixes
            // their contents at this moment.
            var snapshot = new BankSuspenseClearByCompany
            {
                CompanyName = company.CompanyName,
                Records = company.Records,
                AIRecords = company.AIRecords
            };

            return NewSerializer().Serialize(snapshot);
        }

        /// <summary>
        /// Restores the company's rules to a <see cref="CaptureRules"/> snapshot, unlike
        /// <see cref="Remember"/> this replaces rules outright to undo a deletion
        /// </summary>
        public void RestoreRules(string capturedRules)
        {
            // A null or empty snapshot string makes the deserialiser return null and this line
            // throw, so only pass values returned by CaptureRules.
            var restored = NewSerializer().Deserialize<BankSuspenseClearByCompany>(capturedRules);
            // Fresh lists replace the old ones, so callers that still hold a reference to the
            // previous list no longer see changes.
            company.Records = restored.Records ?? new List<BankSuspenseClearExRecord>();
            company.AIRecords = restored.AIRecords ?? new List<BankSuspenseAiEntity>();
        }

        private static JavaScriptSerializer NewSerializer()
        {
            // Lifts the serializer's default length limit so a company with many rules can still
            // be captured.
            return new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
        }

        /// <summary>
        /// Writes the company's rule set back to its JSON file. New companies are appended to
        /// the file on first save; companies whose rules were all removed are dropped from it
        /// </summary>
        public void Save()
        {
            EnsureSaved();
            JsonManager.Write(allCompanies, FilePathManager.GetSuspenseClearFilePath(), false);
        }

        private void EnsureSaved()
        {
            // Contains uses reference equality, which works because LoadForCompany put this exact
            // object into the list.
            bool existsInStore = allCompanies.Records.Contains(company);

            if (HasAppliedRules && !existsInStore)
            {
                allCompanies.Records.Add(company);
            }
            else if (!HasAppliedRules && existsInStore)
            {
                // A company left with no rules is removed from the file, so an empty entry is
                // never written.
                allCompanies.Records.Remove(company);
            }
        }
    }
}
