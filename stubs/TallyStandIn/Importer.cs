// Stand-in for Tally's HTTP XML server, used to run the program here: "Import Data" requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace TallyStandIn
{
    /// <summary>
    /// Applies the masters and vouchers of one import request (ACTION Create, Alter or Delete) to a
    /// company and counts the outcome in the flat RESPONSE form: created, altered, deleted,
    /// ignored (an existing record under Ignore Duplicates), combined and errors, each error with
    /// a LINEERROR. A record in error changes nothing.
    /// </summary>
    public class Importer
    {
        /// <summary>Elements of a master that name another master: kind, element, kind named.</summary>
        private static readonly string[,] References =
        {
            { "LEDGER", "PARENT", "GROUP" }, { "GROUP", "PARENT", "GROUP" },
            { "STOCKITEM", "PARENT", "STOCKGROUP" }, { "STOCKGROUP", "PARENT", "STOCKGROUP" },
            { "STOCKITEM", "BASEUNITS", "UNIT" }, { "STOCKITEM", "ADDITIONALUNITS", "UNIT" },
            { "COSTCENTRE", "PARENT", "COSTCENTRE" }, { "COSTCENTRE", "CATEGORY", "COSTCATEGORY" }
        };

        /// <summary>Voucher elements that name a master of a kind, renamed with it.</summary>
        private static readonly Dictionary<string, string[]> NamedInVouchers = new Dictionary<string, string[]>
        {
            { "LEDGER", new[] { "LEDGERNAME", "PARTYLEDGERNAME" } }, { "STOCKITEM", new[] { "STOCKITEMNAME" } }
        };

        private static readonly Dictionary<string, string> Labels = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "LEDGER", "Ledger" }, { "GROUP", "Group" }, { "STOCKITEM", "Stock Item" },
            { "STOCKGROUP", "Stock Group" }, { "UNIT", "Unit" }, { "COSTCENTRE", "Cost Centre" },
            { "COSTCATEGORY", "Cost Category" }, { "VOUCHERTYPE", "Voucher Type" }
        };

        private readonly Company company;
        private readonly string importDups;
        private readonly List<string> lineErrors = new List<string>();
        private int created, altered, deleted, ignored, combined, errors, lastVchId, lastMid;

        /// <param name="importDups">The IMPORTDUPS value: one asking to modify or alter makes an
        /// existing record altered, one asking to combine makes it combined, any other ignores it.</param>
        public Importer(Company company, string importDups)
        {
            this.company = company;
            this.importDups = (importDups ?? string.Empty).ToUpperInvariant();
        }

        public IEnumerable<string> LineErrors => lineErrors;

        /// <summary>Runs an import request against the company named by SVCURRENTCOMPANY (the
        /// first company when none is named) and returns the RESPONSE element.</summary>
        public static XElement Run(XDocument request, List<Company> companies)
        {
            List<XElement> records = request.Descendants("TALLYMESSAGE").Elements().ToList();
            string companyName = (string)request.Descendants("SVCURRENTCOMPANY").FirstOrDefault();
            Company company = string.IsNullOrEmpty(companyName)
                ? companies.FirstOrDefault()
                : companies.FirstOrDefault(c => string.Equals(c.Name, companyName.Trim(), StringComparison.OrdinalIgnoreCase));

            var importer = new Importer(company, (string)request.Descendants("IMPORTDUPS").FirstOrDefault());
            foreach (XElement record in records)
            {
                if (company == null)
                    importer.Fail("Company '" + companyName + "' is not loaded");
                else
                    importer.Apply(record);
            }
            return importer.Response();
        }

        /// <summary>Applies one TALLYMESSAGE child: a VOUCHER or a master of any other kind.</summary>
        public void Apply(XElement record)
        {
            string action = ((string)record.Attribute("ACTION") ?? "Create").Trim();
            if (record.Name.LocalName == "VOUCHER")
                ApplyVoucher(record, action);
            else
                ApplyMaster(record, record.Name.LocalName.ToUpperInvariant(), action);
        }

        private void ApplyMaster(XElement record, string kind, string action)
        {
            string name = ((string)record.Attribute("NAME") ?? (string)record.Element("NAME") ?? string.Empty).Trim();
            if (name.Length == 0)
            {
                Fail(Label(kind) + " has no name");
                return;
            }

            Master existing = company.Find(kind, name);
            if (existing == null && (Is(action, "Delete") || Is(action, "Alter")))
            {
                Fail(Label(kind) + " '" + name + "' does not exist!");
                return;
            }

            if (Is(action, "Delete"))
            {
                company.Of(kind).Remove(existing);
                deleted++;
                return;
            }

            if (existing != null)
            {
                AlterExisting(action, () => Update(existing, record, kind), () => lastMid = existing.Id);
                return;
            }

            var master = new Master { Kind = kind };
            master.Names.Add(name);
            string error = Update(master, record, kind);
            if (error == null && kind == "LEDGER" && master.Parent.Length == 0)
                error = "Ledger '" + name + "' has no group";
            if (error != null)
            {
                Fail(error);
                return;
            }
            master.Id = company.NextId();
            company.Of(kind).Add(master);
            created++;
            lastMid = master.Id;
        }

        /// <summary>Checks a master's new values and, when they hold, sets them: a NAME element
        /// renames (in the vouchers too), LANGUAGENAME.LIST replaces the aliases, PARENT the
        /// parent, any other element the stored elements of its name. Returns the error, or null.</summary>
        private string Update(Master master, XElement record, string kind)
        {
            string name = ((string)record.Element("NAME") ?? string.Empty).Trim();
            if (name.Length == 0)
                name = master.Name;
            List<string> listed = record.Elements("LANGUAGENAME.LIST").Elements("NAME.LIST").Elements("NAME")
                                        .Select(n => n.Value.Trim()).Where(n => n.Length > 0).ToList();
            List<string> names = new[] { name }
                .Concat(listed.Count > 0 ? listed : master.Names.Skip(1))
                .Distinct(StringComparer.OrdinalIgnoreCase).ToList();

            string taken = names.FirstOrDefault(n => company.Of(kind).Any(other => other != master && other.Has(n)));
            if (taken != null)
                return Label(kind) + " '" + taken + "' already exists!";

            for (int i = 0; i < References.GetLength(0); i++)
            {
                string value = ((string)record.Element(References[i, 1]) ?? string.Empty).Trim();
                if (References[i, 0] == kind && !IsNone(value) && company.Find(References[i, 2], value) == null)
                    return Label(References[i, 2]) + " '" + value + "' does not exist!";
            }

            string oldName = master.Name;
            master.Names.Clear();
            master.Names.AddRange(names);
            if (NamedInVouchers.TryGetValue(kind, out string[] elements) && !Is(oldName, name))
            {
                foreach (XElement named in company.Vouchers.SelectMany(v => v.Descendants()).Where(e => elements.Contains(e.Name.LocalName) && Is(e.Value.Trim(), oldName)))
                    named.Value = name;
            }
            XElement parent = record.Element("PARENT");
            if (parent != null)
                master.Parent = IsNone(parent.Value) ? string.Empty : parent.Value.Trim();
            foreach (var group in record.Elements().Where(e => !IsNameOrParent(e)).GroupBy(e => e.Name))
            {
                master.Fields.RemoveAll(f => f.Name == group.Key);
                master.Fields.AddRange(group.Select(e => new XElement(e)));
            }
            return null;
        }

        private void ApplyVoucher(XElement record, string action)
        {
            string id = ((string)record.Attribute("REMOTEID") ?? (string)record.Element("GUID") ?? string.Empty).Trim();
            XElement existing = id.Length > 0 ? company.FindVoucher(id) : null;

            if (existing == null && (Is(action, "Delete") || Is(action, "Alter")))
            {
                Fail("Voucher '" + id + "' does not exist!");
                return;
            }

            if (Is(action, "Delete"))
            {
                company.Vouchers.Remove(existing);
                deleted++;
                return;
            }

            if (existing != null)
            {
                AlterExisting(action, () =>
                {
                    string error = CheckVoucher(record);
                    if (error == null)
                        company.Vouchers[company.Vouchers.IndexOf(existing)] = Stored(record, (string)existing.Element("GUID"));
                    return error;
                }, () => lastVchId = VoucherId(existing));
                return;
            }

            string problem = CheckVoucher(record);
            if (problem != null)
            {
                Fail(problem);
                return;
            }
            lastVchId = company.NextId();
            company.Vouchers.Add(Stored(record, company.Guid + "-" + lastVchId.ToString("x8")));
            created++;
        }

        /// <summary>An existing record under ACTION Create follows IMPORTDUPS; under Alter it is
        /// altered. The alteration runs only when the record is not ignored.</summary>
        private void AlterExisting(string action, Func<string> alter, Action done)
        {
            bool combine = importDups.Contains("COMBINE");
            if (!Is(action, "Alter") && !combine && !importDups.Contains("MODIFY") && !importDups.Contains("ALTER"))
            {
                ignored++;
                return;
            }

            string error = alter();
            if (error != null)
            {
                Fail(error);
                return;
            }
            if (combine && !Is(action, "Alter"))
                combined++;
            else
                altered++;
            done();
        }

        /// <summary>A voucher needs a known voucher type, a date within the books, and known
        /// ledgers, stock items and cost centres.</summary>
        private string CheckVoucher(XElement record)
        {
            string type = VoucherType(record);
            if (company.Find("VOUCHERTYPE", type) == null)
                return "Voucher Type '" + type + "' does not exist!";

            DateTime? date = Company.ParseDate((string)record.Element("DATE"));
            if (date == null)
                return "Voucher date '" + (string)record.Element("DATE") + "' is not valid";
            if (company.BooksFrom.HasValue && date < company.BooksFrom)
                return "The date " + date.Value.ToString("d-M-yyyy", CultureInfo.InvariantCulture) + " is Out of Range!";

            var named = record.Descendants("LEDGERNAME").Concat(record.Elements("PARTYLEDGERNAME")).Select(e => new { Kind = "LEDGER", e.Value })
                .Concat(record.Descendants("STOCKITEMNAME").Select(e => new { Kind = "STOCKITEM", e.Value }))
                .Concat(record.Descendants("COSTCENTREALLOCATIONS.LIST").Elements("NAME").Select(e => new { Kind = "COSTCENTRE", e.Value }));
            var missing = named.FirstOrDefault(n => n.Value.Trim().Length > 0 && company.Find(n.Kind, n.Value) == null);
            return missing == null ? null : Label(missing.Kind) + " '" + missing.Value.Trim() + "' does not exist!";
        }

        /// <summary>The voucher as stored and exported: no ACTION, a GUID, a REMOTEID (the GUID when
        /// none was sent), DATE as yyyyMMdd, VOUCHERTYPENAME, and PARTYLEDGERNAME (the first
        /// entry's ledger when none was sent).</summary>
        private static XElement Stored(XElement record, string guid)
        {
            var voucher = new XElement(record);
            voucher.SetAttributeValue("ACTION", null);
            if (string.IsNullOrEmpty((string)voucher.Attribute("REMOTEID")))
                voucher.SetAttributeValue("REMOTEID", guid);
            voucher.Elements("GUID").Remove();
            voucher.AddFirst(new XElement("GUID", guid));
            voucher.SetElementValue("DATE", Company.ParseDate((string)voucher.Element("DATE")).Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
            voucher.SetElementValue("VOUCHERTYPENAME", VoucherType(record));
            if (string.IsNullOrWhiteSpace((string)voucher.Element("PARTYLEDGERNAME")))
            {
                string first = (string)voucher.Elements().Where(e => e.Name == "ALLLEDGERENTRIES.LIST" || e.Name == "LEDGERENTRIES.LIST")
                                                .Elements("LEDGERNAME").FirstOrDefault();
                voucher.SetElementValue("PARTYLEDGERNAME", first);
            }
            return voucher;
        }

        public static string VoucherType(XElement voucher)
        {
            string type = ((string)voucher.Element("VOUCHERTYPENAME") ?? string.Empty).Trim();
            return type.Length > 0 ? type : ((string)voucher.Attribute("VCHTYPE") ?? string.Empty).Trim();
        }

        private static int VoucherId(XElement voucher)
        {
            string guid = (string)voucher.Element("GUID");
            return int.TryParse(guid.Substring(guid.LastIndexOf('-') + 1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int id) ? id : 0;
        }

        private void Fail(string error)
        {
            errors++;
            lineErrors.Add(error);
        }

        /// <summary>The flat reply Tally gives to an import: LINEERRORs, then the counts.</summary>
        public XElement Response()
        {
            return new XElement("RESPONSE",
                lineErrors.Select(e => new XElement("LINEERROR", e)),
                new XElement("CREATED", created), new XElement("ALTERED", altered),
                new XElement("DELETED", deleted), new XElement("LASTVCHID", lastVchId),
                new XElement("LASTMID", lastMid), new XElement("COMBINED", combined),
                new XElement("IGNORED", ignored), new XElement("ERRORS", errors),
                new XElement("CANCELLED", 0));
        }

        private static bool IsNameOrParent(XElement element)
        {
            string name = element.Name.LocalName;
            return name == "NAME" || name == "LANGUAGENAME.LIST" || name == "PARENT";
        }

        private static bool IsNone(string value)
        {
            value = value.Trim();
            return value.Length == 0 || Is(value, "Primary") || Is(value, "Not Applicable");
        }

        private static bool Is(string value, string expected)
        {
            return string.Equals(value, expected, StringComparison.OrdinalIgnoreCase);
        }

        private static string Label(string kind)
        {
            return Labels.TryGetValue(kind, out string label) ? label : kind;
        }
    }
}
