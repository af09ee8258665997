/*
 * Drives several Tally tasks from one form: converting a chosen Excel file under a selected
 * account type, opening a column-mapping dialog, choosing the Tally company, importing GSTR 2A/2B
 * files, opening the eCommerce and bank-PDF tools, and pulling vouchers by voucher type or ledger
 * over a date range. Load fills the account-type list and the pull options before loading
 * companies, and that order matters: loading companies ends in LoadPullNamesForCurrentTab, which
 * reads SelectedPullBy and needs cmbPullBy to already hold a valid item. The form keeps two pieces
 * of shared state: CompanyComboBeingPopulated, which stops selection events from clearing the name
 * cache mid-load, and pullNamesCache, which holds the Tally names for each pull-by choice.
 */
using ExcelToTally.BLManager;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Encoding = System.Text.Encoding;

namespace ExcelToTally
{
    public partial class frmTestMode : BaseForm
    {
        /// <summary>
        /// Maps each selectable display name to its AccountType. Group headers are never added
        /// here, so looking up a header text finds nothing and GetPriAccountType falls back to
        /// AccountType.None.
        /// </summary>
        private Dictionary<string, AccountType> priAccountTypeNames = new Dictionary<string, AccountType>();
        /// <summary>
        /// Set while cmbCompanies is being rebound. Assigning DataSource raises
        /// SelectedValueChanged, and this flag stops that handler from clearing and reloading the
        /// pull-name cache on every intermediate selection.
        /// </summary>
        private bool CompanyComboBeingPopulated = false;

        /// <summary>
        /// The keys serve both as the cmbPullMethod items and as the lookup keys for the selected
        /// text. The literal "TDL Collection" in cmbPullBy_SelectedIndexChanged must match a key
        /// here, or selecting a ledger will not switch the method.
        /// </summary>
        private readonly Dictionary<string, VoucherPullMethod> pullMethodNames = new Dictionary<string, VoucherPullMethod>
        {
            { "Voucher Register", VoucherPullMethod.VoucherRegister },
            { "TDL Collection", VoucherPullMethod.Collection },
        };
        /// <summary>
        /// The keys fill cmbPullBy, and SelectedPullBy looks up the combo text in this dictionary,
        /// so every item shown must exist here as a key.
        /// </summary>
        private readonly Dictionary<string, VoucherPullBy> vocachPullByNames = new Dictionary<string, VoucherPullBy>
        {
            { "Voucher Type", VoucherPullBy.VoucherType },
            { "Ledger", VoucherPullBy.Ledger },
        };

        // Per-tab cache of Tally names loaded from the connected company, since loading is a
        // synchronous query to Tally.
        private readonly Dictionary<VoucherPullBy, string[]> pullNamesCache = new Dictionary<VoucherPullBy, string[]>();

        protected override bool CloseOnEscape => false;

        public frmTestMode()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Everything runs inside one try, so an exception in any step skips the steps after it,
        /// including loading companies, and is passed to ErrorHandler.
        /// </summary>
        private void FrmTestMode_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = Properties.Resources.icon;

                PopulatePriAccountTypes();
                // Must run before LoadTallyCompaniesAndSelectActive, because that method reaches
                // SelectedPullBy, which throws if cmbPullBy has no selected text yet.
                PopulateVoucherPullOptions();

                cmbAccountType.SelectedItem = "Purchase with inventory";
                tbExcelName.Text = @"D:\LANTAVEL\Source\excel-to-tally\ExcelToTally\Files\ExcelTemplates\Purchase_with_inventory.xlsm";

                LoadTallyCompaniesAndSelectActive();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        #region PRIMARY INVOICE CONVERTER

