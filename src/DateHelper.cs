using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Centralized date handling and formatting.
    /// All date formatting is consolidated here.
    /// </summary>
    public static class DateHelper
    {
        /// <summary>
        /// List of supported date formats for parsing.
        /// </summary>
        public static readonly List<string> SupportedDateFormats = new List<string>
        {
            "dd/MM/yyyy", "dd-MM-yyyy", "dd-MM-yy", "dd-MMM-yy", "dd-MMM-yyyy", "dd/MMM/yy", "dd/MMM/yyyy"
        };

        /// <summary>
        /// Excel/OLE Automation dates must stay within this inclusive range.
        /// Prevents tiny numeric codes from being treated as serial day counts.
        /// </summary>
        private static readonly double StartDate = new DateTime(1990, 1, 1).ToOADate();
        /// <summary>
        /// Together with StartDate this accepts serials 32874 to 73051 (1-Jan-1990 to 1-Jan-2100),
        /// so a bare code such as 45 is never read as a date in early 1900.
        /// </summary>
        private static readonly double EndDate = new DateTime(2100, 1, 1).ToOADate();

        /// <summary>
        /// Formats a date string to yyyyMMdd.
        /// </summary>
        public static string FormatDate(this string dateInString)
        {
            // Parses with the current culture, so "03/04/2024" can be March or April depending on
            // the machine. Text that does not parse is returned unchanged, including null.
            if (DateTime.TryParse(dateInString, out DateTime dt))
                return dt.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            return dateInString;
        }

        /// <summary>
        /// Converts import dates to the ERP/database format: yyyy-MM-dd.
        /// Handles Excel OADate serials, yyyyMMdd, dd/MM/yyyy, dd-MMM-yyyy, and similar.
        /// </summary>
        public static string ToStandardDate(string dateInString)
        {
            if (string.IsNullOrWhiteSpace(dateInString))
                return string.Empty;

            // Blank input gives an empty string. Unreadable input comes back trimmed instead of
            // failing, so callers must not assume the result is yyyy-MM-dd.
            if (TryReadDate(dateInString, out DateTime dt))
                return dt.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

            return dateInString.Trim();
        }

        /// <summary>
        /// Reads a date from text (yyyy-MM-dd, a supported format, the current culture, or an Excel serial).
        /// </summary>
        public static bool TryReadDate(string dateInString, out DateTime date)
        {
            // Callers always get DateTime.MinValue when false is returned.
            date = DateTime.MinValue;
            if (string.IsNullOrWhiteSpace(dateInString))
                return false;

            string trimmed = dateInString.Trim();

            // The ISO form is tried first so already-standard values round-trip exactly before any
            // culture-dependent parse can reinterpret them.
            if (DateTime.TryParseExact(trimmed, "yyyy-MM-dd", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out date))
                return true;

            // Day-first formats are tried with the invariant culture before the machine culture,
            // so "05/04/2024" is 5 April on every computer.
            if (DateTime.TryParseExact(trimmed, SupportedDateFormats.ToArray(),
                CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return true;

            // This runs before the serial check, so anything the culture parser accepts never
            // reaches the numeric branch.
            if (DateTime.TryParse(trimmed, out date))
                return true;

            // Any numeric style is allowed, so fractions pass: 45292 becomes 1-Jan-2024, and
            // 45292.5 is noon that day.
            if (double.TryParse(trimmed, NumberStyles.Any, CultureInfo.InvariantCulture, out double excelDate)
                && IsValidExcelDate(excelDate))
            {
                date = DateTime.FromOADate(excelDate);
                return true;
            }

            return false;
        }

        private static bool IsValidExcelDate(double excelDate)
        {
            return excelDate >= StartDate && excelDate <= EndDate;
        }

        /// <summary>
        /// Gets a formatted date string for Tally auto-run file.
        /// </summary>
        public static string GetDateAsString(DateTime dateTime)
        {
            // Leading space, no zero padding: 5-Apr-2024 gives " 5#4#2024". GetDateFromString
            // trims each part, so it reads this back.
            return string.Format(" {0}#{1}#{2}", dateTime.Day, dateTime.Month, dateTime.Year);
        }

        /// <summary>
        /// Parses a date string in "d#m#yyyy" format.
        /// </summary>
        public static DateTime GetDateFromString(string dateString)
        {
            // A null, empty or malformed string (fewer than three parts, non-numeric, impossible
            // day) yields the current time, and the caller cannot tell it from a real date.
            if (string.IsNullOrEmpty(dateString))
                return DateTime.Now;

            try
            {
                // Parts are day, month, year, in that order.
                string[] stringArray = dateString.Split('#');
                return new DateTime(Convert.ToInt32(stringArray[2].Trim()),
                    Convert.ToInt32(stringArray[1].Trim()), Convert.ToInt32(stringArray[0].Trim()));
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to parse date string: " + dateString, LogLevel.Warning);
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Checks the computer's short date pattern and offers to open the region settings when it is not supported.
        /// </summary>
        public static bool ValidateDateFormatOnStartup()
        {
            try
            {
                string currentDateFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

                // This is an exact, case-sensitive match. For example, "d/M/yyyy" is not listed
                // and triggers the dialog.
                if (!SupportedDateFormats.Contains(currentDateFormat))
                {
                    string title = "Date Format Not Supported";
                    string error = "Your computer date format is not correct";
                    string suggestion = BuildSupportMessageBody(currentDateFormat);

                    using (var form = new frmMessageBox(title, error, suggestion, "Open Settings", "Continue"))
                    {
                        if (form.ShowDialog() == DialogResult.Yes)
                            OpenRegionSettings();

                        // Every path returns true, so startup always continues. The dialog only
                        // advises, whichever button is chosen.
                        return true;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error during date format validation", LogLevel.Warning);
                return true;
            }
        }

        private static string BuildSupportMessageBody(string currentDateFormat)
        {
            var sb = new System.Text.StringBuilder();
            sb.AppendLine("Your current date format " + currentDateFormat + " will not work, we need to change.");
            sb.AppendLine("Required date format:             Example:");
            sb.AppendLine("dd/MM/yyyy                         25/12/2024 (Day/Month/Year)");
            sb.AppendLine("========================================");
            sb.AppendLine("How to change:");
            sb.AppendLine("Step 1:");
            sb.AppendLine("Click 'Open Settings' button below");
            sb.AppendLine("Step 2:");
            sb.AppendLine("In the Date tab,");
            sb.AppendLine("find 'Short date'");
            sb.AppendLine("Step 3:");
            sb.AppendLine("Select or type: dd/MM/yyyy");
            sb.AppendLine("Step 4:");
            sb.AppendLine("Click OK and Apply");
            sb.AppendLine("========================================");
            sb.AppendLine("IMPORTANT:");
            sb.AppendLine("After changing date format, you must RESTART this application.");

            return sb.ToString();
        }

        /// <summary>
        /// Start date for financial year (April 1st) based on invoice date.
        /// </summary>
        public static string GetFinancialYearStartDate(string dateInString)
        {
            // Text that does not parse falls back to today's financial year.
            if (DateTime.TryParse(dateInString, out DateTime parsedDate))
                return GetFinancialYearStartDate(parsedDate);
            return GetFinancialYearStartDate(DateTime.Now);
        }

        public static string GetFinancialYearStartDate(DateTime date)
        {
            // Months January to March belong to the year that started the previous April.
            // 15-Mar-2025 gives "20240401" and 1-Apr-2025 gives "20250401".
            return new DateTime(date.Month >= 4 ? date.Year : date.Year - 1, 4, 1).ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// End of a one-month period starting at <paramref name="startDate"/>.
        /// Example: 13-Apr-2026 → 12-May-2026;
        /// 31-Jan-2026 → 28-Feb-2026.
        /// </summary>
        public static DateTime GetOneMonthPeriodEndDate(DateTime startDate)
        {
            DateTime periodEnd = startDate.Date.AddMonths(1);
            // AddMonths clamps to a shorter month's last day, and that clamped day is kept as the
            // end. 30-Jan gives 28-Feb, while 28-Jan gives 27-Feb.
            return periodEnd.Day < startDate.Day ? periodEnd : periodEnd.AddDays(-1);
        }

        /// <summary>
        /// Applicable-from date (April 1st of financial year) from DataTable Date column.
        /// </summary>
        public static string GetApplicableFromDate(DataTable dataTable)
        {
            // Only the first row's Date is used. If the table, column or rows are missing, today
            // is used instead.
            if (dataTable != null && dataTable.Columns.Contains("Date") && dataTable.Rows.Count > 0)
            {
                string dateStr = dataTable.Rows[0]["Date"].ToString();
                if (!string.IsNullOrEmpty(dateStr))
                    return GetFinancialYearStartDate(dateStr);
            }

            return GetFinancialYearStartDate(DateTime.Now);
        }

        private static void OpenRegionSettings()
        {
            try
            {
                // Opens the Windows Region control panel, where the short date pattern is set.
                System.Diagnostics.Process.Start("control", "intl.cpl");
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to open Region Settings", LogLevel.Warning);
                DialogService.ShowInfo("Unable to open Region Settings automatically. Please open Control Panel → Region manually.");
            }
        }
    }
}
