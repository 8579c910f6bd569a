/*
 * Reads and writes rows of the MQ_COM_IPSET table, which ties an IP address to a department, a
 * nurse, a computer name, a one-letter destination type, a memo, a valid flag and the last
 * operator. Each method fills a string.Format template with values passed through EscapeSql and
 * runs it through the inherited Database helpers ExecQuery, ExecNoQuery or ExecSqlReturnOne.
 * Failures are reported through the inherited Err property together with a null or negative
 * return. Both query methods read the same eleven columns by position through the inherited Reader
 * and turn the TYPE letter into a DestinationType name. Update finds rows by IP alone, while
 * delete needs both IP and department code to match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zalribex.HISFC.Object.MQ;
using Zalribex.SYVARIX.Function;
using Zalribex.SYVARIX.Object;


namespace Zalribex.HISFC.Management.MQ
{
    /// <summary>
    /// OracleIPDAL<br></br>
    /// [功能描述: 消息 IP 数据库处理]<br></br>
    /// </summary>
    public class OracleIPDAL : Zalribex.SYVARIX.Management.Database, IOracleIPDAL
    {
        /// <summary>
        /// 添加IP地址 SQL
        /// </summary>
        private readonly string InsertIpSql = " INSERT INTO MQ_COM_IPSET(IP,DEPT_CODE,DEPT_NAME,NURSE_CODE,NURSE_NAME,COMPUTER_NAME,TYPE,MEMO,VALID_FLAG,OPER_DATE,OPER_CODE) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}',TO_DATE('{9}','YYYY-MM-DD HH24:MI:SS'),'{10}')";

        /// <summary>
        /// SQL,SQLNo:MQ.OracleIPDAL.Update
        /// </summary>
        private readonly string UpdateIpSql = "UPDATE MQ_COM_IPSET SET IP='{0}',DEPT_CODE='{1}',DEPT_NAME='{2}',NURSE_CODE='{3}',NURSE_NAME='{4}',COMPUTER_NAME='{5}',TYPE='{6}',MEMO='{7}',VALID_FLAG='{8}',OPER_DATE=TO_DATE('{9}','YYYY-MM-DD HH24:MI:SS'),OPER_CODE='{10}' WHERE IP = '{11}'";

        /// <summary>
        /// 根据科室编码查询IP地址SQL
        /// </summary>
        private readonly string GetIpSql = "SELECT MQ_COM_IPSET.IP,MQ_COM_IPSET.DEPT_CODE,MQ_COM_IPSET.DEPT_NAME,MQ_COM_IPSET.NURSE_CODE,MQ_COM_IPSET.NURSE_NAME,MQ_COM_IPSET.COMPUTER_NAME,MQ_COM_IPSET.TYPE,MQ_COM_IPSET.MEMO,MQ_COM_IPSET.VALID_FLAG,MQ_COM_IPSET.OPER_DATE,MQ_COM_IPSET.OPER_CODE FROM MQ_COM_IPSET WHERE MQ_COM_IPSET.DEPT_CODE = '{0}' ";
        
        /// <summary>
        /// 获取所有IP地址SQL
        /// </summary>
        private readonly string GetIpsSql = "SELECT IP,DEPT_CODE,DEPT_NAME,NURSE_CODE,NURSE_NAME,COMPUTER_NAME,TYPE,MEMO,VALID_FLAG,OPER_DATE,OPER_CODE FROM MQ_COM_IPSET ORDER BY DEPT_NAME,IP ";

        /// <summary>
        /// 查询重复IP地址
        /// </summary>
        private readonly string GetReIpSql = "SELECT COUNT(*) FROM MQ_COM_IPSET WHERE IP = '{0}'";

        /// <summary>
        /// SQL,SQLNo:MQ.OracleIPDAL.Delete
        /// </summary>
        private readonly string DeleteSql = "DELETE FROM MQ_COM_IPSET WHERE IP = '{0}' AND DEPT_CODE='{1}'";

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value">待转义的值</param>
        /// <returns>转义后的字符串</returns>
        private static string EscapeSql(object value)
        {
            // Doubles every single quote so the value stays inside its quoted SQL literal, e.g.
            // a'b becomes a''b; a null value stays null, and string.Format writes a null argument
            // as an empty string, giving ''.
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 根据科室编码得到对应的IP
        /// </summary>
        /// <param name="message"></param>
        /// <returns>实体
        /// null 查询出错
        /// '' 无记录
        /// </returns>
        public IList<MessageIP> QueryDeptIP(Message message)      
        {
            // One new object is created for each row inside the loop; this variable only holds the
            // current one.
            MessageIP messageIp = null;
            List<MessageIP> al = new List<MessageIP>();

            string sSql = string.Empty;

            try
            {
                // If message is null, reading TargetDeptCode throws here; the catch turns that
                // into Err plus a null return.
                sSql = string.Format(this.GetIpSql, EscapeSql(message.TargetDeptCode));
            }
            catch (Exception ex)
            {
                this.Err = ex.Message;
                return null;
            }

            // A -1 from ExecQuery means the query itself failed, and null is returned so callers
            // can tell this apart from an empty list.
            if (this.ExecQuery(sSql) == -1)
            { 
                return null;
            }
            else
            {
                try
                {
                    // Each row read becomes one MessageIP; a column that is DBNull is skipped and
                    // the property keeps its default.
                    while (this.Reader.Read())
                    {
                        messageIp = new MessageIP();
                        //IP
                        if (this.Reader.IsDBNull(0) == false)
                        {
                            messageIp.Ip = this.Reader.GetValue(0).ToString();
                        }
                        //科室编码	
                        if (this.Reader.IsDBNull(1) == false)
                        {
                            messageIp.DeptCode = this.Reader.GetValue(1).ToString();
                        }
                        //科室名称	
                        if (this.Reader.IsDBNull(2) == false)
                        {
                            messageIp.DeptName = this.Reader.GetValue(2).ToString();
                        }
                        //护士编码	 
                        if (this.Reader.IsDBNull(3) == false)
                        {
                            messageIp.NurseCode = this.Reader.GetValue(3).ToString();
                        }
                        //护士姓名	
                        if (this.Reader.IsDBNull(4) == false)
                        {
                            messageIp.NurseName = this.Reader.GetValue(4).ToString();
                        }
                        //电脑名称
                        if (this.Reader.IsDBNull(5) == false)
                        {
                            messageIp.ComputerName = this.Reader.GetValue(5).ToString();
                        }
                        //IP类型
                        if (this.Reader.IsDBNull(6) == false)
                        {
                            // ID keeps the raw code as read; the switch below only fills Name for
                            // the seven letters it knows, so any other code leaves Name unset.
                            messageIp.DestinationType.ID = this.Reader.GetValue(6).ToString();
                            // Mapping: D ClinicDoctor, N Nurse, P Pharmacy, A ApplianceCheck, O
                            // Operation, T Triage, I InpatientPharmacy.
                            switch (this.Reader.GetValue(6).ToString())
                            {
                                case "D":
                                    messageIp.DestinationType.Name = messageIp.DestinationType.GetName(Zalribex.HISFC.Object.MQ.EnumDestinationType.ClinicDoctor);

                                    break;
                                case "N":
                                    messageIp.DestinationType.Name = messageIp.DestinationType.GetName(Zalribex.HISFC.Object.MQ.EnumDestinationType.Nurse);

                                    break;
                                case "P":
                                    messageIp.DestinationType.Name = messageIp.DestinationType.GetName(Zalribex.HISFC.Object.MQ.EnumDestinationType.Pharmacy);

                                    break;
                                case "A":
                                    messageIp.DestinationType.Name = messageIp.DestinationType.GetName(Zalribex.HISFC.Object.MQ.EnumDestinationType.ApplianceCheck);

                                    break;
                                case "O":
                                    messageIp.DestinationType.Name = messageIp.DestinationType.GetName(Zalribex.HISFC.Object.MQ.EnumDestinationType.Operation);

                                    break;
                                case "T":
                                    messageIp.DestinationType.Name = messageIp.DestinationType.GetName(Zalribex.HISFC.Object.MQ.EnumDestinationType.Triage);

                                    break;
                                case "I":
                                    messageIp.DestinationType.Name = messageIp.DestinationType.GetName(Zalribex.HISFC.Object.MQ.EnumDestinationType.InpatientPharmacy);

                                    break;
                            }
                        }                       
                        //说明 
                        if (this.Reader.IsDBNull(7) == false)
                        {
                            messageIp.Memo = this.Reader.GetValue(7).ToString();
                        }
                        //有效标志 
                        if (this.Reader.IsDBNull(8) == false)
                        {
                            // NConvert.ToBoolean turns the stored VALID_FLAG value into the
                            // entity's Boolean.
                            messageIp.IsValidFlag = NConvert.ToBoolean(this.Reader.GetValue(8));
                        }
                        //最新修改日期
                        if (this.Reader.IsDBNull(9) == false)
                        {
                            // The date value is first turned into text and then parsed by
                            // NConvert.ToDateTime.
                            messageIp.OperDate = NConvert.ToDateTime(this.Reader.GetValue(9).ToString());
                        }
                        //最新修改人
                        if (this.Reader.IsDBNull(10) == false)
                        {
                            messageIp.OperCode = this.Reader.GetValue(10).ToString();
                        }
                        al.Add(messageIp);
                    }
                }
                catch (Exception ex)
                {
                    this.Err = ex.Message;
                    // An exception while reading rows gives null, the same result as a failed
                    // query.
                    return null;
                }
                // The reader is released only after every row has been read; if there are no rows,
                // an empty list is returned, not null.
                this.Reader.Dispose();
                return al;
            }
            
        }

        /// <summary>
        /// 得到所有IP地址
        /// </summary>
        /// <returns>IP地址实体
        /// 查询出错 null
        /// 无记录 ''
        /// 其它
        /// </returns>
        public IList<MessageIP> QueryIp()
        {
            // This list is returned even when the query fails, so here an empty result can mean
            // either no rows or a failed ExecQuery.
            List<MessageIP> al = new List<MessageIP>();

            // Unlike QueryDeptIP, a failed query returns the still-empty list instead of null.
            if (this.ExecQuery(this.GetIpsSql) == -1)
            {     
                return al;
            }
            else
            {
                try
                {
                    // The per-column mapping is the same as in QueryDeptIP, including the TYPE
                    // letter to DestinationType name switch.
                    while (this.Reader.Read())
                    {
                        MessageIP messageIp = new MessageIP();

                        //IP
                        if (this.Reader.IsDBNull(0) == false)
                        {
                            messageIp.Ip = this.Reader.GetValue(0).ToString();
                        }
                        //科室编码	
                        if (this.Reader.IsDBNull(1) == false)
                        {
                            messageIp.DeptCode = this.Reader.GetValue(1).ToString();
                        }
                        //科室名称	
                        if (this.Reader.IsDBNull(2) == false)
                        {
                            messageIp.DeptName = this.Reader.GetValue(2).ToString();
                        }
                        //护士编码	
                        if (this.Reader.IsDBNull(3) == false)
                        {
                            messageIp.NurseCode = this.Reader.GetValue(3).ToString();
                        }
                        //护士姓名	
                        if (this.Reader.IsDBNull(4) == false)
                        {
                            messageIp.NurseName = this.Reader.GetValue(4).ToString();
                        }
                        //电脑名称
                        if (this.Reader.IsDBNull(5) == false)
                        {
                            messageIp.ComputerName = this.Reader.GetValue(5).ToString();
                        }
                        //IP类型
                        if (this.Reader.IsDBNull(6) == false)
                        {
                            messageIp.DestinationType.ID = this.Reader.GetValue(6).ToString();
                            switch (this.Reader.GetValue(6).ToString())
                            {
                                case "D":
                                    messageIp.DestinationType.Name = messageIp.DestinationType.GetName(Zalribex.HISFC.Object.MQ.EnumDestinationType.ClinicDoctor);
                                    break;
                                case "N":
                                    messageIp.DestinationType.Name = messageIp.DestinationType.GetName(Zalribex.HISFC.Object.MQ.EnumDestinationType.Nurse);
                                    break;
                                case "P":
                                    messageIp.DestinationType.Name = messageIp.DestinationType.GetName(Zalribex.HISFC.Object.MQ.EnumDestinationType.Pharmacy);
                                    break;
                                case "A":
                                    messageIp.DestinationType.Name = messageIp.DestinationType.GetName(Zalribex.HISFC.Object.MQ.EnumDestinationType.ApplianceCheck);
                                    break;
                                case "O":
                                    messageIp.DestinationType.Name = messageIp.DestinationType.GetName(Zalribex.HISFC.Object.MQ.EnumDestinationType.Operation);
                                    break;
                                case "T":
                                    messageIp.DestinationType.Name = messageIp.DestinationType.GetName(Zalribex.HISFC.Object.MQ.EnumDestinationType.Triage);
                                    break;
                                case "I":
                                    messageIp.DestinationType.Name = messageIp.DestinationType.GetName(Zalribex.HISFC.Object.MQ.EnumDestinationType.InpatientPharmacy);
                                    break;
                            }
                        }
                        //说明 
                        if (this.Reader.IsDBNull(7) == false)
                        {
                            messageIp.Memo = this.Reader.GetValue(7).ToString();
                        }
                        //有效标志 
                        if (this.Reader.IsDBNull(8) == false)
                        { 
                            messageIp.IsValidFlag = NConvert.ToBoolean(this.Reader.GetValue(8));
                        }
                        //最新修改日期
                        if (this.Reader.IsDBNull(9) == false)
                        {
                            // Here the raw column value goes straight to NConvert.ToDateTime
                            // without first being turned into text.
                            messageIp.OperDate = NConvert.ToDateTime(this.Reader.GetValue(9));
                        }
                        //最新修改人
                        if (this.Reader.IsDBNull(10) == false)
                        {
                            messageIp.OperCode = this.Reader.GetValue(10).ToString();
                        }                        

                        al.Add(messageIp);
                    }
                }
                catch (Exception ex)
                {
                    this.Err = ex.Message;
                    // A null result from this method therefore only comes from an exception raised
                    // while reading rows.
                    return null;
                }
                this.Reader.Dispose();
                return al;
            }
        }

        /// <summary>
        /// 向数据库插入新IP地址
        /// </summary>
        /// <param name="messageIp">IP地址实体</param>
        /// <returns>操作成功 1 失败 -1 或 0</returns>
        public int InsertIp(MessageIP messageIp)
        {
            string sSql = string.Empty;

            try
            {
                // The arguments are listed in placeholder order {0} to {10}; string fields are
                // escaped, while the flag and the date are formatted separately.
                sSql = string.Format(this.InsertIpSql,
                    EscapeSql(messageIp.Ip),//0
                    EscapeSql(messageIp.DeptCode),//1
                    EscapeSql(messageIp.DeptName),//2
                    EscapeSql(messageIp.NurseCode),//3
                    EscapeSql(messageIp.NurseName),//4
                    EscapeSql(messageIp.ComputerName),//5
                    EscapeSql(messageIp.DestinationType.ID),//6
                    EscapeSql(messageIp.Memo),//7
                    NConvert.ToInt32(messageIp.IsValidFlag).ToString(),//8
                    SqlDate(messageIp.OperDate), //9
                    EscapeSql(messageIp.OperCode) //10 
                    );              
            }
            catch (Exception ex)
            {
                this.Err = ex.Message;

                // -1 means the SQL text could not be built, for example when messageIp or its
                // DestinationType is null.
                return -1;
            }        

            // Whatever ExecNoQuery returns is passed back unchanged.
            return this.ExecNoQuery(sSql);
        }

        /// <summary>
        /// 根据IP地址更新IP设置信息
        /// </summary>
        /// <param name="messageIp">IP地址实体</param>
        /// <returns>操作成功 1 失败 -1或0</returns>
        public int UpdateIp(MessageIP messageIp)
        {
            string sSql = string.Empty;

            string sReSql = string.Empty;

            try
            {
                // Counts the rows that already carry this IP before anything is changed.
                sReSql = string.Format(this.GetReIpSql, EscapeSql(messageIp.Ip));

                string re = this.ExecSqlReturnOne(sReSql);

                // A count above one returns -2 and no update is run; for example a count of 2
                // stops here, while 0 or 1 goes on. With 0 the UPDATE matches no row.
                if (NConvert.ToInt32(re) > 1)
                {
                    return -2;
                }

                // Because the IP is both written in SET and matched in WHERE, this call cannot
                // change a row's IP; it only rewrites the other columns.
                sSql = string.Format(this.UpdateIpSql,
                                     EscapeSql(messageIp.Ip),//0
                                     EscapeSql(messageIp.DeptCode),//1
                                     EscapeSql(messageIp.DeptName),//2
                                     EscapeSql(messageIp.NurseCode),//3
                                     EscapeSql(messageIp.NurseName),//4
                                     EscapeSql(messageIp.ComputerName),//5
                                     EscapeSql(messageIp.DestinationType.ID),//6
                                     EscapeSql(messageIp.Memo),//7
                                     NConvert.ToInt32(messageIp.IsValidFlag).ToString(),//8
                                     SqlDate(messageIp.OperDate), //9
                                     EscapeSql(messageIp.OperCode), //10 
                                     EscapeSql(messageIp.Ip) //11
                                    );
            }
            catch (Exception ex)
            {
                this.Err = ex.Message;
                // Errors from the count query or from building the SQL both end here with -1.
                return -1;
            }

            return this.ExecNoQuery(sSql);        
        }

        /// <summary>
        /// 根据IP地址删除IP地址
        /// </summary>
        /// <param name="messageIp">IP地址实体</param>
        /// <returns>操作成功 1 失败 -1或0</returns>
        public int DeleteIp(MessageIP messageIp)
        {
            string sSql = string.Empty;

            try
            {
                // Passes the IP and the department code; a row with this IP but a different
                // department is left in place.
                sSql = string.Format(this.DeleteSql, EscapeSql(messageIp.Ip), EscapeSql(messageIp.DeptCode));                
            }
            catch (Exception ex)
            {
                this.Err = ex.Message;
                return -1;
            }        

            // The ExecNoQuery result is returned unchanged.
            return this.ExecNoQuery(sSql);
        }
    }
}
