namespace ExcelToTally
{
    /// <summary>
    /// Result of processing a Tally response with automatic error handling
    /// </summary>
    public class TallyResponseResult
    {
        /// <summary>
        /// Whether the operation was successful
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// The final response from Tally (could be the original or a retry result)
        /// </summary>
        public string FinalResponse { get; set; }

        /// <summary>
        /// Error message if the operation failed
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
