/*
 * String codes compared against a license response's Code; ActivateV2 checks BoundElsewhere to
 * offer a transfer and sets it itself when the user declines.
 */
namespace ExcelToTally
{
    public static class LicenseV2Codes
    {
        public const string Ok = "Ok";
        public const string Invalid = "Invalid";
        public const string NotFound = "NotFound";
        public const string Suspended = "Suspended";
        public const string BoundElsewhere = "BoundElsewhere";
        public const string MachineMismatch = "MachineMismatch";
        public const string TransferLimitReached = "TransferLimitReached";
        public const string InvalidToken = "InvalidToken";
        public const string Network = "Network";
    }
}
