using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Chooses the import manager for a given account type.
    ///
    /// Fails loudly when the type is not supported rather than quietly falling back to
    /// something else.
    /// </summary>
    public static class ImportManagerFactory
    {
        /// <summary>
        /// Every import manager: the master and plain voucher ones, and one for each kind of
        /// voucher listed in <see cref="VoucherProfile.All"/>.
        /// </summary>
        public static List<ImportManagerBase> All()
        {
            // A fresh set of managers is made on every call, so no state is shared between
            // imports.
            List<ImportManagerBase> managers = new List<ImportManagerBase>
            {
                new LedgerImportManager(),
                new DutyLedgerImportManager(),
                new StockGroupImportManager(),
                new StockItemImportManager(),
                new PaymentImportManager(),
                new JournalImportManager()
            };

            // Managers for vouchers follow the fixed ones, so a kind of voucher with the same
            // account type as a fixed one is never found by GetManager.
            managers.AddRange(VoucherProfile.All().Select(ManagerFor));
            return managers;
        }

        /// <summary>
        /// Purchase invoices, with or without items, get the purchase import manager; every
        /// other kind of voucher gets the general one.
        /// </summary>
        private static ImportManagerBase ManagerFor(VoucherProfile profile)
        {
            // Both purchase account types share this one manager; any other type, including a new
            // kind of voucher, falls through to the general one.
            if (profile.AccountType == AccountType.Multiple_purchase_as_invoice || profile.AccountType == AccountType.Purchase_with_inventory)
                return new PurchaseImportManager(profile);

            return new MultipleVoucherImportManager(profile);
        }

        /// <summary>
        /// Returns the import manager for the given account type.
        /// </summary>
        /// <exception cref="NotSupportedException">Thrown when there is no import manager for the account type.</exception>
        public static ImportManagerBase GetManager(AccountType accountType)
        {
            // Builds every manager to find one; the first match wins when two share an account
            // type.
            ImportManagerBase manager = All().FirstOrDefault(item => item.AccountType == accountType);
            if (manager == null)
                throw new NotSupportedException(string.Format("Direct Excel import is not available for {0}.", accountType));

            return manager;
        }

        /// <summary>
        /// Returns <c>true</c> when there is an import manager for the account type.
        /// </summary>
        public static bool IsManagerAvailable(AccountType accountType)
        {
            return All().Any(manager => manager.AccountType == accountType);
        }
    }
}
