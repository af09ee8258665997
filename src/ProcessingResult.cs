using System.Collections.Generic;
using System.Data;

namespace ExcelToTally
{
    /// <summary>
    /// Processing result
    /// </summary>
    public class ProcessingResult
    {
        /// <summary>
        /// Gets whether processing was successful
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Gets the processed data
        /// </summary>
        public DataTable ProcessedData { get; set; }

        /// <summary>
        /// Gets the processing messages
        /// </summary>
        public List<string> Messages { get; set; }

        /// <summary>
        /// Gets the warnings
        /// </summary>
        public List<string> Warnings { get; set; }

        /// <summary>
        /// Gets the reverse charge bills
        /// </summary>
        public List<BillReference> ReverseChargeBills { get; set; }

        /// <summary>
        /// Number of rows whose GSTIN was cleared
        /// </summary>
        public int ClearedGstinRows { get; set; }

        /// <summary>
        /// Gets the renamed parties
        /// </summary>
        public List<RenamedParty> RenamedParties { get; set; }

        /// <summary>
        /// Gets the bill number gaps
        /// </summary>
        public List<BillGap> BillGaps { get; set; }

        /// <summary>
        /// Gets additional data
        /// </summary>
        public Dictionary<string, object> AdditionalData { get; set; }

        /// <summary>
        /// Initializes a new instance of the ProcessingResult class
        /// </summary>
        /// <param name="success">Whether successful</param>
        public ProcessingResult(bool success = true)
        {
            // All collections start empty rather than null, so callers can add messages and
            // warnings without checking for null first.
            Messages = new List<string>();
            Warnings = new List<string>();
            ReverseChargeBills = new List<BillReference>();
            RenamedParties = new List<RenamedParty>();
            BillGaps = new List<BillGap>();
            AdditionalData = new Dictionary<string, object>();
            // Defaults to true; the managers flip this to false only inside their catch blocks,
            // leaving any partial ProcessedData unset.
            Success = success;
        }
    }
}
