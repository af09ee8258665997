using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Asks, when a statement holds both cleared rows and rows still in Suspense A/C, whether to
    /// export only the cleared rows (Yes) or every row (No). Cancel exports nothing.
    /// </summary>
    public partial class frmExportChoice : BaseForm
    {
        public frmExportChoice(int cleared, int pending)
        {
            InitializeComponent();
            lblMessage.Text = StringHelper.Pluralize(cleared, "row") + " cleared, " + StringHelper.Pluralize(pending, "row") + " still in Suspense A/C.\r\n\r\n"
                + "Export only the cleared rows now and keep the rest as pending work, or export all rows with the pending ones posted to Suspense A/C?";
        }

        public static DialogResult Ask(IWin32Window owner, int cleared, int pending)
        {
            using (var dialog = new frmExportChoice(cleared, pending))
            {
                return dialog.ShowDialog(owner);
            }
        }
    }
}
