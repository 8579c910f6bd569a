/*
 * Reads and writes message type settings in MQ_COM_TYPESET, keyed by MQ_TYPECODE.
 * OracleMessageTypeDAL fills SQL templates with string.Format and passes each text value through
 * Escape. Lookups run through the inherited ExecQuery and read rows from the inherited Reader;
 * writes run through ExecNoQuery. A caught exception stores its message in Err and yields null for
 * reads or -1 for writes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zalribex.NFC.Management;
using Zalribex.NFC.Function;
using Zalribex.HISFC.Object.MQ;

namespace Zalribex.HISFC.Management.MQ
{
    /// <summary>
    /// <br>[功能描述: MQ_MESSTYPE数据管理]</br>
    /// </summary>
    interface IMessageTypeDAL
    {
        MessageTypeSet GetMessageType(Message message);

        int InsertMsgType(MessageTypeSet messageType);

        IList<MessageTypeSet> QueryMessageTypes();

        int UpdateMsgType(MessageTypeSet messageType);
    }

	#region OracleMessageTypeDAL

	/// <summary>
	/// <br>[功能描述: MQ_MESSTYPE数据管理]</br>
	/// </summary>
	public class OracleMessageTypeDAL : Database, IMessageTypeDAL
	{
		#region 变量

		/// <summary>
		/// 插入消息类型SQL
		/// </summary>
		private readonly string InsertMessageType = @"INSERT INTO MQ_COM_TYPESET(MQ_TYPECODE,MQ_NAME,LIFE_TIME,FEEBACK,OPER_DATE,OPER_CODE) VALUES ('{0}','{1}','{2}','{3}',TO_DATE('{4}','YYYY-MM-DD HH24:MI:SS'),'{5}')";

		/// <summary>
		/// 修改类型
		/// </summary>
		private readonly string UpdateMessageType = @"UPDATE MQ_COM_TYPESET SET LIFE_TIME='{0}',FEEBACK='{1}',OPER_DATE=TO_DATE('{2}','YYYY-MM-DD HH24:MI:SS'),OPER_CODE='{3}' WHERE MQ_TYPECODE='{4}'";

		/// <summary>
		/// 查询所有类型
		/// </summary>
		private readonly string GetMessageTypesSql = @"SELECT MQ_TYPECODE,MQ_NAME,LIFE_TIME,FEEBACK,OPER_DATE,OPER_CODE FROM MQ_COM_TYPESET";

		/// <summary>
		/// 查询指定类型
		/// </summary>
		private readonly string GetMessageTypeSql = @"SELECT MQ_TYPECODE,MQ_NAME,LIFE_TIME,FEEBACK,OPER_DATE,OPER_CODE FROM MQ_COM_TYPESET WHERE MQ_TYPECODE = '{0}'";

		#endregion

		#region 方法

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="value">原值</param>
		/// <returns>转义后的字符串</returns>
		private static string Escape(object value)
		{
			// Doubles each single quote so the value stays inside its quoted literal, e.g. a'b
			// becomes a''b; null becomes empty text, so a null field is written as '' rather than
			// NULL.
			return value == null ? string.Empty : value.ToString().Replace("'", "''");
		}

		/// <summary>
		/// 查询指定消息类型
		/// </summary>
		/// <param name="message">消息对象</param>
		/// <returns>消息类型(ok)　null(err)</returns>
		public MessageTypeSet GetMessageType(Message message)
		{
			string strSql = string.Empty;
			try
			{
				// The key is the type ID carried by a Message; a null message or MessageType
				// throws here and comes back as null with Err set.
				strSql = string.Format(this.GetMessageTypeSql, Escape(message.MessageType.ID));
			}
			catch (Exception ex)
			{
				Err = ex.Message;
				return null;
			}
			// Made before the query so that an unknown code returns this unfilled object rather
			// than null; null marks an error.
			Zalribex.HISFC.Object.MQ.MessageTypeSet msgTypeSet = new Zalribex.HISFC.Object.MQ.MessageTypeSet();
			if (this.ExecQuery(strSql) == -1)
			{
				return null;
			}
			// Only the first row is mapped, by position in the SELECT list of GetMessageTypeSql; a
			// NULL column leaves that property at its default.
			if (this.Reader.Read())
			{
				try
				{
					if (!this.Reader.IsDBNull(0)) msgTypeSet.MqTypeCode = this.Reader.GetValue(0).ToString();
					if (!this.Reader.IsDBNull(1)) msgTypeSet.MqName = this.Reader.GetValue(1).ToString();
					if (!this.Reader.IsDBNull(2)) msgTypeSet.LifeTime = this.Reader.GetValue(2).ToString();
					if (!this.Reader.IsDBNull(3)) msgTypeSet.FeeBack = this.Reader.GetValue(3).ToString();
					// Any exception in this block is caught below, and the partly filled object is
					// dropped in favour of null.
					if (!this.Reader.IsDBNull(4)) msgTypeSet.OperDate = NConvert.ToDateTime(this.Reader.GetValue(4).ToString());
					if (!this.Reader.IsDBNull(5)) msgTypeSet.OperCode = this.Reader.GetValue(5).ToString();
				}
				catch (Exception ex)
				{
					Err = ex.Message;
					return null;
				}
			}
			this.Reader.Dispose();
			return msgTypeSet;
		}

		/// <summary>
		/// 查询所有消息类型
		/// </summary>
		/// <returns>消息类型列表(ok)　null(err)</returns>
        public IList<MessageTypeSet> QueryMessageTypes()
		{
			try
			{
				this.ExecQuery(this.GetMessageTypesSql);
			}
			catch (Exception ex)
			{
				Err = ex.Message;
				return null;
			}
            List<MessageTypeSet> myTypes = new List<MessageTypeSet>();
			try
			{
				// Each row becomes a new MessageTypeSet, mapped by the same column positions as
				// GetMessageType; an empty table gives an empty list.
				while (this.Reader.Read())
				{
					Zalribex.HISFC.Object.MQ.MessageTypeSet myTypeSet = new Zalribex.HISFC.Object.MQ.MessageTypeSet();
					if (!this.Reader.IsDBNull(0)) myTypeSet.MqTypeCode = this.Reader.GetValue(0).ToString();
					if (!this.Reader.IsDBNull(1)) myTypeSet.MqName = this.Reader.GetValue(1).ToString();
					if (!this.Reader.IsDBNull(2)) myTypeSet.LifeTime = this.Reader.GetValue(2).ToString();
					if (!this.Reader.IsDBNull(3)) myTypeSet.FeeBack = this.Reader.GetValue(3).ToString();
					if (!this.Reader.IsDBNull(4)) myTypeSet.OperDate = NConvert.ToDateTime(this.Reader.GetValue(4).ToString());
					if (!this.Reader.IsDBNull(5)) myTypeSet.OperCode = this.Reader.GetValue(5).ToString();
					myTypes.Add(myTypeSet);
				}
			}
			catch (Exception ex)
			{
				// One failing row discards the rows already collected, so the caller gets null,
				// not a partial list.
				Err = ex.Message;
				return null;
			}
			this.Reader.Dispose();
			return myTypes;
		}

		/// <summary>
		/// 更新消息类型
		/// </summary>
		/// <param name="messageType">消息类型</param>
		/// <returns>1(OK) 0(无记录) -1(err)</returns>
		public int UpdateMsgType(MessageTypeSet messageType)
		{
			string strSql = string.Empty;
			try
			{
				// The arguments fill {0}–{4}: lifetime, feedback, date, operator, then the code
				// used in WHERE. MQ_NAME is not in the SET list, so a changed name is not saved,
				// and a code with no row updates nothing.
				strSql = string.Format(this.UpdateMessageType,
					Escape(messageType.LifeTime),
					Escape(messageType.FeeBack),
					Escape(SqlDate(messageType.OperDate)),
					Escape(messageType.OperCode),
					Escape(messageType.MqTypeCode));
			}
			catch (Exception ex)
			{
				Err = ex.Message;
				return -1;
			}
			return this.ExecNoQuery(strSql);
		}

		/// <summary>
		/// 插入
		/// </summary>
		/// <param name="messageType">消息类型</param>
		/// <returns>1(OK) 0(无记录) -1(err)</returns>
		public int InsertMsgType(MessageTypeSet messageType)
		{
			string strSql = string.Empty;
			try
			{
				// Arguments follow the column order code, name, lifetime, feedback, date,
				// operator. TO_DATE reads the SqlDate text with the mask YYYY-MM-DD HH24:MI:SS, so
				// the two formats must agree.
				strSql = string.Format(this.InsertMessageType,
					Escape(messageType.MqTypeCode),
					Escape(messageType.MqName),
					Escape(messageType.LifeTime),
					Escape(messageType.FeeBack),
					Escape(SqlDate(messageType.OperDate)),
					Escape(messageType.OperCode));
			}
			catch (Exception ex)
			{
				Err = ex.Message;
				return -1;
			}
			return this.ExecNoQuery(strSql);
		}

        #endregion
    }

	#endregion
}
