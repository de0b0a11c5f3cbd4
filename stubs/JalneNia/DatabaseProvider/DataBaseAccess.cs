// Stand-in for the maker's JalneNia.DatabaseProvider library (not to be had): stored procedure
// calls handed on to MySqlConnector, on the "Database" connection string of the config file.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MySqlConnector;
using SLib;
using SLib.TDData.Core;

namespace JalneNia.DatabaseProvider
{
    public class DataBaseAccess
    {
        private readonly string m_ConnectionString;

        public DataBaseAccess(AppSettings settings)
        {
            m_ConnectionString = ConfigurationManager.ConnectionStrings["Database"].ConnectionString;
        }

        public ITDTransaction BeginTransaction(bool isReadOnly = false)
        {
            return new TDTransaction(m_ConnectionString, isReadOnly);
        }

        /// <summary>
        /// A stored procedure command in the transaction; with none, on a connection of its own.
        /// </summary>
        public ITDCommand CreateCommand(string name, string resultParameter = "", ITDTransaction tdTransa = null)
        {
            return new TDCommand(name, (TDTransaction)tdTransa, m_ConnectionString);
        }

        public ITDCommand CreateStoreProcCommand(string name)
        {
            return CreateCommand(name);
        }

        public void ExecuteTDCommand(ITDCommand cmd, Action<ITDCommand> action)
        {
            using (cmd)
            {
                action(cmd);
            }
        }

        public IDbDataParameter AddParameter(ITDCommand cmd, string name, DBType type, ParameterDirection direction = ParameterDirection.Input)
        {
            return AddParameter(cmd, name, type, 0, direction);
        }

        public IDbDataParameter AddParameter(ITDCommand cmd, string name, DBType type, int size, ParameterDirection direction = ParameterDirection.Input)
        {
            var parameter = new TDDataParameter { ParameterName = name, DbType = ToDbType(type), Size = size, Direction = direction };
            ((TDCommand)cmd).ParameterList.Add(parameter);
            return parameter;
        }

        public IDbDataParameter AddParameterWithValue(ITDCommand cmd, string name, object value)
        {
            var parameter = new TDDataParameter { ParameterName = name, Value = value };
            ((TDCommand)cmd).ParameterList.Add(parameter);
            return parameter;
        }

        public IDbDataParameter AddParameterWithValue(ITDCommand cmd, string name, DBType type, object value)
        {
            var parameter = AddParameter(cmd, name, type);
            parameter.Value = value;
            return parameter;
        }

        public int ExecuteNonQuery(ITDCommand cmd)
        {
            return cmd.ExecuteNonQuery();
        }

        public int ExecuteNonQuery(ITDCommand cmd, TransactionType transactionType, object state)
        {
            return cmd.ExecuteNonQuery();
        }

        public List<T> DbGetList<T>(ITDCommand cmd) where T : new()
        {
            var result = new List<T>();
            using (var reader = ((TDCommand)cmd).ExecuteReader())
            {
                while (reader.Read())
                {
                    result.Add(ToObject<T>(reader));
                }
            }
            return result;
        }

        public TDList<T> DbGetTDList<T>(ITDCommand cmd) where T : new()
        {
            var result = new TDList<T>();
            result.AddRange(DbGetList<T>(cmd));
            return result;
        }

        public T DbGetObject<T>(ITDCommand cmd) where T : new()
        {
            return DbGetList<T>(cmd).FirstOrDefault();
        }

        /// <summary>
        /// Columns go to the properties of the same name; DBNull leaves the property null.
        /// </summary>
        private static T ToObject<T>(IDataRecord record) where T : new()
        {
            var item = new T();
            for (int i = 0; i < record.FieldCount; i++)
            {
                var property = typeof(T).GetProperty(record.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null || !property.CanWrite || record.IsDBNull(i))
                {
                    continue;
                }
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                var value = record.GetValue(i);
                property.SetValue(item, type.IsEnum ? Enum.ToObject(type, Convert.ToInt64(value)) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
            }
            return item;
        }

        private static DbType ToDbType(DBType type)
        {
            switch (type)
            {
                case DBType.String:
                case DBType.VARCHAR:
                    return DbType.String;
                case DBType.Int32:
                    return DbType.Int32;
                case DBType.Boolean:
                case DBType.Bool:
                case DBType.BIT:
                    return DbType.Boolean;
                case DBType.Decimal:
                case DBType.Money:
                case DBType.Amount:
                    return DbType.Decimal;
                case DBType.DateTime:
                    return DbType.DateTime;
                case DBType.Date:
                    return DbType.Date;
                default:
                    return DbType.Int64;
            }
        }
    }

