using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// The layout of one workbook template, read once: which sheet holds the
    /// data, which header row is meant to be it, and what its columns are
    /// actually called.
    /// </summary>
    public class TemplateContract
    {
        /// <summary>
        /// Holds failed loads as well, so a missing or unreadable template is not retried until the
        /// process restarts.
        /// </summary>
        private static readonly Dictionary<AccountType, TemplateContract> Cache =
            new Dictionary<AccountType, TemplateContract>();

        private TemplateContract(AccountType accountType)
        {
            this.AccountType = accountType;
            DataColumns = new List<string>();
        }

        public AccountType AccountType { get; private set; }

        /// <summary>
        /// The template's data columns, in the order the workbook names them.
        /// </summary>
        public List<string> DataColumns { get; private set; }

        public string TemplateFileName { get; private set; }

        /// <summary>Why this contract is empty, when it is - shown to the user instead of a guess.</summary>
        public string UnavailableReason { get; private set; }

        public bool IsAvailable
        {
            get { return DataColumns.Any(); }
        }

        /// <summary>
        /// The template's band of settings, when it has one - read at the extra
        /// header row of the additional sheet, or of the data sheet.
        /// </summary>
        public DataTable SettingsBand { get; private set; }

        public bool HasSettingsBand
        {
            get { return SettingsBand != null && SettingsBand.Rows.Count > 0; }
        }

        /// <summary>
        /// The contract for a template, read from the workbook on first use and
        /// remembered.
        /// </summary>
        public static TemplateContract For(AccountType accountType)
        {
            // The whole load runs under the lock, so concurrent callers for any template wait on
            // one workbook read rather than reading it twice.
            lock (Cache)
            {
                TemplateContract contract;
                if (Cache.TryGetValue(accountType, out contract))
                {
                    return contract;
                }

                contract = Load(accountType);
                Cache[accountType] = contract;
                return contract;
            }
        }

        private static TemplateContract Load(AccountType accountType)
        {
            var contract = new TemplateContract(accountType);
            contract.TemplateFileName = ExcelFileHelper.GetFileName(accountType);

            if (string.IsNullOrEmpty(contract.TemplateFileName))
            {
                contract.UnavailableReason = "No template is registered for " + accountType + ".";
                return contract;
            }

            var filePath = FilePathManager.GetExcelFilePath(contract.TemplateFileName);
            if (!File.Exists(filePath))
            {
                contract.UnavailableReason = "The template " + contract.TemplateFileName + " is not installed.";
                return contract;
            }

            ExcelReadInfo readerInfo = ExcelFileHelper.GetReaderInfo(accountType, filePath);
            // Sheet name and header row are both needed to read the header; without them the
            // contract stays empty with a reason.
            if (readerInfo == null || string.IsNullOrEmpty(readerInfo.SheetName) || string.IsNullOrEmpty(readerInfo.HeaderRow))
            {
                contract.UnavailableReason = "The template " + contract.TemplateFileName + " has no readable layout.";
                return contract;
            }

            try
            {
                contract.DataColumns = ReadHeaderNames(filePath, readerInfo.SheetName, readerInfo.HeaderRow);
                // The settings band is read after the columns; if it throws, columns already read
                // are kept but the reason still marks the failure, while IsAvailable stays true.
                contract.SettingsBand = ReadSettingsBand(filePath, readerInfo);

                // A readable header row with no names still leaves the contract unavailable, and
                // this is the reason shown.
                if (!contract.DataColumns.Any())
                {
                    contract.UnavailableReason = "The template " + contract.TemplateFileName + " has no column names.";
                }
            }
            catch (System.Exception exception)
            {
                // Any read failure becomes an unavailable contract instead of an exception, so For
                // never throws for a bad template file.
                contract.UnavailableReason = "The template " + contract.TemplateFileName + " could not be read: " + exception.Message;
                Logger.LogException(exception, "Failed to read the template contract for " + accountType, LogLevel.Warning);
            }

            return contract;
        }

        /// <summary>
        /// The template's settings band, read at its extra header row - nothing
        /// where the template has no such row or the band is empty.
        /// </summary>
        private static DataTable ReadSettingsBand(string filePath, ExcelReadInfo readerInfo)
        {
            if (string.IsNullOrEmpty(readerInfo.ExtraHeaderRow))
            {
                return null;
            }

            // The band comes from the additional sheet when the template names one, otherwise from
            // the data sheet itself.
            var sheetName = string.IsNullOrEmpty(readerInfo.AdditionalSheetName)
                            ? readerInfo.SheetName : readerInfo.AdditionalSheetName;

            var request = new ExcelReadInfo { FilePath = filePath, SheetName = sheetName, HeaderRow = readerInfo.ExtraHeaderRow };
            // The second argument is passed as 1, as in ReadHeaderNames.
            var dataSet = ExcelManager.ExcelReader.ReadWithoutErrorDialog(request, 1);

            if (dataSet == null || dataSet.Tables.Count == 0 || dataSet.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            return dataSet.Tables[0];
        }

        /// <summary>
        /// Reads the header row of the template and returns its column names.
        /// </summary>
        private static List<string> ReadHeaderNames(string filePath, string sheetName, string headerRow)
        {
            var dataSet = ExcelManager.ExcelReader.ReadWithoutErrorDialog(
                new ExcelReadInfo { FilePath = filePath, SheetName = sheetName, HeaderRow = headerRow },
                1);

            if (dataSet == null || dataSet.Tables.Count == 0)
            {
                return new List<string>();
            }

            // Only the column names are used; any rows read alongside them are ignored.
            return dataSet.Tables[0].Columns.Cast<DataColumn>().Select(column => column.ColumnName).ToList();
        }

        /// <summary>
        /// The mapped rows as a data set, with a copy of the template's settings
        /// band when it has one.
        /// </summary>
        public DataSet BuildDataSet(DataTable mappedRows)
        {
            var dataSet = new DataSet();
            // mappedRows is added as-is, so it must not already belong to another DataSet; Add
            // would throw.
            dataSet.Tables.Add(mappedRows);
            if (HasSettingsBand)
            {
                // Copied because the cached SettingsBand is shared by every caller and a DataTable
                // can belong to only one DataSet.
                dataSet.Tables.Add(SettingsBand.Copy());
            }
            return dataSet;
        }
    }
}
