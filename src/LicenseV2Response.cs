namespace ExcelToTally
{
    /// <summary>
    /// The licence service's answer to an activate, transfer, adopt, refresh, usage or
    /// purchase-link call (LicenseV2Client). A call that fails to reach the service is answered
    /// locally with Code "Network".
    /// </summary>
    public class LicenseV2Response
    {
        /// <summary>
        /// One of LicenseV2Codes.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Text for the user when the call did not succeed.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// The signed licence token; it is trusted only after LicenseTokenReader verifies it.
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// The checkout link a purchase-link call returns.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// PC transfers used and allowed this year, sent with BoundElsewhere.
        /// </summary>
        public int TransfersUsed { get; set; }
        public int TransfersAllowed { get; set; }

        /// <summary>
        /// True only when the service answered Ok.
        /// </summary>
        public bool IsOk
        {
            get { return Code == LicenseV2Codes.Ok; }
        }
    }
}
