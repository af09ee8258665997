using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Represents the result of a voucher pull operation
    /// </summary>
    public class VoucherPullResult
    {
        /// <summary>
        /// The XML request that was sent to Tally
        /// </summary>
        public string RequestXml { get; }

        /// <summary>
        /// The XML response received from Tally
        /// </summary>
        public string ResponseXml { get; }

        /// <summary>
        /// Keeping the sent XML beside the reply lets a caller log or inspect both halves of one
        /// exchange.
        /// </summary>
        public VoucherPullResult(string requestXml, string responseXml)
        {
            RequestXml = requestXml;
            ResponseXml = responseXml;
        }
    }
}
