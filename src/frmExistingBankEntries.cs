using System;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Tells how many statement rows are already in the bank ledger in Tally and asks what the
    /// export should do with them: skip them, replace the Tally vouchers, or export all.
    /// </summary>
    public partial class frmExistingBankEntries : BaseForm
    {
        private readonly BankTallyMatch match;

        public frmExistingBankEntries(BankTallyMatch match)
        {
            InitializeComponent();
            this.match = match;
            lblMessage.Text = match.MatchedCount + " of " + StringHelper.Pluralize(match.StatementRowCount, "row") + " (" + match.MatchedAmount.ToString("N2") + ") are already in " + match.Request.Name + " in Tally: "
                + match.AppCreatedMatchCount + " posted by this program, " + match.OtherSourceMatchCount + " entered another way. "
                + StringHelper.Pluralize(match.NewCount, "row") + " are new.\r\n\r\nWhat should the export do with the rows already in Tally?";
            // Replacing deletes the Tally vouchers first, which needs an id for every one of them.
            btnReplace.Enabled = match.CanReplace;
        }

        /// <summary>The user's choice, or null when the dialog was cancelled.</summary>
        public ExistingEntriesDecision Decision { get; private set; }

        public static ExistingEntriesDecision Ask(IWin32Window owner, BankTallyMatch match)
        {
            using (var dialog = new frmExistingBankEntries(match))
            {
                dialog.ShowDialog(owner);
                return dialog.Decision;
            }
        }

        private void btnSkip_Click(object sender, EventArgs e) => Choose(ExistingEntriesChoice.Skip);

        private void btnReplace_Click(object sender, EventArgs e) => Choose(ExistingEntriesChoice.Replace);

        private void btnExportAll_Click(object sender, EventArgs e) => Choose(ExistingEntriesChoice.ExportAll);

        private void Choose(ExistingEntriesChoice choice)
        {
            Decision = new ExistingEntriesDecision(match, choice);
            DialogResult = DialogResult.OK;
        }
    }
}
