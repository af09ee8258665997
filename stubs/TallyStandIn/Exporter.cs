// Stand-in for Tally's HTTP XML server, used to run the program here: "Export" requests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.XPath;

namespace TallyStandIn
{
    /// <summary>
    /// Answers export requests from the store: collections (TYPE in the TDL COLLECTION) under
    /// ENVELOPE/BODY/DATA/COLLECTION, and the Voucher Register report as TALLYMESSAGE/VOUCHERs.
    /// Company and TaxUnit list every company, in seed order (one tax unit each, so the nth tax
    /// unit is the nth company's); the rest come from the SVCURRENTCOMPANY company (the first
    /// when none is named), vouchers within SVFROMDATE..SVTODATE when both are given.
    /// </summary>
    public static class Exporter
    {
        private static readonly string[] KindsWithParent = { "LEDGER", "GROUP", "STOCKITEM", "STOCKGROUP", "COSTCENTRE" };

        public static XElement Run(XDocument request, List<Company> companies)
        {
            XElement header = request.Root.Element("HEADER");
            string type = ((string)header?.Element("TYPE") ?? string.Empty).Trim();
            string id = ((string)header?.Element("ID") ?? string.Empty).Trim();
            string companyName = Static(request, "SVCURRENTCOMPANY");
            Company company = companyName.Length == 0
                ? companies.FirstOrDefault()
                : companies.FirstOrDefault(c => string.Equals(c.Name, companyName, StringComparison.OrdinalIgnoreCase));
            if (company == null)
                return Error("Company '" + companyName + "' is not loaded");

            DateTime? from = Company.ParseDate(Static(request, "SVFROMDATE"));
            DateTime? to = Company.ParseDate(Static(request, "SVTODATE"));
            List<XElement> vouchers = company.Vouchers
                .Where(v => from == null || to == null || InRange((string)v.Element("DATE"), from.Value, to.Value))
                .OrderBy(v => (string)v.Element("DATE"))
                .ToList();

            if (string.Equals(type, "Data", StringComparison.OrdinalIgnoreCase))
            {
                // Only the Voucher Register report is answered here; any other report ID gives a
                // LINEERROR, whereas Tally serves its other reports too.
                if (!string.Equals(id, "Voucher Register", StringComparison.OrdinalIgnoreCase))
                    return Error("Report '" + id + "' is not known to the stand-in");
                string voucherType = Static(request, "VOUCHERTYPENAME");
                return VoucherData(company, vouchers.Where(v => voucherType.Length == 0 || SameText(Importer.VoucherType(v), voucherType)));
            }

            XElement collection = request.Descendants("COLLECTION").FirstOrDefault();
            if (!string.Equals(type, "Collection", StringComparison.OrdinalIgnoreCase) || collection == null)
                return Error("Request type '" + type + "' is not known to the stand-in");

            string kind = ((string)collection.Element("TYPE") ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();
            IEnumerable<XElement> items;
            switch (kind)
            {
                case "COMPANY":
                    items = companies.Select(CompanyElement);
                    break;
                case "TAXUNIT":
                    items = companies.Select(TaxUnitElement);
                    break;
                case "VOUCHER":
                    string filter = (string)collection.Element("FILTER");
                    if (filter == null)
                    {
                        items = vouchers;
                        break;
                    }
                    string formula = (string)request.Descendants("SYSTEM").FirstOrDefault(s => (string)s.Attribute("NAME") == filter) ?? string.Empty;
                    // Only a filter formula of the form $VoucherTypeName = "..." is understood
                    // here, and anything else gives a LINEERROR, whereas Tally evaluates the TDL
                    // formula itself.
                    Match match = Regex.Match(formula, "^\\s*\\$VoucherTypeName\\s*=\\s*\"(.*)\"\\s*$", RegexOptions.IgnoreCase);
                    if (!match.Success)
                        return Error("Formula '" + formula + "' is not known to the stand-in");
                    items = vouchers.Where(v => SameText(Importer.VoucherType(v), match.Groups[1].Value));
                    break;
                case "VOUCHERS:LEDGER":
                    Master ledger = company.Find("LEDGER", (string)collection.Element("CHILDOF") ?? string.Empty);
                    items = vouchers.Where(v => ledger != null && v.Descendants("LEDGERNAME").Concat(v.Elements("PARTYLEDGERNAME")).Any(e => ledger.Has(e.Value)));
                    break;
                default:
                    items = company.Of(kind).Select(MasterElement);
                    break;
            }

            return Envelope(new XElement("DATA", new XElement("COLLECTION", items.Select(i => new XElement(i)))));
        }

        private static XElement CompanyElement(Company company)
        {
            return new XElement("COMPANY", new XAttribute("NAME", company.Name),
                new XElement("NAME", company.Name),
                new XElement("PINCODE", company.PinCode),
                new XElement("STATENAME", company.StateName));
        }

        private static XElement TaxUnitElement(Company company)
        {
            return new XElement("TAXUNIT", new XAttribute("NAME", company.Name),
                new XElement("GSTEINVBILLFROMPLACE", company.Place),
                new XElement("USEDFOR", "GST"),
                new XElement("GSTREGNUMBER", company.Gstin));
        }

        /// <summary>A master as the program's pulls read it: a UNIT holds only its NAME; the others
        /// hold PARENT, their details, and LANGUAGENAME.LIST/NAME.LIST (name, then aliases) as the
        /// last child.</summary>
        private static XElement MasterElement(Master master)
        {
            if (master.Kind == "UNIT")
                return new XElement("UNIT", new XAttribute("NAME", master.Name), new XElement("NAME", master.Name));

            var element = new XElement(master.Kind, new XAttribute("NAME", master.Name), new XAttribute("RESERVEDNAME", string.Empty));
            if (KindsWithParent.Contains(master.Kind))
                element.Add(new XElement("PARENT", master.Parent));

            var fields = new XElement("FIELDS", master.Fields);
            if (master.Kind == "LEDGER")
            {
                List<XElement> address = fields.XPathSelectElements("ADDRESS.LIST/ADDRESS").ToList();
                if (address.Count == 0)
                    address = fields.XPathSelectElements("LEDMAILINGDETAILS.LIST/ADDRESS.LIST/ADDRESS").ToList();
                if (address.Count > 0)
                    element.Add(new XElement("ADDRESS.LIST", new XAttribute("TYPE", "String"), address));

                string mailingName = FirstText(fields, "MAILINGNAME.LIST/MAILINGNAME", "LEDMAILINGDETAILS.LIST/MAILINGNAME", "MAILINGNAME");
                if (mailingName != null)
                    element.Add(new XElement("MAILINGNAME.LIST", new XAttribute("TYPE", "String"), new XElement("MAILINGNAME", mailingName)));

                string gstin = FirstText(fields, "LEDGSTREGDETAILS.LIST/GSTIN", "PARTYGSTIN");
                if (gstin != null)
                    element.Add(new XElement("LEDGSTREGDETAILS.LIST", new XElement("GSTIN", gstin)));
            }
            else
            {
                element.Add(fields.Elements().Where(f => f.Name == "BASEUNITS" || f.Name == "ADDITIONALUNITS" || f.Name == "CATEGORY"));
            }

            element.Add(new XElement("LANGUAGENAME.LIST",
                new XElement("NAME.LIST", new XAttribute("TYPE", "String"), master.Names.Select(n => new XElement("NAME", n))),
                new XElement("LANGUAGEID", " 1033")));
            return element;
        }

        /// <summary>Vouchers as a data report gives them: one TALLYMESSAGE each under
        /// IMPORTDATA/REQUESTDATA.</summary>
        private static XElement VoucherData(Company company, IEnumerable<XElement> vouchers)
        {
            return new XElement("ENVELOPE",
                new XElement("HEADER", new XElement("TALLYREQUEST", "Import Data")),
                new XElement("BODY", new XElement("IMPORTDATA",
                    new XElement("REQUESTDESC", new XElement("REPORTNAME", "Vouchers"),
                        new XElement("STATICVARIABLES", new XElement("SVCURRENTCOMPANY", company.Name))),
                    new XElement("REQUESTDATA", vouchers.Select(v => new XElement("TALLYMESSAGE", new XElement(v)))))));
        }

        private static XElement Envelope(XElement data)
        {
            return new XElement("ENVELOPE",
                new XElement("HEADER", new XElement("VERSION", "1"), new XElement("STATUS", "1")),
                new XElement("BODY", new XElement("DESC"), data));
        }

        private static XElement Error(string message)
        {
            return Envelope(new XElement("DATA", new XElement("LINEERROR", message)));
        }

        private static string Static(XDocument request, string name)
        {
            return ((string)request.Descendants("STATICVARIABLES").Elements(name).FirstOrDefault() ?? string.Empty).Trim();
        }

        private static string FirstText(XElement fields, params string[] paths)
        {
            return paths.SelectMany(p => fields.XPathSelectElements(p)).Select(e => e.Value.Trim()).FirstOrDefault(t => t.Length > 0);
        }

        private static bool InRange(string date, DateTime from, DateTime to)
        {
            DateTime? value = Company.ParseDate(date);
            return value >= from && value <= to;
        }

        private static bool SameText(string a, string b)
        {
            return string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
