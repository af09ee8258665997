using System;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Constructor defaults apply to a fresh instance and to any property missing from the
    /// serialized data.
    /// </summary>
    public class AppSettings
    {
        public AppSettings()
        {
            MappingSheetType = "OLDRNO";
            TallyVersion = TallyVersion.None;
            IsGstDetectionEnabled = true;
            IsBankAllocationEnabled = true;
            IsExceptionLoggingEnabled = true;
            ExceptionLogLevel = "Error";
            // Set here so a fresh instance always has a mapping. Serialized data holding an
            // explicit null would still replace it with null.
            TallyColumnMapping = new TallyColumnMapping();
        }

        public string MyProperty { get; set; }

        /// <summary>
        /// Sets the type of template that the system generates.
        /// </summary>
        public string MappingSheetType { get; set; }

        /// <summary>
        /// Selected tally version
        /// </summary>
        public TallyVersion TallyVersion { get; set; }

        /// <summary>
        /// Whether GST detection is enabled
        /// </summary>
        public bool IsGstDetectionEnabled { get; set; }

        /// <summary>
        /// Whether bank allocation is enabled
        /// </summary>
        public bool IsBankAllocationEnabled { get; set; }

        /// <summary>
        /// Enable detailed exception logging
        /// </summary>
        public bool IsExceptionLoggingEnabled { get; set; }

        /// <summary>
        /// Exception log level
        /// </summary>
        public string ExceptionLogLevel { get; set; }

        /// <summary>
        /// User has accepted terms and conditions
        /// </summary>
        public bool TermsAndConditionsAccepted { get; set; }

        /// <summary>
        /// Timestamp when terms were accepted
        /// </summary>
        public string TermsAcceptanceTimestamp { get; set; }

        /// <summary>
        /// Last version for which What's New was shown
        /// </summary>
        public string LastWhatsNewVersion { get; set; }

        /// <summary>
        /// Whether password lock is enabled for the application
        /// </summary>
        public bool IsPasswordLockEnabled { get; set; }

        /// <summary>
        /// Password hash
        /// </summary>
        public string PasswordHash { get; set; }

        /// <summary>
        /// Salt for password hashing
        /// </summary>
        public string PasswordSalt { get; set; }

        /// <summary>
        /// Number of hashing iterations used
        /// </summary>
        public int PasswordIterations { get; set; }

        /// <summary>
        /// Current failed password attempt counter
        /// </summary>
        public int PasswordFailedAttempts { get; set; }

        /// <summary>
        /// Lock timeout in UTC ticks
        /// </summary>
        public long PasswordLockedUntilUtcTicks { get; set; }

        /// <summary>
        /// Column mapping for manual source column selection
        /// </summary>
        public TallyColumnMapping TallyColumnMapping { get; set; }

    }

    /// <summary>
    /// Default mapping before any column is picked. The constructor fills every string with ""
    /// instead of null, so readers of a new instance can test for emptiness without null checks.
    /// </summary>
    public class TallyColumnMapping
    {
        public TallyColumnMapping()
        {
            // Defaults to row 2, which leaves row 1 free for a header line.
            DataStartRow = 2;
            // Holds the sentinel -1 until a row number is given. It carries ScriptIgnore, so it is
            // not written by JavaScriptSerializer and comes back as -1 after every save and load.
            DataEndRow = -1;
            // Also ScriptIgnore, so the sheet name is never persisted and resets to "" on each
            // load.
            SheetName = "";
            DateColumn = "";
            PartyColumn = "";
            InvoiceColumn = "";
            GstColumn = "";
            InvoiceValueColumn = "";
            TaxableValueColumn = "";
            CgstColumn = "";
            SgstColumn = "";
            IgstColumn = "";
            CessColumn = "";
        }

        /// <summary>
        /// Row number where data starts
        /// </summary>
        public int DataStartRow { get; set; }

        /// <summary>
        /// Row number where data ends
        /// </summary>
        [System.Web.Script.Serialization.ScriptIgnore]
        public int DataEndRow { get; set; }

        /// <summary>
        /// Sheet name to read from
        /// </summary>
        [System.Web.Script.Serialization.ScriptIgnore]
        public string SheetName { get; set; }

        public string GstColumn { get; set; }
        public string PartyColumn { get; set; }
        public string InvoiceColumn { get; set; }
        public string DateColumn { get; set; }
        public string InvoiceValueColumn { get; set; }
        public string TaxableValueColumn { get; set; }
        public string IgstColumn { get; set; }
        public string CgstColumn { get; set; }
        public string SgstColumn { get; set; }
        public string CessColumn { get; set; }
    }
}
