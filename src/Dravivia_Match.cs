using System;
using System.Threading.Tasks;

namespace ExcelToTally
{
    /// <summary>
    /// The update check the Dravivia dashboard starts when it loads.
    /// </summary>
    public static class Dravivia_Match
    {
        /// <summary>
        /// Asks the release source whether a newer version exists, which leaves
        /// AppInfo.AvailableRelease set for the Install update menu. Failures are logged only, so
        /// the check never interrupts the dashboard; they give false.
        /// </summary>
        public static Task<bool> CheckForUpdateAsync()
        {
            return Task.Run(() =>
            {
                try
                {
                    return AppVersionManager.IsUpdateAvailable();
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, "Error checking updates (SX dashboard v2)", LogLevel.Warning);
                    return false;
                }
            });
        }
    }
}
