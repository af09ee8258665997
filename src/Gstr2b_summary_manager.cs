namespace ExcelToTally
{
    using System.Data;
    using System.Linq;

    /// <summary>
    /// Generates a comprehensive reconciliation summary report
    /// </summary>
    public class Gstr2b_summary_manager
    {
        /// <summary>
        /// Generates a detailed summary of the reconciliation results
        /// </summary>
        /// <param name="recoTable">The complete reconciliation result table</param>
        /// <returns>A summary DataTable with reconciliation statistics</returns>
        public DataTable Generate(DataTable recoTable)
        {
            // The result has one row per category, with a null Count on the separator row,
            // followed by one row per supplier that has records missing on either side.
            var summaryTable = new DataTable("Reconciliation Summary");
            summaryTable.Columns.Add("Category", typeof(string));
            summaryTable.Columns.Add("Count", typeof(int));
            summaryTable.Columns.Add("Details", typeof(string));

            // Total Records: blank spacer rows have a null Remarks and are not records
            AddSummaryRow(summaryTable, "All Records", recoTable.AsEnumerable().Count(row => row.Field<string>("Remarks") != null), "All Records");

            // Match Count
            int matchedCount = recoTable.AsEnumerable()
                                          .Where(row => row.Field<string>("Remarks") == "Match")
                                          .Select(row => row.Field<int>("Match No"))
                                          .Distinct()
                                          .Count();

            // Every matched pair adds two rows with the "Match" remark, one from each sheet, under
            // one match number, so this counts matched pairs.
            AddSummaryRow(summaryTable, "Match", matchedCount, "Records that match between Tally and GSTR2B");

            // Not Found Counts
            int notFoundInGSTR2B = recoTable.AsEnumerable()
                                  .Count(row => row.Field<string>("Remarks") == "Not found in GSTR2B");

            // Blank spacer rows have a null Remarks and are never counted here.
            AddSummaryRow(summaryTable, "Not found in GSTR2B", notFoundInGSTR2B, "Records present in Tally but missing in GSTR2B");

            int notFoundInDayBook = recoTable.AsEnumerable()
                                   .Count(row => row.Field<string>("Remarks") == "Not found in DayBook");

            // GSTR-2B rows left unused by the daybook rows get this remark, including rows of a
            // key shared by both sides.
            AddSummaryRow(summaryTable, "Not found in DayBook", notFoundInDayBook, "Records present in GSTR2B but missing in Tally");

            // Mismatch Count
            int mismatchedCount = recoTable.AsEnumerable()
                                          .Where(row => row.Field<string>("Remarks") != null &&
                                                       row.Field<string>("Remarks").Contains("Mismatch") &&
                                                       row.Field<string>("Sheet") == "Tally Sheet")
                                          .Select(row => row.Field<int>("Match No"))
                                          .Count();

            // Restricting the count to the daybook sheet counts each unmatched daybook invoice
            // once, even when several GSTR-2B rows share its key.
            AddSummaryRow(summaryTable, "Mismatch", mismatchedCount, "Records with value differences between Tally and GSTR2B");

            // Total issues
            int totalIssues = mismatchedCount + notFoundInGSTR2B + notFoundInDayBook;
            // This total counts mismatched daybook records and missing records on both sides. It
            // excludes GSTR-2B mismatch rows and spacer rows.
            AddSummaryRow(summaryTable, "Total Unmatched", totalIssues, "Sum of all records with issues");

            // Add a separator row
            DataRow separatorRow = summaryTable.NewRow();
            // Count is left null so that this row carries no number, unlike the category rows
            // above it.
            separatorRow["Category"] = "--- Mismatch Summary by Party ---";
            separatorRow["Count"] = System.DBNull.Value;
            separatorRow["Details"] = "";
            summaryTable.Rows.Add(separatorRow);

            // Find distinct parties among records not found
            var distinctParties = recoTable.AsEnumerable()
                .Where(row => row.Field<string>("Remarks") != null && 
                              row.Field<string>("Remarks").Contains("Not found"))
                .GroupBy(row => row.Field<string>("Party Name"))
                .Select(group => new { 
                    PartyName = group.Key ?? "Unknown", 
                    Count = group.Count() 
                })
                .OrderByDescending(item => item.Count);

            // Add a row for each party
            foreach (var party in distinctParties)
            {
                // Each party row counts records missing from either side, grouped by the party
                // name on the row. Parties are listed from the largest count down.
                AddSummaryRow(summaryTable, party.PartyName, party.Count, "Value mismatches between Tally and GSTR2B");
            }

            return summaryTable;
        }

        /// <summary>
        /// Helper method to add a row to the summary table
        /// </summary>
        private void AddSummaryRow(DataTable summaryTable, string category, int count, string details)
        {
            DataRow row = summaryTable.NewRow();
            row["Category"] = category;
            // Count is an int, so the separator row's null value has to be set directly and cannot
            // go through this helper.
            row["Count"] = count;
            row["Details"] = details;
            summaryTable.Rows.Add(row);
        }
    }
}
