using System.Collections.Generic;

namespace ExcelToTally
{
    //names of the worksheets in an Excel workbook, with the one that is active marked,
    //so a multi-sheet workbook can be imported from the one the user chose
    public class SheetList
    {
        //PROP
        public List<string> Names { get; private set; }
        //PROP
        public int ActiveIndex { get; private set; }

        //CONS
        public SheetList(List<string> names, int activeIndex)
        {
            // A null list is treated as a workbook with no sheets.
            Names = names ?? new List<string>();
            // An index outside the list falls back to the first sheet, which is 0 even when the
            // list is empty.
            ActiveIndex = activeIndex >= 0 && activeIndex < Names.Count ? activeIndex : 0;
        }
    }
}
