namespace ExcelToTally
{
    /// <summary>
    /// The pages of the Excel import screen, numbered as the screen counts its steps.
    /// </summary>
    public enum PageNumber
    {
        /// <summary>What is being imported, and the file.</summary>
        FileSelection = 1,

        /// <summary>The sheet, its rows, and how the data is posted.</summary>
        BasicSettings = 2,

        /// <summary>Excel columns matched to the details Tally needs.</summary>
        ManualMapping = 3
    }
}
