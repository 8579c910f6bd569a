/*
 * Keeps the MQ_ONLINE table of workstations that are online, one row per IP with department, login
 * time and a head flag. AddOnlineComputer inserts a row for a new IP or sets LOGIN_DATETIME to the
 * database SYSDATE for a known one, and RemoveOnlineComputer deletes the rows for an IP. The two
 * query methods read rows through the inherited Reader into OnlineComputer objects collected in an
 * ArrayList. All SQL is built with string.Format from values passed through EscapeSql.
 */
using System;
using System.Collections;
using Zalribex.SYVARIX.Management;
using Zalribex.HISFC.Object.MQ;
using Zalribex.SYVARIX.Function;
using Zalribex.SYVARIX.Object;

namespace Zalribex.HISFC.Management.MQ
{
    /// <summary>
    /// Implements IOnlineComputerDAL on the shared Database base class, using its Reader, Err and
    /// Exec helpers.
    /// </summary>
    public class OracleOnlineComputerDAL : Zalribex.SYVARIX.Management.Database, IOnlineComputerDAL
    {
        #region 变量

        /// <summary>
        /// 取得上线个数的Sql语句
        /// </summary>
        private readonly string GetRowCountSql = "SELECT COUNT(*) FROM MQ_ONLINE WHERE IP='{0}'";

        /// <summary>
        /// Returns every online row except the one whose IP is given, in the same five-column order
        /// that the readers index.
        /// </summary>
        private readonly string GetOnlineComputerSql = "SELECT  IP,DEPT_CODE,DEPT_NAME,LOGIN_DATETIME,HEAD_FLAG FROM MQ_ONLINE WHERE IP!='{0}'";

        private readonly string GetAllOnlineComputerSql = "SELECT  IP,DEPT_CODE,DEPT_NAME,LOGIN_DATETIME,HEAD_FLAG FROM MQ_ONLINE ";

        /// <summary>
        /// With no column list, the four values and SYSDATE must match the table's own column
        /// order; the fourth column gets the current database time.
        /// </summary>
        private readonly string InsertOnlineComputerSql = "INSERT INTO MQ_ONLINE VALUES('{0}','{1}','{2}',SYSDATE,'{3}')";

        /// <summary>
        /// Removes every row for the IP; Oracle accepts DELETE without FROM.
        /// </summary>
        private readonly string DeleteOnlineComputerSql = "DELETE MQ_ONLINE WHERE IP='{0}'";

        /// <summary>
        /// Only the login time is refreshed; department and head flag keep their stored values.
        /// </summary>
        private readonly string UpdateOnlineComputerSql = "UPDATE MQ_ONLINE SET LOGIN_DATETIME=SYSDATE WHERE IP='{0}'";

        #endregion

