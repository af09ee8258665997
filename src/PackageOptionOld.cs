namespace ExcelToTally
{
    /// <summary>
    /// Values come from position: WithoutInventory is 0 and WithInventory is 1, so stored numbers
    /// break if members are inserted before them.
    /// </summary>
    public enum PackageOptionOld //Do not insert new enums at top it does modify serial Number
    {
        WithoutInventory, //Some feature is not included
        WithInventory     // All feature are included it will have value 1 similarly second would be 2 and so on
    }
}
