/*
 * Holds a search's default columns, a string-keyed prefix map, the amount column's name, and
 * whether that column is numeric.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace ExcelToTally
{
    public class SearchColumns
    {
        public IReadOnlyList<string> DefaultColumns { get; set; }
        public IReadOnlyDictionary<string, string> Prefixes { get; set; }
        public string AmountColumn { get; set; }
        public bool IsAmountNumeric { get; set; }
    }
}
