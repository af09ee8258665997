namespace ExcelToTally
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Picks, and explains, the saved Setups that fit a file's columns.
    ///
    /// A Setup fits a file only when every one of the columns it looks for is in
    /// the file. Other columns the file has are left alone.
    /// </summary>
    public static class SetupMatcher
    {
        public static ImportConfiguration FindBest(
            IEnumerable<ImportConfiguration> setups,
            IEnumerable<string> fileColumns)
        {
            // File columns are trimmed and matched without regard to case, so " sales " in the
            // file meets "Sales" in a Setup.
            var columns = Columns(fileColumns);

            // Among Setups that fit, the one looking for the most columns wins, so a narrow Setup
            // never beats a wider one the file also satisfies; ties go to the later of last use
            // and last change.
            return setups
                .Where(setup => FitsAllOf(setup, columns))
                .OrderByDescending(setup => MandatoryColumns(setup).Count)
                .ThenByDescending(ImportedAt)
                .FirstOrDefault();
        }

        /// <summary>
        /// Every Setup, the ones the file has what they need for first.
        /// </summary>
        public static List<ImportConfiguration> Order(
            IEnumerable<ImportConfiguration> setups,
            IEnumerable<string> fileColumns)
        {
            var columns = Columns(fileColumns);

            // Setups that fit come first; within each group the most recently used lead,
            // never-used ones sort as oldest, and names break ties ignoring case.
            return setups
                .OrderByDescending(setup => FitsAllOf(setup, columns))
                .ThenByDescending(setup => setup.LastUsed == null ? DateTime.MinValue : setup.LastUsed.Value)
                .ThenBy(setup => setup.ConfigurationName, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// The columns a Setup looks for that the file doesn't have.
        /// </summary>
        public static List<string> MissingColumns(ImportConfiguration setup, IEnumerable<string> fileColumns)
        {
            // Columns are compared trimmed and ignoring case, so differences only in spacing or
            // case are not reported as missing.
            var columns = Columns(fileColumns);
            // Each missing column is listed once even when several fields read it, because the
            // Setup's columns are already distinct.
            return MandatoryColumns(setup).Where(column => !columns.Contains(column)).ToList();
        }

        /// <summary>
        /// What changed between two Setups, in words rather than numbers - "Sales value:
        /// Column C → Column G".
        /// </summary>
        public static List<string> DescribeChanges(ImportConfiguration before, ImportConfiguration after)
        {
            var changes = new List<string>();

            foreach (var field in after.FieldMappings ?? Enumerable.Empty<FieldMapping>())
            {
                // Fields are paired by FieldName with exact case; a field only in one of the two
                // Setups is not reported.
                var previous = (before.FieldMappings ?? Enumerable.Empty<FieldMapping>()).FirstOrDefault(item => item.FieldName == field.FieldName);
                if (previous == null)
                {
                    continue;
                }

                var was = DescribeValue(previous);
                var now = DescribeValue(field);

                // Changes in case alone are not reported, so "column c" against "Column C" adds
                // nothing.
                if (!string.Equals(was, now, StringComparison.OrdinalIgnoreCase))
                {
                    changes.Add(field.FieldDescription + ": " + was + " → " + now);
                }
            }

            // The posting and layout checks run only when the earlier Setup has those parts, so a
            // Setup gaining them for the first time reports no change there.
            if (before.HasPostingChoices && PostingRuleChanged(before, after))
            {
                changes.Add("How we post it in Tally");
            }

            if (before.HasSheetLayout && LayoutChanged(before, after))
            {
                changes.Add("Sheet or rows");
            }

            return changes;
        }

        private static bool PostingRuleChanged(ImportConfiguration before, ImportConfiguration after)
        {
            return before.IsBaseLedgerByRate != after.IsBaseLedgerByRate
                || before.IsTaxLedgerByRate != after.IsTaxLedgerByRate
                || before.IsRoundOff != after.IsRoundOff;
        }

        private static bool LayoutChanged(ImportConfiguration before, ImportConfiguration after)
        {
            return !string.Equals(before.SheetName, after.SheetName, StringComparison.OrdinalIgnoreCase)
                || before.HeaderFirstRow != after.HeaderFirstRow
                || before.HeaderLastRow != after.HeaderLastRow
                || before.FirstDataRow != after.FirstDataRow;
        }

        /// <summary>
        /// The column a field is read from, "fixed value" and the value when it takes a
        /// typed value instead, or "not set" when it has neither.
        /// </summary>
        public static string DescribeValue(string excelColumn, string fixedValue)
        {
            // A column wins over a fixed value, so a field with both is described by its column
            // only.
            var column = (excelColumn ?? string.Empty).Trim();
            if (column.Length > 0)
            {
                return column;
            }

            var value = (fixedValue ?? string.Empty).Trim();
            return value.Length > 0 ? "fixed value " + value : "not set";
        }

        private static string DescribeValue(FieldMapping field)
        {
            return DescribeValue(field.ExcelColumn, field.DefaultData);
        }

        private static bool FitsAllOf(ImportConfiguration setup, HashSet<string> columns)
        {
            var looksFor = MandatoryColumns(setup);
            // A Setup reading no columns never fits, even though it would pass the All test on any
            // file.
            return looksFor.Count > 0 && looksFor.All(columns.Contains);
        }

        private static List<string> MandatoryColumns(ImportConfiguration setup)
        {
            // A Setup with no field mappings looks for nothing, so it never fits and counts zero
            // columns.
            if (setup.FieldMappings == null)
            {
                return new List<string>();
            }

            return setup.FieldMappings
                .Select(field => (field.ExcelColumn ?? string.Empty).Trim())
                .Where(column => column.Length > 0)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        private static DateTime ImportedAt(ImportConfiguration setup)
        {
            // LastUsed counts only when later than LastModified; an edit after the last use makes
            // the edit time the one compared.
            return setup.LastUsed.HasValue && setup.LastUsed.Value > setup.LastModified
                ? setup.LastUsed.Value
                : setup.LastModified;
        }

        private static HashSet<string> Columns(IEnumerable<string> columns)
        {
            // Blank and whitespace-only column names are dropped so they cannot satisfy a Setup.
            return new HashSet<string>(
                columns
                    .Where(column => !string.IsNullOrWhiteSpace(column))
                    .Select(column => column.Trim()),
                StringComparer.OrdinalIgnoreCase);
        }
    }
}
