using System;
using System.Collections.Generic;

namespace ExcelToTally
{
    /// <summary>
    /// Sheet names as the Excel reader lists them, made fit to show.
    /// </summary>
    public static class SheetFinder
    {
        /// <summary>
        /// The sheet name without the quotes and the trailing "$" the reader adds:
        /// "'Sales 2024$'" gives "Sales 2024" and "Sheet1$" gives "Sheet1". A quote doubled
        /// inside a quoted name becomes one.
        /// </summary>
        public static string CleanSheetName(string tableName)
        {
            string name = tableName ?? string.Empty;
            if (name.Length > 1 && name.StartsWith("'") && name.EndsWith("'"))
                name = name.Substring(1, name.Length - 2).Replace("''", "'");
            return name.EndsWith("$") ? name.Substring(0, name.Length - 1) : name;
        }

        /// <summary>
        /// The sheets of a workbook, with the one Excel shows (when known) as the active one;
        /// otherwise the first sheet is active.
        /// </summary>
        public static SheetList Read(string path, string openSheet)
        {
            List<string> names = ExcelFileManager.GetExcelSheets(path);
            return new SheetList(names, names.FindIndex(name => string.Equals(name, openSheet, StringComparison.OrdinalIgnoreCase)));
        }
    }
}
