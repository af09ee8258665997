// Stand-in for Tally's HTTP XML server, used to run the program here: one master record.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace TallyStandIn
{
    /// <summary>
    /// A master (ledger, group, stock item, unit, cost centre, voucher type, ...) of one company:
    /// its name and aliases, its parent and the other elements it was imported with.
    /// </summary>
    public class Master
    {
        /// <summary>Element name of the master's type, upper case, e.g. LEDGER.</summary>
        public string Kind { get; set; }

        /// <summary>Master id, counted per company as Tally's LASTMID is.</summary>
        public int Id { get; set; }

        /// <summary>The name first, then the aliases.</summary>
        public List<string> Names { get; } = new List<string>();

        /// <summary>Parent group (or stock group, cost centre); empty for Primary.</summary>
        public string Parent { get; set; } = string.Empty;

        /// <summary>Every other element the import carried, as sent; an alteration replaces
        /// elements of the same name.</summary>
        public List<XElement> Fields { get; } = new List<XElement>();

        public string Name => Names[0];

        /// <summary>True when the name or one of the aliases matches, ignoring case, as Tally
        /// does.</summary>
        public bool Has(string name)
        {
            return Names.Any(n => string.Equals(n, name.Trim(), StringComparison.OrdinalIgnoreCase));
        }
    }
}
