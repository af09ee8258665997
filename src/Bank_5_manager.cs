/*
 * Adds no members; everything comes from Bank_1_manager.
 */
using System.Windows.Forms;
using System.IO.Compression;

namespace ExcelToTally
{
    public class Bank_5_manager : Bank_1_manager
    {
    }
}
