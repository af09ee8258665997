/*
 * A dialog lists the row problems its caller passes in, one read-only grid row per problem, and
 * sums up how many problems there are and how many distinct bills they fall in. On load it fills
 * the grid, writes the summary, decides whether skipping is offered, then resizes the form so the
 * grid shows at most ten rows. The result goes back through DialogResult: Retry from Check again,
 * Ignore from Skip, and Go back closes without setting one. The user can also open the source file
 * or save the visible grid as a new spreadsheet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>Shows the rows of an Excel file that cannot be posted to Tally, and lets the user fix the file and check it again.</summary>
    public class frmRowProblems : BaseForm
    {
        private readonly List<RowProblem> _problems;
        private readonly string _filePath;
        /// <summary>
        /// When false, the Excel row column is hidden, which also leaves it out of the downloaded
        /// sheet because BuildExcel copies only visible columns.
        /// </summary>
        private readonly bool _hasExcelRows;
        /// <summary>
        /// Number of bills that passed; the skip button and its summary wording appear only when
        /// this is above zero.
        /// </summary>
        private readonly int _billsWithoutProblems;

        private IContainer components;
        private Label lblTitle;
        private Label lblHint;
        private Grid dgvProblems;
        private DataGridViewTextBoxColumn colExcelRow;
        private DataGridViewTextBoxColumn colBillNumber;
        private DataGridViewTextBoxColumn colParty;
        private DataGridViewTextBoxColumn colGstin;
        private DataGridViewTextBoxColumn colProblem;
        private Label lblSummary;
        private Button btnOpenInExcel;
        private Button btnDownloadExcel;
        private Button btnSkipAndContinue;
        private Button btnCancel;
        private PrimaryButton btnCheckAgain;

        public frmRowProblems(List<RowProblem> problems, string filePath, bool hasExcelRows, int billsWithoutProblems)
        {
            InitializeComponent();
            _problems = problems;
            _filePath = filePath;
            _hasExcelRows = hasExcelRows;
            _billsWithoutProblems = billsWithoutProblems;
        }

        private void frmRowProblems_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = Properties.Resources.icon;
                colExcelRow.Visible = _hasExcelRows;
                AddProblemRows();
                ShowSummary();
                ShowSkipChoice();
                // Runs after AddProblemRows because it measures rows that are already in the grid.
                FitGridHeight();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        private void AddProblemRows()
        {
            foreach (RowProblem problem in _problems)
                dgvProblems.Rows.Add(problem.ExcelRow, problem.BillNumber, problem.PartyName, problem.Gstin, problem.Problem);
        }

        private void ShowSummary()
        {
            // Example: three problems on bills A, A and B give "3 problem(s) in 2 bill(s). ".
            string count = _problems.Count + " problem(s) in " + BillsWithProblems() + " bill(s). ";

            lblSummary.Text = CanSkipRows
                ? count + "Fix them and press Check again, or skip them and post the other " + _billsWithoutProblems + " bill(s)."
                : count + "Every bill has a problem, so fix them in Excel and press Check again.";
        }

        private void ShowSkipChoice()
        {
            btnSkipAndContinue.Text = "Skip " + BillsWithProblems() + " bill(s) and continue";
            btnSkipAndContinue.Visible = CanSkipRows;

            // With the skip button hidden, Go back moves so its right edge sits where the skip
            // button's did: at designer size, Left = 880 - 120 = 760.
            if (!CanSkipRows)
                btnCancel.Left = btnSkipAndContinue.Right - btnCancel.Width;
        }

        private bool CanSkipRows => _billsWithoutProblems > 0;

        private int BillsWithProblems()
        {
            // Problems are grouped by the key BillReference.Of returns, so several problems on one
            // bill count once.
            return _problems.Select(problem => BillReference.Of(problem).Key).Distinct().Count();
        }

        private void FitGridHeight()
        {
            // With no rows there is no Rows[0] to measure, so the form keeps its designed height.
            if (dgvProblems.Rows.Count == 0) return;

            const int maxVisibleRows = 10;
            int visibleRows = Math.Min(dgvProblems.Rows.Count, maxVisibleRows);
            int chrome = dgvProblems.Height - dgvProblems.ClientSize.Height;
            // Example: a 30 px header, 25 rows of 22 px and a 2 px border give visibleRows 10 and
            // gridHeight 30 + 220 + 2 = 252.
            int gridHeight = dgvProblems.ColumnHeadersHeight + visibleRows * dgvProblems.Rows[0].Height + chrome;

            // The grid is anchored top and bottom, so changing the form height resizes it by the
            // same amount; 410 down to 252 removes 158 px, though MinimumSize can stop the shrink
            // early.
            Height -= dgvProblems.Height - gridHeight;
        }

        private void btnOpenInExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // With UseShellExecute the file opens in whatever program the system has
                // registered for its type.
                Process.Start(new ProcessStartInfo(_filePath) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        private void btnDownloadExcel_Click(object sender, EventArgs e)
        {
            try
            {
                ExcelSaveManager.Save(BuildExcel(), ExcelFileName());
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        private DataTable BuildExcel()
        {
            DataTable table = new DataTable();
            // Only visible columns, in collection order, become string columns named by their
            // header text.
            List<DataGridViewColumn> columns = dgvProblems.Columns.Cast<DataGridViewColumn>().Where(column => column.Visible).ToList();

            foreach (DataGridViewColumn column in columns)
                table.Columns.Add(column.HeaderText, typeof(string));

            foreach (DataGridViewRow row in dgvProblems.Rows)
                table.Rows.Add(columns.Select(column => Convert.ToString(row.Cells[column.Index].Value)).ToArray());

            return table;
        }

        private static string ExcelFileName()
        {
            // The time goes only to the minute, so two downloads in the same minute get the same
            // name.
            return "Rows to fix " + DateTime.Now.ToString("yyyy-MM-dd HHmm") + ".xls";
        }

        private void btnSkipAndContinue_Click(object sender, EventArgs e)
        {
            // Ignore lets the caller tell skip apart from Check again, which sets Retry.
            DialogResult = DialogResult.Ignore;
            Close();
        }

        private void btnCheckAgain_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Retry;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e) => Close();

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblTitle = new Label();
            lblHint = new Label();
            dgvProblems = new Grid();
            colExcelRow = new DataGridViewTextBoxColumn();
            colBillNumber = new DataGridViewTextBoxColumn();
            colParty = new DataGridViewTextBoxColumn();
            colGstin = new DataGridViewTextBoxColumn();
            colProblem = new DataGridViewTextBoxColumn();
            lblSummary = new Label();
            btnOpenInExcel = new Button();
            btnDownloadExcel = new Button();
            btnSkipAndContinue = new Button();
            btnCancel = new Button();
            btnCheckAgain = new PrimaryButton();
            ((ISupportInitialize)dgvProblems).BeginInit();
            SuspendLayout();

            lblTitle.AutoSize = true;
            lblTitle.Font = new Font("Segoe UI", 14f, FontStyle.Bold);
            lblTitle.ForeColor = Color.FromArgb(52, 58, 64);
            lblTitle.Location = new Point(18, 14);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new Size(380, 32);
            lblTitle.TabIndex = 0;
            lblTitle.Text = "Fix these rows in your Excel file";

            lblHint.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblHint.Font = new Font("Segoe UI", 10.2f);
            lblHint.ForeColor = Color.FromArgb(108, 117, 125);
            lblHint.Location = new Point(20, 50);
            lblHint.Name = "lblHint";
            lblHint.Size = new Size(1020, 28);
            lblHint.TabIndex = 1;
            lblHint.Text = "These rows cannot be posted to Tally as they are. Correct them in your Excel file and save it, then press \"Check again\".";

            dgvProblems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvProblems.Columns.AddRange(new DataGridViewColumn[] { colExcelRow, colBillNumber, colParty, colGstin, colProblem });
            dgvProblems.Location = new Point(20, 86);
            dgvProblems.MultiSelect = false;
            dgvProblems.Name = "dgvProblems";
            dgvProblems.ReadOnly = true;
            dgvProblems.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvProblems.Size = new Size(1020, 410);
            dgvProblems.TabIndex = 2;

            colExcelRow.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colExcelRow.HeaderText = "Excel row";
            colExcelRow.Name = "colExcelRow";
            colExcelRow.ReadOnly = true;

            colBillNumber.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colBillNumber.HeaderText = "Bill no";
            colBillNumber.Name = "colBillNumber";
            colBillNumber.ReadOnly = true;

            colParty.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colParty.HeaderText = "Party";
            colParty.Name = "colParty";
            colParty.ReadOnly = true;

            colGstin.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colGstin.HeaderText = "GST number";
            colGstin.Name = "colGstin";
            colGstin.ReadOnly = true;

            colProblem.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colProblem.HeaderText = "What to fix";
            colProblem.Name = "colProblem";
            colProblem.ReadOnly = true;

            lblSummary.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblSummary.Font = new Font("Segoe UI", 10.2f, FontStyle.Bold);
            lblSummary.ForeColor = Color.FromArgb(33, 37, 41);
            lblSummary.Location = new Point(20, 508);
            lblSummary.Name = "lblSummary";
            lblSummary.Size = new Size(1020, 28);
            lblSummary.TabIndex = 3;

            btnOpenInExcel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnOpenInExcel.BackColor = Color.White;
            btnOpenInExcel.Cursor = Cursors.Hand;
            btnOpenInExcel.FlatAppearance.BorderColor = Color.FromArgb(33, 150, 243);
            btnOpenInExcel.FlatStyle = FlatStyle.Flat;
            btnOpenInExcel.Font = new Font("Segoe UI", 10.2f);
            btnOpenInExcel.ForeColor = Color.FromArgb(33, 150, 243);
            btnOpenInExcel.Location = new Point(20, 552);
            btnOpenInExcel.Name = "btnOpenInExcel";
            btnOpenInExcel.Size = new Size(170, 36);
            btnOpenInExcel.TabIndex = 4;
            btnOpenInExcel.Text = "Open My Excel";
            btnOpenInExcel.UseVisualStyleBackColor = false;
            btnOpenInExcel.Click += btnOpenInExcel_Click;

            btnDownloadExcel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnDownloadExcel.BackColor = Color.White;
            btnDownloadExcel.Cursor = Cursors.Hand;
            btnDownloadExcel.FlatAppearance.BorderColor = Color.FromArgb(33, 150, 243);
            btnDownloadExcel.FlatStyle = FlatStyle.Flat;
            btnDownloadExcel.Font = new Font("Segoe UI", 10.2f);
            btnDownloadExcel.ForeColor = Color.FromArgb(33, 150, 243);
            btnDownloadExcel.Location = new Point(200, 552);
            btnDownloadExcel.Name = "btnDownloadExcel";
            btnDownloadExcel.Size = new Size(170, 36);
            btnDownloadExcel.TabIndex = 5;
            btnDownloadExcel.Text = "Download Excel";
            btnDownloadExcel.UseVisualStyleBackColor = false;
            btnDownloadExcel.Click += btnDownloadExcel_Click;

            btnSkipAndContinue.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSkipAndContinue.BackColor = Color.White;
            btnSkipAndContinue.Cursor = Cursors.Hand;
            btnSkipAndContinue.FlatAppearance.BorderColor = Color.FromArgb(33, 150, 243);
            btnSkipAndContinue.FlatStyle = FlatStyle.Flat;
            btnSkipAndContinue.Font = new Font("Segoe UI", 10.2f);
            btnSkipAndContinue.ForeColor = Color.FromArgb(33, 150, 243);
            btnSkipAndContinue.Location = new Point(650, 552);
            btnSkipAndContinue.Name = "btnSkipAndContinue";
            btnSkipAndContinue.Size = new Size(230, 36);
            btnSkipAndContinue.TabIndex = 7;
            btnSkipAndContinue.Text = "Skip and continue";
            btnSkipAndContinue.UseVisualStyleBackColor = false;
            btnSkipAndContinue.Click += btnSkipAndContinue_Click;

            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.BackColor = Color.FromArgb(158, 158, 158);
            btnCancel.Cursor = Cursors.Hand;
            btnCancel.FlatAppearance.BorderSize = 0;
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.Font = new Font("Segoe UI", 10.2f);
            btnCancel.ForeColor = Color.White;
            btnCancel.Location = new Point(520, 552);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(120, 36);
            btnCancel.TabIndex = 6;
            btnCancel.Text = "Go back";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += btnCancel_Click;

            btnCheckAgain.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCheckAgain.Location = new Point(890, 552);
            btnCheckAgain.Name = "btnCheckAgain";
            btnCheckAgain.Size = new Size(150, 36);
            btnCheckAgain.TabIndex = 8;
            btnCheckAgain.Text = "Check again";
            btnCheckAgain.Click += btnCheckAgain_Click;

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(240, 248, 255);
            ClientSize = new Size(1060, 604);
            Controls.Add(lblTitle);
            Controls.Add(lblHint);
            Controls.Add(dgvProblems);
            Controls.Add(lblSummary);
            Controls.Add(btnOpenInExcel);
            Controls.Add(btnDownloadExcel);
            Controls.Add(btnCancel);
            Controls.Add(btnSkipAndContinue);
            Controls.Add(btnCheckAgain);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(900, 300);
            Name = "frmRowProblems";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Rows to fix in Excel";
            Load += frmRowProblems_Load;
            ((ISupportInitialize)dgvProblems).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
