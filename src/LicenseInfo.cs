/*
 * Holds the licence data that is read from and written to licence files. A shared base carries the
 * key, feature codes, dates, remaining days, client identity and smart-import quota. Two
 * subclasses each add a Package property: the older one stores it as an enum value, the newer one
 * as an ID-and-name object.
 */
using System;
using System.Collections.Generic;

namespace ExcelToTally
{
    public class LicenseInfo:object
    {
        public string RawKey { get; set; }
        public List<int> Features { get; set; }
        public string StartDate { get; set; }
        public string LastStartDate { get; set; }
        public int BalanceDays { get; set; }
        public string ExpiryDate { get; set; }
        public string ClientID { get; set; }
        public string ClientUID { get; set; }
        public Guid ClientGuid { get; set; }
        public Guid ClientPCGuid { get; set; }
        public string ClientName { get; set; }
        public bool IsSmartImportQuotaKnown { get; set; }
        public bool IsSmartImportUnlimited { get; set; }
        public int SmartImportSheetLimit { get; set; }
        public int SmartImportSheetsUsed { get; set; }
        public List<SmartImportUsageEntry> PendingSmartImportUsages { get; set; }
        /// <summary>
        /// Both lists start empty, so Features.AddRange in ValidationManager works on a freshly
        /// built object.
        /// </summary>
        public LicenseInfo()
        {
            Features = new List<int>();
            PendingSmartImportUsages = new List<SmartImportUsageEntry>();
        }
    }

    public class OldLicenseInfo : LicenseInfo
    {
        public PackageOptionOld Package { get; set; }
    }
    public class NewLicenseInfo : LicenseInfo
    {
        public NewLicenseInfo()
        {
            // Package starts as an empty object (ID 0, null Name), so a newly built licence has a
            // package to read.
            Package = new Package();
        }
        public Package Package { get; set; }
    }

    public class Package
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

}
