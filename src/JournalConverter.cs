/*
 * Turns spreadsheet rows into journal vouchers and then into flat template rows of strings. A
 * mapped line ledger column selects the per-line path, where each sheet row carries one ledger
 * line and consecutive rows are merged into vouchers. Otherwise each sheet row is a whole voucher
 * whose lines come from the layout's fixed ledger and amount columns. Both paths feed ToTallyRows,
 * which writes up to 20 lines per output row and keeps a parallel list of the sheet row each
 * output row came from. The FieldMappings helpers build the field list and read mapped values by
 * field name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    public static class JournalConverter
    {
        /// <summary>
        /// excelRows is indexed in step with sourceRows.Rows, so it needs at least one entry per
        /// source row.
        /// </summary>
        public static MappedRows Convert(DataTable sourceRows, IList<int> excelRows,
            List<FieldMapping> fields, JournalLayout layout)
        {
            List<JournalVoucher> vouchers = IsLineList(fields)
                ? PerLineVouchers(sourceRows, excelRows, fields)
                : FixedSidesVouchers(sourceRows, excelRows, fields, layout);
            return vouchers.ToTallyRows(fields);
        }

        /// <summary>
        /// True when the sheet lists every ledger line of a voucher as its
        /// own row, which is the case once a line ledger column is mapped.
        /// </summary>
        public static bool IsLineList(List<FieldMapping> fields)
        {
            return FieldMappings.ColumnOf(fields, "LINE LEDGER").Length > 0;
        }

        private static List<JournalVoucher> FixedSidesVouchers(DataTable source,
            IList<int> excelRows, List<FieldMapping> fields, JournalLayout layout)
        {
            List<JournalVoucher> vouchers = new List<JournalVoucher>();
            // With no layout there are no lines, so every voucher ends up empty and is dropped.
            List<JournalLine> mappedLines = layout == null ? new List<JournalLine>() : layout.UsedLines;
            for (int i = 0; i < source.Rows.Count; i++)
            {
                DataRow row = source.Rows[i];
                JournalVoucher voucher = JournalVoucher.From(row, fields, excelRows[i]);
                // Rows with neither a date nor a voucher number are skipped before any amounts are
                // read.
                if (!voucher.IsEntry) continue;

                foreach (JournalLine line in mappedLines)
                {
                    string ledgerName = line.TakesLedgerFromColumn
                        ? JournalColumns.Text(row, line.LedgerColumn)
                        : line.LedgerName;
                    voucher.Add(ledgerName, JournalColumns.Text(row, line.AmountColumn), JournalFields.Flag(line.Side));
                }
                // Add ignores blank and zero amounts, so a row whose mapped amounts are all blank
                // or zero yields no voucher.
                if (voucher.Entries.Any()) vouchers.Add(voucher);
            }
            return vouchers;
        }

        private static List<JournalVoucher> PerLineVouchers(DataTable source, IList<int> excelRows,
            List<FieldMapping> fields)
        {
            List<JournalVoucher> vouchers = new List<JournalVoucher>();
            // This decides how OpensAVoucher groups rows; it depends on whether the column is
            // mapped, not on whether cells are filled.
            bool hasNumbers = FieldMappings.ColumnOf(fields, "SL NO").Length > 0;
            JournalVoucher current = null;
            for (int i = 0; i < source.Rows.Count; i++)
            {
                DataRow row = source.Rows[i];
                JournalVoucher voucher = JournalVoucher.From(row, fields, excelRows[i]);
                AddLine(row, fields, voucher);
                // Rows without a usable amount are skipped without closing the current voucher, so
                // blank rows inside a voucher do not split it.
                if (!voucher.Entries.Any()) continue;

                if (current == null || OpensAVoucher(current, voucher, hasNumbers))
                {
                    current = voucher;
                    vouchers.Add(current);
                }
                else
                {
                    // The merged row's date and number are dropped; the voucher keeps the header
                    // of its first row.
                    current.Take(voucher);
                }
            }
            return vouchers;
        }

        // A line gives either separate debit and credit columns, or one
        // amount with its side beside it.
        private static void AddLine(DataRow row, List<FieldMapping> fields, JournalVoucher voucher)
        {
            string ledgerName = FieldMappings.Read(fields, row, "LINE LEDGER");
            string debit = FieldMappings.ColumnOf(fields, "LINE DEBIT");
            string credit = FieldMappings.ColumnOf(fields, "LINE CREDIT");
            // Both sides are added, but Add drops blank or zero amounts. For example, debit 500
            // with an empty credit gives one Dr. 500 entry.
            if (debit.Length > 0 || credit.Length > 0)
            {
                voucher.Add(ledgerName, JournalColumns.Text(row, debit), "Dr.");
                voucher.Add(ledgerName, JournalColumns.Text(row, credit), "Cr.");
                return;
            }

            string sideText = FieldMappings.Read(fields, row, "LINE DR CR");
            JournalSide? side = JournalLayoutFinder.SideOf(sideText);
            voucher.Add(ledgerName, FieldMappings.Read(fields, row, "LINE AMOUNT"),
                side.HasValue ? JournalFields.Flag(side.Value) : sideText);
        }

        // With voucher numbers a new number opens a voucher; without them a
        // new date does, or a line following an already balanced voucher.
        private static bool OpensAVoucher(JournalVoucher current, JournalVoucher next, bool hasNumbers)
        {
            // Without numbers, rows dated alike with Dr 100 and Cr 100 balance the voucher, so a
            // third row on the same date still opens a new one.
            return hasNumbers ? next.VoucherNumber != current.VoucherNumber : next.Date != current.Date || current.IsBalanced;
        }

        private static MappedRows ToTallyRows(this List<JournalVoucher> vouchers, List<FieldMapping> fields)
        {
            DataTable mapped = new DataTable();
            foreach (FieldMapping field in fields)
                mapped.Columns.Add(field.FieldName, typeof(string));

            List<int> excelRows = new List<int>();

            // The sheet's voucher numbers serve as keys only when every
            // voucher has one and none repeat.
            bool numbered = vouchers.All(voucher => voucher.VoucherNumber.Length > 0)
                            && vouchers.Select(voucher => voucher.VoucherNumber).Distinct().Count() == vouchers.Count;

            for (int i = 0; i < vouchers.Count; i++)
            {
                JournalVoucher voucher = vouchers[i];
                string key = numbered ? voucher.VoucherNumber : (i + 1).ToString();
                foreach (DataRow tallyRow in voucher.ToTemplateRows(mapped, key))
                {
                    mapped.Rows.Add(tallyRow);
                    // A voucher split over several rows repeats its first sheet row for each of
                    // them.
                    excelRows.Add(voucher.ExcelRow);
                }
            }
            return new MappedRows(mapped, excelRows);
        }
    }

    public class JournalEntry
    {
        public string LedgerName { get; set; }
        public string AmountText { get; set; }
        public string SideFlag { get; set; }

        public JournalEntry()
        {
        }

        public decimal Amount
        {
            get
            {
                decimal amount;
                // Amount text that does not parse counts as zero in totals.
                return JournalColumns.TryNumber(AmountText, out amount) ? amount : 0;
            }
        }
    }

    public class JournalVoucher
    {
        public string Date { get; private set; }
        public string VoucherNumber { get; private set; }
        public string ReferenceNumber { get; private set; }
        public string Narration { get; private set; }
        public string VoucherType { get; private set; }
        public int ExcelRow { get; private set; }
        public List<JournalEntry> Entries { get; private set; }

        private JournalVoucher()
        {
            Entries = new List<JournalEntry>();
        }

        public bool IsEntry
        {
            get { return (Date.Length > 0) || (VoucherNumber.Length > 0); }
        }

        public bool IsBalanced
        {
            get
            {
                decimal parsed;
                // Any non-numeric amount makes the voucher unbalanced.
                if (Entries.Any(entry => !JournalColumns.TryNumber(entry.AmountText, out parsed)))
                    return false;
                decimal debit = Total("Dr.");
                // Entries with a flag other than Dr. or Cr. count toward neither total.
                return debit > 0 && debit == Total("Cr.");
            }
        }

        public static JournalVoucher From(DataRow row, List<FieldMapping> fields, int excelRow)
        {
            return new JournalVoucher
            {
                Date = FieldMappings.Read(fields, row, "Date"),
                VoucherNumber = FieldMappings.Read(fields, row, "SL NO"),
                ReferenceNumber = FieldMappings.Read(fields, row, "REF NO"),
                Narration = FieldMappings.Read(fields, row, "Narration"),
                VoucherType = FieldMappings.Read(fields, row, "Voucher Select"),
                ExcelRow = excelRow
            };
        }

        public void Add(string ledgerName, string amountText, string sideFlag)
        {
            decimal amount;
            bool isNumeric = JournalColumns.TryNumber(amountText, out amount);
            // Non-numeric text that is not empty is still kept, unchanged, as the amount.
            if ((amountText.Length == 0) || (isNumeric && amount == 0)) return;

            // A negative amount is the same line on the other side.
            bool isNegative = isNumeric && amount < 0;
            string side = sideFlag;
            if (isNegative)
            {
                if (side == "Dr.")
                    side = "Cr.";
                else if (side == "Cr.")
                    side = "Dr.";
            }
            Entries.Add(new JournalEntry
            {
                LedgerName = ledgerName,
                AmountText = isNumeric ? Money.Round(Math.Abs(amount)).ToString() : amountText,
                SideFlag = side
            });
        }

        public void Take(JournalVoucher nextLine)
        {
            Entries.AddRange(nextLine.Entries);
            // Only the first non-empty narration among merged rows is kept.
            if (Narration.Length == 0) Narration = nextLine.Narration;
        }

        public IEnumerable<DataRow> ToTemplateRows(DataTable table, string key)
        {
            // Lines per template row.
            const int linesPerRow = 20;
            List<JournalEntry> debits = Entries.Where(entry => entry.SideFlag == "Dr.").ToList();
            // Debits come first, then every other entry in its original order. ordered[0] assumes
            // at least one entry, which both callers ensure.
            List<JournalEntry> ordered = debits.Concat(Entries.Where(entry => entry.SideFlag != "Dr.")).ToList();

            DataRow current = NewRow(table, key);
            SetEntry(current, 1, ordered[0]);
            int filled = 2;
            // Rows are handed out before they are filled. Later SetEntry calls still reach them
            // through the same DataRow reference.
            yield return current;
            foreach (JournalEntry entry in ordered.Skip(1))
            {
                if (filled > linesPerRow)
                {
                    current = NewRow(table, key);
                    // A continuation row repeats only the first ledger's name in slot 1, with no
                    // amount or side. For example, 25 entries give slots 1–20 in the first row,
                    // then entries 21–25 in slots 2–6 of the second.
                    current[JournalFields.LedgerAt(1)] = ordered[0].LedgerName;
                    filled = 2;
                    yield return current;
                }
                SetEntry(current, filled, entry);
                filled++;
            }
        }

        private DataRow NewRow(DataTable table, string key)
        {
            DataRow row = table.NewRow();
            // Each column starts as an empty string rather than DBNull, so unmapped fields export
            // blank.
            foreach (DataColumn column in table.Columns) row[column] = string.Empty;
            row["Date"] = Date;
            row["SL NO"] = key;
            // When the sheet has no voucher number, the generated key stands in for it.
            row["VOUCHER NO#"] = VoucherNumber.Length > 0 ? VoucherNumber : key;
            row["REF NO"] = ReferenceNumber;
            row["Narration"] = Narration;
            row["Voucher Select"] = VoucherType;
            return row;
        }

        private static void SetEntry(DataRow row, int line, JournalEntry entry)
        {
            row[JournalFields.LedgerAt(line)] = entry.LedgerName;
            row[JournalFields.AmountAt(line)] = entry.AmountText;
            row[JournalFields.SideAt(line)] = entry.SideFlag;
        }

        private decimal Total(string sideFlag)
        {
            return Entries.Where(entry => entry.SideFlag == sideFlag).Sum(entry => entry.Amount);
        }
    }

    public static class FieldMappings
    {
        public static FieldMapping Ask(string fieldName, string label, bool isRequired,
            params string[] keywords)
        {
            // Mapped fields start with no column and no default, and are visible, auto-mappable
            // and matched by the given keywords.
            return AskWithDefault(fieldName, label, isRequired, string.Empty, keywords);
        }

        public static FieldMapping AskWithDefault(string fieldName, string label, bool isRequired,
            string defaultValue, params string[] keywords)
        {
            return new FieldMapping
            {
                FieldName = fieldName,
                FieldDescription = label,
                IsMandatory = isRequired,
                IsVisible = true,
                ExcelColumn = string.Empty,
                DefaultData = defaultValue,
                CanAutoMap = true,
                AutoMapKeywords = keywords.ToList()
            };
        }

        public static List<string> YesNoChoices()
        {
            return new List<string> { "Yes", "No" };
        }

        public static FieldMapping Optional(string fieldName, string label, params string[] keywords)
        {
            FieldMapping field = Ask(fieldName, label, false, keywords);
            // Optional fields stay auto-mappable but are hidden from view.
            field.IsVisible = false;
            return field;
        }

        public static string Read(List<FieldMapping> fields, DataRow row, string fieldName)
        {
            FieldMapping field = fields.FirstOrDefault(item => item.FieldName == fieldName);
            // The first field with that name wins, and an unknown field reads as an empty string.
            return field == null ? string.Empty : field.ReadFrom(row);
        }

        public static string ColumnOf(List<FieldMapping> fields, string fieldName)
        {
            FieldMapping field = fields.FirstOrDefault(item => item.FieldName == fieldName);
            // Both an unknown field and an unmapped one give an empty string, which callers test
            // through Length to mean "not mapped".
            return field == null ? string.Empty : (field.ExcelColumn ?? string.Empty);
        }

        // Derived fields are not taken from a column, so they stay hidden
        // and out of auto-mapping.
        public static FieldMapping Derived(string fieldName)
        {
            return new FieldMapping
            {
                FieldName = fieldName,
                FieldDescription = fieldName,
                IsMandatory = false,
                IsVisible = false,
                ExcelColumn = string.Empty,
                DefaultData = string.Empty,
                CanAutoMap = false,
                AutoMapKeywords = new List<string>()
            };
        }
    }
}
