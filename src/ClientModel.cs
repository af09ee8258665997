/*
 * Holds one client's identity, contact details, licence package, renewal dates and status for
 * license management and service communication. ClientPC and Renewal start as empty instances, so
 * their members can be read at once, while Package stays null until set.
 */
using System;

namespace ExcelToTally
{
    /// <summary>
    /// Client data model for license management and service communication
    /// </summary>
    public class ClientModel
    {
        public Guid ClientID { get; set; }
        public int ClientUID { get; set; }
        public ClientPC ClientPC { get; set; } = new ClientPC();
        public string FirmName { get; set; }
        public string ContactPerson { get; set; }
        public string ContactNo { get; set; }
        public string EmailID { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string GSTNo { get; set; }
        public string FeatureString { get; set; }
        /// <summary>
        /// Nullable, so a missing sheet limit is kept apart from a limit of zero; the unlimited
        /// flag and the used count start at false and 0.
        /// </summary>
        public int? SmartImportSheetLimit { get; set; }
        public bool IsSmartImportUnlimited { get; set; } = false;
        public int SmartImportSheetsUsed { get; set; } = 0;
        public Package Package { get; set; }
        public Renewal Renewal { get; set; } = new Renewal();
        public ClientStatus Status { get; set; }
    }
}
