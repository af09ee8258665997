// Stand-in for the Windows OLE DB provider (ACE/Jet), which Mono lacks: one positional "?"
// parameter of a command.
namespace System.Data.OleDb
{
    /// <summary>
    /// The value that fills one "?" marker, in the order the parameters were added.
    /// </summary>
    public class OleDbParameter
    {
        public object Value { get; set; }
    }
}
