/*
 * Tracks the company chosen in the app and offers its name both as stored and with each ampersand
 * doubled for display.
 */
using System;

namespace ExcelToTally
{
    public class CurrentSelection
    {
        public string CompanyName
        {
            get 
            { 
                if (Company != null)
                    return Company.Name;
                return string.Empty;
            }
        }

        public string CompanyNameFormatted
        {
            get
            {
                if (string.IsNullOrEmpty(CompanyName))
                    return string.Empty;
                // Doubling turns "A & B" into "A && B", which WinForms text renders as one literal
                // ampersand.
                return CompanyName.Replace("&", "&&");
            }
        }

        public Company Company { get; set; }
        public CurrentSelection()
        {
            Company = new Company();
        }
    }
}
