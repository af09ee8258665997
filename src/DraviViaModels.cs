using System;
using System.Collections.Generic;

namespace ExcelToTally
{
    // Response envelope: { success, data, message, errors }
    public class DraviViaApiResponse<T>
    {
        /// <summary>
        /// The success flag is separate from the payload, so callers read Data only when Success is
        /// true.
        /// </summary>
        public bool Success { get; set; }
        public T Data { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Holds the field-level errors, which may be set when Success is false.
        /// </summary>
        public List<DraviViaApiError> Errors { get; set; }
    }

    // Field-level validation error: { code, message, field }
    public class DraviViaApiError
    {
        public string Code { get; set; }
        public string Message { get; set; }
        public string Field { get; set; }
    }

    public class DraviViaUser
    {
        public string Id { get; set; }
        public int UserNumber { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public string UserType { get; set; }
        public bool EmailConfirmed { get; set; }

        // Full name, else first and last name, else the e-mail.
        public string DisplayName
        {
            get
            {
                // Example: with no full name, first "Ann" and last "" give "Ann"; with both names
                // blank the e-mail is shown, which may itself be null.
                if (!string.IsNullOrWhiteSpace(FullName))
                    return FullName;
                string combined = (FirstName + " " + LastName).Trim();
                return !string.IsNullOrEmpty(combined) ? combined : Email;
            }
        }
    }

    // Sign-in result: { User, AccessToken, RefreshToken, ExpiresIn }.
    public class DraviViaAuthResult
    {
        public DraviViaUser User { get; set; }
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        /// <summary>
        /// Token lifetime as returned by the service; no unit is applied here.
        /// </summary>
        public int ExpiresIn { get; set; }
    }

    // Page credits: total/used/available, maximum pages allowed per document.
    public class DraviViaCreditBalance
    {
        public int TotalPages { get; set; }
        /// <summary>
        /// Expected to equal TotalPages minus UsedPages, but this class does not enforce it.
        /// </summary>
        public int AvailablePages { get; set; }
        public int UsedPages { get; set; }
        public int MaxPagesPerDocument { get; set; }
    }

    // Excel export capability: unlimited files or the file quota left.
    public class DraviViaExcelCapability
    {
        public bool HasUnlimitedFiles { get; set; }
        /// <summary>
        /// Meaningful only when HasUnlimitedFiles is false.
        /// </summary>
        public int RemainingFiles { get; set; }
        public string Message { get; set; }

        // True when a file can still be downloaded: unlimited quota, or files left.
        public bool HasFilesLeft
        {
            // With unlimited files, RemainingFiles is ignored, even when it is zero.
            get { return HasUnlimitedFiles || RemainingFiles > 0; }
        }
    }

    // Refreshed token pair: { AccessToken, RefreshToken }.
    public class DraviViaTokenPair
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
    }
}
