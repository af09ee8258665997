/*
 * Maps AccountType enum values to readable names and back, and hides any value marked with
 * IgnoreInUIAttribute. The static constructor builds three caches once: the visible values in
 * Enum.GetValues order, a value-to-name map, and a name-to-value map that ignores case. A name
 * comes from the value's Description attribute or, failing that, from the enum name with
 * underscores turned into spaces and each word capitalised. Lookups read these caches and fall
 * back to reflection or looser matching on a miss. Every public lookup except
 * GetVisibleAccountTypes logs an exception and returns a default instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;

namespace ExcelToTally
{
    public static class AccountTypeManager
    {
        // Lookup caches in both directions
        private static Dictionary<AccountType, string> displayNamesCache;
        /// <summary>
        /// This map uses a case-insensitive comparer, so two display names that differ only in case
        /// share one key, and the first enum value to claim that key keeps it.
        /// </summary>
        private static Dictionary<string, AccountType> displayNameToTypeCache;
        /// <summary>
        /// Holds the enum values that have no IgnoreInUIAttribute, in Enum.GetValues order. Callers
        /// get copies of this list, never the list itself.
        /// </summary>
        static List<AccountType> visibleAccountTypes;

        /// <summary>
        /// Runs once, before any member is first used, so the caches are normally ready. The null
        /// checks in the public methods rebuild the caches if a field is still null.
        /// </summary>
        static AccountTypeManager()
        {
            InitializeCaches();
        }

        /// <summary>
        /// Gets all visible account types for dependency management
        /// </summary>
        public static List<AccountType> GetVisibleAccountTypes()
        {
            if (visibleAccountTypes == null)
                InitializeCaches();
            // ToList returns a new list, so callers can sort or edit it without changing the
            // cache.
            return visibleAccountTypes.ToList();
        }

        /// <summary>
        /// Gets the display name for an AccountType (uses Description attribute or converts enum name)
        /// </summary>
        public static string GetAccountTypeDisplayName(AccountType accountType)
        {
            try
            {
                if (displayNamesCache == null)
                    InitializeCaches();

                // Only visible values are cached. A value marked IgnoreInUI misses here and takes
                // the fallback below, so it still gets a name.
                if (displayNamesCache.TryGetValue(accountType, out string displayName))
                {
                    return displayName;
                }

                // Fallback - return from description attribute or convert manually
                return GetDescriptionAttribute(accountType) ?? ConvertEnumNameToDisplayName(accountType.ToString());
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, $"Error getting display name for {accountType}");
                // This last resort keeps the raw casing: a name such as SUNDRY_DEBTORS comes back
                // as "SUNDRY DEBTORS", not in title case.
                return accountType.ToString().Replace("_", " ");
            }
        }

        /// <summary>
        /// Converts a display name back to an AccountType
        /// </summary>
        public static AccountType? ConvertDisplayNameToAccountType(string displayName)
        {
            try
            {
                // Blank input, including null, means no match rather than an error.
                if (string.IsNullOrWhiteSpace(displayName))
                    return null;

                // Every comparison below uses the trimmed input. When the caches were built
                // normally, the dictionary already ignores case, so the exact lookup also matches
                // "cash" to "Cash".
                if (displayNameToTypeCache == null)
                    InitializeCaches();

                // Direct lookup (fastest)
                if (displayNameToTypeCache.TryGetValue(displayName.Trim(), out AccountType accountType))
                {
                    return accountType;
                }

                // Fallback: case-insensitive search
                var caseInsensitiveMatch = displayNameToTypeCache.FirstOrDefault(
                    kvp => string.Equals(kvp.Key, displayName.Trim(), StringComparison.OrdinalIgnoreCase));

                // FirstOrDefault returns a default pair with a null Key when nothing matches. The
                // null Key is how a miss is told apart from a real entry.
                if (caseInsensitiveMatch.Key != null)
                {
                    return caseInsensitiveMatch.Value;
                }

                // Fallback: partial matching
                var partialMatch = displayNameToTypeCache.FirstOrDefault(
                    kvp => kvp.Key.StartsWith(displayName.Trim(), StringComparison.OrdinalIgnoreCase));

                // The prefix match returns the first entry the dictionary enumerates whose name
                // starts with the input; for example, "sun" would match "Sundry Debtors". When
                // several names share that prefix, the result depends on enumeration order, not on
                // how close the match is.
                if (partialMatch.Key != null)
                {
                    return partialMatch.Value;
                }

                // Final fallback: try direct enum parsing
                if (Enum.TryParse<AccountType>(displayName.Replace(" ", "_"), true, out AccountType parsedType))
                {
                    // Enum.TryParse also accepts numeric strings and the names of hidden values.
                    // Requiring membership in the visible list rejects these, so "5" or the name
                    // of an IgnoreInUI value yields null. Spaces become underscores first, so
                    // "sundry debtors" parses as SUNDRY_DEBTORS.
                    if (visibleAccountTypes?.Contains(parsedType) == true)
                    {
                        return parsedType;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, $"Error converting display name '{displayName}' to AccountType");
                return null;
            }
        }

        /// <summary>
        /// Checks if an AccountType should be ignored in UI (has IgnoreInUIAttribute)
        /// </summary>
        public static bool IsIgnoredInUI(AccountType accountType)
        {
            try
            {
                // The enum field is looked up by the value's name. A value with no named field,
                // such as an undefined number, gives null here and counts as not ignored.
                var field = accountType.GetType().GetField(accountType.ToString());
                if (field != null)
                {
                    var ignoreAttr = field.GetCustomAttribute<IgnoreInUIAttribute>();
                    return ignoreAttr != null;
                }
                return false;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, $"Error checking ignore status for {accountType}");
                return false;
            }
        }

        /// <summary>
        /// Gets the list of display names for autocomplete purposes
        /// </summary>
        public static List<string> GetDisplayNamesForAutocomplete()
        {
            try
            {
                if (visibleAccountTypes == null)
                    InitializeCaches();

                // Blank names are dropped and the rest are sorted with the default culture-aware
                // string comparer. Two types that share a name both appear in the result.
                return visibleAccountTypes
                    .Select(GetAccountTypeDisplayName)
                    .Where(displayName => !string.IsNullOrWhiteSpace(displayName))
                    .OrderBy(displayName => displayName)
                    .ToList();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error getting display names for autocomplete");
                return new List<string>();
            }
        }

        #region Private Methods

        private static void InitializeCaches()
        {
            try
            {
                // New collections are assigned before filling, so a second call replaces the
                // caches rather than appending to them.
                displayNamesCache = new Dictionary<AccountType, string>();
                displayNameToTypeCache = new Dictionary<string, AccountType>(StringComparer.OrdinalIgnoreCase);
                visibleAccountTypes = new List<AccountType>();

                foreach (AccountType accountType in Enum.GetValues(typeof(AccountType)))
                {
                    // Hidden values are left out of all three caches.
                    if (!IsIgnoredInUI(accountType))
                    {
                        visibleAccountTypes.Add(accountType);

                        // Get display name with fallback
                        string displayName = GetDescriptionAttribute(accountType);
                        // A blank or whitespace Description counts as missing, and the converted
                        // enum name is used instead.
                        if (string.IsNullOrWhiteSpace(displayName))
                        {
                            displayName = ConvertEnumNameToDisplayName(accountType.ToString());
                        }

                        // Cache both directions
                        displayNamesCache[accountType] = displayName;
                        // When two values share a display name, the first value in enum order
                        // keeps the reverse entry. The later values can still be looked up by
                        // value through the forward map.
                        if (!displayNameToTypeCache.ContainsKey(displayName))
                        {
                            displayNameToTypeCache[displayName] = accountType;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error initializing AccountTypeManager caches");
                // On failure all three caches are reset to empty, so callers never see a
                // half-built state. Lookups then fall back to reflection or return null.
                displayNamesCache = new Dictionary<AccountType, string>();
                displayNameToTypeCache = new Dictionary<string, AccountType>();
                visibleAccountTypes = new List<AccountType>();
            }
        }

        /// <summary>
        /// Gets the Description attribute value from an AccountType enum value
        /// </summary>
        private static string GetDescriptionAttribute(AccountType accountType)
        {
            try
            {
                var field = accountType.GetType().GetField(accountType.ToString());
                if (field != null)
                {
                    var descAttr = field.GetCustomAttribute<DescriptionAttribute>();
                    // Returns null when the field has no DescriptionAttribute.
                    return descAttr?.Description;
                }
                return null;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, $"Error getting description attribute for {accountType}");
                return null;
            }
        }

        /// <summary>
        /// Converts ENUM_NAME_FORMAT to a display name format
        /// </summary>
        private static string ConvertEnumNameToDisplayName(string enumName)
        {
            try
            {
                // Replace underscores and handle common words
                string[] words = enumName.Replace("_", " ")
                    .Replace(" with ", " with ")
                    .Replace(" without ", " without ")
                    .Replace(" as ", " as ")
                    .Split(' ');

                // Title-cases each word: the first character upper case, the rest lower. For
                // example, "CASH_IN_HAND" becomes "CASH IN HAND" and then "Cash In Hand". Empty
                // pieces from doubled underscores are kept, so "A__B" becomes "A  B" with two
                // spaces.
                for (int i = 0; i < words.Length; i++)
                {
                    if (!string.IsNullOrEmpty(words[i]))
                    {
                        words[i] = char.ToUpper(words[i][0]) + (words[i].Length > 1 ? words[i].Substring(1).ToLower() : "");
                    }
                }

                return string.Join(" ", words);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, $"Error converting enum name '{enumName}' to display name");
                return enumName.Replace("_", " ");
            }
        }

        #endregion
    }
}
