using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ExcelManager;

namespace ExcelToTally
{
    /// <summary>
    /// Entry point for importing a bank statement as a Dravivia bank ledger.
    /// </summary>
    public static class BankImportHelper
    {
        /// <summary>
        /// Imports the statement at <paramref name="filePath"/> as a bank ledger.
        /// </summary>
        /// <param name="bankLedgerName">The bank ledger to credit / debit.</param>
        /// <param name="invokeControl">A control used to marshal UI work onto the UI thread.</param>
        /// <returns><c>True</c> if the statement was read and processed; <c>False</c> if it could not be read.</returns>
        public static bool Import(string bankLedgerName, string filePath, BankRowRange rowRange, Control invokeControl)
        {
            if (!CanImport(bankLedgerName))
            {
                return false;
            }

            ExcelReadInfo readInfo = ExcelFileHelper.GetBankReaderInfo(AccountType.Dravivia_Bank, filePath);

            // A file with no detectable sheet throws instead of returning false, so callers see it
            // as an error rather than an unreadable statement.
            if (string.IsNullOrEmpty(readInfo.SheetName))
            {
                throw new InvalidOperationException("Unable to detect sheet from the selected Excel file.");
            }

            DataSet dataSet = ExcelManager.ExcelReader.Read(readInfo, 1);
            if (dataSet == null)
            {
                return false;
            }

            return Process(dataSet, filePath, bankLedgerName, rowRange, invokeControl);
        }

        /// <summary>
        /// Imports the already read statement <paramref name="statementTable"/> as a bank ledger.
        /// </summary>
        public static bool Import(string bankLedgerName, DataTable statementTable, string statementFilePath, BankRowRange rowRange, Control invokeControl)
        {
            if (!CanImport(bankLedgerName))
            {
                return false;
            }

            // The table is wrapped in a new DataSet so both overloads share one processing path.
            return Process(new DataSet { Tables = { statementTable } }, statementFilePath, bankLedgerName, rowRange, invokeControl);
        }

        private static bool Process(DataSet dataSet, string filePath, string bankLedgerName, BankRowRange rowRange, Control invokeControl)
        {
            // Only the first table is processed. Rows removed here also change the table passed as
            // SourceTable, since it is the same object.
            DataTable table = dataSet.Tables[0];

            if (!ApplyRowRange(table, rowRange))
            {
                return false;
            }

            var extraInfo = new ExtraInfo
            {
                FilePath = filePath,
                BankLedgerName = bankLedgerName,
                SourceTable = table,
            };
            return new AccountFacade { InvokeControl = invokeControl }.Process(dataSet, AccountType.Dravivia_Bank, extraInfo);
        }

        private static bool CanImport(string bankLedgerName)
        {
            // A named ledger always allows the import. Only an empty name depends on Bank Suspense
            // Clear, which is where the ledger would otherwise be picked.
            if (!string.IsNullOrWhiteSpace(bankLedgerName))
            {
                return true;
            }

            if (!IsBankSuspenseAvailable())
            {
                DialogService.ShowInfo("Bank Suspense Clear is not available right now, so there is no screen to pick the bank ledger on. Please sign in to Dravivia, or contact support to enable it on your subscription.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Drops the statement rows outside the requested range. A limited range that matches no rows
        /// stops the import.
        /// </summary>
        private static bool ApplyRowRange(DataTable table, BankRowRange rowRange)
        {
            if (!rowRange.IsLimited)
            {
                return true;
            }

            RemoveRowsOutsideRange(table, rowRange);

            // Removing everything is treated as a user mistake, not an empty import. For example,
            // Between(50, 60) on a 20-row statement stops here.
            if (table.Rows.Count > 0)
            {
                return true;
            }

            DialogService.ShowInfo(string.Format(
                "No rows were found between Sr No {0} and {1}. Please check the row range and try again.",
                rowRange.FirstSerialNumber,
                rowRange.LastSerialNumber));
            return false;
        }

        private static void RemoveRowsOutsideRange(DataTable table, BankRowRange rowRange)
        {
            // Only a limited range reaches this check, so statements without a Sr No column still
            // import when all rows are wanted.
            if (!table.Columns.Contains("Sr No"))
            {
                throw new InvalidOperationException("The statement has no \"Sr No\" column, so a row range cannot be applied.");
            }

            // The rows to drop are copied to a list first, because removing from table.Rows while
            // enumerating it would invalidate the enumeration.
            foreach (DataRow item in table.Rows.Cast<DataRow>()
                .Where(row => !rowRange.Contains(GetSerialNumber(row))).ToList())
            {
                table.Rows.Remove(item);
            }
        }

        private static int GetSerialNumber(DataRow row)
        {
            // A blank or non-numeric Sr No counts as 0, so such rows are kept only when the range
            // includes 0. For example, Between(1, 10) drops a row whose Sr No is "Total".
            return int.TryParse(Convert.ToString(row["Sr No"]).Trim(), out var num) ? num : 0;
        }

        private static bool IsBankSuspenseAvailable()
        {
            return new BankSuspenseManager().IsValid(AccountType.Dravivia_Bank);
        }
    }

    /// <summary>
    /// Which rows of the statement to import. <see cref="All"/> imports everything; a limited range
    /// keeps only the rows whose <c>Sr No</c> falls inside it.
    /// </summary>
    public class BankRowRange
    {
        /// <summary>Imports every row in the statement.</summary>
        public static readonly BankRowRange All = new BankRowRange(false, 0, 0);

        private bool isLimited;
        private int firstSerialNumber;
        private int lastSerialNumber;

        private BankRowRange(bool isLimited, int firstSerialNumber, int lastSerialNumber)
        {
            IsLimited = isLimited;
            FirstSerialNumber = firstSerialNumber;
            LastSerialNumber = lastSerialNumber;
        }

        /// <summary>Whether the range excludes any rows (<see cref="All"/> does not).</summary>
        public bool IsLimited
        {
            get { return isLimited; }
            private set { isLimited = value; }
        }

        public int FirstSerialNumber
        {
            get { return firstSerialNumber; }
            private set { firstSerialNumber = value; }
        }

        public int LastSerialNumber
        {
            get { return lastSerialNumber; }
            private set { lastSerialNumber = value; }
        }

        /// <summary>A range covering the statement rows whose <c>Sr No</c> is from
        /// <paramref name="firstSerialNumber"/> through <paramref name="lastSerialNumber"/>, inclusive.</summary>
        public static BankRowRange Between(int firstSerialNumber, int lastSerialNumber)
        {
            return new BankRowRange(true, firstSerialNumber, lastSerialNumber);
        }

        /// <summary>Whether the row with this <c>Sr No</c> is inside the range.</summary>
        public bool Contains(int serialNumber)
        {
            // Both ends are inclusive. If FirstSerialNumber is greater than LastSerialNumber, no
            // row matches, and ApplyRowRange then stops the import.
            return serialNumber >= FirstSerialNumber && serialNumber <= LastSerialNumber;
        }
    }
}
