/*
 * Manages a license checked through signed tokens and keeps a cached copy of it. Start either
 * validates the stored record, refreshing it when it is stale, or adopts an existing paid license
 * from ValidationManager. Activate and Transfer only store a newly issued token; a later Start
 * picks it up through LicenseV2Store.Load. Accept and SyncUsage turn each accepted token into a
 * fresh AppInfo.LicenseInfo through ApplyPayload. The Record field, IsActive and the pending Smart
 * Import usage list are shared state, and Lock guards access to Record and that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ExcelToTally
{
    public static class LicenseV2Manager
    {
        /// <summary>
        /// Every token is read with this key, and a token that LicenseTokenReader.Read cannot read
        /// under it is handled exactly like having no token.
        /// </summary>
        private const string VerificationKey = "IPA9evXfuN8EjhCG6GIIhFBpB7GsaiuuCyqJ7N+JSLU=";
        /// <summary>
        /// ApplyPayload appends these ids to the token's own active features, skipping any the
        /// token already lists.
        /// </summary>
        private static readonly int[] CurrentVSTFeatures = new[] { 63, 64, 65, 66 };
        /// <summary>
        /// Matches keys such as fi-ab12-cd34-ef56 in either case; NormalizeKey upper-cases the key
        /// before it is sent.
        /// </summary>
        private static readonly Regex LicenseKeyPattern = new Regex(@"^FI-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{4}$",
                                                                    RegexOptions.IgnoreCase);
        private static readonly object Lock = new object();
        /// <summary>
        /// Stays null until Accept stores a record, and is set back to null by Forget.
        /// </summary>
        private static LicenseV2Record Record;

        /// <summary>
        /// Accept sets this to true before its date and expiry checks, so it can be true even when
        /// Accept returns Invalid; Start and Forget clear it.
        /// </summary>
        public static bool IsActive { get; private set; }
        public static string PlanNote { get; private set; }
        public static System.Collections.Generic.Dictionary<int, string> FeatureNames { get; private set; } = new System.Collections.Generic.Dictionary<int, string>();

        private static int RefreshAfterHours => 24;

        public static bool IsLicenseKey(string text)
        {
            return !string.IsNullOrWhiteSpace(text) && LicenseKeyPattern.IsMatch(text.Trim());
        }

        /// <summary>
        /// Returns NotHandled when the feature is not configured, when there is neither a cached
        /// record nor an adoptable license, or when anything throws. The caller then relies on its
        /// other license check.
        /// </summary>
        public static LicenseV2Outcome Start()
        {
            IsActive = false;
            if (!LicenseV2Settings.IsConfigured)
            {
                return LicenseV2Outcome.NotHandled();
            }
            try
            {
                var stored = LicenseV2Store.Load();
                // With no stored record, the app tries to adopt the paid license it already has;
                // otherwise it validates the cached token.
                return stored == null ? StartFromCrmInfo() : AcceptCachedRecord(stored);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "LicenseV2Manager.Start failed, using the existing license check", LogLevel.Error);
                IsActive = false;
                return LicenseV2Outcome.NotHandled();
            }
        }

        public static LicenseV2Response Activate(string licenseKey)
        {
            if (!LicenseV2Settings.IsConfigured)
            {
                return NotActivatableResponse();
            }

            // On success the token is only stored and not applied, so IsActive and Record stay
            // unchanged until Start runs again.
            var response = LicenseV2Client.Activate(NormalizeKey(licenseKey), KeyGen.Get(), Application.ProductVersion);
            return response.IsOk ? StoreUnverifiedResponse(response) : response;
        }

        public static LicenseV2Response Transfer(string licenseKey)
        {
            if (!LicenseV2Settings.IsConfigured)
            {
                return NotActivatableResponse();
            }

            var response = LicenseV2Client.Transfer(NormalizeKey(licenseKey), KeyGen.Get(), Application.ProductVersion);
            return response.IsOk ? StoreUnverifiedResponse(response) : response;
        }

        /// <summary>
        /// Saves the queued feature usage with the cached license.
        /// </summary>
        public static void Persist()
        {
            lock (Lock)
            {
                if (Record == null)
                {
                    return;
                }
                // Overwrites the saved queue with the live list, so usages that SyncUsage already
                // removed are not written back.
                Record.PendingUsages = new List<SmartImportUsageEntry>(AppInfo.LicenseInfo.PendingSmartImportUsages);
                LicenseV2Store.Save(Record);
            }
        }

        /// <summary>
        /// Reports queued usage, and keeps the cached license fresh when there is nothing to report.
        /// </summary>
        public static void SyncUsage()
        {
            // Record is set before IsActive becomes true in Accept, so once IsActive is true a
            // record exists.
            if (!IsActive || Record == null)
            {
                return;
            }

            var pending = SnapshotPendingUsages();
            var kid = KeyGen.Get();
            // When nothing is queued, a plain refresh still renews the token, which keeps
            // NeedsRefresh from firing on the next start.
            var response = pending.Any()
                ? LicenseV2Client.RecordUsage(Record.Token, kid, Application.ProductVersion, pending)
                : LicenseV2Client.Refresh(Record.Token, kid, Application.ProductVersion);
            var payload = response.IsOk ? LicenseTokenReader.Read(response.Token, VerificationKey) : null;
            // On a server error or an unreadable token, the queue is left as it is and the usages
            // go out on the next call.
            if (payload == null)
            {
                return;
            }
            lock (Lock)
            {
                // Only the usages sent in this call are removed. Any added to the live list while
                // the request was running stay queued.
                var reported = new HashSet<string>(pending.Select(usage => usage.UsageID));
                var left = AppInfo.LicenseInfo.PendingSmartImportUsages.Where(usage => !reported.Contains(usage.UsageID))
                                                                       .ToList();
                Record.Token = response.Token;
                Record.PendingUsages = left;
                LicenseV2Store.Save(Record);
                // Rebuilds AppInfo.LicenseInfo from the new token, carrying over only the usages
                // still pending.
                ApplyPayload(payload, left);
            }
        }

        /// <summary>
        /// Asks the server for a checkout link to buy one feature. Returns null if it cannot.
        /// </summary>
        public static string CreatePurchaseLink(int featureId)
        {
            LicenseV2Record record;
            lock (Lock)
            {
                record = Record;
            }
            // Returns null when no license is active, and also when the server does not answer
            // with an OK response.
            if (!IsActive || record == null)
            {
                return null;
            }
            var response = LicenseV2Client.PurchaseLink(record.Token, KeyGen.Get(), Application.ProductVersion, featureId);
            return response.IsOk ? response.Url : null;
        }

        /// <summary>
        /// Only clears the cache; AppInfo.LicenseInfo is left as it is.
        /// </summary>
        public static void Forget()
        {
            IsActive = false;
            lock (Lock)
            {
                Record = null;
            }
            // The saved file is deleted too, so the next Start has no stored record and falls back
            // to StartFromCrmInfo.
            LicenseV2Store.Delete();
        }

        private static LicenseV2Outcome AcceptCachedRecord(LicenseV2Record record)
        {
            // If the cached token no longer reads, the code tries adoption from the old license
            // before giving up.
            var payload = LicenseTokenReader.Read(record.Token, VerificationKey);
            if (payload == null)
            {
                return StartFromCrmInfo();
            }
            // One app install, one PC: if the activation seat points at a different PC, stop here.
            var currentKid = KeyGen.Get();
            // This returns before Accept runs, so IsActive stays false and AppInfo.LicenseInfo
            // keeps whatever it had.
            if (!MachineFingerprint.Matches(payload.Machine, currentKid))
            {
                return LicenseV2Outcome.Invalid("This license is registered to another PC. Enter your license key to move it to this PC.");
            }

            if (NeedsRefresh(record, payload))
            {
                var refreshed = TryRefresh(record, currentKid);
                // A non-null Outcome means the server rejected the token. An Unchanged result has
                // no Payload, so the cached payload is used.
                if (refreshed.Outcome != null)
                {
                    return refreshed.Outcome;
                }
                payload = refreshed.Payload ?? payload;
            }
            return Accept(record, payload);
        }

        private static LicenseV2Outcome StartFromCrmInfo()
        {
            var crmInfo = ValidationManager.ReadPaidLicenseForAdoption();
            // Adoption needs both a client id and a PC guid; without either of them this path is
            // skipped.
            if (crmInfo == null || string.IsNullOrEmpty(crmInfo.ClientID) || crmInfo.ClientPCGuid == Guid.Empty)
            {
                return LicenseV2Outcome.NotHandled();
            }
            var response = LicenseV2Client.Adopt(crmInfo.ClientID,
                                                 crmInfo.ClientPCGuid.ToString(),
                                                 KeyGen.Get(),
                                                 Application.ProductVersion);
            // A suspended account is reported as Invalid. Any other failure returns NotHandled so
            // the existing check can run.
            if (response.Code == "Suspended")
            {
                return LicenseV2Outcome.Invalid(response.Message);
            }
            var payload = response.IsOk ? LicenseTokenReader.Read(response.Token, VerificationKey) : null;
            if (payload == null)
            {
                return LicenseV2Outcome.NotHandled();
            }

            var record = new LicenseV2Record { Token = response.Token };
            if (crmInfo.PendingSmartImportUsages != null)
            {
                // Usages queued under the old license move into the new record, so they are
                // reported through SyncUsage later.
                record.PendingUsages = new List<SmartImportUsageEntry>(crmInfo.PendingSmartImportUsages);
            }
            LicenseV2Store.Save(record);
            return Accept(record, payload);
        }

        private static bool NeedsRefresh(LicenseV2Record record, LicenseTokenPayload payload)
        {
            var now = DateTime.UtcNow;
            // Example: a token issued 30 hours ago is stale because it is older than
            // RefreshAfterHours.
            var olderThanADay = now - payload.IssuedAtUtc() > TimeSpan.FromHours(RefreshAfterHours);
            var expired = IsExpired(payload);
            if (!olderThanADay && !expired)
            {
                return false;
            }
            // Even a stale token is not refreshed again within an hour of a failed network
            // attempt.
            return !RefreshedRecently(record, now);
        }

        private static bool RefreshedRecently(LicenseV2Record record, DateTime now)
        {
            DateTime attempt;
            // A missing or unparsable timestamp counts as no recent attempt, so the refresh goes
            // ahead.
            if (!DateTime.TryParse(record.LastRefreshAttempt,
                                   null,
                                   System.Globalization.DateTimeStyles.RoundtripKind,
                                   out attempt))
            {
                return false;
            }
            return now - attempt < TimeSpan.FromMinutes(60);
        }

        private static RefreshResult TryRefresh(LicenseV2Record record, string kid)
        {
            var response = LicenseV2Client.Refresh(record.Token, kid, Application.ProductVersion);
            if (response.IsOk)
            {
                return AcceptRefreshedToken(record, response);
            }
            // A network failure keeps the cached token and records when the attempt was made,
            // which makes RefreshedRecently hold back retries for 60 minutes.
            if (response.Code == "Network")
            {
                record.LastRefreshAttempt = DateTime.UtcNow.ToString("o");
                LicenseV2Store.Save(record);
                return RefreshResult.Unchanged();
            }
            // Any other non-OK code ends the start-up with the server's message.
            return RefreshResult.Stop(LicenseV2Outcome.Invalid(response.Message));
        }

        private static RefreshResult AcceptRefreshedToken(LicenseV2Record record, LicenseV2Response response)
        {
            var payload = LicenseTokenReader.Read(response.Token, VerificationKey);
            // An unreadable refreshed token is dropped. The stored token and LastRefreshAttempt
            // stay as they were, so the next start tries again.
            if (payload == null)
            {
                return RefreshResult.Unchanged();
            }
            record.Token = response.Token;
            // Clearing the attempt time lets NeedsRefresh trigger again as soon as this token goes
            // stale.
            record.LastRefreshAttempt = null;
            LicenseV2Store.Save(record);
            return RefreshResult.Changed(payload);
        }

        private static LicenseV2Outcome Accept(LicenseV2Record record, LicenseTokenPayload payload)
        {
            lock (Lock)
            {
                Record = record;
            }
            // The payload is applied before the checks below, so even an Invalid outcome leaves
            // the token's features and dates in AppInfo.LicenseInfo.
            ApplyPayload(payload, record.PendingUsages);
            IsActive = true;

            var now = DateTime.UtcNow;
            // Example: a token issued at hour 100 with the clock reading hour 70 is 30 hours
            // early, beyond the 24-hour allowance, so it is taken as a wrong PC date.
            if (now < payload.IssuedAtUtc().AddHours(-24))
            {
                return LicenseV2Outcome.Invalid("Your PC date looks incorrect. Please set the correct date and time.");
            }
            // ValidUntilUtc is checked separately from the subscription expiry, so it can fail
            // while the subscription itself is still paid.
            if (now > payload.ValidUntilUtc())
            {
                return LicenseV2Outcome.Invalid("We could not verify your license for a few days. Please connect to the internet and try again.");
            }
            if (!IsExpired(payload))
            {
                return LicenseV2Outcome.Valid();
            }
            return LicenseV2Outcome.Invalid(ExpiredMessage(payload));
        }

        private static bool IsExpired(LicenseTokenPayload payload)
        {
            var expiry = payload.ExpiresOnLocal();
            // Expiry is compared by local calendar date. An expiry of today already counts as
            // expired, and a missing expiry also counts as expired.
            return expiry == null || expiry.Value.Date <= DateTime.Now.Date;
        }

        private static string ExpiredMessage(LicenseTokenPayload payload)
        {
            var expiry = payload.ExpiresOnLocal();
            // Example: an expiry three days before today gives 3. A missing expiry gives 0.
            var days = expiry == null ? 0 : (int)(DateTime.Now.Date - expiry.Value.Date).TotalDays;
            return string.Format("Your subscription expired {0} day(s) ago. Please renew to continue.", days);
        }

        private static void ApplyPayload(LicenseTokenPayload payload, List<SmartImportUsageEntry> outbox)
        {
            // A missing expiry falls back to now, which makes BalanceDays 0.
            var expiry = payload.ExpiresOnLocal() ?? DateTime.Now;
            PlanNote = payload.Note;
            FeatureNames = payload.ActiveFeatureNames(DateTime.UtcNow);
            var activeFeatures = payload.ActiveFeatureIds(DateTime.UtcNow).ToList();
            // Example: token features 10 and 63 become 10, 63, 64, 65, 66.
            activeFeatures.AddRange(CurrentVSTFeatures.Where(feature => !activeFeatures.Contains(feature)));
            // The whole LicenseInfo object is replaced, so any field not set here goes back to its
            // default.
            AppInfo.LicenseInfo = new NewLicenseInfo
            {
                RawKey = KeyGen.Get(),
                Features = activeFeatures,
                StartDate = DateHelper.GetDateAsString(payload.IssuedAtUtc().ToLocalTime()),
                LastStartDate = DateHelper.GetDateAsString(DateTime.Now),
                ExpiryDate = DateHelper.GetDateAsString(expiry),
                BalanceDays = (int)(expiry.Date - DateTime.Now.Date).TotalDays,
                ClientID = payload.ClientUID + "/" + payload.PCId,
                ClientUID = payload.ClientUID.ToString(),
                ClientGuid = HexToGuid(payload.ClientId),
                ClientPCGuid = HexToGuid(payload.ClientPCId),
                ClientName = payload.Firm,
                Package = new Package { ID = payload.PlanId, Name = payload.PlanName },
                IsSmartImportQuotaKnown = true,
                IsSmartImportUnlimited = payload.SmartImport.Unlimited,
                SmartImportSheetLimit = payload.SmartImport.Limit,
                SmartImportSheetsUsed = payload.SmartImport.Used,
                PendingSmartImportUsages = new List<SmartImportUsageEntry>(outbox ?? new List<SmartImportUsageEntry>()),
            };
        }

        private static LicenseV2Response StoreUnverifiedResponse(LicenseV2Response response)
        {
            // The token is read before anything is saved, so a token this build cannot read never
            // reaches the store.
            if (LicenseTokenReader.Read(response.Token, VerificationKey) == null)
            {
                return new LicenseV2Response
                {
                    Code = "InvalidToken",
                    Message = "The license server sent an answer this version of the app cannot verify. Please update the app or contact support.",
                };
            }
            // When a record already exists, it is reused so its queued usages are kept and only
            // the token changes.
            var record = LicenseV2Store.Load() ?? new LicenseV2Record();
            record.Token = response.Token;
            record.LastRefreshAttempt = null;
            LicenseV2Store.Save(record);
            return response;
        }

        private static LicenseV2Response NotActivatableResponse()
        {
            return new LicenseV2Response
            {
                Code = "Invalid",
                Message = "This license key needs a newer version of the app. Please update the app and try again.",
            };
        }

        /// <summary>
        /// Takes a copy under Lock so the network call works on a fixed list while new usages can
        /// still be queued.
        /// </summary>
        private static List<SmartImportUsageEntry> SnapshotPendingUsages()
        {
            lock (Lock)
            {
                return new List<SmartImportUsageEntry>(AppInfo.LicenseInfo.PendingSmartImportUsages);
            }
        }

        private static Guid HexToGuid(string hex)
        {
            Guid parsed;
            // Anything that is not a valid Guid becomes Guid.Empty.
            return Guid.TryParse(hex, out parsed) ? parsed : Guid.Empty;
        }

        private static string NormalizeKey(string key)
        {
            return key.Trim().ToUpperInvariant();
        }

        /// <summary>
        /// Holds one of three results: Outcome set means stop with that outcome, Payload set means
        /// a new token was accepted, and neither means keep the cached token.
        /// </summary>
        private class RefreshResult
        {
            public LicenseV2Outcome Outcome { get; private set; }
            public LicenseTokenPayload Payload { get; private set; }

            public static RefreshResult Unchanged()
            {
                return new RefreshResult();
            }

            public static RefreshResult Changed(LicenseTokenPayload payload)
            {
                return new RefreshResult { Payload = payload };
            }

            public static RefreshResult Stop(LicenseV2Outcome outcome)
            {
                return new RefreshResult { Outcome = outcome };
            }
        }
    }
}
