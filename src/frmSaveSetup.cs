using System;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Asks what to call a setup before it is written to disk.
    /// </summary>
    public partial class frmSaveSetup : BaseForm
    {
        // The name the setup already has when an existing one is edited. Renaming to the
        // same name must not be refused just because that name is itself taken.
        private readonly string originalName;

        public string SetupName { get; private set; }

        public frmSaveSetup(SaveSetupRequest request)
        {
            InitializeComponent();

            // Null means a new setup, so every name is checked against the saved ones.
            originalName = request.CurrentName;

            Text             = request.Heading;
            lblHeading.Text  = request.Heading;
            lblHint.Text     = request.Hint;
            btnSave.Text     = request.SaveText;
            btnSecondary.Text = request.SecondaryText;

            txtName.Text = request.SuggestedName ?? string.Empty;
        }

        private void frmSaveSetup_Shown(object sender, EventArgs e)
        {
            txtName.Focus();
            txtName.SelectAll();
            // Checks the suggested name at once, so a taken or empty suggestion shows its reason
            // and starts with Save disabled.
            CheckName();
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            CheckName();
        }

        private void CheckName()
        {
            string problem = ProblemWithName(txtName.Text.Trim());
            lblNameProblem.Text = problem ?? string.Empty;
            // The message label and the button always change together, so a visible reason always
            // means Save is off.
            btnSave.Enabled = problem == null;
        }

        // Returns the reason a name cannot be used, or null when it is fine.
        private string ProblemWithName(string name)
        {
            if (name.Length == 0)
                return "Please type a name.";

            // The setup being edited keeps its own name.
            if (originalName != null && name.Equals(originalName, StringComparison.OrdinalIgnoreCase))
                return null;

            return ImportConfigurationManager.IsNameTaken(name)
                ? "A setup with this name already exists. Please choose another name."
                : null;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Check the name again rather than rely on the button being disabled.
            string name = txtName.Text.Trim();
            if (ProblemWithName(name) != null)
                return;

            SetupName = name;
            // Setting DialogResult closes the modal dialog; SetupName is set only on this path.
            DialogResult = DialogResult.OK;
        }

        private void btnSkip_Click(object sender, EventArgs e)
        {
            // No means leaving without saving, so callers can tell it apart from OK.
            DialogResult = DialogResult.No;
        }
    }
}
