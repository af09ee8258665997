// Stand-in for the Windows OLE DB provider (ACE/Jet), which Mono lacks: the schema rowset the
// program asks for, the list of a workbook's tables (its sheets).
namespace System.Data.OleDb
{
    /// <summary>
    /// Names the schema rowsets of GetOleDbSchemaTable; only Tables is used.
    /// </summary>
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }
}
