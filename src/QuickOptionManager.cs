/*
 * Keeps a set of numbered quick-option buttons in a JSON file, each holding a display name, an
 * account type and a configured flag. The file path comes from FilePathManager for the
 * QuickOptionConfig type in the application-data folder. There is no cached copy: every operation
 * reloads the whole list, changes it in memory and, for writes, saves the whole list back. When
 * nothing is saved, a default list of twelve unconfigured slots numbered 1 to 12 is used.
 * AddToQuickActions ties the helpers together by rejecting an account type already on a configured
 * button and then filling the first free slot.
 */
using System;
using System.Collections.Generic;

namespace ExcelToTally
{
    /// <summary>
    /// Manages saving and loading of Quick Option configurations
    /// </summary>
    public class QuickOptionManager
    {
        /// <summary>
        /// Saves all quick options to file
        /// </summary>
        public static void SaveQuickOptions(List<QuickOptionConfig> quickOptions)
        {
            try
            {
                // Load resolves the path the same way, so saves and loads always target the same
                // file.
                string filePath = FilePathManager.GetFilePath(FileType.QuickOptionConfig, Environment.SpecialFolder.ApplicationData);
                // The whole list is written in one call, replacing whatever the file held before.
                JsonManager.Write(quickOptions, filePath);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "Error saving quick options");
            }
        }

