/*
 * Trims a DataTable for demo mode. When ValidationManager reports Demo, only the first rows are
 * kept and each Narration value is marked as demo text. In any other mode the same table is
 * returned unchanged.
 */
using System;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    public class TrialVersionManager
    {

        public const int MAX_DEMO_RECORDS = 50;

        public DataTable Process(DataTable dataTable)
        {
            if (ValidationManager.ApplicationMode == ValidationManager.eApplicationMode.Demo)
            {
                // CopyToDataTable throws on an empty sequence, so an empty table skips the copy.
                if (dataTable.Rows.Count > 0)
                {
                    // Builds a new table, so later Narration edits go to the copy and leave the
                    // caller's table alone. For example, 120 rows become 50, and 30 rows stay 30.
                    dataTable = dataTable.AsEnumerable().Take(MAX_DEMO_RECORDS).CopyToDataTable();


                    if (dataTable.Columns.Contains("Narration"))
                    {
                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            string narration = SafeParser.ParseString(dataTable.Rows[i]["Narration"]);
                            dataTable.Rows[i]["Narration"] = "vendor.example-" + narration +" - EXCEL TO TALLY DEMO CALL 0000000000"; //Demo Software
                        }
                    }
                }
            }

            return dataTable;

        }

    }
}
