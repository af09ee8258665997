using System;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// A DataGridView that can size itself to whole rows.
    /// </summary>
    public class Grid : DataGridView
    {
        /// <summary>
        /// The height that shows the column headers and exactly <paramref name="rows"/> rows.
        /// </summary>
        public int HeightForRows(int rows)
        {
            return Chrome() + Math.Max(0, rows) * RowTemplate.Height;
        }

        /// <summary>
        /// How many whole rows fit below the headers in <paramref name="height"/> pixels.
        /// </summary>
        public int RowsThatFit(int height)
        {
            return Math.Max(0, (height - Chrome()) / RowTemplate.Height);
        }

        /// <summary>
        /// The largest height not above <paramref name="height"/> that cuts no row in half.
        /// </summary>
        public int HeightForWholeRows(int height)
        {
            return HeightForRows(RowsThatFit(height));
        }

        private int Chrome()
        {
            int border = BorderStyle == BorderStyle.None ? 0 : 2;
            return border + (ColumnHeadersVisible ? ColumnHeadersHeight : 0);
        }
    }
}
