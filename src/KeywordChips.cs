using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// A wrapping row of keyword chips. A click on a chip raises <see cref="ChipClicked"/>; chips
    /// for which <see cref="IsChipSelected"/> answers true are drawn as selected.
    /// </summary>
    public class KeywordChips : FlowLayoutPanel
    {
        private static readonly Color ChipColor = Color.FromArgb(241, 245, 249);
        private static readonly Color SelectedChipColor = Color.FromArgb(33, 150, 243);
        private static readonly Color ChipTextColor = Color.FromArgb(52, 58, 64);

        public KeywordChips()
        {
            AutoScroll = true;
            WrapContents = true;
        }

        /// <summary>Tells whether a chip is selected; with none set, no chip is.</summary>
        public Func<Chip, bool> IsChipSelected { get; set; }

        public event Action<Chip> ChipClicked;

        /// <summary>Replaces the chips shown with <paramref name="chips"/>.</summary>
        public void Render(IReadOnlyList<Chip> chips)
        {
            SuspendLayout();
            foreach (Control control in Controls)
                control.Dispose();
            Controls.Clear();
            foreach (Chip chip in chips)
                Controls.Add(CreateButton(chip));
            RefreshSelection();
            ResumeLayout();
        }

        /// <summary>Redraws each chip as selected or not, asking <see cref="IsChipSelected"/> again.</summary>
        public void RefreshSelection()
        {
            foreach (Control control in Controls)
            {
                if (control is Button button && button.Tag is Chip chip)
                    Style(button, IsChipSelected != null && IsChipSelected(chip));
            }
        }

        private Button CreateButton(Chip chip)
        {
            var button = new Button
            {
                Text = chip.Text,
                Tag = chip,
                AutoSize = true,
                FlatStyle = FlatStyle.Flat,
                Margin = new Padding(2),
                Cursor = Cursors.Hand
            };
            button.FlatAppearance.BorderSize = 0;
            button.Click += (sender, e) => ChipClicked?.Invoke(chip);
            return button;
        }

        private static void Style(Button button, bool selected)
        {
            button.BackColor = selected ? SelectedChipColor : ChipColor;
            button.ForeColor = selected ? Color.White : ChipTextColor;
        }
    }
}
