/*
 * Contract that turns a DataTable plus an ExtraInfo into an XML string.
 */
using System.Data;
using ExcelToTally.Helper;

namespace ExcelToTally
{
    public interface IAccount
    {
        string ConvertToXml(DataTable table, ExtraInfo info);
    }
}
