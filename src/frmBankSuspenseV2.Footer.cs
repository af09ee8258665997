/*
 * Keeps the undo, redo and export group at the right of the footer by widening the left margin of
 * its first present button, and reports whether the user is typing in a cell, text box or combo
 * box. The link handler opens the online guide, and Dispose releases the designer components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace ExcelToTally
{
    public partial class frmBankSuspenseV2 : BaseForm
    {
        private void ArrangeFooterButtons()
        {
            List<Control> actions = new Control[] { btnUndo, btnRedo, btnExport }.Where(button => button != null).ToList();
            if (actions.Count == 0) return;

            // Width of every other visible footer control, margins included.
            int precedingWidth = pnlFooter.Controls.Cast<Control>().Where(control => control.Visible && !actions.Contains(control)).Sum(control => control.Width + control.Margin.Horizontal);

            Control anchor = actions[0];
            int actionWidth = actions.Sum(action => action.Width + action.Margin.Horizontal) - anchor.Margin.Left;
            // Example: client 800, padding 10, preceding 200, group 300 gives 800-10-200-300-6 =
            // 284.
            int pushLeft = pnlFooter.ClientSize.Width - pnlFooter.Padding.Horizontal - precedingWidth - actionWidth - 6;

            var margin = anchor.Margin;  // 4 values: Left, Top, Right, Bottom
            // Never below 12, so a narrow panel still leaves a gap.
            margin.Left = Math.Max(12, pushLeft);
            anchor.Margin = margin;
        }

        private bool IsEditingInput()
        {
            Control focused = ActiveControl;
            while (focused is ContainerControl container && container.ActiveControl != null) focused = container.ActiveControl;
            return grid.IsCurrentCellInEditMode || focused is TextBoxBase || focused is ComboBox;
        }

        private void lnkGuide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProcessManager.StartProcess("https://docs.example/import-pdf-bank-statement-guide");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
