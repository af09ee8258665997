/*
 * Finds stock items in an import table that need creating or matching in Tally, and lets the user
 * resolve them in frmStockItemCreation. StockItemValidationManager does the detection. When it
 * reports rows, Tally stock groups are pulled and passed to the dialog together with its new,
 * existing and mismatched item lists. Process returns false only when that dialog is not closed
 * with Yes.
 */
using System.Data;

namespace ExcelToTally
{
    public class StockItemDetectionManager
    {
        /// <summary>
        /// Stays null until a dialog ends with Yes; a later call that returns early leaves any
        /// earlier value in place.
        /// </summary>
        public DataTable MisMatchRecords { get; private set; }

        public bool Process(AccountType accountType, DataTable dataTable, IAccount manager, ExtraInfo extraInfo)
        {
            StockItemValidationManager stockItemManager =  new StockItemValidationManager();

            if (!stockItemManager.SupportedTypes.Contains(accountType))
                return true;
            
            DataTable stockItems = stockItemManager.Process(dataTable, accountType, manager);
            // A null or empty result skips the dialog and counts as success.
            if (stockItems != null && stockItems.Rows.Count > 0)
            {
                PullTallyDataManager tallyDataManager = new PullTallyDataManager(600000);
                DataTable StockGroups = TallyValidationHelper.ConvertToTable(tallyDataManager.GetStockGroups());

                string date = DateHelper.GetApplicableFromDate(dataTable);
                frmStockItemCreation frmSic = new frmStockItemCreation(stockItemManager.NewStockItems, stockItemManager.TallyStockItems, stockItemManager.TallyMismatches, StockGroups, accountType, extraInfo, date);

                if (frmSic.ShowDialog() != System.Windows.Forms.DialogResult.Yes)
                {
                    return false;
                }
                else
                {
                    MisMatchRecords = frmSic.MisMatchRecords;
                }
            }

            return true;
        }
    }
}
