using System.Windows.Forms;
using System.IO.Compression;

namespace ExcelToTally
{
    /// <summary>
    /// Adds nothing and inherits all behaviour from Bank_1_manager.
    /// </summary>
    public class Bank_6_manager : Bank_1_manager
    {
        // Inherits all methods from Bank_1_manager
    }
}
