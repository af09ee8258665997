/*
 * Lists every saved import configuration for all account types except None, lets the user narrow
 * the list by account type, and deletes the rows whose checkbox is ticked. On load the grid is
 * styled, the filter combo is filled, and LoadAllMappings reads every configuration through
 * ImportConfigurationManager into allConfigurations. RefreshGrid then rebuilds the rows from that
 * in-memory list. Changing the filter only re-runs RefreshGrid over the cached list, while
 * deleting and Refresh reload from the manager. Each row's Tag holds its ImportConfiguration,
 * which is how the delete handler gets back from ticked rows to the configurations to remove.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;

namespace ExcelToTally
{
    public class frmMappingManager : BaseForm
    {
        #region Fields
        
        /// <summary>
        /// Cache of every configuration loaded by LoadAllMappings. RefreshGrid filters and sorts
        /// this list in memory, so switching the filter never calls the manager again.
        /// </summary>
        private List<ImportConfiguration> allConfigurations;
        /// <summary>
        /// AccountType.None here means no filter. The combo's first item sets it, and RefreshGrid
        /// skips the Where clause when it is None.
        /// </summary>
        private AccountType selectedAccountType = AccountType.None;
        private System.ComponentModel.IContainer components;
        
        #endregion
        
        #region Windows Form Designer generated code
        
        private Panel panelCard;
        private Label lblMainHeading;
        private Label lblSubHeading;
        private GroupBox groupBoxFilter;
        private ComboBox cmbAccountType;
        private Label label1;
        private GroupBox groupBoxMappings;
        private DataGridView dgvMappings;
        private Button btnDeleteSelected;
        private Button btnSelectAll;
        private Button btnDeselectAll;
        private Button btnRefresh;
        private Button btnClose;
        private Label lblMappingCount;
        private DataGridViewCheckBoxColumn Select;
        private DataGridViewTextBoxColumn MappingName;
        private DataGridViewTextBoxColumn AccountTypeName;
        private DataGridViewTextBoxColumn CreatedDate;
        private DataGridViewTextBoxColumn LastModified;
        
        public frmMappingManager()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// The order matters. The columns must be styled before rows exist, and the filter must be
        /// in place before LoadAllMappings builds the first grid.
        /// </summary>
        private void frmMappingManager_Load(object sender, EventArgs e)
        {
            try
            {
                ConfigureDataGridView();
                LoadAccountTypeFilter();
                LoadAllMappings();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }
        
        /// <summary>
        /// Columns are looked up by the Name values given in InitializeComponent, so renaming a
        /// column there breaks these lookups and the cell writes in RefreshGrid.
        /// </summary>
        private void ConfigureDataGridView()
        {
            try
            {
                dgvMappings.AutoGenerateColumns = false;
                dgvMappings.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                dgvMappings.MultiSelect = true;
                
                dgvMappings.Columns["Select"].Width = 60;
                dgvMappings.Columns["MappingName"].Width = 250;
                dgvMappings.Columns["AccountTypeName"].Width = 200;
                dgvMappings.Columns["CreatedDate"].Width = 150;
                dgvMappings.Columns["LastModified"].Width = 150;
                
                dgvMappings.DefaultCellStyle.Font = new Font("Segoe UI", 11F);
                dgvMappings.RowTemplate.Height = 32;
                dgvMappings.AlternatingRowsDefaultCellStyle.BackColor = 
                    Color.FromArgb(248, 249, 250);
            }
            catch (Exception ex)
            {
                ;
            }
        }
        
        /// <summary>
        /// Index 0 is a plain string and every later item is an AccountTypeItem.
        /// cmbAccountType_SelectedIndexChanged relies on index 0 meaning "all".
        /// </summary>
        private void LoadAccountTypeFilter()
        {
            try
            {
                cmbAccountType.Items.Clear();
                cmbAccountType.Items.Add("All Account Types");
                
                var accountTypes = Enum.GetValues(typeof(AccountType))
                    .Cast<AccountType>()
                    .Where(at => at != AccountType.None)
                    .OrderBy(at => at.ToString().Replace("_", " "))
                    .ToList();
                
                foreach (var accountType in accountTypes)
                {
                    string displayName = accountType.ToString().Replace("_", " ");
                    cmbAccountType.Items.Add(new AccountTypeItem
                    { 
                        DisplayText = displayName, 
                        AccountType = accountType 
                    });
                }
                
                // Setting the index raises SelectedIndexChanged, so selectedAccountType is None
                // before LoadAllMappings runs.
                cmbAccountType.SelectedIndex = 0; // Show all by default
            }
            catch (Exception ex)
            {
                ;
            }
        }
        
        /// <summary>
        /// Starts a fresh list on each call, so a reload after deletion drops removed
        /// configurations instead of appending to stale ones.
        /// </summary>
        private void LoadAllMappings()
        {
            try
            {
                allConfigurations = new List<ImportConfiguration>();
                
                var accountTypes = Enum.GetValues(typeof(AccountType))
                    .Cast<AccountType>()
                    .Where(at => at != AccountType.None)
                    .ToList();
                
                foreach (var accountType in accountTypes)
                {
                    // Names are listed per account type but loaded by name alone, so a name
                    // returned under two account types is added twice.
                    var configNames = ImportConfigurationManager.GetAvailableConfigurations(accountType);
                    
                    foreach (var configName in configNames)
                    {
                        var config = ImportConfigurationManager.LoadConfiguration(configName);
                        // A name that fails to load into an object is left out of the list, not
                        // shown as an empty row.
                        if (config != null)
                        {
                            allConfigurations.Add(config);
                        }
                    }
                }
                
                RefreshGrid();
            }
            catch (Exception ex)
            {
                // On failure the grid is emptied and the count shows zero, but allConfigurations
                // keeps whatever was added before the exception.
                dgvMappings.Rows.Clear();
                UpdateMappingCount(0);
            }
        }
        
        /// <summary>
        /// Every row is rebuilt with its checkbox cleared, so ticks are lost whenever the filter
        /// changes or the data reloads.
        /// </summary>
        private void RefreshGrid()
        {
            try
            {
                dgvMappings.Rows.Clear();
                
                var filteredConfigs = allConfigurations.AsEnumerable();
                
                // Apply account type filter
                if (selectedAccountType != AccountType.None)
                {
                    filteredConfigs = filteredConfigs.Where(c => c.AccountType == selectedAccountType);
                }
                
                // Sort alphabetically by account type then by name
                filteredConfigs = filteredConfigs
                    .OrderBy(c => c.AccountType.ToString())
                    .ThenBy(c => c.ConfigurationName);
                
                // Add rows to grid
                foreach (var config in filteredConfigs)
                {
                    var row = new DataGridViewRow();
                    row.CreateCells(dgvMappings);
                    
                    // Cells are addressed by each column's Index looked up by name, so reordering
                    // the columns does not misplace values.
                    row.Cells[dgvMappings.Columns["Select"].Index].Value = false;
                    row.Cells[dgvMappings.Columns["MappingName"].Index].Value = config.ConfigurationName;
                    row.Cells[dgvMappings.Columns["AccountTypeName"].Index].Value = config.AccountType.ToString().Replace("_", " ");
                    // CreatedDate shows day/month/year only, while LastModified adds 24-hour time.
                    row.Cells[dgvMappings.Columns["CreatedDate"].Index].Value = config.CreatedDate.ToString("dd/MM/yyyy");
                    row.Cells[dgvMappings.Columns["LastModified"].Index].Value = config.LastModified.ToString("dd/MM/yyyy HH:mm");
                    
                    // Store the configuration object in the row tag
                    row.Tag = config;
                    
                    dgvMappings.Rows.Add(row);
                }
                
                // Count() re-runs the deferred filter and sort, and gives the same number as the
                // rows just added.
                UpdateMappingCount(filteredConfigs.Count());
            }
            catch (Exception ex)
            {
                dgvMappings.Rows.Clear();
                UpdateMappingCount(0);
            }
        }
        
        /// <summary>
        /// For example, 0 shows "No mappings found", 1 shows "1 mapping found" and 3 shows "3
        /// mappings found".
        /// </summary>
        private void UpdateMappingCount(int count)
        {
            try
            {
                if (count == 0)
                {
                    lblMappingCount.Text = "No mappings found";
                }
                else if (count == 1)
                {
                    lblMappingCount.Text = "1 mapping found";
                }
                else
                {
                    lblMappingCount.Text = $"{count} mappings found";
                }
            }
            catch (Exception ex)
            {
                ;
            }
        }
        
        private void cmbAccountType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbAccountType.SelectedIndex == 0)
                {
                    selectedAccountType = AccountType.None; // Show all
                }
                else
                {
                    // If the selected item is not an AccountTypeItem, the previous filter is kept
                    // and the grid is redrawn with it.
                    var selectedItem = cmbAccountType.SelectedItem as AccountTypeItem;
                    if (selectedItem != null)
                    {
                        selectedAccountType = selectedItem.AccountType;
                    }
                }
                
                RefreshGrid();
            }
            catch (Exception ex)
            {
                ;
            }
        }
        
        /// <summary>
        /// Only rows currently shown are ticked, so with a filter active, Select All covers just
        /// that account type.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow row in dgvMappings.Rows)
                {
                    if (row.Cells["Select"] is DataGridViewCheckBoxCell cell)
                    {
                        cell.Value = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ;
            }
        }
        
        private void btnDeselectAll_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow row in dgvMappings.Rows)
                {
                    if (row.Cells["Select"] is DataGridViewCheckBoxCell cell)
                    {
                        cell.Value = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ;
            }
        }
        
        /// <summary>
        /// Deletion is driven by the Select checkbox, not by the grid's highlighted row selection,
        /// even though MultiSelect is on.
        /// </summary>
        private void btnDeleteSelected_Click(object sender, EventArgs e)
        {
            try
            {
                // Get selected configurations
                var selectedConfigs = new List<ImportConfiguration>();
                
                foreach (DataGridViewRow row in dgvMappings.Rows)
                {
                    if (row.Cells["Select"] is DataGridViewCheckBoxCell cell && 
                        Convert.ToBoolean(cell.Value))
                    {
                        if (row.Tag is ImportConfiguration config)
                        {
                            selectedConfigs.Add(config);
                        }
                    }
                }
                
                if (selectedConfigs.Count == 0)
                {
                    MessageBox.Show(
                        "Please select at least one mapping to delete.", 
                        "No Selection", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Information);
                    return;
                }
                
                // With one row ticked the prompt names it; with, say, 4 ticked it reads "4
                // selected mappings".
                string names = selectedConfigs.Count == 1 
                    ? $"the mapping '{selectedConfigs[0].ConfigurationName}'" 
                    : $"{selectedConfigs.Count} selected mappings";
                
                var result = MessageBox.Show(
                    $"Are you sure you want to delete {names}?\n\n" +
                    $"This action cannot be undone.", 
                    "Confirm Delete", 
                    MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Question);
                
                if (result == DialogResult.Yes)
                {
                    DeleteConfigurations(selectedConfigs);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    $"Error deleting mappings: {ex.Message}", 
                    "Error", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// Deletes by ConfigurationName, one at a time, counting results instead of stopping at the
        /// first failure. For example, 3 ticked with 1 failing reports "2 mapping(s) deleted
        /// successfully." followed by the failed name.
        /// </summary>
        private void DeleteConfigurations(List<ImportConfiguration> configs)
        {
            try
            {
                int deletedCount = 0;
                int failedCount = 0;
                var failedNames = new List<string>();
                
                foreach (var config in configs)
                {
                    if (ImportConfigurationManager.DeleteConfiguration(config.ConfigurationName))
                    {
                        deletedCount++;
                    }
                    else
                    {
                        failedCount++;
                        failedNames.Add(config.ConfigurationName);
                    }
                }
                
                if (failedCount == 0)
                {
                    string message = deletedCount == 1 
                        ? "Mapping deleted successfully!" 
                        : $"{deletedCount} mappings deleted successfully!";
                    
                    MessageBox.Show(
                        message, 
                        "Success", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Information);
                }
                else
                {
                    // When every deletion fails, only the failure count is shown, still under the
                    // "Partial Success" title.
                    string message = deletedCount == 0
                        ? $"Failed to delete {failedCount} mapping(s)."
                        : $"{deletedCount} mapping(s) deleted successfully.\n" +
                          $"{failedCount} mapping(s) failed to delete:\n" +
                          $"{string.Join(", ", failedNames)}";
                    
                    MessageBox.Show(
                        message, 
                        "Partial Success", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Warning);
                }
                
                // Refresh the list
                LoadAllMappings();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    $"Error during deletion process: {ex.Message}", 
                    "Error", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// Reloads from the manager instead of only redrawing, so configurations changed elsewhere
        /// show up. The current filter stays applied.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                LoadAllMappings();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }
        
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #endregion
        
        #region Designer Generated Code
        
        /// <summary>
        /// Creates and lays out every control. The column Name values set here are the keys used by
        /// ConfigureDataGridView, RefreshGrid and the checkbox handlers. The form's Load event and
        /// the combo's SelectedIndexChanged are also wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelCard = new Panel();
            this.lblMainHeading = new Label();
            this.lblSubHeading = new Label();
            this.groupBoxFilter = new GroupBox();
            this.cmbAccountType = new ComboBox();
            this.label1 = new Label();
            this.groupBoxMappings = new GroupBox();
            this.dgvMappings = new DataGridView();
            this.btnDeleteSelected = new Button();
            this.btnSelectAll = new Button();
            this.btnDeselectAll = new Button();
            this.btnRefresh = new Button();
            this.btnClose = new Button();
            this.lblMappingCount = new Label();
            this.Select = new DataGridViewCheckBoxColumn();
            this.MappingName = new DataGridViewTextBoxColumn();
            this.AccountTypeName = new DataGridViewTextBoxColumn();
            this.CreatedDate = new DataGridViewTextBoxColumn();
            this.LastModified = new DataGridViewTextBoxColumn();
            this.panelCard.SuspendLayout();
            this.groupBoxMappings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMappings)).BeginInit();
            this.groupBoxFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelCard
            // 
            this.panelCard.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
                        | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.panelCard.BackColor = Color.White;
            this.panelCard.BorderStyle = BorderStyle.FixedSingle;
            this.panelCard.Controls.Add(this.groupBoxMappings);
            this.panelCard.Controls.Add(this.btnDeleteSelected);
            this.panelCard.Controls.Add(this.btnSelectAll);
            this.panelCard.Controls.Add(this.btnDeselectAll);
            this.panelCard.Controls.Add(this.btnRefresh);
            this.panelCard.Controls.Add(this.groupBoxFilter);
            this.panelCard.Controls.Add(this.btnClose);
            this.panelCard.Controls.Add(this.lblMappingCount);
            this.panelCard.Location = new Point(14, 61);
            this.panelCard.Margin = new Padding(2, 3, 2, 3);
            this.panelCard.Name = "panelCard";
            this.panelCard.Padding = new Padding(14, 15, 14, 15);
            this.panelCard.Size = new Size(797, 443);
            this.panelCard.TabIndex = 0;
            // 
            // lblMainHeading
            // 
            this.lblMainHeading.AutoSize = true;
            this.lblMainHeading.Font = new Font("Segoe UI", 16.2F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblMainHeading.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblMainHeading.Location = new Point(10, 6);
            this.lblMainHeading.Margin = new Padding(2, 0, 2, 0);
            this.lblMainHeading.Name = "lblMainHeading";
            this.lblMainHeading.Size = new Size(206, 30);
            this.lblMainHeading.TabIndex = 1;
            this.lblMainHeading.Text = "Mapping Manager";
            // 
            // lblSubHeading
            // 
            this.lblSubHeading.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblSubHeading.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblSubHeading.Location = new Point(12, 38);
            this.lblSubHeading.Margin = new Padding(2, 0, 2, 0);
            this.lblSubHeading.Name = "lblSubHeading";
            this.lblSubHeading.Size = new Size(376, 20);
            this.lblSubHeading.TabIndex = 2;
            this.lblSubHeading.Text = "Manage and delete saved column mappings by account type.";
            // 
            // groupBoxFilter
            // 
            this.groupBoxFilter.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.groupBoxFilter.Controls.Add(this.cmbAccountType);
            this.groupBoxFilter.Controls.Add(this.label1);
            this.groupBoxFilter.Font = new Font("Segoe UI", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxFilter.ForeColor = Color.FromArgb(52, 58, 64);
            this.groupBoxFilter.Location = new Point(8, 9);
            this.groupBoxFilter.Margin = new Padding(2, 2, 2, 2);
            this.groupBoxFilter.Name = "groupBoxFilter";
            this.groupBoxFilter.Padding = new Padding(14, 10, 14, 15);
            this.groupBoxFilter.Size = new Size(775, 56);
            this.groupBoxFilter.TabIndex = 0;
            this.groupBoxFilter.TabStop = false;
            this.groupBoxFilter.Text = "Filter";
            // 
            // cmbAccountType
            // 
            this.cmbAccountType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbAccountType.Font = new Font("Segoe UI", 12F);
            this.cmbAccountType.FormattingEnabled = true;
            this.cmbAccountType.Location = new Point(120, 21);
            this.cmbAccountType.Margin = new Padding(2, 2, 2, 2);
            this.cmbAccountType.Name = "cmbAccountType";
            this.cmbAccountType.Size = new Size(264, 29);
            this.cmbAccountType.TabIndex = 1;
            this.cmbAccountType.SelectedIndexChanged += new EventHandler(this.cmbAccountType_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Segoe UI", 12F);
            this.label1.ForeColor = Color.FromArgb(33, 37, 41);
            this.label1.Location = new Point(15, 24);
            this.label1.Margin = new Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(105, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "Account Type:";
            // 
            // groupBoxMappings
            // 
            this.groupBoxMappings.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
                        | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.groupBoxMappings.Controls.Add(this.dgvMappings);
            this.groupBoxMappings.Font = new Font("Segoe UI", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxMappings.ForeColor = Color.FromArgb(52, 58, 64);
            this.groupBoxMappings.Location = new Point(8, 69);
            this.groupBoxMappings.Margin = new Padding(2, 2, 2, 2);
            this.groupBoxMappings.Name = "groupBoxMappings";
            this.groupBoxMappings.Padding = new Padding(14, 10, 14, 15);
            this.groupBoxMappings.Size = new Size(775, 309);
            this.groupBoxMappings.TabIndex = 1;
            this.groupBoxMappings.TabStop = false;
            this.groupBoxMappings.Text = "Saved Mappings";
            // 
            // dgvMappings
            // 
            this.dgvMappings.AllowUserToAddRows = false;
            this.dgvMappings.AllowUserToDeleteRows = false;
            this.dgvMappings.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
                        | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.dgvMappings.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvMappings.BackgroundColor = Color.White;
            this.dgvMappings.BorderStyle = BorderStyle.Fixed3D;
            this.dgvMappings.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMappings.Columns.AddRange(new DataGridViewColumn[] {
                this.Select,
                this.MappingName,
                this.AccountTypeName,
                this.CreatedDate,
                this.LastModified});
            this.dgvMappings.GridColor = Color.FromArgb(224, 224, 224);
            this.dgvMappings.Location = new Point(11, 31);
            this.dgvMappings.Margin = new Padding(2, 2, 2, 2);
            this.dgvMappings.Name = "dgvMappings";
            this.dgvMappings.RowHeadersVisible = false;
            this.dgvMappings.RowHeadersWidth = 62;
            this.dgvMappings.RowTemplate.Height = 28;
            this.dgvMappings.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvMappings.Size = new Size(749, 263);
            this.dgvMappings.TabIndex = 0;
            // 
            // btnDeleteSelected
            // 
            this.btnDeleteSelected.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnDeleteSelected.BackColor = Color.FromArgb(220, 53, 69);
            this.btnDeleteSelected.FlatAppearance.BorderSize = 0;
            this.btnDeleteSelected.FlatStyle = FlatStyle.Flat;
            this.btnDeleteSelected.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnDeleteSelected.ForeColor = Color.White;
            this.btnDeleteSelected.Location = new Point(8, 394);
            this.btnDeleteSelected.Margin = new Padding(2, 3, 2, 3);
            this.btnDeleteSelected.Name = "btnDeleteSelected";
            this.btnDeleteSelected.Size = new Size(136, 36);
            this.btnDeleteSelected.TabIndex = 2;
            this.btnDeleteSelected.Text = "Delete Selected";
            this.btnDeleteSelected.UseVisualStyleBackColor = false;
            this.btnDeleteSelected.Click += new EventHandler(this.btnDeleteSelected_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnSelectAll.BackColor = Color.FromArgb(76, 175, 80);
            this.btnSelectAll.FlatAppearance.BorderSize = 0;
            this.btnSelectAll.FlatStyle = FlatStyle.Flat;
            this.btnSelectAll.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectAll.ForeColor = Color.White;
            this.btnSelectAll.Location = new Point(152, 394);
            this.btnSelectAll.Margin = new Padding(2, 3, 2, 3);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new Size(96, 36);
            this.btnSelectAll.TabIndex = 3;
            this.btnSelectAll.Text = "Select All";
            this.btnSelectAll.UseVisualStyleBackColor = false;
            this.btnSelectAll.Click += new EventHandler(this.btnSelectAll_Click);
            // 
            // btnDeselectAll
            // 
            this.btnDeselectAll.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnDeselectAll.BackColor = Color.FromArgb(158, 158, 158);
            this.btnDeselectAll.FlatAppearance.BorderSize = 0;
            this.btnDeselectAll.FlatStyle = FlatStyle.Flat;
            this.btnDeselectAll.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnDeselectAll.ForeColor = Color.White;
            this.btnDeselectAll.Location = new Point(256, 394);
            this.btnDeselectAll.Margin = new Padding(2, 3, 2, 3);
            this.btnDeselectAll.Name = "btnDeselectAll";
            this.btnDeselectAll.Size = new Size(114, 36);
            this.btnDeselectAll.TabIndex = 4;
            this.btnDeselectAll.Text = "Deselect All";
            this.btnDeselectAll.UseVisualStyleBackColor = false;
            this.btnDeselectAll.Click += new EventHandler(this.btnDeselectAll_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnRefresh.BackColor = Color.FromArgb(33, 150, 243);
            this.btnRefresh.FlatAppearance.BorderSize = 0;
            this.btnRefresh.FlatStyle = FlatStyle.Flat;
            this.btnRefresh.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ForeColor = Color.White;
            this.btnRefresh.Location = new Point(378, 394);
            this.btnRefresh.Margin = new Padding(2, 3, 2, 3);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(96, 36);
            this.btnRefresh.TabIndex = 5;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnClose.BackColor = Color.FromArgb(158, 158, 158);
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = Color.White;
            this.btnClose.Location = new Point(693, 394);
            this.btnClose.Margin = new Padding(2, 3, 2, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(90, 36);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // lblMappingCount
            // 
            this.lblMappingCount.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.lblMappingCount.Font = new Font("Segoe UI", 10F);
            this.lblMappingCount.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblMappingCount.Location = new Point(450, 402);
            this.lblMappingCount.Margin = new Padding(2, 0, 2, 0);
            this.lblMappingCount.Name = "lblMappingCount";
            this.lblMappingCount.Size = new Size(238, 20);
            this.lblMappingCount.TabIndex = 7;
            this.lblMappingCount.Text = "0 mappings found";
            this.lblMappingCount.TextAlign = ContentAlignment.MiddleRight;
            // 
            // Select
            // 
            this.Select.FillWeight = 50F;
            this.Select.HeaderText = "Select";
            this.Select.MinimumWidth = 8;
            this.Select.Name = "Select";
            this.Select.Resizable = DataGridViewTriState.False;
            // 
            // MappingName
            // 
            this.MappingName.HeaderText = "Mapping Name";
            this.MappingName.MinimumWidth = 8;
            this.MappingName.Name = "MappingName";
            this.MappingName.ReadOnly = true;
            // 
            // AccountTypeName
            // 
            this.AccountTypeName.HeaderText = "Account Type";
            this.AccountTypeName.MinimumWidth = 8;
            this.AccountTypeName.Name = "AccountTypeName";
            this.AccountTypeName.ReadOnly = true;
            // 
            // CreatedDate
            // 
            this.CreatedDate.HeaderText = "Created Date";
            this.CreatedDate.MinimumWidth = 8;
            this.CreatedDate.Name = "CreatedDate";
            this.CreatedDate.ReadOnly = true;
            // 
            // LastModified
            // 
            this.LastModified.HeaderText = "Last Modified";
            this.LastModified.MinimumWidth = 8;
            this.LastModified.Name = "LastModified";
            this.LastModified.ReadOnly = true;
            // 
            // frmMappingManager
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(240, 248, 255);
            this.ClientSize = new Size(825, 520);
            this.Controls.Add(this.lblSubHeading);
            this.Controls.Add(this.lblMainHeading);
            this.Controls.Add(this.panelCard);
            this.Margin = new Padding(2, 2, 2, 2);
            this.MinimumSize = new Size(679, 495);
            this.Name = "frmMappingManager";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Mapping Manager";
            this.Load += new EventHandler(this.frmMappingManager_Load);
            
            this.panelCard.ResumeLayout(false);
            this.groupBoxMappings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMappings)).EndInit();
            this.groupBoxFilter.ResumeLayout(false);
            this.groupBoxFilter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        #endregion
        
        /// <summary>
        /// Combo entry pairing an account type with its display text. ToString returns that text,
        /// which is what the ComboBox shows.
        /// </summary>
        private class AccountTypeItem
        {
            public AccountType AccountType { get; set; }
            
            public string DisplayText { get; set; }
            
            public override string ToString()
            {
                return DisplayText;
            }
        }
    }
}
