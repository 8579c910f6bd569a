/*
 * Stores and reads queued messages in MQ_INFO through string-formatted Oracle SQL, using the
 * inherited Database members ExecQuery, Reader, ExecNoQuery, SqlDate and Err. InsertMessage always
 * starts a message in status 'W', and both read queries select only 'W' rows joined to
 * MQ_COM_TYPESET, which supplies each message's lifetime and feedback values. Moving a message to
 * another status with UpdateMessageStatus is what takes it out of those reads. QueryDestIP maps a
 * message's target department to IP addresses in MQ_COM_IPSET. Exceptions caught while building
 * SQL or mapping rows are stored in Err and become null for reads or -1 for writes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Zalribex.NFC.Management;
using Zalribex.NFC.Function;
using Zalribex.HISFC.Object.MQ;

namespace Zalribex.HISFC.Management.MQ
{
	/// <summary>
	/// <br>[功能描述: 消息(OrderMessage)数据获取]</br>
	/// </summary>
	public class OracleMessageDAL : Database, IMessageDAL
	{
		#region 变量

		/// <summary>
		/// 根据查询条件查询消息对象SQL语句(.{D21E36A4-8050-4b52-A85F-36E305BBFD54})
		/// </summary>
		private readonly string GetMessageSql="SELECT MQ_INFO.ID,MQ_INFO.NAME,MQ_INFO.MEMO,MQ_INFO.STATUS,MQ_INFO.TYPE,MQ_INFO.ORIGIN_SYSTEM,MQ_INFO.TARGET_SYSTEM,MQ_INFO.DEPT_CODE,MQ_INFO.DEPT_NAME,MQ_INFO.TARGET_DEPT_CODE,MQ_INFO.TARGET_DEPT_NAME,MQ_INFO.INDEX1,MQ_INFO.INDEX2,MQ_INFO.OPER_CODE,MQ_INFO.OPER_DATE,MQ_INFO.PRIORITY,MQ_INFO.MESSAGE,MQ_INFO.FLAG,MQ_INFO.ORIGIN_IP,MQ_COM_TYPESET.LIFE_TIME,MQ_COM_TYPESET.FEEBACK FROM MQ_INFO,MQ_COM_TYPESET WHERE MQ_INFO.STATUS = '{0}' AND MQ_INFO.ID = '{1}' AND MQ_INFO.TYPE = MQ_COM_TYPESET.MQ_TYPECODE ORDER BY PRIORITY";

		/// <summary>
		/// 根据目标科室查询IP地址SQL语句(.{F47665DF-99F8-46e8-BA02-A6851CA60E28})
		/// </summary>
		private readonly string GetDestIPSql="SELECT IP FROM MQ_COM_IPSET WHERE DEPT_CODE = '{0}'";

		/// <summary>
		/// 查询所有指定状态的消息SQL语句(.{41B02ED5-E4E4-4424-80C3-BF910C63B1D2})
		/// </summary>
		private readonly string GetAllMessageSql="SELECT MQ_INFO.ID,MQ_INFO.NAME,MQ_INFO.MEMO,MQ_INFO.STATUS,MQ_INFO.TYPE,MQ_INFO.ORIGIN_SYSTEM,MQ_INFO.TARGET_SYSTEM,MQ_INFO.DEPT_CODE,MQ_INFO.DEPT_NAME,MQ_INFO.TARGET_DEPT_CODE,MQ_INFO.TARGET_DEPT_NAME,MQ_INFO.INDEX1,MQ_INFO.INDEX2,MQ_INFO.OPER_CODE,MQ_INFO.OPER_DATE,MQ_INFO.PRIORITY,MQ_INFO.MESSAGE,MQ_INFO.FLAG,MQ_INFO.ORIGIN_IP,MQ_COM_TYPESET.LIFE_TIME,MQ_COM_TYPESET.FEEBACK FROM MQ_INFO,MQ_COM_TYPESET WHERE STATUS ='{0}' AND MQ_INFO.TYPE = MQ_COM_TYPESET.MQ_TYPECODE ORDER BY PRIORITY";

		/// <summary>
		/// 更新消息状态SQL语句(.{B9224C07-4F6B-4528-ABEE-E8576BD22E22})
		/// </summary>
		private readonly string UpdateMessageSql= "UPDATE MQ_INFO SET STATUS ='{0}' WHERE ID ='{1}'";

		/// <summary>
		/// 插入消息SQL语句(.{793CC804-7324-420e-AF03-4D57A711998A})
		/// </summary>
		private readonly string InsertMessageSql="INSERT INTO MQ_INFO(ID,NAME,MEMO,STATUS,TYPE,ORIGIN_SYSTEM,TARGET_SYSTEM,DEPT_CODE,DEPT_NAME,TARGET_DEPT_CODE,TARGET_DEPT_NAME,INDEX1,INDEX2,OPER_CODE,OPER_DATE,PRIORITY,MESSAGE,FLAG,ORIGIN_IP) VALUES (SEQ_MQ_INFO_ID.NEXTVAL,'{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}','{12}',TO_DATE('{13}','YYYY-MM-DD HH24:MI:SS'),'{14}','{15}','{16}','{17}')";

		#endregion

		#region 方法

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="value">原值</param>
		/// <returns>转义后的字符串</returns>
		private static string Escape(object value)
		{
			// Doubles single quotes so the value stays within its quoted literal (a'b becomes
			// a''b); null becomes empty text, written as '' rather than NULL.
			return value == null ? string.Empty : value.ToString().Replace("'", "''");
		}

		#region 消息操作


		/// <summary>
		/// 根据查询条件查询消息对象
		/// </summary>
		/// <param name="msg">消息对象(只有ID，状态可用，一般用于订阅返回)</param>
		/// <returns>消息对象(ok) null(err)</returns>
		public Message GetMessage(Message msg)
		{
			// Built before querying, so an unknown ID, a status other than 'W' or a type code with
			// no MQ_COM_TYPESET row all return this unfilled Message rather than null; null means
			// an error.
			Message myMsg = new Message();
			string strSql = string.Empty;
			try
			{
				// The status is fixed to 'W' (a char, formatted as W), the same value
				// InsertMessage writes and QueryMessages selects; only the ID comes from the
				// argument.
				strSql = string.Format(this.GetMessageSql, 'W', Escape(msg.Id));
			}
			catch (Exception ex)
			{
				Err = ex.Message;
				return null;
			}
			// A -1 from ExecQuery is treated as failure and returned as null without setting Err
			// here.
			if (this.ExecQuery(strSql) == -1)
			{
				return null;
			}
			// Only the first row is mapped. Reader positions follow the SELECT list of
			// GetMessageSql: 0–18 are MQ_INFO columns, and 19–20 are LIFE_TIME and FEEBACK from
			// the joined type row. Inserting a column into the SELECT shifts every later index.
			if (this.Reader.Read())
			{
				try
				{
					// 消息ID
					if (!this.Reader.IsDBNull(0)) myMsg.Id = this.Reader.GetValue(0).ToString();
					// 消息名称
					if (!this.Reader.IsDBNull(1)) myMsg.MsgName = this.Reader.GetValue(1).ToString();
					// 消息描述
					if (!this.Reader.IsDBNull(2)) myMsg.MsgMemo = this.Reader.GetValue(2).ToString();
					// 消息状态
					if (!this.Reader.IsDBNull(3)) myMsg.Status = this.Reader.GetValue(3).ToString();
					// 消息类型
                    if (!this.Reader.IsDBNull(4))
                    {
                        // The raw code is kept as MessageType.ID; the switch below only adds a
                        // display name.
                        string type = this.Reader.GetValue(4).ToString();
                        myMsg.MessageType.ID = type;
                        // Codes 1, 2 and 3 map to SYSTEM, SERVER and COMMON. Any other code, e.g.
                        // 4, leaves Name as it was when the Message was built and raises no error.
                        switch (type)
                        { 
                            case "1":
                                myMsg.MessageType.Name = myMsg.MessageType.GetName( EnumMessageType.SYSTEM);
                                break;
                            case "2":
                                myMsg.MessageType.Name = myMsg.MessageType.GetName(EnumMessageType.SERVER);
                                break;
                            case "3":
                                myMsg.MessageType.Name = myMsg.MessageType.GetName(EnumMessageType.COMMON);
                                break;
                        
                        }
                       
                    }
                    // 来源系统
					if (!this.Reader.IsDBNull(5)) myMsg.OriginSystem = this.Reader.GetValue(5).ToString();
					//　目的系统
					if (!this.Reader.IsDBNull(6)) myMsg.TargetSystem = this.Reader.GetValue(6).ToString();
					// 发布者
					if (!this.Reader.IsDBNull(7)) myMsg.DeptCode = this.Reader.GetValue(7).ToString();
                    if (!this.Reader.IsDBNull(8)) myMsg.DeptName = this.Reader.GetValue(8).ToString();
					// 接收者
                    if (!this.Reader.IsDBNull(9)) myMsg.TargetDeptCode = this.Reader.GetValue(9).ToString();
                    if (!this.Reader.IsDBNull(10)) myMsg.TargetDeptName = this.Reader.GetValue(10).ToString();
					// 索引1
					if (!this.Reader.IsDBNull(11)) myMsg.Index1 = this.Reader.GetValue(11).ToString();
					// 索引2
					if (!this.Reader.IsDBNull(12)) myMsg.Index2 = this.Reader.GetValue(12).ToString();
					// 插入消息操作员
					if (!this.Reader.IsDBNull(13)) myMsg.OperCode = this.Reader.GetValue(13).ToString();
					// 消息插入时间
					if (!this.Reader.IsDBNull(14)) myMsg.PublishDateTime = NConvert.ToDateTime(this.Reader.GetValue(14).ToString());
					// 消息优先级
					if (!this.Reader.IsDBNull(15)) myMsg.Priority = int.Parse(this.Reader.GetValue(15).ToString());
					// 消息内容
					if (!this.Reader.IsDBNull(16)) myMsg.Msg = this.Reader.GetValue(16).ToString();
					// 反馈标志
					if (!this.Reader.IsDBNull(17)) myMsg.Flag = this.Reader.GetValue(17).ToString();
					// 源IP
					if (!this.Reader.IsDBNull(18)) myMsg.OriginIp = this.Reader.GetValue(18).ToString();
					// 生存周期
					if (!this.Reader.IsDBNull(19)) myMsg.LifeTime = this.Reader.GetValue(19).ToString();
					// 反馈时限
					if (!this.Reader.IsDBNull(20)) myMsg.FeedBack = this.Reader.GetValue(20).ToString();
				}
				catch (Exception ex)
				{
					// Any mapping exception ends up here, for instance int.Parse on a PRIORITY of
					// "high" (whereas "5" parses to 5). The half-filled message is dropped and
					// null is returned.
					Err = ex.Message;
					return null;
				}
			}
			// Reached on both the found and not-found paths.
			this.Reader.Dispose();
			return myMsg;
		}

		/// <summary>
		/// 查询消息目标科室的IP地址列表
		/// </summary>
		/// <param name="message">消息对象(目标科室可用)</param>
		/// <returns>IP地址列表(ok) null(err)</returns>
		public StringCollection QueryDestIP(Message message)
		{
			string strSql = string.Empty;
			try
			{
                // Only TargetDeptCode is used; a null message throws here and comes back as null
                // with Err set.
                strSql = string.Format(this.GetDestIPSql, Escape(message.TargetDeptCode));
			}
			catch (Exception ex)
			{
				Err = ex.Message;
				return null;
			}
			if (this.ExecQuery(strSql) == -1)
			{
				return null;
			}
			// Created only after a successful query; a department with no MQ_COM_IPSET rows gives
			// an empty collection, not null.
			StringCollection ip = new StringCollection();
			while (this.Reader.Read())
			{
				// Each row adds one entry in the order the database returns it, so repeated IPs
				// stay repeated; a NULL IP adds an empty string, since DBNull.ToString() returns
				// empty text.
				ip.Add(this.Reader.GetValue(0).ToString());
			}
			this.Reader.Dispose();
			return ip;
		}

		/// <summary>
		/// 查询所有等待状态的消息
		/// </summary>
		/// <returns>消息列表(ok) null(err)</returns>
        public IList<Message> QueryMessages()
        {
            string strSql = string.Empty;
            try
            {
                // Uses the same 'W' status as GetMessage but no ID filter. Every waiting message
                // whose type exists in MQ_COM_TYPESET is returned, in ascending PRIORITY order as
                // the database sorts that column.
                strSql = string.Format(this.GetAllMessageSql, 'W');
            }
            catch (Exception ex)
            {
                Err = ex.Message;
                return null;
            }
            // An empty result gives an empty list; null signals a failed or throwing step.
            List<Message> msgList = new List<Message>();
            if (this.ExecQuery(strSql) == -1)
            {
                return null;
            }
            try
            {
                while (this.Reader.Read())
                {
                    // A new Message for each row. The mapping repeats the one in GetMessage column
                    // for column, so any change to the SELECT list must be made in both methods.
                    Message myMsg = new Message();
                    // 消息ID
                    if (!this.Reader.IsDBNull(0)) myMsg.Id = this.Reader.GetValue(0).ToString();
                    // 消息名称
                    if (!this.Reader.IsDBNull(1)) myMsg.MsgName = this.Reader.GetValue(1).ToString();
                    // 消息描述
                    if (!this.Reader.IsDBNull(2)) myMsg.MsgMemo = this.Reader.GetValue(2).ToString();
                    // 消息状态
                    if (!this.Reader.IsDBNull(3)) myMsg.Status = this.Reader.GetValue(3).ToString();
                    // 消息类型
                    if (!this.Reader.IsDBNull(4))
                    {
                        string type = this.Reader.GetValue(4).ToString();
                        myMsg.MessageType.ID = type;
                        switch (type)
                        {
                            case "1":
                                myMsg.MessageType.Name = myMsg.MessageType.GetName(EnumMessageType.SYSTEM);
                                break;
                            case "2":
                                myMsg.MessageType.Name = myMsg.MessageType.GetName(EnumMessageType.SERVER);
                                break;
                            case "3":
                                myMsg.MessageType.Name = myMsg.MessageType.GetName(EnumMessageType.COMMON);
                                break;

                        }

                    }
                    // 来源系统
                    if (!this.Reader.IsDBNull(5)) myMsg.OriginSystem = this.Reader.GetValue(5).ToString();
                    //　目的系统
                    if (!this.Reader.IsDBNull(6)) myMsg.TargetSystem = this.Reader.GetValue(6).ToString();
                    // 发布者
                    if (!this.Reader.IsDBNull(7)) myMsg.DeptCode = this.Reader.GetValue(7).ToString();
                    if (!this.Reader.IsDBNull(8)) myMsg.DeptName = this.Reader.GetValue(8).ToString();
                    // 接收者
                    if (!this.Reader.IsDBNull(9)) myMsg.TargetDeptCode = this.Reader.GetValue(9).ToString();
                    if (!this.Reader.IsDBNull(10)) myMsg.TargetDeptName = this.Reader.GetValue(10).ToString();
                    // 索引1
                    if (!this.Reader.IsDBNull(11)) myMsg.Index1 = this.Reader.GetValue(11).ToString();
                    // 索引2
                    if (!this.Reader.IsDBNull(12)) myMsg.Index2 = this.Reader.GetValue(12).ToString();
                    // 插入消息操作员
                    if (!this.Reader.IsDBNull(13)) myMsg.OperCode = this.Reader.GetValue(13).ToString();
                    // 消息插入时间
                    if (!this.Reader.IsDBNull(14)) myMsg.PublishDateTime = NConvert.ToDateTime(this.Reader.GetValue(14).ToString());
                    // 消息优先级
                    if (!this.Reader.IsDBNull(15)) myMsg.Priority = int.Parse(this.Reader.GetValue(15).ToString());
                    // 消息内容
                    if (!this.Reader.IsDBNull(16)) myMsg.Msg = this.Reader.GetValue(16).ToString();
                    // 反馈标志
                    if (!this.Reader.IsDBNull(17)) myMsg.Flag = this.Reader.GetValue(17).ToString();
                    // 源IP
                    if (!this.Reader.IsDBNull(18)) myMsg.OriginIp = this.Reader.GetValue(18).ToString();
                    // 生存周期
                    if (!this.Reader.IsDBNull(19)) myMsg.LifeTime = this.Reader.GetValue(19).ToString();
                    // 反馈时限
                    if (!this.Reader.IsDBNull(20)) myMsg.FeedBack = this.Reader.GetValue(20).ToString();
                    // 增加到List
                    msgList.Add(myMsg);
                }
            }
            catch (Exception ex)
            {
                // One bad row, e.g. a non-numeric PRIORITY, drops every row read so far, so the
                // caller gets null, not a partial list.
                Err = ex.Message;
                return null;
            }
            this.Reader.Dispose();
            return msgList;
        }

		/// <summary>
		/// 更新消息状态
		/// </summary>
		/// <param name="message">消息对象(ID可用)</param>
		/// <param name="status">要更新的状态</param>
		/// <returns>1(OK) 0(无记录) -1(err)</returns>
		public int UpdateMessageStatus(Message message, string status)
		{
			string strSql = string.Empty;
			try
			{
				// Only the ID and the new status are used, and both are escaped text. Any status
				// other than 'W' removes the message from GetMessage and QueryMessages results; an
				// unknown ID updates no row.
				strSql = string.Format(this.UpdateMessageSql, Escape(status), Escape(message.Id));
			}
			catch (Exception ex)
			{
				Err = ex.Message;
				return -1;
			}
			// The ExecNoQuery result is returned as it is.
			return this.ExecNoQuery(strSql);
		}

		/// <summary>
		/// 插入消息
		/// </summary>
		/// <param name="message">要插入的消息</param>
		/// <returns>1(OK) 0(无记录) -1(err)</returns>
		public int InsertMessage(Message message)
		{
			string strSql = string.Empty;
			// ID is not taken from the message but from SEQ_MQ_INFO_ID.NEXTVAL, and message.Id is
			// not updated with it here. Status is forced to 'W', so the new row shows up in
			// QueryMessages at once if its type exists in MQ_COM_TYPESET.
			try
			{
				// Arguments are positional: {0}–{17} must line up with the 18 columns after ID.
				// The type ID goes through NConvert.ToInt32 instead of Escape, and Priority is an
				// int, so both are written as numeric text inside quotes. The publish date goes
				// through SqlDate and must match the TO_DATE mask YYYY-MM-DD HH24:MI:SS.
				strSql = string.Format(this.InsertMessageSql,
					Escape(message.MsgName),
					Escape(message.MsgMemo),
					'W',
					NConvert.ToInt32(message.MessageType.ID),
					Escape(message.OriginSystem),
					Escape(message.TargetSystem),
					Escape(message.DeptCode),
                    Escape(message.DeptName),
                    Escape(message.TargetDeptCode),
                    Escape(message.TargetDeptName),
					Escape(message.Index1),
					Escape(message.Index2),
					Escape(message.OperCode),
					Escape(SqlDate(message.PublishDateTime)),
					message.Priority,
					Escape(message.Msg),
					Escape(message.Flag),
                    Escape(message.OriginIp)
					);
			}
			catch (Exception ex)
			{
				Err = ex.Message;
				return -1;
			}
			return this.ExecNoQuery(strSql);
		}

		#endregion

		#endregion
	}
}
