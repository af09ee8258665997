using System;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// First start with no licence: the user starts a free trial (frmTrialActivation) or enters a
    /// key (frmProductKey). The gateway closes with Yes only when one of them succeeded; Back on
    /// the trial screen comes back here.
    /// </summary>
    public partial class frmWelcomeGateway : BaseForm
    {
        private readonly string _trialPath;

        /// <param name="trialPath">Where a new trial licence is written.</param>
        public frmWelcomeGateway(string trialPath)
        {
            InitializeComponent();
            _trialPath = trialPath;
        }

        private void frmWelcomeGateway_Load(object sender, EventArgs e)
        {
            Icon = Properties.Resources.icon;
            lblTrialNote.Text = $"All Premium features free for {AppConstants.TRIAL_PERIOD_DAYS} days.";
        }

        private void btnStartTrial_Click(object sender, EventArgs e)
        {
            try
            {
                // Back on the trial screen (Retry) or closing it leaves the gateway open.
                using (var trial = new frmTrialActivation(_trialPath))
                {
                    if (trial.ShowDialog(this) == DialogResult.Yes)
                        DialogResult = DialogResult.Yes;
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void btnEnterKey_Click(object sender, EventArgs e)
        {
            try
            {
                using (var productKey = new frmProductKey())
                {
                    if (productKey.ShowDialog(this) == DialogResult.OK)
                        DialogResult = DialogResult.Yes;
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }
    }
}
