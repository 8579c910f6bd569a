// Stand-in for System.Data.SqlClient.SqlParameter and SqlParameterCollection (SQL Server is not at hand):
// the members SqlHelper calls, handing on to MySqlConnector parameters. A name's leading '@' is matched
// to the MariaDB procedure's parameter of the same name without it.
using System.Collections.Generic;
using MySqlConnector;

namespace System.Data.SqlClient
{
    public sealed class SqlParameter
    {
        internal readonly MySqlParameter Inner;

        public SqlParameter(string parameterName, SqlDbType dbType)
        {
            Inner = new MySqlParameter(parameterName, ToMySqlDbType(dbType));
        }

        public SqlParameter(string parameterName, SqlDbType dbType, int size) : this(parameterName, dbType)
        {
            Inner.Size = size;
        }

        public string ParameterName => Inner.ParameterName;

        public object Value
        {
            get => Inner.Value;
            set => Inner.Value = value;
        }

        /// <summary>
        /// The SqlDbType is turned into a MySqlDbType and not kept. Types the switch does not name,
        /// such as NVarChar or Xml, are sent as VarChar.
        /// </summary>
        private static MySqlDbType ToMySqlDbType(SqlDbType dbType)
        {
            switch (dbType)
            {
                case SqlDbType.BigInt: return MySqlDbType.Int64;
                case SqlDbType.Int: return MySqlDbType.Int32;
                case SqlDbType.SmallInt: return MySqlDbType.Int16;
                case SqlDbType.TinyInt: return MySqlDbType.UByte;
                case SqlDbType.Bit: return MySqlDbType.Bool;
                case SqlDbType.Decimal:
                case SqlDbType.Money:
                case SqlDbType.SmallMoney: return MySqlDbType.Decimal;
                case SqlDbType.Float: return MySqlDbType.Double;
                case SqlDbType.Real: return MySqlDbType.Float;
                case SqlDbType.Date: return MySqlDbType.Date;
                case SqlDbType.Time: return MySqlDbType.Time;
                case SqlDbType.DateTime:
                case SqlDbType.DateTime2:
                case SqlDbType.SmallDateTime: return MySqlDbType.DateTime;
                case SqlDbType.UniqueIdentifier: return MySqlDbType.Guid;
                case SqlDbType.Binary:
                case SqlDbType.VarBinary:
                case SqlDbType.Image:
                case SqlDbType.Timestamp: return MySqlDbType.Blob;
                default: return MySqlDbType.VarChar;
            }
        }
    }

    public sealed class SqlParameterCollection
    {
        private readonly MySqlParameterCollection inner;
        private readonly List<SqlParameter> items = new List<SqlParameter>();

        internal SqlParameterCollection(MySqlParameterCollection inner)
        {
            this.inner = inner;
        }

        public int Count => items.Count;

        public SqlParameter this[string parameterName]
        {
            get
            {
                var found = items.Find(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
                if (found == null)
                    throw new IndexOutOfRangeException("No SqlParameter named '" + parameterName + "' is in this collection.");
                return found;
            }
        }

        public SqlParameter Add(SqlParameter value)
        {
            // A null parameter throws NullReferenceException here, unlike SqlClient, which throws
            // ArgumentNullException.
            inner.Add(value.Inner);
            items.Add(value);
            return value;
        }

        public void Clear()
        {
            inner.Clear();
            items.Clear();
        }
    }
}
