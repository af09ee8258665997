using System;

namespace ExcelToTally
{
    /// <summary>
    /// License renewal model
    /// </summary>
    public class Renewal
    {
        /// <summary>
        /// Both dates stay DateTime.MinValue until set.
        /// </summary>
        public DateTime ActivatedOn { get; set; }
        public DateTime ExpiresOn { get; set; }
    }
}
