namespace ExcelToTally
{
    /// <summary>
    /// The text that goes with a request to save an import setup.
    /// </summary>
    public class SaveSetupRequest
    {
        public string Heading { get; set; }
        public string Hint { get; set; }
        public string SaveText { get; set; }
        public string SecondaryText { get; set; }

        /// <summary>
        /// The name the setup is offered under to start with.
        /// </summary>
        public string SuggestedName { get; set; }

        /// <summary>
        /// The name the setup is already saved under, when there is one.
        /// </summary>
        public string CurrentName { get; set; }
    }
}
