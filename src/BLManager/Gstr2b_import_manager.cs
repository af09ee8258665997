/*
 * Matches GSTR 2B bill rows against GSTR 2A rows by supplier GSTIN and invoice number, and builds
 * a twelve-column purchase table from the result. BuildPurchaseTable loads the 2A files into one
 * table. It then picks the column names and a Select predicate according to which invoice-number
 * column that table has. Next it loads the 2B files through LoadG2bData, which adds a bill date
 * moved into the sheet's dominant filing month and a flag saying whether it moved. Each 2B row
 * yields one output row per matching 2A row that carries a rate, or a NOT FOUND row when nothing
 * matches, and Process saves that table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using ExcelManager;

namespace ExcelToTally.BLManager
{
    public class Gstr2b_import_manager
    {
        /// <summary>
        /// A not-found row's remark always starts with NotFoundRemark, and that prefix is what the
        /// Tally import sheet uses to leave such rows out.
        /// </summary>
        public const string NotFoundRemark = "NOT FOUND";
        public const string DateAdjustedRemark = "DATE ADJUSTED";

        /// <summary>
        /// Resolved with Type.GetType when the purchase columns are built, so SrNo becomes an int
        /// column and every other column a string.
        /// </summary>
        private const string TextType = "System.String";
        private const string NumberType = "System.Int32";

        /// <summary>
        /// Nothing is saved when BuildPurchaseTable yields null, and false is returned instead.
        /// </summary>
        public bool Process(ExcelReadInfo g2aInfo, ExcelReadInfo g2bInfo)
        {
            var purchaseTable = BuildPurchaseTable(g2aInfo, g2bInfo);
            if (purchaseTable == null)
            {
                return false;
            }
            ExcelSaveManager.Save(purchaseTable, "gstr2b-import.xls");
            return true;
        }

        /// <summary>
        /// Returns null when the 2A or 2B files give no table, when the 2A table has neither GST
        /// number column, when no output row is produced, or when any step throws, in which case
        /// the exception is logged.
        /// </summary>
        public DataTable BuildPurchaseTable(ExcelReadInfo g2aInfo, ExcelReadInfo g2bInfo)
        {
            try
            {
                var g2aData = LoadAndFormat(g2aInfo, withAdditionalSheets: true);
                if (g2aData == null)
                    return null;

                if (!g2aData.Columns.Contains("GST No") && !g2aData.Columns.Contains("GSTIN of Supplier"))
                    return null;

                string matchPredicate = string.Empty;
                // Each branch below fixes the column names read from every 2B row and the
                // predicate run against the 2A table. If no branch matches, these stay empty, the
                // first column lookup throws, and the catch turns that into a logged null.
                string g2aGstinCol = "", g2aInvCol = "", g2aValCol = "", g2aDateCol = "", g2aNameCol = "";

                if (g2aData.Columns.Contains("Invoice number"))
                {
                    matchPredicate = "[GSTIN of supplier] = '{0}' AND [Invoice number] = '{1}'";
                    g2aGstinCol = "GSTIN of supplier";
                    g2aInvCol = "Invoice number";
                    g2aValCol = "Invoice Value(₹)";
                    g2aDateCol = "Invoice Date";
                    g2aNameCol = "Trade/Legal name";
                }
                else if (g2aData.Columns.Contains("Invoice No"))
                {
                    matchPredicate = "[GSTIN] = '{0}' AND [Invoice No] = '{1}'";
                    g2aGstinCol = "GSTIN of supplier";
                    g2aInvCol = "Invoice No";
                    g2aValCol = "Invoice Value";
                    g2aDateCol = "Invoice Date";
                    g2aNameCol = "Trade/Legal name";
                }
                else if (g2aData.Columns.Contains("Invoice Number"))
                {
                    matchPredicate = "[GSTIN of supplier] = '{0}' AND [Invoice number] = '{1}'";
                    g2aGstinCol = "GSTIN of supplier";
                    g2aInvCol = "Invoice number";
                    g2aValCol = "Invoice Value(₹)";
                    g2aDateCol = "Invoice Date";
                    g2aNameCol = "Trade/Legal name";
                }

                // The chosen date column name tells the 2B loader which column holds the invoice
                // dates to adjust.
                var g2bData = LoadG2bData(g2bInfo, g2aDateCol);
                if (g2bData == null)
                    return null;

                var purchase = BuildPurchaseStructure();
                int srNo = 1;

                foreach (DataRow row in g2bData.Rows)
                {
                    var gstIn = row[g2aGstinCol].ToString();
                    var invNo = row[g2aInvCol].ToString();
                    var invValue = row[g2aValCol].ToString();
                    var invDate = row[g2aDateCol].ToString();
                    var billDate = row["_BillDate"].ToString();
                    var month = FormatMonthYear(billDate);
                    var partyName = row[g2aNameCol].ToString();
                    // _BillDate and _DateAdjusted are helper columns that LoadG2bData adds to
                    // every 2B table; the flag is stored as the text "true" or "false".
                    bool dateAdjusted = row["_DateAdjusted"].ToString() == "true";

                    // Single quotes are doubled so that a GSTIN or invoice number containing one
                    // stays a valid DataTable.Select string literal. One 2B row can match several
                    // 2A rows, and each match gives its own output row.
                    DataRow[] matchingRows = g2aData.Select(string.Format(matchPredicate, gstIn.Replace("'", "''"), invNo.Replace("'", "''")));

                    if (matchingRows.Length > 0)
                    {
                        foreach (var purchaseRow in matchingRows)
                        {
                            var purField = purchase.NewRow();
                            // SrNo is taken before the rate check, so a dropped match leaves a gap
                            // in the numbering, for example 1, 2, 4.
                            purField["SrNo"] = srNo++;
                            purField["Bill Date"] = billDate;
                            purField["Month"] = month;
                            purField["Invoice Date"] = invDate;
                            purField["Party Name"] = partyName;
                            purField["Taxable Value"] = GetTaxableValue(purchaseRow);
                            purField["GST Rate"] = GetRate(purchaseRow);
                            purField["Cess"] = GetCess(purchaseRow);

                            // Skip rows without valid tax rate (header/empty rows from GST portal)
                            var rateCheck = purField["GST Rate"].ToString();
                            // An empty or "-" rate drops only this match; the other matches of the
                            // same 2B row are still added. A 2A table with no rate column gives an
                            // empty rate, so none of its matches are added.
                            if (rateCheck == "" || rateCheck == "-")
                                continue;

                            purField["Invoice No"] = invNo;
                            purField["GST No"] = gstIn;
                            purField["InvoiceValue(2B)"] = invValue;

                            // Without an adjustment the Remark cell stays DBNull.
                            if (dateAdjusted)
                            {
                                purField["Remark"] = DateAdjustedRemark;
                            }

                            purchase.Rows.Add(purField);
                        }
                    }
                    else
                    {
                        // No matching GSTR2A row; a bill row without GSTIN or invoice number is skipped.
                        var notFoundField = purchase.NewRow();
                        notFoundField["SrNo"] = srNo++;
                        notFoundField["Bill Date"] = billDate;
                        notFoundField["Month"] = month;
                        notFoundField["Invoice Date"] = invDate;

                        if (!string.IsNullOrEmpty(gstIn) && !string.IsNullOrEmpty(invNo))
                        {
                            notFoundField["Party Name"] = partyName;
                            notFoundField["Invoice No"] = invNo;
                            notFoundField["GST No"] = gstIn;
                            // Taxable value comes from the 2B row itself; GST Rate and Cess stay
                            // empty because there is no 2A row to read them from.
                            notFoundField["Taxable Value"] = GetTaxableValue(row);
                            notFoundField["InvoiceValue(2B)"] = invValue;
                            // The combined remark still starts with NOT FOUND, so prefix checks
                            // treat an adjusted unmatched row the same as any other unmatched row.
                            notFoundField["Remark"] = dateAdjusted ? NotFoundRemark + " | " + DateAdjustedRemark : NotFoundRemark;

                            purchase.Rows.Add(notFoundField);
                        }
                    }
                }

                // An empty result is reported as null, which lets the facade retry with the other
                // header layout.
                return purchase.Rows.Count > 0 ? purchase : null;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to process GSTR2B import", LogLevel.Error);
            }

            return null;
        }

        private DataTable LoadG2bData(ExcelReadInfo g2bInfo, string dateColumn)
        {
            DataTable merged = null;
            // Each 2B file is read on its own with the shared sheet name and header range. Rows
            // from later files are appended into the first file's formatted table, so an empty
            // path list gives null.
            foreach (var filePath in g2bInfo.FilePaths)
            {
                var singleFileInfo = new ExcelReadInfo
                {
                    FilePath = filePath,
                    SheetName = g2bInfo.SheetName,
                    HeaderRow = g2bInfo.HeaderRow
                };
                var g2bSet = ExcelReader.Read(singleFileInfo, 1);
                if (g2bSet?.Tables[0] != null)
                {
                    var formatted = GstrCommon.Format(g2bSet.Tables[0]);
                    formatted.Columns.Add("_BillDate", typeof(string));
                    formatted.Columns.Add("_DateAdjusted", typeof(string));

                    // With a date column present, that column receives the parsed date and
                    // _BillDate the date moved into the period month. Output Invoice Date
                    // therefore keeps the real date while Bill Date carries the adjusted one.
                    if (formatted.Columns.Contains(dateColumn))
                    {
                        // The period is computed per file, so files covering different months are
                        // each adjusted to their own month.
                        DateTime periodDate = GetGstr2bPeriod(formatted, dateColumn);
                        foreach (DataRow row in formatted.Rows)
                        {
                            var raw = SafeParser.ParseDate(row[dateColumn].ToString());
                            var adjusted = raw;
                            // An empty parsed date is neither adjusted nor flagged, which leaves
                            // the bill date empty.
                            bool wasAdjusted = !string.IsNullOrEmpty(raw) && TryAdjustInvoiceDate(ref adjusted, periodDate);

                            row[dateColumn] = raw;
                            row["_BillDate"] = adjusted;
                            row["_DateAdjusted"] = wasAdjusted ? "true" : "false";
                        }
                    }
                    else
                    {
                        // Without the date column, bill dates are empty, so Month is empty too and
                        // no row is flagged.
                        foreach (DataRow row in formatted.Rows)
                        {
                            row["_BillDate"] = string.Empty;
                            row["_DateAdjusted"] = "false";
                        }
                    }

                    if (merged == null)
                    {
                        merged = formatted;
                    }
                    else
                    {
                        foreach (DataRow row in formatted.Rows)
                            merged.ImportRow(row);
                    }
                }
            }
            return merged;
        }

        /// <summary>
        /// Determines which filing period a GSTR2B B2B sheet belongs to: the month that holds
        /// the most dated rows. Without any dated row, the current month is used.
        /// </summary>
        private DateTime GetGstr2bPeriod(DataTable gstr, string dateColumn)
        {
            const string periodFormat = "dd/MM/yyyy";
            var counts = new Dictionary<DateTime, int>();

            foreach (DataRow row in gstr.Rows)
            {
                DateTime date;
                var text = SafeParser.ParseDate(row[dateColumn].ToString());
                // Only text in exact dd/MM/yyyy form after SafeParser.ParseDate is counted;
                // anything else is skipped.
                if (!DateTime.TryParseExact(text, periodFormat, null, DateTimeStyles.None, out date))
                    continue;

                // Dates are bucketed by the first day of their month. For example, seven rows in
                // one month and two in the month before make the first of those months the period.
                var month = new DateTime(date.Year, date.Month, 1);
                if (counts.ContainsKey(month))
                    counts[month]++;
                else
                    counts[month] = 1;
            }

            if (counts.Count == 0)
                return new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

            // Highest count wins; a tie goes to the later month.
            var top = counts.Values.Max();
            return counts.Where(kv => kv.Value == top).Select(kv => kv.Key).Max();
        }

        /// <summary>
        /// A dd/MM/yyyy date in another month than the period is replaced by day 01 of the period
        /// month, and true is returned. An unparseable date, or one already in the period month, is
        /// left unchanged and false is returned.
        /// </summary>
        private bool TryAdjustInvoiceDate(ref string dateText, DateTime periodDate)
        {
            const string periodFormat = "dd/MM/yyyy";
            DateTime invoiceDate;
            if (!DateTime.TryParseExact(dateText, periodFormat, null, DateTimeStyles.None, out invoiceDate))
                return false;

            if (invoiceDate.Year == periodDate.Year && invoiceDate.Month == periodDate.Month)
                return false;

            dateText = periodDate.ToString(periodFormat);
            return true;
        }

        /// <summary>
        /// Each file gets its own ExcelReadInfo with the shared settings and is read through
        /// ReadAnySheet when withAdditionalSheets is set, or through Read otherwise. Each result is
        /// formatted by GstrCommon.Format, later files' rows are appended to the first table, and
        /// null is returned when no file gives a table.
        /// </summary>
        private DataTable LoadAndFormat(ExcelReadInfo excelInfo, bool withAdditionalSheets)
        {
            DataTable merged = null;
            foreach (var filePath in excelInfo.FilePaths)
            {
                var singleFileInfo = new ExcelReadInfo
                {
                    FilePath = filePath,
                    SheetName = excelInfo.SheetName,
                    HeaderRow = excelInfo.HeaderRow,
                    AdditionalSheetName = excelInfo.AdditionalSheetName,
                    ExtraHeaderRow = excelInfo.ExtraHeaderRow
                };
                var dataSet = withAdditionalSheets
                    ? ExcelReader.ReadAnySheet(singleFileInfo, 1)
                    : ExcelReader.Read(singleFileInfo, 1);
                if (dataSet?.Tables[0] != null)
                {
                    var formatted = GstrCommon.Format(dataSet.Tables[0]);
                    if (merged == null)
                    {
                        merged = formatted;
                    }
                    else
                    {
                        foreach (DataRow row in formatted.Rows)
                            merged.ImportRow(row);
                    }
                }
            }
            return merged;
        }

        /// <summary>
        /// A dd/MM/yyyy date becomes its abbreviated month name and two-digit year in the current
        /// culture; any other text, including an empty bill date, gives empty text.
        /// </summary>
        private string FormatMonthYear(string date)
        {
            DateTime value;
            if (DateTime.TryParseExact(date, "dd/MM/yyyy", null, DateTimeStyles.None, out value))
                return value.ToString("MMM yy");

            return string.Empty;
        }

        /// <summary>
        /// Column order here is the output column order; the Tally import sheet copies columns from
        /// this table by name, including InvoiceValue(2B).
        /// </summary>
        private DataTable BuildPurchaseStructure()
        {
            return new DataTable
            {
                Columns =
                {
                    {"SrNo", Type.GetType(NumberType)},
                    {"Bill Date", Type.GetType(TextType)},
                    {"Month", Type.GetType(TextType)},
                    {"Invoice Date", Type.GetType(TextType)},
                    {"Invoice No", Type.GetType(TextType)},
                    {"GST No", Type.GetType(TextType)},
                    {"Party Name", Type.GetType(TextType)},
                    {"Taxable Value", Type.GetType(TextType)},
                    {"GST Rate", Type.GetType(TextType)},
                    {"Cess", Type.GetType(TextType)},
                    {"InvoiceValue(2B)", Type.GetType(TextType)},
                    {"Remark", Type.GetType(TextType)},
                }
            };
        }

        /// <summary>
        /// The first column name present wins, so a table with both Rate (%) and Tax Rate reads
        /// Rate (%). With none of them, the empty result makes the matched row be dropped.
        /// </summary>
        private string GetRate(DataRow row)
        {
            if (row.Table.Columns.Contains("Rate (%)"))
                return row["Rate (%)"].ToString();
            else if (row.Table.Columns.Contains("Tax Rate"))
                return row["Tax Rate"].ToString();
            else if (row.Table.Columns.Contains("Rate(%)"))
                return row["Rate(%)"].ToString();
            return string.Empty;
        }

        /// <summary>
        /// The spelling with two spaces is checked first, then the others in order, and empty text
        /// is returned when none exists.
        /// </summary>
        private string GetCess(DataRow row)
        {
            if (row.Table.Columns.Contains("Cess  (₹)"))
                return row["Cess  (₹)"].ToString();
            if (row.Table.Columns.Contains("Cess(₹)"))
                return row["Cess(₹)"].ToString();
            if (row.Table.Columns.Contains("Cess (₹)"))
                return row["Cess (₹)"].ToString();
            if (row.Table.Columns.Contains("Cess"))
                return row["Cess"].ToString();
            return string.Empty;
        }

        /// <summary>
        /// Used for both matched 2A rows and unmatched 2B rows, so either table's header must use
        /// one of these three spellings.
        /// </summary>
        private string GetTaxableValue(DataRow row)
        {
            if (row.Table.Columns.Contains("Taxable Value (₹)"))
                return row["Taxable Value (₹)"].ToString();
            if (row.Table.Columns.Contains("Taxable Value(₹)"))
                return row["Taxable Value(₹)"].ToString();
            if (row.Table.Columns.Contains("Taxable Value"))
                return row["Taxable Value"].ToString();
            return string.Empty;
        }
    }
}
