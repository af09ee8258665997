using System;
using Microsoft.Win32;

namespace ExcelToTally
{
    /// <summary>
    /// Finds which .NET Framework 4.x is installed and whether it meets the program's need.
    /// </summary>
    public class NetFrameworkDetector
    {
        private const string NdpFullKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\";

        /// <summary>
        /// Reads the release number Windows records for .NET Framework 4.5 and later. Where no
        /// such record exists (a runtime that keeps no setup record, such as Mono), the runtime
        /// this program is running on is reported: a 4.x runtime is taken as meeting the need.
        /// </summary>
        public FrameworkVersionInfo DetectFramework()
        {
            var info = new FrameworkVersionInfo();
            try
            {
                using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                using (var ndpKey = baseKey.OpenSubKey(NdpFullKey))
                {
                    var release = ndpKey?.GetValue("Release");
                    if (release is int releaseKey)
                    {
                        info.ReleaseKey = releaseKey;
                        info.IsInstalled = true;
                        info.InstalledVersion = VersionOf(releaseKey);
                        info.MeetsRequirement = releaseKey >= info.RequiredReleaseKey;
                        return info;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to read the .NET Framework setup record", LogLevel.Debug);
            }

            var runtime = Environment.Version;
            info.IsInstalled = runtime.Major >= 4;
            info.InstalledVersion = runtime.ToString();
            info.MeetsRequirement = info.IsInstalled;
            return info;
        }

        /// <summary>
        /// The lowest release number of each 4.x version, as Microsoft lists them.
        /// </summary>
        private static string VersionOf(int releaseKey)
        {
            if (releaseKey >= 528040) return "4.8 or later";
            if (releaseKey >= 461808) return "4.7.2";
            if (releaseKey >= 461308) return "4.7.1";
            if (releaseKey >= 460798) return "4.7";
            if (releaseKey >= 394802) return "4.6.2";
            if (releaseKey >= 394254) return "4.6.1";
            if (releaseKey >= 393295) return "4.6";
            if (releaseKey >= 379893) return "4.5.2";
            if (releaseKey >= 378675) return "4.5.1";
            if (releaseKey >= 378389) return "4.5";
            return "4.0";
        }
    }
}