        /// <summary>
        /// Both the items and the dictionary are cleared first, so calling this again rebuilds the
        /// list instead of appending a second copy.
        /// </summary>
        private void PopulatePriAccountTypes()
        {
            cmbAccountType.Items.Clear();
            priAccountTypeNames.Clear();

            // Headers are plain items that begin with "──". CmbAccountType_SelectedIndexChanged
            // uses that prefix to refuse them as a selection.
            AddGroupHeader("── Sales ──");
            AddAccountType("Sales without inventory", AccountType.Sales_without_inventory);
            AddAccountType("Sales as invoice", AccountType.Sales_as_invoice);
            AddAccountType("Sales with inventory", AccountType.Sales_with_inventory);
            AddAccountType("Sales order", AccountType.Sales_order);
            AddAccountType("Sales Inventory", AccountType.Sales_inventory);
            AddAccountType("Multiple sales", AccountType.Multiple_sales);
            AddAccountType("Multiple sales as invoice", AccountType.Multiple_sales_as_invoice);

            AddGroupHeader("── Purchase ──");
            AddAccountType("Purchase without inventory", AccountType.Purchase_without_inventory);
            AddAccountType("Purchase as invoice", AccountType.Purchase_as_invoice);
            AddAccountType("Purchase with inventory", AccountType.Purchase_with_inventory);
            AddAccountType("Purchase order", AccountType.Purchase_order);
            AddAccountType("Purchase Inventory", AccountType.Purchase_inventory);
            AddAccountType("Multiple purchase", AccountType.Multiple_purchase);
            AddAccountType("Multiple purchase as invoice", AccountType.Multiple_purchase_as_invoice);

            AddGroupHeader("── Bank ──");
            AddAccountType("Bank 1", AccountType.Bank_1);
            AddAccountType("Bank 2", AccountType.Bank_2);
            AddAccountType("Bank 3", AccountType.Bank_3);
            AddAccountType("Bank 4", AccountType.Bank_4);
            AddAccountType("Bank 5", AccountType.Bank_5);
            AddAccountType("Bank 6", AccountType.Bank_6);

            AddGroupHeader("── Payments & Receipts ──");
            AddAccountType("Payments", AccountType.Payments);
            AddAccountType("Receipts", AccountType.Receipts);

            AddGroupHeader("── Ledger ──");
            AddAccountType("Ledger", AccountType.Ledger);
            AddAccountType("Ledger Purchase Sales", AccountType.Ledger_purchase_sales);
            AddAccountType("Ledger Duties and Taxes", AccountType.Ledger_duties_taxes);

            AddGroupHeader("── Stock & Inventory ──");
            AddAccountType("Stock item", AccountType.Stock_item);
            AddAccountType("Stock entries", AccountType.Stock);
            AddAccountType("Stock group", AccountType.Stock_group);
            AddAccountType("Stock Journal", AccountType.Stock_journal);
            AddAccountType("Item Unit", AccountType.Item_unit);

            AddGroupHeader("── Cost Centre ──");
            AddAccountType("Cost centre", AccountType.Cost_centre);
            AddAccountType("Cost centre category", AccountType.Cost_centre_category);
            AddAccountType("Cost centre master", AccountType.Cost_centre_master);
            AddAccountType("Cost centre multiple", AccountType.Cost_centre_multiple);
            AddAccountType("Cost centre columnar", AccountType.Cost_centre_columnar);
            AddAccountType("Cost Centre 1", AccountType.Cost_centre_1);
            AddAccountType("Cost Centre 2", AccountType.Cost_centre_2);
            AddAccountType("Cost Centre 3", AccountType.Cost_centre_3);
            AddAccountType("Cost Centre 4", AccountType.Cost_centre_4);
            AddAccountType("Cost centre Sales", AccountType.Cost_centre_sales);
            AddAccountType("Cost centre Purchase", AccountType.Cost_centre_purchase);

            AddGroupHeader("── Journal ──");
            AddAccountType("Journal", AccountType.Journal);
            AddAccountType("Journal Sales inventory", AccountType.Journal_sales_inventory);
            AddAccountType("Journal Purchase inventory", AccountType.Journal_purchase_inventory);

            AddGroupHeader("── Credit & Debit Notes ──");
            AddAccountType("Credit note without inventory", AccountType.Credit_note_without_inventory);
            AddAccountType("Credit note with inventory", AccountType.Credit_note_with_inventory);
            AddAccountType("Credit note as invoice", AccountType.Credit_note_as_invoice);
            AddAccountType("Credit note multiple", AccountType.Credit_note_multiple);
            AddAccountType("Credit note multiple as invoice", AccountType.Credit_note_multiple_as_invoice);
            AddAccountType("Debit note without inventory", AccountType.Debit_note_without_inventory);
            AddAccountType("Debit note with inventory", AccountType.Debit_note_with_inventory);
            AddAccountType("Debit note as invoice", AccountType.Debit_note_as_invoice);
            AddAccountType("Debit note multiple", AccountType.Debit_note_multiple);
            AddAccountType("Debit note multiple as invoice", AccountType.Debit_note_multiple_as_invoice);

            AddGroupHeader("── Utility ──");
            AddAccountType("Auto", AccountType.Auto);
            AddAccountType("Multiple Task 1", AccountType.Multiple_simple);
            AddAccountType("Multiple Task 2", AccountType.Multiple_task_2);
            AddAccountType("Matching Ledger Names", AccountType.Matching_ledger_names);
            AddAccountType("Matching Item Names", AccountType.Matching_item_names);
            AddAccountType("Alter Ledger", AccountType.Alter_ledger_names);
            AddAccountType("Alter Stock Item", AccountType.Alter_item_names);
            AddAccountType("Day Book", AccountType.Day_book);
        }

