// Zalribex example: creates the database named in ZALRIBEX_CONNECTION (default zalribex on
// 127.0.0.1, user ci/ci), loads MQ.sql and stubs/mariadb into it, then inserts a message type and
// two messages, lists the waiting messages in priority order and changes a status.
using System;
using System.Globalization;
using System.IO;
using MySqlConnector;
using Zalribex.HISFC.Management.MQ;
using Zalribex.HISFC.Object.MQ;
using Zalribex.NFC.Management;

// The DALs write numbers through the current culture. sv-SE's minus sign (U+2212) is set to "-",
// which MariaDB reads as a number.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("sv-SE") { NumberFormat = { NegativeSign = "-" } };

MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(Database.ConnectionString);
string name = builder.Database;
builder.Database = string.Empty;
using (MySqlConnection connection = new MySqlConnection(builder.ConnectionString))
{
    connection.Open();
    string setup = $"DROP DATABASE IF EXISTS {name}; CREATE DATABASE {name}; USE {name}; SET SESSION sql_mode = 'ORACLE';";
    new MySqlCommand(setup, connection).ExecuteNonQuery();
    new MySqlCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "MQ.sql")), connection).ExecuteNonQuery();
    foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "stubs", "mariadb"), "*.sql"))
        new MySqlCommand(File.ReadAllText(file), connection).ExecuteNonQuery();
}

OracleMessageTypeDAL types = new OracleMessageTypeDAL();
MessageTypeSet type = new MessageTypeSet { MqTypeCode = "3", MqName = "普通消息", LifeTime = "60", FeeBack = "5", OperDate = DateTime.Now, OperCode = "admin" };
Console.WriteLine($"InsertMsgType: {types.InsertMsgType(type)}");

IMessageDAL messages = new MessageDALFactory().CreateMessageDAL();
foreach ((string msgName, int priority) in new[] { ("Lab result ready", 5), ("Urgent order", 1) })
{
    Message message = new Message { MsgName = msgName, Priority = priority, DeptCode = "0101", TargetDeptCode = "0202", Msg = msgName, PublishDateTime = DateTime.Now, OperCode = "admin" };
    message.MessageType.ID = "3";
    Console.WriteLine($"InsertMessage '{msgName}' (priority {priority}): {messages.InsertMessage(message)}");
}

Console.WriteLine("Waiting messages:");
foreach (Message message in messages.QueryMessages())
    Console.WriteLine($"  {message.Id} {message.MsgName} priority={message.Priority} type={message.MessageType.ID} {message.MessageType.Name} status={message.Status} published={message.PublishDateTime} lifetime={message.LifeTime}");

Message first = messages.QueryMessages()[0];
Console.WriteLine($"UpdateMessageStatus {first.Id} -> S: {messages.UpdateMessageStatus(first, "S")}");
Console.WriteLine("Waiting messages:");
foreach (Message message in messages.QueryMessages())
    Console.WriteLine($"  {message.Id} {message.MsgName} priority={message.Priority} status={message.Status}");
