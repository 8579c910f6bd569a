// Stand-in for System.Data.SqlClient.SqlConnection (SQL Server is not at hand): the members SqlHelper calls,
// handing on to a MySqlConnector connection. The connection string keeps its SQL Server keywords
// (Data Source, Initial Catalog, User ID, Password), which MySqlConnector also reads.
using System.Data;
using MySqlConnector;

namespace System.Data.SqlClient
{
    public sealed class SqlConnection : IDisposable
    {
        internal readonly MySqlConnection Inner;

        public SqlConnection(string connectionString)
        {
            Inner = new MySqlConnection(connectionString);
        }

        public ConnectionState State => Inner.State;

        public void Open()
        {
            // An empty connection string names no server: fail here, where MySqlConnector would try localhost.
            if (string.IsNullOrEmpty(Inner.ConnectionString))
                throw new InvalidOperationException("No connection string is set.");
            Inner.Open();
        }

        public void Close() => Inner.Close();

        public void Dispose() => Inner.Dispose();
    }
}
