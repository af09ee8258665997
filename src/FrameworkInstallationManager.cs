using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace ExcelToTally
{
    /// <summary>
    /// Downloads Microsoft's .NET Framework installer to the temp folder, runs it elevated and
    /// reports each step through ProgressChanged.
    /// </summary>
    public class FrameworkInstallationManager
    {
        private const string InstallerUrl = "https://download.microsoft.com/download/b/a/4/ba4a7e71-2906-4b2d-a0e1-80cf16844f5f/dotNetFx45_Full_setup.exe";

        private readonly bool silentInstall;
        private readonly string installerPath = Path.Combine(Path.GetTempPath(), "dotNetFx45_Full_setup.exe");

        public event EventHandler<InstallationProgressEventArgs> ProgressChanged;

        /// <param name="silentInstall">True runs the installer without its own window; false shows
        /// its progress window.</param>
        public FrameworkInstallationManager(bool silentInstall)
        {
            this.silentInstall = silentInstall;
        }

        /// <summary>
        /// Installs the framework unless it is already there. The download takes the first 70%
        /// of the progress, the installer the rest.
        /// </summary>
        public async Task<InstallationResult> InstallFrameworkAsync()
        {
            var result = await InstallAsync();
            // The form words the result itself.
            Report(100, string.Empty, true, result);
            return result;
        }

        /// <summary>
        /// Deletes the downloaded installer; a file still in use is left for the system to clear.
        /// </summary>
        public void CleanupInstaller()
        {
            try
            {
                if (File.Exists(installerPath))
                    File.Delete(installerPath);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to delete the .NET Framework installer", LogLevel.Debug);
            }
        }

        private async Task<InstallationResult> InstallAsync()
        {
            if (new NetFrameworkDetector().DetectFramework().MeetsRequirement)
                return InstallationResult.AlreadyInstalled;

            try
            {
                Report(0, "Downloading .NET Framework...");
                using (var client = new WebClient())
                {
                    client.DownloadProgressChanged += (s, e) => Report(e.ProgressPercentage * 70 / 100, "Downloading .NET Framework... " + e.ProgressPercentage + "%");
                    await client.DownloadFileTaskAsync(new Uri(InstallerUrl), installerPath);
                }
            }
            catch (WebException ex)
            {
                Logger.LogException(ex, "Failed to download the .NET Framework installer", LogLevel.Error);
                return InstallationResult.NetworkError;
            }

            try
            {
                Report(70, "Installing .NET Framework...");
                var startInfo = new ProcessStartInfo(installerPath, silentInstall ? "/q /norestart" : "/passive /norestart")
                {
                    UseShellExecute = true,
                    Verb = "runas"
                };
                using (var process = Process.Start(startInfo))
                {
                    await Task.Run(() => process.WaitForExit());
                    return ResultOf(process.ExitCode);
                }
            }
            catch (Win32Exception ex)
            {
                // 1223: the user said no to the elevation prompt.
                Logger.LogException(ex, "Failed to start the .NET Framework installer", LogLevel.Error);
                return ex.NativeErrorCode == 1223 ? InstallationResult.Cancelled : InstallationResult.PermissionDenied;
            }
        }

        /// <summary>
        /// The installer's documented exit codes: 0 done, 1641/3010 done with a restart pending,
        /// 1602 cancelled.
        /// </summary>
        private static InstallationResult ResultOf(int exitCode)
        {
            switch (exitCode)
            {
                case 0:
                case 1641:
                case 3010:
                    return InstallationResult.Success;
                case 1602:
                    return InstallationResult.Cancelled;
                default:
                    return InstallationResult.Failed;
            }
        }

        private void Report(int percent, string message, bool isCompleted = false, InstallationResult result = InstallationResult.Failed)
        {
            ProgressChanged?.Invoke(this, new InstallationProgressEventArgs
            {
                ProgressPercentage = percent,
                StatusMessage = message,
                IsCompleted = isCompleted,
                Result = result
            });
        }
    }
}
