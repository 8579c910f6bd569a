using System;
using System.IO;
using System.Linq;
using MySqlConnector;
using SystemLibrary;

namespace SQLHelper.Tests
{
    /// <summary>Creates the sqlhelper_test database from schema.sql on the MariaDB that .ci/run starts
    /// (SQLHELPER_TEST_SERVER overrides the server), and points PublicParameter's connection strings at it:
    /// "local" names the database, "remote" only the server.</summary>
    public sealed class TestDatabase
    {
        public const string Name = "sqlhelper_test";

        public TestDatabase()
        {
            var server = Environment.GetEnvironmentVariable("SQLHELPER_TEST_SERVER") ?? "Data Source=127.0.0.1;User ID=ci;Password=ci";
            using (var connection = new MySqlConnection(server))
            {
                connection.Open();
                var statements = new[] { $"DROP DATABASE IF EXISTS {Name}", $"CREATE DATABASE {Name}", $"USE {Name}" }
                    .Concat(string.Join("\n", File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "schema.sql")).Where(l => !l.StartsWith("--"))).Split(';'))
                    .Where(s => s.Trim().Length > 0);
                foreach (var statement in statements)
                    using (var command = new MySqlCommand(statement, connection))
                        command.ExecuteNonQuery();
            }
            PublicParameter.ServerConnectionString = server;
            PublicParameter.LocalConnectionString = server + ";Initial Catalog=" + Name;
        }
    }
}
