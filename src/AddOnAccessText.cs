/*
 * Builds the heading and detail sentence shown for an add-on's access state from an AddOnAccess
 * value and the add-on's name, returning plain strings. Heading tells apart only Demo from every
 * other state, while Detail switches on the state and, for Demo, Limited and UsedUp, picks a
 * second wording when IsSharedWithSmartExcel is set.
 */
namespace ExcelToTally
{
    /// <summary>
    /// Turns an AddOnAccessState into words, so the wording can be read and
    /// changed in one place and nothing here needs a form to run.
    /// </summary>
    public static class AddOnAccessText
    {
        /// <summary>The heading line for a state.</summary>
        public static string Heading(AddOnAccess access, string addOnName)
        {
            // Only Demo gets its own heading; Limited, UsedUp, NotIncluded and any other state all
            // share the limited-access wording below.
            if (access.State == AddOnAccessState.Demo)
            {
                return "You are using the demo of " + addOnName;
            }

            return "You have limited access to " + addOnName;
        }

        /// <summary>
        /// The sentence that explains the state and what the user can do next.
        /// </summary>
        public static string Detail(AddOnAccess access, string addOnName)
        {
            // Both counts are formatted before the switch even though only Limited and UsedUp use
            // them; for example SheetLimit 20 and SheetsLeft 7 make Limited read "7 of 20 sheets
            // left".
            string allowed = access.SheetLimit.ToString();
            string left = access.SheetsLeft.ToString();

            switch (access.State)
            {
                case AddOnAccessState.Demo:
                    if (access.IsSharedWithSmartExcel)
                    {
                        return "You can try it, but posting to Tally is off in demo mode. "
                            + "Buy the full version to post your entries.";
                    }

                    // The record count in this sentence is a fixed literal and is not read from
                    // access.
                    return "In demo mode each import is limited to " + "50"
                        + " records and narrations are marked as demo. Buy the full version to import in full.";

                case AddOnAccessState.Limited:
                    string counted = left + " of " + allowed + " sheets left";
                    if (access.IsSharedWithSmartExcel)
                    {
                        return addOnName + " comes with your limited Smart Excel Import package ("
                            + counted + "). Buy the full version for unlimited use.";
                    }

                    return counted + ". Buy the full version for unlimited use.";

                case AddOnAccessState.UsedUp:
                    if (access.IsSharedWithSmartExcel)
                    {
                        return addOnName + " comes with your Smart Excel Import package, and all "
                            + allowed + " sheets are used. Buy the full version to continue.";
                    }

                    return "All " + allowed + " sheets are used. Buy the full version to continue.";

                case AddOnAccessState.NotIncluded:
                    return addOnName + " is not part of your current license. Buy it to use it.";

                // Any state not listed above falls through to the full-version sentence, so a new
                // enum value would show as full access until it gets its own case.
                default:
                    return "Full version: " + addOnName + " is active on your license.";
            }
        }
    }
}
