/*
 * Shows saved keywords in a read-only grid and deletes the selected ones: either the bank suspense
 * keywords, taken from the caller's mappings or read from the suspense file, or the Excel-to-Tally
 * ledger name mappings read from the mismatch file. LoadRows builds one table row and one matching
 * remover per saved record. Deleting runs the removers of the selected rows, writes the data back
 * through Save and then rebuilds both the table and the removers. The two suspense buttons only
 * set a result property and close with OK, leaving the actual work to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Lists saved keywords so they can be deleted: the bank suspense keywords (per company) or
    /// the Excel-to-Tally ledger name mappings. Opened from the bank suspense screen, it can also
    /// ask to move the keyword-cleared rows back to Suspense A/C or to apply another company's
    /// keywords; the caller reads <see cref="IsRevertAppliedRequested"/> and
    /// <see cref="SelectedCompanyMapping"/> after OK.
    /// </summary>
    public partial class frmSavedKeywords : BaseForm
    {
        private readonly AccountType accountType;
        private readonly string companyName;
        /// <summary>
        /// Set only by the suspense-screen constructor; when set, it hides the Company column and
        /// makes Save go through mappings.Save.
        /// </summary>
        private readonly BankSuspenseMappings mappings;
        private BankSupenseData suspenseData;
        private LedgerMismatchData mismatchData;
        /// <summary>
        /// Holds one delete action per table row, added in the same order as the rows, so
        /// removers[i] removes the record shown in row i; LoadRows clears and refills it each time.
        /// </summary>
        private readonly List<Action> removers = new List<Action>();

        /// <summary>Opens the keywords saved for the company of the bank suspense screen.</summary>
        public frmSavedKeywords(BankSuspenseMappings mappings)
        {
            InitializeComponent();
            this.mappings = mappings;
            accountType = AccountType.BankSuspenseClear;
            companyName = mappings.CompanyName;
            // The removers edit the records of whatever object AllCompanies returns, and Save
            // hands that data to mappings.Save.
            suspenseData = mappings.AllCompanies;
            // Only companies that have keywords of their own can be offered to apply.
            cmbCompany.DataSource = mappings.AllCompanies.Records
                .Where(company => company.CompanyName != mappings.CompanyName && company.Records.Count > 0)
                .ToList();
            // Only the display text comes from CompanyName; the items are still
            // BankSuspenseClearByCompany objects, which btnApplyCompany_Click reads back.
            cmbCompany.DisplayMember = "CompanyName";
            pnlSuspenseActions.Visible = true;
        }

        /// <summary>Opens the saved keywords of one kind, of one company or, with none named, of all.</summary>
        public frmSavedKeywords(AccountType accountType, string companyName = "")
        {
            InitializeComponent();
            this.accountType = accountType;
            this.companyName = companyName;
            // Exactly one of mismatchData and suspenseData is set, and LoadRows picks its column
            // layout from that; a null read becomes an empty set, so the grid opens with no rows.
            if (accountType == AccountType.Ledger)
                mismatchData = JsonManager.Read<LedgerMismatchData>(FilePathManager.GetLedgerMismatchFilePath()) ?? new LedgerMismatchData();
            else
                suspenseData = JsonManager.Read<BankSupenseData>(FilePathManager.GetSuspenseClearFilePath()) ?? new BankSupenseData();
            pnlSuspenseActions.Visible = false;
        }

        public bool IsRevertAppliedRequested { get; private set; }

        public BankSuspenseClearByCompany SelectedCompanyMapping { get; private set; }

        private void frmSavedKeywords_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = Properties.Resources.icon;
                LoadRows();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        /// <summary>
        /// An empty companyName shows every company; otherwise the names must match exactly.
        /// </summary>
        private bool IsShown(string company)
        {
            return string.IsNullOrEmpty(companyName) || company == companyName;
        }

        private void LoadRows()
        {
            removers.Clear();
            var table = new DataTable();
            if (mismatchData != null)
            {
                table.Columns.Add("Company");
                table.Columns.Add("Excel Ledger");
                table.Columns.Add("Tally Ledger");
                foreach (MismatchesByCompany company in mismatchData.Records.Where(company => IsShown(company.CompanyName)))
                {
                    foreach (MismatchRecord record in company.Records)
                    {
                        table.Rows.Add(company.CompanyName, record.ExcelLedgerName, record.TallyLedgerName);
                        // The lambda captures this iteration's company and record, and Remove
                        // looks up the record itself rather than a position, so running several
                        // removers one after another does not change which records the others
                        // delete.
                        removers.Add(() => company.Records.Remove(record));
                    }
                }
            }
            else
            {
                table.Columns.Add("Company");
                table.Columns.Add("Keyword");
                table.Columns.Add("Conditions");
                table.Columns.Add("Sets");
                table.Columns.Add("Value");
                foreach (BankSuspenseClearByCompany company in suspenseData.Records.Where(company => IsShown(company.CompanyName)))
                {
                    // A record saved without a Keyword shows a label read from its SearchText
                    // instead.
                    foreach (BankSuspenseClearExRecord record in company.Records)
                    {
                        // Column 3 of a saved keyword is the voucher type; every other index fills the ledger.
                        string keyword = string.IsNullOrEmpty(record.Keyword) ? BankSuspenseRule.ReadKeywordLabel(record.SearchText) : record.Keyword;
                        table.Rows.Add(company.CompanyName, keyword, record.Conditions, record.ColumnIndex == 3 ? "Voucher" : "Ledger", record.Ledger);
                        removers.Add(() => company.Records.Remove(record));
                    }
                }
            }

            dgvKeywords.DataSource = table;
            // Both layouts include a Company column; it is hidden on the suspense screen, which
            // lists a single company.
            dgvKeywords.Columns["Company"].Visible = mappings == null;
            lblCount.Text = StringHelper.Pluralize(table.Rows.Count, "saved keyword");
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Selected grid indexes are kept only if a remover exists for them; for example,
                // selecting rows 0 and 2 runs removers[0] and removers[2].
                List<int> indexes = dgvKeywords.SelectedRows.Cast<DataGridViewRow>().Select(row => row.Index).Where(index => index >= 0 && index < removers.Count).ToList();
                if (indexes.Count == 0)
                {
                    DialogService.ShowInfo("Please select one or more keywords to delete.");
                    return;
                }
                // Button2 makes No the default choice, so pressing Enter does not delete.
                if (MessageBox.Show("Delete " + StringHelper.Pluralize(indexes.Count, "saved keyword") + "?", "Confirm",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }

                foreach (int index in indexes)
                    removers[index]();
                // Saving comes first so the file reflects the removals; LoadRows then rebuilds the
                // table and removers, so row indexes line up again before the next delete.
                Save();
                LoadRows();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void Save()
        {
            // Writes to the same place the data came from: the caller's mappings, the ledger
            // mismatch file, or the suspense clear file.
            if (mappings != null)
                mappings.Save();
            else if (mismatchData != null)
                JsonManager.Write(mismatchData, FilePathManager.GetLedgerMismatchFilePath());
            else
                JsonManager.Write(suspenseData, FilePathManager.GetSuspenseClearFilePath(), false);
        }

        private void btnRevertApplied_Click(object sender, EventArgs e)
        {
            IsRevertAppliedRequested = true;
            // Setting DialogResult closes a modally shown form; the caller then reads
            // IsRevertAppliedRequested.
            DialogResult = DialogResult.OK;
        }

        private void btnApplyCompany_Click(object sender, EventArgs e)
        {
            // The combo only lists other companies that have keywords, so an empty list leaves
            // SelectedItem null here.
            SelectedCompanyMapping = cmbCompany.SelectedItem as BankSuspenseClearByCompany;
            if (SelectedCompanyMapping == null)
            {
                DialogService.ShowInfo("No other company has saved keywords yet.");
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
