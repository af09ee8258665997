/*
 * Collects a plain-language request (voucher type, Dr and Cr ledgers, period, how often, amount
 * range and extra options), turns it into many journal-style rows, and lets the user edit them in
 * a grid before sending them on. Every input change runs UpdateGuide, which reads the boxes
 * through TryReadRequest, asks AutoEntryGenerator.FindProblem for a count or a problem, and
 * enables Create Entries only when the request is ready. Create Entries copies the generated rows
 * into the single shared entriesData table that the grid is bound to. The add, delete and
 * start-over buttons and grid edits all work on that same table. Continue checks every row with
 * AutoEntryCheck and hands a Tally-ready copy to ExportPipelineRunner. The flags loaded and
 * updatingPeriod stop event handlers from reacting while the screen or the dates are being filled
 * in by code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ExcelToTally.Properties;

namespace ExcelToTally
{
    /// <summary>
    /// Lets people turn one question - "how much did we spend on X every
    /// month/week/quarter?" - into the many small entries Tally needs, without
    /// typing each line by hand.
    ///
    /// The flow is deliberately the same as every other screen in the app:
    ///
    /// 1. Ask, in plain English, with safe defaults already filled in.
    /// 2. Build entries that are easy to read back.
    /// 3. Let the accountant check and correct every row in the familiar grid.
    /// 4. Send them through the normal review, save and send pipeline.
    /// </summary>
    public class frmAutoEntries : BaseForm
    {
        /// <summary>
        /// Must spell the DayOfWeek names exactly, because TryReadRequest turns the chosen text
        /// back into a DayOfWeek with Enum.Parse.
        /// </summary>
        private static readonly string[] WeekdayNames = { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" };
        /// <summary>
        /// Grey used for the guide when only a ledger is still missing, so the opening prompt is
        /// not shown as an error.
        /// </summary>
        private static readonly Color HintColour = Color.FromArgb(108, 117, 125);
        /// <summary>
        /// Red shared by the guide line and the summary line whenever something must be corrected.
        /// </summary>
        private static readonly Color ErrorColour = Color.FromArgb(220, 53, 69);
        private static readonly Color ReadyColour = Color.FromArgb(40, 167, 69);
        private static readonly Color WarningColour = Color.FromArgb(214, 106, 0);
        /// <summary>
        /// Background for grid rows where AutoEntryCheck.ProblemInRow reports a problem; set in
        /// dgvEntries_CellFormatting.
        /// </summary>
        private static readonly Color ProblemRowColour = Color.FromArgb(255, 235, 238);

        /// <summary>
        /// The one table behind the grid: generated rows are imported into it, manual rows are
        /// added to it, and Continue reads from it. The instance is never replaced, so the grid
        /// binding and the row events hooked in Load stay valid.
        /// </summary>
        private readonly DataTable entriesData = AutoEntryGenerator.CreateEmptyTable();
        /// <summary>
        /// Shows the chosen voucher type's meaning when hovering over the voucher box; updated by
        /// ShowVoucherWording.
        /// </summary>
        private readonly ToolTip labelHelp = new ToolTip();

        /// <summary>
        /// May be filled in while ledgers are still being loaded in the background. The Dr and Cr
        /// boxes get it once loading has finished; the grid reads it at the moment someone types.
        /// </summary>
        private List<string> ledgerNames = new List<string>();

        /// <summary>
        /// False while the screen is still being set up, so that filling in a default value
        /// does not immediately re-run validation and overwrite the initial message.
        /// </summary>
        private bool loaded;

        /// <summary>
        /// True while the from/to dates are being moved programmatically, so the handler that
        /// turns the Financial year box to "Custom dates" does not fire.
        /// </summary>
        private bool updatingPeriod;

        /// <summary>
        /// Designer-created controls; InitializeComponent builds them and wires their events to the
        /// handlers below.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Panel pnlHeader;
        private Label lblMainHeading;
        private Label lblSubHeading;
        private Panel pnlInputs;
        private Label lblVoucherType;
        private ComboBox cmbVoucherType;
        private Label lblDebitLedger;
        private SearchableComboBox cmbDebitLedger;
        private Label lblCreditLedger;
        private SearchableComboBox cmbCreditLedger;
        private Label lblNarration;
        private TextBox txtNarration;
        private Label lblPeriod;
        private ComboBox cmbFinancialYear;
        private DateTimePicker dtpFromDate;
        private Label lblDateTo;
        private DateTimePicker dtpToDate;
        private Label lblRepeat;
        private ComboBox cmbRepeat;
        private Label lblRepeatPrefix;
        private ComboBox cmbWeekday;
        private NumericUpDown nudMonthDay;
        private NumericUpDown nudEveryFewDays;
        private Label lblRepeatSuffix;
        private Label lblAmount;
        private TextBox txtAmountFrom;
        private Label lblAmountTo;
        private TextBox txtAmountTo;
        private PrimaryButton btnCreate;
        private LinkLabel lnkMoreOptions;
        private Panel pnlMore;
        private Panel pnlSkipDays;
        private Label lblSkipDays;
        private CheckBox chkMonday;
        private CheckBox chkTuesday;
        private CheckBox chkWednesday;
        private CheckBox chkThursday;
        private CheckBox chkFriday;
        private CheckBox chkSaturday;
        private CheckBox chkSunday;
        private Label lblRounding;
        private ComboBox cmbRounding;
        private CheckBox chkFixedTotal;
        private TextBox txtTargetTotal;
        private Label lblGuide;
        private Panel pnlEntriesBar;
        private Label lblEntriesTitle;
        private Button btnAddRow;
        private Button btnDeleteRows;
        private Button btnStartOver;
        private Grid dgvEntries;
        private DataGridViewTextBoxColumn colDate;
        private DataGridViewTextBoxColumn colVoucher;
        private DataGridViewTextBoxColumn colDebit;
        private DataGridViewTextBoxColumn colCredit;
        private DataGridViewTextBoxColumn colAmount;
        private DataGridViewTextBoxColumn colNarration;
        private Panel pnlEmpty;
        private Label lblEmpty;
        private Panel pnlBottom;
        private Button btnClose;
        private Label lblSummary;
        private Label lblExportLocked;
        private PrimaryButton btnContinue;

        #region Construction

        public frmAutoEntries()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters. Defaults are filled while loaded is still false, so the selection events
        /// they raise do not validate yet. The table is bound and its events are hooked before
        /// loaded is set. The guide is shown once straight away, then again after the ledgers
        /// arrive, so the unknown-ledger warning can appear. Being async void, any exception has to
        /// be caught here.
        /// </summary>
        private async void frmAutoEntries_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = Resources.icon;
                FitToScreen();
                ShowExportLock();
                FillDefaults();
                dgvEntries.DataSource = entriesData;
                entriesData.RowChanged += entriesData_RowChanged;
                entriesData.RowDeleted += entriesData_RowDeleted;
                loaded = true;
                UpdateEntriesState();
                UpdateGuide();
                // The form stays usable while ledgers load; LoadLedgersAsync catches its own
                // failures, so this await does not throw for a failed load.
                await LoadLedgersAsync();
                UpdateGuide();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Shrinks the form to the screen's working area and centres it vertically, leaving Left
        /// unchanged. For example, with a working area 700 high starting at 0 and a form 640 high,
        /// Top becomes 30. If the form is taller it is cut to 700 and Top becomes 0.
        /// </summary>
        private void FitToScreen()
        {
            Rectangle workingArea = Screen.FromControl(this).WorkingArea;
            Height = Math.Min(Height, workingArea.Height);
            Width = Math.Min(Width, workingArea.Width);
            Top = workingArea.Top + Math.Max(0, (workingArea.Height - Height) / 2);
        }

        private void FillDefaults()
        {
            // Setting SelectedIndex raises cmbVoucherType_SelectedIndexChanged; UpdateGuide
            // returns early there because loaded is still false.
            cmbVoucherType.Items.AddRange(AutoEntryWording.Vouchers.Select(voucher => (object)voucher.VoucherType).ToArray());
            cmbVoucherType.SelectedIndex = 0;

            int startYear = CurrentFinancialYearStart();
            // Ten financial-year names built from the current start year, followed by "Custom
            // dates". Selecting index 0 runs cmbFinancialYear_SelectedIndexChanged, which sets
            // both date pickers from that name's first four characters.
            cmbFinancialYear.Items.AddRange(AutoEntryWording.FinancialYearNames(startYear, 10).Cast<object>().ToArray());
            cmbFinancialYear.Items.Add("Custom dates");
            cmbFinancialYear.SelectedIndex = 0;

            cmbRepeat.Items.AddRange(AutoEntryWording.RepeatNames);
            cmbRepeat.SelectedIndex = 0;

            cmbWeekday.Items.AddRange(WeekdayNames);
            cmbWeekday.SelectedIndex = 0;

            cmbRounding.Items.AddRange(AutoEntryWording.RoundingNames);
            cmbRounding.SelectedIndex = 0;

            // Example amounts, so the guide can show a ready state as soon as both ledgers are
            // chosen.
            txtAmountFrom.Text = "1000";
            txtAmountTo.Text = "2000";

            // Called directly so the ledger labels, the tooltip and the repeat controls match the
            // defaults above.
            ShowVoucherWording();
            ShowRepeatOptions();
        }

        /// <summary>
        /// Financial years run April to March, so in January to March the year that is running
        /// began in the previous calendar year; from April on it began this year.
        /// </summary>
        private static int CurrentFinancialYearStart()
        {
            DateTime today = DateTime.Today;
            if (today.Month < 4)
                return today.Year - 1;
            return today.Year;
        }

        /// <summary>
        /// Start year Y gives 1 April of Y to the day before 1 April of Y+1, which is 31 March.
        /// updatingPeriod stays true across both assignments, so PeriodDate_ValueChanged neither
        /// reorders the dates nor switches the year box to "Custom dates".
        /// </summary>
        private void SetFinancialYear(int startYear)
        {
            updatingPeriod = true;
            dtpFromDate.Value = new DateTime(startYear, 4, 1);
            dtpToDate.Value = new DateTime(startYear + 1, 4, 1).AddDays(-1);
            updatingPeriod = false;
        }

        /// <summary>
        /// Fetches ledger names on a thread-pool thread and, after the await, updates both ledger
        /// boxes back on the UI thread. On failure the error is only logged and ledgerNames stays
        /// empty, which makes UnknownLedger skip its check.
        /// </summary>
        private async Task LoadLedgersAsync()
        {
            try
            {
                ledgerNames = await Task.Run(() =>
                {
                    List<TallyItem> ledgers = new PullTallyDataManager(600000) { doNotThrowError = true }.GetLedgers();
                    return ledgers.Select(ledger => ledger.Name).ToList();
                });

                // The user may close the form while ledgers are still loading; touching the boxes
                // after that point would fail.
                if (IsDisposed || !IsHandleCreated)
                    return;

                RefreshLedgerSource(cmbDebitLedger);
                RefreshLedgerSource(cmbCreditLedger);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Failed to load ledgers from Tally for auto entries", LogLevel.Warning);
            }
        }

        /// <summary>
        /// The text is saved before the new source is set and put back afterwards, so a ledger name
        /// the user typed during loading is kept.
        /// </summary>
        private void RefreshLedgerSource(SearchableComboBox box)
        {
            string typed = box.Text;
            box.SetSource(ledgerNames);
            box.Text = typed;
        }

        #endregion

        #region Inputs

        private void cmbVoucherType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowVoucherWording();
            UpdateGuide();
        }

        private void ShowVoucherWording()
        {
            AutoEntryVoucherWording wording = AutoEntryWording.ForVoucher(cmbVoucherType.Text);
            lblDebitLedger.Text = wording.DebitLabel;
            lblCreditLedger.Text = wording.CreditLabel;
            labelHelp.SetToolTip(cmbVoucherType, wording.Meaning);
        }

        /// <summary>
        /// "Custom dates" has no year to apply. It is also chosen by PeriodDate_ValueChanged, and
        /// returning here stops that from resetting the dates the user just picked.
        /// </summary>
        private void cmbFinancialYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            string year = cmbFinancialYear.SelectedItem as string;
            if (year == null || year == "Custom dates")
                return;

            // Relies on each financial-year name starting with the four-digit start year.
            SetFinancialYear(int.Parse(year.Substring(0, 4), CultureInfo.InvariantCulture));
            UpdateGuide();
        }

        /// <summary>
        /// Runs for both pickers. Any change the user makes keeps the range in order and marks the
        /// period as custom.
        /// </summary>
        private void PeriodDate_ValueChanged(object sender, EventArgs e)
        {
            if (updatingPeriod)
                return;

            KeepDatesInOrder(sender);
            cmbFinancialYear.SelectedItem = "Custom dates";
            UpdateGuide();
        }

        /// <summary>
        /// When From would come after To, the picker that was not edited is moved to match the one
        /// that was. For example, moving From past To sets To to the same day, so the range is
        /// never reversed. The flag stops this nested change from re-entering
        /// PeriodDate_ValueChanged.
        /// </summary>
        private void KeepDatesInOrder(object changed)
        {
            if (dtpFromDate.Value.Date <= dtpToDate.Value.Date)
                return;

            updatingPeriod = true;
            if (changed == dtpFromDate)
                dtpToDate.Value = dtpFromDate.Value;
            else
                dtpFromDate.Value = dtpToDate.Value;
            updatingPeriod = false;
        }

        private void cmbRepeat_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowRepeatOptions();
            UpdateGuide();
        }

        /// <summary>
        /// Maps the repeat index to its extra control: 1 and 2 use a weekday, 3 uses a day of the
        /// month, 4 uses a count of days. Index 0 shows none of them, and both labels are blank.
        /// </summary>
        private void ShowRepeatOptions()
        {
            int repeat = cmbRepeat.SelectedIndex;
            bool weekly = repeat == 1 || repeat == 2;
            bool monthly = repeat == 3;
            bool everyFewDays = repeat == 4;

            cmbWeekday.Visible = weekly;
            nudMonthDay.Visible = monthly;
            nudEveryFewDays.Visible = everyFewDays;
            lblRepeatPrefix.Text = weekly ? "on" : monthly ? "day" : everyFewDays ? "every" : string.Empty;
            lblRepeatSuffix.Text = monthly ? "of month" : everyFewDays ? "days" : string.Empty;
            // The skip-days ticks have no effect for weekly repeats, because TryReadRequest then
            // allows all seven days, so the panel is hidden.
            pnlSkipDays.Visible = !weekly;
        }

        private void lnkMoreOptions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only shows or hides the panel. Options set inside it still apply while it is hidden,
            // because TryReadRequest reads them either way.
            pnlMore.Visible = !pnlMore.Visible;
            lnkMoreOptions.Text = pnlMore.Visible ? "Fewer options  ▴" : "More options (skip days, rounding, fixed total)  ▾";
        }

        private void chkFixedTotal_CheckedChanged(object sender, EventArgs e)
        {
            // The typed total is only read while the box is ticked; otherwise TargetTotal stays
            // null.
            txtTargetTotal.Visible = chkFixedTotal.Checked;
            UpdateGuide();
        }

        private void Input_Changed(object sender, EventArgs e)
        {
            UpdateGuide();
        }

        /// <summary>
        /// Builds the set of days on which entries may fall from the seven ticks; with nothing
        /// ticked, the set is empty.
        /// </summary>
        private HashSet<DayOfWeek> TickedWeekdays()
        {
            HashSet<DayOfWeek> days = new HashSet<DayOfWeek>();
            AddIfTicked(days, chkMonday, DayOfWeek.Monday);
            AddIfTicked(days, chkTuesday, DayOfWeek.Tuesday);
            AddIfTicked(days, chkWednesday, DayOfWeek.Wednesday);
            AddIfTicked(days, chkThursday, DayOfWeek.Thursday);
            AddIfTicked(days, chkFriday, DayOfWeek.Friday);
            AddIfTicked(days, chkSaturday, DayOfWeek.Saturday);
            AddIfTicked(days, chkSunday, DayOfWeek.Sunday);
            return days;
        }

        private static void AddIfTicked(HashSet<DayOfWeek> days, CheckBox box, DayOfWeek day)
        {
            if (box.Checked)
                days.Add(day);
        }

        private static HashSet<DayOfWeek> AllWeekdays()
        {
            return new HashSet<DayOfWeek>(Enum.GetValues(typeof(DayOfWeek)).Cast<DayOfWeek>());
        }

        /// <summary>
        /// Parses only the amounts here; ledgers, dates and repeat settings are passed as they are,
        /// and AutoEntryGenerator.FindProblem judges whether the request makes sense. request is
        /// non-null only when true is returned.
        /// </summary>
        private bool TryReadRequest(out AutoEntryRequest request, out string problem)
        {
            request = null;
            problem = null;

            decimal minimum, maximum;
            if (!TryReadAmount(txtAmountFrom.Text, out minimum) || !TryReadAmount(txtAmountTo.Text, out maximum))
            {
                problem = "Enter the amounts as numbers, for example 1000 and 2000.";
                return false;
            }

            decimal? targetTotal = null;
            if (chkFixedTotal.Checked)
            {
                decimal total;
                if (!TryReadAmount(txtTargetTotal.Text, out total))
                {
                    problem = "Type the fixed total, or untick Fixed total in More options.";
                    return false;
                }
                targetTotal = total;
            }

            // Same index mapping as ShowRepeatOptions; the two must agree.
            int repeat = cmbRepeat.SelectedIndex;
            bool weekly = repeat == 1 || repeat == 2;

            // Repeat is clamped to 0..3, so index 4 is sent as 3 with RepeatEveryFewDays set to
            // true. Index 0 stays 0 and that flag is false. A missing rounding choice (-1) falls
            // back to the first RoundingDigits entry.
            request = new AutoEntryRequest
            {
                VoucherType = cmbVoucherType.Text,
                DebitLedger = cmbDebitLedger.Text,
                CreditLedger = cmbCreditLedger.Text,
                Narration = txtNarration.Text,
                FromDate = dtpFromDate.Value.Date,
                ToDate = dtpToDate.Value.Date,
                MinimumAmount = minimum,
                MaximumAmount = maximum,
                RoundingDigits = AutoEntryWording.RoundingDigits[Math.Max(0, cmbRounding.SelectedIndex)],
                TargetTotal = targetTotal,
                Repeat = (AutoEntryRepeat)Math.Min(Math.Max(0, repeat), 3),
                RepeatWeekday = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), cmbWeekday.Text),
                RepeatMonthDay = (int)nudMonthDay.Value,
                RepeatEveryFewDays = repeat == 4,
                EveryFewDays = (int)nudEveryFewDays.Value,
                AllowedWeekdays = weekly ? AllWeekdays() : TickedWeekdays()
            };
            return true;
        }

        /// <summary>
        /// Commas are removed first, so both "1,50,000" and "150,000" read as 150000. Invariant
        /// culture makes "." the only decimal mark, and a leading sign is accepted. Text with a
        /// currency symbol fails.
        /// </summary>
        private static bool TryReadAmount(string text, out decimal amount)
        {
            return decimal.TryParse(text.Replace(",", string.Empty), NumberStyles.Number, CultureInfo.InvariantCulture, out amount);
        }

        #endregion

        #region Guide

        /// <summary>
        /// Sets the guide line to exactly one of three states: red when the inputs can't be read or
        /// the generator rejects them, grey when a ledger is still blank, or green or orange
        /// "Ready" text. Create Entries is enabled only in the ready state. Runs after every input
        /// change, and does nothing before Load has finished.
        /// </summary>
        private void UpdateGuide()
        {
            if (!loaded)
                return;

            AutoEntryRequest request;
            string problem;
            if (!TryReadRequest(out request, out problem))
            {
                ShowGuide(problem, ErrorColour, false);
                return;
            }

            int count;
            string generatorProblem = AutoEntryGenerator.FindProblem(request, out count);
            if (generatorProblem != null)
            {
                // A blank ledger is the normal state of a new screen, so it uses the hint colour
                // rather than the error colour.
                ShowGuide(generatorProblem, LedgerMissing(request) ? HintColour : ErrorColour, false);
                return;
            }

            string warning = FindWarning(request, count);
            string text = "Ready: " + AutoEntryWording.Describe(request, count)
                + (warning == null ? string.Empty : Environment.NewLine + "⚠ " + warning);
            ShowGuide(text, warning == null ? ReadyColour : WarningColour, true);
        }

        private static bool LedgerMissing(AutoEntryRequest request)
        {
            return string.IsNullOrWhiteSpace(request.DebitLedger) || string.IsNullOrWhiteSpace(request.CreditLedger);
        }

        /// <summary>
        /// Returns at most one warning, with the count checked first. Above 500 entries, an unknown
        /// ledger is not mentioned until the count is lowered.
        /// </summary>
        private string FindWarning(AutoEntryRequest request, int count)
        {
            if (count > 500)
                return "That is a lot of entries. Please check the dates.";

            string unknown = UnknownLedger(request.DebitLedger) ?? UnknownLedger(request.CreditLedger);
            if (unknown != null)
                return "'" + unknown + "' is not in Tally yet. You can create it in the next step.";

            return null;
        }

        /// <summary>
        /// Returns the trimmed ledger name when the loaded list has no match ignoring case, or null
        /// when it matches. For example " rent " matches "Rent". With no list loaded nothing is
        /// called unknown, so a failed load never produces this warning.
        /// </summary>
        private string UnknownLedger(string ledger)
        {
            if (ledgerNames.Count == 0)
                return null;

            if (!ledgerNames.Any(name => string.Equals(name, ledger.Trim(), StringComparison.OrdinalIgnoreCase)))
                return ledger.Trim();

            return null;
        }

        private void ShowGuide(string text, Color colour, bool canCreate)
        {
            lblGuide.Text = text;
            lblGuide.ForeColor = colour;
            btnCreate.Enabled = canCreate;
        }

        #endregion

        #region Entries

        /// <summary>
        /// The inputs are read again at click time, not taken from the last guide run. EndEdit
        /// commits any cell still being typed first, so ConfirmCreate sees the grid's current rows.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            try
            {
                dgvEntries.EndEdit();

                AutoEntryRequest request;
                string problem;
                if (!TryReadRequest(out request, out problem))
                {
                    DialogService.ShowInfo(problem);
                    return;
                }

                int count;
                string generatorProblem = AutoEntryGenerator.FindProblem(request, out count);
                if (generatorProblem != null)
                {
                    DialogService.ShowInfo(generatorProblem);
                    return;
                }

                if (!ConfirmCreate(count))
                    return;

                // Each click makes a generator with a new Random, so clicking again builds a fresh
                // set rather than reusing one.
                ShowEntries(new AutoEntryGenerator(new Random()).Create(request).Entries);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// The 500 threshold matches FindWarning. A second question protects rows already in the
        /// grid, including manual edits, because ShowEntries replaces them all.
        /// </summary>
        private bool ConfirmCreate(int count)
        {
            if (count > 500 && DialogService.ShowQuestion("This will create " + count.ToString("N0", CultureInfo.InvariantCulture) + " entries. Do you want to continue?") != DialogResult.Yes)
                return false;

            if (entriesData.Rows.Count > 0 && DialogService.ShowQuestion("The entries below will be replaced, including any changes you made. Do you want to continue?") != DialogResult.Yes)
                return false;

            return true;
        }

        /// <summary>
        /// Clears the shared table and copies the generated rows into it instead of rebinding, so
        /// the grid binding and the row events stay in place. BeginLoadData and EndLoadData wrap
        /// the bulk import.
        /// </summary>
        private void ShowEntries(DataTable entries)
        {
            entriesData.Clear();
            entriesData.BeginLoadData();
            foreach (DataRow row in entries.Rows)
                entriesData.ImportRow(row);
            entriesData.EndLoadData();

            // Generated rows are unsaved work, so closing should ask first.
            ConfirmBeforeClose = true;
            UpdateEntriesState();
            dgvEntries.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        /// <summary>
        /// The warning shows only when export is not allowed; UpdateEntriesState checks the same
        /// rule before enabling Continue.
        /// </summary>
        private void ShowExportLock()
        {
            lblExportLocked.Text = "⚠ Continue to Review is off. " + ValidationManager.SmartEntriesLockedMessage();
            lblExportLocked.Visible = !ValidationManager.IsSmartEntriesExportAllowed();
        }

        /// <summary>
        /// The grid and the empty-state panel fill the same space, so exactly one is made visible.
        /// </summary>
        private void UpdateEntriesState()
        {
            bool hasEntries = entriesData.Rows.Count > 0;
            dgvEntries.Visible = hasEntries;
            pnlEmpty.Visible = !hasEntries;
            btnContinue.Enabled = hasEntries && ValidationManager.IsSmartEntriesExportAllowed();
            btnDeleteRows.Enabled = hasEntries;
            btnStartOver.Enabled = hasEntries;
            UpdateSummary();
        }

        /// <summary>
        /// Shows the count, the total and the number of rows with problems, or blank when there are
        /// no rows. It is also run for each row change or delete through the table events.
        /// </summary>
        private void UpdateSummary()
        {
            if (!loaded)
                return;

            if (entriesData.Rows.Count == 0)
            {
                lblSummary.Text = string.Empty;
                return;
            }

            // Unreadable amounts count as zero. For example, rows holding "1,000", "abc" and
            // "250.5" total ₹1,250.50.
            decimal total = entriesData.Rows.Cast<DataRow>().Sum(row => AmountOf(row));
            int toFix = entriesData.Rows.Cast<DataRow>().Count(row => AutoEntryCheck.ProblemInRow(row) != null);

            lblSummary.Text = entriesData.Rows.Count.ToString()
                + (entriesData.Rows.Count == 1 ? " entry" : " entries")
                + "   ·   Total ₹" + total.ToString("N2", CultureInfo.InvariantCulture)
                + (toFix > 0 ? "   ·   " + toFix.ToString() + " to fix (shown in red)" : string.Empty);
            lblSummary.ForeColor = toFix > 0 ? ErrorColour : Color.FromArgb(52, 58, 64);
        }

        /// <summary>
        /// The result of TryReadAmount is ignored on purpose; on failure amount is left at 0, which
        /// is what the total needs.
        /// </summary>
        private static decimal AmountOf(DataRow row)
        {
            decimal amount;
            TryReadAmount(row["Amount"].ToString(), out amount);
            return amount;
        }

        /// <summary>
        /// Adds a row pre-filled from the current inputs with an empty amount, then opens that
        /// row's Amount cell for typing. The serial number is the row count after adding, so three
        /// existing rows give "4".
        /// </summary>
        private void btnAddRow_Click(object sender, EventArgs e)
        {
            DataRow row = entriesData.NewRow();
            row["SL NO"] = (entriesData.Rows.Count + 1).ToString(CultureInfo.InvariantCulture);
            // Stored as text in the same dd-MMM-yyyy form that DateHelper.TryReadDate reads back
            // in NextRowDate and the grid.
            row["AUTO DATE"] = NextRowDate().ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);
            row["Voucher Select"] = cmbVoucherType.Text;
            row["Debit"] = cmbDebitLedger.Text.Trim();
            row["Credit"] = cmbCreditLedger.Text.Trim();
            row["Amount"] = string.Empty;
            row["Narration"] = txtNarration.Text.Trim();
            row["VOUCHER NO#"] = string.Empty;
            row["REF NO"] = string.Empty;
            entriesData.Rows.Add(row);

            ConfirmBeforeClose = true;
            UpdateEntriesState();
            dgvEntries.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            EditLastAmount();
        }

        /// <summary>
        /// A new row takes the same date as the last row, not the next day. An empty table, or a
        /// last date that can't be read, falls back to the From date.
        /// </summary>
        private DateTime NextRowDate()
        {
            if (entriesData.Rows.Count == 0)
                return dtpFromDate.Value.Date;

            DateTime lastDate;
            if (!DateHelper.TryReadDate(entriesData.Rows[entriesData.Rows.Count - 1]["AUTO DATE"].ToString(), out lastDate))
                return dtpFromDate.Value.Date;

            return lastDate;
        }

        private void EditLastAmount()
        {
            // The last data row sits one above the end when the grid shows an extra blank row for
            // adding. last is below 0 only when there is no data row.
            int last = dgvEntries.Rows.Count - (dgvEntries.AllowUserToAddRows ? 2 : 1);
            if (last < 0)
                return;

            dgvEntries.CurrentCell = dgvEntries.Rows[last].Cells[colAmount.Index];
            dgvEntries.Focus();
            dgvEntries.BeginEdit(true);
        }

        /// <summary>
        /// The DataRows are collected before anything is removed, because removing rows changes the
        /// grid's selection. EndEdit commits a pending edit so it is not applied to a row that is
        /// being removed.
        /// </summary>
        private void btnDeleteRows_Click(object sender, EventArgs e)
        {
            List<DataRow> selected = SelectedDataRows();
            if (selected.Count == 0)
            {
                DialogService.ShowInfo("Click the entries you want to delete first. Hold Ctrl to pick several.");
                return;
            }

            if (DialogService.ShowQuestion("Delete " + selected.Count.ToString() + (selected.Count == 1 ? " entry?" : " entries?")) != DialogResult.Yes)
                return;

            dgvEntries.EndEdit();
            foreach (DataRow row in selected)
                entriesData.Rows.Remove(row);
            UpdateEntriesState();
        }

        /// <summary>
        /// Grid rows without a DataRowView behind them, such as a blank new-row line, are skipped.
        /// </summary>
        private List<DataRow> SelectedDataRows()
        {
            return dgvEntries.SelectedRows.Cast<DataGridViewRow>()
                .Select(gridRow => gridRow.DataBoundItem as DataRowView)
                .Where(rowView => rowView != null)
                .Select(rowView => rowView.Row)
                .ToList();
        }

        private void btnStartOver_Click(object sender, EventArgs e)
        {
            if (DialogService.ShowQuestion("Remove all entries below and start again?") != DialogResult.Yes)
                return;

            dgvEntries.EndEdit();
            entriesData.Clear();
            // With every row gone there is nothing left to lose, so closing no longer asks.
            ConfirmBeforeClose = false;
            UpdateEntriesState();
        }

        /// <summary>
        /// Colours whole problem rows, and shows dates with a short weekday in front. Only the
        /// displayed text changes; the stored date text stays in dd-MMM-yyyy.
        /// </summary>
        private void dgvEntries_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            // Null for a grid row that is not bound to a table row, which is then left unstyled.
            DataRow row = DataRowAt(e.RowIndex);
            if (row == null)
                return;

            if (AutoEntryCheck.ProblemInRow(row) != null)
                e.CellStyle.BackColor = ProblemRowColour;

            DateTime date;
            if (e.ColumnIndex == colDate.Index && DateHelper.TryReadDate(Convert.ToString(e.Value), out date))
            {
                e.Value = date.ToString("ddd, dd-MMM-yyyy", CultureInfo.InvariantCulture);
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// The tooltip shows the same problem text that made the row red; an empty string shows no
        /// tooltip.
        /// </summary>
        private void dgvEntries_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            DataRow row = DataRowAt(e.RowIndex);
            if (row != null)
                e.ToolTipText = AutoEntryCheck.ProblemInRow(row) ?? string.Empty;
        }

        private DataRow DataRowAt(int rowIndex)
        {
            DataRowView rowView = dgvEntries.Rows[rowIndex].DataBoundItem as DataRowView;
            if (rowView != null)
                return rowView.Row;
            return null;
        }

        /// <summary>
        /// WinForms reuses one TextBox editor for many cells, so the ledger suggestions are
        /// attached only when a Dr or Cr cell starts editing. ledgerNames is read at that moment,
        /// so ledgers that finished loading after the form opened are included.
        /// </summary>
        private void dgvEntries_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            TextBox editor = e.Control as TextBox;
            DataGridViewColumn column = dgvEntries.CurrentCell == null ? null : dgvEntries.CurrentCell.OwningColumn;
            if (editor == null || column != colDebit && column != colCredit)
                return;

            SearchSuggestionPopup.AttachTo(editor, ledgerNames);
        }

        /// <summary>
        /// Any committed edit to a data row makes closing ask for confirmation.
        /// </summary>
        private void dgvEntries_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
                ConfirmBeforeClose = true;
        }

        /// <summary>
        /// Keeps the summary's total and problem count in step with every committed row change,
        /// including changes from grid edits.
        /// </summary>
        private void entriesData_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            UpdateSummary();
        }

        private void entriesData_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            UpdateSummary();
        }

        #endregion

        #region Continue and close

        /// <summary>
        /// EndEdit makes sure the check sees the text still being typed. The first problem found is
        /// shown and nothing is sent. If the pipeline returns false the form stays open with its
        /// rows. On success the form returns OK and no longer asks before closing.
        /// </summary>
        private void btnContinue_Click(object sender, EventArgs e)
        {
            try
            {
                dgvEntries.EndEdit();

                AutoEntryCheck check = AutoEntryCheck.Of(entriesData);
                if (check.HasProblem)
                {
                    ShowProblem(check);
                    return;
                }

                // The grid table itself is not sent; ReadyForTally builds the table from it that
                // goes into the DataSet.
                DataSet data = new DataSet { Tables = { AutoEntryGenerator.ReadyForTally(entriesData) } };
                if (!ExportPipelineRunner.Run(data, AccountType.Auto, new ExtraInfo()))
                    return;

                ConfirmBeforeClose = false;
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        /// <summary>
        /// After the message, selects the Date cell of check.RowIndex so the user lands on the row
        /// to correct; with no rows there is nothing to select.
        /// </summary>
        private void ShowProblem(AutoEntryCheck check)
        {
            DialogService.ShowInfo(check.Problem);
            if (entriesData.Rows.Count == 0)
                return;

            dgvEntries.ClearSelection();
            dgvEntries.CurrentCell = dgvEntries.Rows[check.RowIndex].Cells[colDate.Index];
            dgvEntries.Focus();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Frees the designer components container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Layout

        /// <summary>
        /// Docking is applied in reverse of the order controls are added to the form, so pnlHeader,
        /// added last, sits at the very top, followed by the inputs, more options, guide and
        /// entries bar, while pnlBottom and the export warning hold the bottom. dgvEntries and
        /// pnlEmpty both fill what is left, and UpdateEntriesState decides which one is visible.
        /// Events wired here fire as soon as FillDefaults sets values, which is why the loaded flag
        /// exists.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle amountCellStyle = new DataGridViewCellStyle();
            this.pnlHeader = new Panel();
            this.lblMainHeading = new Label();
            this.lblSubHeading = new Label();
            this.pnlInputs = new Panel();
            this.lblVoucherType = new Label();
            this.cmbVoucherType = new ComboBox();
            this.lblDebitLedger = new Label();
            this.cmbDebitLedger = new SearchableComboBox();
            this.lblCreditLedger = new Label();
            this.cmbCreditLedger = new SearchableComboBox();
            this.lblNarration = new Label();
            this.txtNarration = new TextBox();
            this.lblPeriod = new Label();
            this.cmbFinancialYear = new ComboBox();
            this.dtpFromDate = new DateTimePicker();
            this.lblDateTo = new Label();
            this.dtpToDate = new DateTimePicker();
            this.lblRepeat = new Label();
            this.cmbRepeat = new ComboBox();
            this.lblRepeatPrefix = new Label();
            this.cmbWeekday = new ComboBox();
            this.nudMonthDay = new NumericUpDown();
            this.nudEveryFewDays = new NumericUpDown();
            this.lblRepeatSuffix = new Label();
            this.lblAmount = new Label();
            this.txtAmountFrom = new TextBox();
            this.lblAmountTo = new Label();
            this.txtAmountTo = new TextBox();
            this.btnCreate = new PrimaryButton();
            this.lnkMoreOptions = new LinkLabel();
            this.pnlMore = new Panel();
            this.pnlSkipDays = new Panel();
            this.lblSkipDays = new Label();
            this.chkMonday = new CheckBox();
            this.chkTuesday = new CheckBox();
            this.chkWednesday = new CheckBox();
            this.chkThursday = new CheckBox();
            this.chkFriday = new CheckBox();
            this.chkSaturday = new CheckBox();
            this.chkSunday = new CheckBox();
            this.lblRounding = new Label();
            this.cmbRounding = new ComboBox();
            this.chkFixedTotal = new CheckBox();
            this.txtTargetTotal = new TextBox();
            this.lblGuide = new Label();
            this.pnlEntriesBar = new Panel();
            this.lblEntriesTitle = new Label();
            this.btnAddRow = new Button();
            this.btnDeleteRows = new Button();
            this.btnStartOver = new Button();
            this.dgvEntries = new Grid();
            this.colDate = new DataGridViewTextBoxColumn();
            this.colVoucher = new DataGridViewTextBoxColumn();
            this.colDebit = new DataGridViewTextBoxColumn();
            this.colCredit = new DataGridViewTextBoxColumn();
            this.colAmount = new DataGridViewTextBoxColumn();
            this.colNarration = new DataGridViewTextBoxColumn();
            this.pnlEmpty = new Panel();
            this.lblEmpty = new Label();
            this.pnlBottom = new Panel();
            this.btnClose = new Button();
            this.lblSummary = new Label();
            this.lblExportLocked = new Label();
            this.btnContinue = new PrimaryButton();
            this.pnlHeader.SuspendLayout();
            this.pnlInputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.nudMonthDay).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.nudEveryFewDays).BeginInit();
            this.pnlMore.SuspendLayout();
            this.pnlSkipDays.SuspendLayout();
            this.pnlEntriesBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.dgvEntries).BeginInit();
            this.pnlEmpty.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            //
            // pnlHeader
            //
            this.pnlHeader.Controls.Add(this.lblSubHeading);
            this.pnlHeader.Controls.Add(this.lblMainHeading);
            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new Size(1040, 62);
            this.pnlHeader.TabIndex = 0;
            //
            // lblMainHeading
            //
            this.lblMainHeading.AutoSize = true;
            this.lblMainHeading.Font = new Font("Segoe UI", 16.2F, FontStyle.Bold);
            this.lblMainHeading.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblMainHeading.Location = new Point(0, 2);
            this.lblMainHeading.Name = "lblMainHeading";
            this.lblMainHeading.Text = "Auto Entries";
            //
            // lblSubHeading
            //
            this.lblSubHeading.AutoSize = true;
            this.lblSubHeading.Font = new Font("Segoe UI", 10.2F);
            this.lblSubHeading.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblSubHeading.Location = new Point(2, 38);
            this.lblSubHeading.Name = "lblSubHeading";
            this.lblSubHeading.Text = "Fill the boxes below and click Create Entries. You can check and change every entry before it goes to Tally.";
            //
            // pnlInputs
            //
            this.pnlInputs.BackColor = Color.White;
            this.pnlInputs.BorderStyle = BorderStyle.FixedSingle;
            this.pnlInputs.Controls.Add(this.lnkMoreOptions);
            this.pnlInputs.Controls.Add(this.btnCreate);
            this.pnlInputs.Controls.Add(this.txtAmountTo);
            this.pnlInputs.Controls.Add(this.lblAmountTo);
            this.pnlInputs.Controls.Add(this.txtAmountFrom);
            this.pnlInputs.Controls.Add(this.lblAmount);
            this.pnlInputs.Controls.Add(this.lblRepeatSuffix);
            this.pnlInputs.Controls.Add(this.nudEveryFewDays);
            this.pnlInputs.Controls.Add(this.nudMonthDay);
            this.pnlInputs.Controls.Add(this.cmbWeekday);
            this.pnlInputs.Controls.Add(this.lblRepeatPrefix);
            this.pnlInputs.Controls.Add(this.cmbRepeat);
            this.pnlInputs.Controls.Add(this.lblRepeat);
            this.pnlInputs.Controls.Add(this.dtpToDate);
            this.pnlInputs.Controls.Add(this.lblDateTo);
            this.pnlInputs.Controls.Add(this.dtpFromDate);
            this.pnlInputs.Controls.Add(this.cmbFinancialYear);
            this.pnlInputs.Controls.Add(this.lblPeriod);
            this.pnlInputs.Controls.Add(this.txtNarration);
            this.pnlInputs.Controls.Add(this.lblNarration);
            this.pnlInputs.Controls.Add(this.cmbCreditLedger);
            this.pnlInputs.Controls.Add(this.lblCreditLedger);
            this.pnlInputs.Controls.Add(this.cmbDebitLedger);
            this.pnlInputs.Controls.Add(this.lblDebitLedger);
            this.pnlInputs.Controls.Add(this.cmbVoucherType);
            this.pnlInputs.Controls.Add(this.lblVoucherType);
            this.pnlInputs.Dock = DockStyle.Top;
            this.pnlInputs.Name = "pnlInputs";
            this.pnlInputs.Size = new Size(1040, 150);
            this.pnlInputs.TabIndex = 1;
            //
            // lblVoucherType
            //
            this.lblVoucherType.AutoSize = true;
            this.lblVoucherType.Font = new Font("Segoe UI", 9F);
            this.lblVoucherType.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblVoucherType.Location = new Point(12, 8);
            this.lblVoucherType.Name = "lblVoucherType";
            this.lblVoucherType.Text = "Type of entry";
            //
            // cmbVoucherType
            //
            this.cmbVoucherType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbVoucherType.Font = new Font("Segoe UI", 10.2F);
            this.cmbVoucherType.Location = new Point(12, 28);
            this.cmbVoucherType.Name = "cmbVoucherType";
            this.cmbVoucherType.Size = new Size(120, 26);
            this.cmbVoucherType.TabIndex = 0;
            this.cmbVoucherType.SelectedIndexChanged += new EventHandler(this.cmbVoucherType_SelectedIndexChanged);
            //
            // lblDebitLedger
            //
            this.lblDebitLedger.AutoSize = true;
            this.lblDebitLedger.Font = new Font("Segoe UI Semibold", 9F, FontStyle.Bold);
            this.lblDebitLedger.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblDebitLedger.Location = new Point(142, 8);
            this.lblDebitLedger.Name = "lblDebitLedger";
            this.lblDebitLedger.Text = "Dr";
            //
            // cmbDebitLedger
            //
            this.cmbDebitLedger.BackColor = Color.FromArgb(255, 249, 225);
            this.cmbDebitLedger.Font = new Font("Segoe UI", 10.2F);
            this.cmbDebitLedger.Location = new Point(142, 28);
            this.cmbDebitLedger.Name = "cmbDebitLedger";
            this.cmbDebitLedger.Size = new Size(300, 26);
            this.cmbDebitLedger.TabIndex = 1;
            this.cmbDebitLedger.TextChanged += new EventHandler(this.Input_Changed);
            //
            // lblCreditLedger
            //
            this.lblCreditLedger.AutoSize = true;
            this.lblCreditLedger.Font = new Font("Segoe UI Semibold", 9F, FontStyle.Bold);
            this.lblCreditLedger.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblCreditLedger.Location = new Point(452, 8);
            this.lblCreditLedger.Name = "lblCreditLedger";
            this.lblCreditLedger.Text = "Cr";
            //
            // cmbCreditLedger
            //
            this.cmbCreditLedger.BackColor = Color.FromArgb(255, 249, 225);
            this.cmbCreditLedger.Font = new Font("Segoe UI", 10.2F);
            this.cmbCreditLedger.Location = new Point(452, 28);
            this.cmbCreditLedger.Name = "cmbCreditLedger";
            this.cmbCreditLedger.Size = new Size(300, 26);
            this.cmbCreditLedger.TabIndex = 2;
            this.cmbCreditLedger.TextChanged += new EventHandler(this.Input_Changed);
            //
            // lblNarration
            //
            this.lblNarration.AutoSize = true;
            this.lblNarration.Font = new Font("Segoe UI", 9F);
            this.lblNarration.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblNarration.Location = new Point(762, 8);
            this.lblNarration.Name = "lblNarration";
            this.lblNarration.Text = "Narration (optional)";
            //
            // txtNarration
            //
            this.txtNarration.Font = new Font("Segoe UI", 10.2F);
            this.txtNarration.Location = new Point(762, 28);
            this.txtNarration.Name = "txtNarration";
            this.txtNarration.Size = new Size(264, 27);
            this.txtNarration.TabIndex = 3;
            //
            // lblPeriod
            //
            this.lblPeriod.AutoSize = true;
            this.lblPeriod.Font = new Font("Segoe UI", 9F);
            this.lblPeriod.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblPeriod.Location = new Point(12, 68);
            this.lblPeriod.Name = "lblPeriod";
            this.lblPeriod.Text = "Financial year  /  From - To";
            //
            // cmbFinancialYear
            //
            this.cmbFinancialYear.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFinancialYear.Font = new Font("Segoe UI", 10.2F);
            this.cmbFinancialYear.Location = new Point(12, 88);
            this.cmbFinancialYear.Name = "cmbFinancialYear";
            this.cmbFinancialYear.Size = new Size(104, 26);
            this.cmbFinancialYear.TabIndex = 4;
            this.cmbFinancialYear.SelectedIndexChanged += new EventHandler(this.cmbFinancialYear_SelectedIndexChanged);
            //
            // dtpFromDate
            //
            this.dtpFromDate.CustomFormat = "dd-MM-yyyy";
            this.dtpFromDate.Font = new Font("Segoe UI", 10.2F);
            this.dtpFromDate.Format = DateTimePickerFormat.Custom;
            this.dtpFromDate.Location = new Point(122, 88);
            this.dtpFromDate.Name = "dtpFromDate";
            this.dtpFromDate.Size = new Size(112, 27);
            this.dtpFromDate.TabIndex = 5;
            this.dtpFromDate.ValueChanged += new EventHandler(this.PeriodDate_ValueChanged);
            //
            // lblDateTo
            //
            this.lblDateTo.AutoSize = true;
            this.lblDateTo.Font = new Font("Segoe UI", 9.75F);
            this.lblDateTo.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblDateTo.Location = new Point(238, 92);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Text = "to";
            //
            // dtpToDate
            //
            this.dtpToDate.CustomFormat = "dd-MM-yyyy";
            this.dtpToDate.Font = new Font("Segoe UI", 10.2F);
            this.dtpToDate.Format = DateTimePickerFormat.Custom;
            this.dtpToDate.Location = new Point(258, 88);
            this.dtpToDate.Name = "dtpToDate";
            this.dtpToDate.Size = new Size(112, 27);
            this.dtpToDate.TabIndex = 6;
            this.dtpToDate.ValueChanged += new EventHandler(this.PeriodDate_ValueChanged);
            //
            // lblRepeat
            //
            this.lblRepeat.AutoSize = true;
            this.lblRepeat.Font = new Font("Segoe UI", 9F);
            this.lblRepeat.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblRepeat.Location = new Point(386, 68);
            this.lblRepeat.Name = "lblRepeat";
            this.lblRepeat.Text = "How often";
            //
            // cmbRepeat
            //
            this.cmbRepeat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbRepeat.Font = new Font("Segoe UI", 10.2F);
            this.cmbRepeat.Location = new Point(386, 88);
            this.cmbRepeat.Name = "cmbRepeat";
            this.cmbRepeat.Size = new Size(130, 26);
            this.cmbRepeat.TabIndex = 7;
            this.cmbRepeat.SelectedIndexChanged += new EventHandler(this.cmbRepeat_SelectedIndexChanged);
            //
            // lblRepeatPrefix
            //
            this.lblRepeatPrefix.AutoSize = true;
            this.lblRepeatPrefix.Font = new Font("Segoe UI", 9.75F);
            this.lblRepeatPrefix.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblRepeatPrefix.Location = new Point(524, 92);
            this.lblRepeatPrefix.Name = "lblRepeatPrefix";
            //
            // cmbWeekday
            //
            this.cmbWeekday.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbWeekday.Font = new Font("Segoe UI", 10.2F);
            this.cmbWeekday.Location = new Point(552, 88);
            this.cmbWeekday.Name = "cmbWeekday";
            this.cmbWeekday.Size = new Size(110, 26);
            this.cmbWeekday.TabIndex = 8;
            this.cmbWeekday.SelectedIndexChanged += new EventHandler(this.Input_Changed);
            //
            // nudMonthDay
            //
            this.nudMonthDay.Font = new Font("Segoe UI", 10.2F);
            this.nudMonthDay.Location = new Point(560, 88);
            this.nudMonthDay.Maximum = new decimal(new int[] { 31, 0, 0, 0 });
            this.nudMonthDay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudMonthDay.Name = "nudMonthDay";
            this.nudMonthDay.Size = new Size(52, 27);
            this.nudMonthDay.TabIndex = 9;
            this.nudMonthDay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudMonthDay.ValueChanged += new EventHandler(this.Input_Changed);
            //
            // nudEveryFewDays
            //
            this.nudEveryFewDays.Font = new Font("Segoe UI", 10.2F);
            this.nudEveryFewDays.Location = new Point(568, 88);
            this.nudEveryFewDays.Maximum = new decimal(new int[] { 366, 0, 0, 0 });
            this.nudEveryFewDays.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.nudEveryFewDays.Name = "nudEveryFewDays";
            this.nudEveryFewDays.Size = new Size(56, 27);
            this.nudEveryFewDays.TabIndex = 10;
            this.nudEveryFewDays.Value = new decimal(new int[] { 2, 0, 0, 0 });
            this.nudEveryFewDays.ValueChanged += new EventHandler(this.Input_Changed);
            //
            // lblRepeatSuffix
            //
            this.lblRepeatSuffix.AutoSize = true;
            this.lblRepeatSuffix.Font = new Font("Segoe UI", 9.75F);
            this.lblRepeatSuffix.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblRepeatSuffix.Location = new Point(630, 92);
            this.lblRepeatSuffix.Name = "lblRepeatSuffix";
            //
            // lblAmount
            //
            this.lblAmount.AutoSize = true;
            this.lblAmount.Font = new Font("Segoe UI", 9F);
            this.lblAmount.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblAmount.Location = new Point(700, 68);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Text = "Amount of each entry";
            //
            // txtAmountFrom
            //
            this.txtAmountFrom.Font = new Font("Segoe UI", 10.2F);
            this.txtAmountFrom.Location = new Point(700, 88);
            this.txtAmountFrom.Name = "txtAmountFrom";
            this.txtAmountFrom.Size = new Size(74, 27);
            this.txtAmountFrom.TabIndex = 11;
            this.txtAmountFrom.TextAlign = HorizontalAlignment.Right;
            this.txtAmountFrom.TextChanged += new EventHandler(this.Input_Changed);
            //
            // lblAmountTo
            //
            this.lblAmountTo.AutoSize = true;
            this.lblAmountTo.Font = new Font("Segoe UI", 9.75F);
            this.lblAmountTo.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblAmountTo.Location = new Point(778, 92);
            this.lblAmountTo.Name = "lblAmountTo";
            this.lblAmountTo.Text = "to";
            //
            // txtAmountTo
            //
            this.txtAmountTo.Font = new Font("Segoe UI", 10.2F);
            this.txtAmountTo.Location = new Point(798, 88);
            this.txtAmountTo.Name = "txtAmountTo";
            this.txtAmountTo.Size = new Size(74, 27);
            this.txtAmountTo.TabIndex = 12;
            this.txtAmountTo.TextAlign = HorizontalAlignment.Right;
            this.txtAmountTo.TextChanged += new EventHandler(this.Input_Changed);
            //
            // btnCreate
            //
            this.btnCreate.Location = new Point(884, 80);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new Size(142, 36);
            this.btnCreate.TabIndex = 13;
            this.btnCreate.Text = "Create Entries";
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            //
            // lnkMoreOptions
            //
            this.lnkMoreOptions.AutoSize = true;
            this.lnkMoreOptions.Font = new Font("Segoe UI", 9.75F);
            this.lnkMoreOptions.Location = new Point(12, 124);
            this.lnkMoreOptions.Name = "lnkMoreOptions";
            this.lnkMoreOptions.TabIndex = 14;
            this.lnkMoreOptions.TabStop = true;
            this.lnkMoreOptions.Text = "More options (skip days, rounding, fixed total)  ▾";
            this.lnkMoreOptions.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkMoreOptions_LinkClicked);
            //
            // pnlMore
            //
            this.pnlMore.BackColor = Color.FromArgb(248, 249, 250);
            this.pnlMore.BorderStyle = BorderStyle.FixedSingle;
            this.pnlMore.Controls.Add(this.txtTargetTotal);
            this.pnlMore.Controls.Add(this.chkFixedTotal);
            this.pnlMore.Controls.Add(this.cmbRounding);
            this.pnlMore.Controls.Add(this.lblRounding);
            this.pnlMore.Controls.Add(this.pnlSkipDays);
            this.pnlMore.Dock = DockStyle.Top;
            this.pnlMore.Name = "pnlMore";
            this.pnlMore.Size = new Size(1040, 46);
            this.pnlMore.TabIndex = 2;
            this.pnlMore.Visible = false;
            //
            // pnlSkipDays
            //
            this.pnlSkipDays.Controls.Add(this.chkSunday);
            this.pnlSkipDays.Controls.Add(this.chkSaturday);
            this.pnlSkipDays.Controls.Add(this.chkFriday);
            this.pnlSkipDays.Controls.Add(this.chkThursday);
            this.pnlSkipDays.Controls.Add(this.chkWednesday);
            this.pnlSkipDays.Controls.Add(this.chkTuesday);
            this.pnlSkipDays.Controls.Add(this.chkMonday);
            this.pnlSkipDays.Controls.Add(this.lblSkipDays);
            this.pnlSkipDays.Location = new Point(8, 8);
            this.pnlSkipDays.Name = "pnlSkipDays";
            this.pnlSkipDays.Size = new Size(476, 28);
            this.pnlSkipDays.TabIndex = 0;
            //
            // lblSkipDays
            //
            this.lblSkipDays.AutoSize = true;
            this.lblSkipDays.Font = new Font("Segoe UI", 9.75F);
            this.lblSkipDays.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblSkipDays.Location = new Point(0, 5);
            this.lblSkipDays.Name = "lblSkipDays";
            this.lblSkipDays.Text = "Make entries on:";
            //
            // chkMonday
            //
            this.chkMonday.AutoSize = true;
            this.chkMonday.Checked = true;
            this.chkMonday.CheckState = CheckState.Checked;
            this.chkMonday.Font = new Font("Segoe UI", 9.75F);
            this.chkMonday.Location = new Point(104, 4);
            this.chkMonday.Name = "chkMonday";
            this.chkMonday.TabIndex = 0;
            this.chkMonday.Text = "Mon";
            this.chkMonday.CheckedChanged += new EventHandler(this.Input_Changed);
            //
            // chkTuesday
            //
            this.chkTuesday.AutoSize = true;
            this.chkTuesday.Checked = true;
            this.chkTuesday.CheckState = CheckState.Checked;
            this.chkTuesday.Font = new Font("Segoe UI", 9.75F);
            this.chkTuesday.Location = new Point(160, 4);
            this.chkTuesday.Name = "chkTuesday";
            this.chkTuesday.TabIndex = 1;
            this.chkTuesday.Text = "Tue";
            this.chkTuesday.CheckedChanged += new EventHandler(this.Input_Changed);
            //
            // chkWednesday
            //
            this.chkWednesday.AutoSize = true;
            this.chkWednesday.Checked = true;
            this.chkWednesday.CheckState = CheckState.Checked;
            this.chkWednesday.Font = new Font("Segoe UI", 9.75F);
            this.chkWednesday.Location = new Point(212, 4);
            this.chkWednesday.Name = "chkWednesday";
            this.chkWednesday.TabIndex = 2;
            this.chkWednesday.Text = "Wed";
            this.chkWednesday.CheckedChanged += new EventHandler(this.Input_Changed);
            //
            // chkThursday
            //
            this.chkThursday.AutoSize = true;
            this.chkThursday.Checked = true;
            this.chkThursday.CheckState = CheckState.Checked;
            this.chkThursday.Font = new Font("Segoe UI", 9.75F);
            this.chkThursday.Location = new Point(268, 4);
            this.chkThursday.Name = "chkThursday";
            this.chkThursday.TabIndex = 3;
            this.chkThursday.Text = "Thu";
            this.chkThursday.CheckedChanged += new EventHandler(this.Input_Changed);
            //
            // chkFriday
            //
            this.chkFriday.AutoSize = true;
            this.chkFriday.Checked = true;
            this.chkFriday.CheckState = CheckState.Checked;
            this.chkFriday.Font = new Font("Segoe UI", 9.75F);
            this.chkFriday.Location = new Point(320, 4);
            this.chkFriday.Name = "chkFriday";
            this.chkFriday.TabIndex = 4;
            this.chkFriday.Text = "Fri";
            this.chkFriday.CheckedChanged += new EventHandler(this.Input_Changed);
            //
            // chkSaturday
            //
            this.chkSaturday.AutoSize = true;
            this.chkSaturday.Checked = true;
            this.chkSaturday.CheckState = CheckState.Checked;
            this.chkSaturday.Font = new Font("Segoe UI", 9.75F);
            this.chkSaturday.Location = new Point(364, 4);
            this.chkSaturday.Name = "chkSaturday";
            this.chkSaturday.TabIndex = 5;
            this.chkSaturday.Text = "Sat";
            this.chkSaturday.CheckedChanged += new EventHandler(this.Input_Changed);
            //
            // chkSunday
            //
            this.chkSunday.AutoSize = true;
            this.chkSunday.Checked = true;
            this.chkSunday.CheckState = CheckState.Checked;
            this.chkSunday.Font = new Font("Segoe UI", 9.75F);
            this.chkSunday.Location = new Point(412, 4);
            this.chkSunday.Name = "chkSunday";
            this.chkSunday.TabIndex = 6;
            this.chkSunday.Text = "Sun";
            this.chkSunday.CheckedChanged += new EventHandler(this.Input_Changed);
            //
            // lblRounding
            //
            this.lblRounding.AutoSize = true;
            this.lblRounding.Font = new Font("Segoe UI", 9.75F);
            this.lblRounding.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblRounding.Location = new Point(520, 13);
            this.lblRounding.Name = "lblRounding";
            this.lblRounding.Text = "Round amounts to";
            //
            // cmbRounding
            //
            this.cmbRounding.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbRounding.Font = new Font("Segoe UI", 10.2F);
            this.cmbRounding.Location = new Point(640, 9);
            this.cmbRounding.Name = "cmbRounding";
            this.cmbRounding.Size = new Size(150, 26);
            this.cmbRounding.TabIndex = 1;
            this.cmbRounding.SelectedIndexChanged += new EventHandler(this.Input_Changed);
            //
            // chkFixedTotal
            //
            this.chkFixedTotal.AutoSize = true;
            this.chkFixedTotal.Font = new Font("Segoe UI", 9.75F);
            this.chkFixedTotal.Location = new Point(810, 12);
            this.chkFixedTotal.Name = "chkFixedTotal";
            this.chkFixedTotal.TabIndex = 2;
            this.chkFixedTotal.Text = "Fixed total";
            this.chkFixedTotal.CheckedChanged += new EventHandler(this.chkFixedTotal_CheckedChanged);
            //
            // txtTargetTotal
            //
            this.txtTargetTotal.Font = new Font("Segoe UI", 10.2F);
            this.txtTargetTotal.Location = new Point(900, 9);
            this.txtTargetTotal.Name = "txtTargetTotal";
            this.txtTargetTotal.Size = new Size(120, 27);
            this.txtTargetTotal.TabIndex = 3;
            this.txtTargetTotal.TextAlign = HorizontalAlignment.Right;
            this.txtTargetTotal.Visible = false;
            this.txtTargetTotal.TextChanged += new EventHandler(this.Input_Changed);
            //
            // lblGuide
            //
            this.lblGuide.Dock = DockStyle.Top;
            this.lblGuide.Font = new Font("Segoe UI Semibold", 10.2F, FontStyle.Bold);
            this.lblGuide.Name = "lblGuide";
            this.lblGuide.Padding = new Padding(2, 0, 0, 0);
            this.lblGuide.Size = new Size(1040, 48);
            this.lblGuide.TabIndex = 3;
            this.lblGuide.TextAlign = ContentAlignment.MiddleLeft;
            //
            // pnlEntriesBar
            //
            this.pnlEntriesBar.Controls.Add(this.btnStartOver);
            this.pnlEntriesBar.Controls.Add(this.btnDeleteRows);
            this.pnlEntriesBar.Controls.Add(this.btnAddRow);
            this.pnlEntriesBar.Controls.Add(this.lblEntriesTitle);
            this.pnlEntriesBar.Dock = DockStyle.Top;
            this.pnlEntriesBar.Name = "pnlEntriesBar";
            this.pnlEntriesBar.Size = new Size(1040, 34);
            this.pnlEntriesBar.TabIndex = 4;
            //
            // lblEntriesTitle
            //
            this.lblEntriesTitle.AutoSize = true;
            this.lblEntriesTitle.Font = new Font("Segoe UI Semibold", 11F, FontStyle.Bold);
            this.lblEntriesTitle.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblEntriesTitle.Location = new Point(0, 8);
            this.lblEntriesTitle.Name = "lblEntriesTitle";
            this.lblEntriesTitle.Text = "Your entries   (double-click a cell to change it)";
            //
            // btnAddRow
            //
            this.btnAddRow.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAddRow.BackColor = Color.FromArgb(248, 249, 250);
            this.btnAddRow.Cursor = Cursors.Hand;
            this.btnAddRow.FlatAppearance.BorderColor = Color.FromArgb(33, 150, 243);
            this.btnAddRow.FlatStyle = FlatStyle.Flat;
            this.btnAddRow.Font = new Font("Segoe UI", 9F);
            this.btnAddRow.ForeColor = Color.FromArgb(33, 150, 243);
            this.btnAddRow.Location = new Point(700, 3);
            this.btnAddRow.Name = "btnAddRow";
            this.btnAddRow.Size = new Size(104, 28);
            this.btnAddRow.TabIndex = 0;
            this.btnAddRow.Text = "+ Add a row";
            this.btnAddRow.UseVisualStyleBackColor = false;
            this.btnAddRow.Click += new EventHandler(this.btnAddRow_Click);
            //
            // btnDeleteRows
            //
            this.btnDeleteRows.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnDeleteRows.BackColor = Color.FromArgb(248, 249, 250);
            this.btnDeleteRows.Cursor = Cursors.Hand;
            this.btnDeleteRows.FlatAppearance.BorderColor = Color.FromArgb(220, 53, 69);
            this.btnDeleteRows.FlatStyle = FlatStyle.Flat;
            this.btnDeleteRows.Font = new Font("Segoe UI", 9F);
            this.btnDeleteRows.ForeColor = Color.FromArgb(220, 53, 69);
            this.btnDeleteRows.Location = new Point(812, 3);
            this.btnDeleteRows.Name = "btnDeleteRows";
            this.btnDeleteRows.Size = new Size(120, 28);
            this.btnDeleteRows.TabIndex = 1;
            this.btnDeleteRows.Text = "Delete selected";
            this.btnDeleteRows.UseVisualStyleBackColor = false;
            this.btnDeleteRows.Click += new EventHandler(this.btnDeleteRows_Click);
            //
            // btnStartOver
            //
            this.btnStartOver.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnStartOver.BackColor = Color.FromArgb(248, 249, 250);
            this.btnStartOver.Cursor = Cursors.Hand;
            this.btnStartOver.FlatAppearance.BorderColor = Color.FromArgb(158, 158, 158);
            this.btnStartOver.FlatStyle = FlatStyle.Flat;
            this.btnStartOver.Font = new Font("Segoe UI", 9F);
            this.btnStartOver.ForeColor = Color.FromArgb(52, 58, 64);
            this.btnStartOver.Location = new Point(940, 3);
            this.btnStartOver.Name = "btnStartOver";
            this.btnStartOver.Size = new Size(100, 28);
            this.btnStartOver.TabIndex = 2;
            this.btnStartOver.Text = "Start over";
            this.btnStartOver.UseVisualStyleBackColor = false;
            this.btnStartOver.Click += new EventHandler(this.btnStartOver_Click);
            //
            // dgvEntries
            //
            this.dgvEntries.AutoGenerateColumns = false;
            this.dgvEntries.Columns.AddRange(new DataGridViewColumn[] { this.colDate, this.colVoucher, this.colDebit, this.colCredit, this.colAmount, this.colNarration });
            this.dgvEntries.Dock = DockStyle.Fill;
            this.dgvEntries.Name = "dgvEntries";
            this.dgvEntries.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvEntries.TabIndex = 5;
            this.dgvEntries.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dgvEntries_CellFormatting);
            this.dgvEntries.CellToolTipTextNeeded += new DataGridViewCellToolTipTextNeededEventHandler(this.dgvEntries_CellToolTipTextNeeded);
            this.dgvEntries.CellValueChanged += new DataGridViewCellEventHandler(this.dgvEntries_CellValueChanged);
            this.dgvEntries.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dgvEntries_EditingControlShowing);
            //
            // colDate
            //
            this.colDate.DataPropertyName = "AUTO DATE";
            this.colDate.HeaderText = "Date";
            this.colDate.Name = "colDate";
            //
            // colVoucher
            //
            this.colVoucher.DataPropertyName = "Voucher Select";
            this.colVoucher.HeaderText = "Type";
            this.colVoucher.Name = "colVoucher";
            //
            // colDebit
            //
            this.colDebit.DataPropertyName = "Debit";
            this.colDebit.HeaderText = "Dr ledger";
            this.colDebit.MinimumWidth = 160;
            this.colDebit.Name = "colDebit";
            //
            // colCredit
            //
            this.colCredit.DataPropertyName = "Credit";
            this.colCredit.HeaderText = "Cr ledger";
            this.colCredit.MinimumWidth = 160;
            this.colCredit.Name = "colCredit";
            //
            // colAmount
            //
            amountCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colAmount.DataPropertyName = "Amount";
            this.colAmount.DefaultCellStyle = amountCellStyle;
            this.colAmount.HeaderText = "Amount";
            this.colAmount.Name = "colAmount";
            //
            // colNarration
            //
            this.colNarration.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colNarration.DataPropertyName = "Narration";
            this.colNarration.HeaderText = "Narration";
            this.colNarration.MinimumWidth = 160;
            this.colNarration.Name = "colNarration";
            //
            // pnlEmpty
            //
            this.pnlEmpty.BackColor = Color.White;
            this.pnlEmpty.BorderStyle = BorderStyle.FixedSingle;
            this.pnlEmpty.Controls.Add(this.lblEmpty);
            this.pnlEmpty.Dock = DockStyle.Fill;
            this.pnlEmpty.Name = "pnlEmpty";
            this.pnlEmpty.TabIndex = 6;
            //
            // lblEmpty
            //
            this.lblEmpty.Dock = DockStyle.Fill;
            this.lblEmpty.Font = new Font("Segoe UI", 11F);
            this.lblEmpty.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblEmpty.Name = "lblEmpty";
            this.lblEmpty.Text = "Your entries will appear here.\r\nChoose the Dr and Cr ledgers above, then click Create Entries.\r\nYou can also use + Add a row to type entries yourself.";
            this.lblEmpty.TextAlign = ContentAlignment.MiddleCenter;
            //
            // pnlBottom
            //
            this.pnlBottom.Controls.Add(this.btnContinue);
            this.pnlBottom.Controls.Add(this.lblSummary);
            this.pnlBottom.Controls.Add(this.btnClose);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(1040, 52);
            this.pnlBottom.TabIndex = 7;
            //
            // btnClose
            //
            this.btnClose.BackColor = Color.FromArgb(158, 158, 158);
            this.btnClose.Cursor = Cursors.Hand;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.Font = new Font("Segoe UI", 9F);
            this.btnClose.ForeColor = Color.White;
            this.btnClose.Location = new Point(0, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(100, 36);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            //
            // lblSummary
            //
            this.lblSummary.AutoSize = true;
            this.lblSummary.Font = new Font("Segoe UI Semibold", 10.2F, FontStyle.Bold);
            this.lblSummary.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblSummary.Location = new Point(116, 19);
            this.lblSummary.Name = "lblSummary";
            //
            // lblExportLocked
            //
            this.lblExportLocked.Dock = DockStyle.Bottom;
            this.lblExportLocked.Font = new Font("Segoe UI Semibold", 10.2F, FontStyle.Bold);
            this.lblExportLocked.ForeColor = Color.FromArgb(214, 106, 0);
            this.lblExportLocked.Name = "lblExportLocked";
            this.lblExportLocked.Size = new Size(1040, 30);
            this.lblExportLocked.TextAlign = ContentAlignment.MiddleRight;
            this.lblExportLocked.Visible = false;
            //
            // btnContinue
            //
            this.btnContinue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnContinue.Location = new Point(830, 10);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new Size(210, 36);
            this.btnContinue.TabIndex = 1;
            this.btnContinue.Text = "Continue to Review";
            this.btnContinue.Click += new EventHandler(this.btnContinue_Click);
            //
            // frmAutoEntries
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(240, 248, 255);
            this.ClientSize = new Size(1080, 640);
            this.Controls.Add(this.dgvEntries);
            this.Controls.Add(this.pnlEmpty);
            this.Controls.Add(this.lblExportLocked);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlEntriesBar);
            this.Controls.Add(this.lblGuide);
            this.Controls.Add(this.pnlMore);
            this.Controls.Add(this.pnlInputs);
            this.Controls.Add(this.pnlHeader);
            this.MinimumSize = new Size(1000, 560);
            this.Name = "frmAutoEntries";
            this.Padding = new Padding(20, 8, 20, 6);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Auto Entries";
            this.Load += new EventHandler(this.frmAutoEntries_Load);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlInputs.ResumeLayout(false);
            this.pnlInputs.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.nudMonthDay).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.nudEveryFewDays).EndInit();
            this.pnlMore.ResumeLayout(false);
            this.pnlMore.PerformLayout();
            this.pnlSkipDays.ResumeLayout(false);
            this.pnlSkipDays.PerformLayout();
            this.pnlEntriesBar.ResumeLayout(false);
            this.pnlEntriesBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.dgvEntries).EndInit();
            this.pnlEmpty.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
