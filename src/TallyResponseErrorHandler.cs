/*
 * Inspects a Tally response for a LINEERROR and, when that error says a voucher date is out of
 * range, shows a dialog explaining how to fix the company's financial year and lets the user
 * retry. ProcessResponse drives the flow: IsErrorResponse extracts the error text,
 * IsOutOfRangeDateError pulls the date out of it, and HandleOutOfRangeDateError shows the dialog.
 * On Retry it runs the caller's callback and checks the new response with IsErrorResponse again.
 * The outcome comes back as a TallyResponseResult whose FinalResponse is the original or the
 * retried response.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace ExcelToTally
{
    public class TallyResponseErrorHandler
    {
        /// <summary>
        /// Any response without a LINEERROR, and any LINEERROR other than the out-of-range date
        /// message, comes back as Success with the response unchanged; only the date error reaches
        /// the dialog.
        /// </summary>
        public static TallyResponseResult ProcessResponse(string response, Func<string> retryCallback)
        {
            // First check if this is an error response
            if (IsErrorResponse(response, out string errorText))
            {
                // Check for the specific out-of-range date error
                if (IsOutOfRangeDateError(errorText, out string dateString))
                {
                    return HandleOutOfRangeDateError(dateString, retryCallback);
                }
            }
            
            // If it's not an error or not the specific error we're handling, return as success
            return new TallyResponseResult { Success = true, FinalResponse = response };
        }

        private static bool IsErrorResponse(string response, out string errorText)
        {
            // The out value stays null whenever the method returns false.
            errorText = null;
            
            if (string.IsNullOrWhiteSpace(response))
                return false;
                
            try
            {
                var xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(response);
                
                // The XPath // finds a LINEERROR at any depth, and only the first one is read.
                var errorNode = xmlDocument.SelectSingleNode("//LINEERROR");
                if (errorNode != null)
                {
                    // An empty LINEERROR still counts as an error, with an empty string as its
                    // text.
                    errorText = errorNode.InnerText;
                    return true;
                }
            }
            catch (XmlException)
            {
                // If it's not valid XML, it's not a valid XML error response
                return false;
            }
            catch (Exception ex)
            {
                // Failures other than malformed XML are logged as a warning, and the response is
                // then treated as not an error.
                Logger.LogException(ex, "Error while parsing Tally response", LogLevel.Warning);
                return false;
            }
            
            return false;
        }

        private static bool IsOutOfRangeDateError(string errorText, out string dateString)
        {
            dateString = null;
            
            // Check if this is the specific out-of-range date error
            var dateMatch = System.Text.RegularExpressions.Regex.Match(
                errorText, 
                @"The date\s+([0-9]{1,2}[-/][0-9]{1,2}[-/][0-9]{4})\s+is Out of Range!",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            
            // The pattern wants one or two digits, a dash or slash, one or two digits, a separator
            // and four digits, matched case-insensitively; for "The date 1-4-2023 is Out of
            // Range!" group 1 is "1-4-2023".
            if (dateMatch.Success)
            {
                dateString = dateMatch.Groups[1].Value;
                return true;
            }
            
            return false;
        }

        private static TallyResponseResult HandleOutOfRangeDateError(string dateString, Func<string> retryCallback)
        {
            // The date is reformatted for the dialog text, falling back to the raw string if it
            // cannot be read.
            var formattedDate = FormatDateForDisplay(dateString);

            // A proper UI dialog, not a plain MessageBox.
            var title  = "Export failed — Voucher date is outside company financial year";
            var reason = "The voucher date " + formattedDate + " is not within the company's financial year in Tally.";
            var action = "Fix:\r\n" +
                "1. Open Alter Company in Tally.\r\n" +
                "2. Set Financial year beginning so that " + formattedDate + " falls inside the range.\r\n" +
                "3. Example: For FY 2024\u201325, set 01-Apr-2024.\r\n" +
                "4. Save and retry export.";

            using (var dialog = new frmMessageBox(title, reason, action, "Retry", "Ignore"))
            {
                // DialogResult.Yes is taken as the Retry button; any other result, including
                // closing the dialog, is reported as a cancel.
                if (dialog.ShowDialog() == DialogResult.Yes)
                {
                    // User clicked Retry, call the callback to retry the export
                    if (retryCallback != null)
                    {
                        // The callback runs on the same thread that showed the dialog, so that
                        // thread waits for the re-send to finish.
                        var retryResponse = retryCallback();
                        
                        // Check if the retry was successful
                        if (!IsErrorResponse(retryResponse, out string retryErrorText))
                        {
                            // The retried response is judged only by whether it has a LINEERROR,
                            // so a second out-of-range error is not put to the user again.
                            return new TallyResponseResult 
                            { 
                                Success = true, 
                                FinalResponse = retryResponse 
                            };
                        }
                        else
                        {
                            // If still an error, return the error response
                            return new TallyResponseResult 
                            { 
                                Success = false, 
                                FinalResponse = retryResponse,
                                ErrorMessage = "Export failed after retry - error still exists"
                            };
                        }
                    }
                    else
                    {
                        // Without a callback a Retry cannot be carried out, so it ends as a
                        // failure with no response.
                        return new TallyResponseResult 
                        { 
                            Success = false, 
                            ErrorMessage = "Retry requested but callback not provided"
                        };
                    }
                }
                else
                {
                    // Ignore on the dialog leads here, leaving the out-of-range error unresolved.
                    return new TallyResponseResult 
                    { 
                        Success = false,
                        ErrorMessage = "User cancelled the operation"
                    };
                }
            }
        }

        private static TallyResponseResult HandleRegularError(string errorText, Func<string> retryCallback)
        {
            // A proper UI dialog, not a plain MessageBox.
            const string title  = "Tally Export Error";
            const string reason = "An error occurred while exporting to Tally:";

            using (var dialog = new frmMessageBox(title, reason, errorText, "Retry", "Cancel"))
            {
                if (dialog.ShowDialog() == DialogResult.Yes)
                {
                    // User clicked Retry, call the callback to retry the export
                    if (retryCallback != null)
                    {
                        var retryResponse = retryCallback();
                        
                        // Check if the retry was successful
                        if (!IsErrorResponse(retryResponse, out string retryErrorText))
                        {
                            return new TallyResponseResult 
                            { 
                                Success = true, 
                                FinalResponse = retryResponse 
                            };
                        }
                        else
                        {
                            // If still an error, return the error response
                            return new TallyResponseResult 
                            { 
                                Success = false, 
                                FinalResponse = retryResponse,
                                ErrorMessage = "Export failed after retry"
                            };
                        }
                    }
                    else
                    {
                        return new TallyResponseResult 
                        { 
                            Success = false, 
                            ErrorMessage = "Retry requested but callback not provided"
                        };
                    }
                }
                else
                {
                    return new TallyResponseResult 
                    { 
                        Success = false,
                        ErrorMessage = "User cancelled the operation"
                    };
                }
            }
        }

        private static string FormatDateForDisplay(string dateString)
        {
            try
            {
                // Parse the date string and format it nicely
                var parts = dateString.Split(new[] { '-', '/' });
                // Parts are read as day, month, year; for "5-4-2023" this gives 5 April 2023,
                // shown as "05-Apr-2023" with the month abbreviation of the current culture.
                if (parts.Length == 3)
                {
                    int day = int.Parse(parts[0]);
                    int month = int.Parse(parts[1]);
                    int year = int.Parse(parts[2]);
                    
                    // An impossible date such as 31-02-2024 throws here, and the catch returns the
                    // original text.
                    var date = new DateTime(year, month, day);
                    return date.ToString("dd-MMM-yyyy");
                }
            }
            catch
            {
                // If parsing fails, return the original string
            }
            
            // Strings that do not split into three parts are also returned as given.
            return dateString;
        }
    }
}
