using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;

namespace ExcelToTally
{
    //finds the header band of a sheet: the run of title rows that is actually a set of column
    //names. A band of more than one row is a hierarchy, so e.g. "MSME" can sit over
    //"ENTERPRISE NAME", "REG NO" and "REGISTRATION DATE".
    public static class HeaderFinder
    {
        //F
        public static HeaderBand Find(DataTable table, int lastDataRow)
        {
            int headerRow = FindHeaderRow(table, lastDataRow);
            // No row read as a header, so the band is empty and the caller keeps the letter names.
            if (headerRow == 0) { return HeaderBand.None(); }
            return HeaderBand.Of(headerRow, ExtendDownwards(table, headerRow, lastDataRow));
        }

        //replaces each column's letter name with the joined text of the band's rows, in
        //place, so the rest of the engine only ever sees real header names
        public static void ApplyNames(DataTable table, HeaderBand band)
        {
            // Without a band, or with a band that starts past the last row, nothing is renamed and
            // the letter names stay.
            if (table == null || band == null || !band.HasNames || band.FirstRow > table.Rows.Count) { return; }

            List<string> namesNow = JoinedNames(table, band);

            //stage the finished names through placeholders first, or giving column D a name
            //that column E still holds would clash
            for (int columnNo = 0; columnNo < table.Columns.Count; columnNo++)
            {
                // The placeholders are distinct by index, so no rename in this pass can collide
                // with another column's current name.
                table.Columns[columnNo].ColumnName = "__column" + columnNo;
            }
            for (int columnNo = 0; columnNo < table.Columns.Count; columnNo++)
            {
                // MakeUnique has already settled the names, so this pass cannot hit a duplicate.
                table.Columns[columnNo].ColumnName = namesNow[columnNo];
            }
        }

        private static List<string> JoinedNames(DataTable table, HeaderBand band)
        {
            List<string> namesNow = new List<string>();

            for (int columnNo = 0; columnNo < table.Columns.Count; columnNo++)
            {
                namesNow.Add(ColumnNameFromBand(table, band, columnNo));
            }

            return MakeUnique(table, band, namesNow);
        }

        //every column takes the lowest text the band holds above it, or its letter when the
        //band is blank there
        private static string ColumnNameFromBand(DataTable table, HeaderBand band, int columnNo)
        {
            // The search starts at the lowest band row, clipped to the table, so the most specific
            // heading wins over its group heading above.
            for (int rowNo = Math.Min(band.LastRow, table.Rows.Count); rowNo >= band.FirstRow; rowNo--)
            {
                string name = CellText(table, rowNo, columnNo);
                if (name.Length > 0) { return name; }
            }
            // A column blank all the way down the band keeps its spreadsheet letter.
            return ExcelFileManager.GetExcelColumnName(columnNo);
        }

        //column names have to stay unique, so a repeated name is qualified by the band, and
        //where that still repeats the column letter is added instead of a duplicate name
        private static List<string> MakeUnique(DataTable table, HeaderBand band, List<string> namesNow)
        {
            List<string> uniqueNow = new List<string>();

            for (int columnNo = 0; columnNo < namesNow.Count; columnNo++)
            {
                string candidate = namesNow[columnNo];

                // The check ignores case, because a DataTable also treats names that differ only
                // in case as the same column.
                if (!NameAlreadyUsed(uniqueNow, candidate)) { uniqueNow.Add(candidate); }
                else
                {
                    string qualified = AsQualified(table, band, candidate, columnNo);
                    // If the qualified name is taken too, the column letter is appended, so two
                    // "AMOUNT" columns under one group become e.g. "AMOUNT (F)".
                    uniqueNow.Add(NameAlreadyUsed(uniqueNow, qualified)
                        ? candidate + " (" + ExcelFileManager.GetExcelColumnName(columnNo) + ")"
                        : qualified);
                }
            }

            return uniqueNow;
        }

        private static bool NameAlreadyUsed(List<string> taken, string name)
        {
            return taken.Any(t => string.Equals(t, name, StringComparison.OrdinalIgnoreCase));
        }

        //for a one-row header the name stays as it is; for a hierarchy another name found for
        //the column is put in front of it
        private static string AsQualified(DataTable table, HeaderBand band, string name, int columnNo)
        {
            // A one-row band has nothing above to qualify with, so the name comes back unchanged
            // and MakeUnique falls back to the letter.
            if (band.FirstRow == band.LastRow) { return name; }

            string above = NameBelow(table, band, name, columnNo);
            return above.Length == 0 ? name : above + " - " + name;
        }

