/*
 * Wraps one SqlConnection and one reusable SqlCommand so callers can run stored procedures or SQL
 * text and get back an int, a DataTable or a SqlDataReader. The constructor picks a connection
 * string from PublicParameter by mode. Most execute methods set the shared command's text, type
 * and 3-second timeout, then open the connection if it is not already open. Parameters live on the
 * shared command: add them, set their values, execute, then clear them, because they carry over to
 * the next call that uses cmd. The DataTable methods close the connection when they finish. The
 * scalar, non-query and reader methods leave it open on success and close it only on failure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SystemLibrary;

namespace SQLHelper
{
    public class SqlHelper
    {
        private SqlConnection sqlconnection;
        /// <summary>
        /// Every method except GetReaderBySQL reuses this single command. Its Parameters collection
        /// is the state built up by AddParameterToSQLCommand and SetSQLCommandParameterValue.
        /// </summary>
        private SqlCommand cmd;
        private string hostIp;
        private string dbname;
        private string username;
        private string pwd;

        public string HostIp
        {
            get { return hostIp; }
            set { hostIp = value; }
        }
        public string Dbname
        {
            get { return dbname; }
            set { dbname = value; }
        }
        /// <summary>
        /// DB username
        /// </summary>
        public string Username
        {
            get { return username; }
            set { username = value; }
        }
        /// <summary>
        /// DB pwd
        /// </summary>
        public string Pwd
        {
            get { return pwd; }
            set { pwd = value; }
        }

        private ConnectionState helperConnectionState;
        public ConnectionState HelperConnectionState
        {
            get
            {
                // Reads the live state on every get, so the backing field only holds the last
                // value read.
                helperConnectionState = sqlconnection.State;
                return helperConnectionState;
            }
        }

        private string conString = "";
        /// <summary>
        /// Timeout in seconds, applied to cmd before each execute. A call running past 3 seconds
        /// fails with a SqlException, and the connection is then closed.
        /// </summary>
        private int cmdTimeout = 3;
        private enum ExpectedType
        {
            StringType, NumberType, DateType,
            BooleanType, ImageType
        };

        /// <param name="mode">means local or remote when use sql helper</param>
        public SqlHelper(string mode)
        {
            try
            {
                conString = "";
                // The comparison is case-sensitive. Any mode other than exactly "remote" or
                // "local" leaves conString empty; construction still succeeds, and the failure
                // only surfaces later when Open is called. A null mode throws here and is
                // rewrapped below.
                if (mode.Equals("remote"))
                    conString = PublicParameter.ServerConnectionString;
                else if (mode.Equals("local"))
                    conString = PublicParameter.LocalConnectionString;

                sqlconnection = new SqlConnection(conString);
                cmd = new SqlCommand();
                cmd.CommandTimeout = cmdTimeout;
                cmd.Connection = sqlconnection;

            }
            catch (Exception ex)
            {
                // Only the inner message is kept; the original exception is not attached as
                // InnerException.
                throw new Exception("Error initializing sqlheler." + System.Environment.NewLine + ex.Message);
            }
        }

        public void OpenConnection()
        {
            if (sqlconnection != null)
            {
                try
                {
                    // Open is skipped when the connection is already open, because calling Open on
                    // an open SqlConnection throws.
                    if (sqlconnection.State != ConnectionState.Open)
                    {

                        sqlconnection.Open();
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Error Open SQL Connection" + System.Environment.NewLine + ex.Message);
                }
            }
        }

        /// <summary>
        /// Closes and disposes the connection, then disposes the command. The class does not
        /// implement IDisposable, so callers must call this explicitly rather than relying on a
        /// using block.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (sqlconnection != null)
                {
                    if (sqlconnection.State != ConnectionState.Closed)
                        sqlconnection.Close();
                    sqlconnection.Dispose();
                }
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error disposing sqlhelper." + System.Environment.NewLine + ex.Message);
            }
        }

        public void CloseConnection()
        {
            try
            {
                if (sqlconnection.State != ConnectionState.Closed)
                    sqlconnection.Close();
            }
            catch (Exception ex)
            {
                throw new Exception("Error closing sqlhelper." + System.Environment.NewLine + ex.Message);
            }
            finally
            {
                // Close runs again here whether or not the first attempt threw. Closing an already
                // closed SqlConnection is allowed, so the normal path does not throw.
                sqlconnection.Close();
            }
        }

        public int GetExecuteScalarByStoredProc(string Command)
        {
            object returnValue = 0;
            try
            {
                cmd.CommandText = Command;
                cmd.CommandTimeout = cmdTimeout;
                cmd.CommandType = CommandType.StoredProcedure;
                if (sqlconnection.State != ConnectionState.Open)
                {
                    sqlconnection.Open();
                }
                cmd.Connection = sqlconnection;
                // Returns the first column of the first row, or null when the result set has no
                // rows.
                returnValue = cmd.ExecuteScalar();
            }
            catch (Exception ex)
            {
                CloseConnection();
                throw ex;
            }
            // Convert.ToInt32 maps null (no rows) to 0 and parses a string such as "42" to 42. A
            // DBNull or non-numeric value throws here instead, outside the try, so the connection
            // stays open.
            return Convert.ToInt32(returnValue);
        }

        public int GetExecuteNonQueryByStoredProc(string Command)
        {
            try
            {
                cmd.CommandText = Command;
                cmd.CommandTimeout = cmdTimeout;
                cmd.CommandType = CommandType.StoredProcedure;
                if (sqlconnection.State != ConnectionState.Open)
                {
                    sqlconnection.Open();
                }
                cmd.Connection = sqlconnection;
                // Returns rows affected, or -1 when nothing is counted, such as a plain SELECT or
                // a procedure that sets NOCOUNT on.
                return cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                CloseConnection();
                throw ex;
            }
        }

        public DataTable GetDataTableByStoredProc(string Command)
        {
            try
            {
                cmd.CommandText = Command;
                cmd.CommandTimeout = cmdTimeout;
                cmd.CommandType = CommandType.StoredProcedure;
                if (sqlconnection.State != ConnectionState.Open)
                {
                    sqlconnection.Open();
                }
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataSet myds = new DataSet();
                da.Fill(myds);
                // Only the first result set is returned. If the procedure yields no result set,
                // Tables[0] throws, and finally still closes the connection.
                return myds.Tables[0];
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs after Fill, so the returned DataTable is disconnected and stays usable once
                // the connection is closed.
                this.CloseConnection();
            }
        }


        public DataTable GetDataTableBySqlString(string sqlstr)
        {
            try
            {
                cmd.CommandText = sqlstr;
                cmd.CommandTimeout = cmdTimeout;
                cmd.CommandType = CommandType.Text;
                if (sqlconnection.State != ConnectionState.Open)
                {
                    sqlconnection.Open();
                }
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataSet ds = new DataSet();
                da.Fill(ds);
                // Same first-table rule as the stored-procedure version; a statement returning no
                // result set makes this throw.
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                this.CloseConnection();
            }
        }

        public int GetExecuteScalarBySqlString(string Command)
        {
            object returnValue = 0;
            try
            {
                cmd.CommandText = Command;
                cmd.CommandTimeout = cmdTimeout;
                cmd.CommandType = CommandType.Text;
                if (sqlconnection.State != ConnectionState.Open)
                {
                    sqlconnection.Open();
                }
                cmd.Connection = sqlconnection;
                // Same null-to-0 conversion as GetExecuteScalarByStoredProc applies to this
                // result.
                returnValue = cmd.ExecuteScalar();
            }
            catch (Exception ex)
            {
                CloseConnection();
                throw ex;
            }
            return Convert.ToInt32(returnValue);
        }

        public int GetExecuteNonQueryBySqlString(string Command)
        {
            try
            {
                cmd.CommandText = Command;
                cmd.CommandTimeout = cmdTimeout;
                cmd.CommandType = CommandType.Text;
                if (sqlconnection.State != ConnectionState.Open)
                {
                    sqlconnection.Open();
                }
                cmd.Connection = sqlconnection;
                // As with the stored-procedure version, the connection stays open on success until
                // the caller closes it.
                return cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                CloseConnection();
                throw ex;
            }

        }



        public SqlDataReader GetReaderBySQL(string sqlstr)
        {
            if (sqlconnection.State != ConnectionState.Open)
            {
                sqlconnection.Open();
            }
            try
            {
                // Builds its own command, so parameters added to cmd and cmdTimeout do not apply
                // here; this command keeps SqlCommand's default 30-second timeout.
                SqlCommand cmd1 = new SqlCommand(sqlstr, sqlconnection);
                // The connection must stay open while the reader is read. The caller closes the
                // reader, then the connection. Until then no other command can run on this
                // connection unless the connection string enables multiple active result sets.
                return cmd1.ExecuteReader();
            }
            catch (Exception ex)
            {
                CloseConnection();
                throw ex;
            }

        }

        /// <summary>
        /// Command means the command text content
        /// </summary>
        /// <param name="Command"></param>
        /// <returns></returns>
        public SqlDataReader GetReaderByStoredProc(string Command)
        {
            try
            {
                cmd.CommandText = Command;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = cmdTimeout;
                if (sqlconnection.State != ConnectionState.Open)
                {
                    sqlconnection.Open();
                    // The constructor already attached sqlconnection to cmd, so cmd uses it
                    // whether or not this branch runs.
                    cmd.Connection = sqlconnection;
                }
                return cmd.ExecuteReader();
            }
            catch (Exception ex)
            {
                CloseConnection();
                throw ex;
            }
        }

        public void AddParameterToSQLCommand(string ParameterName, SqlDbType ParameterType)
        {

            try
            {
                // The parameter stays on the shared cmd across later calls until
                // ClearSQLCommandParameters removes it.
                cmd.Parameters.Add(new SqlParameter(ParameterName, ParameterType));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void AddParameterToSQLCommand(string ParameterName, SqlDbType ParameterType, int ParameterSize)
        {

            try
            {
                // Size bounds variable-length types. For example, NVarChar with size 50 sends at
                // most 50 characters of an input value.
                cmd.Parameters.Add(new SqlParameter(ParameterName, ParameterType, ParameterSize));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <param name="ParameterName"></param>
        /// <param name="Value">Can't set '' to sqlparameter,must be null</param>
        public void SetSQLCommandParameterValue(string ParameterName, object Value)
        {

            try
            {
                // Looks the parameter up by name, so it must have been added first; an unknown
                // name throws IndexOutOfRangeException.
                cmd.Parameters[ParameterName].Value = Value;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void ClearSQLCommandParameters()
        {
            // Call this between unrelated commands, or the previous call's parameters are sent
            // along with the next command.
            if (cmd.Parameters.Count != 0)
                cmd.Parameters.Clear();
        }


    }
}
