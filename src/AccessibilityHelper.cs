using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Gives screen readers a name for every control that shows text.
    /// </summary>
    public static class AccessibilityHelper
    {
        public static void ApplyAccessibilityToForm(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if (string.IsNullOrEmpty(control.AccessibleName) && !string.IsNullOrWhiteSpace(control.Text))
                    control.AccessibleName = control.Text.Replace("&", string.Empty);
                ApplyAccessibilityToForm(control);
            }
        }
    }
}
