/*
 * Turns a ledger summary into a typed DataTable, one row per group, holding party name, debit and
 * credit counts, debit and credit totals and transaction count. Build returns the schema even when
 * the summary is null or has no groups, leaving it empty. The int and double column types decide
 * how the workbook writer declares and converts each column, while the other column holds strings.
 */
using System.Data;

namespace ExcelToTally
{
    public static class DraviViaLedgerTableBuilder
    {
        public const string SheetName = "Ledgers";
        public const string PartyNameColumn = "Party Name";
        public const string DebitCountColumn = "Debit Count";
        public const string CreditCountColumn = "Credit Count";
        public const string TotalDebitColumn = "Total Debit";
        public const string TotalCreditColumn = "Total Credit";
        public const string TotalTransactionsColumn = "Total Transactions";

										public static DataTable Build(DraviViaLedgerSummary summary)
		{
			DataTable table = CreateSchema();
			if (summary == null || !summary.HasGroups)
			{
				return table;
			}
			foreach (DraviViaLedgerGroup group in summary.Groups)
			{
				AppendGroup(group, table);
			}
			return table;
		}

		private static DataTable CreateSchema()
		{
			// The table name is the same text as the sheet name the workbook writer uses for
			// ledgers.
			return new DataTable(SheetName)
			{
				Columns = {
					{ PartyNameColumn, typeof(string) },
					{ DebitCountColumn, typeof(int) },
					{ CreditCountColumn, typeof(int) },
					{ TotalDebitColumn, typeof(double) },
					{ TotalCreditColumn, typeof(double) },
					{ TotalTransactionsColumn, typeof(int) }
				}
			};
		}

		private static void AppendGroup(DraviViaLedgerGroup group, DataTable table)
		{
			DataRow row = table.NewRow();
			// A null group name becomes an empty string so the text column never holds DBNull.
			row[PartyNameColumn] = group.Name ?? string.Empty;
			row[DebitCountColumn] = group.DebitCount;
			row[CreditCountColumn] = group.CreditCount;
			// Totals are stored as double, matching the DOUBLE sheet type the writer derives from
			// the column type.
			row[TotalDebitColumn] = group.TotalDebitAmount;
			row[TotalCreditColumn] = group.TotalCreditAmount;
			row[TotalTransactionsColumn] = group.TotalTransactions;
			table.Rows.Add(row);
		}
	}
}
