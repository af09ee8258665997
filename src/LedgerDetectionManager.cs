/*
 * Runs two checks against Tally before an export, and either check can stop it by returning false.
 * The first pulls all ledgers and shows the names whose Name differs from NameCorrected in a
 * message box. The second runs LedgerValidationManager over the data. If that finds new ledgers or
 * mismatches, the method fetches Tally groups and opens the ledger creation form. When that form
 * is accepted, its MisMatchRecords are copied here.
 */
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class LedgerDetectionManager
    {
        public DataTable MisMatchRecords { get; private set; }

        public bool Process(AccountType accountType, DataTable dataTable, IAccount manager, ExtraInfo extraInfo)
        {
            PullTallyDataManager pullTallyDataManager = new PullTallyDataManager(600000);
            var list = pullTallyDataManager.GetLedgers();

            StringBuilder lstLedger = new StringBuilder();

            foreach (var ledger in list)
            {
                // Only ledgers whose two name forms differ are collected, one per line. The
                // message below describes these as names ending in a space.
                if (ledger.Name != ledger.NameCorrected)
                    lstLedger.AppendLine(ledger.Name);

            }

            if (!string.IsNullOrEmpty(lstLedger.ToString()))
            {
                string title = "Invalid Ledgers in Tally";
                string issue =
                    "Issue: Below Ledger names in tally containing space at the end."
                    + System.Environment.NewLine +
                    "Solution: Alter the Ledger names in tally and remove space at the end."
                    ;
                string description =
                    "Ledger Names: "
                    + lstLedger.ToString()
                    + " "
                    ;
                var frmMessageBoxCorrection = new frmMessageBox(title, issue, description, "Continue Export", "Don't Export");

                // Only a No result aborts. Any other result from the box lets the export continue.
                if (frmMessageBoxCorrection.ShowDialog() == System.Windows.Forms.DialogResult.No)
                    return false;

            }

            // A null extraInfo is treated as not reviewed, so the validator does not assume that
            // parties are already matched.
            LedgerValidationManager ledgerValidationManager = new LedgerValidationManager();
            // Set party match state from extraInfo
            ledgerValidationManager.IsPartyAlreadyMatched = extraInfo != null && extraInfo.IsReviewedBeforeExport;
            ledgerValidationManager.Process(dataTable, accountType, manager);


            // When there is nothing to create or resolve, no form is shown and MisMatchRecords
            // keeps its current value, which is null on a new instance.
            if (ledgerValidationManager.NewLedgers.Rows.Count > 0 || ledgerValidationManager.TallyMismatches.Rows.Count > 0)
            {
                PullTallyDataManager tallyManager = new PullTallyDataManager(600000);
                var groupsList = tallyManager.GetGroups();
                var groupsTable = groupsList.ConvertToTable();
                // Pass extraInfo from Process to the form so it is available for downstream flows
                var form = new frmLedgerCreation(ledgerValidationManager.NewLedgers, ledgerValidationManager.TallyLedgers, ledgerValidationManager.TallyMismatches, groupsTable, accountType, extraInfo);
                // Any result other than Yes, such as closing the form, cancels the export.
                if (form.ShowDialog() != System.Windows.Forms.DialogResult.Yes)
                    return false;

                MisMatchRecords = form.MisMatchRecords;
            }

            return true;
        }
    }
}
