// Stand-in for the Windows OLE DB provider (ACE/Jet), which Mono lacks: the parameter types the
// program names when it adds INSERT parameters.
namespace System.Data.OleDb
{
    /// <summary>
    /// The OLE DB data types the program uses, with the provider's values.
    /// </summary>
    public enum OleDbType
    {
        Integer = 3,
        Double = 5,
        LongVarWChar = 203
    }
}
