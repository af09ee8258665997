using System;

namespace ExcelToTally
{
    /// <summary>
    /// Checks on values read from the licence.
    /// </summary>
    public static class ValidationHelper
    {
        /// <summary>
        /// True when the GUID was set, i.e. is not all zeros.
        /// </summary>
        public static bool IsValidGuid(Guid value)
        {
            return value != Guid.Empty;
        }
    }
}
