/*
 * Holds the result of a .NET Framework check: what is installed and its release key, next to the
 * required version and release key.
 */
namespace ExcelToTally
{
    public class FrameworkVersionInfo
    {
        public bool IsInstalled { get; set; }
        public string InstalledVersion { get; set; }
        public bool MeetsRequirement { get; set; }
        public int ReleaseKey { get; set; }
        public string RequiredVersion { get; set; } = "4.5 or later";
        public int RequiredReleaseKey { get; set; } = 378389;
    }
}
