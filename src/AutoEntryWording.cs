using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// What we tell people about each voucher type.
    /// </summary>
    public class AutoEntryVoucherWording
    {
        public string VoucherType { get; set; }

        /// <summary>In plain words - what this voucher type is used for.</summary>
        public string Meaning { get; set; }

        /// <summary>What the statement calls the money going from the account.</summary>
        public string DebitLabel { get; set; }

        /// <summary>What the statement calls the money coming to the account.</summary>
        public string CreditLabel { get; set; }
    }

    /// <summary>
    /// Every fixed piece of wording the Auto Entry screen puts in front of the
    /// user, collected in one place.
    /// </summary>
    public static class AutoEntryWording
    {
        public const int LargeEntryCount = 500;

        public static readonly AutoEntryVoucherWording[] Vouchers = new[]
        {
            new AutoEntryVoucherWording
            {
                VoucherType = "Payment",
                Meaning = "Money paid out (expenses, payments)",
                DebitLabel = "Dr · Paid to (expense / party)",
                CreditLabel = "Cr · Paid from (Cash / Bank)"
            },
            new AutoEntryVoucherWording
            {
                VoucherType = "Receipt",
                Meaning = "Money received (collections, deposits)",
                DebitLabel = "Dr · Received in (Cash / Bank)",
                CreditLabel = "Cr · Received from (party / income)"
            },
            new AutoEntryVoucherWording
            {
                VoucherType = "Purchase",
                Meaning = "Goods or services bought",
                DebitLabel = "Dr · Purchase ledger",
                CreditLabel = "Cr · Supplier / Cash / Bank"
            },
            new AutoEntryVoucherWording
            {
                VoucherType = "Sales",
                Meaning = "Goods or services sold",
                DebitLabel = "Dr · Customer / Cash / Bank",
                CreditLabel = "Cr · Sales ledger"
            },
            new AutoEntryVoucherWording
            {
                VoucherType = "Journal",
                Meaning = "Adjustment between two ledgers",
                DebitLabel = "Dr · Ledger to debit",
                CreditLabel = "Cr · Ledger to credit"
            },
            new AutoEntryVoucherWording
            {
                VoucherType = "Contra",
                Meaning = "Moving money between Cash and Bank",
                DebitLabel = "Dr · Money goes to",
                CreditLabel = "Cr · Money comes from"
            }
        };

        public static AutoEntryVoucherWording ForVoucher(string voucherType)
        {
            // Throws InvalidOperationException when the type is not one of the six in Vouchers;
            // the match is exact and case-sensitive.
            return Vouchers.First(voucher => voucher.VoucherType == voucherType);
        }

        /// <summary>
        /// Amounts to a whole rupee, to a ten, to a hundred, or properly to the
        /// paise. Names the user sees and the digit they mean it as.
        /// </summary>
        public static readonly string[] RoundingNames =
        {
            "Whole rupees",
            "Nearest 10 rupees",
            "Nearest 100 rupees",
            "Rupees and paise"
        };

        /// <summary>
        /// Digits for Math.Round-style rounding, one per entry of RoundingNames in the same order;
        /// a negative value rounds left of the point, so -1 takes 1,234 to 1,230 and -2 takes it to
        /// 1,200. Both arrays must stay the same length and order.
        /// </summary>
        public static readonly int[] RoundingDigits = { 0, -1, -2, 2 };

        public static readonly string[] RepeatNames =
        {
            "Every day",
            "Every week",
            "Every 2 weeks",
            "Every month",
            "Every few days"
        };

        private static readonly string[] Days =
            { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" };

        public static string ShortDay(DayOfWeek day)
        {
            // Indexes by the DayOfWeek value, so Days must stay in Sunday-first order (Sunday is
            // 0, Saturday 6).
            return Days[(int)day];
        }

        /// <summary>
        /// How often the entries fall, in plain words.
        /// </summary>
        private static string DescribeFrequency(AutoEntryRequest request)
        {
            if (request.RepeatEveryFewDays)
            {
                // The weekday clause is added here but not for weekly or fortnightly repeats,
                // where the weekday itself already says which day.
                return "every " + request.EveryFewDays + (request.EveryFewDays == 1 ? " day" : " days") + WeekdayClause(request);
            }
            switch (request.Repeat)
            {
                case AutoEntryRepeat.Weekly:
                    // Prints the enum name, such as "Monday", not the short form from ShortDay.
                    return "every " + request.RepeatWeekday;
                case AutoEntryRepeat.Fortnightly:
                    return "every second " + request.RepeatWeekday;
                case AutoEntryRepeat.Monthly:
                    return "on day " + request.RepeatMonthDay + " of each month" + WeekdayClause(request);
                default:
                    return "every day" + WeekdayClause(request);
            }
        }

        /// <summary>
        /// The days the entries skip, in words.
        /// </summary>
        private static string WeekdayClause(AutoEntryRequest c)
        {
            // AllowedWeekdays must not be null; an empty set lists all seven days as skipped.
            var skipped = Enum.GetValues(typeof(DayOfWeek)).Cast<DayOfWeek>()
                .Where(day => !c.AllowedWeekdays.Contains(day)).ToList();
            if (skipped.Count == 0)
            {
                return string.Empty;
            }
            return " (not on " + string.Join(", ", skipped.Select(ShortDay)) + ")";
        }

        private static string DescribeAmount(AutoEntryRequest c)
        {
            if (c.TargetTotal.HasValue)
            {
                // A target total overrides the min and max wording entirely.
                return "adding up to ₹" + c.TargetTotal.Value.ToString("N2", CultureInfo.InvariantCulture);
            }
            if (c.MinimumAmount == c.MaximumAmount)
            {
                // Equal bounds show paise; a range is shown in whole rupees, so 1234.5 to 2000
                // reads "₹1,235 to ₹2,000 each".
                return "₹" + c.MinimumAmount.ToString("N2", CultureInfo.InvariantCulture) + " each";
            }
            return "₹" + c.MinimumAmount.ToString("N0", CultureInfo.InvariantCulture) +
                   " to ₹" + c.MaximumAmount.ToString("N0", CultureInfo.InvariantCulture) + " each";
        }

        /// <summary>
        /// The one sentence the user approves before any entry is made - naming
        /// the voucher type, how often the entries fall, the days they skip, the
        /// amounts and the date range.
        /// </summary>
        public static string Describe(AutoEntryRequest request, int entryCount)
        {
            // The entry count is passed in rather than worked out, so it must come from the same
            // request for the sentence to match. Example: "12 Payment entries, every Monday,
            // ₹500.00 each, from 01-Apr-2024 to 30-Jun-2024".
            return entryCount.ToString("N0", CultureInfo.InvariantCulture) + " " +
                   request.VoucherType + (entryCount == 1 ? " entry" : " entries") + ", " +
                   DescribeFrequency(request) + ", " +
                   DescribeAmount(request) + ", from " +
                   request.FromDate.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture) + " to " +
                   request.ToDate.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The year a financial year is known by - April to March, written
        /// "2024-25".
        /// </summary>
        public static string FinancialYearName(int startYear)
        {
            // Only the last two digits of the ending year are kept, zero-padded: 2024 gives
            // "2024-25", 2099 gives "2099-00".
            return startYear + "-" + ((startYear + 1) % 100).ToString("00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The financial years the user can pick, newest first - the current
        /// one and the years before it.
        /// </summary>
        public static List<string> FinancialYearNames(int currentStartYear, int yearsBefore)
        {
            var names = new List<string>();
            // Inclusive of both ends, so yearsBefore = 2 yields three names, e.g. 2024-25,
            // 2023-24, 2022-23; a negative yearsBefore yields an empty list.
            for (int startYear = currentStartYear; startYear >= currentStartYear - yearsBefore; startYear--)
            {
                names.Add(FinancialYearName(startYear));
            }
            return names;
        }
    }
}
