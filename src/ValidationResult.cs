/*
 * Holds a validation outcome: a validity flag plus error and warning lists, created empty so
 * callers can add messages straight away.
 */
namespace ExcelToTally
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents the result of data validation
    /// </summary>
    public class ValidationResult
    {
        /// <summary>
        /// Adding to Errors leaves this flag unchanged, so callers set both.
        /// </summary>
        public bool IsValid { get; set; }
        public List<string> Errors { get; set; }
        public List<string> Warnings { get; set; }

        public ValidationResult(bool isValid = true)
        {
            IsValid = isValid;
            Errors = new List<string>();
            Warnings = new List<string>();
        }
    }
}
