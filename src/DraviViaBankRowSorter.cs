/*
 * Flattens the rows of all cleaned tables into one list and wraps each row as a bank row with a
 * serial number. In Original order it keeps table order and uses the row's own srNo value.
 * Otherwise it reorders by the parsed date column and renumbers from 1. Next and Describe let a
 * caller cycle through the sort orders and label the current one. Rows whose date cannot be read
 * are kept, placed after every dated row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ExcelToTally
{

    public static class DraviViaBankRowSorter
    {
        /// <summary>
        /// Day-first patterns come before month-first ones, so an ambiguous 03/04/2024 is read as 3
        /// April, while 04/25/2024 fails every day-first pattern and then matches MM/dd/yyyy.
        /// </summary>
        private static readonly string[] DateFormats = new string[] { "dd/MM/yyyy", "dd-MM-yyyy", "dd.MM.yyyy", "MM/dd/yyyy", "MM-dd-yyyy", "yyyy-MM-dd", "yyyy/MM/dd", "d/M/yyyy", "d-M-yyyy", "dd/MM/yy", "dd-MM-yy", "d/M/yy", "dd MMM yyyy", "dd-MMM-yyyy", "dd MMM yy" };

		public static List<DraviViaBankRow> Sort(List<DraviViaCleanedTable> tables, BankDateSortOrder sortOrder)
		{
			List<DraviViaCleanedRow> allRows = CollectAllRows(tables);
			// Original skips date parsing entirely and does not renumber, so serials come straight
			// from each row's srNo.
			if (sortOrder == BankDateSortOrder.Original)
			{
				return WrapWithOriginalOrder(allRows);
			}

			// Both NewestFirst and any other non-Original value reach SortByDate, which sorts
			// descending unless the order is OldestFirst.
			return NumberAfterSort(SortByDate(allRows, sortOrder));
		}

		public static BankDateSortOrder Next(BankDateSortOrder sortOrder)
		{
			switch (sortOrder)
			{
				case BankDateSortOrder.Original:
					return BankDateSortOrder.OldestFirst;
				case BankDateSortOrder.OldestFirst:
					return BankDateSortOrder.NewestFirst;
				// The default branch covers NewestFirst and any undefined value, so the cycle
				// wraps back to Original.
				default:
					return BankDateSortOrder.Original;
			}
		}

		public static string Describe(BankDateSortOrder sortOrder)
		{
			switch (sortOrder)
			{
				case BankDateSortOrder.OldestFirst:
					return "Date: Oldest first";
				case BankDateSortOrder.NewestFirst:
					return "Date: Newest first";
				default:
					return "Sort by Date";
			}
		}

		private static List<DraviViaCleanedRow> CollectAllRows(List<DraviViaCleanedTable> tables)
		{
			if (tables == null)
			{
				return new List<DraviViaCleanedRow>();
			}
			// Tables whose Rows is null are skipped; rows come out in table order, then in row
			// order within each table.
			return tables.Where((DraviViaCleanedTable table) => table.Rows != null).SelectMany((DraviViaCleanedTable table) => table.Rows).ToList();
		}

		private static List<DraviViaBankRow> WrapWithOriginalOrder(List<DraviViaCleanedRow> rows)
		{
			return rows.Select((DraviViaCleanedRow row) => new DraviViaBankRow(row, row.ValueOf("srNo"))).ToList();
		}

		private static List<DraviViaCleanedRow> SortByDate(List<DraviViaCleanedRow> rows, BankDateSortOrder sortOrder)
		{
			// Each date is parsed once here, so the ordering below never re-parses.
			List<KeyValuePair<DraviViaCleanedRow, DateTime?>> datedRows = rows.Select((DraviViaCleanedRow row) => new KeyValuePair<DraviViaCleanedRow, DateTime?>(row, ParseRowDate(row))).ToList();
			IEnumerable<KeyValuePair<DraviViaCleanedRow, DateTime?>> withDate = datedRows.Where((KeyValuePair<DraviViaCleanedRow, DateTime?> entry) => entry.Value.HasValue);
			IEnumerable<KeyValuePair<DraviViaCleanedRow, DateTime?>> withoutDate = datedRows.Where((KeyValuePair<DraviViaCleanedRow, DateTime?> entry) => !entry.Value.HasValue);
			// LINQ ordering is stable, so rows sharing a date keep their collected order in either
			// direction.
			IEnumerable<KeyValuePair<DraviViaCleanedRow, DateTime?>> ordered = ((sortOrder != BankDateSortOrder.OldestFirst) ? withDate.OrderByDescending((KeyValuePair<DraviViaCleanedRow, DateTime?> entry) => entry.Value.Value) : withDate.OrderBy((KeyValuePair<DraviViaCleanedRow, DateTime?> entry) => entry.Value.Value));
			// Undated rows always come last, in collected order, whatever the direction.
			return ordered.Concat(withoutDate).Select((KeyValuePair<DraviViaCleanedRow, DateTime?> entry) => entry.Key).ToList();
		}

		private static List<DraviViaBankRow> NumberAfterSort(List<DraviViaCleanedRow> sortedRows)
		{
			List<DraviViaBankRow> numbered = new List<DraviViaBankRow>(sortedRows.Count);
			for (int index = 0; index < sortedRows.Count; index++)
			{
				// Serials are 1-based invariant strings, so the third sorted row gets "3".
				numbered.Add(new DraviViaBankRow(sortedRows[index], (index + 1).ToString(CultureInfo.InvariantCulture)));
			}
			return numbered;
		}

		private static DateTime? ParseRowDate(DraviViaCleanedRow row)
		{
			string raw = (row.ValueOf("date") ?? string.Empty).Trim();
			if (raw.Length == 0)
			{
				return null;
			}

			if (DateTime.TryParseExact(raw, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime exactParsed))
			{
				return exactParsed;
			}

			// This fallback accepts other forms the invariant culture understands, such as a value
			// carrying a time part.
			if (DateTime.TryParse(raw, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime fallbackParsed))
			{
				return fallbackParsed;
			}

			return null;
		}
	}
}
