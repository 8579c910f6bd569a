using System;
using System.Data;
using MySqlConnector;

namespace Zalribex.NFC.Management
{
    /// <summary>
    /// Base of the data access classes: runs one SQL text at a time and keeps the reader of the
    /// last query in Reader. The connection string comes from the ZALRIBEX_CONNECTION environment
    /// variable; the server is MariaDB, whose session runs in sql_mode=ORACLE.
    /// </summary>
    public class Database
    {
        /// <summary>
        /// Connection string used by every instance.
        /// </summary>
        public static string ConnectionString = Environment.GetEnvironmentVariable("ZALRIBEX_CONNECTION")
            ?? "Server=127.0.0.1;Port=3306;User ID=ci;Password=ci;Database=zalribex";

        private IDataReader reader;

        /// <summary>
        /// Reader of the last ExecQuery; it keeps its connection until it is disposed.
        /// </summary>
        protected IDataReader Reader
        {
            get { return this.reader; }
        }

        /// <summary>
        /// Message of the last error.
        /// </summary>
        public string Err { get; set; }

        /// <summary>
        /// A date in the form the DALs' TO_DATE(..., 'YYYY-MM-DD HH24:MI:SS') reads, whatever the culture.
        /// </summary>
        protected static string SqlDate(DateTime value)
        {
            return value.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        private MySqlCommand CreateCommand(string sql)
        {
            // Callers leave readers open on their error paths, so the last one is released here.
            if (this.reader != null)
            {
                this.reader.Dispose();
                this.reader = null;
            }
            MySqlConnection connection = new MySqlConnection(ConnectionString);
            try
            {
                connection.Open();
                using (MySqlCommand mode = new MySqlCommand("SET SESSION sql_mode = 'ORACLE'", connection))
                {
                    mode.ExecuteNonQuery();
                }
            }
            catch
            {
                connection.Dispose();
                throw;
            }
            return new MySqlCommand(sql, connection);
        }

        /// <summary>
        /// Runs a query and sets Reader.
        /// </summary>
        /// <returns>0(ok) -1(err)</returns>
        public int ExecQuery(string sql)
        {
            MySqlCommand command = null;
            try
            {
                command = this.CreateCommand(sql);
                this.reader = command.ExecuteReader(CommandBehavior.CloseConnection);
                return 0;
            }
            catch (Exception ex)
            {
                this.Err = ex.Message;
                if (command != null) command.Connection.Dispose();
                return -1;
            }
        }

        /// <summary>
        /// Runs a statement.
        /// </summary>
        /// <returns>affected rows(ok) -1(err)</returns>
        public int ExecNoQuery(string sql)
        {
            try
            {
                using (MySqlCommand command = this.CreateCommand(sql))
                using (command.Connection)
                {
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                this.Err = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Runs a query and returns the first column of its first row.
        /// </summary>
        /// <returns>the value as text(ok) "-1"(err)</returns>
        public string ExecSqlReturnOne(string sql)
        {
            try
            {
                using (MySqlCommand command = this.CreateCommand(sql))
                using (command.Connection)
                {
                    return Convert.ToString(command.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                this.Err = ex.Message;
                return "-1";
            }
        }
    }
}
