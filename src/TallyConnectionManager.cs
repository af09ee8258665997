using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Finds the companies open in Tally, for one server and port or for every known Tally.
    /// </summary>
    public static class TallyConnectionManager
    {
        private static List<Company> lastCompanies;

        /// <summary>
        /// Asks the Tally at <paramref name="server"/>:<paramref name="port"/> for its open
        /// companies, each stamped with that server and port. Never null: an unreachable Tally
        /// gives an empty list. With <paramref name="silent"/> connection errors are only logged.
        /// </summary>
        public static List<Company> GetCompaniesFromConnection(string server, string port, bool silent)
        {
            if (AppInfo.CurrentSelection.Company == null)
                AppInfo.CurrentSelection.Company = new Company();

            // Requests always go to the selected company's server and port, so they are swapped in
            // for this fetch, with no company named, and restored afterwards.
            var selected = AppInfo.CurrentSelection.Company;
            var savedServer = selected.TallyServer;
            var savedPort = selected.TallyPort;
            var savedName = selected.Name;
            try
            {
                selected.TallyServer = server;
                selected.TallyPort = port;
                selected.Name = string.Empty;

                var companies = new PullTallyDataManager { doNotThrowError = silent }.GetCompany() ?? new List<Company>();
                foreach (var company in companies)
                {
                    company.TallyServer = server;
                    company.TallyPort = port;
                }
                return companies;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, $"Failed to fetch companies from {server}:{port}", LogLevel.Warning);
                if (!silent)
                    ErrorHandler.HandleError(ex);
                return new List<Company>();
            }
            finally
            {
                selected.TallyServer = savedServer;
                selected.TallyPort = savedPort;
                selected.Name = savedName;
            }
        }

        /// <summary>
        /// The companies of every saved or running Tally that answers. An empty list means no
        /// Tally is connected. Without <paramref name="forceUpdate"/> the last list is reused.
        /// </summary>
        public static List<Company> GetCompaniesFromAllTallyInstances(bool forceUpdate)
        {
            if (!forceUpdate && lastCompanies != null)
                return lastCompanies.ToList();

            var companies = new List<Company>();
            foreach (var installation in TallyDiagnosticsManager.GetConfiguredRunningInstances())
            {
                if (string.IsNullOrEmpty(installation.Port))
                    continue;

                // Local instances are reached through localhost, as the diagnostics test them.
                string server = installation.IsRemote ? (installation.Server ?? "localhost") : "localhost";
                var found = GetCompaniesFromConnection(server, installation.Port, true);
                installation.IsConnectable = found.Count > 0;
                foreach (var company in found)
                {
                    company.WindowTitle = installation.Name;
                    companies.Add(company);
                }
            }

            lastCompanies = companies;
            return companies.ToList();
        }
    }
}
