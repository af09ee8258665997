/*
 * Writes an XML string into a file with a fixed name, placed in the same folder as the given path,
 * replacing any existing file.
 */
using System.Collections.Concurrent;
using System.Data.Odbc;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using ExcelToTally;

namespace ExcelManager
{
    public class XmlWriteManager
    {
        public const string XmlFileName = "file.xml";
        
        public static void Write(string filePath, string xml)
        {
            // Only the folder of filePath is kept; a bare file name gives an empty folder, so the
            // file lands in the current directory.
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(filePath), XmlFileName), xml);
        }
    }
}
