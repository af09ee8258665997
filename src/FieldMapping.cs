using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// One Tally field the user can feed from the Excel sheet. A mapping can reference an Excel
    /// column, hold a default value typed on the mapping screen, carry fixed-value choices,
    /// or any combination.
    /// </summary>
    public class FieldMapping
    {
        public string FieldName { get; set; }
        public string FieldDescription { get; set; }
        public string ExcelColumn { get; set; }

        /// <summary>
        /// Default value used when the field has no (or an unmatched) Excel column selected,
        /// or the column is blank on a row.
        /// </summary>
        public string DefaultData { get; set; }
        public bool IsMandatory { get; set; }
        public bool IsVisible { get; set; }
        public bool CanAutoMap { get; set; }

        /// <summary>Marks a field whose figures are money amounts.</summary>
        public bool IsAmount { get; set; }

        public List<string> AutoMapKeywords { get; set; }

        /// <summary>
        /// Fixed-value options offered for the field instead of spreadsheet columns.
        /// </summary>
        public List<string> FixedValueChoices { get; set; }

        /// <summary>True for fields answered by a fixed-value choice rather than a spreadsheet column.</summary>
        public bool HasFixedValueChoices => FixedValueChoices != null && FixedValueChoices.Count > 0;

        /// <summary>A field is set up once it names a column or carries a typed default.</summary>
        public bool HasValue => !string.IsNullOrEmpty(ExcelColumn) || !string.IsNullOrEmpty(DefaultData);

        public FieldMapping Copy()
        {
            // The copy is shallow, so AutoMapKeywords and FixedValueChoices are shared with the
            // original; replace those lists rather than editing them in place.
            return (FieldMapping)MemberwiseClone();
        }

        /// <summary>
        /// Text to use for this field on one source row. Amount fields go through
        /// Money.RoundText; a non-blank value in the named Excel column wins over the typed
        /// default.
        /// </summary>
        public string ReadFrom(DataRow sourceRow)
        {
            // If the named column is absent from this sheet, the check falls through to the
            // default instead of throwing.
            if (!string.IsNullOrEmpty(ExcelColumn) && sourceRow.Table.Columns.Contains(ExcelColumn))
            {
                // A DBNull cell converts to an empty string, so null, blank and whitespace-only
                // cells all fall back to the default.
                string sourceValue = Convert.ToString(sourceRow[ExcelColumn]).Trim();
                if (sourceValue.Length > 0)
                {
                    // Only spreadsheet values are rounded; a typed default is returned as entered.
                    return IsAmount ? Money.RoundText(sourceValue) : sourceValue;
                }
            }

            // This never returns null, so callers get an empty string when neither a column value
            // nor a default exists.
            return DefaultData ?? string.Empty;
        }

        public FieldMapping()
        {
            // New mappings are visible and auto-mappable with an empty keyword list, while
            // FixedValueChoices stays null and HasFixedValueChoices is false.
            IsVisible = true;
            CanAutoMap = true;
            AutoMapKeywords = new List<string>();
        }

        public FieldMapping(string fieldName, string description, bool isMandatory = false) : this()
        {
            FieldName = fieldName;
            FieldDescription = description;
            IsMandatory = isMandatory;
            // An empty column keeps HasValue false until a column or default is chosen.
            ExcelColumn = "";
        }

        public FieldMapping AsAmount()
        {
            // This returns the same instance so it can be chained onto the constructor in field
            // lists.
            IsAmount = true;
            return this;
        }
    }
}
