namespace ExcelToTally
{
    /// <summary>
    /// Describes a single search grammar token shown in the help bubble.
    /// </summary>
    public sealed class SearchTip
    {
        /// <summary>
        /// Holds one help-bubble entry. All three strings are set once here and cannot be changed
        /// afterwards.
        /// </summary>
        public SearchTip(string token, string description, string example)
        {
            Token = token;
            Description = description;
            Example = example;
        }

        public string Token { get; private set; }
        public string Description { get; private set; }
        public string Example { get; private set; }
    }
}
