/*
 * Decides whether bank suspense handling applies to a statement and, if it does, runs it through a
 * dialog. IsValid first checks a fixed set of bank account types and then ValidationManager's
 * setting. Process pulls ledgers and voucher types from Tally and shows frmBankSuspenseV2 loaded
 * with the caller's rows. It stores the edited rows in _table, which callers read after Process
 * returns. On a Yes result the table may first be cut down to a cleared-only export and is then
 * passed through the existing-entries decision.
 */
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    public class BankSuspenseManager
    {
        private DataTable _suspenseTable;
        public DataTable _table { get { return _suspenseTable; } set { _suspenseTable = value; } }

        public bool IsValid(AccountType accountType)
        {
            // Validate account type
            if (!IsSupportedAccountType(accountType))
                return false;

            // Check if enabled
            return ValidationManager.IsBankSuspenseAllowed();
        }

        private static bool IsSupportedAccountType(AccountType c)
        {
            // Only Bank_1, Bank_2, Bank_5, Bank_6 and Dravivia_Bank return true; every other value
            // falls through to false.
            switch (c)
            {
                case AccountType.Bank_1:
                case AccountType.Bank_2:
                case AccountType.Bank_5:
                case AccountType.Bank_6:
                case AccountType.Dravivia_Bank: return true;
            }

            return false;
        }

        public System.Windows.Forms.DialogResult Process(DataTable dataTable, ExtraInfo extraInfo, AccountType accountType)
        {
            PullTallyDataManager dm = new PullTallyDataManager(600000);
            DataTable ledgers = TallyValidationHelper.ConvertToTable(dm.GetLedgers());
            DataTable voucherTypes = TallyValidationHelper.ConvertToTable(dm.GetVoucherTypes());

            frmBankSuspenseV2 frmSusp = new frmBankSuspenseV2(extraInfo, accountType);
            frmSusp.LoadTable(dataTable, ledgers, voucherTypes);
            var result = frmSusp.ShowDialog();
            _table = frmSusp._table;

            // Cleared-only partial export overrides the above.
            if (result == System.Windows.Forms.DialogResult.Yes && frmSusp.IsClearedOnlyExport)
            {
                // Built from the dialog's table rather than the earlier _table, and the Yes block
                // below then works on this reduced result.
                _table = BankPartialExport.PrepareClearedOnly(frmSusp._table, extraInfo);
            }

            // Apply the decision about entries that already exist in Tally.
            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                // Receives both the possibly reduced _table and the dialog's full table, together
                // with the choice the user made in the dialog.
                _table = BankPartialExport.ApplyExistingEntriesDecision(
                    _table, frmSusp._table,
                    frmSusp.ExistingEntriesDecision, extraInfo);
            }

            // Restore the allocation flag from the saved settings.
            extraInfo.IsBankAllocationEnabled = AppInfo.AppSettings.IsBankAllocationEnabled;

            return result;
        }
    }
}
