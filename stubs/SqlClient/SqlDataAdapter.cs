// Stand-in for System.Data.SqlClient.SqlDataAdapter (SQL Server is not at hand): fills a DataSet from a
// SqlCommand, handing on to MySqlConnector's data adapter.
using MySqlConnector;

namespace System.Data.SqlClient
{
    public sealed class SqlDataAdapter
    {
        private readonly SqlCommand selectCommand;

        public SqlDataAdapter(SqlCommand selectCommand)
        {
            this.selectCommand = selectCommand;
        }

        public int Fill(DataSet dataSet)
        {
            using (var adapter = new MySqlDataAdapter(selectCommand.Inner))
                return adapter.Fill(dataSet);
        }
    }
}