    public static class DBManager
    {
        public static void LogCommandError(string method, Exception ex, ITDCommand cmd, SLib.Logger.ILogWrapper log)
        {
            log.Error($"{method}: {cmd?.DBObjectName}", ex);
        }
    }

    public enum CachedTableEnum
    {
        Parameters,
    }

    /// <summary>
    /// Tables shared through the process.
    /// </summary>
    public class CommonCache
    {
        private static readonly CommonCache m_Instance = new CommonCache();

        private readonly Dictionary<CachedTableEnum, object> m_Tables = new Dictionary<CachedTableEnum, object>();

        public static CommonCache GetInstance()
        {
            return m_Instance;
        }

        public void Add(CachedTableEnum table, object value)
        {
            lock (m_Tables)
            {
                m_Tables[table] = value;
            }
        }
    }

    internal class TDTransaction : ITDTransaction
    {
        internal readonly MySqlConnection Connection;

        internal MySqlTransaction Transaction;

        public TDTransaction(string connectionString, bool isReadOnly)
        {
            Connection = new MySqlConnection(connectionString);
            Connection.Open();
            Transaction = Connection.BeginTransaction(IsolationLevel.Unspecified, isReadOnly);
        }

        public void Commit()
        {
            End(true);
        }

        public void Rollback()
        {
            End(false);
        }

        private void End(bool commit)
        {
            if (Transaction == null)
            {
                return;
            }
            try
            {
                if (commit)
                {
                    Transaction.Commit();
                }
                else
                {
                    Transaction.Rollback();
                }
            }
            finally
            {
                Transaction = null;
                Connection.Dispose();
            }
        }
    }

    internal class TDCommand : ITDCommand
    {
        private readonly MySqlCommand m_Command;

        private readonly MySqlConnection m_OwnConnection;

        internal readonly List<TDDataParameter> ParameterList = new List<TDDataParameter>();

        public TDCommand(string name, TDTransaction transaction, string connectionString)
        {
            if (transaction == null)
            {
                m_OwnConnection = new MySqlConnection(connectionString);
                m_OwnConnection.Open();
            }
            m_Command = new MySqlCommand(name, transaction?.Connection ?? m_OwnConnection, transaction?.Transaction)
            {
                CommandType = CommandType.StoredProcedure,
            };
        }

        public string CommandText => m_Command.CommandText;

        public string DBObjectName => m_Command.CommandText;

        public IEnumerable<TDDataParameter> Parameters => ParameterList;

        public object ExecuteScalar()
        {
            return Execute(() => m_Command.ExecuteScalar());
        }

        public int ExecuteNonQuery()
        {
            return Execute(() => m_Command.ExecuteNonQuery());
        }

        internal MySqlDataReader ExecuteReader()
        {
            return Execute(() => m_Command.ExecuteReader());
        }

        /// <summary>
        /// Stored procedure calls are sent as they are, unprepared.
        /// </summary>
        public void Prepare()
        {
        }

        public void Dispose()
        {
            m_Command.Dispose();
            m_OwnConnection?.Dispose();
        }

        /// <summary>
        /// Sends the parameters, runs the call and copies the output values back.
        /// </summary>
        private TResult Execute<TResult>(Func<TResult> call)
        {
            m_Command.Parameters.Clear();
            foreach (var parameter in ParameterList)
            {
                var mySqlParameter = new MySqlParameter { ParameterName = parameter.ParameterName, Direction = parameter.Direction, Size = parameter.Size };
                if (parameter.DbType != DbType.Object)
                {
                    mySqlParameter.DbType = parameter.DbType;
                }
                mySqlParameter.Value = parameter.Value is Enum ? Convert.ToInt64(parameter.Value) : parameter.Value ?? DBNull.Value;
                m_Command.Parameters.Add(mySqlParameter);
            }
            TResult result = call();
            foreach (var parameter in ParameterList.Where(p => p.Direction != ParameterDirection.Input))
            {
                parameter.Value = m_Command.Parameters[parameter.ParameterName].Value;
            }
            return result;
        }
    }
}
