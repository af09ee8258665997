namespace ExcelToTally
{
    /// <summary>
    /// Maps dynamic tutorial topics based on form type and selected account type
    /// </summary>
    public static class TutorialTopicMapper
    {
        /// <summary>
        /// Gets dynamic tutorial topic based on form name and optional account type
        /// </summary>
        /// <param name="formName">The name of the form requesting help</param>
        /// <param name="selectedAccountType">Optional account type for dynamic subtabs</param>
        /// <returns>An empty string</returns>
        public static string GetDynamicTutorialTopic(string formName, AccountType? selectedAccountType = null)
        {
            // Both arguments are ignored; every caller receives an empty string, never null.
            return string.Empty;
        }
    }

}
