/*
 * Reads machine identifiers through WMI queries and returns each one as a string. Every method
 * catches any exception, logs it at Debug level and returns an empty string, so callers get ""
 * instead of an error when WMI is unavailable or a property is missing. Methods that read a
 * property with ToString() fail on a null value and fall into that empty-string path, while those
 * using Convert.ToString turn null into "" directly. Most methods stop at the first instance
 * returned, but two keep overwriting and so return the last one.
 */
using System;
using System.Management;

namespace ExcelToTally
{
    public class ComputerInfo
    {
        public static string GetPhysicalMemorySerial()
        {
            string serial = string.Empty;
            try
            {
                ManagementObjectSearcher searcher =
                    new ManagementObjectSearcher("root\\CIMV2",
                    "SELECT * FROM Win32_IDEController");

                // No break here, so with several IDE controllers the DeviceID of the last one
                // enumerated is returned.
                foreach (ManagementObject share in searcher.Get())
                {
                    serial = Convert.ToString(share["DeviceID"]);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to get physical memory serial", LogLevel.Debug);
            }
            return serial;
        }

        public static string GetHDDSerial()
        {
            string serial = string.Empty;
            try
            {
                using (ManagementObjectSearcher objCDrive =
                    new ManagementObjectSearcher("root\\CIMV2",
                    "SELECT * FROM Win32_DiskDrive"))
                {
                    // Only the first disk drive's Caption is taken; with no drives the empty
                    // default is returned.
                    foreach (ManagementObject wmi_HD in objCDrive.Get())
                    {
                        serial = wmi_HD["Caption"].ToString();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to get HDD serial", LogLevel.Debug);
            }
            return serial;
        }

        public static string getOSInstallDate()
        {
            string serial = string.Empty;
            try
            {
                using (ManagementObjectSearcher searcher =
                    new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_OperatingSystem"))
                {
                    // With several OS instances the last InstallDate wins; the raw WMI date string
                    // is returned unparsed.
                    foreach (ManagementObject share in searcher.Get())
                    {
                        serial = share["InstallDate"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to get OS install date", LogLevel.Debug);
            }
            return serial;
        }

        public static string getCPUID()
        {
            string cpu_info = "";
            try
            {
                ManagementClass myManagementClass = new ManagementClass("win32_processor");
                ManagementObjectCollection myManagementObjectCollection = myManagementClass.GetInstances();
                foreach (ManagementObject myManagementObject in myManagementObjectCollection)
                {
                    // The result is still empty on the first pass, so this always takes the first
                    // processor and then breaks.
                    if (cpu_info == "")
                    {
                        cpu_info = myManagementObject.Properties["processorID"].Value.ToString();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to get CPU ID", LogLevel.Debug);
            }
            return cpu_info;
        }

        public static string GetProcessor()
        {
            string serial = string.Empty;
            try
            {
                ManagementObjectSearcher searcher =
                    new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_Processor");

                // Same property as getCPUID, but queried through a searcher and read with
                // Convert.ToString, so a null ProcessorId yields "" rather than an exception.
                foreach (ManagementObject share in searcher.Get())
                {
                    serial = Convert.ToString(share["ProcessorId"]);
                    break;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to get processor info", LogLevel.Debug);
            }
            return serial;
        }

        public static string GetDriveDetails()
        {
            string DriveInfo = string.Empty;
            // Always the C: drive; the query path becomes win32_logicaldisk.deviceid="C:".
            string Drive = "C";
            try
            {
                ManagementObject manageObject = new ManagementObject("win32_logicaldisk.deviceid=\"" + Drive + ":\"");
                manageObject.Get();
                DriveInfo = manageObject["VolumeSerialNumber"].ToString();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to get drive details", LogLevel.Debug);
            }
            return DriveInfo;
        }

        public static string GetMacDetails()
        {
            try
            {
                ManagementObjectSearcher searcher =
                    new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_BaseBoard");

                // Returns the SerialNumber of the first Win32_BaseBoard instance, or "" when there
                // is none or the query fails.
                foreach (ManagementObject share in searcher.Get())
                {
                    return Convert.ToString(share["SerialNumber"]);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to get MAC details", LogLevel.Debug);
            }
            return string.Empty;
        }
    }
}
