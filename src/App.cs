using System.IO;

namespace ExcelToTally
{
    /// <summary>
    /// Places the program keeps for its own work while it runs.
    /// </summary>
    public static class App
    {
        /// <summary>
        /// The folder that holds the working copies of the workbooks being read, so a workbook
        /// that Excel holds open is read from a copy and never from the file itself.
        /// </summary>
        public static string ReadBuffer
        {
            get { return Path.Combine(FilePathManager.GetDataFolderPath(), "ReadBuffer"); }
        }
    }
}
