/*
 * Collects the titles of visible top-level windows by having Windows enumerate every window handle
 * and filtering each one through a visibility check and a title-length check. FindAll gives
 * EnumWindows an anonymous callback that adds each non-empty title to a local list.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace ExcelToTally
{
    /// <summary>
    /// Enumerates the titles of every visible top-level window on the desktop.
    /// </summary>
    public static class VisibleWindowTitles
    {
        /// <summary>
        /// Callback shape for EnumWindows, which calls it once per top-level window handle.
        /// </summary>
        private delegate bool EnumWindowsProc(System.IntPtr window, System.IntPtr parameter);

        [DllImport("user32.dll", EntryPoint = "EnumWindows")]
        private static extern bool EnumWindows(EnumWindowsProc callback, System.IntPtr parameter);

        [DllImport("user32.dll", EntryPoint = "IsWindowVisible")]
        private static extern bool IsWindowVisible(System.IntPtr window);

        [DllImport("user32.dll", EntryPoint = "GetWindowTextLength", CharSet = CharSet.Unicode)]
        private static extern int GetWindowTextLength(System.IntPtr window);

        [DllImport("user32.dll", EntryPoint = "GetWindowText", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(System.IntPtr window, StringBuilder text, int maxCount);

        /// <summary>Titles of all visible windows that have one.</summary>
        public static List<string> FindAll()
        {
            var titles = new List<string>();

            EnumWindows(delegate(System.IntPtr window, System.IntPtr parameter)
            {
                string text = GetVisibleWindowTitle(window);
                if (!string.IsNullOrEmpty(text))
                {
                    titles.Add(text);
                }
                // Returning true lets EnumWindows move on to the next window; returning false
                // would end the enumeration here.
                return true;
            }, System.IntPtr.Zero);

            return titles;
        }

        private static string GetVisibleWindowTitle(System.IntPtr window)
        {
            if (!IsWindowVisible(window))
            {
                return null;
            }

            int length = GetWindowTextLength(window);
            // A zero length means there is no title to read, so the window is skipped before any
            // buffer is allocated.
            if (length == 0)
            {
                return null;
            }

            // The extra slot leaves room for the terminating null that GetWindowText counts in
            // maxCount. A 5-character title with capacity 5 would come back as only 4 characters.
            var builder = new StringBuilder(length + 1);
            GetWindowText(window, builder, builder.Capacity);
            return builder.ToString();
        }
    }
}
