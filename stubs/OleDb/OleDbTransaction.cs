// Stand-in for the Windows OLE DB provider (ACE/Jet), which Mono lacks: a transaction on a
// workbook. The stand-in keeps what a connection writes until the connection closes, so there
// is nothing to commit apart.
namespace System.Data.OleDb
{
    /// <summary>
    /// A transaction begun on an <see cref="OleDbConnection"/>.
    /// </summary>
    public class OleDbTransaction
    {
        public void Commit()
        {
        }
    }
}
