/*
 * Runs SqlHelper against the MySQL database that the TestDatabase fixture creates before the
 * class's first test. The mode string given to the constructor chooses a connection string, and
 * only an exact match works. One helper keeps a single command whose parameters carry over to
 * every later call until ClearSQLCommandParameters. HelperConnectionState shows how each call
 * leaves the connection: stored-procedure executes leave it open, table fills and failed commands
 * close it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;

namespace SQLHelper.Tests
{
    /// <summary>
    /// xUnit builds TestDatabase once for this class before any test runs; it creates the schema
    /// and sets the connection strings that the modes pick.
    /// </summary>
    public class SqlHelperTests : IClassFixture<TestDatabase>
    {
        [Fact]
        public void Modes_pick_their_connection_string_and_open_and_close()
        {
            var local = new SqlHelper("local");
            local.OpenConnection();
            Assert.Equal(ConnectionState.Open, local.HelperConnectionState);
            local.CloseConnection();
            Assert.Equal(ConnectionState.Closed, local.HelperConnectionState);
            // The query succeeds after CloseConnection, so table fills open the connection
            // themselves; "local" names the test database as its default.
            Assert.Equal(TestDatabase.Name, local.GetDataTableBySqlString("SELECT DATABASE()").Rows[0][0]);
            local.Dispose();

            var remote = new SqlHelper("remote");
            // "remote" connects to the server only, so there is no default database and DATABASE()
            // comes back as DBNull.
            Assert.Equal(DBNull.Value, remote.GetDataTableBySqlString("SELECT DATABASE()").Rows[0][0]);
            remote.Dispose();
        }

        [Fact]
        public void Modes_that_name_no_connection_string_fail_with_SqlHelpers_messages()
        {
            // Mode matching is case-sensitive: "Local" builds a helper but fails on open, while a
            // null mode already fails in the constructor.
            var other = new SqlHelper("Local");
            var open = Assert.Throws<Exception>(() => other.OpenConnection());
            Assert.StartsWith("Error Open SQL Connection", open.Message);

            var none = Assert.Throws<Exception>(() => new SqlHelper(null));
            // The message prefix is matched exactly as the helper spells it.
            Assert.StartsWith("Error initializing sqlheler.", none.Message);
        }

        [Fact]
        public void Stored_procedures_take_the_shared_commands_parameters_until_cleared()
        {
            var helper = new SqlHelper("local");
            helper.AddParameterToSQLCommand("@ItemName", SqlDbType.NVarChar, 50);
            helper.AddParameterToSQLCommand("@ItemQty", SqlDbType.Int);
            helper.SetSQLCommandParameterValue("@ItemName", "washer");
            helper.SetSQLCommandParameterValue("@ItemQty", 7);
            // The parameter values persist: the second call changes only @ItemQty, so it inserts
            // "washer" again with quantity 8.
            Assert.Equal(1, helper.GetExecuteNonQueryByStoredProc("add_item"));
            helper.SetSQLCommandParameterValue("@ItemQty", 8);
            Assert.Equal(1, helper.GetExecuteNonQueryByStoredProc("add_item"));
            // The connection is left open after a stored-procedure non-query.
            Assert.Equal(ConnectionState.Open, helper.HelperConnectionState);

            helper.ClearSQLCommandParameters();
            // After clearing, count_items takes only @ItemName, added here without a size.
            helper.AddParameterToSQLCommand("@ItemName", SqlDbType.NVarChar);
            helper.SetSQLCommandParameterValue("@ItemName", "washer");
            Assert.Equal(2, helper.GetExecuteScalarByStoredProc("count_items"));
            // A SQL text query uses the same shared @ItemName, returning the two inserted
            // quantities in id order.
            Assert.Equal(new object[] { 7, 8 }, new[] { 0, 1 }.Select(i => helper.GetDataTableBySqlString("SELECT qty FROM item WHERE name = @ItemName ORDER BY id").Rows[i][0]));
            helper.Dispose();
        }

        [Fact]
        public void Tables_and_readers_come_from_procedures_and_sql_text()
        {
            var helper = new SqlHelper("local");
            helper.AddParameterToSQLCommand("@ItemName", SqlDbType.NVarChar, 50);
            helper.AddParameterToSQLCommand("@ItemQty", SqlDbType.Int);
            helper.SetSQLCommandParameterValue("@ItemName", "hinge");
            helper.SetSQLCommandParameterValue("@ItemQty", 3);
            Assert.Equal(1, helper.GetExecuteNonQueryBySqlString("INSERT INTO item (name, qty) VALUES (@ItemName, @ItemQty)"));
            Assert.Equal(3, helper.GetExecuteScalarBySqlString("SELECT qty FROM item WHERE name = @ItemName"));
            // A scalar query that returns no row gives 0 rather than null.
            Assert.Equal(0, helper.GetExecuteScalarBySqlString("SELECT qty FROM item WHERE 1 = 0"));
            helper.ClearSQLCommandParameters();

            // A table fill closes the connection, even one opened beforehand.
            helper.OpenConnection();
            var table = helper.GetDataTableByStoredProc("list_items");
            Assert.Equal(ConnectionState.Closed, helper.HelperConnectionState);
            Assert.Contains(table.Rows.Cast<DataRow>(), r => "hinge".Equals(r["name"]) && 3.Equals(r["qty"]));

            // The reader is closed before the next command uses the connection.
            var reader = helper.GetReaderByStoredProc("list_items");
            var names = new List<object>();
            while (reader.Read())
                names.Add(reader["name"]);
            reader.Close();
            Assert.Contains("hinge", names);

            reader = helper.GetReaderBySQL("SELECT COUNT(*) FROM item");
            Assert.True(reader.Read());
            // MySQL returns COUNT(*) as a long; it equals the row count of the table filled above,
            // since no rows were added in between.
            Assert.Equal((long)table.Rows.Count, reader[0]);
            reader.Close();
            helper.Dispose();
            Assert.Equal(ConnectionState.Closed, helper.HelperConnectionState);
        }

        [Fact]
        public void A_failed_command_is_thrown_on_and_closes_the_connection()
        {
            var helper = new SqlHelper("local");
            helper.OpenConnection();
            // Both a failing SQL text and a missing procedure throw, and each closes the
            // connection that was opened first.
            Assert.ThrowsAny<Exception>(() => helper.GetExecuteNonQueryBySqlString("SELECT * FROM no_such_table"));
            Assert.Equal(ConnectionState.Closed, helper.HelperConnectionState);
            helper.OpenConnection();
            Assert.ThrowsAny<Exception>(() => helper.GetExecuteScalarByStoredProc("no_such_procedure"));
            Assert.Equal(ConnectionState.Closed, helper.HelperConnectionState);
            helper.Dispose();
        }
    }
}
