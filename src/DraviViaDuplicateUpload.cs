/*
 * Describes an upload that matches an earlier one: the earlier document, its state as one of three
 * constant strings, and a title and warning text.
 */
namespace ExcelToTally
{
    public class DraviViaDuplicateUpload
    {
        public const string ConvertedState = "Converted";
        public const string StillConvertingState = "StillConverting";
        public const string FailedState = "Failed";

        public bool IsDuplicate { get; set; }

        public string EarlierDocumentId { get; set; }

        public string FileName { get; set; }

        public string Status { get; set; }

        public string EarlierUploadState { get; set; }

        public string Title { get; set; }

        public string WarningMessage { get; set; }

        public bool IsAlreadyConverted
        {
            // Both flags use case-sensitive ==, so a differently cased state, or FailedState, sets
            // neither.
            get { return EarlierUploadState == ConvertedState; }
        }

        public bool IsStillConverting
        {
            get { return EarlierUploadState == StillConvertingState; }
        }
    }
}
