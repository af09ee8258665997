/*
 * Reads vouchers from Tally for a VoucherPullRequest and fills a grid as the rows arrive. On
 * Shown, the Tally request runs on a worker thread, and the reply XML is then read in batches,
 * each handed to the UI thread to be merged into one DataTable. Closing the form cancels the
 * reading, and the resulting cancellation exception is ignored.
 */
using System;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Pulls the vouchers a VoucherPullRequest asks for from Tally and shows them as they are read,
    /// batch by batch; closing the window stops the reading.
    /// </summary>
    public class frmTallyVouchers : BaseForm
    {
        /// <summary>
        /// Passed to TallyVoucherReader as its batch size.
        /// </summary>
        private const int BatchSize = 500;

        private readonly VoucherPullRequest _request;
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private DataTable _vouchers;

        private System.ComponentModel.IContainer components = null;
        private Label lblStatus;
        private Grid dgvVouchers;
        private PrimaryButton btnClose;

        public frmTallyVouchers(VoucherPullRequest request)
        {
            _request = request;
            InitializeComponent();
        }

        private async void frmTallyVouchers_Shown(object sender, EventArgs e)
        {
            Icon = Properties.Resources.icon;
            Text = "Vouchers of " + _request.Name + " (" + _request.FromDate.ToString("dd-MMM-yyyy") + " to " + _request.ToDate.ToString("dd-MMM-yyyy") + ")";
            lblStatus.Text = "Pulling vouchers from Tally...";
            try
            {
                // Runs off the UI thread so the window stays responsive while Tally answers.
                VoucherPullResult pulled = await Task.Run(() => new PullTallyDataManager().GetVouchers(_request));
                // A ledger pull shows each voucher's other side as its party.
                var reader = new TallyVoucherReader(_request.IsLedgerPull ? _request.Name : null, BatchSize);
                // Invoke runs ShowBatch on the UI thread and waits for it to finish, so batches
                // are added one at a time and in order.
                await Task.Run(() => reader.ReadInBatches(pulled.ResponseXml, batch => Invoke((Action)(() => ShowBatch(batch))), _cancel.Token));
                // Shows 0 when the reply produced no batch at all.
                lblStatus.Text = StringHelper.Pluralize(_vouchers?.Rows.Count ?? 0, "voucher") + " read from Tally.";
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                // The window may already be closed and disposed by the time the error arrives; its
                // controls are then left alone.
                if (IsDisposed) return;
                lblStatus.Text = "The vouchers could not be read.";
                ErrorHandler.HandleError(ex);
            }
        }

        private void ShowBatch(DataTable batch)
        {
            if (_vouchers == null)
            {
                // Clone copies only the columns of the first batch, which gives the grid a single
                // table to bind to; Merge then adds the rows of each batch.
                _vouchers = batch.Clone();
                dgvVouchers.DataSource = _vouchers;
            }
            _vouchers.Merge(batch);
            lblStatus.Text = StringHelper.Pluralize(_vouchers.Rows.Count, "voucher") + " read so far...";
        }

        private void frmTallyVouchers_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops ReadInBatches through the token.
            _cancel.Cancel();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                // The token source is owned by this form, so it is disposed here.
                _cancel.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblStatus = new Label();
            dgvVouchers = new Grid();
            btnClose = new PrimaryButton();
            ((System.ComponentModel.ISupportInitialize)dgvVouchers).BeginInit();
            SuspendLayout();

            lblStatus.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblStatus.Font = new Font("Segoe UI", 10.2f);
            lblStatus.ForeColor = Color.FromArgb(108, 117, 125);
            lblStatus.Location = new Point(20, 14);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new Size(940, 28);

            dgvVouchers.AllowUserToAddRows = false;
            dgvVouchers.AllowUserToDeleteRows = false;
            dgvVouchers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvVouchers.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            dgvVouchers.BackgroundColor = Color.White;
            dgvVouchers.Location = new Point(20, 48);
            dgvVouchers.Name = "dgvVouchers";
            dgvVouchers.ReadOnly = true;
            dgvVouchers.Size = new Size(940, 440);
            dgvVouchers.TabIndex = 0;

            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(850, 500);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(110, 36);
            btnClose.TabIndex = 1;
            btnClose.Text = "Close";

            CancelButton = btnClose;
            AutoScaleDimensions = new SizeF(8F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(240, 248, 255);
            ClientSize = new Size(980, 550);
            Controls.Add(lblStatus);
            Controls.Add(dgvVouchers);
            Controls.Add(btnClose);
            Font = new Font("Segoe UI", 9F);
            MinimizeBox = false;
            Name = "frmTallyVouchers";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Tally Vouchers";
            Shown += frmTallyVouchers_Shown;
            FormClosing += frmTallyVouchers_FormClosing;
            ((System.ComponentModel.ISupportInitialize)dgvVouchers).EndInit();
            ResumeLayout(false);
        }
    }
}
