using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    //Manages locally saved bank-import drafts so users can leave and resume later.
    public static class PendingBankWorkManager
    {
        //Whether a draft belongs to the company currently selected in Tally.
        public static bool IsCurrentCompany(BankWorkDraft draft)
        {
            // Null CompanyName on both sides counts as a match, so a draft saved with no company
            // selected matches when none is selected now.
            return string.Equals(draft.CompanyName, AppInfo.CurrentSelection?.CompanyName, StringComparison.OrdinalIgnoreCase);
        }

        //Asks the user to confirm resuming a draft saved for a different company.
        public static bool ConfirmDifferentCompany(BankWorkDraft draft)
        {
            string message = "This pending work was saved for company '" + draft.CompanyName + "', but the currently selected company is '" + AppInfo.CurrentSelection?.CompanyName + "'.\n\nLedgers and voucher types will be pulled for the current company. Continue anyway?";
            // The default button is No, so pressing Enter does not resume work against another
            // company's ledgers.
            return MessageBox.Show(message, "Different Company", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        //Re-runs a saved draft's file through the normal bank import flow.
        public static bool Resume(BankWorkDraft draft, Control invokeControl)
        {
            if (!ValidationManager.IsBankSuspenseAllowed())
            {
                DialogService.ShowInfo("Bank Suspense Clear is not available right now, so this pending work cannot be resumed. Please sign in to Dravivia, or contact support to enable it on your subscription.");
                return false;
            }

            // Reads the local copy made when the draft was saved, not the original file, so later
            // edits to the original do not change a resumed draft.
            var excelInfo = ExcelFileHelper.GetBankReaderInfo(draft.AccountType, draft.SavedExcelPath);
            DataSet dataSet = ExcelManager.ExcelReader.Read(excelInfo, 1);
            if (dataSet == null)
            {
                DialogService.ShowInfo("Unable to read the saved bank file for this pending work.");
                return false;
            }

            var extraInfo = new ExtraInfo
            {
                FilePath = draft.SavedExcelPath,
                BankLedgerName = draft.BankLedgerName,
                DraftId = draft.DraftId,
                ExportedRowKeys = new List<string>(draft.ExportedRowKeys)
            };

            var facade = new AccountFacade { InvokeControl = invokeControl };
            return facade.Process(dataSet, draft.AccountType, extraInfo);
        }

        //Called once a bank export has been attempted. A fully completed export clears the draft;
        //a cleared-only export saves progress so the pending entries can still be exported later.
        public static void CompleteExport(AccountType accountType, ExtraInfo extraInfo)
        {
            // A full export ends the draft even if some rows were skipped; only cleared-only
            // exports keep one.
            if (!extraInfo.IsClearedOnlyExport)
            {
                Delete(extraInfo.DraftId);
                return;
            }

            // Must run before CreateDraft, which copies ExportedRowKeys into the saved draft.
            extraInfo.ExportedRowKeys.AddRange(extraInfo.NewlyExportedRowKeys);
            Save(CreateDraft(accountType, extraInfo));
        }

        //Builds or refreshes a draft from the latest export data. The DraftId stays stable across
        //exports so repeated cleared-only batches update the same saved draft.
        public static BankWorkDraft CreateDraft(AccountType accountType, ExtraInfo extraInfo)
        {
            // A missing id means this is the first save; a new GUID starts a draft that later
            // saves then reuse.
            string draftId = string.IsNullOrEmpty(extraInfo?.DraftId) ? Guid.NewGuid().ToString("N") : extraInfo.DraftId;
            if (extraInfo != null) extraInfo.DraftId = draftId;

            return new BankWorkDraft
            {
                DraftId = draftId,
                CompanyName = AppInfo.CurrentSelection?.CompanyName,
                AccountType = accountType,
                BankLedgerName = extraInfo?.BankLedgerName,
                SourceFileName = Path.GetFileName(extraInfo?.FilePath),
                SavedExcelPath = CopyLocalWorkForm(extraInfo, draftId),
                SavedAt = DateTime.Now.ToString("yyyy-MM-dd HH:mm"),
                ExportedRowKeys = new List<string>(extraInfo?.ExportedRowKeys ?? new List<string>()),
                RemainingRowCount = extraInfo?.RemainingRowCount ?? 0
            };
        }

        //Saves a draft as a local file (overwriting any draft with the same id).
        public static void Save(BankWorkDraft draft)
        {
            JsonManager.Write(draft, GetDraftFilePath(draft.DraftId), false);
        }

        //Loads all local drafts, newest first.
        public static List<BankWorkDraft> LoadAll()
        {
            // Files that fail to read or have no DraftId are dropped, so one bad file does not
            // hide the others.
            return Directory.GetFiles(FilePathManager.GetPendingBankWorkFolderPath(), "*.json")
                .Select(filePath => JsonManager.Read<BankWorkDraft>(filePath, false))
                .Where(draft => draft != null && !string.IsNullOrEmpty(draft.DraftId))
                .OrderByDescending(draft => draft.SavedAt)
                .ToList();
        }

        //Deletes a draft and its copied work form.
        public static void Delete(string draftId)
        {
            if (string.IsNullOrEmpty(draftId)) return;

            string jsonPath = GetDraftFilePath(draftId);
            // Must run before the JSON is deleted, because the copied file's path is read from the
            // JSON.
            DeleteCopiedWorkForm(jsonPath);
            if (File.Exists(jsonPath)) File.Delete(jsonPath);
        }

        //Copies the work form used for this export into the drafts folder so the draft can
        //be resumed later even if the original file elsewhere has changed. A file that's already
        //at the target path is left untouched.
        private static string CopyLocalWorkForm(ExtraInfo extraInfo, string draftId)
        {
            string sourcePath = extraInfo?.FilePath;
            // The copy is named by draft id plus the source's extension, so each save overwrites
            // the previous copy for the same draft.
            string targetPath = Path.Combine(FilePathManager.GetPendingBankWorkFolderPath(), draftId + Path.GetExtension(sourcePath));

            // A null or empty source path also takes this branch, as File.Exists returns false for
            // it.
            if (!File.Exists(sourcePath))
            {
                //Source file is gone - regenerate the work form from saved data.
                DraviViaBankWorkbookWriter.Write(extraInfo?.SourceTable, targetPath);
                return targetPath;
            }

            // On resume the source is already the copy in the drafts folder; copying a file onto
            // itself would throw.
            if (!string.Equals(Path.GetFullPath(sourcePath), Path.GetFullPath(targetPath), StringComparison.OrdinalIgnoreCase))
                File.Copy(sourcePath, targetPath, overwrite: true);

            return targetPath;
        }

        //Removes the copied work form recorded in a draft's JSON, if any.
        private static void DeleteCopiedWorkForm(string jsonPath)
        {
            if (!File.Exists(jsonPath)) return;

            BankWorkDraft draft = JsonManager.Read<BankWorkDraft>(jsonPath, false);
            if (draft != null && !string.IsNullOrEmpty(draft.SavedExcelPath) && File.Exists(draft.SavedExcelPath))
                File.Delete(draft.SavedExcelPath);
        }

        //File the draft is stored at, inside the drafts folder.
        private static string GetDraftFilePath(string draftId)
        {
            return Path.Combine(FilePathManager.GetPendingBankWorkFolderPath(), draftId + ".json");
        }
    }
}
