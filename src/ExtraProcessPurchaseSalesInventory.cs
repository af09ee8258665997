/*
 * Takes one combined sheet and exports four kinds of masters from it: ledgers, units, stock groups
 * and stock items, in that order. The public Process projects a fixed column set for each kind and
 * hands each table to the private Process. That method drops empty rows, shows a preview dialog
 * and exports only when the user answers Yes. Export converts the table to XML through the account
 * manager, sends it with ImportHistory.PushToTally and shows the outcome.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class ExtraProcessPurchaseSalesInventory
    {
        public void Process(DataTable dataTable, string sourceFilePath)
        {
            var dataView = new DataView(dataTable);

            // ToTable with distinct set to false keeps every row, and column names are matched
            // exactly, spaces included.
            var table = dataView.ToTable("Selected", false, new string[] {
                "Party Name","Alias","Group","Is Inventory  Affected","Maintain Bill by Bill Balance",
                "Cost Centre1","Opening Balance ","Address1", "Address2", "Address3", "State","PIN",
                "Country", "PAN", "REG TYPE", "GSTIN NO", "VAT NO", "CONTACT PERSON", "MOBILE", "EMAIL", "MAILING NAME", "ECOMMERCE"
            });
            // The renames apply to the projected copy only, so the source view keeps its names for
            // the later projections.
            table.Columns["Party Name"].ColumnName = "Ledger Name";
            table.Columns["Cost Centre1"].ColumnName = "Cost Centre";
            Process(table, AccountType.Ledger, sourceFilePath);

            var table1 = dataView.ToTable("Selected", false, new string[] {
                "SYMBOL","FORMAL NAME","UNIQUE QUANTITY CODE(UQC)","DECIMAL PLACES","DATE"
            });
            Process(table1, AccountType.Item_unit, sourceFilePath);

            var table2 = dataView.ToTable("Selected", false, new string[] {
                "Group Name","Under Group","Quantities Added","Alias"
            });
            Process(table2, AccountType.Stock_group, sourceFilePath);

            var table3 = dataView.ToTable("Selected", false, new string[] {
                "Name", "Alias", "Under", "CATEGORY", "UNITS", "GST Applicable", "Type of Supply", "Calculation Type",
                "GST Taxability", "Integrated Tax", "CESS", "PART NO", "ALTERNATE UNITS", "GODOWN", "QUANTITY",
                "VALUE", "RATE", "APPLICABLE FROM", "HSN/SAC", "HSNDESC", "HSN TAXABILITY", "DESCRIPTION",
                "EQUAL TO", "WHERE", "REPORTING UQC", "APPLICABLE FROM1", "APPLICABLE FROM2", "RATE1", "RATE2",
                "COSTING", "MARKET VALUATION", "MRP", "MAINTAIN BATCHES", "TRACK MF DATE", "EXPIRY DATES"
            });
            Process(table3, AccountType.Stock_item, sourceFilePath);
        }


        private void Process(DataTable dataTable, AccountType accountType, string sourceFilePath)
        {
            var processor = new EmptyRowFilter();
            // If the filtered table has no rows left, no dialog opens and this kind is skipped.
            dataTable = processor.Process(dataTable, accountType);
            if (dataTable.Rows.Count > 0)
            {
                var previewForm = new frmExportSummary(accountType);
                previewForm.BringToFront();
                previewForm.LoadTable(dataTable);
                // Only Yes exports. Any other result skips this kind, and the caller moves on to
                // the next one.
                if (previewForm.ShowDialog() == DialogResult.Yes)
                {
                    var manager = ExcelFileHelper.GetManager(accountType);
                    var extraInfo = new ExtraInfo { FilePath = sourceFilePath };
                    Export(accountType, manager, dataTable, extraInfo);
                }
            }
        }
        private bool Export(AccountType accountType, IAccount account, DataTable dataTable, ExtraInfo extraInfo)
        {
            Cursor.Current = Cursors.WaitCursor;

            var importRun = new ImportRun
            {
                AccountType = accountType,
                FilePath = extraInfo.FilePath,
                RecordCount = dataTable.Rows.Count,
                StartedAt = DateTime.Now
            };
            // The stopwatch covers both the XML conversion and the push, and its elapsed time is
            // passed to the result dialog.
            var sw = Stopwatch.StartNew();
            string xml = account.ConvertToXml(dataTable, extraInfo);
            // With licence feature 601, the request XML is also written to file.xml in the startup
            // folder, replacing any earlier copy.
            if (AppInfo.LicenseInfo.Features.Contains(601))
            {
                File.WriteAllText(Path.Combine(Application.StartupPath, "file.xml"), xml);
            }
            importRun.RequestXml = xml;
            // This uses the ten-minute long timeout. The returned log entry and
            // importRun.TallyResponse are both read for the result below.
            var logEntry = ImportHistory.PushToTally(importRun, AppConstants.TallyLongTimeOut);
            sw.Stop();

            Cursor.Current = Cursors.Default;

            // Remaining licence days are passed on only when there are three or fewer: 2 stays 2,
            // while 10 becomes 0.
            int balanceDays = AppInfo.LicenseInfo.BalanceDays <= 3 ? AppInfo.LicenseInfo.BalanceDays : 0;
            DialogService.ShowExportResult(ExportResult.ForExport(
                accountType, dataTable.Rows.Count, importRun.TallyResponse,
                sw.Elapsed, balanceDays, logEntry));

            // Returns true whenever execution gets here, whatever the push returned.
            return true;
        }
    }
}