        private void AddGroupHeader(string name)
        {
            cmbAccountType.Items.Add(name);
        }

        /// <summary>
        /// The indexer overwrites an existing key instead of throwing. A repeated display name
        /// would show twice in the list but map to the value added last.
        /// </summary>
        private void AddAccountType(string name, AccountType value)
        {
            cmbAccountType.Items.Add(name);
            priAccountTypeNames[name] = value;
        }

        private void CmbAccountType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When a header is picked, both the index and the text are reset. Setting
            // SelectedIndex to -1 raises this event again, but the text is then empty, so it does
            // not loop.
            if (cmbAccountType.Text.StartsWith("──"))
            {
                cmbAccountType.SelectedIndex = -1;
                cmbAccountType.Text = "";
            }
        }

        /// <summary>
        /// Resolves the type from the combo text rather than its index, so a typed name that
        /// exactly matches a key (case-sensitive) also works. Empty text, headers and unknown text
        /// all return AccountType.None.
        /// </summary>
        private AccountType GetPriAccountType()
        {
            string name = cmbAccountType.Text;
            if (!string.IsNullOrEmpty(name) && priAccountTypeNames.ContainsKey(name))
                return priAccountTypeNames[name];
            return AccountType.None;
        }

        private void BtnExcelName_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.RestoreDirectory = true;
                    dialog.Filter = "Excel Files |*.xlsm; *.xlsx";