        /// <summary>
        /// Loads all quick options from file
        /// </summary>
        public static List<QuickOptionConfig> LoadQuickOptions()
        {
            try
            {
                string filePath = FilePathManager.GetFilePath(FileType.QuickOptionConfig, Environment.SpecialFolder.ApplicationData);
                // A null result falls back to the twelve defaults, which are returned without
                // being written to the file.
                var loadedOptions = JsonManager.Read<List<QuickOptionConfig>>(filePath);
                
                // Return default list if no saved options exist
                return loadedOptions ?? CreateDefaultQuickOptions();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "Error loading quick options");
            }
            // Reached only through the catch block. If HandleError returns, callers still get the
            // default slots instead of an exception.
            return CreateDefaultQuickOptions();
        }

        /// <summary>
        /// Creates default empty quick options
        /// </summary>
        private static List<QuickOptionConfig> CreateDefaultQuickOptions()
        {
            var defaultOptions = new List<QuickOptionConfig>();
            
            // Slots run from 1 to 12 inclusive. Unconfigured slots still carry Ledger as their
            // account type, so the lookups below must test IsConfigured before matching on type.
            for (int i = 1; i <= 12; i++)
            {
                defaultOptions.Add(new QuickOptionConfig
                {
                    ButtonNumber = i,
                    DisplayName = $"Quick Option {i}",
                    AccountType = AccountType.Ledger,
                    IsConfigured = false
                });
            }
            
            return defaultOptions;
        }

        /// <summary>
        /// Saves a single quick option configuration
        /// </summary>
        public static void SaveSingleQuickOption(int buttonNumber, string displayName, AccountType accountType)
        {
            // Reads the current file first, so the save writes back every other slot unchanged.
            var allOptions = LoadQuickOptions();
            // Find returns the first slot with this number. If the number appears twice, only that
            // first entry is updated.
            var existingOption = allOptions.Find(x => x.ButtonNumber == buttonNumber);
            
            if (existingOption != null)
            {
                existingOption.DisplayName = displayName;
                existingOption.AccountType = accountType;
                existingOption.IsConfigured = true;
            }
            else
            {
                // A number missing from the list is appended without any range check. For example,
                // button 13 on the default list becomes a thirteenth entry.
                allOptions.Add(new QuickOptionConfig
                {
                    ButtonNumber = buttonNumber,
                    DisplayName = displayName,
                    AccountType = accountType,
                    IsConfigured = true
                });
            }
            
            SaveQuickOptions(allOptions);
        }

        /// <summary>
        /// Gets a specific quick option by button number
        /// </summary>
        public static QuickOptionConfig GetQuickOption(int buttonNumber)
        {
            var options = LoadQuickOptions();
            var option = options.Find(x => x.ButtonNumber == buttonNumber);
            
            // An unknown number gets a fresh unconfigured placeholder that matches the defaults.
            // It is returned only and never saved.
            return option ?? new QuickOptionConfig 
            { 
                ButtonNumber = buttonNumber, 
                DisplayName = $"Quick Option {buttonNumber}", 
                AccountType = AccountType.Ledger,
                IsConfigured = false 
            };
        }

        /// <summary>
        /// Gets the next available empty slot number
        /// </summary>
        public static int? GetNextAvailableSlot()
        {
            try
            {
                var allOptions = LoadQuickOptions();
                // The search follows list order, which is ascending on the default list. If
                // buttons 1 to 3 are configured, it returns 4. After button 2 is cleared, it
                // returns 2.
                var emptySlot = allOptions.Find(x => !x.IsConfigured);
                return emptySlot?.ButtonNumber;
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "Error getting next available slot");
                return null;
            }
        }

        /// <summary>
        /// Checks if there's an available slot to add a new option
        /// </summary>
        public static bool HasAvailableSlot()
        {
            // A load error also returns null, so a failure counts as no slot being free.
            return GetNextAvailableSlot() != null;
        }

        /// <summary>
        /// Adds a new Quick Action to the next available slot
        /// </summary>
        public static bool AddToQuickActions(string displayName, AccountType accountType)
        {
            try
            {
                // Check for duplicate account type
                if (IsAccountTypeAlreadyAssigned(accountType, excludeButtonNumber: 0))
                {
                    // Get the button number for the existing assignment
                    var existingButtonNumber = GetButtonNumberForAccountType(accountType, excludeButtonNumber: 0);
                    
                    DialogService.ShowInfo("This Quick Action is already added to Options");

                    return false;
                }
                
                // If every slot is taken, the method returns false without showing a message.
                var nextSlot = GetNextAvailableSlot();
                if (nextSlot != null)
                {
                    // SaveSingleQuickOption loads the file again, so this path reads it several
                    // times before writing.
                    SaveSingleQuickOption(nextSlot.Value, displayName, accountType);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "Error adding to Quick Actions");
                return false;
            }
        }

        /// <summary>
        /// Clears (resets) a specific quick option
        /// </summary>
        public static void ClearQuickOption(int buttonNumber)
        {
            try
            {
                var allOptions = LoadQuickOptions();
                // A button that is not found leaves the list untouched, yet it is still saved
                // back.
                var option = allOptions.Find(x => x.ButtonNumber == buttonNumber);
                
                if (option != null)
                {
                    // Resets the slot to the same values CreateDefaultQuickOptions gives it,
                    // making it the next candidate for GetNextAvailableSlot.
                    option.DisplayName = $"Quick Option {buttonNumber}";
                    option.AccountType = AccountType.Ledger;
                    option.IsConfigured = false;
                }
                
                SaveQuickOptions(allOptions);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "Error clearing quick option");
            }
        }

        
        /// <summary>
        /// Checks if an account type is already assigned to any quick option button (excluding the specified button)
        /// </summary>
        public static bool IsAccountTypeAlreadyAssigned(AccountType accountType, int excludeButtonNumber = 0)
        {
            try
            {
                var allOptions = LoadQuickOptions();
                // Passing a button's own number lets that button keep its current type. For
                // example, reassigning button 3 to the type it already holds with exclude 3 does
                // not count as a duplicate.
                return allOptions.Exists(x => x.IsConfigured &&
                                            x.AccountType == accountType &&
                                            x.ButtonNumber != excludeButtonNumber);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error checking for duplicate account type", LogLevel.Warning);
                // The error is only logged as a warning, and false lets callers go on as though no
                // duplicate exists.
                return false; // Don't block on error
            }
        }

        /// <summary>
        /// Gets the button number that has the specified account type
        /// </summary>
        public static int? GetButtonNumberForAccountType(AccountType accountType, int excludeButtonNumber = 0)
        {
            try
            {
                var allOptions = LoadQuickOptions();
                var matchingOption = allOptions.Find(x => x.IsConfigured &&
                                                         x.AccountType == accountType &&
                                                         x.ButtonNumber != excludeButtonNumber);
                // Returns the first matching button in list order, or null when none matches.
                return matchingOption?.ButtonNumber;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error getting button number for account type", LogLevel.Warning);
                return null;
            }
        }

    }

    /// <summary>
    /// The data record stored in the JSON list, with ButtonNumber as the key every lookup in
    /// QuickOptionManager matches on.
    /// </summary>
    public class QuickOptionConfig
    {
        public int ButtonNumber { get; set; }
        public string DisplayName { get; set; }
        public AccountType AccountType { get; set; }
        public bool IsConfigured { get; set; }
    }
}
