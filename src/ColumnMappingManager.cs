/*
 * Auto-maps canonical import fields to workbook columns by scoring every field and column pair on
 * header text, then assigning the best pairs greedily. FindTextOnlyColumns scans a row range for
 * columns whose non-blank values never parse as decimals, and its result is meant to be passed to
 * AutoMapColumns so amount fields skip those columns. A pair scores 1000 on an exact
 * case-insensitive header match, 0 when a blocked keyword appears, and otherwise the sum of
 * keyword hits. Pairs scoring under 2 are dropped, and the rest are sorted so each field and each
 * column is used at most once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    // Provides per-account column mapping definitions and intelligent auto-mapping from Excel columns.
    public class ColumnMappingManager
    {
        // Returns the canonical tally import field list for the selected voucher type.
        public static List<FieldMapping> GetFieldMappings(AccountType accountType)
        {
            return ImportManagerFactory.GetManager(accountType).GetFieldMappings();
        }

        // Assigns each canonical field to the most likely workbook column using exact matches, keywords, and amount exclusions.
        public static void AutoMapColumns(List<FieldMapping> fields, List<string> excelColumns, ICollection<string> textOnlyColumns)
        {
            // Blank headers are dropped before matching, so column indexes used for tie-breaking
            // are positions in this filtered list and Normalize never sees a null header.
            List<string> validColumns = excelColumns
                .Where(column => !string.IsNullOrWhiteSpace(column))
                .ToList();

            // Only fields flagged CanAutoMap take part; other fields keep whatever ExcelColumn
            // they already hold.
            ApplyMatches(ToMatches(fields.Where(field => field.CanAutoMap).ToList(), validColumns, textOnlyColumns));
        }

        // Identifies columns that should be kept as text even if their values resemble numbers.
        public static HashSet<string> FindTextOnlyColumns(DataTable sheet, List<string> excelColumns, int firstRowNumber, int lastRowNumber)
        {
            // Row numbers are 1-based and inclusive: first 3 and last 5 skip 2 rows and take 3,
            // giving table rows 2 to 4. When last is below first the count is negative, Take
            // yields nothing, and no column qualifies.
            List<DataRow> rows = sheet.Rows.Cast<DataRow>()
                .Skip(firstRowNumber - 1)
                .Take(lastRowNumber - firstRowNumber + 1)
                .ToList();

            // Headers absent from the table are skipped so row[column] cannot throw; the set
            // compares case-insensitively, so later lookups ignore header case.
            return new HashSet<string>(excelColumns
                .Where(column => !string.IsNullOrWhiteSpace(column) && sheet.Columns.Contains(column))
                .Where(column => HasMeaningfulNonNumericText(rows, column)), StringComparer.OrdinalIgnoreCase);
        }

        // Detects whether the supplied workbook column has values in the selected rows and none of them is numeric.
        private static bool HasMeaningfulNonNumericText(List<DataRow> rows, string column)
        {
            // Convert.ToString turns null and DBNull cells into empty strings, which are then
            // dropped as blanks.
            List<string> values = rows.Select(row => Convert.ToString(row[column]).Trim())
                .Where(value => value.Length > 0)
                .ToList();

            // A column with only blank cells is not text-only, and a single value that parses
            // under the current culture, such as "12.50" among names, disqualifies the whole
            // column.
            return values.Any() && !values.Any(value =>
            {
                decimal number;
                return decimal.TryParse(value, out number);
            });
        }

        // Converts raw match candidates into sortable match containers.
        private static List<ColumnMatch> ToMatches(List<FieldMapping> fields, List<string> excelColumns, ICollection<string> textOnlyColumns)
        {
            List<ColumnMatch> matches = new List<ColumnMatch>();

            // Every auto-mappable field is tried against every column, so candidates grow with
            // fields times columns.
            for (int fieldIndex = 0; fieldIndex < fields.Count; fieldIndex++)
            {
                List<string> searchTerms = GetSearchTerms(fields[fieldIndex]);

                for (int columnIndex = 0; columnIndex < excelColumns.Count; columnIndex++)
                {
                    // An amount field never pairs with a column whose values are all non-numeric
                    // text.
                    if (fields[fieldIndex].IsAmount && textOnlyColumns.Contains(excelColumns[columnIndex]))
                    {
                        continue;
                    }

                    int score = GetMatchScore(fields[fieldIndex], searchTerms, excelColumns[columnIndex]);
                    // A single short term under three characters scores only 1 and is discarded;
                    // one contained term of three or more characters is enough to qualify.
                    if (score < 2)
                    {
                        continue;
                    }

                    matches.Add(new ColumnMatch
                    {
                        Field = fields[fieldIndex],
                        Column = excelColumns[columnIndex],
                        Score = score,
                        FieldIndex = fieldIndex,
                        ColumnIndex = columnIndex
                    });
                }
            }

            // Highest score wins first, and ties go to the earlier field and then the earlier
            // column, so an earlier field takes a contested column.
            return matches.OrderByDescending(match => match.Score)
                .ThenBy(match => match.FieldIndex)
                .ThenBy(match => match.ColumnIndex)
                .ToList();
        }

        // Applies sorted matches without reusing one field or column.
        private static void ApplyMatches(List<ColumnMatch> matches)
        {
            HashSet<FieldMapping> usedFields = new HashSet<FieldMapping>();
            // Column names are tracked case-insensitively, so "Total" and "TOTAL" count as the
            // same column once one is taken.
            HashSet<string> usedColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (ColumnMatch match in matches)
            {
                // Example: field A scores column X at 5, field B scores X at 4 and Y at 2; A takes
                // X first, B's X match is skipped, and B gets Y.
                if (usedFields.Contains(match.Field) || usedColumns.Contains(match.Column))
                {
                    continue;
                }

                match.Field.ExcelColumn = match.Column;
                usedFields.Add(match.Field);
                usedColumns.Add(match.Column);
            }
        }

        // Gives higher scores when a workbook column name matches a field name or one of its expected keywords.
        private static int GetMatchScore(FieldMapping field, List<string> searchTerms, string column)
        {
            // The blocked-keyword check runs before the exact-name test, so a blocked column
            // scores 0 even if it equals the field name.
            if (IsContradictoryMatch(field, column))
            {
                return 0;
            }

            // Raw header and field name are compared without normalizing, and 1000 outranks any
            // realistic keyword total.
            if (string.Equals(column, field.FieldName, StringComparison.OrdinalIgnoreCase))
            {
                return 1000;
            }

            string normalizedColumn = Normalize(column);
            int score = 0;

            // Example with no extra keywords: field "GSTIN NO" has terms gstin, gst, tin; column
            // "GSTIN" normalizes to "gstin" and scores 2+3 for gstin, 2 for gst and 2 for tin,
            // totalling 9.
            foreach (string term in searchTerms)
            {
                if (normalizedColumn.Contains(term))
                {
                    score += term.Length >= 3 ? 2 : 1;
                }

                if (normalizedColumn == term)
                {
                    score += 3;
                }
            }

            return score;
        }

        // Keeps obvious tax and amount columns from being paired with unrelated fields.
        private static bool IsContradictoryMatch(FieldMapping field, string column)
        {
            // The table is rebuilt on each call and keyed case-sensitively by field name, which is
            // why "STATE" and "State" appear as separate entries.
            Dictionary<string, List<string>> contradictoryKeywords = GetContradictoryKeywords();
            if (!contradictoryKeywords.ContainsKey(field.FieldName))
            {
                return false;
            }

            string normalizedColumn = Normalize(column);
            // A blocked word blocks the pair if it appears anywhere in the normalized header:
            // field "TOTAL" against "Total Qty" gives "totalqty", which contains "qty".
            return contradictoryKeywords[field.FieldName].Any(word => normalizedColumn.Contains(Normalize(word)));
        }

        // Assembles match terms from explicit aliases, workbook section defaults, and field-name words.
        private static List<string> GetSearchTerms(FieldMapping field)
        {
            List<string> terms = new List<string>();
            // A field without a name gets no terms, so every column scores 0 for it.
            if (string.IsNullOrEmpty(field.FieldName))
            {
                return terms;
            }

            if (field.AutoMapKeywords != null)
            {
                terms.AddRange(field.AutoMapKeywords);
            }

            Dictionary<string, List<string>> aliases = GetFieldAliases();
            if (aliases.ContainsKey(field.FieldName))
            {
                terms.AddRange(aliases[field.FieldName]);
            }

            // Field-name words are a fallback used only when neither keywords nor aliases gave a
            // term; "Bill Date" yields "bill" and "date", while "CGST Amt" yields only "CGST"
            // since words must exceed three characters.
            if (!terms.Any())
            {
                terms.AddRange(field.FieldName.Split(' ', '_')
                    .Where(word => word.Length > 3));
            }

            // Normalizing makes multi-word aliases such as "invoice no" become "invoiceno" and
            // "e-mail" become "email"; a term left empty is removed, and duplicates are removed so
            // each term counts once.
            return terms.Select(Normalize)
                .Where(term => term.Length > 0)
                .Distinct()
                .ToList();
        }

        // Normalizes header text for forgiving comparisons even when punctuation or spacing varies.
        private static string Normalize(string value)
        {
            // Keeps only letters and digits and lowercases them, so "Voucher No#" becomes
            // "voucherno".
            return new string(value.Where(char.IsLetterOrDigit).ToArray()).ToLower();
        }

        // Contains field-specific keywords that should not automatically count as positive matches.
        private static Dictionary<string, List<string>> GetContradictoryKeywords()
        {
            return new Dictionary<string, List<string>>
            {
                { "STATE", new List<string> { "tax" } },
                { "PLACE OF SUPPLY", new List<string> { "tax" } },
                { "PARTY NAME", new List<string> { "gstin" } },
                { "TOTAL", new List<string> { "quantity", "qty" } },
                { "State", new List<string> { "tax" } }
            };
        }

        // Maps workbook-driven field names to the common header terms used in voucher and master sheets.
        private static Dictionary<string, List<string>> GetFieldAliases()
        {
            // Keys must equal the field name exactly, including case and spacing; the dictionary
            // is rebuilt for every field looked up.
            return new Dictionary<string, List<string>>
            {
                { "Ledger Name", new List<string> { "name", "ledger", "party", "customer", "supplier" } },
                { "Group", new List<string> { "group", "parent", "category", "type" } },
                { "Address1", new List<string> { "address", "addr", "location", "street" } },
                { "Address2", new List<string> { "address2", "addr2", "area", "locality" } },
                { "Address3", new List<string> { "address3", "addr3", "landmark" } },
                { "PIN", new List<string> { "pin", "pincode", "postal", "zip" } },
                { "State", new List<string> { "state", "province", "region" } },
                { "COUNTRY", new List<string> { "country", "nation" } },
                { "GSTIN NO", new List<string> { "gstin", "gst", "tin" } },
                { "PAN", new List<string> { "pan", "tax" } },
                { "EMAIL", new List<string> { "email", "mail", "e-mail" } },
                { "MOBILE", new List<string> { "mobile", "phone", "contact", "cell" } },
                { "Opening Balance ", new List<string> { "balance", "opening", "amount" } },
                { "SL NO", new List<string> { "invoice no", "invoice number", "bill no", "bill number", "voucher no" } },
                { "VOUCHER NO#", new List<string> { "invoice no", "invoice number", "bill no", "bill number", "voucher no" } },
                { "PARTY NAME", new List<string> { "party", "supplier", "vendor", "seller" } },
                { "SUPPLIER NAME", new List<string> { "party", "supplier", "vendor", "seller" } },
                { "TOTAL", new List<string> { "total", "invoice value", "bill value", "grand total" } },
                { "GSTIN", new List<string> { "gstin", "gst no", "gst number" } },
                { "STATE", new List<string> { "state" } },
                { "PINCODE", new List<string> { "pincode", "pin code", "postal", "zip" } },
                { "NARRATION", new List<string> { "narration", "remark", "description" } },
                { "REF NO", new List<string> { "reference", "ref no" } },
                { "ADDRESS 1", new List<string> { "address" } }
            };
        }

        // Holds one candidate connection between a target field and an Excel column.
        private class ColumnMatch
        {
            public FieldMapping Field { get; set; }
            public string Column { get; set; }
            public int Score { get; set; }
            /// <summary>
            /// FieldIndex and ColumnIndex are positions in the lists given to ToMatches and serve
            /// only as tie-breakers when scores are equal.
            /// </summary>
            public int FieldIndex { get; set; }
            public int ColumnIndex { get; set; }
        }
    }
}
