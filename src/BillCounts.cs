/*
 * Summarises a set of loaded rows in two ways. BillTypeCount groups rows into bills by their
 * reference key and splits the bills by whether any row carries a non-empty GSTIN. DataPeriod
 * scans one date column for its earliest and latest readable dates. Unless a column is named,
 * DataPeriod uses the first column from its preference list that the table has, and it builds its
 * range by passing each parsed date to Add.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Business-to-business and business-to-consumer bills in one set of rows.
    /// A bill with a GST number on any of its rows counts as a business bill;
    /// one without counts as a consumer bill.
    /// </summary>
    public class BillTypeCount
    {
        public int Business { get; private set; }
        public int Consumer { get; private set; }
        public int Total => Business + Consumer;

        public static BillTypeCount Of(IEnumerable<DataRow> rows)
        {
            // Rows sharing a BillReference key form one bill, so a three-row bill with the GSTIN
            // only on its second row still counts once, as business.
            var bills = rows.GroupBy(row => BillReference.Of(row).Key).ToList();
            // Has is checked before Text is read. A bill counts as business if any of its rows
            // passes this check. For example, 10 bills with 4 passing give Business 4 and Consumer
            // 6.
            int business = bills.Count(bill => bill.Any(row =>
                RowSteps.Has(row, "GSTIN") && RowSteps.Text(row, "GSTIN").Length > 0));
            return new BillTypeCount { Business = business, Consumer = bills.Count - business };
        }
    }

    /// <summary>
    /// The earliest and latest dates in the loaded rows.
    /// </summary>
    public class DataPeriod
    {
        /// <summary>
        /// Preferred order when several date columns could carry the dates.
        /// </summary>
        private static readonly string[] DateColumns =
        {
            "AUTO DATE", "Date", "INVOICE DATE", "VOUCHER DATE", "BILL DATE"
        };

        public bool HasDates { get; private set; }
        public DateTime FirstDate { get; private set; }
        public DateTime LastDate { get; private set; }

        public string Text
        {
            get
            {
                if (!HasDates)
                {
                    return string.Empty;
                }

                // Dates are compared by day only, so two times on the same day print once.
                // Otherwise both ends print joined by " to ". Month names come from the current
                // culture.
                return FirstDate.Date == LastDate.Date
                    ? FirstDate.ToString("d MMM yyyy")
                    : FirstDate.ToString("d MMM yyyy") + " to " + LastDate.ToString("d MMM yyyy");
            }
        }

        public static DataPeriod From(DataTable table)
        {
            return From(table, DateColumnIn(table));
        }

        public static DataPeriod From(DataTable table, string columnName)
        {
            var period = new DataPeriod();
            // A null table, an empty column name or a column the table lacks all give an empty
            // period: HasDates is false and Text is empty.
            if (table == null || string.IsNullOrEmpty(columnName) || !table.Columns.Contains(columnName))
            {
                return period;
            }

            foreach (DataRow row in table.Rows)
            {
                // Cells that do not parse are skipped rather than failing. A column holding only
                // unreadable values therefore also leaves HasDates false.
                if (DateHelper.TryReadDate(Convert.ToString(row[columnName]), out DateTime date))
                {
                    period.Add(date);
                }
            }

            return period;
        }

        private void Add(DateTime date)
        {
            // The first date seeds both ends. Without this, the default DateTime in FirstDate
            // would stay lower than every real date.
            if (!HasDates)
            {
                HasDates = true;
                FirstDate = date;
                LastDate = date;
                return;
            }

            if (date < FirstDate)
            {
                FirstDate = date;
            }

            if (date > LastDate)
            {
                LastDate = date;
            }
        }

        private static string DateColumnIn(DataTable table)
        {
            if (table == null)
            {
                return string.Empty;
            }

            // The array order sets the preference, so a table with both Date and BILL DATE uses
            // Date.
            foreach (string column in DateColumns)
            {
                if (table.Columns.Contains(column))
                {
                    return column;
                }
            }

            return string.Empty;
        }
    }
}
