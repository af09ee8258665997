using System;

namespace ExcelToTally
{
    /// <summary>
    /// Exception thrown when there's an issue connecting to Tally
    /// </summary>
    public class TallyConnectionException : Exception
    {
        public TallyErrorType ErrorType { get; }

        /// <summary>
        /// ErrorType is fixed at construction so handlers can branch on the kind of failure without
        /// parsing the message.
        /// </summary>
        public TallyConnectionException(TallyErrorType errorType, string message, Exception innerException = null)
            : base(message, innerException)
        {
            ErrorType = errorType;
        }
    }
}
