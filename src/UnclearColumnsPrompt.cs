using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    public static class UnclearColumnsPrompt
    {
        /// <summary>
        /// Asks what to do with the columns we could not tell apart. The question is
        /// always about taxable value.
        /// 
        /// A column lands here for one of two reasons:
        ///   - its heading mentions tax (e.g. "GST 18%", "IGST") even though it holds an
        ///     amount, so it may really be the taxable value;
        ///   - its heading could not be matched to any of our field lists at all, so it
        ///     may be some column we have never seen before.
        /// </summary>
        public static UnclearColumnChoice Ask(IWin32Window owner, SheetConversion conversion)
        {
            // With no lookalikes, the only possible outcome is LeaveOut, so an OK-only box is
            // shown and the answer is fixed.
            if (!conversion.TaxableLookalikes.Any())
            {
                // No taxable-value lookalikes: there is nothing to put to the user as a
                // yes/no, so just say what will happen rather than asking and discarding
                // the answer.
                MessageBox.Show(owner, UnmatchedColumnsWarning(conversion.UnclearColumns),
                    "Please check these columns", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return UnclearColumnChoice.LeaveOut;
            }

            // A proper UI dialog, not a system messagebox, with
            // full details of the header mismatch, the other ignored columns, and which
            // GST rate the taxable value would be imported at.
            using (var dialog = new frmMessageBox(
                "Please check these columns",
                TaxableValueQuestion(conversion),
                Details(conversion),
                "Use as taxable value",
                "Leave them out"))
            {
                // Any result other than Yes, including closing the dialog, counts as LeaveOut, so
                // nothing is imported as taxable value without an explicit choice.
                return dialog.ShowDialog(owner) == DialogResult.Yes
                    ? UnclearColumnChoice.ReadAsTaxable
                    : UnclearColumnChoice.LeaveOut;
            }
        }

        private static string TaxableValueQuestion(SheetConversion c)
        {
            // Only the wording changes with IsLookalikeProvenByAmounts; both versions ask the same
            // yes/no, so the dialog buttons stay valid either way.
            return c.IsLookalikeProvenByAmounts
                ? "These columns look like the taxable value, but their heading says tax. " +
                  "Use them as the taxable value?"
                : "These columns may be the taxable value, but their heading says tax. " +
                  "Use them as the taxable value?";
        }

        private static string Details(SheetConversion conversion)
        {
            var lines = new List<string>();

            // One line per lookalike comes first, so the user reads the evidence before the
            // columns that are dropped regardless of the answer.
            lines.AddRange(conversion.TaxableLookalikes
                .Select(lookalike => DescribeLookalike(lookalike, conversion.IsLookalikeProvenByAmounts)));

            // Also say what happens to the other ignored
            // columns, so the user is not left wondering whether they have the whole
            // picture.
            var others = conversion.UnclearColumns
                .Except(conversion.TaxableLookalikes.Select(lookalike => lookalike.Column))
                .ToList();
            // Columns that are unclear but not taxable-value lookalikes cannot be imported by
            // either button, so they are only listed, and only when there are some.
            if (others.Any())
            {
                lines.Add(string.Empty);
                lines.Add("Either way, these columns will be left out: " + string.Join(", ", others));
            }

            lines.Add(string.Empty);
            // The button texts repeat the dialog's choice labels, so they must change if the
            // labels passed to frmMessageBox change.
            lines.Add("Use as taxable value: these amounts are imported as purchases at that GST rate.");
            lines.Add("Leave them out: these amounts are not imported. Everything else is.");

            return string.Join(Environment.NewLine, lines);
        }

        private static string DescribeLookalike(TaxableLookalike lookalike, bool provenByAmounts)
        {
            // "0.##" keeps up to two decimals and drops trailing zeros, e.g. 18 shows as "18%" and
            // 12.5 as "12.5%".
            string rate = lookalike.Rate.ToString("0.##") + "%";

            // With amount evidence the tax column is claimed to be exactly that rate of this one;
            // otherwise the claim rests only on the column order.
            string evidence = provenByAmounts
                ? "the next column \"" + lookalike.TaxColumn + "\" is always " + rate + " of it"
                : "it is followed by \"" + lookalike.TaxColumn + "\"";

            return "\"" + lookalike.Column + "\": " + evidence + ", so it looks like the " + rate + " taxable value.";
        }

        private static string UnmatchedColumnsWarning(List<string> columns)
        {
            return "These columns have amounts, but we could not match them to a GST rate, " +
                   "so they will be left out:\n\n" + string.Join("\n", columns) +
                   "\n\nEverything else will be imported.";
        }
    }
}
