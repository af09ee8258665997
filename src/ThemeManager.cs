using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Gives a window the program's background and font.
    /// </summary>
    public static class ThemeManager
    {
        public static void ApplyTheme(Form form)
        {
            form.BackColor = Color.FromArgb(240, 248, 255);
            form.Font = new Font("Segoe UI", 9F);
        }
    }
}
