/*
 * Turns given file paths into ExcelReadInfo settings and hands them to the GSTR managers.
 * Reconcile reads the 2B B2B sheet against a Tally purchase register whose sheet and range come
 * from the column mapping. Gstr2aImport runs the 2A import and reports its outcome in a dialog.
 * Gstr2a2bImport builds the matched purchase table, first with headers on row 1 and then with the
 * standard portal layout, and saves it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Compression;
using ExcelManager;

namespace ExcelToTally.BLManager
{
    public class GstrFacadeManager
    {
        public static void Reconcile(string tallyFilePath, List<string> twobFilePaths, TallyColumnMapping columnMapping)
        {
            var gstr2b = new ExcelReadInfo()
            {
                SheetName = "B2B",
                HeaderRow = "A5:X",
                ExtraHeaderRow = "A5:X",
                FilePaths = twobFilePaths,
            };

            // A blank mapped sheet name falls back to Purchase Register.
            var tallyInfo = new ExcelReadInfo()
            {
                SheetName = string.IsNullOrWhiteSpace(columnMapping.SheetName) ? "Purchase Register" : columnMapping.SheetName,
                HeaderRow = GetReconcileHeaderRow(columnMapping),
                FilePath = tallyFilePath,
            };

            var reconcile = new Gstr2a_to_tally_reco_manager();
            reconcile.Process(gstr2b, tallyInfo, columnMapping);
        }

        public static void Gstr2aImport(string twoAfilePath)
        {
            // The 2A import always uses the standard layout, with headers on row 5 and the
            // additional rate-wise sheet.
            var g2aInfo = GetG2aExcelReadInfo(singleMode: false, new[] { twoAfilePath });

            var g2aImport = new Gstr2a_import_manager();
            if (g2aImport.Process(g2aInfo))
            {
                DialogService.ShowInfo("GSTR2A sheet exported..");
            }
            else
            {
                DialogService.ShowInfo("Something went wrong, please try again");
            }
        }

        public static bool Gstr2a2bImport(string[] twoAPaths, string[] twoBPaths)
        {
            var purchase = BuildGstr2a2bTable(twoAPaths, twoBPaths);
            if (purchase == null)
            {
                return false;
            }

            SaveGstr2a2bExcel(purchase);
            return true;
        }

        public static DataTable BuildGstr2a2bTable(string[] twoAPaths, string[] twoBPaths)
        {
            var g2bImport = new Gstr2b_import_manager();
            var purchase = g2bImport.BuildPurchaseTable(
                GetG2aExcelReadInfo(singleMode: true, twoAPaths),
                GetG2bExcelReadInfo(singleMode: true, twoBPaths));

            // A null first result, including one caused by a logged exception, triggers a second
            // attempt with headers on row 5; if that also fails, null reaches the caller.
            if (purchase != null)
            {
                return purchase;
            }

            // Fall back to the standard portal layout
            return g2bImport.BuildPurchaseTable(
                GetG2aExcelReadInfo(singleMode: false, twoAPaths),
                GetG2bExcelReadInfo(singleMode: false, twoBPaths));
        }

        public static void SaveGstr2a2bExcel(DataTable purchaseTable)
        {
            // Uses the same file name as Gstr2b_import_manager.Process, so both paths produce the
            // same output file.
            ExcelSaveManager.Save(purchaseTable, "gstr2b-import.xls");
        }

        private static string GetReconcileHeaderRow(TallyColumnMapping columnMapping)
        {
            var rightmost = GetRightmostColumn(columnMapping);
            // For example, rightmost column Q with a DataEndRow of 200 gives A1:Q200, while a
            // DataEndRow of 0 or less leaves the range open as A1:Q.
            return columnMapping.DataEndRow > 0
                ? $"A1:{rightmost}{columnMapping.DataEndRow}"
                : $"A1:{rightmost}";
        }

        private static string GetRightmostColumn(TallyColumnMapping columnMapping)
        {
            var columns = new[]
            {
                columnMapping.GstColumn,
                columnMapping.PartyColumn,
                columnMapping.InvoiceColumn,
                columnMapping.DateColumn,
                columnMapping.InvoiceValueColumn,
                columnMapping.TaxableValueColumn,
                columnMapping.IgstColumn,
                columnMapping.CgstColumn,
                columnMapping.SgstColumn,
                columnMapping.CessColumn
            };

            // N is used only when every mapped column is blank; because maxIndex starts at -1, any
            // mapped letter replaces it, even one left of N. Ties keep the first column listed,
            // and the returned letter is trimmed and upper-cased.
            int maxIndex = -1;
            string maxColumn = "N";

            foreach (var column in columns)
            {
                if (!string.IsNullOrWhiteSpace(column))
                {
                    int idx = GstrCommon.ColumnLetterToIndex(column);
                    if (idx > maxIndex)
                    {
                        maxIndex = idx;
                        maxColumn = column.ToUpper().Trim();
                    }
                }
            }
            return maxColumn;
        }

        /// <summary>
        /// Headers start on row 1 in single mode and on row 5 otherwise, and no additional sheet is
        /// read.
        /// </summary>
        private static ExcelReadInfo GetG2bExcelReadInfo(bool singleMode, string[] twoBPaths)
        {
            return new ExcelReadInfo()
            {
                SheetName = "B2B",
                FilePaths = new List<string>(twoBPaths),
                HeaderRow = singleMode ? "A1:X" : "A5:X",
            };
        }

        private static ExcelReadInfo GetG2aExcelReadInfo(bool singleMode, string[] twoAPaths)
        {
            // FilePath is the first path, so an empty array throws here, while FilePaths carries
            // every path to the per-file loaders.
            var g2aInfo = new ExcelReadInfo()
            {
                SheetName = "B2B",
                FilePath = twoAPaths[0],
                FilePaths = new List<string>(twoAPaths),
            };

            if (singleMode)
            {
                g2aInfo.HeaderRow = "A1:X";
            }
            else
            {
                // Standard multi-file mode with additional sheets
                g2aInfo.HeaderRow = "A5:X";
                g2aInfo.AdditionalSheetName = "B2B – Invoice & Rate wise";
                g2aInfo.ExtraHeaderRow = "A5:X";
            }

            return g2aInfo;
        }

    }
}
