namespace ExcelToTally
{
    /// <summary>
    /// Undone follows a finished import the user reversed, unlike Failed where nothing went in.
    /// </summary>
    public enum ImportOutcome
    {
        Completed,  // everything went to Tally
        Partial,    // some rows import, others failed
        Failed,     // nothing imported (file error, Tally rejected, etc.)
        Undone,     // user undid this import
    }
}