        //the first distinct text under this column, within the band
        private static string NameBelow(DataTable table, HeaderBand band, string taken, int columnNo)
        {
            for (int rowNo = band.FirstRow; rowNo <= Math.Min(band.LastRow, table.Rows.Count); rowNo++)
            {
                string other = CellText(table, rowNo, columnNo);
                // The name being qualified is skipped, so the first other text in the band becomes
                // the prefix, e.g. "MSME - REG NO".
                if (other.Length > 0 && !string.Equals(other, taken, StringComparison.OrdinalIgnoreCase)) { return other; }
            }
            //otherwise the group heading to the left of the column
            return NameDirectlyBelow(table, band, columnNo);
        }

        //the nearest group heading to the left of this column, taken along the first band row
        private static string NameDirectlyBelow(DataTable table, HeaderBand band, int columnNo)
        {
            for (int probe = columnNo - 1; probe >= 0; probe--)
            {
                // Only the first band row is searched, because that is where merged group headings
                // keep their text, in the leftmost cell of the span.
                string other = CellText(table, band.FirstRow, probe);
                if (other.Length > 0) { return other; }
            }
            return string.Empty;
        }

        //the row that reads as column names. Of the rows that read as a header, the first one
        //is taken, and a later one replaces it only when it is clearly wider, so a report
        //title above the table gives way to the real header.
        private static int FindHeaderRow(DataTable table, int lastDataRow)
        {
            //20 is already generous: a header this deep is never the thing that spoiled
            //detection in the first place
            int searchLimit = Math.Min(20, lastDataRow);
            int bestRow = 0;
            int bestWidth = 0;

            // Row searchLimit itself is never examined, and the band can never reach the last data
            // row.
            for (int rowNo = 1; rowNo < searchLimit; rowNo++)
            {
                if (!RowReadsAsHeader(table, rowNo, lastDataRow)) { continue; }

                int filledCells = FilledCellCount(table, rowNo);
                // The first header row is always taken, and a later one replaces it only under the
                // width rule, e.g. a title filling 3 cells gives way to a row filling 6.
                if (bestRow == 0 || AsWideAsBefore(bestWidth, filledCells))
                {
                    bestRow = rowNo;
                    bestWidth = filledCells;
                }
            }

            return bestRow;
        }

        //a later row has to fill at least twice as many cells to win: a narrow report title
        //above a full-width header must not stop the header itself
        private static bool AsWideAsBefore(int bestWidth, int wideness)
        {
            // For example, a best width of 4 is beaten by 8 filled cells but not by 7.
            return bestWidth * 2 <= wideness;
        }

        //how many cells of the row hold text
        private static int FilledCellCount(DataTable table, int rowNo)
        {
            return Enumerable.Range(0, table.Columns.Count).Count(c => CellText(table, rowNo, c).Length > 0);
        }

        private static bool RowReadsAsHeader(DataTable table, int rowNo, int lastDataRow)
        {
            List<TitleCell> marked = MarkedCells(table, rowNo);
            // A single filled cell is a title or a note, never a set of column names.
            if (marked.Count < 2) { return false; }

            //a header names columns, so a figure or a date among its cells means a data row
            List<TitleCell> namedCells = marked.Where(cell => IsColumnName(cell.Text)).ToList();
            // Every filled cell has to be a name: a single figure or date among them rejects the
            // row.
            if (namedCells.Count < 2 || namedCells.Count < marked.Count) { return false; }

            //at least two different names: one title repeated across cells is not a header
            if (namedCells.Select(cell => cell.Text).Distinct(StringComparer.OrdinalIgnoreCase).Count() < 2)
            {
                return false;
            }

            // A row with no different text below it within reach, such as a trailing footer, is
            // not a header.
            return namedCells.Any(cell => SomethingDifferentBelow(table, cell.ColumnIndex, cell.Text, rowNo, lastDataRow));
        }

        //a header cell has to have other text under it within the next ten rows
        private static bool SomethingDifferentBelow(DataTable table, int columnIndex, string text, int rowNo, int lastDataRow)
        {
            // The look-ahead is capped at ten rows and at the last data row.
            for (int probe = rowNo + 1; probe <= Math.Min(lastDataRow, rowNo + 10); probe++)
            {
                string below = CellText(table, probe, columnIndex);
                if (below.Length > 0 && !string.Equals(below, text, StringComparison.OrdinalIgnoreCase)) { return true; }
            }
            return false;
        }

