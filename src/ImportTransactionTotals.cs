using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// What was imported, grouped by what it is - vouchers first (Sales, Receipt, ...) with
    /// their count and total, then the other records in the request with their count.
    ///
    /// Works from the request XML kept for every import.
    /// </summary>
    public class ImportTransactionTotal
    {
        public string Name { get; set; }

        /// <summary>
        /// True for vouchers, which have a count and a total. Other records are shown with
        /// a count only.
        /// </summary>
        public bool IsVoucher { get; set; }

        public int Count { get; set; }

        public decimal Amount { get; set; }
    }

    public static class ImportTransactionTotals
    {
        /// <summary>
        /// The ledger and inventory entries Tally keeps inside each voucher.
        /// </summary>
        private static readonly string[] LedgerEntryElements = { "ALLLEDGERENTRIES.LIST", "LEDGERENTRIES.LIST", "ALLINVENTORYENTRIES.LIST", "INVENTORYENTRIES.LIST" };

        /// <summary>
        /// Group the vouchers in a request by their voucher type, with their count and total,
        /// and after them the other records in the request by their element name, with their
        /// count.
        /// </summary>
        public static List<ImportTransactionTotal> FromRequestXml(string requestXml)
        {
            // Holds every direct child of each TALLYMESSAGE, vouchers and other records alike; the
            // two groupings below split them by element name.
            var vouchers = ReadVouchers(requestXml);

            var voucherGroups = vouchers
                .Where(element => element.Name.LocalName == "VOUCHER")
                .GroupBy(VoucherTypeName)
                .Select(group => new ImportTransactionTotal
                {
                    Name = group.Key,
                    IsVoucher = true,
                    Count = group.Count(),
                    Amount = group.Sum(voucher => LedgerEntryAmount(voucher))
                });

            var ledgerGroups = vouchers
                .Where(element => element.Name.LocalName != "VOUCHER")
                .GroupBy(element => element.Name.LocalName)
                .Select(group => new ImportTransactionTotal
                {
                    Name = group.Key,
                    IsVoucher = false,
                    Count = group.Count()
                });

            // Vouchers come before other records, which BuildTransactionRows keeps as the row
            // order.
            return voucherGroups.Concat(ledgerGroups).ToList();
        }

        private static List<XElement> ReadVouchers(string requestXml)
        {
            // Null or empty XML, or XML that fails to parse, gives an empty list, so the result is
            // an empty list, not null.
            if (string.IsNullOrEmpty(requestXml))
            {
                return new List<XElement>();
            }

            try
            {
                return XDocument.Parse(requestXml)
                    .Descendants("TALLYMESSAGE")
                    .Elements()
                    .ToList();
            }
            catch (System.Xml.XmlException ex)
            {
                // Parse errors are logged as warnings and swallowed so that the details window
                // still opens.
                Logger.LogException(ex, "Tally XML could not be read for the import summary", LogLevel.Warning);
                return new List<XElement>();
            }
        }

        private static bool IsVoucher(XElement element)
        {
            return element.Name.LocalName == "VOUCHER";
        }

        private static string VoucherTypeName(XElement voucher)
        {
            // The VOUCHERTYPENAME element wins over the VCHTYPE attribute; a missing or blank name
            // is grouped under "Voucher", and trimming keeps "Sales " and "Sales" in one group.
            var name = (string)voucher.Element("VOUCHERTYPENAME") ?? (string)voucher.Attribute("VCHTYPE");

            return string.IsNullOrWhiteSpace(name) ? "Voucher" : name.Trim();
        }

        /// <summary>
        /// The total of a voucher: the negative amounts of its ledger and inventory entries,
        /// summed as positive values.
        /// </summary>
        private static decimal LedgerEntryAmount(XElement voucher)
        {
            // Only direct children that are ledger or inventory entries count. Taking only the
            // negative side of a voucher that balances counts each amount once; e.g. entries of
            // -1000 and +1000 give 1000, not 0.
            return voucher.Elements()
                .Where(element => LedgerEntryElements.Contains(element.Name.LocalName))
                .Select(entry => ParseAmount(entry.Element("AMOUNT")))
                .Where(amount => amount < 0)
                .Sum(amount => -amount);
        }

        private static decimal ParseAmount(XElement amount)
        {
            if (amount == null)
            {
                return decimal.Zero;
            }

            // Invariant culture, so "1,000.50" reads as 1000.50 on any machine; text that does not
            // parse counts as zero.
            return decimal.TryParse(amount.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out var value)
                ? value
                : decimal.Zero;
        }
    }
}
