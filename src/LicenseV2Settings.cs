namespace ExcelToTally
{
    /// <summary>
    /// Edition switch for the signed (V2) licence service.
    /// </summary>
    public static class LicenseV2Settings
    {
        /// <summary>
        /// True when this build uses the V2 service: LicenseV2Client holds its address and
        /// LicenseV2Manager the key its tokens are verified with. When false, V2 keys are refused
        /// and only the older licence files are checked.
        /// </summary>
        public static readonly bool IsConfigured = true;
    }
}
