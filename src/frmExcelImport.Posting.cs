/*
 * Reads the mapped sheet, lets the user fix or drop problem rows, then takes the processed result
 * through the bill-gap dialog, an optional review screen and the export. ReadReviewedTable repeats
 * ReadMappedRows, which reads the range, validates it and maps the rows. It stops when no problems
 * remain, when the user ignores them, or when the user declines or the source file cannot be
 * reopened. PostAndReview stops at any cancelled dialog or failed export. Only a successful export
 * charges a smart import and closes the form. currentSource is shared by the readers, and
 * ReopenSourceFile replaces it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    public partial class frmExcelImport : BaseForm
    {
        /// <summary>
        /// rateList is cleared and the slots are rebuilt first, so the ledgers come from freshly
        /// rebuilt slots. With no current selection, the company name and GSTIN fall back to empty
        /// strings. With no chosen state, DefaultState is empty.
        /// </summary>
        private ImportContext BuildContext(string sheetName)
        {
            rateList = null;
            RebuildSlots();
            return new ImportContext
            {
                Ledgers = LedgerSlots.ToLedgers(ledgerSlots),
                CompanyName = AppInfo.CurrentSelection == null ? string.Empty : AppInfo.CurrentSelection.CompanyName,
                CompanyState = CompanyState,
                CompanyGstin = AppInfo.CurrentSelection == null || AppInfo.CurrentSelection.Company == null
                    ? string.Empty : AppInfo.CurrentSelection.Company.GSTNo,
                DefaultState = cmbState.SelectedItem == null ? string.Empty : cmbState.SelectedItem.ToString(),
                FilePath = currentSource.FilePath,
                SheetName = sheetName,
                TallyLedgers = tallyLedgers,
                MatchTaxLedgerByRate = CoversRegistration,
                MatchBaseLedgerByRate = CoversCompany,
                UseActualTotal = AffectsRegisteredBooksOnly
            };
        }

        private void PostAndReview(ProcessingResult result, ImportContext context, DataTable before)
        {
            List<BillGap> gaps;
            // A cancelled bill-gap dialog ends here with nothing posted or exported.
            if (!ConfirmLinesNotMatchingBills(result, context.Ledgers, out gaps))
                return;

            // When processing produced no table, the table as it was before processing is exported
            // instead.
            var posted = result.ProcessedData ?? before;
            // The review screen runs only when the import manager has one, and cancelling it stops
            // the export.
            if (importManager.HasReviewScreen
                && !OpenImportReview(posted, result, gaps, context.Ledgers.Exempt))
                return;

            // The export receives a one-table DataSet built from the prepared table.
            // IsReviewedBeforeExport records whether the review screen was part of this run.
            var outcome = ExportPipelineRunner.Run(
                new DataSet { Tables = { importManager.PrepareForTally(posted) } },
                importManager.AccountType,
                new ExtraInfo
                {
                    FilePath = currentSource.FilePath,
                    IsReviewedBeforeExport = importManager.HasReviewScreen
                });
            if (!outcome)
                return;

            // Charge the allowance once, when the export goes through.
            if (CountsAsSmartImport)
                ChargeOneSmartImport();

            ConfirmBeforeClose = false;
            Close();
        }

        /// <summary>Charges one Smart Excel Import, or tells the user the
        /// charge waits.</summary>
        private static void ChargeOneSmartImport()
        {
            // A false return is not treated as an error, because the export has already finished.
            // The user is only told that the count will be updated later.
            if (SmartImportQuota.RecordUsage(1))
                return;

            DialogService.ShowInfo("Your import is saved. Your Smart Excel Import usage will be updated when you are back online.");
        }
        private DataTable ReadReviewedTable(string sheetName)
        {
            // Each pass reads the sheet afresh. Retry reopens the file and loops, and Ignore
            // returns the table without the bills that have problems. Any other answer, or a
            // failed reopen, gives null.
            while (true)
            {
                MappedRows mapped = ReadMappedRows(sheetName);
                if (mapped == null)
                    return null;

                var problems = importManager.FindRowProblems(mapped.Table, mapped.ExcelRows, fieldMappings);
                if (!problems.Any())
                    return mapped.Table;

                // The dialog is told how many bills would be left out if the user chooses Ignore.
                DialogResult fixedIn = ShowRowProblems(problems, mapped.CountBillsWithout(problems));
                if (fixedIn == DialogResult.Ignore)
                    return mapped.WithoutBillsOf(problems);

                if (fixedIn != DialogResult.Retry || !ReopenSourceFile())
                    return null;
            }
        }

        /// <summary>Reads the sheet and works out which rows get sent.</summary>
        private MappedRows ReadMappedRows(string sheetName)
        {
            DataTable table = ReadRange(sheetName);
            // A missing or empty range returns null with a message, so the caller stops.
            if (table == null || table.Rows.Count == 0)
            {
                DialogService.ShowInfo("We could not read any rows to send. Go back to step 1 and check the rows.");
                return null;
            }

            ValidationResult valid = importManager.ValidateData(table, fieldMappings);
            if (!valid.IsValid)
            {
                // Every validation error is shown, one per line.
                DialogService.ShowInfo(string.Join("\n", valid.Errors));
                return null;
            }

            MappedRows mapped = MapSheetRows(table);
            // The sheet can have rows while mapping still keeps none. That case is reported
            // separately from an unreadable range.
            if (mapped.Table.Rows.Count == 0)
            {
                DialogService.ShowInfo("None of the rows had any data to send. Go back to step 1 and check the rows.");
                return null;
            }
            return mapped;
        }

        private MappedRows MapSheetRows(DataTable table)
        {
            List<int> excelRows = Enumerable.Range(0, table.Rows.Count).Select(FirstExcelRow).ToList();
            return importManager.MapRows(table, fieldMappings, excelRows);
        }

        /// <summary>The Excel line a read row came from. A converted sheet's
        /// rows were regrouped, so there is no line to point at.</summary>
        private int FirstExcelRow(int position)
        {
            return sheetConversion.IsConverted ? 0 : excelLayout.FirstDataRow + position;
        }
        private DialogResult ShowRowProblems(List<RowProblem> problems, int billsToLeaveOut)
        {
            // The third argument is true exactly when FirstExcelRow gives real line numbers.
            using (var dialog = new frmRowProblems(problems, currentSource.FilePath, !sheetConversion.IsConverted, billsToLeaveOut))
                return dialog.ShowDialog(this);
        }

        private bool ReopenSourceFile()
        {
            ExcelSource source = currentSource.ReadAgain();
            // When the file cannot be read again, currentSource is left unchanged and the retry
            // loop ends.
            if (source == null)
            {
                DialogService.ShowInfo("We could not open \"" + currentSource.FileName + "\" again. Check that the file is still there, then try once more.");
                return false;
            }

            // Later reads use the new source's ReadPath.
            currentSource = source;
            return true;
        }

        private DataTable ReadRange(string sheetName)
        {
            // No conversion: read the rows exactly as the step before sent
            // them - in their order, with the columns the sheet really has.
            if (!sheetConversion.IsConverted)
                return ExcelFileManager.GetExcelData(currentSource.ReadPath, sheetName,
                    excelLayout.FirstDataRow, excelLayout.LastDataRow, excelLayout.Header);

            // A converted sheet is read whole, converted, given the layout's
            // header names and then cut down to the layout's rows.
            SheetConversion converted = RateWiseConverter.Convert(
                ExcelFileManager.GetExcelData(currentSource.ReadPath, sheetName, 1, -1, null),
                unclearColumnChoice);
            // A failed conversion returns null, which ReadMappedRows reports as no rows read.
            if (!converted.IsConverted)
                return null;

            HeaderFinder.ApplyNames(converted.Sheet, excelLayout.Header);
            return ExcelFileManager.TakeRows(converted.Sheet, excelLayout.FirstDataRow, excelLayout.RowCount);
        }

        private bool ConfirmLinesNotMatchingBills(ProcessingResult result, VoucherLedgers ledgers, out List<BillGap> pending)
        {
            // pending is set before any return so the out parameter is assigned on every path.
            // With no gaps, the method succeeds at once.
            pending = new List<BillGap>();
            if (!result.BillGaps.Any())
                return true;

            using (var dialog = new frmBillGaps(result.BillGaps, ledgers.Exempt))
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return false;

                // Only the gaps the user picked are posted into the processed table.
                BillGapPoster.Post(result.ProcessedData, dialog.GapsToPost, ledgers.Exempt, VoucherProfile.For(importManager.AccountType));
                // The gaps that were not posted go on to the review screen as bills that do not
                // match.
                pending = result.BillGaps.Except(dialog.GapsToPost).ToList();
            }
            return true;
        }

        private bool OpenImportReview(DataTable posted, ProcessingResult result, List<BillGap> pending, string exemptLedger)
        {
            using (var dialog = new frmImportReview(new ImportReviewRequest
            {
                Table = posted,
                Profile = VoucherProfile.For(importManager.AccountType),
                ReverseChargeBills = result.ReverseChargeBills,
                ClearedGstinRows = result.ClearedGstinRows,
                RenamedParties = result.RenamedParties,
                NotMatchingBills = pending,
                Matcher = ledgerMatcher,
                ExemptLedger = exemptLedger
            }))
            {
                // Only OK lets the export go ahead; closing the dialog any other way stops it.
                return dialog.ShowDialog(this) == DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, and the base class is
            // disposed in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
