/*
 * Writes a STATICVARIABLES element holding the import-duplicates setting and the selected company
 * name into an open XML writer, for callers building a request description.
 */
using System.Xml;

namespace ExcelToTally
{
    public class AccountCommon
    {
        public static void AddCompanyTag(XmlWriter writer)
        {
            // With no company selected nothing is written, so the request carries neither
            // variable.
            if (string.IsNullOrEmpty(AppInfo.CurrentSelection.CompanyName))
            {
                // leave it
                return;
            }

            writer.WriteStartElement("STATICVARIABLES");

            // Import Duplicates on/off
            writer.WriteStartElement("IMPORTDUPS");
            writer.WriteString(AppInfo.OperationType);
            writer.WriteEndElement();

            // Company Name
            writer.WriteStartElement("SVCURRENTCOMPANY");
            string companyName = AppInfo.CurrentSelection.CompanyName;
            writer.WriteString(companyName);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
}
