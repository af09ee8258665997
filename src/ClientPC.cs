using System;

namespace ExcelToTally
{
    /// <summary>
    /// Client PC registration model
    /// </summary>
    public class ClientPC
    {
        /// <summary>
        /// Holds both a GUID and an integer identifier for the registered PC.
        /// </summary>
        public Guid ClientPCID { get; set; }
        public int PCID { get; set; }
    }
}
