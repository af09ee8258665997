using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    public partial class frmExcelImport : BaseForm
    {
        /// <summary>
        /// Builds both wizard steps; panelColumns and panelFile share panelStep, both docked to
        /// fill.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblSubtitle = new System.Windows.Forms.Label();
            this.panelStep = new System.Windows.Forms.Panel();
            this.panelColumns = new System.Windows.Forms.Panel();
            this.lblColumnsTitle = new System.Windows.Forms.Label();
            this.lblColumnsHint = new System.Windows.Forms.Label();
            this.txtFindField = new System.Windows.Forms.TextBox();
            this.chkShowMappedOnly = new System.Windows.Forms.CheckBox();
            this.chkShowUnmappedOnly = new System.Windows.Forms.CheckBox();
            this.dgvMapping = new Grid();
            this.FieldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ExcelName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Sample = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DefaultData = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lnkMoreDetails = new System.Windows.Forms.LinkLabel();
            this.lblJournalLines = new System.Windows.Forms.Label();
            this.lblJournalLinesHint = new System.Windows.Forms.Label();
            this.dgvJournalLines = new Grid();
            this.colLineUse = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colLineColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLineSide = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colLineLedger = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLineLedgerColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colLineSample = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblStateCaption = new System.Windows.Forms.Label();
            this.cmbState = new System.Windows.Forms.ComboBox();
            this.lblSavedSetup = new System.Windows.Forms.Label();
            this.cmbMapping = new SearchableComboBox();
            this.btnSaveAsNew = new System.Windows.Forms.Button();
            this.lnkManageSetups = new System.Windows.Forms.LinkLabel();
            this.lnkSetupStatus = new System.Windows.Forms.LinkLabel();
            this.btnSaveMapping = new System.Windows.Forms.Button();
            this.btnRenameSetup = new System.Windows.Forms.Button();
            this.btnClearMapping = new System.Windows.Forms.Button();
            this.btnDeleteSetup = new System.Windows.Forms.Button();
            this.panelFile = new System.Windows.Forms.Panel();
            this.lblFileTitle = new System.Windows.Forms.Label();
            this.lblFileHint = new System.Windows.Forms.Label();
            this.btnChooseFile = new PrimaryButton();
            this.lblFileName = new System.Windows.Forms.Label();
            this.lblDropHint = new System.Windows.Forms.Label();
            this.lblOpenWorkbooks = new System.Windows.Forms.Label();
            this.flowOpenWorkbooks = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlDropZone = new RoundedPanel();
            this.btnImportGroup1 = new System.Windows.Forms.Button();
            this.btnImportGroup2 = new System.Windows.Forms.Button();
            this.btnImportGroup3 = new System.Windows.Forms.Button();
            this.btnImportGroup4 = new System.Windows.Forms.Button();
            this.btnImportChoice1 = new System.Windows.Forms.Button();
            this.btnImportChoice2 = new System.Windows.Forms.Button();
            this.btnImportChoice3 = new System.Windows.Forms.Button();
            this.btnImportChoice4 = new System.Windows.Forms.Button();
            this.lblPostingTitle = new System.Windows.Forms.Label();
            this.lnkPostingHelp = new System.Windows.Forms.LinkLabel();
            this.chkBaseLedgerByRate = new System.Windows.Forms.CheckBox();
            this.chkTaxLedgerByRate = new System.Windows.Forms.CheckBox();
            this.chkRoundOff = new System.Windows.Forms.CheckBox();
            this.panelDataCard = new RoundedPanel();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusFile = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusMessage = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblCompany = new System.Windows.Forms.Label();
            this.cmbCompanyState = new System.Windows.Forms.ComboBox();
            this.lblSheetCaption = new System.Windows.Forms.Label();
            this.cmbSheet = new System.Windows.Forms.ComboBox();
            this.lblHeaderRow = new System.Windows.Forms.Label();
            this.txtHeaderRow = new System.Windows.Forms.TextBox();
            this.lblHeaderRowTo = new System.Windows.Forms.Label();
            this.txtHeaderRowTo = new System.Windows.Forms.TextBox();
            this.lblStartRow = new System.Windows.Forms.Label();
            this.txtStartRow = new System.Windows.Forms.TextBox();
            this.lblEndRow = new System.Windows.Forms.Label();
            this.txtEndRow = new System.Windows.Forms.TextBox();
            this.lblDetectedType = new System.Windows.Forms.Label();
            this.cmbTemplate = new System.Windows.Forms.ComboBox();
            this.lblPreviewCaption = new System.Windows.Forms.Label();
            this.dgvPreview = new Grid();
            this.lblColumnsPreviewCaption = new System.Windows.Forms.Label();
            this.dgvColumnsPreview = new Grid();
            this.btnChangeLedgers = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnPrimary = new PrimaryButton();
            this.panelStep.SuspendLayout();
            this.panelColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvJournalLines)).BeginInit();
            this.panelFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvColumnsPreview)).BeginInit();
            this.SuspendLayout();
            //
            // lblTitle
            //
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Segoe UI", 16.2F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblTitle.Location = new System.Drawing.Point(20, 10);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(280, 37);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Excel Import";
            //
            // lblSubtitle
            //
            this.lblSubtitle.AutoSize = true;
            this.lblSubtitle.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblSubtitle.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblSubtitle.Location = new System.Drawing.Point(22, 46);
            this.lblSubtitle.Name = "lblSubtitle";
            this.lblSubtitle.Size = new System.Drawing.Size(330, 23);
            this.lblSubtitle.TabIndex = 1;
            this.lblSubtitle.Text = "A few quick steps. We will take care of the rest.";
            //
            // panelStep
            //
            this.panelStep.BackColor = System.Drawing.Color.White;
            this.panelStep.Controls.Add(this.panelColumns);
            this.panelStep.Controls.Add(this.panelFile);
            this.panelStep.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelStep.Location = new System.Drawing.Point(20, 56);
            this.panelStep.Name = "panelStep";
            this.panelStep.Size = new System.Drawing.Size(900, 524);
            this.panelStep.TabIndex = 5;
            //
            // panelColumns
            //
            this.panelColumns.BackColor = System.Drawing.Color.White;
            this.panelColumns.Controls.Add(this.lblColumnsTitle);
            this.panelColumns.Controls.Add(this.lblColumnsHint);
            this.panelColumns.Controls.Add(this.txtFindField);
            this.panelColumns.Controls.Add(this.chkShowMappedOnly);
            this.panelColumns.Controls.Add(this.chkShowUnmappedOnly);
            this.panelColumns.Controls.Add(this.btnClearMapping);
            this.panelColumns.Controls.Add(this.dgvMapping);
            this.panelColumns.Controls.Add(this.lnkMoreDetails);
            this.panelColumns.Controls.Add(this.lblColumnsPreviewCaption);
            this.panelColumns.Controls.Add(this.dgvColumnsPreview);
            this.panelColumns.Controls.Add(this.lblJournalLines);
            this.panelColumns.Controls.Add(this.lblJournalLinesHint);
            this.panelColumns.Controls.Add(this.dgvJournalLines);
            this.panelColumns.Controls.Add(this.lblStateCaption);
            this.panelColumns.Controls.Add(this.cmbState);
            this.panelColumns.Controls.Add(this.lblSavedSetup);
            this.panelColumns.Controls.Add(this.cmbMapping);
            this.panelColumns.Controls.Add(this.btnSaveMapping);
            this.panelColumns.Controls.Add(this.btnRenameSetup);
            this.panelColumns.Controls.Add(this.btnDeleteSetup);
            this.panelColumns.Controls.Add(this.btnSaveAsNew);
            this.panelColumns.Controls.Add(this.lnkManageSetups);
            this.panelColumns.Controls.Add(this.lnkSetupStatus);
            this.panelColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelColumns.Location = new System.Drawing.Point(0, 0);
            this.panelColumns.Name = "panelColumns";
            this.panelColumns.Size = new System.Drawing.Size(898, 518);
            this.panelColumns.TabIndex = 1;
            //
            // lblColumnsTitle
            //
            this.lblColumnsTitle.AutoSize = true;
            this.lblColumnsTitle.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            this.lblColumnsTitle.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblColumnsTitle.Location = new System.Drawing.Point(24, 14);
            this.lblColumnsTitle.Name = "lblColumnsTitle";
            this.lblColumnsTitle.Size = new System.Drawing.Size(250, 32);
            this.lblColumnsTitle.TabIndex = 0;
            this.lblColumnsTitle.Text = "Match your Excel columns";
            //
            // lblColumnsHint
            //
            this.lblColumnsHint.AutoSize = true;
            this.lblColumnsHint.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblColumnsHint.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblColumnsHint.Location = new System.Drawing.Point(26, 46);
            this.lblColumnsHint.Name = "lblColumnsHint";
            this.lblColumnsHint.Size = new System.Drawing.Size(400, 23);
            this.lblColumnsHint.TabIndex = 1;
            this.lblColumnsHint.Text = "We filled in what we could. Click a blue cell to pick another column, or type to se" +
    "arch.";
            //
            // txtFindField
            //
            this.txtFindField.BackColor = System.Drawing.Color.FromArgb(255, 249, 196);
            this.txtFindField.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.txtFindField.Location = new System.Drawing.Point(300, 14);
            this.txtFindField.Name = "txtFindField";
            this.txtFindField.Size = new System.Drawing.Size(300, 30);
            this.txtFindField.TabIndex = 4;
            this.txtFindField.TextChanged += new System.EventHandler(this.DetailFilter_Changed);
            //
            // chkShowMappedOnly
            //
            this.chkShowMappedOnly.AutoSize = true;
            this.chkShowMappedOnly.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.chkShowMappedOnly.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.chkShowMappedOnly.Location = new System.Drawing.Point(340, 56);
            this.chkShowMappedOnly.Name = "chkShowMappedOnly";
            this.chkShowMappedOnly.Size = new System.Drawing.Size(140, 27);
            this.chkShowMappedOnly.TabIndex = 5;
            this.chkShowMappedOnly.Text = "Show mapped only";
            this.chkShowMappedOnly.UseVisualStyleBackColor = true;
            this.chkShowMappedOnly.CheckedChanged += new System.EventHandler(this.chkShowMappedOnly_CheckedChanged);
            //
            // chkShowUnmappedOnly
            //
            this.chkShowUnmappedOnly.AutoSize = true;
            this.chkShowUnmappedOnly.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.chkShowUnmappedOnly.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.chkShowUnmappedOnly.Location = new System.Drawing.Point(500, 56);
            this.chkShowUnmappedOnly.Name = "chkShowUnmappedOnly";
            this.chkShowUnmappedOnly.Size = new System.Drawing.Size(160, 27);
            this.chkShowUnmappedOnly.TabIndex = 11;
            this.chkShowUnmappedOnly.Text = "Show unmapped only";
            this.chkShowUnmappedOnly.UseVisualStyleBackColor = true;
            this.chkShowUnmappedOnly.CheckedChanged += new System.EventHandler(this.chkShowUnmappedOnly_CheckedChanged);
            //
            // dgvMapping
            //
            this.dgvMapping.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FieldName,
            this.ExcelName,
            this.Sample,
            this.DefaultData});
            this.dgvMapping.AllowUserToAddRows = false;
            this.dgvMapping.Location = new System.Drawing.Point(26, 78);
            this.dgvMapping.Name = "dgvMapping";
            this.dgvMapping.RowHeadersWidth = 62;
            this.dgvMapping.Size = new System.Drawing.Size(540, 230);
            this.dgvMapping.TabIndex = 2;
            //
            // FieldName
            //
            this.FieldName.FillWeight = 28F;
            this.FieldName.HeaderText = "Information we need";
            this.FieldName.MinimumWidth = 8;
            this.FieldName.Name = "FieldName";
            this.FieldName.ReadOnly = true;
            //
            // ExcelName
            //
            this.ExcelName.DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(240, 247, 255);
            this.ExcelName.FillWeight = 32F;
            this.ExcelName.HeaderText = "Your Excel column  ▾";
            this.ExcelName.MinimumWidth = 8;
            this.ExcelName.Name = "ExcelName";
            this.ExcelName.ToolTipText = "Click to pick a column from your Excel file, or type to search.";
            //
            // Sample
            //
            this.Sample.DefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.Sample.FillWeight = 26F;
            this.Sample.HeaderText = "Example from your file";
            this.Sample.MinimumWidth = 8;
            this.Sample.Name = "Sample";
            this.Sample.ReadOnly = true;
            //
            // DefaultData
            //
            this.DefaultData.DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(240, 247, 255);
            this.DefaultData.FillWeight = 16F;
            this.DefaultData.HeaderText = "Or fixed value";
            this.DefaultData.MinimumWidth = 8;
            this.DefaultData.Name = "DefaultData";
            this.DefaultData.ToolTipText = "Type a value to use for every row when your Excel has no such column.";
            //
            // lnkMoreDetails
            //
            this.lnkMoreDetails.AutoSize = true;
            this.lnkMoreDetails.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lnkMoreDetails.LinkColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.lnkMoreDetails.Location = new System.Drawing.Point(26, 382);
            this.lnkMoreDetails.Name = "lnkMoreDetails";
            this.lnkMoreDetails.Size = new System.Drawing.Size(140, 15);
            this.lnkMoreDetails.TabIndex = 3;
            this.lnkMoreDetails.TabStop = true;
            this.lnkMoreDetails.Text = "Show optional details";
            this.lnkMoreDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkMoreDetails_LinkClicked);
            //
            // lblJournalLines
            //
            this.lblJournalLines.AutoSize = true;
            this.lblJournalLines.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblJournalLines.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblJournalLines.Location = new System.Drawing.Point(24, 410);
            this.lblJournalLines.Name = "lblJournalLines";
            this.lblJournalLines.Size = new System.Drawing.Size(120, 28);
            this.lblJournalLines.TabIndex = 4;
            this.lblJournalLines.Text = "Journal lines";
            this.lblJournalLines.Visible = false;
            //
            // lblJournalLinesHint
            //
            this.lblJournalLinesHint.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblJournalLinesHint.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblJournalLinesHint.Location = new System.Drawing.Point(26, 440);
            this.lblJournalLinesHint.Name = "lblJournalLinesHint";
            this.lblJournalLinesHint.Size = new System.Drawing.Size(540, 20);
            this.lblJournalLinesHint.TabIndex = 5;
            this.lblJournalLinesHint.Visible = false;
            //
            // dgvJournalLines
            //
            this.dgvJournalLines.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvJournalLines.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colLineUse,
            this.colLineColumn,
            this.colLineSide,
            this.colLineLedger,
            this.colLineLedgerColumn,
            this.colLineSample});
            this.dgvJournalLines.AllowUserToAddRows = false;
            this.dgvJournalLines.Location = new System.Drawing.Point(26, 464);
            this.dgvJournalLines.Name = "dgvJournalLines";
            this.dgvJournalLines.RowHeadersWidth = 62;
            this.dgvJournalLines.Size = new System.Drawing.Size(540, 150);
            this.dgvJournalLines.TabIndex = 6;
            this.dgvJournalLines.Visible = false;
            this.dgvJournalLines.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvJournalLines_CellValueChanged);
            this.dgvJournalLines.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvJournalLines_CurrentCellDirtyStateChanged);
            //
            // colLineUse
            //
            this.colLineUse.FillWeight = 7F;
            this.colLineUse.HeaderText = "Post";
            this.colLineUse.MinimumWidth = 8;
            this.colLineUse.Name = "colLineUse";
            this.colLineUse.ToolTipText = "Untick a column to leave it out of the journal.";
            //
            // colLineColumn
            //
            this.colLineColumn.FillWeight = 24F;
            this.colLineColumn.HeaderText = "Amount column in your Excel";
            this.colLineColumn.MinimumWidth = 8;
            this.colLineColumn.Name = "colLineColumn";
            this.colLineColumn.ReadOnly = true;
            //
            // colLineSide
            //
            this.colLineSide.DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(240, 247, 255);
            this.colLineSide.FillWeight = 9F;
            this.colLineSide.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.colLineSide.HeaderText = "Dr / Cr";
            this.colLineSide.Items.AddRange(new object[] {
            "Dr",
            "Cr"});
            this.colLineSide.MinimumWidth = 8;
            this.colLineSide.Name = "colLineSide";
            //
            // colLineLedger
            //
            this.colLineLedger.DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(240, 247, 255);
            this.colLineLedger.FillWeight = 24F;
            this.colLineLedger.HeaderText = "Tally ledger";
            this.colLineLedger.MinimumWidth = 8;
            this.colLineLedger.Name = "colLineLedger";
            this.colLineLedger.ToolTipText = "Type the Tally ledger this amount posts to.";
            //
            // colLineLedgerColumn
            //
            this.colLineLedgerColumn.DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(240, 247, 255);
            this.colLineLedgerColumn.FillWeight = 22F;
            this.colLineLedgerColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.colLineLedgerColumn.HeaderText = "Or ledger from column";
            this.colLineLedgerColumn.MinimumWidth = 8;
            this.colLineLedgerColumn.Name = "colLineLedgerColumn";
            this.colLineLedgerColumn.ToolTipText = "Pick a column when each row names its own ledger, e.g. the party.";
            //
            // colLineSample
            //
            this.colLineSample.DefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.colLineSample.FillWeight = 14F;
            this.colLineSample.HeaderText = "Example";
            this.colLineSample.MinimumWidth = 8;
            this.colLineSample.Name = "colLineSample";
            this.colLineSample.ReadOnly = true;
            //
            // lblStateCaption
            //
            this.lblStateCaption.AutoSize = true;
            this.lblStateCaption.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblStateCaption.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblStateCaption.Location = new System.Drawing.Point(26, 430);
            this.lblStateCaption.Name = "lblStateCaption";
            this.lblStateCaption.Size = new System.Drawing.Size(130, 15);
            this.lblStateCaption.TabIndex = 6;
            this.lblStateCaption.Text = "State (when not given)";
            //
            // cmbState
            //
            this.cmbState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbState.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.cmbState.FormattingEnabled = true;
            this.cmbState.Location = new System.Drawing.Point(166, 426);
            this.cmbState.Name = "cmbState";
            this.cmbState.Size = new System.Drawing.Size(180, 28);
            this.cmbState.TabIndex = 7;
            //
            // lblSavedSetup
            //
            this.lblSavedSetup.AutoSize = true;
            this.lblSavedSetup.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblSavedSetup.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblSavedSetup.Location = new System.Drawing.Point(462, 430);
            this.lblSavedSetup.Name = "lblSavedSetup";
            this.lblSavedSetup.Size = new System.Drawing.Size(80, 15);
            this.lblSavedSetup.TabIndex = 8;
            this.lblSavedSetup.Text = "Saved setup";
            //
            // cmbMapping
            //
            this.cmbMapping.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.cmbMapping.FormattingEnabled = true;
            this.cmbMapping.Location = new System.Drawing.Point(552, 426);
            this.cmbMapping.Name = "cmbMapping";
            this.cmbMapping.Size = new System.Drawing.Size(340, 28);
            this.cmbMapping.TabIndex = 9;
            this.cmbMapping.SelectedIndexChanged += new System.EventHandler(this.cmbMapping_SelectedIndexChanged);
            this.cmbMapping.Leave += new System.EventHandler(this.cmbMapping_Leave);
            //
            // btnSaveMapping
            //
            this.btnSaveMapping.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnSaveMapping.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSaveMapping.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnSaveMapping.FlatAppearance.BorderSize = 2;
            this.btnSaveMapping.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveMapping.Font = new System.Drawing.Font("Segoe UI Semibold", 10.2F, System.Drawing.FontStyle.Bold);
            this.btnSaveMapping.ForeColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnSaveMapping.Location = new System.Drawing.Point(752, 425);
            this.btnSaveMapping.Name = "btnSaveMapping";
            this.btnSaveMapping.Size = new System.Drawing.Size(140, 34);
            this.btnSaveMapping.TabIndex = 10;
            this.btnSaveMapping.Text = "Save this setup";
            this.btnSaveMapping.UseVisualStyleBackColor = false;
            this.btnSaveMapping.Click += new System.EventHandler(this.btnSaveMapping_Click);
            //
            // btnClearMapping
            //
            this.btnClearMapping.BackColor = System.Drawing.Color.White;
            this.btnClearMapping.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClearMapping.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnClearMapping.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearMapping.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnClearMapping.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnClearMapping.Location = new System.Drawing.Point(740, 40);
            this.btnClearMapping.Name = "btnClearMapping";
            this.btnClearMapping.Size = new System.Drawing.Size(130, 30);
            this.btnClearMapping.TabIndex = 13;
            this.btnClearMapping.Text = "Clear all columns";
            this.btnClearMapping.UseVisualStyleBackColor = false;
            this.btnClearMapping.Click += new System.EventHandler(this.btnClearMapping_Click);
            //
            // btnRenameSetup
            //
            this.btnRenameSetup.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnRenameSetup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRenameSetup.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnRenameSetup.FlatAppearance.BorderSize = 1;
            this.btnRenameSetup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRenameSetup.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnRenameSetup.ForeColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnRenameSetup.Location = new System.Drawing.Point(752, 425);
            this.btnRenameSetup.Name = "btnRenameSetup";
            this.btnRenameSetup.Size = new System.Drawing.Size(68, 28);
            this.btnRenameSetup.TabIndex = 11;
            this.btnRenameSetup.Text = "Rename";
            this.btnRenameSetup.UseVisualStyleBackColor = false;
            this.btnRenameSetup.Visible = false;
            this.btnRenameSetup.Click += new System.EventHandler(this.btnRenameSetup_Click);
            //
            // btnDeleteSetup
            //
            this.btnDeleteSetup.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnDeleteSetup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDeleteSetup.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(220, 53, 69);
            this.btnDeleteSetup.FlatAppearance.BorderSize = 1;
            this.btnDeleteSetup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteSetup.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnDeleteSetup.ForeColor = System.Drawing.Color.FromArgb(220, 53, 69);
            this.btnDeleteSetup.Location = new System.Drawing.Point(824, 425);
            this.btnDeleteSetup.Name = "btnDeleteSetup";
            this.btnDeleteSetup.Size = new System.Drawing.Size(68, 28);
            this.btnDeleteSetup.TabIndex = 12;
            this.btnDeleteSetup.Text = "Delete";
            this.btnDeleteSetup.UseVisualStyleBackColor = false;
            this.btnDeleteSetup.Visible = false;
            this.btnDeleteSetup.Click += new System.EventHandler(this.btnDeleteSetup_Click);
            //
            // btnSaveAsNew
            //
            this.btnSaveAsNew.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnSaveAsNew.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSaveAsNew.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnSaveAsNew.FlatAppearance.BorderSize = 1;
            this.btnSaveAsNew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveAsNew.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.btnSaveAsNew.ForeColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnSaveAsNew.Location = new System.Drawing.Point(752, 425);
            this.btnSaveAsNew.Name = "btnSaveAsNew";
            this.btnSaveAsNew.Size = new System.Drawing.Size(100, 28);
            this.btnSaveAsNew.TabIndex = 14;
            this.btnSaveAsNew.Text = "Save as new";
            this.btnSaveAsNew.UseVisualStyleBackColor = false;
            this.btnSaveAsNew.Visible = false;
            this.btnSaveAsNew.Click += new System.EventHandler(this.btnSaveAsNew_Click);
            //
            // lnkManageSetups
            //
            this.lnkManageSetups.AutoSize = true;
            this.lnkManageSetups.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lnkManageSetups.LinkColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.lnkManageSetups.Location = new System.Drawing.Point(462, 460);
            this.lnkManageSetups.Name = "lnkManageSetups";
            this.lnkManageSetups.Size = new System.Drawing.Size(120, 23);
            this.lnkManageSetups.TabIndex = 15;
            this.lnkManageSetups.TabStop = true;
            this.lnkManageSetups.Text = "Manage setups";
            this.lnkManageSetups.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkManageSetups_LinkClicked);
            //
            // lnkSetupStatus
            //
            this.lnkSetupStatus.AutoEllipsis = true;
            this.lnkSetupStatus.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lnkSetupStatus.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lnkSetupStatus.LinkColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.lnkSetupStatus.Location = new System.Drawing.Point(26, 460);
            this.lnkSetupStatus.Name = "lnkSetupStatus";
            this.lnkSetupStatus.Size = new System.Drawing.Size(420, 23);
            this.lnkSetupStatus.TabIndex = 16;
            this.lnkSetupStatus.TabStop = true;
            this.lnkSetupStatus.Visible = false;
            this.lnkSetupStatus.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSetupStatus_LinkClicked);
            //
            // panelFile
            //
            this.panelFile.AllowDrop = true;
            this.panelFile.BackColor = System.Drawing.Color.White;
            this.panelFile.Controls.Add(this.lblFileTitle);
            this.panelFile.Controls.Add(this.lblFileHint);
            this.panelFile.Controls.Add(this.btnChangeLedgers);
            this.panelFile.Controls.Add(this.panelDataCard);
            this.panelFile.Controls.Add(this.lblPreviewCaption);
            this.panelFile.Controls.Add(this.dgvPreview);
            this.panelFile.Controls.Add(this.pnlDropZone);
            this.panelFile.Controls.Add(this.btnImportGroup1);
            this.panelFile.Controls.Add(this.btnImportGroup2);
            this.panelFile.Controls.Add(this.btnImportGroup3);
            this.panelFile.Controls.Add(this.btnImportGroup4);
            this.panelFile.Controls.Add(this.btnImportChoice1);
            this.panelFile.Controls.Add(this.btnImportChoice2);
            this.panelFile.Controls.Add(this.btnImportChoice3);
            this.panelFile.Controls.Add(this.btnImportChoice4);
            this.panelFile.Controls.Add(this.lblPostingTitle);
            this.panelFile.Controls.Add(this.lnkPostingHelp);
            this.panelFile.Controls.Add(this.chkBaseLedgerByRate);
            this.panelFile.Controls.Add(this.chkTaxLedgerByRate);
            this.panelFile.Controls.Add(this.chkRoundOff);
            this.panelFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFile.Location = new System.Drawing.Point(0, 0);
            this.panelFile.Name = "panelFile";
            this.panelFile.Size = new System.Drawing.Size(898, 518);
            this.panelFile.TabIndex = 0;
            this.panelFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.panelFile_DragDrop);
            this.panelFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.panelFile_DragEnter);
            this.panelFile.DragLeave += new System.EventHandler(this.panelFile_DragLeave);
            //
            // lblFileTitle
            //
            this.lblFileTitle.AutoSize = true;
            this.lblFileTitle.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            this.lblFileTitle.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblFileTitle.Location = new System.Drawing.Point(24, 14);
            this.lblFileTitle.Name = "lblFileTitle";
            this.lblFileTitle.Size = new System.Drawing.Size(300, 32);
            this.lblFileTitle.TabIndex = 0;
            this.lblFileTitle.Text = "Choose your Excel file";
            //
            // lblFileHint
            //
            this.lblFileHint.AutoSize = true;
            this.lblFileHint.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblFileHint.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblFileHint.Location = new System.Drawing.Point(26, 46);
            this.lblFileHint.Name = "lblFileHint";
            this.lblFileHint.Size = new System.Drawing.Size(340, 23);
            this.lblFileHint.TabIndex = 1;
            this.lblFileHint.Text = "Any layout works. We will work out what is in it.";
            //
            // btnChooseFile
            //
            this.btnChooseFile.Location = new System.Drawing.Point(26, 74);
            this.btnChooseFile.Name = "btnChooseFile";
            this.btnChooseFile.Size = new System.Drawing.Size(200, 36);
            this.btnChooseFile.TabIndex = 2;
            this.btnChooseFile.Text = "Choose Excel file";
            this.btnChooseFile.Click += new System.EventHandler(this.btnChooseFile_Click);
            //
            // lblFileName
            //
            this.lblFileName.AutoSize = true;
            this.lblFileName.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Bold);
            this.lblFileName.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblFileName.Location = new System.Drawing.Point(240, 82);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(0, 23);
            this.lblFileName.TabIndex = 3;
            //
            // lblDropHint
            //
            this.lblDropHint.BackColor = System.Drawing.Color.Transparent;
            this.lblDropHint.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblDropHint.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblDropHint.Location = new System.Drawing.Point(40, 90);
            this.lblDropHint.Name = "lblDropHint";
            this.lblDropHint.Size = new System.Drawing.Size(400, 28);
            this.lblDropHint.TabIndex = 4;
            this.lblDropHint.Text = "Drag && drop your Excel file here, or";
            this.lblDropHint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // lblOpenWorkbooks
            //
            this.lblOpenWorkbooks.AutoSize = true;
            this.lblOpenWorkbooks.BackColor = System.Drawing.Color.Transparent;
            this.lblOpenWorkbooks.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblOpenWorkbooks.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblOpenWorkbooks.Location = new System.Drawing.Point(40, 180);
            this.lblOpenWorkbooks.Name = "lblOpenWorkbooks";
            this.lblOpenWorkbooks.Size = new System.Drawing.Size(240, 23);
            this.lblOpenWorkbooks.TabIndex = 5;
            this.lblOpenWorkbooks.Text = "Or pick a file that is open in Excel:";
            //
            // flowOpenWorkbooks
            //
            this.flowOpenWorkbooks.BackColor = System.Drawing.Color.Transparent;
            this.flowOpenWorkbooks.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.flowOpenWorkbooks.Location = new System.Drawing.Point(40, 206);
            this.flowOpenWorkbooks.Name = "flowOpenWorkbooks";
            this.flowOpenWorkbooks.Size = new System.Drawing.Size(400, 60);
            this.flowOpenWorkbooks.TabIndex = 6;
            //
            // pnlDropZone
            //
            this.pnlDropZone.BackColor = System.Drawing.Color.FromArgb(248, 251, 255);
            this.pnlDropZone.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.pnlDropZone.CornerBackColor = System.Drawing.Color.White;
            this.pnlDropZone.CornerRadius = 8;
            this.pnlDropZone.Controls.Add(this.lblDropHint);
            this.pnlDropZone.Controls.Add(this.btnChooseFile);
            this.pnlDropZone.Controls.Add(this.lblOpenWorkbooks);
            this.pnlDropZone.Controls.Add(this.flowOpenWorkbooks);
            this.pnlDropZone.Controls.Add(this.lblFileName);
            this.pnlDropZone.Location = new System.Drawing.Point(26, 74);
            this.pnlDropZone.Name = "pnlDropZone";
            this.pnlDropZone.Size = new System.Drawing.Size(560, 220);
            this.pnlDropZone.TabIndex = 7;
            //
            // btnImportGroup1
            //
            this.btnImportGroup1.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnImportGroup1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnImportGroup1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportGroup1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnImportGroup1.Location = new System.Drawing.Point(26, 60);
            this.btnImportGroup1.Name = "btnImportGroup1";
            this.btnImportGroup1.Padding = new System.Windows.Forms.Padding(9, 5, 9, 5);
            this.btnImportGroup1.Size = new System.Drawing.Size(150, 48);
            this.btnImportGroup1.TabIndex = 20;
            this.btnImportGroup1.UseVisualStyleBackColor = false;
            this.btnImportGroup1.Click += new System.EventHandler(this.btnImportGroup_Click);
            //
            // btnImportGroup2
            //
            this.btnImportGroup2.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnImportGroup2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnImportGroup2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportGroup2.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnImportGroup2.Location = new System.Drawing.Point(186, 60);
            this.btnImportGroup2.Name = "btnImportGroup2";
            this.btnImportGroup2.Padding = new System.Windows.Forms.Padding(9, 5, 9, 5);
            this.btnImportGroup2.Size = new System.Drawing.Size(150, 48);
            this.btnImportGroup2.TabIndex = 21;
            this.btnImportGroup2.UseVisualStyleBackColor = false;
            this.btnImportGroup2.Click += new System.EventHandler(this.btnImportGroup_Click);
            //
            // btnImportGroup3
            //
            this.btnImportGroup3.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnImportGroup3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnImportGroup3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportGroup3.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnImportGroup3.Location = new System.Drawing.Point(346, 60);
            this.btnImportGroup3.Name = "btnImportGroup3";
            this.btnImportGroup3.Padding = new System.Windows.Forms.Padding(9, 5, 9, 5);
            this.btnImportGroup3.Size = new System.Drawing.Size(150, 48);
            this.btnImportGroup3.TabIndex = 22;
            this.btnImportGroup3.UseVisualStyleBackColor = false;
            this.btnImportGroup3.Click += new System.EventHandler(this.btnImportGroup_Click);
            //
            // btnImportGroup4
            //
            this.btnImportGroup4.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnImportGroup4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnImportGroup4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportGroup4.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnImportGroup4.Location = new System.Drawing.Point(506, 60);
            this.btnImportGroup4.Name = "btnImportGroup4";
            this.btnImportGroup4.Padding = new System.Windows.Forms.Padding(9, 5, 9, 5);
            this.btnImportGroup4.Size = new System.Drawing.Size(150, 48);
            this.btnImportGroup4.TabIndex = 23;
            this.btnImportGroup4.UseVisualStyleBackColor = false;
            this.btnImportGroup4.Click += new System.EventHandler(this.btnImportGroup_Click);
            //
            // btnImportChoice1
            //
            this.btnImportChoice1.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnImportChoice1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnImportChoice1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportChoice1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnImportChoice1.Location = new System.Drawing.Point(26, 118);
            this.btnImportChoice1.Name = "btnImportChoice1";
            this.btnImportChoice1.Padding = new System.Windows.Forms.Padding(9, 5, 9, 5);
            this.btnImportChoice1.Size = new System.Drawing.Size(150, 48);
            this.btnImportChoice1.TabIndex = 24;
            this.btnImportChoice1.UseVisualStyleBackColor = false;
            this.btnImportChoice1.Click += new System.EventHandler(this.btnImportChoice_Click);
            //
            // btnImportChoice2
            //
            this.btnImportChoice2.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnImportChoice2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnImportChoice2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportChoice2.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnImportChoice2.Location = new System.Drawing.Point(186, 118);
            this.btnImportChoice2.Name = "btnImportChoice2";
            this.btnImportChoice2.Padding = new System.Windows.Forms.Padding(9, 5, 9, 5);
            this.btnImportChoice2.Size = new System.Drawing.Size(150, 48);
            this.btnImportChoice2.TabIndex = 25;
            this.btnImportChoice2.UseVisualStyleBackColor = false;
            this.btnImportChoice2.Click += new System.EventHandler(this.btnImportChoice_Click);
            //
            // btnImportChoice3
            //
            this.btnImportChoice3.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnImportChoice3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnImportChoice3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportChoice3.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnImportChoice3.Location = new System.Drawing.Point(346, 118);
            this.btnImportChoice3.Name = "btnImportChoice3";
            this.btnImportChoice3.Padding = new System.Windows.Forms.Padding(9, 5, 9, 5);
            this.btnImportChoice3.Size = new System.Drawing.Size(150, 48);
            this.btnImportChoice3.TabIndex = 26;
            this.btnImportChoice3.UseVisualStyleBackColor = false;
            this.btnImportChoice3.Click += new System.EventHandler(this.btnImportChoice_Click);
            //
            // btnImportChoice4
            //
            this.btnImportChoice4.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnImportChoice4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnImportChoice4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportChoice4.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnImportChoice4.Location = new System.Drawing.Point(506, 118);
            this.btnImportChoice4.Name = "btnImportChoice4";
            this.btnImportChoice4.Padding = new System.Windows.Forms.Padding(9, 5, 9, 5);
            this.btnImportChoice4.Size = new System.Drawing.Size(150, 48);
            this.btnImportChoice4.TabIndex = 27;
            this.btnImportChoice4.UseVisualStyleBackColor = false;
            this.btnImportChoice4.Click += new System.EventHandler(this.btnImportChoice_Click);
            //
            // lblPostingTitle
            //
            this.lblPostingTitle.AutoSize = true;
            this.lblPostingTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblPostingTitle.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblPostingTitle.Location = new System.Drawing.Point(26, 180);
            this.lblPostingTitle.Name = "lblPostingTitle";
            this.lblPostingTitle.Size = new System.Drawing.Size(300, 28);
            this.lblPostingTitle.TabIndex = 28;
            this.lblPostingTitle.Text = "How should we post it in Tally?";
            //
            // lnkPostingHelp
            //
            this.lnkPostingHelp.AutoSize = true;
            this.lnkPostingHelp.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lnkPostingHelp.LinkColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.lnkPostingHelp.Location = new System.Drawing.Point(340, 184);
            this.lnkPostingHelp.Name = "lnkPostingHelp";
            this.lnkPostingHelp.Size = new System.Drawing.Size(90, 23);
            this.lnkPostingHelp.TabIndex = 29;
            this.lnkPostingHelp.TabStop = true;
            this.lnkPostingHelp.Text = "What's this?";
            this.lnkPostingHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPostingHelp_LinkClicked);
            //
            // chkBaseLedgerByRate
            //
            this.chkBaseLedgerByRate.AutoSize = true;
            this.chkBaseLedgerByRate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkBaseLedgerByRate.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.chkBaseLedgerByRate.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.chkBaseLedgerByRate.Location = new System.Drawing.Point(26, 216);
            this.chkBaseLedgerByRate.Name = "chkBaseLedgerByRate";
            this.chkBaseLedgerByRate.Padding = new System.Windows.Forms.Padding(2, 2, 0, 2);
            this.chkBaseLedgerByRate.Size = new System.Drawing.Size(360, 28);
            this.chkBaseLedgerByRate.TabIndex = 30;
            this.chkBaseLedgerByRate.Text = "Separate sales ledger for each GST rate";
            this.chkBaseLedgerByRate.UseVisualStyleBackColor = true;
            this.chkBaseLedgerByRate.CheckedChanged += new System.EventHandler(this.postingOption_CheckedChanged);
            //
            // chkTaxLedgerByRate
            //
            this.chkTaxLedgerByRate.AutoSize = true;
            this.chkTaxLedgerByRate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkTaxLedgerByRate.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.chkTaxLedgerByRate.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.chkTaxLedgerByRate.Location = new System.Drawing.Point(26, 246);
            this.chkTaxLedgerByRate.Name = "chkTaxLedgerByRate";
            this.chkTaxLedgerByRate.Padding = new System.Windows.Forms.Padding(2, 2, 0, 2);
            this.chkTaxLedgerByRate.Size = new System.Drawing.Size(360, 28);
            this.chkTaxLedgerByRate.TabIndex = 31;
            this.chkTaxLedgerByRate.Text = "Separate GST ledger for each rate";
            this.chkTaxLedgerByRate.UseVisualStyleBackColor = true;
            this.chkTaxLedgerByRate.CheckedChanged += new System.EventHandler(this.postingOption_CheckedChanged);
            //
            // chkRoundOff
            //
            this.chkRoundOff.AutoSize = true;
            this.chkRoundOff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkRoundOff.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.chkRoundOff.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.chkRoundOff.Location = new System.Drawing.Point(26, 276);
            this.chkRoundOff.Name = "chkRoundOff";
            this.chkRoundOff.Padding = new System.Windows.Forms.Padding(2, 2, 0, 2);
            this.chkRoundOff.Size = new System.Drawing.Size(360, 28);
            this.chkRoundOff.TabIndex = 32;
            this.chkRoundOff.Text = "Round off (untick for exact amount)";
            this.chkRoundOff.UseVisualStyleBackColor = true;
            this.chkRoundOff.CheckedChanged += new System.EventHandler(this.postingOption_CheckedChanged);
            //
            // panelDataCard
            //
            this.panelDataCard.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.panelDataCard.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.panelDataCard.CornerBackColor = System.Drawing.Color.White;
            this.panelDataCard.CornerRadius = 8;
            this.panelDataCard.Controls.Add(this.lblSheetCaption);
            this.panelDataCard.Controls.Add(this.cmbSheet);
            this.panelDataCard.Controls.Add(this.lblHeaderRow);
            this.panelDataCard.Controls.Add(this.txtHeaderRow);
            this.panelDataCard.Controls.Add(this.lblHeaderRowTo);
            this.panelDataCard.Controls.Add(this.txtHeaderRowTo);
            this.panelDataCard.Controls.Add(this.lblStartRow);
            this.panelDataCard.Controls.Add(this.txtStartRow);
            this.panelDataCard.Controls.Add(this.lblEndRow);
            this.panelDataCard.Controls.Add(this.txtEndRow);
            this.panelDataCard.Location = new System.Drawing.Point(26, 60);
            this.panelDataCard.Name = "panelDataCard";
            this.panelDataCard.Size = new System.Drawing.Size(440, 300);
            this.panelDataCard.TabIndex = 4;
            //
            // StatusStrip
            //
            this.statusStrip.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.statusStrip.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusFile,
            this.statusMessage});
            this.statusStrip.Location = new System.Drawing.Point(0, 630);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Padding = new System.Windows.Forms.Padding(14, 3, 14, 3);
            this.statusStrip.Size = new System.Drawing.Size(940, 26);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 9;
            //
            // statusFile
            //
            this.statusFile.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold);
            this.statusFile.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.statusFile.Margin = new System.Windows.Forms.Padding(0, 3, 16, 2);
            this.statusFile.Name = "statusFile";
            //
            // statusMessage
            //
            this.statusMessage.Name = "statusMessage";
            this.statusMessage.Spring = true;
            this.statusMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lblCompany
            //
            this.lblCompany.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCompany.AutoEllipsis = true;
            this.lblCompany.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.lblCompany.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblCompany.Location = new System.Drawing.Point(136, 596);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new System.Drawing.Size(470, 20);
            this.lblCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCompany.TabIndex = 5;
            this.lblCompany.Text = "";
            //
            // cmbCompanyState
            //
            this.cmbCompanyState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmbCompanyState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCompanyState.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.cmbCompanyState.FormattingEnabled = true;
            this.cmbCompanyState.Location = new System.Drawing.Point(420, 594);
            this.cmbCompanyState.Name = "cmbCompanyState";
            this.cmbCompanyState.Size = new System.Drawing.Size(200, 25);
            this.cmbCompanyState.TabIndex = 6;
            //
            // lblSheetCaption
            //
            this.lblSheetCaption.AutoSize = true;
            this.lblSheetCaption.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblSheetCaption.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblSheetCaption.Location = new System.Drawing.Point(26, 214);
            this.lblSheetCaption.Name = "lblSheetCaption";
            this.lblSheetCaption.Size = new System.Drawing.Size(100, 23);
            this.lblSheetCaption.TabIndex = 7;
            this.lblSheetCaption.Text = "Excel sheet";
            //
            // cmbSheet
            //
            this.cmbSheet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSheet.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.cmbSheet.FormattingEnabled = true;
            this.cmbSheet.Location = new System.Drawing.Point(220, 210);
            this.cmbSheet.Name = "cmbSheet";
            this.cmbSheet.Size = new System.Drawing.Size(260, 31);
            this.cmbSheet.TabIndex = 8;
            this.cmbSheet.SelectedIndexChanged += new System.EventHandler(this.cmbSheet_SelectedIndexChanged);
            //
            // lblHeaderRow
            //
            this.lblHeaderRow.AutoSize = true;
            this.lblHeaderRow.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblHeaderRow.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblHeaderRow.Location = new System.Drawing.Point(26, 254);
            this.lblHeaderRow.Name = "lblHeaderRow";
            this.lblHeaderRow.Size = new System.Drawing.Size(170, 23);
            this.lblHeaderRow.TabIndex = 9;
            this.lblHeaderRow.Text = "Column header rows";
            //
            // txtHeaderRow
            //
            this.txtHeaderRow.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.txtHeaderRow.Location = new System.Drawing.Point(220, 250);
            this.txtHeaderRow.Name = "txtHeaderRow";
            this.txtHeaderRow.Size = new System.Drawing.Size(60, 30);
            this.txtHeaderRow.TabIndex = 10;
            this.txtHeaderRow.Leave += new System.EventHandler(this.rowRange_Leave);
            //
            // lblHeaderRowTo
            //
            this.lblHeaderRowTo.AutoSize = true;
            this.lblHeaderRowTo.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblHeaderRowTo.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblHeaderRowTo.Location = new System.Drawing.Point(288, 254);
            this.lblHeaderRowTo.Name = "lblHeaderRowTo";
            this.lblHeaderRowTo.Size = new System.Drawing.Size(22, 23);
            this.lblHeaderRowTo.TabIndex = 11;
            this.lblHeaderRowTo.Text = "to";
            //
            // txtHeaderRowTo
            //
            this.txtHeaderRowTo.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.txtHeaderRowTo.Location = new System.Drawing.Point(318, 250);
            this.txtHeaderRowTo.Name = "txtHeaderRowTo";
            this.txtHeaderRowTo.Size = new System.Drawing.Size(60, 30);
            this.txtHeaderRowTo.TabIndex = 12;
            this.txtHeaderRowTo.Leave += new System.EventHandler(this.rowRange_Leave);
            //
            // lblStartRow
            //
            this.lblStartRow.AutoSize = true;
            this.lblStartRow.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblStartRow.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblStartRow.Location = new System.Drawing.Point(26, 294);
            this.lblStartRow.Name = "lblStartRow";
            this.lblStartRow.Size = new System.Drawing.Size(170, 23);
            this.lblStartRow.TabIndex = 13;
            this.lblStartRow.Text = "Data starts from row";
            //
            // txtStartRow
            //
            this.txtStartRow.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.txtStartRow.Location = new System.Drawing.Point(220, 290);
            this.txtStartRow.Name = "txtStartRow";
            this.txtStartRow.Size = new System.Drawing.Size(60, 30);
            this.txtStartRow.TabIndex = 14;
            this.txtStartRow.Leave += new System.EventHandler(this.rowRange_Leave);
            //
            // lblEndRow
            //
            this.lblEndRow.AutoSize = true;
            this.lblEndRow.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblEndRow.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblEndRow.Location = new System.Drawing.Point(26, 334);
            this.lblEndRow.Name = "lblEndRow";
            this.lblEndRow.Size = new System.Drawing.Size(150, 23);
            this.lblEndRow.TabIndex = 15;
            this.lblEndRow.Text = "Data ends at row";
            //
            // txtEndRow
            //
            this.txtEndRow.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.txtEndRow.Location = new System.Drawing.Point(220, 330);
            this.txtEndRow.Name = "txtEndRow";
            this.txtEndRow.Size = new System.Drawing.Size(60, 30);
            this.txtEndRow.TabIndex = 16;
            this.txtEndRow.Leave += new System.EventHandler(this.rowRange_Leave);
            //
            // lblDetectedType
            //
            this.lblDetectedType.AutoSize = true;
            this.lblDetectedType.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblDetectedType.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblDetectedType.Location = new System.Drawing.Point(26, 374);
            this.lblDetectedType.Name = "lblDetectedType";
            this.lblDetectedType.Size = new System.Drawing.Size(100, 23);
            this.lblDetectedType.TabIndex = 17;
            this.lblDetectedType.Text = "Import as";
            //
            // cmbTemplate
            //
            this.cmbTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTemplate.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.cmbTemplate.FormattingEnabled = true;
            this.cmbTemplate.Location = new System.Drawing.Point(220, 370);
            this.cmbTemplate.Name = "cmbTemplate";
            this.cmbTemplate.Size = new System.Drawing.Size(260, 31);
            this.cmbTemplate.TabIndex = 18;
            this.cmbTemplate.SelectedIndexChanged += new System.EventHandler(this.cmbTemplate_SelectedIndexChanged);
            //
            // lblPreviewCaption
            //
            this.lblPreviewCaption.AutoSize = true;
            this.lblPreviewCaption.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.lblPreviewCaption.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblPreviewCaption.Location = new System.Drawing.Point(26, 414);
            this.lblPreviewCaption.Name = "lblPreviewCaption";
            this.lblPreviewCaption.Size = new System.Drawing.Size(300, 23);
            this.lblPreviewCaption.TabIndex = 19;
            this.lblPreviewCaption.Text = "This is what we see — sample preview";
            //
            // lblColumnsPreviewCaption
            //
            this.lblColumnsPreviewCaption.AutoSize = true;
            this.lblColumnsPreviewCaption.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.lblColumnsPreviewCaption.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblColumnsPreviewCaption.Location = new System.Drawing.Point(26, 400);
            this.lblColumnsPreviewCaption.Name = "lblColumnsPreviewCaption";
            this.lblColumnsPreviewCaption.Size = new System.Drawing.Size(300, 23);
            this.lblColumnsPreviewCaption.TabIndex = 7;
            this.lblColumnsPreviewCaption.Text = "Your Excel file — first 5 rows";
            //
            // dgvColumnsPreview
            //
            this.dgvColumnsPreview.AllowUserToAddRows = false;
            this.dgvColumnsPreview.Location = new System.Drawing.Point(26, 426);
            this.dgvColumnsPreview.Name = "dgvColumnsPreview";
            this.dgvColumnsPreview.ReadOnly = true;
            this.dgvColumnsPreview.RowHeadersWidth = 62;
            this.dgvColumnsPreview.Size = new System.Drawing.Size(540, 100);
            this.dgvColumnsPreview.TabIndex = 8;
            this.dgvColumnsPreview.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.previewGrid_CellFormatting);
            //
            // dgvPreview
            //
            this.dgvPreview.AllowUserToAddRows = false;
            this.dgvPreview.Location = new System.Drawing.Point(26, 440);
            this.dgvPreview.Name = "dgvPreview";
            this.dgvPreview.ReadOnly = true;
            this.dgvPreview.RowHeadersWidth = 62;
            this.dgvPreview.Size = new System.Drawing.Size(454, 70);
            this.dgvPreview.TabIndex = 20;
            this.dgvPreview.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.previewGrid_CellFormatting);
            //
            // btnChangeLedgers
            //
            this.btnChangeLedgers.BackColor = System.Drawing.Color.White;
            this.btnChangeLedgers.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnChangeLedgers.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnChangeLedgers.FlatAppearance.BorderSize = 2;
            this.btnChangeLedgers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChangeLedgers.Font = new System.Drawing.Font("Segoe UI Semibold", 10.2F, System.Drawing.FontStyle.Bold);
            this.btnChangeLedgers.ForeColor = System.Drawing.Color.FromArgb(33, 150, 243);
            this.btnChangeLedgers.Location = new System.Drawing.Point(14, 330);
            this.btnChangeLedgers.Name = "btnChangeLedgers";
            this.btnChangeLedgers.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.btnChangeLedgers.Size = new System.Drawing.Size(220, 40);
            this.btnChangeLedgers.TabIndex = 13;
            this.btnChangeLedgers.Text = "Change ledger names";
            this.btnChangeLedgers.UseVisualStyleBackColor = false;
            this.btnChangeLedgers.Click += new System.EventHandler(this.btnChangeLedgers_Click);
            //
            // btnCancel
            //
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(158, 158, 158);
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.Location = new System.Drawing.Point(20, 588);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 36);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // btnBack
            //
            this.btnBack.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnBack.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBack.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnBack.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.Location = new System.Drawing.Point(620, 588);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(100, 36);
            this.btnBack.TabIndex = 6;
            this.btnBack.Text = "Back";
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            //
            // btnPrimary
            //
            this.btnPrimary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrimary.Location = new System.Drawing.Point(740, 588);
            this.btnPrimary.Name = "btnPrimary";
            this.btnPrimary.Size = new System.Drawing.Size(180, 36);
            this.btnPrimary.TabIndex = 7;
            this.btnPrimary.Text = "Next";
            this.btnPrimary.Click += new System.EventHandler(this.btnPrimary_Click);
            //
            // frmExcelImport
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(240, 248, 255);
            this.ClientSize = new System.Drawing.Size(940, 656);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblSubtitle);
            this.Controls.Add(this.lblDetectedType);
            this.Controls.Add(this.cmbTemplate);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.lblCompany);
            this.Controls.Add(this.cmbCompanyState);
            this.Controls.Add(this.panelStep);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnPrimary);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.MinimumSize = new System.Drawing.Size(960, 720);
            this.Name = "frmExcelImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Excel Import";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmExcelImport_Load);
            this.Resize += new System.EventHandler(this.frmExcelImport_Resize);
            this.Activated += new System.EventHandler(this.frmExcelImport_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmExcelImport_FormClosed);
            this.panelStep.ResumeLayout(false);
            this.panelColumns.ResumeLayout(false);
            this.panelColumns.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvJournalLines)).EndInit();
            this.panelFile.ResumeLayout(false);
            this.panelFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvColumnsPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label lblTitle;
        private Label lblSubtitle;
        private Panel panelStep;
        private Panel panelColumns;
        private Label lblColumnsTitle;
        private Label lblColumnsHint;
        private TextBox txtFindField;
        private CheckBox chkShowMappedOnly;
        private CheckBox chkShowUnmappedOnly;
        private Grid dgvMapping;
        private DataGridViewTextBoxColumn FieldName;
        private DataGridViewTextBoxColumn ExcelName;
        private DataGridViewTextBoxColumn Sample;
        private DataGridViewTextBoxColumn DefaultData;
        private LinkLabel lnkMoreDetails;
        private Label lblJournalLines;
        private Label lblJournalLinesHint;
        private Grid dgvJournalLines;
        private DataGridViewCheckBoxColumn colLineUse;
        private DataGridViewTextBoxColumn colLineColumn;
        private DataGridViewComboBoxColumn colLineSide;
        private DataGridViewTextBoxColumn colLineLedger;
        private DataGridViewComboBoxColumn colLineLedgerColumn;
        private DataGridViewTextBoxColumn colLineSample;
        private Label lblStateCaption;
        private ComboBox cmbState;
        private Label lblSavedSetup;
        private SearchableComboBox cmbMapping;
        private Button btnSaveAsNew;
        private LinkLabel lnkManageSetups;
        private LinkLabel lnkSetupStatus;
        private Button btnSaveMapping;
        private Button btnRenameSetup;
        private Button btnClearMapping;
        private Button btnDeleteSetup;
        private Panel panelFile;
        private Label lblFileTitle;
        private Label lblFileHint;
        private PrimaryButton btnChooseFile;
        private Label lblFileName;
        private Label lblDropHint;
        private Label lblOpenWorkbooks;
        private FlowLayoutPanel flowOpenWorkbooks;
        private RoundedPanel pnlDropZone;
        private Button btnImportGroup1;
        private Button btnImportGroup2;
        private Button btnImportGroup3;
        private Button btnImportGroup4;
        private Button btnImportChoice1;
        private Button btnImportChoice2;
        private Button btnImportChoice3;
        private Button btnImportChoice4;
        private Label lblPostingTitle;
        private LinkLabel lnkPostingHelp;
        private CheckBox chkBaseLedgerByRate;
        private CheckBox chkTaxLedgerByRate;
        private CheckBox chkRoundOff;
        private RoundedPanel panelDataCard;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusFile;
        private ToolStripStatusLabel statusMessage;
        private Label lblCompany;
        private ComboBox cmbCompanyState;
        private Label lblSheetCaption;
        private ComboBox cmbSheet;
        private Label lblHeaderRow;
        private TextBox txtHeaderRow;
        private Label lblHeaderRowTo;
        private TextBox txtHeaderRowTo;
        private Label lblStartRow;
        private TextBox txtStartRow;
        private Label lblEndRow;
        private TextBox txtEndRow;
        private Label lblDetectedType;
        private ComboBox cmbTemplate;
        private Label lblPreviewCaption;
        private Grid dgvPreview;
        private Label lblColumnsPreviewCaption;
        private Grid dgvColumnsPreview;
        private Button btnChangeLedgers;
        private Button btnCancel;
        private Button btnBack;
        private PrimaryButton btnPrimary;
    }
}
