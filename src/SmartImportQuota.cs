/*
 * Tracks the Smart Import sheet quota and reports queued usage to the server. RecordUsage adds an
 * entry to the pending list, writes it out through ValidationManager.WriteProductKey, and then
 * calls Refresh. When LicenseV2Manager is active, Refresh hands off to SyncUsage. Otherwise, for a
 * paid license with a client id, it posts the queued usages or fetches the customer record,
 * removes what was reported, and copies the quota into AppInfo.LicenseInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    public static class SmartImportQuota
    {
        private static readonly object FileLock = new object();

        public static void Refresh()
        {
            // When this branch is taken, the WebClientManager path below is not used.
            if (LicenseV2Manager.IsActive)
            {
                LicenseV2Manager.SyncUsage();
                return;
            }
            if (!ShouldUseServerQuota())
            {
                return;
            }

            var clientId = AppInfo.LicenseInfo.ClientID;
            var timeout = TimeSpan.FromSeconds(8);
            var webClientManager = new WebClientManager();
            var pending = GetPendingUsages();
            var response = pending.Any()
                ? webClientManager.RecordSmartImportUsage(clientId, pending, timeout)
                : webClientManager.GetCustomer(clientId, timeout);
            // A null response or an empty client id is treated as a failed call, and the queue is
            // kept for the next Refresh.
            if (response == null || response.ClientID == Guid.Empty)
            {
                return;
            }
            ApplyQuota(response, pending);
        }

        public static bool HasSheetLimit()
        {
            return HasFiniteSheetQuota(AppInfo.LicenseInfo);
        }

        public static bool HasUnlimitedSheets()
        {
            var licenseInfo = AppInfo.LicenseInfo;
            return ShouldUseServerQuota() && licenseInfo.IsSmartImportQuotaKnown && licenseInfo.IsSmartImportUnlimited;
        }

        public static int RemainingSheets()
        {
            var licenseInfo = AppInfo.LicenseInfo;
            // If the quota is unknown, unlimited, or not server-based, this returns int.MaxValue,
            // which means there is no cap.
            if (!HasFiniteSheetQuota(licenseInfo))
            {
                return int.MaxValue;
            }

            var pendingSheetCount = licenseInfo.PendingSmartImportUsages.Sum(usage => usage.SheetCount);
            // Queued usages count against the limit before the server sees them. Example: a limit
            // of 100, 90 used and 15 pending gives -5, which is clamped to 0.
            var remaining = licenseInfo.SmartImportSheetLimit
                            - licenseInfo.SmartImportSheetsUsed
                            - pendingSheetCount;
            return Math.Max(0, remaining);
        }

        public static bool RecordUsage(int sheetCount)
        {
            // Without server quota, nothing is queued and the usage counts as accepted.
            if (!ShouldUseServerQuota())
            {
                return true;
            }

            lock (FileLock)
            {
                AppInfo.LicenseInfo.PendingSmartImportUsages.Add(new SmartImportUsageEntry
                {
                    UsageID = Guid.NewGuid().ToString(),
                    SheetCount = sheetCount,
                    UsedOn = DateTime.UtcNow.ToString("o"),
                });
                // The queue is written to disk before the network call, so the entry survives if
                // Refresh fails.
                ValidationManager.WriteProductKey();
            }

            Refresh();
            // Returns true only when every queued usage has been reported, including older entries
            // left by earlier failures.
            return !GetPendingUsages().Any();
        }

        public static void CopyFromServer(LicenseInfo licenseInfo, ClientModel customer)
        {
            licenseInfo.IsSmartImportQuotaKnown = true;
            licenseInfo.IsSmartImportUnlimited = customer.IsSmartImportUnlimited;
            // A missing server limit is stored as 0.
            licenseInfo.SmartImportSheetLimit = customer.SmartImportSheetLimit.GetValueOrDefault();
            licenseInfo.SmartImportSheetsUsed = customer.SmartImportSheetsUsed;
        }

        private static void ApplyQuota(ClientModel customer, List<SmartImportUsageEntry> reportedUsages)
        {
            lock (FileLock)
            {
                var reportedIds = new HashSet<string>(reportedUsages.Select(usage => usage.UsageID));
                var licenseInfo = AppInfo.LicenseInfo;
                // Only the ids that were sent are removed, so entries added during the request
                // stay queued.
                licenseInfo.PendingSmartImportUsages.RemoveAll(usage => reportedIds.Contains(usage.UsageID));
                CopyFromServer(licenseInfo, customer);
                SetSmartImportFeature(licenseInfo, HasSmartImportFeature(customer.FeatureString));
                ValidationManager.WriteProductKey();
            }
        }

        private static void SetSmartImportFeature(LicenseInfo licenseInfo, bool isEnabled)
        {
            const int featureID = 504;
            // Every existing 504 entry is removed before at most one is added back, so the list
            // never holds duplicates.
            licenseInfo.Features.RemoveAll(feature => feature == featureID);
            if (isEnabled)
            {
                licenseInfo.Features.Add(featureID);
            }
        }

        private static bool HasSmartImportFeature(string featureString)
        {
            const string smartImportFeatureID = "504";

            if (string.IsNullOrEmpty(featureString))
            {
                return false;
            }
            // Each comma-separated item is compared after trimming, so "12, 504" matches while
            // "5040" does not.
            return featureString.Split(',').Any(feature => feature.Trim() == smartImportFeatureID);
        }

        private static List<SmartImportUsageEntry> GetPendingUsages()
        {
            lock (FileLock)
            {
                return new List<SmartImportUsageEntry>(AppInfo.LicenseInfo.PendingSmartImportUsages);
            }
        }

        private static bool HasFiniteSheetQuota(LicenseInfo licenseInfo)
        {
            return ShouldUseServerQuota() && licenseInfo.IsSmartImportQuotaKnown && !licenseInfo.IsSmartImportUnlimited;
        }

        private static bool ShouldUseServerQuota()
        {
            // HasSheetLimit, HasUnlimitedSheets and RecordUsage all rely on this check, so a
            // license without a client id is treated as having no server quota.
            return ValidationManager.ApplicationMode == LicenseType.PaidLicense
                    && AppInfo.LicenseInfo != null
                    && !string.IsNullOrEmpty(AppInfo.LicenseInfo.ClientID);
        }
    }
}
