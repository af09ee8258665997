namespace ExcelToTally
{
    //where the column names live in a sheet: the row range that is written down instead of
    //spreadsheet letters. FirstRow is 1-based, and 0 means the sheet has no header band.
    //a two-row band is a hierarchy - the top row names a group and the bottom row names the
    //column - so the range covers both rows.
    public class HeaderBand
    {
        //PROP
        public int FirstRow { get; set; }
        //PROP
        public int LastRow { get; set; }
        //PROP
        public bool HasNames { get { return FirstRow >= 1 && LastRow >= FirstRow; } }

        //CONS
        public HeaderBand()
        {
        }

        //F
        public static HeaderBand None()
        {
            // Both rows are 0, so HasNames is false and ApplyNames leaves the letter names alone.
            return new HeaderBand { FirstRow = 0, LastRow = 0 };
        }

        public static HeaderBand Of(int firstRow, int lastRow)
        {
            // A last row above the first is raised to match it, so Of(5, 3) gives the one-row band
            // 5 to 5 and never an inverted range.
            return new HeaderBand { FirstRow = firstRow, LastRow = System.Math.Max(firstRow, lastRow) };
        }
    }
}
