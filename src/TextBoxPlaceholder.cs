using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Sets the native cue banner on a Win32 edit control, so the placeholder never becomes the
    /// Text value.
    /// </summary>
    public static class TextBoxPlaceholder
    {
        /// <summary>
        /// Sets placeholder text that clears as soon as the user types.
        /// Does nothing when the text box is null or the placeholder is empty.
        /// </summary>
        public static void Set(TextBox textBox, string placeholder)
        {
            if (textBox == null || string.IsNullOrEmpty(placeholder)) return;
            // Reading Handle forces the control's handle to be created if it does not exist yet. A
            // wParam of 1 keeps the cue visible while the box has focus and stays empty.
            try
            {
                SendMessage(textBox.Handle, 0x1501, (IntPtr)1, placeholder);
            }
            catch (EntryPointNotFoundException)
            {
                // Off Windows there is no native cue banner; the box is left without one.
            }
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam);
    }
}
