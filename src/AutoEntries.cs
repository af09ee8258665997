using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// The settings for a run of automatic entries.
    ///
    /// The type, the two ledgers and the narration are all filled in by whoever
    /// is working, while the dates and the amounts are worked out on their own.
    /// </summary>
    public class AutoEntryRequest
    {
        /// <summary>The type of entry - Receipt, Payment, Sales, Purchase, Debit Note or Credit Note.</summary>
        public string VoucherType { get; set; }

        /// <summary>The ledger that is debited (its "Dr" column).</summary>
        public string DebitLedger { get; set; }

        /// <summary>The ledger that is credited (its "Cr" column).</summary>
        public string CreditLedger { get; set; }

        public string Narration { get; set; }

        /// <summary>The first day that may have an entry.</summary>
        public DateTime FromDate { get; set; }

        /// <summary>The last day that may have an entry.</summary>
        public DateTime ToDate { get; set; }

        /// <summary>The smallest amount an entry may be for.</summary>
        public decimal MinimumAmount { get; set; }

        /// <summary>The biggest amount an entry may be for.</summary>
        public decimal MaximumAmount { get; set; }

        /// <summary>
        /// How to round the amounts: 0 for whole rupees, a plus number for decimal
        /// places (2 for paise), a minus number to round to tens (-1), hundreds (-2)
        /// or thousands (-3).
        /// </summary>
        public int RoundingDigits { get; set; }

        /// <summary>
        /// If there is a total that all the entries together must come to,
        /// put it here; otherwise leave it empty and every entry gets its own amount.
        /// </summary>
        public decimal? TargetTotal { get; set; }

        /// <summary>How often an entry may be repeated.</summary>
        public AutoEntryRepeat Repeat { get; set; }

        /// <summary>For Weekly and Fortnightly - which day of the week the entries are on.</summary>
        public DayOfWeek RepeatWeekday { get; set; }

        /// <summary>For Monthly - which day of the month (1 to 31); a month with fewer days uses its own last day.</summary>
        public int RepeatMonthDay { get; set; }

        /// <summary>True if entries should be spaced a certain number of days apart with no fixed weekday.</summary>
        public bool RepeatEveryFewDays { get; set; }

        /// <summary>For RepeatEveryFewDays - how many days from one entry to the next.</summary>
        public int EveryFewDays { get; set; }

        /// <summary>The days of the week an entry is allowed on.</summary>
        public HashSet<DayOfWeek> AllowedWeekdays { get; set; }

        /// <summary>The smallest step the amounts are rounded to, such as 100 or 0.01.</summary>
        public decimal AmountStep
        {
            get
            {
                // Positive digits divide by ten each time and negative ones multiply: 2 gives
                // 0.01, 0 gives 1 and -2 gives 100.
                decimal step = 1;
                for (int i = 0; i < Math.Abs(RoundingDigits); i++)
                    step = RoundingDigits >= 0 ? step / 10 : step * 10;
                return step;
            }
        }

        /// <summary>Gives a plain reason if the settings cannot be used, or null if they can.</summary>
        public string FindProblem()
        {
            if (string.IsNullOrWhiteSpace(VoucherType)) return "Choose the type of entry.";
            if (string.IsNullOrWhiteSpace(DebitLedger)) return "Choose the Dr ledger.";
            if (string.IsNullOrWhiteSpace(CreditLedger)) return "Choose the Cr ledger.";
            // The earlier tests rule out null or blank ledgers, so Trim here cannot meet a null.
            if (string.Equals(DebitLedger.Trim(), CreditLedger.Trim(), StringComparison.OrdinalIgnoreCase))
                return "Dr and Cr ledgers must be different.";
            if (FromDate.Date > ToDate.Date) return "The start date must not be after the end date.";
            // Amounts must be above zero; AmountStep and the rounded range rely on this as well as
            // the entries themselves.
            if (MinimumAmount <= 0 || MaximumAmount <= 0) return "Enter the amounts as numbers greater than zero.";
            if (MinimumAmount > MaximumAmount) return "The first amount must not be more than the second amount.";
            // This range keeps AmountStep between 0.001's neighbour 0.01 and 1,000, the only
            // values the rounding options describe.
            if (RoundingDigits < -3 || RoundingDigits > 2)
                return "Digits must be between " + -3 + " and " + 2 + ".";
            if (RepeatEveryFewDays && EveryFewDays < 1) return "Enter how many days apart the entries should be.";
            if (!RepeatEveryFewDays && Repeat == AutoEntryRepeat.Monthly && RepeatMonthDay < 1)
                return "Choose a day of the month from 1 to 31.";
            if (AllowedWeekdays == null || AllowedWeekdays.Count == 0) return "Leave at least one day of the week ticked.";
            if (TargetTotal.HasValue && TargetTotal.Value <= 0) return "The fixed total must be more than zero.";
            return null;
        }
    }

    /// <summary>The entries that have been worked out (or the reason why none were).</summary>
    public class AutoEntryResult
    {
        public DataTable Entries { get; set; }
        public string Problem { get; set; }
        public bool IsSuccess { get { return Problem == null; } }
    }

    /// <summary>
    /// Works out the dates and the amounts for a run of automatic entries and
    /// puts them in a table laid out like the other entry pages
    /// (SL NO, AUTO DATE, Voucher Select, Debit, Credit, Amount, Narration,
    /// VOUCHER NO#, REF NO).
    ///
    /// Each amount is drawn between the two amounts given, rounded to the
    /// number of digits asked for. If a fixed total is wanted, the amounts are
    /// then spread out so that they all add up to that total - the rounding and
    /// the two amounts are still honoured, and the total is checked first so
    /// that a total that could not be made to fit is reported instead of
    /// silently giving a different one.
    /// </summary>
    public class AutoEntryGenerator
    {
        public const string DateFormat = "dd-MMM-yyyy";
        public const string AmountFormat = "0.00";

        private readonly System.Random random;

        public AutoEntryGenerator(System.Random random)
        {
            this.random = random;
        }

        /// <summary>A new, empty table laid out like the other entry pages.</summary>
        public static DataTable CreateEmptyTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("SL NO");
            table.Columns.Add("AUTO DATE");
            table.Columns.Add("Voucher Select");
            table.Columns.Add("Debit");
            table.Columns.Add("Credit");
            table.Columns.Add("Amount");
            table.Columns.Add("Narration");
            table.Columns.Add("VOUCHER NO#");
            table.Columns.Add("REF NO");
            return table;
        }

        /// <summary>
        /// Gives a plain reason if entries cannot be made with these settings,
        /// or null if they can; the number of entries that would be made is
        /// returned too.
        /// </summary>
        public static string FindProblem(AutoEntryRequest request, out int entryCount)
        {
            entryCount = 0;
            string problem = request.FindProblem();
            if (problem != null) return problem;

            // entryCount is set only once the settings pass, and stays 0 when they fail, so a
            // caller should read it only when the result is null.
            entryCount = ScheduledDates(request).Count;
            if (entryCount == 0)
                return "No dates match these settings. Change the period, how often, or the days to skip.";

            return CheckAmounts(request, entryCount);
        }

        /// <summary>Works out the entries; check FindProblem first.</summary>
        public AutoEntryResult Create(AutoEntryRequest request)
        {
            int entryCount;
            // The same checks are run here so that Create never reaches ChooseAmounts with
            // settings that DistributeDifference could not settle.
            string problem = FindProblem(request, out entryCount);
            if (problem != null) return Failed(problem);

            List<DateTime> dates = ScheduledDates(request);
            decimal[] amounts = ChooseAmounts(request, dates.Count);

            return new AutoEntryResult { Entries = BuildTable(request, dates, amounts) };
        }

        /// <summary>
        /// Copies the entries with each value written the way Tally reads it
        /// (dd-MMM-yyyy dates, plain numbers), for when the table is edited by
        /// hand afterwards.
        /// </summary>
        public static DataTable ReadyForTally(DataTable entries)
        {
            // The work is done on a copy so the table being edited is left as it was.
            DataTable copy = entries.Copy();
            for (int i = 0; i < copy.Rows.Count; i++)
            {
                DataRow row = copy.Rows[i];

                DateTime date;
                DateHelper.TryReadDate(row["AUTO DATE"].ToString(), out date);

                decimal amount;
                // Commas are taken out first so that a thousands separator typed by hand still
                // reads as one number.
                decimal.TryParse(row["Amount"].ToString().Replace(",", string.Empty),
                    NumberStyles.Number, CultureInfo.InvariantCulture, out amount);

                // Rows are numbered again from 1, so the serial numbers run on without gaps even
                // after rows were removed or moved by hand.
                row["SL NO"] = (i + 1).ToString(CultureInfo.InvariantCulture);
                // Invariant culture keeps the month abbreviation in English whatever the machine's
                // own settings are.
                row["AUTO DATE"] = date.ToString(DateFormat, CultureInfo.InvariantCulture);
                row["Amount"] = amount.ToString(AmountFormat, CultureInfo.InvariantCulture);
                row["Debit"] = row["Debit"].ToString().Trim();
                row["Credit"] = row["Credit"].ToString().Trim();
            }
            return copy;
        }

        /// <summary>
        /// The dates entries are wanted on, in order and with anything that
        /// falls on a skipped day left out.
        /// </summary>
        public static List<DateTime> ScheduledDates(AutoEntryRequest request)
        {
            if (request.RepeatEveryFewDays) return DatesSeveralDaysApart(request);

            switch (request.Repeat)
            {
                case AutoEntryRepeat.Weekly: return WeeklyDates(request);
                case AutoEntryRepeat.Fortnightly:
                    // Every second one of the weekly dates.
                    return WeeklyDates(request).Where((date, index) => index % 2 == 0).ToList();
                case AutoEntryRepeat.Monthly: return MonthlyDates(request);
                default: return DailyDates(request);
            }
        }

        /// <summary>Every day from the start to the end that is not skipped.</summary>
        private static List<DateTime> DailyDates(AutoEntryRequest c)
        {
            return EveryDateInRange(c).Where(day => c.AllowedWeekdays.Contains(day.DayOfWeek)).ToList();
        }

        /// <summary>The days that fall on the chosen weekday.</summary>
        private static List<DateTime> WeeklyDates(AutoEntryRequest c)
        {
            // Weekly dates keep the AllowedWeekdays test, so if RepeatWeekday is itself unticked
            // the list comes back empty and FindProblem reports that no dates match.
            return EveryDateInRange(c)
                .Where(day => day.DayOfWeek == c.RepeatWeekday && c.AllowedWeekdays.Contains(day.DayOfWeek))
                .ToList();
        }

        /// <summary>Every EveryFewDays days from the start, leaving out any that fall on a skipped day.</summary>
        private static List<DateTime> DatesSeveralDaysApart(AutoEntryRequest c)
        {
            List<DateTime> dates = new List<DateTime>();
            // Counting is always from FromDate, and a date that lands on a skipped weekday is
            // dropped rather than moved, so with a 3-day gap and Sundays skipped one gap in that
            // cycle becomes 6 days.
            for (DateTime day = c.FromDate.Date; day <= c.ToDate.Date; day = day.AddDays(c.EveryFewDays))
            {
                if (c.AllowedWeekdays.Contains(day.DayOfWeek)) dates.Add(day);
            }
            return dates;
        }

        /// <summary>Once a month, on the chosen day of the month.</summary>
        private static List<DateTime> MonthlyDates(AutoEntryRequest c)
        {
            List<DateTime> dates = new List<DateTime>();
            // The loop starts on the 1st of FromDate's month so that month is included; a date
            // before FromDate is dropped by the range test below.
            for (DateTime month = new DateTime(c.FromDate.Year, c.FromDate.Month, 1); month <= c.ToDate.Date; month = month.AddMonths(1))
            {
                // A day past the month's end is pulled back to its last day, so a request for the
                // 31st gives 29 February in a leap year and 30 April.
                int day = Math.Min(c.RepeatMonthDay, DateTime.DaysInMonth(month.Year, month.Month));
                DateTime date = MoveToAnAllowedDay(c, new DateTime(month.Year, month.Month, day));
                // The Month test drops a date that MoveToAnAllowedDay pushed into the next month,
                // so a month never gets a second entry and no month ever lends its entry to
                // another.
                if (date >= c.FromDate.Date && date <= c.ToDate.Date && date.Month == month.Month) dates.Add(date);
            }
            return dates;
        }

        /// <summary>If the date falls on a skipped day, moves it forward to the next permitted one.</summary>
        private static DateTime MoveToAnAllowedDay(AutoEntryRequest c, DateTime day)
        {
            // Seven tries cover every weekday once, and FindProblem requires at least one ticked
            // weekday, so the date that comes back is always on an allowed day.
            for (int i = 0; i < 7 && !c.AllowedWeekdays.Contains(day.DayOfWeek); i++) day = day.AddDays(1);
            return day;
        }

        /// <summary>Every single date from the start to the end.</summary>
        private static IEnumerable<DateTime> EveryDateInRange(AutoEntryRequest c)
        {
            for (DateTime day = c.FromDate.Date; day <= c.ToDate.Date; day = day.AddDays(1)) yield return day;
        }

        /// <summary>The smallest amount an entry may be for once it has been rounded.</summary>
        private static decimal RoundedMinimum(AutoEntryRequest c)
        {
            // The minimum is raised to the next multiple of the step so no entry falls below it:
            // 1,250 with a step of 100 becomes 1,300.
            return Math.Ceiling(c.MinimumAmount / c.AmountStep) * c.AmountStep;
        }

        /// <summary>The biggest amount an entry may be for once it has been rounded.</summary>
        private static decimal RoundedMaximum(AutoEntryRequest c)
        {
            // The maximum is lowered to the multiple below it: 4,980 with a step of 100 becomes
            // 4,900.
            return Math.Floor(c.MaximumAmount / c.AmountStep) * c.AmountStep;
        }

        /// <summary>Says plainly if the fixed total cannot be reached with the other settings.</summary>
        private static string CheckAmounts(AutoEntryRequest c, int count)
        {
            decimal min = RoundedMinimum(c);
            decimal max = RoundedMaximum(c);
            // This happens when the range holds no multiple of the step, such as 1,210 to 1,290
            // rounded to hundreds.
            if (min > max)
                return "No amount fits in this range after rounding. Make the range wider or round to a smaller amount.";

            if (!c.TargetTotal.HasValue) return null;

            decimal total = c.TargetTotal.Value;
            // Every amount is a multiple of the step, so any total that is not a multiple could
            // never be reached exactly.
            if (total % c.AmountStep != 0)
                return "The fixed total must be a multiple of " + c.AmountStep.ToString(CultureInfo.InvariantCulture) +
                    " because of the rounding you chose.";
            // Each entry lies between min and max after rounding, so count times each bound gives
            // the only reachable totals; for 12 entries of 1,300 to 4,900 that is 15,600 to
            // 58,800.
            if (total < min * count || total > max * count)
                return "With " + count + " entries of " + min.ToString("N0", CultureInfo.InvariantCulture) +
                    " to " + max.ToString("N0", CultureInfo.InvariantCulture) + ", the fixed total must be between " +
                    (min * count).ToString("N0", CultureInfo.InvariantCulture) + " and " +
                    (max * count).ToString("N0", CultureInfo.InvariantCulture) + ". Change the total, the amount range or the period.";
            return null;
        }

        /// <summary>
        /// Picks the amounts. With no fixed total each one is simply random within
        /// the rounded range; with one, random amounts are then nudged, step by step, so that they
        /// all add up to exactly the fixed total (CheckAmounts already made sure
        /// this is possible).
        /// </summary>
        private decimal[] ChooseAmounts(AutoEntryRequest c, int count)
        {
            decimal min = RoundedMinimum(c);
            decimal max = RoundedMaximum(c);
            decimal[] amounts = new decimal[count];

            for (int i = 0; i < count; i++) amounts[i] = RandomAmount(c, min, max);

            if (c.TargetTotal.HasValue) SpreadToRemainder(c, amounts, min, max);
            return amounts;
        }

        /// <summary>A random amount from min to max that is a multiple of the step.</summary>
        private decimal RandomAmount(AutoEntryRequest c, decimal min, decimal max)
        {
            // steps is how many whole steps fit between min and max: with min 1,300, max 4,900 and
            // a step of 100 it is 36, giving 37 possible amounts.
            decimal steps = (max - min) / c.AmountStep;
            // Turning NextDouble() into a decimal can round it up to exactly 1,
            // which would give one step too many; Math.Min keeps it in range.
            decimal chosen = Math.Floor((decimal)random.NextDouble() * (steps + 1));
            return min + Math.Min(chosen, steps) * c.AmountStep;
        }

        /// <summary>
        /// Nudges the random amounts until they all add up to the fixed total.
        /// The first pass gives every entry a share in proportion to its own
        /// amount (kept within the minimum and the maximum), and anything left
        /// over after rounding is then handed out a step at a time.
        /// </summary>
        private void SpreadToRemainder(AutoEntryRequest c, decimal[] amounts, decimal min, decimal max)
        {
            decimal step = c.AmountStep;
            decimal total = c.TargetTotal.Value;

            decimal scale = total / amounts.Sum();
            for (int i = 0; i < amounts.Length; i++)
            {
                // The scale shares out the fixed total in proportion to each drawn amount: with a
                // total of 10,000, drawn amounts of 2,000 and 3,000, and a step of 100, the scale
                // is 2, giving 4,000 and 6,000. Each result is rounded to a whole step and then
                // clamped to min and max, which can leave the sum off the total.
                decimal adjusted = Math.Round(amounts[i] * scale / step, MidpointRounding.AwayFromZero) * step;
                amounts[i] = Math.Max(min, Math.Min(max, adjusted));
            }

            // What the rounding and clamping left over is a whole number of steps, because min,
            // max, every amount and the total (checked in CheckAmounts) are all multiples of the
            // step.
            DistributeDifference(amounts, total - amounts.Sum(), step, min, max);
        }

        /// <summary>
        /// Hands out the difference one step at a time, going through the
        /// entries in a random order and never leaving the minimum or maximum.
        /// </summary>
        private void DistributeDifference(decimal[] amounts, decimal difference, decimal step, decimal min, decimal max)
        {
            // A random order spreads the nudges over different entries each run instead of always
            // loading the first rows.
            int[] order = Enumerable.Range(0, amounts.Length).OrderBy(i => random.Next()).ToArray();

            decimal nudge = difference > 0 ? step : -step;
            // This ends because CheckAmounts made sure the total lies between min times count and
            // max times count, so while any difference remains at least one entry can still move a
            // step towards it.
            while (difference != 0)
            {
                foreach (int i in order)
                {
                    if (difference == 0) break;
                    decimal candidate = amounts[i] + nudge;
                    if (candidate < min) continue;
                    if (candidate > max) continue;
                    amounts[i] = candidate;
                    // This can be a positive difference or a negative one (when
                    // the rounded amounts come to more than the fixed total).
                    difference -= nudge;
                }
            }
        }

        /// <summary>Fills the agreed columns with the dates, the ledgers and the amounts.</summary>
        private static DataTable BuildTable(AutoEntryRequest c, List<DateTime> dates, decimal[] amounts)
        {
            DataTable table = CreateEmptyTable();

            for (int i = 0; i < dates.Count; i++)
            {
                DataRow row = table.NewRow();
                row["SL NO"] = (i + 1).ToString(CultureInfo.InvariantCulture);
                row["AUTO DATE"] = dates[i].ToString(DateFormat, CultureInfo.InvariantCulture);
                row["Voucher Select"] = c.VoucherType.Trim();
                row["Debit"] = c.DebitLedger.Trim();
                row["Credit"] = c.CreditLedger.Trim();
                row["Amount"] = amounts[i].ToString(AmountFormat, CultureInfo.InvariantCulture);
                // Narration is the only setting FindProblem does not require, so a missing one is
                // written as an empty cell.
                row["Narration"] = c.Narration == null ? string.Empty : c.Narration.Trim();
                row["VOUCHER NO#"] = string.Empty;
                row["REF NO"] = string.Empty;
                table.Rows.Add(row);
            }
            return table;
        }

        private static AutoEntryResult Failed(string problem)
        {
            return new AutoEntryResult { Problem = problem };
        }
    }

    /// <summary>
    /// Checks a finished table of auto entries (as typed or copied in by hand)
    /// before a voucher is made from it, so that a blank cell is reported by
    /// number instead of failing later in the middle of writing a file.
    /// </summary>
    public class AutoEntryCheck
    {
        /// <summary>Which row (0 for the first) has the problem.</summary>
        public int RowIndex { get; private set; }

        /// <summary>The problem in plain words, or null if every row is all right.</summary>
        public string Problem { get; private set; }

        public bool HasProblem { get { return Problem != null; } }

        public static AutoEntryCheck Of(DataTable entries)
        {
            // An empty table is reported on its own, since the row loop would otherwise pass it as
            // having no problem.
            if (entries.Rows.Count == 0)
                return new AutoEntryCheck { Problem = "There are no entries yet. Fill the details and click Create Entries." };

            for (int i = 0; i < entries.Rows.Count; i++)
            {
                string problem = ProblemInRow(entries.Rows[i]);
                if (problem != null)
                    return new AutoEntryCheck { RowIndex = i, Problem = "Row " + (i + 1) + ": " + problem };
            }
            return new AutoEntryCheck();
        }

        public static string ProblemInRow(DataRow row)
        {
            DateTime date;
            if (!DateHelper.TryReadDate(Cell(row, "AUTO DATE"), out date)) return "the date is not valid.";
            if (Cell(row, "Voucher Select").Length == 0) return "the voucher type is missing.";
            if (Cell(row, "Debit").Length == 0) return "the Dr ledger is missing.";
            if (Cell(row, "Credit").Length == 0) return "the Cr ledger is missing.";
            // Cell has already trimmed both values, so names that differ only by spaces or letter
            // case count as the same ledger.
            if (string.Equals(Cell(row, "Debit"), Cell(row, "Credit"), StringComparison.OrdinalIgnoreCase))
                return "Dr and Cr ledgers are the same.";

            decimal amount;
            // The amount must parse in invariant form with commas removed, the same way
            // ReadyForTally reads it.
            if (!decimal.TryParse(Cell(row, "Amount").Replace(",", string.Empty), NumberStyles.Number,
                CultureInfo.InvariantCulture, out amount) || amount <= 0)
                return "the amount must be a number greater than zero.";
            return null;
        }

        private static string Cell(DataRow row, string column)
        {
            // A blank database cell turns into an empty string here, so every test above can use
            // Length.
            return ((row[column] == null ? string.Empty : row[column].ToString())).Trim();
        }
    }
}
