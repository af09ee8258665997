/*
 * Checks in order that a company is selected, that its Tally server and port are set, that the
 * Tally there lists at least one open company, and that the selected company is among them. The
 * first check that fails returns a not-ready result carrying a message for the user.
 */
using System;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Whether an export can go to Tally now: a company is selected, its Tally answers and has
    /// the company open.
    /// </summary>
    public class TallyReadiness
    {
        public bool IsReady { get; private set; }
        public string Message { get; private set; }

        public static TallyReadiness Check()
        {
            var company = AppInfo.CurrentSelection?.Company;
            if (company == null || string.IsNullOrEmpty(company.Name))
                return NotReady("No Tally company is selected. Open the program, choose your company and try again.");

            if (string.IsNullOrEmpty(company.TallyServer) || string.IsNullOrEmpty(company.TallyPort))
                return NotReady($"The Tally connection of \"{company.Name}\" is not set. Open the program and choose the company again.");

            // The fetch is silent, so an unreachable Tally shows up here as an empty list rather
            // than an error dialog.
            var open = TallyConnectionManager.GetCompaniesFromConnection(company.TallyServer, company.TallyPort, true);
            if (open.Count == 0)
                return NotReady($"Tally is not reachable at {company.TallyServer}:{company.TallyPort}. Start Tally with the company open and try again.");

            // Names are compared ignoring case, so "abc traders" open in Tally matches a selected
            // "ABC Traders".
            if (!open.Any(c => string.Equals(c.Name, company.Name, StringComparison.OrdinalIgnoreCase)))
                return NotReady($"The company \"{company.Name}\" is not open in Tally. Open it in Tally and try again.");

            return new TallyReadiness { IsReady = true, Message = string.Empty };
        }

        private static TallyReadiness NotReady(string message)
        {
            return new TallyReadiness { IsReady = false, Message = message };
        }
    }
}
