// Stand-in for Microsoft.Practices.EnterpriseLibrary.Data (not served by NuGet): the members the data
// layer calls, over the DbProviderFactory it is given.
using System.Data;
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>Runs commands on one database; a command without a transaction opens its own connection.</summary>
    public abstract class Database
    {
        private readonly string _connectionString;
        private readonly DbProviderFactory _factory;

        protected Database(string connectionString, DbProviderFactory dbProviderFactory)
        {
            _connectionString = connectionString;
            _factory = dbProviderFactory;
        }

        public virtual DbConnection CreateConnection()
        {
            DbConnection connection = _factory.CreateConnection();
            connection.ConnectionString = _connectionString;
            return connection;
        }

        public virtual DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            return CreateCommand(storedProcedureName, CommandType.StoredProcedure);
        }

        public virtual DbCommand GetSqlStringCommand(string query)
        {
            return CreateCommand(query, CommandType.Text);
        }

        /// <summary>
        /// The command text is not checked, so a null or empty name or query is accepted, where
        /// Enterprise Library's GetStoredProcCommand and GetSqlStringCommand throw
        /// ArgumentException.
        /// </summary>
        private DbCommand CreateCommand(string text, CommandType type)
        {
            DbCommand command = _factory.CreateCommand();
            command.CommandText = text;
            command.CommandType = type;
            return command;
        }

        public virtual void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.DbType = dbType;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        public virtual DataSet ExecuteDataSet(DbCommand command)
        {
            return Run(command, null, c =>
            {
                DbDataAdapter adapter = _factory.CreateDataAdapter();
                adapter.SelectCommand = c;
                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet);
                return dataSet;
            });
        }

        public virtual int ExecuteNonQuery(DbCommand command)
        {
            return Run(command, null, c => c.ExecuteNonQuery());
        }

        public virtual int ExecuteNonQuery(DbCommand command, DbTransaction transaction)
        {
            return Run(command, transaction, c => c.ExecuteNonQuery());
        }

        public virtual object ExecuteScalar(DbCommand command)
        {
            return Run(command, null, c => c.ExecuteScalar());
        }

        private T Run<T>(DbCommand command, DbTransaction transaction, Func<DbCommand, T> action)
        {
            if (transaction != null)
            {
                command.Connection = transaction.Connection;
                command.Transaction = transaction;
                return action(command);
            }
            // Only a transaction passed in is joined. An ambient TransactionScope is not looked
            // at, unlike Enterprise Library, which reuses one connection per database inside such
            // a scope.
            using (DbConnection connection = CreateConnection())
            {
                connection.Open();
                command.Connection = connection;
                try
                {
                    return action(command);
                }
                finally
                {
                    command.Connection = null;
                }
            }
        }
    }

    /// <summary>A Database over any ADO.NET provider.</summary>
    public class GenericDatabase : Database
    {
        public GenericDatabase(string connectionString, DbProviderFactory dbProviderFactory)
            : base(connectionString, dbProviderFactory)
        {
        }
    }
}
