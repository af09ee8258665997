/*
 * Streams a Tally voucher response and turns each VOUCHER element into one row of a DataTable with
 * fixed columns. ReadInBatches walks the XML with a forward-only reader, loads each voucher
 * subtree as an XmlNode, fills a row through FillRow and hands full tables to a callback. ReadAll
 * gathers every batch into one table. FillRow collects the voucher's ledger entries once and
 * shares them with the helpers that pick the party, bank date and amount. When a ledger name is
 * supplied, all three are judged from that ledger's point of view.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;

namespace ExcelToTally
{
    /// <summary>
    /// Converts Tally voucher XML into a typed DataTable.
    /// One row per voucher. Amount/DebitCredit are taken from the party ledger's entry;
    /// BankDate comes from BANKALLOCATIONS.LIST/BANKERSDATE when reading a bank ledger.
    /// </summary>
    public class TallyVoucherReader
    {
        public const string DateColumn = "Date";
        public const string VoucherTypeColumn = "VoucherType";
        public const string AmountColumn = "Amount";
        public const string DebitCreditColumn = "DebitCredit";
        public const string TallyIdColumn = "TallyId";
        public const string BankDateColumn = "BankDate";
        public const string IsCancelledOrOptionalColumn = "IsCancelledOrOptional";
        public const string DebitSide = "Dr";
        public const string CreditSide = "Cr";

        // When set, the "Party" column shows the other side of the
        // voucher relative to this ledger, not the voucher's nominal party ledger.
        private readonly string LedgerName;
        /// <summary>
        /// This is the number of rows per table given to the callback. The check runs after each
        /// added row, so a value of one or less flushes every voucher on its own.
        /// </summary>
        private readonly int BatchSize;

        public TallyVoucherReader(string ledgerName, int batchSize)
        {
            LedgerName = ledgerName;
            BatchSize = batchSize;
        }

        /// <summary>
        /// A null ledger name and an empty one both switch off the ledger-relative behaviour.
        /// </summary>
        private bool AdjustPartyPerSide => !string.IsNullOrEmpty(LedgerName);

        public DataTable ReadAll(string responseXml)
        {
            DataTable all = CreateTable();
            // ImportRow copies each row into the collecting table, which has the same columns
            // because both tables come from CreateTable. No cancellation is possible on this path.
            ReadInBatches(responseXml, delegate (DataTable batch)
            {
                foreach (DataRow row in batch.Rows)
                    all.ImportRow(row);
            }, CancellationToken.None);
            return all;
        }

        /// <summary>Parses the XML and hands the data to the callback in DataTables of at
        /// most BatchSize rows, instead of loading the entire response as one table.</summary>
        public void ReadInBatches(string responseXml, Action<DataTable> onBatchRead, CancellationToken cancellationToken)
        {
            XmlDocument doc = new XmlDocument();
            DataTable batch = CreateTable();
            string cleanXml = PullTallyDataManager.RemoveInvalidXmlChars(responseXml);
            using (StringReader sr = new StringReader(cleanXml))
            using (XmlTextReader xtr = new XmlTextReader(sr) { Namespaces = false, WhitespaceHandling = WhitespaceHandling.None })
            {
                while (!xtr.EOF && !cancellationToken.IsCancellationRequested)
                {
                    if (IsVoucherElement(xtr))
                    {
                        // ReadNode consumes the whole voucher subtree and leaves the reader on the
                        // following node, which is why the loop continues without calling Read. A
                        // VOUCHER tag nested inside a voucher is therefore never read as a
                        // separate row.
                        XmlNode voucher = doc.ReadNode(xtr);
                        AddVoucher(batch, voucher);

                        if (batch.Rows.Count >= BatchSize)
                        {
                            onBatchRead(batch);
                            // A fresh table is created rather than cleared, so the callback may
                            // keep the table it received.
                            batch = CreateTable();
                        }
                        continue;
                    }
                    xtr.Read();
                }
            }

            // On cancellation the partly filled batch is dropped, while batches already handed
            // over stay delivered.
            if (batch.Rows.Count > 0 && !cancellationToken.IsCancellationRequested)
                onBatchRead(batch);
        }

        private static bool IsVoucherElement(XmlReader reader)
        {
            return reader.NodeType == XmlNodeType.Element && reader.Name == "VOUCHER";
        }

        private void AddVoucher(DataTable table, XmlNode voucher)
        {
            DataRow row = table.NewRow();
            FillRow(voucher, row);
            table.Rows.Add(row);
        }

        private static DataTable CreateTable()
        {
            return new DataTable("Vouchers")
            {
                Columns =
                {
                    { DateColumn, typeof(DateTime) },
                    { VoucherTypeColumn, typeof(string) },
                    { "VoucherNumber", typeof(string) },
                    { "Reference", typeof(string) },
                    { "Party", typeof(string) },
                    { AmountColumn, typeof(decimal) },
                    { DebitCreditColumn, typeof(string) },
                    { "Narration", typeof(string) },
                    { TallyIdColumn, typeof(string) },
                    { BankDateColumn, typeof(DateTime) },
                    { IsCancelledOrOptionalColumn, typeof(bool) }
                }
            };
        }

        private void FillRow(XmlNode voucher, DataRow row)
        {
            // The XPath union returns both kinds of entry list among the voucher's direct children
            // in document order, so the later "first entry" choices follow the file's order.
            List<XmlNode> entries = voucher.SelectNodes("ALLLEDGERENTRIES.LIST | LEDGERENTRIES.LIST").Cast<XmlNode>().ToList();

            // The party is found before the amount because, without a ledger name, the amount is
            // looked up among that party's entries.
            string partyAtOtherSide = PartyAtOtherSide(voucher, entries);

            row[DateColumn] = ReadDate(voucher);
            row[VoucherTypeColumn] = ReadVoucherType(voucher);
            row["VoucherNumber"] = ReadText(voucher, "VOUCHERNUMBER");
            row["Reference"] = ReadText(voucher, "REFERENCE");
            row["Party"] = partyAtOtherSide;
            row["Narration"] = ReadText(voucher, "NARRATION");
            row[TallyIdColumn] = ReadTallyId(voucher);
            row[BankDateColumn] = ReadBankDate(entries);
            row[IsCancelledOrOptionalColumn] = ReadYesFlag(voucher, "ISCANCELLED") || ReadYesFlag(voucher, "ISOPTIONAL");

            // With a ledger name, amount and side come from that ledger's own entries; otherwise
            // they come from the chosen party's entries.
            string partyLookupName = AdjustPartyPerSide ? LedgerName : partyAtOtherSide;
            SetAmountAndSide(row, voucher, entries, partyLookupName);
        }

        private static string ReadText(XmlNode voucher, string childTag)
        {
            XmlNode child = voucher.SelectSingleNode(childTag);
            return child != null ? child.InnerText.Trim() : string.Empty;
        }

        private object ReadBankDate(List<XmlNode> entries)
        {
            if (!AdjustPartyPerSide)
                return DBNull.Value;

            // Returns the first BANKERSDATE under the ledger's own entries that parses as a date.
            // FirstOrDefault yields null when there is none, and the coalesce turns that into
            // DBNull.
            return entries.Where(IsOurLedger)
                .SelectMany(entry => entry.SelectNodes("BANKALLOCATIONS.LIST/BANKERSDATE").Cast<XmlNode>())
                .Select(node => ParseTallyDate(node.InnerText.Trim()))
                .FirstOrDefault(date => date != DBNull.Value) ?? DBNull.Value;
        }

        private string PartyAtOtherSide(XmlNode voucher, List<XmlNode> entries)
        {
            string party = ReadText(voucher, "PARTYLEDGERNAME");

            // An empty PARTYLEDGERNAME is treated like the ledger itself, so the other side is
            // looked up in both cases.
            bool isPartyThisLedger = string.IsNullOrEmpty(party) || party == LedgerName;
            if (!AdjustPartyPerSide || !isPartyThisLedger)
                return party;

            // For example, with ledger Bank, PARTYLEDGERNAME Bank and entries for Bank then Rent,
            // the result is Rent. If every entry names Bank, the original party value is kept.
            XmlNode otherEntry = entries.FirstOrDefault(IsOtherLedger);
            return otherEntry != null ? ReadText(otherEntry, "LEDGERNAME") : party;
        }

        private static string ReadTallyId(XmlNode voucher)
        {
            // A non-blank REMOTEID attribute wins and is trimmed; otherwise the GUID child is
            // used, which may be empty.
            XmlAttribute remoteId = voucher.Attributes?["REMOTEID"];
            if (remoteId != null && !string.IsNullOrWhiteSpace(remoteId.Value))
                return remoteId.Value.Trim();

            return ReadText(voucher, "GUID");
        }

        private static object ReadDate(XmlNode voucher)
        {
            return ParseTallyDate(ReadText(voucher, "DATE"));
        }

        private static object ParseTallyDate(string value)
        {
            DateTime date;
            // Only eight digits for year, month and day with no separators will parse. Anything
            // else, including an empty string, becomes DBNull, so the DateTime column stays empty.
            return DateTime.TryParseExact(value, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                ? (object)date
                : DBNull.Value;
        }

        private static bool ReadYesFlag(XmlNode voucher, string tag)
        {
            // The match ignores case, so YES and yes also count; a missing tag reads as false.
            return string.Equals(ReadText(voucher, tag), "Yes", StringComparison.OrdinalIgnoreCase);
        }

        private static string ReadVoucherType(XmlNode voucher)
        {
            string node = ReadText(voucher, "VOUCHERTYPENAME");
            if (!string.IsNullOrEmpty(node))
                return node;

            XmlAttribute attribute = voucher.Attributes?["VCHTYPE"];
            return attribute != null ? attribute.Value : string.Empty;
        }

        private bool IsOurLedger(XmlNode entry)
        {
            // The comparison is ordinal and case-sensitive, so a ledger name that differs only in
            // case does not match.
            return ReadText(entry, "LEDGERNAME") == LedgerName;
        }

        private bool IsOtherLedger(XmlNode entry)
        {
            return ReadText(entry, "LEDGERNAME") != LedgerName;
        }

        private static bool IsDeemedPositive(XmlNode entry)
        {
            return string.Equals(ReadText(entry, "ISDEEMEDPOSITIVE"), "Yes", StringComparison.OrdinalIgnoreCase);
        }

        private static decimal ReadEntryAmount(XmlNode entry)
        {
            return ParseAmount(ReadText(entry, "AMOUNT"));
        }

        private static decimal ParseAmount(string text)
        {
            decimal amount;
            // A failed parse leaves zero, so an unreadable amount counts as 0 instead of throwing.
            // NumberStyles.Number accepts a leading or trailing sign and thousands separators; for
            // example, "1,250.00" gives 1250.
            decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out amount);
            return amount;
        }

        private static void SetAmountAndSide(DataRow row, XmlNode voucher, List<XmlNode> entries, string partyName)
        {
            // An empty party name matches no entry, which sends control to the fallbacks below.
            List<XmlNode> partyEntries = entries.Where(entry => !string.IsNullOrEmpty(partyName) && ReadText(entry, "LEDGERNAME") == partyName).ToList();

            // A negative total is a debit; a zero total takes the side of the first party entry.
            if (partyEntries.Count > 0)
            {
                // For example, party entries of -1000 and 200 total -800, which is stored as
                // Amount 800 with side Dr.
                decimal total = partyEntries.Sum(entry => ReadEntryAmount(entry));
                bool isDebit = total == 0 ? IsDeemedPositive(partyEntries[0]) : total < 0;
                row[AmountColumn] = Math.Abs(total);
                row[DebitCreditColumn] = isDebit ? DebitSide : CreditSide;
                return;
            }

            // When there are no party entries, every deemed-positive entry is added by absolute
            // value and reported as a debit.
            List<XmlNode> deemedPositives = entries.Where(IsDeemedPositive).ToList();
            if (deemedPositives.Count > 0)
            {
                row[AmountColumn] = deemedPositives.Sum(entry => Math.Abs(ReadEntryAmount(entry)));
                row[DebitCreditColumn] = DebitSide;
                return;
            }

            // The last resort is a voucher-level AMOUNT tag. When it is missing, Amount and
            // DebitCredit are left unset in the row.
            string voucherAmount = ReadText(voucher, "AMOUNT");
            if (string.IsNullOrEmpty(voucherAmount))
                return;

            decimal typedAmount = ParseAmount(voucherAmount);
            row[AmountColumn] = Math.Abs(typedAmount);
            row[DebitCreditColumn] = typedAmount < 0 ? DebitSide : CreditSide;
        }
    }
}
