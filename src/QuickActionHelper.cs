/*
 * Adds an account type to the user's quick actions from a dialog and reports the outcome in
 * message boxes. It refuses first when no slot is free. On a successful add, it marks the dialog
 * through an optional QuickActionAdded property and then closes it. A failed add shows nothing and
 * leaves the dialog open, and any exception is logged and shown as a generic error.
 */
using System;
using System.Windows.Forms;

namespace ExcelToTally
{
    public static class QuickActionHelper
    {
        public static void HandleAddToQuickActions(string displayName, AccountType accountType, Form parentForm)
        {
            try
            {
                // Check if there's an available slot first
                if (!QuickOptionManager.HasAvailableSlot())
                {
                    MessageBox.Show(
                        "All quick action slots are full. Please remove an existing quick action first.",
                        "No Available Slots",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                // Add to quick actions
                if (QuickOptionManager.AddToQuickActions(displayName, accountType))
                {
                    // Set the QuickActionAdded property to true if it exists
                    var quickActionAddedProperty = parentForm?.GetType().GetProperty("QuickActionAdded");
                    // The property is found by reflection on the form's runtime type, so any form
                    // with a public, writable QuickActionAdded property is marked. It is set
                    // before Close, so code that reads it after the form closes sees true. A
                    // property that is not a bool makes SetValue throw, and the catch below
                    // reports that error.
                    if (quickActionAddedProperty != null && quickActionAddedProperty.CanWrite)
                    {
                        quickActionAddedProperty.SetValue(parentForm, true);
                    }

                    // Show success message
                    MessageBox.Show(
                        $"'{displayName}' has been added to your quick actions!",
                        "Added to Quick Actions",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);

                    // Close the parent form
                    parentForm?.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, $"Failed to add quick action: {displayName}");
                MessageBox.Show(
                    "An unexpected error occurred while adding the quick action.",
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
    }
}
