// Stand-in for Tally's HTTP XML server, used to run the program here: one company's books in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace TallyStandIn
{
    /// <summary>
    /// One company: its details, its masters by kind and its vouchers. It starts as a fresh Tally
    /// company does, with the standard groups, voucher types, cost category and the Cash and
    /// Profit &amp; Loss A/c ledgers.
    /// </summary>
    public class Company
    {
        /// <summary>Standard groups as name, parent (empty for a primary group).</summary>
        private static readonly string[,] StandardGroups =
        {
            { "Branch / Divisions", "" }, { "Capital Account", "" }, { "Current Assets", "" },
            { "Current Liabilities", "" }, { "Direct Expenses", "" }, { "Direct Incomes", "" },
            { "Fixed Assets", "" }, { "Indirect Expenses", "" }, { "Indirect Incomes", "" },
            { "Investments", "" }, { "Loans (Liability)", "" }, { "Misc. Expenses (ASSET)", "" },
            { "Purchase Accounts", "" }, { "Sales Accounts", "" }, { "Suspense A/c", "" },
            { "Bank Accounts", "Current Assets" }, { "Bank OD A/c", "Loans (Liability)" },
            { "Cash-in-Hand", "Current Assets" }, { "Deposits (Asset)", "Current Assets" },
            { "Duties & Taxes", "Current Liabilities" }, { "Loans & Advances (Asset)", "Current Assets" },
            { "Provisions", "Current Liabilities" }, { "Reserves & Surplus", "Capital Account" },
            { "Secured Loans", "Loans (Liability)" }, { "Stock-in-Hand", "Current Assets" },
            { "Sundry Creditors", "Current Liabilities" }, { "Sundry Debtors", "Current Assets" },
            { "Unsecured Loans", "Loans (Liability)" }
        };

        private static readonly string[] StandardVoucherTypes =
        {
            "Attendance", "Contra", "Credit Note", "Debit Note", "Delivery Note", "Journal",
            "Material In", "Material Out", "Memorandum", "Payment", "Payroll", "Physical Stock",
            "Purchase", "Purchase Order", "Receipt", "Receipt Note", "Rejections In",
            "Rejections Out", "Reversing Journal", "Sales", "Sales Order", "Stock Journal"
        };

        private readonly Dictionary<string, List<Master>> masters =
            new Dictionary<string, List<Master>>(StringComparer.OrdinalIgnoreCase);
        private int lastId;

        public string Name { get; }
        public string StateName { get; }
        public string Gstin { get; }
        public string PinCode { get; }
        public string Place { get; }

        /// <summary>Books begin on this date; an earlier voucher date is out of range.</summary>
        public DateTime? BooksFrom { get; }

        /// <summary>Start of every GUID in this company, as Tally's GUIDs carry the company's.</summary>
        public string Guid { get; } = System.Guid.NewGuid().ToString();

        /// <summary>Vouchers as imported, each with GUID, REMOTEID and a yyyyMMdd DATE.</summary>
        public List<XElement> Vouchers { get; } = new List<XElement>();

        /// <summary>Reads the attributes of a seed COMPANY element (NAME, STATENAME, GSTIN,
        /// PINCODE, PLACE, BOOKSFROM) and adds the standard masters.</summary>
        public Company(XElement seed)
        {
            Name = (string)seed.Attribute("NAME") ?? string.Empty;
            StateName = (string)seed.Attribute("STATENAME") ?? string.Empty;
            Gstin = (string)seed.Attribute("GSTIN") ?? string.Empty;
            PinCode = (string)seed.Attribute("PINCODE") ?? string.Empty;
            Place = (string)seed.Attribute("PLACE") ?? string.Empty;
            BooksFrom = ParseDate((string)seed.Attribute("BOOKSFROM"));

            for (int i = 0; i < StandardGroups.GetLength(0); i++)
                Add("GROUP", StandardGroups[i, 0], StandardGroups[i, 1]);
            foreach (string type in StandardVoucherTypes)
                Add("VOUCHERTYPE", type, string.Empty);
            Add("COSTCATEGORY", "Primary Cost Category", string.Empty);
            Add("LEDGER", "Cash", "Cash-in-Hand");
            Add("LEDGER", "Profit & Loss A/c", string.Empty);
        }

        public int NextId()
        {
            return ++lastId;
        }

        /// <summary>The masters of one kind, e.g. LEDGER; an empty list for a kind not yet held.</summary>
        public List<Master> Of(string kind)
        {
            if (!masters.TryGetValue(kind, out List<Master> list))
                masters[kind] = list = new List<Master>();
            return list;
        }

        /// <summary>The master of that kind with that name or alias, or null.</summary>
        public Master Find(string kind, string name)
        {
            return Of(kind).FirstOrDefault(m => m.Has(name));
        }

        /// <summary>The voucher whose REMOTEID or GUID is the given id, or null.</summary>
        public XElement FindVoucher(string id)
        {
            return Vouchers.FirstOrDefault(v => (string)v.Attribute("REMOTEID") == id || (string)v.Element("GUID") == id);
        }

        /// <summary>Reads a Tally date (yyyyMMdd) or a day-month-year date; null when it is neither.</summary>
        public static DateTime? ParseDate(string text)
        {
            string[] formats = { "yyyyMMdd", "d-M-yyyy", "d/M/yyyy", "d-MMM-yyyy", "yyyy-MM-dd" };
            return DateTime.TryParseExact((text ?? string.Empty).Trim(), formats, CultureInfo.InvariantCulture,
                DateTimeStyles.None, out DateTime date) ? date : (DateTime?)null;
        }

        private void Add(string kind, string name, string parent)
        {
            var master = new Master { Kind = kind, Id = NextId(), Parent = parent };
            master.Names.Add(name);
            Of(kind).Add(master);
        }
    }
}
