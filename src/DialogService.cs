using System.Windows.Forms;
using DrawingPoint = System.Drawing.Point;

namespace ExcelToTally
{
    /// <summary>
    /// Centralized dialog and message box display service.
    /// </summary>
    public class DialogService
    {
        /// <summary>
        /// Shows a Yes/No question dialog.
        /// </summary>
        public static DialogResult ShowQuestion(string message)
        {
            return MessageBox.Show(message, "Excel To Tally", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Shows an information dialog.
        /// </summary>
        public static void ShowInfo(string info)
        {
            MessageBox.Show(info, "Excel To Tally", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Shows a debug dialog.
        /// </summary>
        public static void ShowDebug(string info)
        {
            // Shows the message with no caption or icon, unlike the other dialogs.
            MessageBox.Show(info);
        }

        /// <summary>
        /// Shows an export result summary dialog.
        /// </summary>
        public static void ShowExportResult(ExportResult exportResult)
        {
            using (var formExportResult = new frmExportResult(exportResult))
            {
                formExportResult.ShowDialog();
            }
        }

        /// <summary>
        /// Centres a form on the screen showing the application's first open form, or the primary screen.
        /// </summary>
        public static void CenterOnActiveScreen(Form form)
        {
            // Manual start position is needed, or the Location set below is ignored.
            form.StartPosition = FormStartPosition.Manual;

            // Uses the first open form, usually the main window. With no forms open, the primary
            // screen is used.
            Form parent = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            var screen = parent != null
                ? Screen.FromControl(parent)
                : Screen.PrimaryScreen;

            // A 1920x1040 working area at 0,0 with an 800x600 form gives (560, 220). A form larger
            // than the area gets a negative offset.
            form.Location = new DrawingPoint(
                screen.WorkingArea.X + (screen.WorkingArea.Width - form.Width) / 2,
                screen.WorkingArea.Y + (screen.WorkingArea.Height - form.Height) / 2);
        }
    }
}
