/*
 * Sorts the columns of a DataTable read from a spreadsheet into amount columns and text columns,
 * and reads cells as trimmed text or decimals. A column is only considered when its name differs
 * from the one ExcelFileManager.GetExcelColumnName gives its position. Amount columns must hold
 * mostly numbers and have no header word from NumberWords. WithoutCopies then drops amount columns
 * that repeat an earlier one. All parsing uses the current culture.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace ExcelToTally
{
    public static class JournalColumns
    {
        /// <summary>
        /// Matched as whole header words, so "Cheque No." is excluded but "Notes" is not.
        /// </summary>
        private static readonly string[] NumberWords = new string[]
        {
            "no", "number", "sno", "sr", "sl", "id", "code", "account", "ac", "chq", "cheque",
            "pin", "pincode", "mobile", "phone", "weight", "wt", "rate", "qty", "quantity", "kg", "ton", "year", "month"
        };

        public static List<string> AmountColumns(DataTable rows)
        {
            return rows.Columns.Cast<DataColumn>()
                .Where(delegate(DataColumn column) {
                    return HasHeader(column)
                        && !HasAnyWord(column.ColumnName, NumberWords)
                        && MostlyNumbers(rows, column);
                })
                .Select(delegate(DataColumn column) { return column.ColumnName; })
                .ToList();
        }

        public static List<string> WithoutCopies(DataTable rows, List<string> columns)
        {
            List<string> result = new List<string>();

            // The first column of each matching group survives, so input order decides which is
            // kept. On a table with no rows SameValues is true for every pair, so only the first
            // column remains.
            foreach (string column in columns)
                if (!result.Any(delegate(string known) { return SameValues(rows, known, column); }))
                    result.Add(column);

            return result;
        }

        public static List<string> TextColumns(DataTable rows)
        {
            return rows.Columns.Cast<DataColumn>()
                .Where(delegate(DataColumn column) {
                    return HasHeader(column)
                        && FilledSomewhere(rows, column)
                        && !MostlyNumbers(rows, column);
                })
                .Select(delegate(DataColumn column) { return column.ColumnName; })
                .ToList();
        }

        public static List<string> Words(string header)
        {
            // Every non-letter-or-digit becomes a space before splitting, so "A/C No." gives a, c,
            // no.
            return new string(header.ToLowerInvariant().Select(
                delegate(char letter) {
                    if (!char.IsLetterOrDigit(letter)) return ' ';
                    return letter;
                }).ToArray()).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        public static bool HasAnyWord(string header, IEnumerable<string> words)
        {
            List<string> headerWords = Words(header);
            return words.Any(headerWords.Contains);
        }

        public static decimal Number(DataRow row, string column)
        {
            return Number(Text(row, column));
        }

        public static decimal Number(string text)
        {
            decimal value;
            // Blank or unparseable text reads as 0, so callers cannot tell it from a real zero;
            // use TryNumber when that matters.
            return TryNumber(text, out value) ? value : 0;
        }

        public static bool TryNumber(string text, out decimal value)
        {
            // NumberStyles.Number accepts a sign, a decimal point, group separators and
            // surrounding spaces.
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out value);
        }

        public static string Text(DataRow row, string column)
        {
            // An empty or absent column name gives empty text instead of an exception.
            if (string.IsNullOrEmpty(column) || !row.Table.Columns.Contains(column)) return string.Empty;
            return Convert.ToString(row[column]).Trim();
        }

        private static bool HasHeader(DataColumn column)
        {
            // A name equal to the default one for its position means the sheet had no header
            // there.
            return column.ColumnName != ExcelFileManager.GetExcelColumnName(column.Ordinal);
        }

        private static bool FilledSomewhere(DataTable rows, DataColumn column)
        {
            return rows.Rows.Cast<DataRow>().Any(delegate(DataRow row) {
                return Text(row, column.ColumnName).Length > 0;
            });
        }

        private static bool MostlyNumbers(DataTable rows, DataColumn column)
        {
            List<string> filled = rows.Rows.Cast<DataRow>()
                .Select(delegate(DataRow row) { return Text(row, column.ColumnName); })
                .Where(delegate(string text) { return text.Length > 0; })
                .ToList();
            decimal gross;

            if (!filled.Any()) return false;

            // Only filled cells count; with 10 filled, at least 9 must parse, since 9 >= 9.0.
            return filled.Count(delegate(string text) {
                return TryNumber(text, out gross);
            }) >= filled.Count * 0.9;
        }

        private static bool SameValues(DataTable rows, string left, string right)
        {
            return rows.Rows.Cast<DataRow>().All(delegate(DataRow row) {
                return Number(row, left) == Number(row, right);
            });
        }
    }
}
