/*
 * Reconciles GSTR-2B data against a Tally export and shows the result in a dialog. Process merges
 * every GSTR-2B file into one formatted table, reads the Tally sheet, and drops the leading rows
 * above the user's data start row. It then maps logical field names to the sheet's columns and
 * passes both tables to the reconcile manager and then the summary manager, before showing
 * frmGstr2bRecoResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    public class Gstr2a_to_tally_reco_manager
    {
        /// <summary>
        /// Runs the whole flow synchronously. ShowDialog blocks until the result form closes, and
        /// the method then returns true. A failure in any step surfaces as an exception, not as a
        /// false result.
        /// </summary>
        public bool Process(
            ExcelReadInfo g2bInfo,
            ExcelReadInfo tallyInfo,
            TallyColumnMapping columnMapping)
        {
            // 1️⃣  Normalize GSTR-2B data
            var g2bTable = GstrCommon.Format(LoadGstr2bTable(g2bInfo));

            // 2️⃣  Read the Tally data (starting at user-specified row)
            int headerRow = columnMapping.DataStartRow == 1 ? 0 : 1;
            // Header row 0 is passed when data starts on row 1, and 1 otherwise.
            // RemoveRowsBeforeUserStartRow then trims any further leading rows.
            var tallyDataSet = ExcelManager.ExcelReader.Read(tallyInfo, headerRow);
            var tallyTable = RemoveRowsBeforeUserStartRow(
                                 tallyDataSet.Tables[0],
                                 columnMapping.DataStartRow);

            // 3️⃣  Build the mapping from Tally fields → raw column names
            var tallyMap = BuildTallyColumnMap(tallyTable, columnMapping);

            // 4️⃣  Perform reconciliation
            var reco = new Gstr2b_reconcile_manager();
            var resultTable = reco.Reconcile(g2bTable, tallyTable, tallyMap);

            // 5️⃣  Optional summary
            var summaryMgr = new Gstr2b_summary_manager();
            var summaryTable = summaryMgr.Generate(resultTable);

            // 6️⃣  Show results
            var frm = new frmGstr2bRecoResult();
            frm.LoadTables(summaryTable, resultTable);
            frm.ShowDialog();

            return true;
        }

        // -------------------------------------------------------------------
        // Reads GSTR-2B Excel files into a single DataTable
        // -------------------------------------------------------------------
        private DataTable LoadGstr2bTable(ExcelReadInfo g2bInfo)
        {
            DataTable combined = null;

            foreach (string path in g2bInfo.FilePaths)
            {
                var single = new ExcelReadInfo
                {
                    FilePath = path,
                    SheetName = g2bInfo.SheetName,
                    HeaderRow = g2bInfo.HeaderRow,
                    ExtraHeaderRow = g2bInfo.ExtraHeaderRow
                };

                var ds = ExcelManager.ExcelReader.ReadAnySheet(single, 1);
                var tbl = GstrCommon.Format(ds.Tables[0]);

                // Each file is read with the shared sheet and header settings but its own path.
                // The first file's formatted table becomes the combined table, and later rows are
                // appended with ImportRow, which fills only the columns the combined table already
                // has.
                if (combined == null)
                    combined = tbl;
                else
                    foreach (DataRow row in tbl.Rows) combined.ImportRow(row);
            }

            // When there are no file paths the loop never runs, and an empty DataTable is returned
            // instead of null.
            return combined ?? new DataTable();
        }

        // -------------------------------------------------------------------
        // Removes rows above user-specified StartRow in tally file
        // -------------------------------------------------------------------
        private DataTable RemoveRowsBeforeUserStartRow(DataTable dt, int userStartRow)
        {
            // Removes userStartRow - 2 rows from the top, so a start row of 5 removes 3 rows, and
            // 1 or 2 removes none. The table is changed in place, and RemoveAt fails if the table
            // holds fewer rows than that count.
            int rowsToDelete = userStartRow > 2 ? userStartRow - 2 : 0;
            for (int i = 0; i < rowsToDelete; i++)
                dt.Rows.RemoveAt(0);

            return dt;
        }

        // -------------------------------------------------------------------
        // Builds a dictionary that maps logical Tally fields
        //           → actual raw-table column name
        // -------------------------------------------------------------------
        private Dictionary<string, string> BuildTallyColumnMap(
                DataTable table,
                TallyColumnMapping mapping)
        {
            // The ten keys are fixed logical names passed on to the reconcile manager. Each value
            // is the table column resolved from the user's mapping.
            return new Dictionary<string, string>
            {
                { "GST",       GetRawName(table, mapping.GstColumn) },
                { "Party",     GetRawName(table, mapping.PartyColumn) },
                { "Invoice",   GetRawName(table, mapping.InvoiceColumn) },
                { "Date",      GetRawName(table, mapping.DateColumn) },
                { "Value",     GetRawName(table, mapping.InvoiceValueColumn) },
                { "Taxable",   GetRawName(table, mapping.TaxableValueColumn) },
                { "IGST",      GetRawName(table, mapping.IgstColumn) },
                { "CGST",      GetRawName(table, mapping.CgstColumn) },
                { "SGST",      GetRawName(table, mapping.SgstColumn) },
                { "CESS",      GetRawName(table, mapping.CessColumn) }
            };

            // Handles Excel letters OR literal header names
            string GetRawName(DataTable tbl, string excelCol)
            {
                // When the index from ColumnLetterToIndex falls inside the table's columns, that
                // column's name is returned. A negative or out-of-range index leaves the text
                // unchanged, and it is treated as a header name.
                int index = GstrCommon.ColumnLetterToIndex(excelCol);
                return (index >= 0 && index < tbl.Columns.Count)
                       ? tbl.Columns[index].ColumnName
                       : excelCol; // already a raw header
            }
        }
    }
}
