// 替身：代替企业库（Microsoft.Practices.EnterpriseLibrary.Data）的 Database，
// 只含本程序调用的成员，建立在 ADO.NET 的 DbProviderFactory 之上。
// 与真实企业库一样，每条命令都在自己打开、用完即关的连接上执行。
using System.Data;
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public class Database
    {
        private readonly string m_ConnectionString;
        private readonly DbProviderFactory m_DbProviderFactory;

        public Database(string connectionString, DbProviderFactory dbProviderFactory)
        {
            m_ConnectionString = connectionString;
            m_DbProviderFactory = dbProviderFactory;
        }

        public DbProviderFactory DbProviderFactory
        {
            get { return m_DbProviderFactory; }
        }

        /// <summary>
        /// 创建一个未打开的连接
        /// </summary>
        public DbConnection CreateConnection()
        {
            DbConnection connection = m_DbProviderFactory.CreateConnection();
            connection.ConnectionString = m_ConnectionString;
            return connection;
        }

        public DbCommand GetSqlStringCommand(string query)
        {
            DbCommand command = m_DbProviderFactory.CreateCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = query;
            return command;
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.DbType = dbType;
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = value ?? System.DBNull.Value;
            command.Parameters.Add(parameter);
        }

        public DbDataAdapter GetDataAdapter()
        {
            return m_DbProviderFactory.CreateDataAdapter();
        }

        public int ExecuteNonQuery(DbCommand command)
        {
            using (DbConnection connection = OpenConnection(command))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 返回的读取器关闭时，其连接随之关闭
        /// </summary>
        public IDataReader ExecuteReader(DbCommand command)
        {
            DbConnection connection = OpenConnection(command);
            try
            {
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Close();
                throw;
            }
        }

        public DataSet ExecuteDataSet(DbCommand command)
        {
            using (DbConnection connection = OpenConnection(command))
            {
                DbDataAdapter adapter = GetDataAdapter();
                adapter.SelectCommand = command;
                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet);
                return dataSet;
            }
        }

        public DataView ExecuteDataView(DbCommand command)
        {
            return ExecuteDataSet(command).Tables[0].DefaultView;
        }

        private DbConnection OpenConnection(DbCommand command)
        {
            DbConnection connection = CreateConnection();
            connection.Open();
            command.Connection = connection;
            command.Transaction = null;
            return connection;
        }
    }
}
