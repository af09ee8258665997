/*
 * Lets a user pick a saved import template and an Excel workbook, reads one sheet into a
 * DataTable, and copies its rows into a fixed column layout chosen by the template's account type
 * before handing the result to AccountFacade. On load, IntegrationFileManager.Get fills the
 * Integrations list, and the template names go into the combo box in list order. Import finds the
 * selected template by name, builds ExcelReadInfo from the text box and that template, and runs
 * the matching Integration_manager_base subclass. Each of the four subclasses builds its empty
 * target table in its constructor; the base Process then fills it row by row through the
 * template's mappings. Each event handler passes any exception to ErrorHandler.HandleError instead
 * of letting it escape the event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ExcelManager;
using ExcelToTally.Properties;

namespace ExcelToTally
{
    public class frmIntegration : BaseForm
    {
        /// <summary>
        /// Templates loaded at form load; GetMapping searches this list by the names shown in
        /// cmbTemplates, so the list and the combo items must come from the same load.
        /// </summary>
        private List<Integration> Integrations;
        private IContainer components;
        private GroupBox groupBox1;
        private ComboBox cmbTemplates;
        private Label label2;
        private PrimaryButton btnImport;
        private Label label1;
        private TextBox txtFileName;
        private Button btnBrowse;

        public frmIntegration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs once when the form opens; if loading fails, the error is reported and the combo
        /// stays empty, so Import finds no template and does nothing.
        /// </summary>
        private void frmIntegration_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = Resources.icon;
                LoadIntegration();
            }
            catch (Exception exception)
            {
                ErrorHandler.HandleError(exception);
            }
           
        }

        /// <summary>
        /// Items are appended without clearing, so calling this a second time would list every
        /// template twice; a null or empty result leaves the combo empty.
        /// </summary>
        private void LoadIntegration()
        {
            Integrations = IntegrationFileManager.Get();
            foreach (var integration in Integrations)
            {
                cmbTemplates.Items.Add(integration.TemplateName);
            }
        }

        /// <summary>
        /// The chosen path is the only input for the workbook, since txtFileName is read-only;
        /// cancelling the dialog keeps the previous path.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes, so browsing does not change where relative paths resolve.
                using (OpenFileDialog openFileDialog = new OpenFileDialog()
                {
                    RestoreDirectory = true,
                    Filter = "Excel Files |*.xlsm; *.xlsx"
                })
                {
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        txtFileName.Text = openFileDialog.FileName;
                    }
                }
            }
            catch (Exception exception)
            {
                ErrorHandler.HandleError(exception);
            }
        }

        /// <summary>
        /// Does nothing when no template is selected or the selected name matches none in
        /// Integrations; otherwise any failure in reading, mapping or posting stops the import and
        /// goes to the error handler.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                var integration = GetMapping();
                if (integration != null)
                {
                    // Only the first table of the returned DataSet is used; its column names are
                    // what the mappings' CustomerColumnName values must match.
                    var dataTable = ExcelReader.Read(GetExcelInfo(integration), 1).Tables[0];

                    AccountType accountType = AccountType.Ledger;

                    // The template stores its account type as text; the parsed value both picks
                    // the manager below and is passed on to AccountFacade.
                    Enum.TryParse(integration.AccountType, out accountType);

                    Integration_manager_base manager;
                    // Any value other than the three named cases gets the ledger manager and its
                    // ledger column layout.
                    switch (accountType)
                    {
                        case AccountType.Stock_item:
                            manager = new Stock_item_integration_manager(integration.Mapping);
                            break;
                        case AccountType.Sales_with_inventory:
                            manager = new Sales_with_inventory_integration_manager(integration.Mapping);
                            break;
                        case AccountType.Purchase_with_inventory:
                            manager = new Purchase_with_inventory_integration_manager(integration.Mapping);
                            break;
                        default:
                            manager = new Ledger_integration_manager(integration.Mapping);
                            break;
                    }

                    // A new manager, and so a new table, is made on every click; that matters
                    // because a DataTable can belong to only one DataSet at a time.
                    var dataSet = new DataSet();

                    var dataRows = manager.Process(dataTable);
                    dataSet.Tables.Add(dataRows);

                    var accountFacade = new AccountFacade();
                    accountFacade.Process(dataSet, accountType, new ExtraInfo());
                }


            }
            catch (Exception exception)
            {
                ErrorHandler.HandleError(exception);
            }
        }

        /// <summary>
        /// HeaderRow is plain text joining the template's Header and Column with a colon; for
        /// example Header "A1" and Column "F1" give "A1:F1".
        /// </summary>
        private ExcelReadInfo GetExcelInfo(Integration integration)
        {
            return new ExcelReadInfo() {FilePath = txtFileName.Text , SheetName = integration.SheetName , HeaderRow = integration.Header + ":" + integration.Column
               };
        }

        /// <summary>
        /// Matching is by exact, case-sensitive name; if two templates share a name the first in
        /// the list wins, and no selection or no match returns null.
        /// </summary>
        private Integration GetMapping()
        {
            if (cmbTemplates.SelectedItem != null)
                return Integrations.FirstOrDefault(c => c.TemplateName == cmbTemplates.SelectedItem.ToString());
            return null;
        }

        /// <summary>
        /// Disposes the designer container along with the form; the controls themselves are
        /// disposed by the base form through its Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and connects Load and both Click handlers; renaming a handler means
        /// changing its wiring here. cmbTemplates is a DropDownList, so SelectedItem is either a
        /// loaded template name or null.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.cmbTemplates = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnImport = new PrimaryButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtFileName);
            this.groupBox1.Controls.Add(this.btnBrowse);
            this.groupBox1.Controls.Add(this.cmbTemplates);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(9, 10);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(628, 112);
            this.groupBox1.TabIndex = 31;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Integration";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 70);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 19);
            this.label1.TabIndex = 33;
            this.label1.Text = "Excel";
            // 
            // txtFileName
            // 
            this.txtFileName.Font = new System.Drawing.Font("Segoe UI", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFileName.Location = new System.Drawing.Point(87, 63);
            this.txtFileName.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.ReadOnly = true;
            this.txtFileName.Size = new System.Drawing.Size(450, 27);
            this.txtFileName.TabIndex = 30;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Font = new System.Drawing.Font("Segoe UI", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowse.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnBrowse.Location = new System.Drawing.Point(553, 62);
            this.btnBrowse.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(71, 28);
            this.btnBrowse.TabIndex = 31;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // cmbTemplates
            // 
            this.cmbTemplates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTemplates.Font = new System.Drawing.Font("Segoe UI", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbTemplates.FormattingEnabled = true;
            this.cmbTemplates.Location = new System.Drawing.Point(87, 25);
            this.cmbTemplates.Margin = new System.Windows.Forms.Padding(2);
            this.cmbTemplates.Name = "cmbTemplates";
            this.cmbTemplates.Size = new System.Drawing.Size(303, 27);
            this.cmbTemplates.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(8, 29);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 19);
            this.label2.TabIndex = 4;
            this.label2.Text = "Template";
            // 
            // btnImport
            // 
            this.btnImport.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnImport.Location = new System.Drawing.Point(509, 129);
            this.btnImport.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(124, 36);
            this.btnImport.TabIndex = 32;
            this.btnImport.Text = "Import";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // frmIntegration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(646, 181);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.groupBox1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmIntegration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Integration";
            this.Load += new System.EventHandler(this.frmIntegration_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Copies each source row into a new row of a target table whose columns a subclass defines,
    /// using the template's list of source-to-target column pairs.
    /// </summary>
    public class Integration_manager_base
    {
        /// <summary>
        /// Left null by this constructor; each subclass sets it in its own constructor through
        /// SetColumns, which must happen before Process is called.
        /// </summary>
        protected DataTable _mainTable;
        /// <summary>
        /// Held as given; changes made to the list afterwards change what Process copies.
        /// </summary>
        private List<MappingEntity> _mappings;

        public Integration_manager_base(List<MappingEntity> mappings)
        {
            _mappings = mappings;
        }

        /// <summary>
        /// Returns the same table on every call, so calling Process twice on one manager appends
        /// the second batch after the first; an input with no rows gives an empty table that still
        /// has all columns.
        /// </summary>
        public DataTable Process(DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                // The new row has the target schema and every column starts as DBNull, so any
                // target no mapping names stays empty in the output.
                DataRow newRow = _mainTable.NewRow();
                foreach (MappingEntity mapping in _mappings)
                {
                    // Both names are trimmed, and the target column is found by its trimmed name.
                    // A target missing from the column list or a source column missing from the
                    // sheet throws ArgumentException, which stops the whole import. If two
                    // mappings name the same target, the later one wins.
                    var excelToTally = mapping.ExcelToTallyColumnName.Trim();
                    // For example, target text " Opening Balance" trims to "Opening Balance",
                    // matches the column "Opening Balance " by its trimmed name, and that
                    // untrimmed column name becomes the key; with no match the trimmed text itself
                    // is tried and fails.
                    excelToTally = _mainTable.Columns.Cast<DataColumn>().FirstOrDefault(c => c.ColumnName.Trim() == excelToTally)?.ColumnName ?? excelToTally;
                    var customer = mapping.CustomerColumnName.Trim();
                    // The source value is assigned as it is into a target column of the default
                    // string type.
                    newRow[excelToTally] = row[customer];
                }

                // The row joins the table only here, after all mappings were applied; an exception
                // in a mapping leaves earlier rows added and drops the current one.
                _mainTable.Rows.Add(newRow);
            }

            return _mainTable;
        }
    }

    /// <summary>
    /// Target layout for ledger masters; a template's target names must equal these names after
    /// trimming for the ledger account type.
    /// </summary>
    public class Ledger_integration_manager : Integration_manager_base
    {
        public Ledger_integration_manager(List<MappingEntity> mappings) : base(mappings)
        {
            SetColumns();
        }

        /// <summary>
        /// Column names must be unique within the table, since adding a repeated name throws
        /// DuplicateNameException in the constructor.
        /// </summary>
        private void SetColumns()
        {
            _mainTable = new DataTable();
            _mainTable.Columns.Add("Ledger Name");
            _mainTable.Columns.Add("Alias");
            _mainTable.Columns.Add("Group");
            // The two spaces inside this name survive trimming, so a mapping must name this target
            // with both spaces.
            _mainTable.Columns.Add("Is Inventory  Affected");
            _mainTable.Columns.Add("Maintain Bill By Bill Balance");
            _mainTable.Columns.Add("Cost centre");
            // The trailing space is part of the name, as Ledger_manager reads it; a mapping
            // reaches it by the trimmed name.
            _mainTable.Columns.Add("Opening Balance ");
            _mainTable.Columns.Add("Address1");
            _mainTable.Columns.Add("Address2");
            _mainTable.Columns.Add("Address3");
            _mainTable.Columns.Add("State");
            _mainTable.Columns.Add("PIN");
            _mainTable.Columns.Add("COUNTRY");
            _mainTable.Columns.Add("PAN");
            _mainTable.Columns.Add("REG TYPE");
            _mainTable.Columns.Add("GSTIN NO");
            _mainTable.Columns.Add("VAT NO");
            _mainTable.Columns.Add("CONTACT PERSON");
            _mainTable.Columns.Add("MOBILE");
            _mainTable.Columns.Add("EMAIL");
            _mainTable.Columns.Add("MAILING NAME");
            _mainTable.Columns.Add("ECOMMERCE");
        }
    }
    /// <summary>
    /// Target layout for sales vouchers with inventory lines; it matches the purchase layout except
    /// for BUYER NAME and DEBIT NOTE NO.
    /// </summary>
    public class Sales_with_inventory_integration_manager : Integration_manager_base
    {
        public Sales_with_inventory_integration_manager(List<MappingEntity> mappings) : base(mappings)
        {
            SetColumns();
        }

        /// <summary>
        /// Numbered pairs LEDGER n and AMOUNT n run from 1 to 12; a mapping can fill only as many
        /// pairs as are named here.
        /// </summary>
        private void SetColumns()
        {
            _mainTable = new DataTable();
            _mainTable.Columns.Add("AUTO DATE");
            // DATE and the later DATE1 are separate columns, so a mapping must name the one it
            // means.
            _mainTable.Columns.Add("DATE");
            _mainTable.Columns.Add("Voucher Select");
            _mainTable.Columns.Add("VOUCHER NO#");
            _mainTable.Columns.Add("REF NO");
            _mainTable.Columns.Add("SL NO");
            _mainTable.Columns.Add("NARRATION");
            _mainTable.Columns.Add("PARTY NAME");
            _mainTable.Columns.Add("TOTAL");
            _mainTable.Columns.Add("LEDGER NAME");
            _mainTable.Columns.Add("ITEM NAME");
            _mainTable.Columns.Add("QTY");
            _mainTable.Columns.Add("ITEM UNIT");
            _mainTable.Columns.Add("RATE");
            _mainTable.Columns.Add("DISC %");
            _mainTable.Columns.Add("VALUE");
            _mainTable.Columns.Add("PUR TYPE");
            _mainTable.Columns.Add("GST RATE");
            _mainTable.Columns.Add("LEDGER 1");
            _mainTable.Columns.Add("AMOUNT 1");
            _mainTable.Columns.Add("LEDGER 2");
            _mainTable.Columns.Add("AMOUNT 2");
            _mainTable.Columns.Add("LEDGER 3");
            _mainTable.Columns.Add("AMOUNT 3");
            _mainTable.Columns.Add("LEDGER 4");
            _mainTable.Columns.Add("AMOUNT 4");
            _mainTable.Columns.Add("LEDGER 5");
            _mainTable.Columns.Add("AMOUNT 5");
            _mainTable.Columns.Add("LEDGER 6");
            _mainTable.Columns.Add("AMOUNT 6");
            _mainTable.Columns.Add("LEDGER 7");
            _mainTable.Columns.Add("AMOUNT 7");
            _mainTable.Columns.Add("LEDGER 8");
            _mainTable.Columns.Add("AMOUNT 8");
            _mainTable.Columns.Add("LEDGER 9");
            _mainTable.Columns.Add("AMOUNT 9");
            _mainTable.Columns.Add("LEDGER 10");
            _mainTable.Columns.Add("AMOUNT 10");
            _mainTable.Columns.Add("LEDGER 11");
            _mainTable.Columns.Add("AMOUNT 11");
            _mainTable.Columns.Add("LEDGER 12");
            _mainTable.Columns.Add("AMOUNT 12");
            _mainTable.Columns.Add("SUPPLIER DATE");
            _mainTable.Columns.Add("BUYER NAME");
            _mainTable.Columns.Add("ADDRESS 1");
            _mainTable.Columns.Add("ADDRESS 2");
            _mainTable.Columns.Add("COUNTRY");
            _mainTable.Columns.Add("STATE");
            _mainTable.Columns.Add("PLACE OF SUPPLY");
            _mainTable.Columns.Add("GST REGN TYPE");
            _mainTable.Columns.Add("GSTIN");
            _mainTable.Columns.Add("PINCODE");
            _mainTable.Columns.Add("CONSIGNEE");
            _mainTable.Columns.Add("CADDRESS 1");
            _mainTable.Columns.Add("CADDRESS 2");
            _mainTable.Columns.Add("CSTATE");
            _mainTable.Columns.Add("CGSTIN");
            _mainTable.Columns.Add("CPINCODE");
            _mainTable.Columns.Add("GODOWN");
            _mainTable.Columns.Add("BATCH LOT NO");
            _mainTable.Columns.Add("COST CENTRE");
            _mainTable.Columns.Add("COST CATEGORY");
            _mainTable.Columns.Add("DESC 1");
            _mainTable.Columns.Add("DESC 2");
            _mainTable.Columns.Add("DESC 3");
            _mainTable.Columns.Add("DESC 4");
            _mainTable.Columns.Add("DESC 5");
            _mainTable.Columns.Add("RECEIPT NO");
            _mainTable.Columns.Add("RECEIPT DATE");
            _mainTable.Columns.Add("DOCUMENT NO");
            _mainTable.Columns.Add("DISPATCHED THROUGH");
            _mainTable.Columns.Add("DESTINATION");
            _mainTable.Columns.Add("CARRIER NAME");
            _mainTable.Columns.Add("LR NO");
            _mainTable.Columns.Add("LR DATE");
            _mainTable.Columns.Add("MOTOR VEHICLE NO");
            _mainTable.Columns.Add("ORDER NO");
            _mainTable.Columns.Add("ORDER DATE");
            _mainTable.Columns.Add("MODE OF PAYMENT");
            _mainTable.Columns.Add("OTHER REFERENCES");
            _mainTable.Columns.Add("TERMS OF DELIVERY");
            _mainTable.Columns.Add("REASON");
            _mainTable.Columns.Add("DEBIT NOTE NO");
            _mainTable.Columns.Add("BUYERS DATE");
            _mainTable.Columns.Add("SHIPPING BILL NO");
            _mainTable.Columns.Add("DATE1");
            _mainTable.Columns.Add("PORT CODE");
            _mainTable.Columns.Add("COST CENTRE CLASS");
            _mainTable.Columns.Add("ACK NO");
            _mainTable.Columns.Add("ACK DATE");
            _mainTable.Columns.Add("IRN");
            _mainTable.Columns.Add("BILL TO PLACE");
            _mainTable.Columns.Add("SHIP TO PLACE");
        }
    }

    /// <summary>
    /// Target layout for purchase vouchers with inventory lines; it matches the sales layout except
    /// for SUPPLIER NAME and CREDIT NOTE NO.
    /// </summary>
    public class Purchase_with_inventory_integration_manager : Integration_manager_base
    {
        public Purchase_with_inventory_integration_manager(List<MappingEntity> mappings) : base(mappings)
        {
            SetColumns();
        }

        /// <summary>
        /// Templates written for the sales layout fail here on BUYER NAME or DEBIT NOTE NO targets,
        /// because those names are missing and the row lookup throws.
        /// </summary>
        private void SetColumns()
        {
            _mainTable = new DataTable();
            _mainTable.Columns.Add("AUTO DATE");
            _mainTable.Columns.Add("DATE");
            _mainTable.Columns.Add("Voucher Select");
            _mainTable.Columns.Add("VOUCHER NO#");
            _mainTable.Columns.Add("REF NO");
            _mainTable.Columns.Add("SL NO");
            _mainTable.Columns.Add("NARRATION");
            _mainTable.Columns.Add("PARTY NAME");
            _mainTable.Columns.Add("TOTAL");
            _mainTable.Columns.Add("LEDGER NAME");
            _mainTable.Columns.Add("ITEM NAME");
            _mainTable.Columns.Add("QTY");
            _mainTable.Columns.Add("ITEM UNIT");
            _mainTable.Columns.Add("RATE");
            _mainTable.Columns.Add("DISC %");
            _mainTable.Columns.Add("VALUE");
            _mainTable.Columns.Add("PUR TYPE");
            _mainTable.Columns.Add("GST RATE");
            _mainTable.Columns.Add("LEDGER 1");
            _mainTable.Columns.Add("AMOUNT 1");
            _mainTable.Columns.Add("LEDGER 2");
            _mainTable.Columns.Add("AMOUNT 2");
            _mainTable.Columns.Add("LEDGER 3");
            _mainTable.Columns.Add("AMOUNT 3");
            _mainTable.Columns.Add("LEDGER 4");
            _mainTable.Columns.Add("AMOUNT 4");
            _mainTable.Columns.Add("LEDGER 5");
            _mainTable.Columns.Add("AMOUNT 5");
            _mainTable.Columns.Add("LEDGER 6");
            _mainTable.Columns.Add("AMOUNT 6");
            _mainTable.Columns.Add("LEDGER 7");
            _mainTable.Columns.Add("AMOUNT 7");
            _mainTable.Columns.Add("LEDGER 8");
            _mainTable.Columns.Add("AMOUNT 8");
            _mainTable.Columns.Add("LEDGER 9");
            _mainTable.Columns.Add("AMOUNT 9");
            _mainTable.Columns.Add("LEDGER 10");
            _mainTable.Columns.Add("AMOUNT 10");
            _mainTable.Columns.Add("LEDGER 11");
            _mainTable.Columns.Add("AMOUNT 11");
            _mainTable.Columns.Add("LEDGER 12");
            _mainTable.Columns.Add("AMOUNT 12");
            _mainTable.Columns.Add("SUPPLIER DATE");
            _mainTable.Columns.Add("SUPPLIER NAME");
            _mainTable.Columns.Add("ADDRESS 1");
            _mainTable.Columns.Add("ADDRESS 2");
            _mainTable.Columns.Add("COUNTRY");
            _mainTable.Columns.Add("STATE");
            _mainTable.Columns.Add("PLACE OF SUPPLY");
            _mainTable.Columns.Add("GST REGN TYPE");
            _mainTable.Columns.Add("GSTIN");
            _mainTable.Columns.Add("PINCODE");
            _mainTable.Columns.Add("CONSIGNEE");
            _mainTable.Columns.Add("CADDRESS 1");
            _mainTable.Columns.Add("CADDRESS 2");
            _mainTable.Columns.Add("CSTATE");
            _mainTable.Columns.Add("CGSTIN");
            _mainTable.Columns.Add("CPINCODE");
            _mainTable.Columns.Add("GODOWN");
            _mainTable.Columns.Add("BATCH LOT NO");
            _mainTable.Columns.Add("COST CENTRE");
            _mainTable.Columns.Add("COST CATEGORY");
            _mainTable.Columns.Add("DESC 1");
            _mainTable.Columns.Add("DESC 2");
            _mainTable.Columns.Add("DESC 3");
            _mainTable.Columns.Add("DESC 4");
            _mainTable.Columns.Add("DESC 5");
            _mainTable.Columns.Add("RECEIPT NO");
            _mainTable.Columns.Add("RECEIPT DATE");
            _mainTable.Columns.Add("DOCUMENT NO");
            _mainTable.Columns.Add("DISPATCHED THROUGH");
            _mainTable.Columns.Add("DESTINATION");
            _mainTable.Columns.Add("CARRIER NAME");
            _mainTable.Columns.Add("LR NO");
            _mainTable.Columns.Add("LR DATE");
            _mainTable.Columns.Add("MOTOR VEHICLE NO");
            _mainTable.Columns.Add("ORDER NO");
            _mainTable.Columns.Add("ORDER DATE");
            _mainTable.Columns.Add("MODE OF PAYMENT");
            _mainTable.Columns.Add("OTHER REFERENCES");
            _mainTable.Columns.Add("TERMS OF DELIVERY");
            _mainTable.Columns.Add("REASON");
            _mainTable.Columns.Add("CREDIT NOTE NO");
            _mainTable.Columns.Add("BUYERS DATE");
            _mainTable.Columns.Add("SHIPPING BILL NO");
            _mainTable.Columns.Add("DATE1");
            _mainTable.Columns.Add("PORT CODE");
            _mainTable.Columns.Add("COST CENTRE CLASS");
            _mainTable.Columns.Add("ACK NO");
            _mainTable.Columns.Add("ACK DATE");
            _mainTable.Columns.Add("IRN");
            _mainTable.Columns.Add("BILL TO PLACE");
            _mainTable.Columns.Add("SHIP TO PLACE");
        }
    }

    /// <summary>
    /// Target layout for stock item masters, selected when the template's account type parses as
    /// Stock_item.
    /// </summary>
    public class Stock_item_integration_manager : Integration_manager_base
    {
        public Stock_item_integration_manager(List<MappingEntity> mappings) : base(mappings)
        {
            SetColumns();
        }

        /// <summary>
        /// Repeated headings carry numeric suffixes, such as RATE, RATE1 and RATE2, so each name
        /// stays unique in the table.
        /// </summary>
        private void SetColumns()
        {
            _mainTable = new DataTable();
            _mainTable.Columns.Add("NAME");
            _mainTable.Columns.Add("Alias");
            _mainTable.Columns.Add("UNDER");
            _mainTable.Columns.Add("UNITS");
            _mainTable.Columns.Add("GST APPLICABLE");
            _mainTable.Columns.Add("TYPE OF SUPPLY");
            _mainTable.Columns.Add("CALCULATION TYPE");
            _mainTable.Columns.Add("GST TAXABILITY");
            _mainTable.Columns.Add("INTEGRATED TAX");
            _mainTable.Columns.Add("CESS");
            _mainTable.Columns.Add("GODOWN");
            _mainTable.Columns.Add("QUANTITY");
            _mainTable.Columns.Add("RATE");
            _mainTable.Columns.Add("PER");
            _mainTable.Columns.Add("VALUE");
            _mainTable.Columns.Add("APPLICABLE FROM");
            _mainTable.Columns.Add("HSN/SAC");
            _mainTable.Columns.Add("HSNDESC");
            // The hyphen and slash in names such as this one and HSN/SAC are part of the key and
            // must appear the same way in a mapping.
            _mainTable.Columns.Add("IS NON-GST GOODS");
            _mainTable.Columns.Add("CALCULATION TYPE1");
            _mainTable.Columns.Add("HSN TAXABILITY");
            _mainTable.Columns.Add("MRP");
            _mainTable.Columns.Add("DESCRIPTION");
            _mainTable.Columns.Add("PART NO");
            _mainTable.Columns.Add("ALTERNATE UNITS");
            _mainTable.Columns.Add("WHERE");
            _mainTable.Columns.Add("EQUAL TO");
            _mainTable.Columns.Add("REPORTING UQC");
            _mainTable.Columns.Add("APPLICABLE FROM1");
            _mainTable.Columns.Add("RATE1");
            _mainTable.Columns.Add("PER1");
            _mainTable.Columns.Add("APPLICABLE FROM2");
            _mainTable.Columns.Add("RATE2");
            _mainTable.Columns.Add("PER2");
            _mainTable.Columns.Add("COSTING");
            _mainTable.Columns.Add("MARKET VALUATION");
            _mainTable.Columns.Add("MAINTAIN BATCHES");
            _mainTable.Columns.Add("TRACK MF DATE");
            _mainTable.Columns.Add("EXPIRY DATES");
            _mainTable.Columns.Add("CATEGORY");
        }
    }
}