        private static bool IsColumnName(string text)
        {
            double numberNow;
            DateTime dateNow;
            //a figure or a date filling a header row is a data row that happens to be short
            return !double.TryParse(text, out numberNow) && !DateTime.TryParse(text, out dateNow);
        }

        private static string CellText(DataTable table, int rowNo, int columnNo)
        {
            // Rows are 1-based here, and out-of-range rows read as blank, so callers may probe
            // past either end of the table.
            if (rowNo < 1 || rowNo > table.Rows.Count) { return string.Empty; }
            return Convert.ToString(table.Rows[rowNo - 1][columnNo]).Trim();
        }

        private struct TitleCell
        {
            public int ColumnIndex;
            public string Text;
            public TitleCell(int i, string t) { ColumnIndex = i; Text = t; }
        }

        //the band grows by up to two more rows while each still reads as a header and splits
        //the group headings of the row above it
        private static int ExtendDownwards(DataTable table, int firstRow, int lastDataRow)
        {
            int currentMeaningful = firstRow;
            // A band is at most three rows and never reaches past the last data row.
            int probeLimit = Math.Min(firstRow + 2, lastDataRow);

            for (int rowNo = firstRow + 1; rowNo <= probeLimit; rowNo++)
            {
                if (!RowReadsAsHeader(table, rowNo, lastDataRow)) { break; }
                // Extension stops at the first row that fails, so a band never skips a row.
                if (!RowSubdividesGroups(table, rowNo, currentMeaningful)) { break; }
                currentMeaningful = rowNo;
            }

            return currentMeaningful;
        }

        //every filled cell of the row sits under a group heading of the row above, and at
        //least one group is filled all the way across
        private static bool RowSubdividesGroups(DataTable table, int rowNo, int groupRow)
        {
            List<HeaderSpan> bands = CoveringBands(table, groupRow);
            // A group row with no spanning headings has nothing to split, so the row below is not
            // part of the band.
            if (!bands.Any()) { return false; }

            for (int columnNo = 0; columnNo < table.Columns.Count; columnNo++)
            {
                int column = columnNo;
                // A filled cell outside every group means the row is a header of its own and not a
                // subdivision.
                if (CellText(table, rowNo, column).Length > 0 && !bands.Any(b => b.Covers(column))) { return false; }
            }

            // At least one group must be split completely, so a few scattered cells under a group
            // do not count as sub-headings.
            return bands.Any(b => BandFilled(table, rowNo, b));
        }

        //every non-blank cell of the row, together with its text
        private static List<TitleCell> MarkedCells(DataTable table, int rowNo)
        {
            return Enumerable.Range(0, table.Columns.Count)
                .Select(c => new TitleCell(c, CellText(table, rowNo, c)))
                .Where(cell => cell.Text.Length > 0)
                .ToList();
        }

        //the groups this row's cells head: a filled cell followed by blank cells spans them
        private static List<HeaderSpan> CoveringBands(DataTable table, int rowNo)
        {
            List<HeaderSpan> bands = new List<HeaderSpan>();

            for (int columnNo = 0; columnNo < table.Columns.Count; columnNo++)
            {
                if (CellText(table, rowNo, columnNo).Length == 0) { continue; }
                int last = columnNo;
                // A span runs from a filled cell to just before the next filled cell or the
                // table's last column.
                while (last + 1 < table.Columns.Count && CellText(table, rowNo, last + 1).Length == 0) { last++; }
                // A filled cell with a filled neighbour heads only itself and is not a group.
                if (last > columnNo) { bands.Add(new HeaderSpan(columnNo, last)); }
            }

            return bands;
        }

        private static bool BandFilled(DataTable table, int rowNo, HeaderSpan columns)
        {
            for (int columnNo = columns.First; columnNo <= columns.Last; columnNo++)
            {
                if (CellText(table, rowNo, columnNo).Length == 0) { return false; }
            }
            return true;
        }

        private struct HeaderSpan
        {
            public int First;
            public int Last;
            public HeaderSpan(int f, int l) { First = f; Last = l; }
            public bool Covers(int c) { return c >= First && c <= Last; }
        }
    }
}
