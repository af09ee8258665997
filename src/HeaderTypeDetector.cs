using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    public static class HeaderTypeDetector
    {
        /// <summary>
        /// Detect whether the file is column-per-field or column-per-GST-rate.
        /// Driven by column names only.
        /// </summary>
        public static HeaderType Detect(IEnumerable<string> columnNames)
        {
            // Only the grouping of column names counts here; no cell values are read.
            RateColumnLayout layout = RateColumnReader.Read(columnNames);
            int taxGroupCount = layout.Groups.Count(group => group.HasTaxColumn);
            // A single taxed group could be an ordinary tax column, so at least two taxed rates
            // are needed for the per-rate layout.
            return taxGroupCount >= 2 ? HeaderType.ColumnPerGstRate : HeaderType.ColumnPerField;
        }
    }
}
