namespace ExcelToTally
{
    /// <summary>
    /// The result of asking the V2 licence system whether to handle a user's licence.
    ///
    ///   NotHandled  - V2 does not handle this licence, so the local licence check runs.
    ///   Valid       - V2 accepted this user.
    ///   Invalid     - V2 is refusing this licence, with a reason.
    /// </summary>
    public class LicenseV2Outcome
    {
        public bool IsHandled { get; private set; }
        public bool IsValid { get; private set; }
        public string Message { get; private set; }

        public static LicenseV2Outcome NotHandled()
        {
            // Both flags are left false, which means the local licence check should run instead.
            return new LicenseV2Outcome();
        }

        public static LicenseV2Outcome Valid()
        {
            return new LicenseV2Outcome { IsHandled = true, IsValid = true };
        }

        public static LicenseV2Outcome Invalid(string message)
        {
            // IsHandled is true here, so the local check is skipped and the licence is refused.
            return new LicenseV2Outcome { IsHandled = true, IsValid = false, Message = message };
        }
    }
}
