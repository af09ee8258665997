using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// The licence's feature gate for opening an import type: inventory types need the inventory
    /// feature, Smart Import and bank suspense clearing their own. A refused user is told why and,
    /// where the licence allows it, offered the purchase.
    /// </summary>
    public static class FeatureAccess
    {
        public static bool EnsureCanOpen(AccountType accountType)
        {
            if (ValidationManager.InventoryRequiredAccounts.Contains(accountType) && !ValidationManager.IsInventoryEnabled())
                return Refuse(FeaturePurchasePrompt.INVENTORY_FEATURE_ID, accountType, "the Inventory feature");

            if (accountType == AccountType.SmartImport && !ValidationManager.IsSmartImportAllowed())
                return Refuse(FeaturePurchasePrompt.SMART_IMPORT_FEATURE_ID, accountType, "the Smart Excel Import feature");

            if ((accountType == AccountType.BankSuspenseClear || accountType == AccountType.PendingBankingWork)
                && !ValidationManager.IsBankSuspenseAllowed())
                return Refuse((int)AccountType.BankSuspenseClear, accountType, "the Bank Suspense Clear feature");

            return true;
        }

        private static bool Refuse(int featureId, AccountType accountType, string feature)
        {
            string reason = $"{AccountTypeManager.GetAccountTypeDisplayName(accountType)} needs {feature}, which your licence does not include.";
            if (FeaturePurchasePrompt.CanOffer)
                FeaturePurchasePrompt.Offer(featureId, reason);
            else
                DialogService.ShowInfo(reason);
            return false;
        }
    }
}
