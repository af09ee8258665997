using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Puts a window that guards the program, such as the lock screen, above every other window.
    /// </summary>
    public static class TurnOverMode
    {
        public static void ApplyToForm(Form form)
        {
            form.TopMost = true;
            form.ShowInTaskbar = true;
        }
    }
}
