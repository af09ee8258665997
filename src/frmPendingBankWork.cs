/*
 * Keeps the drafts list and the grid in step: LoadDrafts refills both from PendingBankWorkManager
 * when the form loads and again after each resume or delete, so grid row i always shows drafts[i].
 * Continue and Delete act on the current row through SelectedDraft, and double-clicking a row
 * clicks Continue. Errors from loading and from both buttons go to ErrorHandler.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Lists the bank statements saved for later from the suspense screen, newest first, and lets
    /// the user resume one (it runs through the bank import again) or delete it.
    /// </summary>
    public partial class frmPendingBankWork : BaseForm
    {
        /// <summary>
        /// Same order as the grid rows; SelectedDraft maps a row index straight to this list.
        /// </summary>
        private List<BankWorkDraft> drafts = new List<BankWorkDraft>();

        public frmPendingBankWork()
        {
            InitializeComponent();
        }

        private void frmPendingBankWork_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = Properties.Resources.icon;
                LoadDrafts();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void LoadDrafts()
        {
            drafts = PendingBankWorkManager.LoadAll();
            var table = new DataTable();
            table.Columns.Add("Saved At");
            table.Columns.Add("Company");
            table.Columns.Add("Bank Ledger");
            table.Columns.Add("File");
            table.Columns.Add("Exported Rows", typeof(int));
            table.Columns.Add("Remaining Rows", typeof(int));
            foreach (BankWorkDraft draft in drafts)
                table.Rows.Add(draft.SavedAt, draft.CompanyName, draft.BankLedgerName, draft.SourceFileName, draft.ExportedRowCount, draft.RemainingRowCount);
            dgvDrafts.DataSource = table;
            // An empty list gets a fixed message rather than going through Pluralize.
            lblCount.Text = drafts.Count == 0 ? "No pending bank work." : StringHelper.Pluralize(drafts.Count, "pending statement");
            // With no drafts both buttons are disabled, so the handlers' null checks only guard
            // against having no current row.
            btnResume.Enabled = btnDelete.Enabled = drafts.Count > 0;
        }

        private BankWorkDraft SelectedDraft()
        {
            // CurrentRow is null when the grid has no rows, and -1 then fails the range check.
            // With 2 drafts, index 1 returns drafts[1] and index 2 returns null.
            int index = dgvDrafts.CurrentRow?.Index ?? -1;
            return index >= 0 && index < drafts.Count ? drafts[index] : null;
        }

        private void btnResume_Click(object sender, EventArgs e)
        {
            try
            {
                BankWorkDraft draft = SelectedDraft();
                if (draft == null)
                {
                    DialogService.ShowInfo("Please select the pending work to continue.");
                    return;
                }
                // A draft for the current company skips the prompt; a draft for another company
                // goes on only if the user confirms.
                if (!PendingBankWorkManager.IsCurrentCompany(draft) && !PendingBankWorkManager.ConfirmDifferentCompany(draft))
                    return;

                PendingBankWorkManager.Resume(draft, this);
                // Reloads so the grid shows what the store holds after the resume.
                LoadDrafts();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                BankWorkDraft draft = SelectedDraft();
                if (draft == null)
                    return;
                // Button2 (No) is the default, so pressing Enter does not delete.
                if (MessageBox.Show("Delete the pending work for '" + draft.SourceFileName + "' saved at " + draft.SavedAt + "?", "Confirm",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;

                PendingBankWorkManager.Delete(draft.DraftId);
                LoadDrafts();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void dgvDrafts_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 when the header is double-clicked, and that is ignored.
            if (e.RowIndex >= 0)
                btnResume.PerformClick();
        }
    }
}
