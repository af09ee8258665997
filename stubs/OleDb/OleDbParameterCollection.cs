// Stand-in for the Windows OLE DB provider (ACE/Jet), which Mono lacks: the parameters of a
// command, matched to its "?" markers by position (names are not used, as with the provider).
using System.Collections.Generic;

namespace System.Data.OleDb
{
    /// <summary>
    /// The positional parameters of an <see cref="OleDbCommand"/>.
    /// </summary>
    public class OleDbParameterCollection
    {
        private readonly List<OleDbParameter> parameters = new List<OleDbParameter>();

        public OleDbParameter this[int index]
        {
            get { return parameters[index]; }
        }

        public OleDbParameter Add(string name, OleDbType type)
        {
            OleDbParameter parameter = new OleDbParameter();
            parameters.Add(parameter);
            return parameter;
        }

        public OleDbParameter AddWithValue(string name, object value)
        {
            OleDbParameter parameter = Add(name, OleDbType.LongVarWChar);
            parameter.Value = value;
            return parameter;
        }

        public void Clear()
        {
            parameters.Clear();
        }
    }
}
