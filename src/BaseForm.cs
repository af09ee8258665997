using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// The base of the program's windows: Escape closes them, and a window with unsaved work asks
    /// before it closes.
    /// </summary>
    public class BaseForm : Form
    {
        /// <summary>
        /// When true, closing the window by the user asks ConfirmClose first.
        /// </summary>
        public bool ConfirmBeforeClose { get; set; }

        /// <summary>
        /// Whether Escape closes the window.
        /// </summary>
        protected virtual bool CloseOnEscape => true;

        /// <summary>
        /// Asked before a window with unsaved work closes; false keeps it open.
        /// </summary>
        protected virtual bool ConfirmClose()
        {
            return DialogService.ShowQuestion("You have unsaved changes. Close anyway?") == DialogResult.Yes;
        }

        protected void ApplyTheme()
        {
            ThemeManager.ApplyTheme(this);
        }

        /// <summary>
        /// Adds the program's version to the window title.
        /// </summary>
        protected void ShowVersionInTitle()
        {
            Text += " - v" + Application.ProductVersion;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape && CloseOnEscape)
            {
                Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (ConfirmBeforeClose && e.CloseReason == CloseReason.UserClosing && !ConfirmClose())
                e.Cancel = true;
            base.OnFormClosing(e);
        }
    }
}
