/*
 * A dialog where the user reviews and edits one ledger name for each slot before import. On load,
 * slots with a rate go into a grid with one row per rate text and one column per distinct key, and
 * other slots go into a label and box list. Each box is recorded in _boxBySlot. Every edit
 * re-colours the required boxes that are blank. Save is refused while any required box is blank;
 * otherwise it fills ChosenNames with the trimmed text keyed by slot Id and closes with OK. Cancel
 * closes without setting ChosenNames, so it stays null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class frmLedgerNames : BaseForm
    {
        /// <summary>
        /// Back colour for required boxes that are still blank; other boxes stay white.
        /// </summary>
        private static readonly Color FormRowBackColor = Color.FromArgb(0xFF, 0xF8, 0xDC);
        private static readonly Color LabelColor = Color.FromArgb(0x21, 0x25, 0x29);
        private static readonly Color RateLabelColor = Color.FromArgb(0x6C, 0x75, 0x7D);

        private readonly List<LedgerSlot> _slots;
        private readonly List<string> _tallyLedgerNames;
        /// <summary>
        /// Filled as each box is built. It drives highlighting, the blank check and the saved
        /// result, so only slots that got a box are saved.
        /// </summary>
        private readonly Dictionary<LedgerSlot, TextBox> _boxBySlot = new Dictionary<LedgerSlot, TextBox>();
        /// <summary>
        /// Stays null until Save passes validation.
        /// </summary>
        private Dictionary<string, string> _chosenNames;

        private System.ComponentModel.IContainer components;
        private Label lblTitle;
        private Label lblHint;
        private Panel panelLedgers;
        private Button btnCancel;
        private PrimaryButton btnSave;

        public frmLedgerNames(List<LedgerSlot> slots, List<string> tallyLedgerNames)
        {
            InitializeComponent();
            _slots = slots;
            _tallyLedgerNames = tallyLedgerNames;
        }

        public Dictionary<string, string> ChosenNames => _chosenNames;

        private void frmLedgerNames_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = Properties.Resources.icon;

                var rates = _slots.Where(slot => slot.Rate.HasValue).ToList();
                if (rates.Any()) panelLedgers.Controls.Add(BuildGstRateTable(rates));

                panelLedgers.Controls.Add(BuildLedgerTable(_slots.Where(slot => !slot.Rate.HasValue)));

                // Runs after every box exists, so blanks are already highlighted when the dialog
                // first shows.
                UpdateRequiredHighlight();
            }
            catch (Exception ex)
            {
                // A failure while building is passed to the handler, and the dialog may remain
                // open with only some tables shown.
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        private TableLayoutPanel BuildLedgerTable(IEnumerable<LedgerSlot> slots)
        {
            var table = CreateGridTable(2);
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));

            foreach (var slot in slots)
            {
                table.Controls.Add(MakeLabel(slot.Label, LabelColor));
                table.Controls.Add(MakeLedgerTextBox(slot));
            }

            return table;
        }

        private TableLayoutPanel BuildGstRateTable(List<LedgerSlot> rates)
        {
            // Distinct keys become the grid columns, in first-seen order.
            var rateNames = rates.Select(slot => slot.Key).Distinct().ToList();
            // One extra leading column holds the row captions. For example, three keys give four
            // columns, and each key column gets a third of the percent width.
            var table = CreateGridTable(rateNames.Count + 1);

            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            for (int i = 0; i < rateNames.Count; i++)
                table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F / rateNames.Count));

            // Header row: a corner caption, then one label per key, taken from the first slot
            // carrying that key.
            table.Controls.Add(MakeLabel("GST rate", RateLabelColor));
            foreach (var rateName in rateNames)
            {
                var rateSlot = rates.First(current => current.Key == rateName);
                table.Controls.Add(MakeLabel(rateSlot.Label, RateLabelColor));
            }

            // One row per rate text, with a cell for every key in column order, so each row fills
            // exactly the header's column count.
            var ledgers = rates.GroupBy(slot => slot.RateText);
            foreach (var ledger in ledgers)
            {
                table.Controls.Add(MakeLabel(ledger.Key, LabelColor));
                foreach (var rateName in rateNames)
                {
                    var slot = ledger.FirstOrDefault(current => current.Key == rateName);
                    // A missing key in a row gets a dash so the later cells don't shift left. The
                    // cast gives both branches of the conditional a common type.
                    table.Controls.Add(slot == null ? MakeLabel("—", RateLabelColor) : (Control)MakeLedgerTextBox(slot));
                }
            }

            return table;
        }

        private static TableLayoutPanel CreateGridTable(int columnCount)
        {
            return new TableLayoutPanel
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                ColumnCount = columnCount,
                Dock = DockStyle.Top,
                Padding = new Padding(0, 0, 0, 16)
            };
        }

        private static Label MakeLabel(string text, Color color)
        {
            return new Label
            {
                AutoSize = true,
                Anchor = AnchorStyles.Left,
                Font = new Font("Segoe UI", 10.2F),
                ForeColor = color,
                Margin = new Padding(0, 0, 16, 0),
                Text = text
            };
        }

        private TextBox MakeLedgerTextBox(LedgerSlot slot)
        {
            var box = new TextBox
            {
                Anchor = AnchorStyles.Left | AnchorStyles.Right,
                Font = new Font("Segoe UI", 10.2F),
                Margin = new Padding(0, 4, 8, 4),
                Text = slot.LedgerName
            };
            box.Enter += OnTextBoxEnter;
            // Each keystroke recomputes the highlight of every box, not just this one.
            box.TextChanged += (sender, e) => UpdateRequiredHighlight();

            // Assigning through the indexer means a slot passed twice keeps only its last box.
            _boxBySlot[slot] = box;
            return box;
        }

        private void OnTextBoxEnter(object sender, EventArgs e)
        {
            // Suggestions appear only when Tally names were supplied, and are attached again every
            // time the box gains focus.
            if (!(sender is TextBox box) || _tallyLedgerNames.Count == 0) return;

            SearchSuggestionPopup.AttachTo(box, _tallyLedgerNames);
        }

        private void UpdateRequiredHighlight()
        {
            foreach (var pair in _boxBySlot)
                pair.Value.BackColor = IsFieldMissing(pair.Key, pair.Value) ? FormRowBackColor : Color.White;
        }

        private static bool IsFieldMissing(LedgerSlot slot, TextBox box)
        {
            // Whitespace-only text counts as blank, matching the trim applied on save.
            return slot.IsRequired && box.Text.Trim().Length == 0;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // When nothing is missing, FirstOrDefault returns a default pair whose Key is null.
            var blankField = _boxBySlot.FirstOrDefault(pair => IsFieldMissing(pair.Key, pair.Value));
            if (blankField.Key != null)
            {
                DialogService.ShowInfo($"Please enter a ledger name for \"{blankField.Key.Caption}\".");
                blankField.Value.Focus();
                return;
            }

            // Slot Ids must be distinct, because ToDictionary rejects duplicate keys.
            _chosenNames = _boxBySlot.ToDictionary(pair => pair.Key.Id, pair => pair.Value.Text.Trim());
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// panelLedgers is anchored on all sides and scrolls, so tall grids added at load stay
        /// reachable as the content grows.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblHint = new Label();
            this.panelLedgers = new Panel();
            this.btnCancel = new Button();
            this.btnSave = new PrimaryButton();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Segoe UI", 14F, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblTitle.Location = new Point(18, 14);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(160, 32);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Ledger names";
            // 
            // lblHint
            // 
            this.lblHint.AutoSize = true;
            this.lblHint.Font = new Font("Segoe UI", 10.2F);
            this.lblHint.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblHint.Location = new Point(20, 50);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new Size(500, 23);
            this.lblHint.TabIndex = 1;
            this.lblHint.Text = "Change any name. Names that are not in Tally yet will be created when you import.";
            // 
            // panelLedgers
            // 
            this.panelLedgers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelLedgers.AutoScroll = true;
            this.panelLedgers.BackColor = Color.White;
            this.panelLedgers.BorderStyle = BorderStyle.FixedSingle;
            this.panelLedgers.Location = new Point(20, 84);
            this.panelLedgers.Name = "panelLedgers";
            this.panelLedgers.Padding = new Padding(14, 12, 14, 12);
            this.panelLedgers.Size = new Size(780, 390);
            this.panelLedgers.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnCancel.BackColor = Color.FromArgb(158, 158, 158);
            this.btnCancel.Cursor = Cursors.Hand;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Font = new Font("Segoe UI", 9F);
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.Location = new Point(20, 490);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(100, 36);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSave.Location = new Point(660, 490);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(140, 36);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // frmLedgerNames
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(240, 248, 255);
            this.ClientSize = new Size(820, 540);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblHint);
            this.Controls.Add(this.panelLedgers);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLedgerNames";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ledger names";
            this.Load += new EventHandler(this.frmLedgerNames_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
