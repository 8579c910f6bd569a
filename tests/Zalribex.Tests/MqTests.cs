/*
 * Tests the message-queue data access classes against a database fixture that the whole class
 * shares. The constructor clears the tables before each test. Helpers build a message type, a
 * message sent from department 0101 to 0202 with type "1", and an IP registration with destination
 * type "N", all stamped with one fixed operation date so that read-back dates compare exactly. The
 * tests cover inserting, listing, status changes and target-IP lookup for messages, plus insert,
 * update, list and delete for types, IPs and online computers.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;
using Zalribex.HISFC.Management.MQ;
using Zalribex.HISFC.Object.MQ;

namespace Zalribex.Tests
{
    public class MqTests : IClassFixture<MariaDbFixture>
    {
        /// <summary>
        /// The date has whole seconds, so a value stored and read back can be compared with
        /// Assert.Equal.
        /// </summary>
        private static readonly DateTime Date = new DateTime(2024, 1, 2, 3, 4, 5);

        private readonly MariaDbFixture db;

        public MqTests(MariaDbFixture db)
        {
            this.db = db;
            // xUnit builds a new test-class instance for every test, so clearing here gives each
            // test empty tables even though the fixture is shared.
            db.Clear();
        }

        private static MessageTypeSet TypeSet(string code)
        {
            return new MessageTypeSet { MqTypeCode = code, MqName = "系统消息", LifeTime = "60", FeeBack = "5", OperDate = Date, OperCode = "admin" };
        }

        private static Message NewMessage(string name, int priority)
        {
            Message message = new Message { MsgName = name, Priority = priority, DeptCode = "0101", TargetDeptCode = "0202", PublishDateTime = Date, Msg = "text" };
            // ID "1" ties the message to the type inserted with code "1"; the type name and
            // lifetime read back later come from that type.
            message.MessageType.ID = "1";
            return message;
        }

        private static MessageIP Ip(string ip, string deptCode)
        {
            MessageIP messageIp = new MessageIP { Ip = ip, DeptCode = deptCode, DeptName = "Ward", IsValidFlag = true, OperDate = Date, Memo = "first" };
            messageIp.DestinationType.ID = "N";
            return messageIp;
        }

        [Fact]
        public void Messages_AreInsertedReadBackUpdatedAndFindTheirTargetIps()
        {
            IMessageDAL dal = new MessageDALFactory().CreateMessageDAL();
            new OracleMessageTypeDAL().InsertMsgType(TypeSet("1"));
            // A negative priority is accepted and is expected to be returned unchanged.
            Assert.Equal(1, dal.InsertMessage(NewMessage("Order", -2)));

            // QueryMessages must list exactly one message, which GetMessage then loads in full.
            Message got = dal.GetMessage(Assert.Single(dal.QueryMessages()));
            // A new message is expected to read back with status "W" and the lifetime "60" taken
            // from its type.
            Assert.Equal(("Order", "1", "系统消息", Date, -2, "W", "60"), (got.MsgName, got.MessageType.ID, got.MessageType.Name, got.PublishDateTime, got.Priority, got.Status, got.LifeTime));

            // A message read back and saved again keeps its name and type.
            Assert.Equal(1, dal.InsertMessage(got));
            Assert.All(dal.QueryMessages(), m => Assert.Equal(("Order", "1"), (m.MsgName, m.MessageType.ID)));

            // After the status becomes "S", loading the message again is expected to yield one
            // with no Id.
            Assert.Equal(1, dal.UpdateMessageStatus(got, "S"));
            Assert.Null(dal.GetMessage(got).Id);

            // One IP is registered for each department, and only the target department's IP may
            // come back, because the message is sent from 0101 to 0202.
            new OracleIPDAL().InsertIp(Ip("10.0.0.2", "0202"));
            new OracleIPDAL().InsertIp(Ip("10.0.0.1", "0101"));
            // QueryDestIP returns an untyped collection, hence the Cast to string.
            Assert.Equal(new[] { "10.0.0.2" }, dal.QueryDestIP(got).Cast<string>());
        }

        [Fact]
        public void QueryMessages_ListsOnlyWaitingMessagesLowestPriorityFirst()
        {
            IMessageDAL dal = new MessageDALFactory().CreateMessageDAL();
            new OracleMessageTypeDAL().InsertMsgType(TypeSet("1"));
            foreach (int priority in new[] { 3, 1, 4, 2 })
                dal.InsertMessage(NewMessage("p" + priority, priority));
            // Moving p3 to status "S" takes it out of the waiting list.
            dal.UpdateMessageStatus(dal.QueryMessages().First(m => m.MsgName == "p3"), "S");

            // Messages were inserted in priority order 3, 1, 4, 2, and the remaining ones must
            // come back in ascending priority.
            Assert.Equal(new[] { "p1", "p2", "p4" }, dal.QueryMessages().Select(m => m.MsgName));
        }

        [Fact]
        public void MessageTypes_AreInsertedUpdatedListedAndFoundForAMessage()
        {
            OracleMessageTypeDAL dal = new OracleMessageTypeDAL();
            MessageTypeSet set = TypeSet("2");
            Assert.Equal(1, dal.InsertMsgType(set));
            // A second insert of the same code returns -1 and leaves text mentioning a duplicate
            // in Err, rather than throwing.
            Assert.Equal(-1, dal.InsertMsgType(set));
            Assert.Contains("Duplicate", dal.Err);

            set.LifeTime = "90";
            set.OperDate = Date.AddDays(1);
            // The date is written in TO_DATE's form under a culture that writes dates otherwise.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            try
            {
                Assert.Equal(1, dal.UpdateMsgType(set));
                MessageTypeSet listed = Assert.Single(dal.QueryMessageTypes());
                Assert.Equal(("90", Date.AddDays(1)), (listed.LifeTime, listed.OperDate));
            }
            finally
            {
                // The culture is restored in finally, so a failing assertion does not leave later
                // tests running under en-US.
                CultureInfo.CurrentCulture = culture;
            }

            Message message = new Message();
            message.MessageType.ID = "2";
            // GetMessageType finds the type through the message's MessageType.ID alone.
            Assert.Equal("系统消息", dal.GetMessageType(message).MqName);
        }

        [Fact]
        public void Ips_AreInsertedUpdatedListedByTargetDepartmentAndDeleted()
        {
            OracleIPDAL dal = new OracleIPDAL();
            MessageIP ip = Ip("10.0.0.5", "0202");
            Assert.Equal(1, dal.InsertIp(ip));
            // An IP in another department gives the target lookup a row to leave out and leaves
            // one row after the delete.
            dal.InsertIp(Ip("10.0.0.6", "0101"));
            ip.Memo = "second";
            Assert.Equal(1, dal.UpdateIp(ip));

            MessageIP listed = dal.QueryIp().Single(i => i.Ip == "10.0.0.5");
            // The type name is expected to be filled in from destination type "N", although the
            // helper set only its ID.
            Assert.Equal(("second", "N", "护士站", true, Date), (listed.Memo, listed.DestinationType.ID, listed.DestinationType.Name, listed.IsValidFlag, listed.OperDate));

            // The sender is 0101; the typed counterpart of QueryDestIP lists the target's IPs.
            Assert.Equal("10.0.0.5", Assert.Single(dal.QueryDeptIP(NewMessage("Order", 1))).Ip);

            // Only this IP's row is removed, as the single remaining listing confirms.
            Assert.Equal(1, dal.DeleteIp(ip));
            Assert.Equal("10.0.0.6", Assert.Single(dal.QueryIp()).Ip);
        }

        [Fact]
        public void UpdateIp_IsRefusedWhenTheIpStandsOnMoreThanOneRow()
        {
            OracleIPDAL dal = new OracleIPDAL();
            dal.InsertIp(Ip("10.0.0.7", "0101"));
            MessageIP ip = Ip("10.0.0.7", "0202");
            dal.InsertIp(ip);
            ip.Memo = "second";

            // Two rows share the IP, so the update returns -2 and changes neither row, as the next
            // check confirms.
            Assert.Equal(-2, dal.UpdateIp(ip));
            Assert.All(dal.QueryIp(), i => Assert.Equal("first", i.Memo));
        }

        [Fact]
        public void AddOnlineComputer_InsertsOnFirstLoginAndRefreshesTheTimeAfter()
        {
            OracleOnlineComputerDAL dal = new OracleOnlineComputerDAL();
            OnlineComputer computer = new OnlineComputer { IP = "10.0.0.9", DeptCode = "0202", DeptName = "Ward", IdentityFlag = "1" };
            Assert.Equal(1, dal.AddOnlineComputer(computer));
            // Clearing the login time lets the test see whether the second call sets it again.
            db.Execute("UPDATE MQ_ONLINE SET LOGIN_DATETIME = NULL");
            computer.DeptName = "Other";
            // The second call for the same IP also returns 1, but the row keeps DeptName "Ward",
            // so it refreshes the login time without overwriting the department name.
            Assert.Equal(1, dal.AddOnlineComputer(computer));

            OnlineComputer online = (OnlineComputer)Assert.Single(dal.QueryAllOnlineInfo());
            Assert.Equal(("10.0.0.9", "Ward", "1", "1"), (online.IP, online.DeptName, online.IdentityFlag, online.OnlineFlag));
            // The login time must have been set again after it was cleared.
            Assert.NotEqual(DateTime.MinValue, online.LoninTime);
            dal.AddOnlineComputer(new OnlineComputer { IP = "10.0.0.8", DeptCode = "0303", DeptName = "Desk", IdentityFlag = "0" });
            // The sender list for the first computer is expected to contain only the other online
            // computer, not the computer itself.
            Assert.Equal("10.0.0.8", ((OnlineComputer)Assert.Single(dal.QuerySenderList(computer))).IP);
        }
    }
}
