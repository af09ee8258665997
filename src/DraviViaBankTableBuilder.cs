/*
 * Converts bank rows into a DataTable with one string column per entry of DraviViaBankColumns.All,
 * in that order, followed by Party Name and Voucher Type.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ExcelToTally
{

    public static class DraviViaBankTableBuilder
    {
        public const string PartyNameColumn = "Party Name";
        public const string VoucherTypeColumn = "Voucher Type";

		public static DataTable Build(List<DraviViaBankRow> bankRows)
		{
			DataTable table = CreateSchema();
			// A null list still yields the full schema, so callers always receive the columns.
			if (bankRows == null)
			{
				return table;
			}
			foreach (DraviViaBankRow bankRow in bankRows)
			{
				table.Rows.Add(BuildRow(bankRow, table));
			}
			return table;
		}

		private static DataTable CreateSchema()
		{
			DataTable table = new DataTable();
			foreach (DraviViaCleanedColumn column in DraviViaBankColumns.All)
			{
				table.Columns.Add(column.Label);
			}
			// These two columns are appended after the bank columns, so their labels must not
			// match any label in DraviViaBankColumns.All.
			table.Columns.Add(PartyNameColumn);
			table.Columns.Add(VoucherTypeColumn);
			return table;
		}

		private static DataRow BuildRow(DraviViaBankRow bankRow, DataTable table)
		{
			DataRow dataRow = table.NewRow();
			foreach (DraviViaCleanedColumn column in DraviViaBankColumns.All)
			{
				// Each cell is looked up by the column's Key but stored under its Label.
				dataRow[column.Label] = bankRow.ValueOf(column.Key);
			}
			// A null ledger name or voucher type is written as an empty string.
			dataRow[PartyNameColumn] = bankRow.Row.ExtractedLedgerName ?? string.Empty;
			dataRow[VoucherTypeColumn] = bankRow.Row.VoucherType ?? string.Empty;
			return dataRow;
		}
	}
}
