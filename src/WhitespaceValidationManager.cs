using System;
using System.Data;
using System.Text;

namespace ExcelToTally
{
    public class WhitespaceValidationManager
    {
        /// <summary>
        /// Collapses runs of spaces in every string-typed column of every row, writing the result
        /// back into the table in place, and always returns true.
        /// </summary>
        public bool Process(DataTable dataTable, AccountType accountType)
        {
            foreach (DataRow row in dataTable.Rows)
            {
                foreach (DataColumn column in dataTable.Columns)
                {
                    if (column.DataType == typeof(string))
                    {
                        // A DBNull cell yields "" from ToString, so such cells are written back as
                        // empty strings.
                        row[column] = FormatString(row[column].ToString());
                    }
                }
            }
            return true;
        }

        private string FormatString(string input)
        {
            // Replace multiple consecutive spaces with single space
            string[] parts = input.Split(' ');
            // Only the space character is split on, so tabs and newlines are kept; e.g. "  a   b "
            // splits into "", "", "a", "", "", "b", "" and becomes "a b", while "ab" has one part
            // and is returned unchanged.
            if (parts.Length > 1)
            {
                StringBuilder sb = new StringBuilder();
                foreach (string part in parts)
                {
                    if (!string.IsNullOrEmpty(part))
                    {
                        sb.Append(part);
                        sb.Append(" ");
                    }
                }
                input = sb.ToString().Trim();
            }
            
            return input;
        }
    }
}
