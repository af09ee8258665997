using System.Collections.Generic;

namespace ExcelToTally
{
    /// <summary>
    /// Estimated pages and credits are nullable, so null means not provided rather than zero.
    /// Sheets can list workbook sheets to pick from.
    /// </summary>
    public class DraviViaUploadResult
    {
        public bool Success { get; set; }

        public string DocumentId { get; set; }

        public string FileName { get; set; }

        public string Status { get; set; }

        public string ErrorCode { get; set; }

        public string ErrorMessage { get; set; }

        public int? EstimatedPages { get; set; }

        public int? CreditsToBeDeducted { get; set; }

        public bool RequiresPassword { get; set; }

        public List<DraviViaExcelSheet> Sheets { get; set; }

        /// <summary>
        /// The local file that was uploaded; set by the dashboard, not sent by the server, so a
        /// password retry can send the same file again.
        /// </summary>
        public string SourcePath { get; set; }
    }
}
