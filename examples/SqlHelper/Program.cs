// Example: SqlHelper against the connection string given as the first argument ("local" mode).
// Creates a table and a procedure, inserts through the procedure with parameters, then reads the rows
// back with SQL text, as a table and through a reader.
using System;
using System.Data;
using SQLHelper;
using SystemLibrary;

PublicParameter.LocalConnectionString = args[0];
var helper = new SqlHelper("local");
helper.OpenConnection();
helper.GetExecuteNonQueryBySqlString("DROP PROCEDURE IF EXISTS add_sample_item");
helper.GetExecuteNonQueryBySqlString("DROP TABLE IF EXISTS sample_item");
helper.GetExecuteNonQueryBySqlString("CREATE TABLE sample_item (id INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(50) NOT NULL, qty INT)");
helper.GetExecuteNonQueryBySqlString("CREATE PROCEDURE add_sample_item(IN ItemName VARCHAR(50), IN ItemQty INT) INSERT INTO sample_item (name, qty) VALUES (ItemName, ItemQty)");

helper.AddParameterToSQLCommand("@ItemName", SqlDbType.NVarChar, 50);
helper.AddParameterToSQLCommand("@ItemQty", SqlDbType.Int);
foreach (var (name, qty) in new[] { ("bolt", 12), ("nut", 30) })
{
    helper.SetSQLCommandParameterValue("@ItemName", name);
    helper.SetSQLCommandParameterValue("@ItemQty", qty);
    Console.WriteLine($"add_sample_item {name}, {qty}: {helper.GetExecuteNonQueryByStoredProc("add_sample_item")} row");
}
helper.ClearSQLCommandParameters();

Console.WriteLine("As a table:");
foreach (DataRow row in helper.GetDataTableBySqlString("SELECT id, name, qty FROM sample_item ORDER BY id").Rows)
    Console.WriteLine($"  {row["id"]} {row["name"]} {row["qty"]}");

Console.WriteLine("Through a reader:");
var reader = helper.GetReaderBySQL("SELECT name, qty FROM sample_item ORDER BY id");
while (reader.Read())
    Console.WriteLine($"  {reader["name"]} {reader["qty"]}");
reader.Close();
helper.Dispose();
