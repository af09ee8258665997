using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// The green, flat button used for the main action of a screen.
    /// </summary>
    public class PrimaryButton : Button
    {
        public static readonly Color PrimaryGreen = Color.FromArgb(40, 167, 69);
        public static readonly Color PrimaryGreenHover = Color.FromArgb(34, 139, 58);

        public PrimaryButton()
        {
            BackColor = PrimaryGreen;
            ForeColor = Color.White;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            FlatAppearance.MouseOverBackColor = PrimaryGreenHover;
            Cursor = Cursors.Hand;
            UseVisualStyleBackColor = false;
        }
    }
}
