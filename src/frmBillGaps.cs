/*
 * Shows the bills whose lines do not add up to their invoice value and lets the user choose, per
 * bill, whether the gap goes to the exempted ledger or is made zero. On load the grid gets one row
 * per BillGap, with the row's Tag holding that BillGap, a default action and, where posting to
 * exempted is impossible, a locked action cell. Each pick in the action combo is committed at
 * once, so CellValueChanged recomputes the summary label. Continue collects the rows still set to
 * the exempted option into GapsToPost and returns OK, while Go back closes without setting
 * GapsToPost, which stays null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ExcelToTally.Properties;

namespace ExcelToTally
{
    /// <summary>
    /// Shown before posting when some bills do not add up: the sum of
    /// their lines differs from the invoice value read from the Excel.
    ///
    /// Each such bill can either be posted as it is - with the missing
    /// amount going to the exempted ledger, so the Tally bill matches the
    /// invoice - or be posted with a gap of zero.
    ///
    /// A bill whose invoice value is lower than the sum of its lines can
    /// only be made zero.
    /// </summary>
    public class frmBillGaps : BaseForm
    {
        /// <summary>
        /// DangerColor colours the gap of a bill that can only be made zero, and DisabledCellColor
        /// is the background of a locked action cell.
        /// </summary>
        private static readonly Color DangerColor = Color.FromArgb(220, 53, 69);
        private static readonly Color DisabledCellColor = Color.FromArgb(248, 249, 250);

        /// <summary>
        /// Its count is taken as the total number of bills when the summary works out how many will
        /// be zeroed.
        /// </summary>
        private readonly List<BillGap> _gaps;
        private readonly string _exemptedLedger;
        /// <summary>
        /// This text is both a combo item and the key GapsChosenForExempted matches on, so a row
        /// counts as exempted only if its cell holds exactly this string; for a ledger named Exempt
        /// it is "Post gap to Exempt".
        /// </summary>
        private readonly string _postToExemptedText;

        private List<BillGap> _gapsToPost;

        private IContainer components;
        private Label lblTitle;
        private Label lblHint;
        private Grid dgvGaps;
        private DataGridViewTextBoxColumn colBillNumber;
        private DataGridViewTextBoxColumn colBillDate;
        private DataGridViewTextBoxColumn colParty;
        private DataGridViewTextBoxColumn colInvoiceValue;
        private DataGridViewTextBoxColumn colLinesTotal;
        private DataGridViewTextBoxColumn colGap;
        private DataGridViewComboBoxColumn colAction;
        private Label lblSummary;
        private Button btnAllExempted;
        private Button btnAllZero;
        private Button btnCancel;
        private PrimaryButton btnContinue;

        public frmBillGaps(List<BillGap> gaps, string exemptLedger)
        {
            InitializeComponent();
            _gaps = gaps;
            // A null ledger becomes empty, so the Trim and the string joins below do not fail, and
            // empty means no exempted ledger is set.
            _exemptedLedger = exemptLedger ?? string.Empty;
            _postToExemptedText = "Post gap to " + _exemptedLedger;
        }

        /// <summary>
        /// The bills the user chose to post to the exempted ledger.
        ///
        /// This is set when the user goes ahead with posting and is null if
        /// they chose to go back and fix the Excel instead.
        /// </summary>
        public List<BillGap> GapsToPost
        {
            get { return _gapsToPost; }
            private set { _gapsToPost = value; }
        }

        private bool ExemptedLedgerIsSet()
        {
            // A name made only of spaces counts as not set.
            return _exemptedLedger.Trim().Length > 0;
        }

        private void frmBillGaps_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = Resources.icon;

                lblHint.Text = ExemptedLedgerIsSet()
                    ? "The lines of these bills add up to a different amount than the invoice value in your Excel. By default the gap is posted to \"" + _exemptedLedger + "\" so the bill in Tally matches your invoice. A bill whose invoice value is lower than its lines can only use the total of its lines."
                    : "The lines of these bills add up to a different amount than the invoice value in your Excel. No exempted ledger is set, so the gaps will be made zero. Go back and set one under \"Change ledger names\" to post them instead.";

                // The items are added before PopulateGridWithBills assigns cell values, so every
                // value it assigns is one of the combo's items.
                colAction.Items.AddRange(new object[] { _postToExemptedText, "Make gap zero (use total of lines)" });
                btnAllExempted.Enabled = ExemptedLedgerIsSet();

                PopulateGridWithBills();

                dgvGaps.CurrentCellDirtyStateChanged += DgvGaps_CurrentCellDirtyStateChanged;
                dgvGaps.CellValueChanged += DgvGaps_CellValueChanged;

                UpdateSummary();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Fills the grid with the invoice value, line totals and the gaps, and
        /// sets the default for every row.
        ///
        /// A row that cannot be posted to the exempted ledger has its action
        /// fixed and greyed out.
        /// </summary>
        private void PopulateGridWithBills()
        {
            foreach (BillGap gap in _gaps)
            {
                // Rows.Add returns the index of the new row, and the amounts go in as N2 text, so
                // later sums read the BillGap kept in Tag rather than the cells.
                DataGridViewRow row = dgvGaps.Rows[dgvGaps.Rows.Add(gap.BillNumber, gap.BillDate, gap.PartyName,
                                                                    gap.InvoiceValue.ToString("N2"),
                                                                    gap.LinesTotal.ToString("N2"),
                                                                    gap.Gap.ToString("N2"))];
                row.Tag = gap;

                // With no exempted ledger every row defaults to zero and is locked; with one, only
                // bills that cannot post as exempted are locked.
                SetRowAction(row, PostToExempted(gap));

                if (!PostToExempted(gap))
                    LockRowAction(row, gap);
            }
        }

        /// <summary>
        /// Whether a bill should be posted so that the missing amount goes to
        /// the exempted ledger.
        /// </summary>
        private bool PostToExempted(BillGap gap)
        {
            return ExemptedLedgerIsSet() && gap.CanPostAsExempted;
        }

        private void LockRowAction(DataGridViewRow row, BillGap gap)
        {
            DataGridViewCell actionCell = row.Cells[colAction.Index];
            actionCell.ReadOnly = true;
            actionCell.Style.BackColor = DisabledCellColor;

            // The red gap marks only bills that themselves cannot go to exempted, not rows locked
            // just because no ledger is set.
            if (!gap.CanPostAsExempted)
                row.Cells[colGap.Index].Style.ForeColor = DangerColor;
        }

        private void SetRowAction(DataGridViewRow row, bool postToExempted)
        {
            row.Cells[colAction.Index].Value = postToExempted ? _postToExemptedText : "Make gap zero (use total of lines)";
        }

        private void ApplyActionToAllRows(bool postToExempted)
        {
            // Any open edit is ended first, so an unfinished choice in the current cell does not
            // stay on screen in place of the value written below.
            dgvGaps.EndEdit();

            foreach (DataGridViewRow row in dgvGaps.Rows)
            {
                // Locked rows keep their zero action, so posting all to exempted skips bills that
                // cannot take it.
                if (!row.Cells[colAction.Index].ReadOnly)
                    SetRowAction(row, postToExempted);
            }

            UpdateSummary();
        }

        private void DgvGaps_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A combo cell normally commits only when the cell loses focus; committing while it is
            // dirty makes CellValueChanged fire as soon as an item is picked.
            if (dgvGaps.IsCurrentCellDirty)
                dgvGaps.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void DgvGaps_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for the header row, which has no action to count.
            if (e.RowIndex >= 0 && e.ColumnIndex == colAction.Index)
                UpdateSummary();
        }

        /// <summary>
        /// The bills chosen to be posted to the exempted ledger.
        /// </summary>
        private List<BillGap> GapsChosenForExempted()
        {
            return dgvGaps.Rows.Cast<DataGridViewRow>()
                               .Where(row => Convert.ToString(row.Cells[colAction.Index].Value) == _postToExemptedText)
                               .Select(row => (BillGap)row.Tag)
                               .ToList();
        }

        private void UpdateSummary()
        {
            List<BillGap> exemptedGaps = GapsChosenForExempted();
            // Every bill not chosen for exempted, locked ones included, is counted as zeroed.
            int zeroedBills = _gaps.Count - exemptedGaps.Count;

            var parts = new List<string>();

            if (exemptedGaps.Any())
            {
                // Gaps of 10.50 and 4.25 with ledger Exempt give "2 bill(s): 14.75 will be posted
                // to Exempt.", with the sum taken from each BillGap's Gap.
                parts.Add(exemptedGaps.Count + " bill(s): " + exemptedGaps.Sum(gap => gap.Gap).ToString("N2") + " will be posted to " + _exemptedLedger + ".");
            }

            if (zeroedBills > 0)
            {
                parts.Add(zeroedBills + " bill(s) will use the total of their lines, so their value in Tally will differ from the invoice value.");
            }

            // The two sentences are joined with two spaces, and the label is empty when there are
            // no bills.
            lblSummary.Text = string.Join("  ", parts);
        }

        private void btnAllExempted_Click(object sender, EventArgs e)
        {
            ApplyActionToAllRows(true);
        }

        private void btnAllZero_Click(object sender, EventArgs e)
        {
            ApplyActionToAllRows(false);
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            // Ending the edit first makes sure a choice still open in the current cell is counted.
            dgvGaps.EndEdit();
            GapsToPost = GapsChosenForExempted();

            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing without setting DialogResult leaves GapsToPost null and makes ShowDialog
            // return Cancel.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: one right-aligned style is shared by the three amount columns, and
        /// EditOnEnter opens the action combo as soon as its cell is entered.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle rightAlignedStyle = new DataGridViewCellStyle();
            lblTitle = new Label();
            lblHint = new Label();
            dgvGaps = new Grid();
            colBillNumber = new DataGridViewTextBoxColumn();
            colBillDate = new DataGridViewTextBoxColumn();
            colParty = new DataGridViewTextBoxColumn();
            colInvoiceValue = new DataGridViewTextBoxColumn();
            colLinesTotal = new DataGridViewTextBoxColumn();
            colGap = new DataGridViewTextBoxColumn();
            colAction = new DataGridViewComboBoxColumn();
            lblSummary = new Label();
            btnAllExempted = new Button();
            btnAllZero = new Button();
            btnCancel = new Button();
            btnContinue = new PrimaryButton();
            ((ISupportInitialize)dgvGaps).BeginInit();
            SuspendLayout();
            //
            // lblTitle
            //
            lblTitle.AutoSize = true;
            lblTitle.Font = new Font("Segoe UI", 14F, FontStyle.Bold);
            lblTitle.ForeColor = Color.FromArgb(52, 58, 64);
            lblTitle.Location = new Point(18, 14);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new Size(420, 32);
            lblTitle.TabIndex = 0;
            lblTitle.Text = "Some bills do not match their invoice value";
            //
            // lblHint
            //
            lblHint.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblHint.Font = new Font("Segoe UI", 10.2F);
            lblHint.ForeColor = Color.FromArgb(108, 117, 125);
            lblHint.Location = new Point(20, 50);
            lblHint.Name = "lblHint";
            lblHint.Size = new Size(1020, 48);
            lblHint.TabIndex = 1;
            //
            // dgvGaps
            //
            dgvGaps.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvGaps.Columns.AddRange(new DataGridViewColumn[] { colBillNumber, colBillDate, colParty, colInvoiceValue, colLinesTotal, colGap, colAction });
            dgvGaps.EditMode = DataGridViewEditMode.EditOnEnter;
            dgvGaps.Location = new Point(20, 106);
            dgvGaps.MultiSelect = false;
            dgvGaps.Name = "dgvGaps";
            dgvGaps.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dgvGaps.Size = new Size(1020, 380);
            dgvGaps.TabIndex = 2;
            //
            // colBillNumber
            //
            colBillNumber.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colBillNumber.HeaderText = "Bill no";
            colBillNumber.Name = "colBillNumber";
            colBillNumber.ReadOnly = true;
            //
            // colBillDate
            //
            colBillDate.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colBillDate.HeaderText = "Date";
            colBillDate.Name = "colBillDate";
            colBillDate.ReadOnly = true;
            //
            // colParty
            //
            colParty.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colParty.HeaderText = "Party";
            colParty.Name = "colParty";
            colParty.ReadOnly = true;
            //
            // colInvoiceValue
            //
            rightAlignedStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            colInvoiceValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colInvoiceValue.DefaultCellStyle = rightAlignedStyle;
            colInvoiceValue.HeaderText = "Invoice value";
            colInvoiceValue.Name = "colInvoiceValue";
            colInvoiceValue.ReadOnly = true;
            //
            // colLinesTotal
            //
            colLinesTotal.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colLinesTotal.DefaultCellStyle = rightAlignedStyle;
            colLinesTotal.HeaderText = "Total of lines";
            colLinesTotal.Name = "colLinesTotal";
            colLinesTotal.ReadOnly = true;
            //
            // colGap
            //
            colGap.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colGap.DefaultCellStyle = rightAlignedStyle;
            colGap.HeaderText = "Gap";
            colGap.Name = "colGap";
            colGap.ReadOnly = true;
            //
            // colAction
            //
            colAction.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colAction.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            colAction.FlatStyle = FlatStyle.Flat;
            colAction.HeaderText = "What to do with the gap";
            colAction.Name = "colAction";
            //
            // lblSummary
            //
            lblSummary.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblSummary.Font = new Font("Segoe UI", 10.2F, FontStyle.Bold);
            lblSummary.ForeColor = Color.FromArgb(33, 37, 41);
            lblSummary.Location = new Point(20, 496);
            lblSummary.Name = "lblSummary";
            lblSummary.Size = new Size(1020, 48);
            lblSummary.TabIndex = 3;
            //
            // btnAllExempted
            //
            btnAllExempted.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnAllExempted.BackColor = Color.White;
            btnAllExempted.Cursor = Cursors.Hand;
            btnAllExempted.FlatAppearance.BorderColor = Color.FromArgb(33, 150, 243);
            btnAllExempted.FlatStyle = FlatStyle.Flat;
            btnAllExempted.Font = new Font("Segoe UI", 10.2F);
            btnAllExempted.ForeColor = Color.FromArgb(33, 150, 243);
            btnAllExempted.Location = new Point(20, 552);
            btnAllExempted.Name = "btnAllExempted";
            btnAllExempted.Size = new Size(250, 36);
            btnAllExempted.TabIndex = 4;
            btnAllExempted.Text = "Post all gaps to exempted";
            btnAllExempted.UseVisualStyleBackColor = false;
            btnAllExempted.Click += btnAllExempted_Click;
            //
            // btnAllZero
            //
            btnAllZero.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnAllZero.BackColor = Color.White;
            btnAllZero.Cursor = Cursors.Hand;
            btnAllZero.FlatAppearance.BorderColor = Color.FromArgb(33, 150, 243);
            btnAllZero.FlatStyle = FlatStyle.Flat;
            btnAllZero.Font = new Font("Segoe UI", 10.2F);
            btnAllZero.ForeColor = Color.FromArgb(33, 150, 243);
            btnAllZero.Location = new Point(280, 552);
            btnAllZero.Name = "btnAllZero";
            btnAllZero.Size = new Size(200, 36);
            btnAllZero.TabIndex = 5;
            btnAllZero.Text = "Make all gaps zero";
            btnAllZero.UseVisualStyleBackColor = false;
            btnAllZero.Click += btnAllZero_Click;
            //
            // btnCancel
            //
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.BackColor = Color.FromArgb(158, 158, 158);
            btnCancel.Cursor = Cursors.Hand;
            btnCancel.FlatAppearance.BorderSize = 0;
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.Font = new Font("Segoe UI", 9F);
            btnCancel.ForeColor = Color.White;
            btnCancel.Location = new Point(740, 552);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(140, 36);
            btnCancel.TabIndex = 6;
            btnCancel.Text = "Go back";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += btnCancel_Click;
            //
            // btnContinue
            //
            btnContinue.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnContinue.Location = new Point(890, 552);
            btnContinue.Name = "btnContinue";
            btnContinue.Size = new Size(150, 36);
            btnContinue.TabIndex = 7;
            btnContinue.Text = "Continue";
            btnContinue.Click += btnContinue_Click;
            //
            // frmBillGaps
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(240, 248, 255);
            ClientSize = new Size(1060, 604);
            Controls.Add(lblTitle);
            Controls.Add(lblHint);
            Controls.Add(dgvGaps);
            Controls.Add(lblSummary);
            Controls.Add(btnAllExempted);
            Controls.Add(btnAllZero);
            Controls.Add(btnCancel);
            Controls.Add(btnContinue);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(900, 500);
            Name = "frmBillGaps";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Bills that do not add up";
            Load += frmBillGaps_Load;
            ((ISupportInitialize)dgvGaps).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
