using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Row-level cleaning steps. Each step does nothing when a named column is absent from the
    /// table, so one sequence of steps serves sheets with different layouts.
    /// </summary>
    public static class RowSteps
    {
        public static void SetDate(DataRow row, string sourceColumn, string targetColumn)
        {
            if (!Has(row, sourceColumn) || !Has(row, targetColumn))
                return;
            // Overwrites the target even when it already holds a value, unlike CopyWhenEmpty and
            // SetConstant.
            row[targetColumn] = DateHelper.ToStandardDate(Text(row, sourceColumn));
        }

        public static void StandardiseDates(DataRow row, IEnumerable<string> columns)
        {
            foreach (string name in from name in columns where Has(row, name) select name)
                row[name] = DateHelper.ToStandardDate(Text(row, name));
        }

        /// <summary>Set a static value only when the cell is empty.</summary>
        public static void SetConstant(DataRow row, string column, string value)
        {
            if (!Has(row, column))
                return;
            // A cell holding only spaces counts as empty, because Text trims it.
            if (Text(row, column).Length == 0)
                row[column] = value;
        }

        public static void CopyWhenEmpty(DataRow row, string sourceColumn, string targetColumn)
        {
            if (!Has(row, sourceColumn) || !Has(row, targetColumn))
                return;
            if (Text(row, targetColumn).Length == 0)
                row[targetColumn] = row[sourceColumn];
        }

        /// <summary>Normalise and clean a GSTIN. Clears the cell when present
        /// but not a valid GSTIN, and reports that it did so.</summary>
        public static bool TidyGstin(DataRow row)
        {
            if (!Has(row, "GSTIN"))
                return false;
            // The normalised value is kept so that a cell that was blank to begin with can be told
            // apart from one that cleaning emptied.
            string raw = StateManager.NormalizeGSTIN(Text(row, "GSTIN"));
            string cleaned = StateManager.CleanGSTIN(raw);
            row["GSTIN"] = cleaned;
            // True only when something was entered and cleaning removed all of it. An empty cell
            // returns false.
            return raw.Length > 0 && cleaned.Length == 0;
        }

        /// <summary>Accepted values -> Tally vocabulary.</summary>
        public static void TidyRegistrationType(DataRow row)
        {
            if (!Has(row, "GST REGN TYPE"))
                return;
            row["GST REGN TYPE"] = TallyRegistrationTypes.Normalise(Text(row, "GST REGN TYPE"));
        }

        /// <summary>STATE and PLACE OF SUPPLY become the known state name.</summary>
        public static void TidyStates(DataRow row)
        {
            CanonicaliseState(row, "STATE");
            CanonicaliseState(row, "PLACE OF SUPPLY");
        }

        private static void CanonicaliseState(DataRow row, string column)
        {
            if (!Has(row, column))
                return;
            row[column] = StateManager.ToKnownStateName(Text(row, column));
        }

        /// <summary>Fill empty STATE, PLACE OF SUPPLY, COUNTRY and GST REGN TYPE
        /// from the GSTIN, falling back to PLACE OF SUPPLY and then the
        /// company state for the state.</summary>
        public static void SetFromGstin(DataRow row, string companyState)
        {
            if (!Has(row, "GSTIN"))
                return;
            // An invalid GSTIN yields no state and makes the registration type the one For(false)
            // gives.
            string gstin = Text(row, "GSTIN");
            bool valid = StateManager.IsValidGSTIN(gstin);
            string state = valid ? StateManager.GetStateNameFromGSTIN(gstin) : string.Empty;
            // The fallback order is the GSTIN's state, then PLACE OF SUPPLY, then the company
            // state. The same value then fills both STATE and PLACE OF SUPPLY.
            if (string.IsNullOrEmpty(state))
                state = Has(row, "PLACE OF SUPPLY") ? Text(row, "PLACE OF SUPPLY") : string.Empty;
            if (state.Length == 0)
                state = companyState;
            // These fills only touch empty cells, so values entered by the user or set by
            // TidyStates are kept.
            FillIfEmpty(row, "STATE", state);
            FillIfEmpty(row, "PLACE OF SUPPLY", state);
            FillIfEmpty(row, "COUNTRY", "India");
            FillIfEmpty(row, "GST REGN TYPE", TallyRegistrationTypes.For(valid));
        }

        /// <summary>Numeric value of a cell, or zero when absent / non-numeric.</summary>
        public static decimal Number(DataRow row, string column)
        {
            if (!Has(row, column))
                return 0m;
            decimal value;
            // The value is parsed from trimmed text, so "12.5" gives 12.5, while "abc" or a blank
            // cell gives 0 instead of throwing.
            return decimal.TryParse(Text(row, column), out value) ? value : 0m;
        }

        public static string Text(DataRow row, string column)
        {
            // Convert.ToString turns a DBNull cell into an empty string, so a null cell reads as
            // blank.
            return Convert.ToString(row[column]).Trim();
        }

        public static bool Has(DataRow row, string column)
        {
            // A null or empty column name counts as absent, so an unmapped column name is skipped
            // instead of failing.
            return !string.IsNullOrEmpty(column) && row.Table.Columns.Contains(column);
        }

        private static void FillIfEmpty(DataRow row, string column, string value)
        {
            if (Has(row, column) && Text(row, column).Length == 0)
                row[column] = value;
        }
    }
}
