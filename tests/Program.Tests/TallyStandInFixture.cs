using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExcelToTally.Tests
{
    /// <summary>
    /// Runs the Tally stand-in (stubs/TallyStandIn) on a free local port with its example seed,
    /// and selects its company "Demo Traders" as the program would from CurrentSelection.json.
    /// Each test class that uses it gets a fresh stand-in.
    /// </summary>
    public sealed class TallyStandInFixture : IDisposable
    {
        public const string CompanyName = "Demo Traders";

        private readonly Process process;

        public string Port { get; }

        public TallyStandInFixture()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "TallyStandIn", "bin", "Debug", "net48");
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port.ToString();
            probe.Stop();

            process = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(folder, "TallyStandIn.exe")}\" {Port} \"{Path.Combine(folder, "seed.xml")}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            });
            // The first line is written once the listener is up.
            process.StandardOutput.ReadLine();
            BehindLicenceCheck();
            SelectCompany();
        }

        /// <summary>
        /// The state the program is in once its start has passed the licence check with no
        /// licence features (ValidationManager.Validate leaves an empty licence) and read the
        /// settings.
        /// </summary>
        public static void BehindLicenceCheck()
        {
            if (AppInfo.LicenseInfo == null)
                AppInfo.LicenseInfo = new NewLicenseInfo();
            SettingsManager.ReadSetting();
        }

        /// <summary>Points the program's selection at the stand-in's company.</summary>
        public void SelectCompany()
        {
            AppInfo.CurrentSelection = new CurrentSelection
            {
                Company = new Company { Name = CompanyName, TallyServer = "127.0.0.1", TallyPort = Port }
            };
        }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
            process.Dispose();
        }
    }
}
