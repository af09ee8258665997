/*
 * Loads the program's icon and images from the resources embedded in the assembly, by file name.
 * Each property opens a fresh stream and builds a new Icon or Bitmap every time it is read, so
 * nothing is cached between reads.
 */
using System.Drawing;
using System.IO;

namespace ExcelToTally.Properties
{
    /// <summary>
    /// The program's images, embedded from Properties/Images. They are blank placeholders: the
    /// original artwork is not part of the source.
    /// </summary>
    internal static class Resources
    {
        internal static Icon icon => new Icon(Open("icon.ico"));
        internal static Bitmap sheet => Image("sheet.png");
        internal static Bitmap addpc => Image("addpc.png");
        internal static Bitmap undo => Image("undo.png");
        internal static Bitmap icons8_help_20 => Image("icons8_help_20.png");
        internal static Bitmap icons8_delete_22 => Image("icons8_delete_22.png");
        internal static Bitmap icons8_synchronize_16 => Image("icons8_synchronize_16.png");
        internal static Bitmap gst_row_wise_example => Image("gst_row_wise_example.png");
        internal static Bitmap gst_column_wise_example => Image("gst_column_wise_example.png");

        /// <summary>
        /// Every call returns a new Bitmap, so a caller that keeps one owns it and must dispose it.
        /// </summary>
        private static Bitmap Image(string name) => new Bitmap(Open(name));

        /// <summary>
        /// The resource name is the namespace path plus the file name, so "sheet.png" opens
        /// "ExcelToTally.Properties.Images.sheet.png".
        /// </summary>
        private static Stream Open(string name) =>
            typeof(Resources).Assembly.GetManifestResourceStream("ExcelToTally.Properties.Images." + name);
    }
}
