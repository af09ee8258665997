/*
 * Modal popup that runs one caller-supplied function on a BackgroundWorker and mirrors its
 * progress. The function receives ReportProgress as its callback; each call is forwarded to the
 * worker, whose ProgressChanged handler runs on the UI thread to switch the bar between marquee
 * (negative percentage) and continuous mode, update the percentage and swap known status texts for
 * provider replacements. A one-second timer updates the elapsed label and eases the bar toward the
 * last reported percentage, while an optional 2.5-second timer rotates secondary lines until
 * determinate progress arrives. On completion both timers are disposed, the dialog result comes
 * from the function's return value or is Cancel on an exception, and the form closes.
 */
using System;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    ///     Real-time export progress popup with progress bar
    /// </summary>
    public class frmExportProgress : BaseForm
    {
        #region "Private Declarations"
        /// <summary>
        /// Headline restored to lblMessage when the first non-negative percentage arrives;
        /// InitializeMessage supplies a default when none was given.
        /// </summary>
        private string initialMessage;
        private Func<bool> _exportAction;
        /// <summary>
        /// Written on the worker thread in worker_DoWork and read by callers only after ShowDialog
        /// returns, once the worker has completed.
        /// </summary>
        private bool _exportResult;
        private ProgressMessageProvider _messageProvider;
        /// <summary>
        /// Created only when a message provider is supplied; disposed and nulled on the first
        /// non-negative percentage or when the worker completes, whichever comes first.
        /// </summary>
        private Timer _subMessageTimer;
        private Timer _timerElapsed;
        private DateTime _startTime;
        /// <summary>
        /// Latest reported percentage, capped at 100; the fill animation moves the bar toward it
        /// one step per timer tick.
        /// </summary>
        private int _lastWorkerPercent;
        private int _animCurrent;
        private int _recordCount;
        private bool _showElapsedTime;
        private System.ComponentModel.IContainer components;
        #endregion

        #region "Public Declarations"
        /// <summary>
        ///     Close on escape is disabled during export
        /// </summary>
        protected override bool CloseOnEscape
        {
            get
            {
                return false; // Prevent closing during export
            }
        }

        /// <summary>
        ///     Gets the export result to determine success/failure
        /// </summary>
        public bool ExportResult
        {
            get { return _exportResult; }
        }

        /// <summary>
        ///     Whether to show elapsed time on the progress dialog.
        /// </summary>
        public bool ShowElapsedTime
        {
            get { return _showElapsedTime; }
            // Read once in the Load handler, so changing it after the form has loaded does not
            // change the label's visibility.
            set { _showElapsedTime = value; }
        }

        /// <summary>
        ///     Updates the record-count badge shown in the card header (e.g. "2,036 records").
        ///     Safe to call from any thread.
        /// </summary>
        public void SetRecordCount(int recordCount)
        {
            _recordCount = recordCount;
            // The count is stored before the update is routed through SafeInvoke so the badge
            // reads the new value; ExportPipelineRunner wires RecordCountCallback to this method.
            this.SafeInvoke(UpdateRecordCountBadge);
        }

        /// <summary>
        ///     Constructor for export with progress
        /// </summary>
        public frmExportProgress()
        {
            //// This call is required by the designer
            InitializeComponent();

            //// Show elapsed time by default
            _showElapsedTime = true;
        }

        /// <summary>
        ///     Constructor for export with progress
        /// </summary>
        public frmExportProgress(Func<Action<int, string>, bool> exportActionWithProgress)
            : this()
        {
            // Wraps the caller's function so it receives this form's ReportProgress as its
            // progress callback; nothing runs until worker_DoWork invokes it on the background
            // thread.
            _exportAction = () => exportActionWithProgress(this.ReportProgress);
        }

        /// <summary>
        ///     Constructor for export with progress and varied progress messages
        /// </summary>
        public frmExportProgress(Func<Action<int, string>, bool> exportActionWithProgress, ProgressMessageProvider messageProvider)
            : this(exportActionWithProgress)
        {
            // A provider turns on the marquee pre-export phase in the Load handler; each Run
            // method of ExportPipelineRunner uses this constructor.
            _messageProvider = messageProvider;
        }

        /// <summary>
        ///     Constructor for general progress operations
        /// </summary>
        public frmExportProgress(Func<Action<int, string>, bool> actionWithProgress, string headline)
            : this(actionWithProgress)
        {
            // Chains through the single-action constructor, so this form shows the headline but
            // has no message provider and therefore no marquee phase or rotating sub-messages.
            initialMessage = headline;
        }
        #endregion

        #region "Private Events"
        /// <summary>
        ///     Loads the export progress form and starts the export operation
        /// </summary>
        private void frmExportProgress_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = Properties.Resources.icon;

                // Captured before the timers start so the first elapsed tick measures from the
                // moment the form loaded.
                _startTime = DateTime.Now;
                DialogService.CenterOnActiveScreen(this);
                InitializeMessage();
                UpdateRecordCountBadge();
                lblElapsed.Visible = ShowElapsedTime;

                //// Start multi-stage pre-export progress simulation if message provider available
                if (_messageProvider != null)
                {
                    // Overrides the headline during the pre-export phase; worker_ProgressChanged
                    // puts the real headline back once a non-negative percentage arrives.
                    lblMessage.Text = "Preparing your data...";
                    lblSubStatus.Text = _messageProvider.GetSubMessage();
                    lblPercent.Text = "";

                    //// Switch to marquee mode for pre-export phases (data doesn't exist yet)
                    progressBar.Style = ProgressBarStyle.Marquee;
                    progressBar.MarqueeAnimationSpeed = 30;

                    _subMessageTimer = new Timer();
                    _subMessageTimer.Interval = 2500;
                    _subMessageTimer.Tick += new EventHandler(_subMessageTimer_Tick);
                    _subMessageTimer.Start();
                }

                //// 1-second timer keeps the elapsed display ticking and advances the fill animation
                _timerElapsed = new Timer();
                _timerElapsed.Interval = 1000;
                _timerElapsed.Tick += new EventHandler(_timerElapsed_Tick);
                _timerElapsed.Start();

                //// Always start background execution (with or without message provider)
                worker.WorkerReportsProgress = true;
                // Both flags and all three handlers must be set before RunWorkerAsync;
                // BackgroundWorker.ReportProgress throws InvalidOperationException when
                // WorkerReportsProgress is false, and ReportProgress below would swallow that
                // exception.
                worker.WorkerSupportsCancellation = false;

                worker.DoWork += new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
                worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(
                    worker_ProgressChanged);
                worker.RunWorkerCompleted +=
                    new System.ComponentModel.RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

                // Returns at once; the export runs on a thread-pool thread while ShowDialog keeps
                // the message loop running for the timers and progress events.
                worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
                // A failure during setup ends the dialog as cancelled, so callers that check for
                // DialogResult.OK treat it as a failed export.
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        /// <summary>
        ///     Sets the headline and the connected company caption
        /// </summary>
        private void InitializeMessage()
        {
            // With no headline, the default is only stored and lblMessage keeps its current text
            // until determinate progress arrives; the company caption is replaced only when a
            // company name is available.
            if (string.IsNullOrEmpty(initialMessage))
            {
                initialMessage = "Exporting Data to Tally...";
                string companyName = AppInfo.CurrentSelection?.CompanyNameFormatted;
                if (!string.IsNullOrEmpty(companyName))
                {
                    lblCompany.Text = "Connected to — " + companyName;
                }
                return;
            }

            // Headline case: the company caption is blanked and the headline shown at once.
            lblCompany.Text = string.Empty;
            lblMessage.Text = initialMessage;
        }

        /// <summary>
        ///     DoWork event handler executes the export operation on background thread
        /// </summary>
        private void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                if (_exportAction != null)
                {
                    // A null action leaves _exportResult false, so the dialog closes as Cancel.
                    _exportResult = _exportAction();
                }
            }
            catch (Exception ex)
            {
                // The exception becomes the worker's result instead of being rethrown, so
                // worker_RunWorkerCompleted can report it on the UI thread and still close the
                // dialog.
                e.Result = ex;
            }
        }

        /// <summary>
        ///     ProgressChanged event handler updates the UI with progress information
        /// </summary>
        private void worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            //// Handle marquee mode (ProgressPercentage < 0 = indeterminate)
            if (e.ProgressPercentage < 0)
            {
                //// Switch to marquee mode if not already
                if (progressBar.Style != ProgressBarStyle.Marquee)
                {
                    // Negative percentages mean indeterminate work; the switch happens only once
                    // per marquee period and _lastWorkerPercent is left as it was.
                    progressBar.Style = ProgressBarStyle.Marquee;
                    progressBar.MarqueeAnimationSpeed = 30;
                    lblPercent.Text = "";
                }
            }
            else
            {
                //// Determinate mode — switch back if we were in marquee
                if (progressBar.Style != ProgressBarStyle.Continuous)
                {
                    // Runs on the first non-negative report, or the first after a marquee period:
                    // the bar restarts from zero and the timer animation climbs back toward the
                    // reported value, and the pre-export sub-messages stop for good.
                    progressBar.Style = ProgressBarStyle.Continuous;
                    progressBar.Value = 0;
                    lblMessage.Text = initialMessage; // restore real message once worker starts
                    if (_subMessageTimer != null) { _subMessageTimer.Stop(); _subMessageTimer.Dispose(); _subMessageTimer = null; }
                    lblSubStatus.Text = "";
                }

                //// Update percentage label
                _lastWorkerPercent = System.Math.Min(e.ProgressPercentage, 100);
                // Example: a report of 150 shows 100%. A report of 40 with the bar at 0 shows 40%
                // now, but the next timer tick moves the bar to 4 and rewrites the label as 4%.
                lblPercent.Text = _lastWorkerPercent.ToString() + "%";

                //// Ensure progress bar reaches 100% on completion
                if (_lastWorkerPercent >= 100)
                {
                    // Only a report of 100 or more sets the bar directly, so completion does not
                    // wait for the stepwise animation.
                    progressBar.Value = 100;
                }
            }

            //// Update status message
            if (e.UserState != null)
            {
                // Non-string user states are ignored; a message without a provider mapping, or any
                // message when there is no provider, is shown verbatim.
                string message = e.UserState as string;
                if (message != null)
                {
                    //// If message provider available, get varied export message
                    if (_messageProvider != null)
                    {
                        string exportMsg = _messageProvider.GetExportMessage(message);
                        if (exportMsg != null)
                            message = exportMsg;
                    }
                    lblStatus.Text = message;
                }
            }
        }

        /// <summary>
        ///     RunWorkerCompleted handles completion on UI thread
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            //// Stop the pre-export sub-message timer
            if (_subMessageTimer != null) { _subMessageTimer.Stop(); _subMessageTimer.Dispose(); _subMessageTimer = null; }

            //// Stop the elapsed-time timer
            if (_timerElapsed != null) { _timerElapsed.Stop(); _timerElapsed.Dispose(); _timerElapsed = null; }

            // worker_DoWork stores caught exceptions in the result, so an Exception here means the
            // function threw; otherwise its return value decides OK or Cancel.
            if (e.Result is Exception)
            {
                //// Handle exception on UI thread using safe error handling
                Exception ex = e.Result as Exception;
                ErrorHandler.HandleError(ex, "", ErrorType.None);

                DialogResult = DialogResult.Cancel;
            }
            else
            {
                //// Set dialog result based on export result
                DialogResult = _exportResult ? DialogResult.OK : DialogResult.Cancel;
            }

            Close();
        }

        private void UpdateRecordCountBadge()
        {
            // Example: 1 shows "1 record", 2036 shows "2,036 records" with grouping from the
            // current culture, and 0 or a negative count clears the badge.
            if (_recordCount <= 0)
            {
                lblRecordCount.Text = string.Empty;
                return;
            }

            lblRecordCount.Text = _recordCount == 1
                ? "1 record"
                : string.Format("{0:N0} records", _recordCount);
        }

        /// <summary>
        ///     Advances the progress bar towards the last reported percentage between worker ticks.
        ///     Called from the 1-second elapsed timer so the bar moves gradually to the reported value.
        /// </summary>
        private void StartFillAnim()
        {
            if (progressBar.Style != ProgressBarStyle.Continuous)
                return; // in marquee mode — ProgressChanged will reset when percentage arrives

            // Example: bar at 20 and last report 80 gives gap 60 and step 6, so the bar reads 26;
            // any gap under 20 moves one point per tick, and Min stops the bar at the target.
            if (progressBar.Value < _lastWorkerPercent)
            {
                int gap = _lastWorkerPercent - progressBar.Value;
                int step = System.Math.Max(1, gap / 10);
                progressBar.Value = System.Math.Min(progressBar.Value + step, _lastWorkerPercent);
                lblPercent.Text = progressBar.Value.ToString() + "%";
            }
        }

        private void ReportProgress(int percentage, string message)
        {
            try
            {
                // Calls after the worker has finished are dropped; any exception from reporting is
                // swallowed so progress updates cannot abort the export function.
                if (worker.IsBusy)
                {
                    worker.ReportProgress(percentage, message);
                }
            }
            catch
            {
                //// Silent handling - don't interrupt export process for progress issues
            }
        }
        #endregion

        #region "Private Controls Events"
        /// <summary>
        ///     Disposes the controls and resources when the form is closed
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region "Designer Code"
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            panelCard = new System.Windows.Forms.Panel();
            lblCompany = new System.Windows.Forms.Label();
            lblRecordCount = new System.Windows.Forms.Label();
            lblMessage = new System.Windows.Forms.Label();
            progressBar = new System.Windows.Forms.ProgressBar();
            lblPercent = new System.Windows.Forms.Label();
            lblStatus = new System.Windows.Forms.Label();
            lblSubStatus = new System.Windows.Forms.Label();
            lblElapsed = new System.Windows.Forms.Label();
            worker = new System.ComponentModel.BackgroundWorker();
            panelCard.SuspendLayout();
            SuspendLayout();
            //
            //panelCard
            //
            panelCard.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            panelCard.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelCard.Controls.Add(lblCompany);
            panelCard.Controls.Add(lblRecordCount);
            panelCard.Controls.Add(lblMessage);
            panelCard.Controls.Add(progressBar);
            panelCard.Controls.Add(lblPercent);
            panelCard.Controls.Add(lblStatus);
            panelCard.Controls.Add(lblSubStatus);
            panelCard.Controls.Add(lblElapsed);
            panelCard.Dock = System.Windows.Forms.DockStyle.Fill;
            panelCard.Margin = new System.Windows.Forms.Padding(2);
            panelCard.Name = "panelCard";
            panelCard.Padding = new System.Windows.Forms.Padding(15);
            panelCard.TabIndex = 0;
            //
            //lblCompany
            //
            lblCompany.AutoEllipsis = true;
            lblCompany.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblCompany.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            lblCompany.Location = new System.Drawing.Point(15, 14);
            lblCompany.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblCompany.Name = "lblCompany";
            lblCompany.Size = new System.Drawing.Size(260, 17);
            lblCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblCompany.TabIndex = 0;
            lblCompany.Text = "Company Name";
            //
            //lblRecordCount  (right-aligned in the header)
            //
            lblRecordCount.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblRecordCount.ForeColor = System.Drawing.Color.FromArgb(33, 150, 243);
            lblRecordCount.Location = new System.Drawing.Point(283, 14);
            lblRecordCount.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblRecordCount.Name = "lblRecordCount";
            lblRecordCount.Size = new System.Drawing.Size(130, 17);
            lblRecordCount.TabIndex = 7;
            lblRecordCount.Text = "";
            lblRecordCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            //lblMessage
            //
            lblMessage.AutoSize = true;
            lblMessage.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblMessage.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            lblMessage.Location = new System.Drawing.Point(14, 42);
            lblMessage.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new System.Drawing.Size(207, 25);
            lblMessage.TabIndex = 1;
            lblMessage.Text = "Preparing your data...";
            //
            //progressBar
            //
            progressBar.Location = new System.Drawing.Point(16, 73);
            progressBar.Margin = new System.Windows.Forms.Padding(2);
            progressBar.Name = "progressBar";
            progressBar.Size = new System.Drawing.Size(397, 31);
            progressBar.TabIndex = 2;
            //
            //lblPercent  (blue bold %, right-aligned)
            //
            lblPercent.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblPercent.ForeColor = System.Drawing.Color.FromArgb(33, 150, 243);
            lblPercent.Location = new System.Drawing.Point(326, 74);
            lblPercent.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblPercent.Name = "lblPercent";
            lblPercent.Size = new System.Drawing.Size(38, 20);
            lblPercent.TabIndex = 3;
            lblPercent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            //lblStatus
            //
            lblStatus.AutoSize = true;
            lblStatus.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblStatus.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            lblStatus.Location = new System.Drawing.Point(14, 106);
            lblStatus.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new System.Drawing.Size(85, 19);
            lblStatus.TabIndex = 4;
            lblStatus.Text = "Please wait...";
            //
            //lblSubStatus
            //
            lblSubStatus.AutoSize = true;
            lblSubStatus.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblSubStatus.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            lblSubStatus.Location = new System.Drawing.Point(16, 129);
            lblSubStatus.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblSubStatus.Name = "lblSubStatus";
            lblSubStatus.Size = new System.Drawing.Size(159, 15);
            lblSubStatus.TabIndex = 5;
            lblSubStatus.Text = "Working behind the scenes...";
            //
            //lblElapsed  (right-aligned)
            //
            lblElapsed.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblElapsed.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            lblElapsed.Location = new System.Drawing.Point(278, 128);
            lblElapsed.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblElapsed.Name = "lblElapsed";
            lblElapsed.Size = new System.Drawing.Size(86, 16);
            lblElapsed.TabIndex = 6;
            lblElapsed.Text = "Elapsed";
            lblElapsed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            //frmExportProgress
            //
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            ClientSize = new System.Drawing.Size(500, 260);
            Padding = new System.Windows.Forms.Padding(23, 27, 23, 27);
            ControlBox = false;
            Controls.Add(panelCard);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Margin = new System.Windows.Forms.Padding(2);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmExportProgress";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Excel To Tally";
            Load += new System.EventHandler(frmExportProgress_Load);
            panelCard.ResumeLayout(false);
            panelCard.PerformLayout();
            ResumeLayout(false);
        }

        private void _subMessageTimer_Tick(Object sender, EventArgs e)
        {
            // Fires every 2.5 seconds on the UI thread while the pre-export phase lasts; a tick
            // may repeat the previous line.
            if (_messageProvider != null)
                lblSubStatus.Text = _messageProvider.GetSubMessage();
        }

        private void _timerElapsed_Tick(Object sender, EventArgs e)
        {
            TimeSpan elapsed = DateTime.Now - _startTime;
            // Example: 75 seconds gives "01:15 elapsed" and 42 seconds gives "00:42 elapsed"; only
            // the minutes and seconds components of the span are used.
            lblElapsed.Text = elapsed.Minutes > 0
                ? string.Format("{0:D2}:{1:D2} elapsed", elapsed.Minutes, elapsed.Seconds)
                : string.Format("00:{0:D2} elapsed", elapsed.Seconds);
            // Reuses the one-second tick to advance the fill animation, so the bar moves at most
            // one step per second.
            StartFillAnim();
        }

        private System.Windows.Forms.Panel panelCard;
        private System.Windows.Forms.Label lblCompany;
        private System.Windows.Forms.Label lblRecordCount;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblPercent;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblSubStatus;
        private System.Windows.Forms.Label lblElapsed;
        /// <summary>
        /// Configured and started, together with its event handlers, in the Load handler rather
        /// than here.
        /// </summary>
        private System.ComponentModel.BackgroundWorker worker;
        #endregion
    }
}
