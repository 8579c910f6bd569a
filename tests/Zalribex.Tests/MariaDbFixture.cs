using System;
using System.Globalization;
using System.IO;
using MySqlConnector;
using Zalribex.NFC.Management;

namespace Zalribex.Tests
{
    /// <summary>
    /// Creates the database zalribex_test on the server of Database.ConnectionString, loads MQ.sql
    /// and stubs/mariadb into it and points the DALs at it.
    /// </summary>
    public class MariaDbFixture
    {
        public MariaDbFixture()
        {
            // The DALs write numbers with the current culture's minus sign ("-", not sv-SE's U+2212).
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("sv-SE") { NumberFormat = { NegativeSign = "-" } };
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(Database.ConnectionString) { Database = string.Empty };
            Execute(builder.ConnectionString, "DROP DATABASE IF EXISTS zalribex_test; CREATE DATABASE zalribex_test");
            builder.Database = "zalribex_test";
            Database.ConnectionString = builder.ConnectionString;
            Execute(Database.ConnectionString, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "MQ.sql")));
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "stubs", "mariadb"), "*.sql"))
                Execute(Database.ConnectionString, File.ReadAllText(file));
        }

        public void Execute(string connectionString, string sql)
        {
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            {
                connection.Open();
                new MySqlCommand("SET SESSION sql_mode = 'ORACLE'; " + sql, connection).ExecuteNonQuery();
            }
        }

        public void Execute(string sql)
        {
            Execute(Database.ConnectionString, sql);
        }

        public void Clear()
        {
            Execute("DELETE FROM MQ_INFO; DELETE FROM MQ_COM_TYPESET; DELETE FROM MQ_COM_IPSET; DELETE FROM MQ_ONLINE");
        }
    }
}
