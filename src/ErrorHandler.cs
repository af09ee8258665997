using System;

namespace ExcelToTally
{
    /// <summary>
    /// Centralized error handling and logging.
    /// </summary>
    public class ErrorHandler
    {
        /// <summary>
        /// Handles an exception by logging it and showing an error dialog.
        /// </summary>
        public static void HandleError(Exception ex, string message = "", ErrorType errorType = ErrorType.None)
        {
            Logger.LogException(ex, message, LogLevel.Error);
            // The dialog receives the full exception text, including the stack trace, and blocks
            // until it is closed.
            var formShowError = new frmShowError(ex.ToString(), message, errorType);
            formShowError.ShowDialog();
        }

        /// <summary>
        /// Handles an error message by logging and showing an error dialog.
        /// </summary>
        public static void HandleError(string message, ErrorType errorType = ErrorType.None)
        {
            // With no exception, "Error" takes the place of the details text in the dialog.
            Logger.LogException((Exception)null, message, LogLevel.Error);
            var formShowError = new frmShowError("Error", message, errorType);
            formShowError.ShowDialog();
        }
    }
}
