/*
 * Lets the user edit one bank-statement DataRow in a modal dialog. BankRowEdit.From reads the
 * row's cells into a plain object, and the constructor loads that object into the controls. Save
 * fills Result only when the amount parses as a positive number. ApplyTo then writes the values
 * back, keeps the paired Dr/Cr and amount columns consistent, and flips the voucher type when the
 * direction changes. Columns missing from the table read as empty and are skipped on write.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Small modal for editing a single bank-statement row: date, Dr/Cr, amount and narration.
    /// </summary>
    public class frmBankRowEdit : BaseForm
    {
        private System.ComponentModel.IContainer components;
        private Label lblDate;
        private DateTimePicker dtpDate;
        private Label lblDrCr;
        private ComboBox cmbDrCr;
        private Label lblAmount;
        private TextBox txtAmount;
        private Label lblNarration;
        private TextBox txtNarration;
        private PrimaryButton btnSave;
        private Button btnCancel;

        public frmBankRowEdit(BankRowEdit rowEdit)
        {
            InitializeComponent();
            dtpDate.CustomFormat = BankRowEdit.DateFormat;
            dtpDate.Value = rowEdit.Date;
            // The combo is a DropDownList, so only these two texts can be chosen. Save compares
            // the selection with CreditText to recover the direction.
            cmbDrCr.Items.AddRange(new object[] { BankRowEdit.DebitText, BankRowEdit.CreditText });
            cmbDrCr.SelectedItem = rowEdit.IsCredit ? BankRowEdit.CreditText : BankRowEdit.DebitText;
            // Invariant two-decimal text, so 1234.5 shows as 1234.50, which Save parses back with
            // the same culture.
            txtAmount.Text = rowEdit.Amount.ToString(BankRowEdit.AmountFormat, CultureInfo.InvariantCulture);
            txtNarration.Text = rowEdit.Narration;
        }

        /// <summary>The edited row, when the user saves; null on cancel.</summary>
        public BankRowEdit Result { get; private set; }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Commas are stripped first, so 1,234.50 reads as 1234.50. Unparsable text, zero and
            // negative amounts all keep the dialog open with Result left null.
            if (!decimal.TryParse(txtAmount.Text.Replace(",", string.Empty), NumberStyles.Number,
                    CultureInfo.InvariantCulture, out decimal amount) || amount <= 0)
            {
                DialogService.ShowInfo("Please enter an amount greater than zero.");
                txtAmount.Focus();
                return;
            }
            Result = new BankRowEdit
            {
                Date = dtpDate.Value.Date,
                Narration = txtNarration.Text,
                IsCredit = (string)cmbDrCr.SelectedItem == BankRowEdit.CreditText,
                Amount = amount
            };
            // Setting DialogResult closes the modal, and OK tells the caller that Result is
            // filled.
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e) => DialogResult = DialogResult.Cancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblDate = new Label();
            dtpDate = new DateTimePicker();
            lblDrCr = new Label();
            cmbDrCr = new ComboBox();
            lblAmount = new Label();
            txtAmount = new TextBox();
            lblNarration = new Label();
            txtNarration = new TextBox();
            btnSave = new PrimaryButton();
            btnCancel = new Button();
            SuspendLayout();

            lblDate.AutoSize = true;
            lblDate.Font = new Font("Segoe UI", 10.2F);
            lblDate.ForeColor = Color.FromArgb(108, 117, 125);
            lblDate.Location = new Point(20, 20);
            lblDate.Name = "lblDate";
            lblDate.Text = "Date";

            dtpDate.Font = new Font("Segoe UI", 10.8F);
            dtpDate.Format = DateTimePickerFormat.Custom;
            dtpDate.Location = new Point(20, 44);
            dtpDate.Name = "dtpDate";
            dtpDate.Size = new Size(150, 31);
            dtpDate.TabIndex = 0;

            lblDrCr.AutoSize = true;
            lblDrCr.Font = new Font("Segoe UI", 10.2F);
            lblDrCr.ForeColor = Color.FromArgb(108, 117, 125);
            lblDrCr.Location = new Point(190, 20);
            lblDrCr.Name = "lblDrCr";
            lblDrCr.Text = "Dr / Cr";

            cmbDrCr.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDrCr.Font = new Font("Segoe UI", 10.8F);
            cmbDrCr.Location = new Point(190, 44);
            cmbDrCr.Name = "cmbDrCr";
            cmbDrCr.Size = new Size(90, 32);
            cmbDrCr.TabIndex = 1;

            lblAmount.AutoSize = true;
            lblAmount.Font = new Font("Segoe UI", 10.2F);
            lblAmount.ForeColor = Color.FromArgb(108, 117, 125);
            lblAmount.Location = new Point(300, 20);
            lblAmount.Name = "lblAmount";
            lblAmount.Text = "Amount";

            txtAmount.Font = new Font("Segoe UI", 10.8F);
            txtAmount.Location = new Point(300, 44);
            txtAmount.Name = "txtAmount";
            txtAmount.Size = new Size(180, 31);
            txtAmount.TabIndex = 2;
            txtAmount.TextAlign = HorizontalAlignment.Right;

            lblNarration.AutoSize = true;
            lblNarration.Font = new Font("Segoe UI", 10.2F);
            lblNarration.ForeColor = Color.FromArgb(108, 117, 125);
            lblNarration.Location = new Point(20, 94);
            lblNarration.Name = "lblNarration";
            lblNarration.Text = "Narration";

            txtNarration.Font = new Font("Segoe UI", 10.8F);
            txtNarration.Location = new Point(20, 118);
            txtNarration.Multiline = true;
            txtNarration.Name = "txtNarration";
            txtNarration.ScrollBars = ScrollBars.Vertical;
            txtNarration.Size = new Size(460, 130);
            txtNarration.TabIndex = 3;

            btnSave.Location = new Point(340, 268);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(140, 36);
            btnSave.TabIndex = 4;
            btnSave.Text = "Save";
            btnSave.Click += btnSave_Click;

            btnCancel.BackColor = Color.FromArgb(158, 158, 158);
            btnCancel.Cursor = Cursors.Hand;
            btnCancel.FlatAppearance.BorderSize = 0;
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.Font = new Font("Segoe UI", 9F);
            btnCancel.ForeColor = Color.White;
            btnCancel.Location = new Point(20, 268);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(110, 36);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += btnCancel_Click;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(500, 324);
            Controls.Add(btnCancel);
            Controls.Add(btnSave);
            Controls.Add(txtNarration);
            Controls.Add(lblNarration);
            Controls.Add(txtAmount);
            Controls.Add(lblAmount);
            Controls.Add(cmbDrCr);
            Controls.Add(lblDrCr);
            Controls.Add(dtpDate);
            Controls.Add(lblDate);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmBankRowEdit";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Edit transaction";
            ResumeLayout(false);
            PerformLayout();
        }
    }

    /// <summary>Editable projection of a bank-statement row.</summary>
    public class BankRowEdit
    {
        public const string DateFormat = "dd-MM-yyyy";
        public const string AmountFormat = "0.00";
        public const string DebitText = "Dr.";
        public const string CreditText = "Cr.";

        public DateTime Date { get; set; }
        public string Narration { get; set; }
        public bool IsCredit { get; set; }
        public decimal Amount { get; set; }

        /// <summary>
        /// A date equal to DateTime.MinValue falls back to today. An unparsable Amount 1 leaves the
        /// amount at 0, since decimal.TryParse yields 0 on failure. The row is credit only when its
        /// Dr/Cr cell starts with Cr in any case, so empty or other text means debit.
        /// </summary>
        public static BankRowEdit From(DataRow row)
        {
            DateHelper.TryReadDate(GetCell(row, "AUTO DATE"), out DateTime date);
            decimal.TryParse(GetCell(row, "Amount 1").Replace(",", string.Empty), NumberStyles.Any,
                CultureInfo.InvariantCulture, out decimal amount);
            return new BankRowEdit
            {
                Date = date == DateTime.MinValue ? DateTime.Today : date,
                Narration = GetCell(row, "Narration"),
                IsCredit = GetCell(row, "DR# CR# ").StartsWith("Cr", StringComparison.OrdinalIgnoreCase),
                Amount = amount
            };
        }

        /// <summary>
        /// The old direction must be read before DR# CR# is overwritten, or the final comparison
        /// would never see a change. Example: a Dr. row with Payment saved as credit gets DR# CR# =
        /// Cr., DR# CR# 1 = Dr. and Voucher Select = Receipt.
        /// </summary>
        public void ApplyTo(DataRow row)
        {
            // Direction change swaps the voucher type — Payment ↔ Receipt.
            bool wasCredit = From(row).IsCredit;
            string dateText = Date.ToString(DateFormat, CultureInfo.InvariantCulture);
            string amountText = Amount.ToString(AmountFormat, CultureInfo.InvariantCulture);
            // DATE mirrors AUTO DATE.
            SetCell(row, "AUTO DATE", dateText);
            SetCell(row, "DATE", dateText);
            SetCell(row, "Narration", Narration.Trim());
            SetCell(row, "DR# CR# ", IsCredit ? CreditText : DebitText);
            // Keep the mirrored leg in sync.
            SetCell(row, "DR# CR# 1", IsCredit ? DebitText : CreditText);
            SetCell(row, "Amount 1", amountText);
            SetCell(row, "Amount 2", amountText);
            // Stored as a number, separate from the formatted amount text.
            SetCell(row, "AmountSortKey", (double)Math.Abs(Amount));
            if (wasCredit != IsCredit)
                SwapVoucherType(row);
        }

        /// <summary>
        /// Only Payment and Receipt, in any case, are flipped, and they are written back in that
        /// exact casing. Any other voucher type stays unchanged.
        /// </summary>
        private static void SwapVoucherType(DataRow row)
        {
            string voucherType = GetCell(row, "Voucher Select");
            if (voucherType.Equals("Payment", StringComparison.OrdinalIgnoreCase))
                SetCell(row, "Voucher Select", "Receipt");
            else if (voucherType.Equals("Receipt", StringComparison.OrdinalIgnoreCase))
                SetCell(row, "Voucher Select", "Payment");
        }

        /// <summary>
        /// A missing column or a null or DBNull cell all come back as an empty string, so callers
        /// never get null.
        /// </summary>
        private static string GetCell(DataRow row, string column) =>
            row.Table.Columns.Contains(column) ? row[column]?.ToString() ?? string.Empty : string.Empty;

        /// <summary>
        /// Does nothing when the column is absent, so ApplyTo works on tables that have only some
        /// of these columns.
        /// </summary>
        private static void SetCell(DataRow row, string column, object value)
        {
            if (row.Table.Columns.Contains(column))
                row[column] = value;
        }
    }
}
