using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// A scrolling list of cards, one per ledger (or detected party) with its row count and debit
    /// and credit totals. A click on a card raises <see cref="LedgerClicked"/>; its action button
    /// raises <see cref="ActionClicked"/>, and <see cref="CardAction"/> says what that button does.
    /// </summary>
    public class LedgerTotalCards : FlowLayoutPanel
    {
        private static readonly Color CardColor = Color.White;
        private static readonly Color SelectedCardColor = Color.FromArgb(227, 242, 253);
        private static readonly Color MutedTextColor = Color.FromArgb(108, 117, 125);

        public LedgerTotalCards()
        {
            AutoScroll = true;
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
        }

        public LedgerCardAction CardAction { get; set; }

        /// <summary>Tells whether a card's ledger is the selected one; with none set, no card is.</summary>
        public Func<string, bool> IsLedgerSelected { get; set; }

        public event Action<string> LedgerClicked;

        public event Action<string> ActionClicked;

        /// <summary>
        /// Shows a card for each of <paramref name="ledgers"/>; <paramref name="totalCount"/> is the
        /// count before any search narrowed them, so an empty list can say whether the search
        /// hid them all or there are none.
        /// </summary>
        public void Render(IReadOnlyList<LedgerTotal> ledgers, int totalCount)
        {
            SuspendLayout();
            ClearCards();
            foreach (LedgerTotal ledger in ledgers)
                Controls.Add(CreateCard(ledger));
            if (ledgers.Count == 0)
                Controls.Add(new Label
                {
                    AutoSize = true,
                    ForeColor = MutedTextColor,
                    Margin = new Padding(6),
                    Text = totalCount == 0 ? "Nothing to show yet." : "No match for this search."
                });
            RefreshSelection();
            ResumeLayout();
        }

        public void ClearCards()
        {
            foreach (Control control in Controls)
                control.Dispose();
            Controls.Clear();
        }

        /// <summary>Redraws each card as selected or not, asking <see cref="IsLedgerSelected"/> again.</summary>
        public void RefreshSelection()
        {
            foreach (Control control in Controls)
            {
                if (control.Tag is string name)
                    control.BackColor = IsLedgerSelected != null && IsLedgerSelected(name) ? SelectedCardColor : CardColor;
            }
        }

        private Control CreateCard(LedgerTotal ledger)
        {
            string name = ledger.LedgerName;
            var card = new Panel
            {
                Tag = name,
                Width = Math.Max(120, ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 8),
                Height = 58,
                Margin = new Padding(2),
                BorderStyle = BorderStyle.FixedSingle,
                Cursor = Cursors.Hand
            };
            var action = new Button
            {
                Text = CardAction == LedgerCardAction.AcceptAsLedger ? "Use as ledger" : "Back to Suspense",
                AutoSize = true,
                Dock = DockStyle.Right,
                FlatStyle = FlatStyle.Flat
            };
            action.Click += (sender, e) => ActionClicked?.Invoke(name);
            var title = new Label
            {
                Text = name,
                AutoEllipsis = true,
                Font = new Font(Font, FontStyle.Bold),
                Location = new Point(4, 4),
                Size = new Size(card.Width - 130, 18)
            };
            var totals = new Label
            {
                Text = StringHelper.Pluralize(ledger.RowCount, "row") + "  ·  Dr " + ledger.Debit.Total.ToString("N2") + "  ·  Cr " + ledger.Credit.Total.ToString("N2"),
                ForeColor = MutedTextColor,
                AutoEllipsis = true,
                Location = new Point(4, 30),
                Size = new Size(card.Width - 130, 18)
            };
            card.Controls.Add(title);
            card.Controls.Add(totals);
            CardEvents.WireClick(card, () => LedgerClicked?.Invoke(name));
            // Added after the click wiring, so the action button raises only its own event.
            card.Controls.Add(action);
            return card;
        }
    }
}
