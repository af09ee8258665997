namespace ExcelToTally
{
    /// <summary>
    /// Edition switches.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// True in the multi-company edition, where bank suspense clearing is a licensed feature.
        /// </summary>
        public static readonly bool isMultiCompany = true;
    }
}
