using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Common constants and utilities shared across GSTR components
    /// </summary>
    public class GstrCommon
    {
        /// <summary>
        /// Match result identifier: Transaction exists in both GSTR2B and Tally
        /// </summary>
        public const string REMARK_MATCH = "Match";

        /// <summary>
        /// Match result identifier: Transaction found in Tally but missing in GSTR2B
        /// </summary>
        public const string REMARK_NOT_IN_GSTR2B = "Not found in GSTR2B";

        /// <summary>
        /// Match result identifier: Transaction found in GSTR2B but missing in Tally
        /// </summary>
        public const string REMARK_NOT_IN_DAYBOOK = "Not found in DayBook";

        /// <summary>
        /// Match result identifier: Transaction exists in both but with different amounts in DayBook
        /// </summary>
        public const string REMARK_MISMATCH_DAYBOOK = "Mismatch - Values don't match with DayBook";

        /// <summary>
        /// Match result identifier: Transaction exists in both but with different amounts in GSTR2B
        /// </summary>
        public const string REMARK_MISMATCH_GSTR2B = "Mismatch - Values don't match with GSTR2B";
        
        /// <summary>
        /// Standard column names for GSTR-2B data
        /// </summary>
        public static readonly Dictionary<string, string> GSTR2BColumns = new Dictionary<string, string>
        {
            { "GST", "GSTIN of supplier" },
            { "Invoice", "Invoice number" },
            { "Value", "Invoice Value(₹)" },
            { "CGST", "Central Tax(₹)" },
            { "SGST", "State/UT Tax(₹)" },
            { "IGST", "Integrated Tax(₹)" },
            { "Party", "Trade/Legal Name" },
            { "Date", "Invoice Date" },
            { "Taxable", "Taxable Value (₹)" },
            { "CESS", "Cess(₹)" }
        };
        
        /// <summary>
        /// Converts Excel column letter to index (0-based)
        /// </summary>
        public static int ColumnLetterToIndex(string columnLetter)
        {
            // A null or blank input returns -1 as a sentinel. Characters other than letters are
            // not rejected.
            if (string.IsNullOrWhiteSpace(columnLetter))
                return -1;
                
            columnLetter = columnLetter.ToUpper().Trim();
            int sum = 0;
            
            foreach (char c in columnLetter)
            {
                // This treats the letters as a base-26 number with A=1. For example, "AB" gives
                // 1×26+2=28, and the method returns 27.
                sum = sum * 26 + (c - 'A' + 1);
            }
            
            return sum - 1; // Convert to 0-based
        }

        /// <summary>
        /// Normalizes column names (trim whitespace, reduce internal spaces to single space)
        /// </summary>
        public static string NormalizeColumnName(string name)
        {
            // Null or whitespace-only names normalize to an empty string.
            if (string.IsNullOrWhiteSpace(name))
                return string.Empty;
                
            // Trim and replace multiple spaces with a single space
            return string.Join(" ", name.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }
        
        /// <summary>
        /// Returns the actual ColumnName in the table that matches the normalized version of columnName
        /// If no match is found, returns the original columnName
        /// </summary>
        public static string ResolveColumn(DataTable table, string columnName)
        {
            // Only the first column whose normalized name matches is used. If none matches, the
            // name is returned unchanged and the caller's Contains check then fails.
            string normalized = NormalizeColumnName(columnName);
            foreach (DataColumn col in table.Columns)
            {
                if (NormalizeColumnName(col.ColumnName) == normalized)
                    return col.ColumnName;
            }
            return columnName;
        }
        
        /// <summary>
        /// Format excel file
        /// </summary>
        public static DataTable Format(DataTable dataTable)
        {
            // If the table already has recognizable headers, return as is.
            if (HasRecognizableHeaders(dataTable))
            {
                return dataTable;
            }

            // Find the correct header row by looking for a known column name.
            int headerRowIndex = 0;
            bool headerInColumns = NormalizeColumnName(dataTable.Columns[0].ColumnName) == "GSTIN of supplier";
            // If no row holds the GSTIN header, headerRowIndex ends up equal to the row count,
            // every row is removed, and Rows[0] below throws.
            if (!headerInColumns)
            {
                foreach (DataRow row in dataTable.Rows)
                {
                    if (NormalizeColumnName(row[0].ToString()) == "GSTIN of supplier")
                    {
                        break;
                    }
                    headerRowIndex++;
                }
            }

            // Remove rows above the header.
            for (int i = 0; i < headerRowIndex; i++)
            {
                dataTable.Rows.RemoveAt(0);
            }

            // Promote the first row to be the header, unless the columns already carry it; a
            // sub-header row under them is still promoted below.
            for (int i = 0; !headerInColumns && i < dataTable.Columns.Count; i++)
            {
                string headerText = NormalizeColumnName(dataTable.Rows[0][i].ToString());
                if (!string.IsNullOrEmpty(headerText))
                {
                    // Blank header cells keep the name the column already had. Two cells with the
                    // same text would make the rename throw, because column names must be unique.
                    dataTable.Columns[i].ColumnName = headerText;
                }
            }
            if (!headerInColumns)
                dataTable.Rows.RemoveAt(0);

            // If there's a new first row after promoting headers, check if it's a sub-header.
            if (dataTable.Rows.Count > 0 && IsLikelySubHeaderRow(dataTable.Rows[0]))
            {
                // The sub-header row only renames columns where its cells are not blank, so
                // main-header names stay where the sub-header is empty.
                PromoteSubHeaders(dataTable);
                dataTable.Rows.RemoveAt(0);
            }

            return dataTable;
        }

        /// <summary>
        /// This assumes row 0 under the header is a sub-header when its first cell is blank. A data
        /// row with a blank first column would be taken as headers as well.
        /// </summary>
        private static bool IsLikelySubHeaderRow(DataRow row)
        {
            // A sub-header is likely if the first column is empty but a subsequent column is not.
            if (!string.IsNullOrWhiteSpace(row[0].ToString()))
                return false;

            for (int i = 1; i < row.Table.Columns.Count; i++)
            {
                if (!string.IsNullOrWhiteSpace(row[i].ToString()))
                {
                    return true;
                }
            }
            return false;
        }

        private static void PromoteSubHeaders(DataTable dataTable)
        {
            // Promote values from the sub-header row to be the column names.
            DataRow subHeaderRow = dataTable.Rows[0];
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                string headerText = NormalizeColumnName(subHeaderRow[i].ToString());
                if (!string.IsNullOrEmpty(headerText))
                {
                    dataTable.Columns[i].ColumnName = headerText;
                }
            }
        }

        private static bool HasRecognizableHeaders(DataTable dataTable)
        {
            // Check for a key set of expected columns for a GSTR-2B report.
            bool hasGstIn = ColumnsContains(dataTable, "GSTIN of supplier");
            bool hasTradeName = ColumnsContains(dataTable, "Trade/Legal name of the Supplier") || ColumnsContains(dataTable, "Trade/Legal name");
            bool hasInvoiceDate = ColumnsContains(dataTable, "Invoice Date");
            bool hasInvoiceNumber = ColumnsContains(dataTable, "Invoice number") || ColumnsContains(dataTable, "Invoice No");
            // The invoice value is accepted with or without "(₹)" and with or without a space
            // before it.
            bool hasInvoiceValue = ColumnsContains(dataTable, "Invoice Value(₹)") || ColumnsContains(dataTable, "Invoice Value") || ColumnsContains(dataTable, "Invoice Value (₹)");

            // A table is considered "recognizable" if it contains all of the essential columns.
            return hasGstIn && hasTradeName && hasInvoiceDate && hasInvoiceNumber && hasInvoiceValue;
        }

        private static bool ColumnsContains(DataTable dataTable, string columnName)
        {
            string normalizedColumnName = NormalizeColumnName(columnName);
            foreach (DataColumn column in dataTable.Columns)
            {
                if (NormalizeColumnName(column.ColumnName) == normalizedColumnName)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