                    if (dialog.ShowDialog() == DialogResult.OK)
                        tbExcelName.Text = dialog.FileName;
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void BtnConvert_Click(object sender, EventArgs e)
        {
            try
            {
                // Passes the selected type and the path in the text box as they are. Nothing here
                // checks that the type is not None or that the file exists.
                ExportPipelineRunner.Run(GetPriAccountType(), tbExcelName.Text);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void BtnMapping_Click(object sender, EventArgs e)
        {
            try
            {
                // The mapping dialog reads the file that ExcelFileHelper returns for the account
                // type, not the path in tbExcelName.
                AccountType accountType = GetPriAccountType();
                string fileName = ExcelFileHelper.GetFileName(accountType);

                var ds = ExcelManager.ExcelReader.Read(ExcelFileHelper.GetReaderInfo(accountType, fileName), 1);

                // Only the first table is passed to the mapping dialog. A null or empty result
                // ends the click without any message.
                if (ds != null && ds.Tables.Count > 0)
                {
                    DataTable table = ds.Tables[0];
                    frmXlsMapping mapping = new frmXlsMapping(accountType, table);
                    mapping.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        #endregion

        #region TALLY CONNECTION

        /// <summary>
        /// The button is disabled and relabelled while the company query runs, then restored on
        /// both the success and the exception paths.
        /// </summary>
        private void LoadTallyCompaniesAndSelectActive()
        {
            try
            {
                btnReloadCompany.Enabled = false;
                btnReloadCompany.Text = "Loading...";

                var tallyCompanies = TallyConnectionManager.GetCompaniesFromAllTallyInstances(forceUpdate: true);

                // When no companies are found, the error dialog is shown and the combo keeps its
                // previous data source. The name cache is also left untouched.
                if (tallyCompanies.Count > 0)
                {
                    CompanyComboBeingPopulated = true;
                    cmbCompanies.DataSource = tallyCompanies;
                    // No ValueMember is set, so SelectedValue returns the Company object itself,
                    // which is what the cast in CmbCompanies_SelectedValueChanged relies on.
                    cmbCompanies.DisplayMember = "Name";

                    var activeCompany = AppInfo.CurrentSelection.Company;
                    if (activeCompany != null && !string.IsNullOrEmpty(activeCompany.Name))
                    {
                        // The company is matched by exact, case-sensitive name equality. If
                        // nothing matches, the combo keeps the item that binding selected.
                        var selectedCompany = tallyCompanies.FirstOrDefault(c => c.Name == activeCompany.Name);
                        if (selectedCompany != null)
                            cmbCompanies.SelectedItem = selectedCompany;
                    }
                    // The flag is reset before the single explicit cache clear, so each reload
                    // queries Tally for names once rather than once per binding event.
                    CompanyComboBeingPopulated = false;

                    ClearPullNamesCache();
                }
                else
                {
                    frmShowError frmError = new frmShowError($"Please start Tally or close all open Tally instances and re-open again. Click on help to know how to connect.", "Unable to connect to Company", ErrorType.TallyConnect);
                    frmError.ShowDialog();
                }

                btnReloadCompany.Text = "Reload";
                btnReloadCompany.Enabled = true;
            }
            catch (Exception ex)
            {
                // The flag is reset here as well, so a failed load does not leave later user
                // selections unable to clear the cache.
                CompanyComboBeingPopulated = false;
                Logger.LogException(ex, "Error loading Tally companies", LogLevel.Error);
                btnReloadCompany.Text = "Reload";
                btnReloadCompany.Enabled = true;
            }
        }

        private void CmbCompanies_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Updates the shared app-wide selection on every change, including the changes
                // raised while the combo is being bound.
                AppInfo.CurrentSelection.Company = ((Company)cmbCompanies.SelectedValue);
                Logger.LogCurrentSelection(AppInfo.CurrentSelection);
                // A user-driven company change drops the cached names, because ledgers and voucher
                // types belong to the previously selected company.
                if (!CompanyComboBeingPopulated)
                    ClearPullNamesCache();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Error changing selected company", LogLevel.Error);
            }
        }

        private void BtnReloadCompany_Click(object sender, EventArgs e)
        {
            try
            {
                LoadTallyCompaniesAndSelectActive();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        #endregion

        #region ECOMMERCE INVOICE CONVERTER

        private void BtnBrows2A_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.RestoreDirectory = true;
                    dialog.Filter = "Excel Files |*.xlsm; *.xlsx; *.csv";

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        this.txt2A.Text = dialog.FileName;
                    }
                }
            }
            catch (Exception ex)
            {
               ErrorHandler.HandleError(ex);
            }
        }

        private void BtnBrows2B_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.RestoreDirectory = true;
                    dialog.Filter = "Excel Files |*.xlsm; *.xlsx";

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        this.txt2B.Text = dialog.FileName;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void BtnConvertGstr_Click(object sender, EventArgs e)
        {            
            try
            {
                // Each path is wrapped in a one-element array. The success message appears only if
                // the import returns without throwing.
                GstrFacadeManager.Gstr2a2bImport(new string[] { this.txt2A.Text }, new string[] { this.txt2B.Text});
                MessageBox.Show("Export To Tally Successful..!!");
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void SstDigital_Click(object sender, EventArgs e)
        {
            var frm = new frmeCommerce();
            frm.ShowDialog();
        }

        private void BtnBankPdfToExcel_Click(object sender, EventArgs e)
        {
            try
            {
                var frm = new frmBankPdfImport();
                // The import runs only when the dialog closes with OK. Cancelling does nothing.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // Run the in-memory BankTable directly as a Bank 1 import, without an Excel file.
                    ExportPipelineRunner.Run(new DataSet { Tables = { frm.BankTable } }, AccountType.Bank_1, new ExtraInfo());
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        #endregion

        #region PULL FROM TALLY

        private void PopulateVoucherPullOptions()
        {
            foreach (string name in pullMethodNames.Keys)
                cmbPullMethod.Items.Add(name);
            // Selects the first key listed in pullMethodNames as the default method.
            cmbPullMethod.SelectedIndex = 0;

            foreach (string name in vocachPullByNames.Keys)
                cmbPullBy.Items.Add(name);
            // Setting the index raises cmbPullBy_SelectedIndexChanged, which sets the label and
            // the default "Sales" name. During Load no companies are bound yet, so it skips
            // loading names.
            cmbPullBy.SelectedIndex = 0;

            // Moving From to the first of the current month normally raises
            // DtpFromDate_ValueChanged. The explicit call below still sets To when the assignment
            // leaves the value unchanged and raises no event.
            dtpFromDate.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            UpdateToDateForCurrentPeriod();
        }

        /// <summary>
        /// Throws KeyNotFoundException if cmbPullBy.Text is not a key, for example before
        /// PopulateVoucherPullOptions has run.
        /// </summary>
        private VoucherPullBy SelectedPullBy => vocachPullByNames[cmbPullBy.Text];

        private void cmbPullBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching to Ledger forces TDL Collection and locks the method. Switching back
            // re-enables the combo but leaves TDL Collection selected.
            bool isLedger = SelectedPullBy == VoucherPullBy.Ledger;

            lblPullName.Text = isLedger ? "Ledger:" : "Voucher Type:";
            cmbPullName.Text = isLedger ? string.Empty : "Sales";

            // A ledger isn't a voucher entry, so there is no Voucher Register mode for one
            if (isLedger)
                cmbPullMethod.SelectedItem = "TDL Collection";
            cmbPullMethod.Enabled = !isLedger;

            // The company may already be loaded — refresh the suggestions for the new tab
            if (cmbCompanies.Items.Count > 0)
                LoadPullNamesForCurrentTab();
        }

        private void DtpFromDate_ValueChanged(object sender, EventArgs e)
        {
            UpdateToDateForCurrentPeriod();
        }

        /// <summary>
        /// Sets the To date to the end of the one-month period that starts at the From date.
        /// </summary>
        private void UpdateToDateForCurrentPeriod()
        {
            dtpToDate.Value = DateHelper.GetOneMonthPeriodEndDate(dtpFromDate.Value);
        }

        /// <summary>
        /// Clears the cached Tally name lists (call after reloading the Tally company, since the
        /// ledger/voucher type list belongs to the connected — possibly changed — company).
        /// </summary>
        private void ClearPullNamesCache()
        {
            // Empties both cache entries, then immediately refills only the entry for the
            // currently selected pull-by choice.
            pullNamesCache.Clear();
            LoadPullNamesForCurrentTab();
        }

        /// <summary>
        /// Queries Tally at most once per pull-by choice. A failed query returns null and is not
        /// cached, so the next call tries again, and the combo keeps its current list.
        /// </summary>
        private void LoadPullNamesForCurrentTab()
        {
            VoucherPullBy tab = SelectedPullBy;

            if (!pullNamesCache.ContainsKey(tab))
            {
                string[] names = GetPullNames(tab);
                if (names == null)
                    return;

                pullNamesCache[tab] = names;
            }

            // The text is captured and written back after the list is replaced, so a typed name or
            // the "Sales" default stays in place.
            string typed = cmbPullName.Text;

            cmbPullName.SetSource(pullNamesCache[tab]);

            cmbPullName.Text = typed;
        }

        /// <summary>
        /// Static and UI-free, so it does nothing but query and shape the names.
        /// </summary>
        private static string[] GetPullNames(VoucherPullBy tab)
        {
            try
            {
                var pullFromTally = new PullTallyDataManager(600000);

                // Names are stripped of newline sequences and sorted with the default string
                // ordering before being cached.
                var names = (tab == VoucherPullBy.Ledger ? pullFromTally.GetLedgers() : pullFromTally.GetVoucherTypes())
                            .Select(master => master.Name.Replace(Environment.NewLine, string.Empty))
                            .OrderBy(name => name);

                // ToArray runs the deferred query inside the try, so connection failures during
                // enumeration are caught too. Only TallyConnectionException is handled here, and
                // any other exception reaches the caller.
                return names.ToArray();
            }
            catch (TallyConnectionException ex)
            {
                Logger.LogException(ex, $"Could not load {tab} names from Tally; type the name instead", LogLevel.Warning);
                return null;
            }
        }

        private void BtnFetchFromTally_Click(object sender, EventArgs e)
        {
            // The name is trimmed before validation, so whitespace-only input counts as empty.
            string pullName = cmbPullName.Text.Trim();

            if (string.IsNullOrEmpty(pullName))
            {
                MessageBox.Show("Select or type a " + (SelectedPullBy == VoucherPullBy.Ledger ? "ledger." : "voucher type."));
                return;
            }

            // Only the date parts are compared, so the time portion of either picker cannot make
            // equal days fail. For example, 1st to 1st passes.
            if (dtpToDate.Value.Date < dtpFromDate.Value.Date)
            {
                MessageBox.Show("The To date cannot be earlier than the From date.");
                return;
            }

            // The method key comes from cmbPullMethod.Text, which is always one of the
            // pullMethodNames keys because the combo is a DropDownList filled from them.
            var request = new VoucherPullRequest(
                SelectedPullBy,
                pullName,
                dtpFromDate.Value.Date,
                dtpToDate.Value.Date,
                pullMethodNames[cmbPullMethod.Text]);

            // A modal form is not disposed when it closes, so the using block disposes it once
            // ShowDialog returns.
            using (var frm = new frmTallyVouchers(request))
            {
                frm.ShowDialog(this);
            }
        }

        #endregion
    }
}
