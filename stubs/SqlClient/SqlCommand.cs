// Stand-in for System.Data.SqlClient.SqlCommand (SQL Server is not at hand): the members SqlHelper calls,
// handing on to a MySqlConnector command; a stored procedure runs as a MariaDB procedure of the same name.
using MySqlConnector;

namespace System.Data.SqlClient
{
    public sealed class SqlCommand : IDisposable
    {
        internal readonly MySqlCommand Inner = new MySqlCommand();
        private SqlConnection connection;

        public SqlCommand()
        {
            Parameters = new SqlParameterCollection(Inner.Parameters);
        }

        public SqlCommand(string cmdText, SqlConnection connection) : this()
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public SqlParameterCollection Parameters { get; }

        public string CommandText
        {
            get => Inner.CommandText;
            set => Inner.CommandText = value;
        }

        public CommandType CommandType
        {
            get => Inner.CommandType;
            set => Inner.CommandType = value;
        }

        public int CommandTimeout
        {
            get => Inner.CommandTimeout;
            set => Inner.CommandTimeout = value;
        }

        public SqlConnection Connection
        {
            get => connection;
            set
            {
                connection = value;
                Inner.Connection = value?.Inner;
            }
        }

        public object ExecuteScalar() => Inner.ExecuteScalar();

        public int ExecuteNonQuery() => Inner.ExecuteNonQuery();

        public SqlDataReader ExecuteReader() => new SqlDataReader(Inner.ExecuteReader());

        public void Dispose() => Inner.Dispose();
    }
}
