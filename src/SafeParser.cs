/*
 * Converts loosely typed input to strings while catching conversion errors. Dates are reformatted
 * day-first, objects go through Convert.ToString, and control characters are removed.
 */
using System;
using System.Linq;

namespace ExcelToTally
{
    public class SafeParser
    {
        public static string ParseDate(string date)
        {
            try {
                // Parsing follows the current culture, and a null string yields DateTime.MinValue
                // rather than failing. The '/' in the output format is replaced by the culture's
                // date separator.
                DateTime dt = Convert.ToDateTime(date);
                return dt.ToString("dd/MM/yyyy");
            }
            catch (Exception ex) {
                Logger.LogException(ex, $"Failed to parse date: {date}", LogLevel.Debug);
            }
            return string.Empty;
        }

        public static string ParseString(Object obj)
        {
            try
            {
                return Convert.ToString(obj);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static string CleanString(string input)
        {
            input = new string((from c in input where !Char.IsControl(c) select c).ToArray());
            return input;
        }
    }
}
