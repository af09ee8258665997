/*
 * Saves a statement table, and optionally a ledger table, as sheets of an Excel workbook through
 * the ACE OLE DB provider, treating each sheet as a SQL table. Any existing file is deleted first.
 * One connection then creates the Statement sheet and, only if the ledger table has rows, the
 * Ledgers sheet. Each sheet is created from the DataTable's columns and then filled row by row
 * with a single reused parameterised INSERT. The INTEGER, DOUBLE and LONGTEXT type mapping appears
 * in three methods that must agree.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.IO;
using System.Text;

namespace ExcelToTally
{

    public static class DraviViaBankWorkbookWriter
    {
        public static void Write(DataTable bankTable, string targetPath)
        {
            Write(bankTable, null, targetPath);
        }

		public static void Write(DataTable bankTable, DataTable ledgerTable, string targetPath)
		{
			if (bankTable == null)
			{
				throw new InvalidOperationException("There is no statement data to save.");
			}
			// Deleting first means the sheets are created in a fresh workbook rather than added to
			// an existing one.
			if (File.Exists(targetPath))
			{
				File.Delete(targetPath);
			}
			// HDR=YES makes the first row of each sheet hold the column names.
			string connStr = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=\"Excel 12.0 Xml;HDR=YES\"", targetPath);
			using (OleDbConnection connection = new OleDbConnection(connStr))
			{
				connection.Open();
				WriteSheet(connection, bankTable, "Statement");
				// A null or empty ledger table produces no Ledgers sheet at all.
				if (HasRows(ledgerTable))
				{
					WriteSheet(connection, ledgerTable, "Ledgers");
				}
			}
		}

		private static bool HasRows(DataTable table)
		{
			return table != null && table.Rows.Count > 0;
		}

		private static void WriteSheet(OleDbConnection connection, DataTable table, string sheetName)
		{
			CreateWorksheet(connection, table, sheetName);
			InsertRows(connection, table, sheetName);
		}

		private static void CreateWorksheet(OleDbConnection connection, DataTable table, string sheetName)
		{
			System.Collections.Generic.IEnumerable<string> columnDefinitions = table.Columns.Cast<DataColumn>().Select((DataColumn column) => "[" + column.ColumnName + "] " + MapColumnType(column));
			string createSql = string.Format("CREATE TABLE [{0}] ({1})", sheetName, string.Join(", ", columnDefinitions));
			using (OleDbCommand create = new OleDbCommand(createSql, connection))
			{
				create.ExecuteNonQuery();
			}
		}

		private static void InsertRows(OleDbConnection connection, DataTable table, string sheetName)
		{
			string insertSql = BuildInsertStatement(table, sheetName);
			using (OleDbCommand insert = new OleDbCommand(insertSql, connection))
			{
				foreach (DataColumn column in table.Columns)
				{
					// Parameters are added in column order because OLE DB binds ? placeholders by
					// position, not by name.
					insert.Parameters.Add(column.ColumnName, MapOleDbType(column));
				}
				foreach (DataRow dataRow in table.Rows)
				{
					for (int index = 0; index < table.Columns.Count; index++)
					{
						// Only the parameter values change per row; the command and its parameter
						// list are reused.
						insert.Parameters[index].Value = ConvertValue(table.Columns[index], dataRow[index]);
					}
					insert.ExecuteNonQuery();
				}
				return;
			}
		}

		/// <summary>
		/// MapColumnType, MapOleDbType and ConvertValue must stay in step, or the declared sheet
		/// type, the bound type and the value will disagree.
		/// </summary>
		private static string MapColumnType(DataColumn column)
		{
			if (column.DataType == typeof(int))
			{
				return "INTEGER";
			}
			if (column.DataType == typeof(double))
			{
				return "DOUBLE";
			}
			return "LONGTEXT";
		}

		private static OleDbType MapOleDbType(DataColumn column)
		{
			if (column.DataType == typeof(int))
			{
				return OleDbType.Integer;
			}
			if (column.DataType == typeof(double))
			{
				return OleDbType.Double;
			}
			return OleDbType.LongVarWChar;
		}

		private static object ConvertValue(DataColumn column, object raw)
		{
			if (column.DataType == typeof(int))
			{
				// DBNull in numeric columns is written as zero.
				return (raw == DBNull.Value) ? 0 : Convert.ToInt32(raw);
			}
			if (column.DataType == typeof(double))
			{
				return (raw == DBNull.Value) ? 0.0 : Convert.ToDouble(raw);
			}
			// Text values go through Convert.ToString, with a null result replaced by an empty
			// string.
			return Convert.ToString(raw) ?? string.Empty;
		}

		private static string BuildInsertStatement(DataTable table, string sheetName)
		{
			StringBuilder columnList = new StringBuilder();
			StringBuilder placeholders = new StringBuilder();
			foreach (DataColumn column in table.Columns)
			{
				if (columnList.Length > 0)
				{
					columnList.Append(", ");
					placeholders.Append(", ");
				}
				// Brackets let labels containing spaces, such as "Party Name", act as column
				// names.
				columnList.Append("[").Append(column.ColumnName).Append("]");
				placeholders.Append("?");
			}
			return string.Format("INSERT INTO [{0}] ({1}) VALUES ({2})", sheetName, columnList, placeholders);
		}
	}
}
