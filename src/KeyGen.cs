/*
 * Builds a machine key from three ComputerInfo values and checks a stored key against the current
 * machine. Validate treats the key as a match when any single segment equals the current value, so
 * a machine passes after a change to one or two of the three parts.
 */
namespace ExcelToTally
{
    public class KeyGen
    {
        public static string Get()
        {
            // Format is CPU|BaseBoardSerial|C-volume-serial, each trimmed, e.g. "BFEB|XY12|1A2B";
            // an empty lookup leaves an empty segment such as "BFEB||1A2B".
            return $"{ComputerInfo.getCPUID().Trim()}|{ComputerInfo.GetMacDetails().Trim()}|{ComputerInfo.GetDriveDetails().Trim()}";
        }

        public static bool Validate(string rawKey)
        {
            if (string.IsNullOrEmpty(rawKey)) return false;
            
            // Split always returns at least one element, so the CPU check below always runs.
            string[] hardwareInfo = rawKey.Split('|');
            
            if (hardwareInfo.Length >= 1)
            {
                string tokenClientCPU = hardwareInfo[0];
                string computerCPU = ComputerInfo.getCPUID();

                // An early match returns true without running the other WMI queries; e.g.
                // "BFEB|XY12|1A2B" on a machine whose CPU ID is BFEB stops here.
                if (tokenClientCPU.Trim() == computerCPU.Trim())
                {
                    return true;
                }
            }
            
            // Check MAC address
            if (hardwareInfo.Length >= 2)
            {
                string tokenClientMac = hardwareInfo[1];
                // Empty MAC and drive segments are skipped rather than compared, unlike the CPU
                // segment above.
                if (!string.IsNullOrEmpty(tokenClientMac))
                {
                    string computerMac = ComputerInfo.GetMacDetails();
                    if (tokenClientMac.Trim() == computerMac.Trim())
                    {
                        return true;
                    }
                }
            }
            
            // Check drive
            if (hardwareInfo.Length >= 3)
            {
                string tokenClientDrive = hardwareInfo[2];
                if (!string.IsNullOrEmpty(tokenClientDrive))
                {
                    string driveDetail = ComputerInfo.GetDriveDetails();
                    if (tokenClientDrive.Trim() == driveDetail.Trim())
                    {
                        return true;
                    }
                }
            }
            
            return false;
        }
    }
}
