// Stand-in for System.Data.SqlClient.SqlDataReader (SQL Server is not at hand): the members the callers of
// SqlHelper's GetReaderBySQL / GetReaderByStoredProc use, handing on to a MySqlConnector reader.
using MySqlConnector;

namespace System.Data.SqlClient
{
    public sealed class SqlDataReader : IDisposable
    {
        private readonly MySqlDataReader inner;

        internal SqlDataReader(MySqlDataReader inner)
        {
            this.inner = inner;
        }

        public object this[int ordinal] => inner[ordinal];

        public object this[string name] => inner[name];

        public bool Read() => inner.Read();

        public void Close() => inner.Close();

        public void Dispose() => inner.Dispose();
    }
}