        #region 方法

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value">待转义的值</param>
        /// <returns>转义后的字符串</returns>
        private static string EscapeSql(object value)
        {
            // Doubles single quotes so the value stays inside its quoted literal; null stays null
            // and string.Format writes it as an empty string.
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 查询上线的计算机列表
        /// </summary>
        /// <returns>成功文件数组 失败返回null</returns>
        public System.Collections.ArrayList QuerySenderList(OnlineComputer onclineComputer)
        {
            string sSql = string.Empty;

            // The argument's IP is left out, so a workstation does not see itself in the list.
            sSql = string.Format(this.GetOnlineComputerSql, EscapeSql(onclineComputer.IP));

            ArrayList list = new ArrayList();

            if (this.ExecQuery(sSql) == -1)
            {
                // On a failed query, Err is replaced with a fixed user-facing message and null is
                // returned.
                this.Err = "检索数据失败，请稍后再试或与管理员联系";

                return null;

            }
            else
            {
                try
                {
                    while (this.Reader.Read())
                    {
                        OnlineComputer computerInfo = new OnlineComputer();

                        // Columns are read with ToString, so a DBNull column becomes an empty
                        // string rather than throwing.
                        computerInfo.IP = this.Reader[0].ToString();
                        computerInfo.DeptCode = this.Reader[1].ToString();
                        computerInfo.DeptName = this.Reader[2].ToString();
                        computerInfo.LoninTime = NConvert.ToDateTime(this.Reader[3]);
                        // Every row in MQ_ONLINE counts as online, so the flag is set without
                        // reading a column.
                        computerInfo.OnlineFlag = "1";
                        // HEAD_FLAG, the fifth column, fills IdentityFlag.
                        computerInfo.IdentityFlag = this.Reader[4].ToString();

                        list.Add(computerInfo);
                    }
                }
                catch (Exception ex)
                {
                    // Err receives the stack trace first and then the message.
                    this.Err = ex.StackTrace + "\r\n" + ex.Message;

                    return null;
                }
            }

            this.Reader.Dispose();
        
            return list;
        }

        /// <summary>
        /// 离线更新
        /// </summary>
        /// <param name="onclineComputer"></param>
        /// <returns></returns>
        public int RemoveOnlineComputer(OnlineComputer onclineComputer)
        {
            string sSql = string.Empty;

            // Only the IP is used, so every row for that IP is removed regardless of department.
            sSql = string.Format(this.DeleteOnlineComputerSql, EscapeSql(onclineComputer.IP));

            return this.ExecNoQuery(sSql);
        }

        /// <summary>
        /// 更新、添加上线信息
        /// </summary>
        /// <param name="onclineComputer">上线计算机对象</param>
        /// <returns>成功 大于零 失败 小于0</returns>
        public int AddOnlineComputer(OnlineComputer onclineComputer)
        {
            string sSql = string.Empty;

            sSql = string.Format(this.GetRowCountSql, EscapeSql(onclineComputer.IP));

            // If the returned text is not an integer, int.Parse throws and the exception leaves
            // this method, since nothing here catches it.
            int iRowCount = int.Parse(this.ExecSqlReturnOne(sSql));

            // Count 0 inserts a new row, count 1 only refreshes the login time, and 2 or more
            // returns -1 with a message written to the console.
            if (iRowCount == 0)
            {
                sSql = string.Format(this.InsertOnlineComputerSql, EscapeSql(onclineComputer.IP), EscapeSql(onclineComputer.DeptCode), EscapeSql(onclineComputer.DeptName), EscapeSql(onclineComputer.IdentityFlag));

                return this.ExecNoQuery(sSql);
            }
            else if (iRowCount == 1)
            {
                sSql = string.Format(this.UpdateOnlineComputerSql, EscapeSql(onclineComputer.IP));

                return this.ExecNoQuery(sSql);
            }
            else
            {
                this.Err = "修改用户在线信息时出错，请稍后再试或与管理员联系";

                Console.WriteLine(Err);

                return -1;
            }
        }

        /// <summary>
        /// 查询所有上线计算机信息
        /// </summary>
        /// <returns></returns>
        public System.Collections.ArrayList QueryAllOnlineInfo()
        {
            string sSql = string.Empty;

            // The template has no placeholders, so Format returns it unchanged.
            sSql = string.Format(this.GetAllOnlineComputerSql);

            ArrayList list = new ArrayList();

            try
            {
                // Unlike QuerySenderList, the query call is inside the try, so an exception it
                // throws also ends in the catch with null.
                if (this.ExecQuery(sSql) == -1)
                {
                    this.Err = "检索数据失败，请稍后再试或与管理员联系";

                    return null;

                }                
                
                while (this.Reader.Read())
                {
                    OnlineComputer computerInfo = new OnlineComputer();

                    computerInfo.IP = this.Reader[0].ToString();
                    computerInfo.DeptCode = this.Reader[1].ToString();
                    computerInfo.DeptName = this.Reader[2].ToString();
                    computerInfo.LoninTime = NConvert.ToDateTime(this.Reader[3]);
                    computerInfo.OnlineFlag = "1";
                    computerInfo.IdentityFlag = this.Reader[4].ToString();

                    list.Add(computerInfo);
                }
               
            }
            catch (Exception ex)
            {
                this.Err = ex.StackTrace + "\r\n" + ex.Message;

                return null;
            }    
            // The reader is released only when reading finished without an exception.
            this.Reader.Dispose();
    
            return list;
        }
        #endregion
    }
}
