// Stand-in for the Access database engine behind System.Data.OleDb (Microsoft.ACE.OLEDB), part 1: an ADO.NET
// provider that keeps each data file as an SQLite database (Mono.Data.Sqlite) and runs the program's Access SQL
// and saved queries on it. The program's configuration registers AccessFactory (DbProviderFactories) under the
// invariant name "AccessEngine": System.Data's own "System.Data.OleDb" row cannot be replaced there.
// Run as a program ("AccessEngine.exe script.sql file") it makes a new data file from an Access SQL script.
// Database passwords in connection strings are ignored: the SQLite files carry none.
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace AccessEngine
{
    /// <summary>The provider factory named in the DbProviderFactories section.</summary>
    public sealed class AccessFactory : DbProviderFactory
    {
        /// <summary>
        /// The factory does not override CreateCommandBuilder, so DbProviderFactory's default of
        /// null comes back here, while OleDbFactory gives an OleDbCommandBuilder.
        /// </summary>
        public static readonly AccessFactory Instance = new AccessFactory();

        public override DbConnection CreateConnection() { return new AccessConnection(); }
        public override DbCommand CreateCommand() { return new AccessCommand(); }
        public override DbParameter CreateParameter() { return new AccessParameter(); }
        public override DbDataAdapter CreateDataAdapter() { return new AccessDataAdapter(); }
        /// <summary>
        /// A plain DbConnectionStringBuilder, not an OleDbConnectionStringBuilder, so it has no
        /// Provider or DataSource properties.
        /// </summary>
        public override DbConnectionStringBuilder CreateConnectionStringBuilder() { return new DbConnectionStringBuilder(); }
    }

    /// <summary>A connection to one data file, given as "Provider=…;Data Source=path;…" (other keys are ignored).
    /// The file must exist and be a data file of this engine: an SQLite file holding the saved-query table.</summary>
    public class AccessConnection : DbConnection
    {
        internal SqliteConnection Sqlite;
        internal AccessTransaction Transaction;
        private string _connectionString = "";

        public AccessConnection()
        {
        }

        public AccessConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return _connectionString; }
            // The string is stored unparsed, so a malformed one fails only when DataSource reads
            // it, whereas OleDbConnection rejects it with ArgumentException on assignment.
            set { _connectionString = value ?? ""; }
        }

        public override string DataSource
        {
            get
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = _connectionString };
                return builder.TryGetValue("Data Source", out object path) ? path.ToString() : "";
            }
        }

        public override string Database { get { return ""; } }
        public override string ServerVersion { get { return "SQLite " + SqliteConnection.SQLiteVersion; } }
        public override ConnectionState State { get { return Sqlite == null ? ConnectionState.Closed : ConnectionState.Open; } }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        public override void Open()
        {
            // An already open connection is opened again here, where OleDbConnection throws
            // InvalidOperationException.
            string path = DataSource;
            // A missing or unrecognised file gives FileNotFoundException or InvalidDataException
            // here; OleDbConnection reports both as OleDbException.
            if (!File.Exists(path))
                throw new FileNotFoundException("Could not find file '" + path + "'.", path);
            Sqlite = OpenFile(path, false);
            try
            {
                using (SqliteCommand command = Sqlite.CreateCommand())
                {
                    command.CommandText = "SELECT count(*) FROM sqlite_master WHERE name = 'MSysQueries'";
                    if (Convert.ToInt32(command.ExecuteScalar()) == 0)
                        throw new InvalidDataException("Unrecognized database format '" + path + "'.");
                }
            }
            catch
            {
                Close();
                throw;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        public override void Close()
        {
            Transaction = null;
            if (Sqlite != null)
                Sqlite.Dispose();
            Sqlite = null;
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (Transaction != null)
                throw new InvalidOperationException("The connection already has a transaction.");
            // The isolationLevel argument is ignored and the transaction always reports
            // ReadCommitted, while OleDbConnection passes the requested level to the provider.
            return Transaction = new AccessTransaction(this, Sqlite.BeginTransaction());
        }

        protected override DbCommand CreateDbCommand()
        {
            return new AccessCommand { Connection = this };
        }

        /// <summary>Makes a new, empty data file at path: an SQLite file with the table of saved queries.</summary>
        public static void CreateDatabase(string path)
        {
            using (SqliteConnection connection = OpenFile(path, true))
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "CREATE TABLE MSysQueries (Name TEXT COLLATE NOCASE PRIMARY KEY, Parameters TEXT, Body TEXT)";
                command.ExecuteNonQuery();
            }
        }

        private static SqliteConnection OpenFile(string path, bool create)
        {
            SqliteConnection connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, FailIfMissing = !create }.ConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>Makes the data file output from an Access SQL script: statements end with ";" at a line
        /// end, lines starting with "--" are comments. Errors go out as "script(line): error: …".</summary>
        public static int Main(string[] args)
        {
            string script = args[0], output = args[1], temp = output + ".tmp";
            File.Delete(temp);
            CreateDatabase(temp);
            using (AccessConnection connection = new AccessConnection(new DbConnectionStringBuilder { ["Data Source"] = temp }.ConnectionString))
            {
                connection.Open();
                DbTransaction transaction = connection.BeginTransaction();
                string[] lines = File.ReadAllLines(script);
                StringBuilder statement = new StringBuilder();
                for (int i = 0, first = 0; i < lines.Length; i++)
                {
                    string line = lines[i].Trim();
                    if (line.StartsWith("--") || (statement.Length == 0 && line.Length == 0)) continue;
                    if (statement.Length == 0) first = i + 1;
                    statement.AppendLine(lines[i]);
                    if (!line.EndsWith(";") && i < lines.Length - 1) continue;
                    try
                    {
                        new AccessCommand { Connection = connection, CommandText = statement.ToString() }.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine(script + "(" + first + "): error: " + e.Message.Replace(Environment.NewLine, " "));
                        connection.Close();
                        File.Delete(temp);
                        return 1;
                    }
                    statement.Clear();
                }
                transaction.Commit();
            }
            File.Copy(temp, output, true);
            File.Delete(temp);
            return 0;
        }
    }

    public sealed class AccessTransaction : DbTransaction
    {
        private readonly AccessConnection _connection;
        private SqliteTransaction _sqlite;

        internal AccessTransaction(AccessConnection connection, SqliteTransaction sqlite)
        {
            _connection = connection;
            _sqlite = sqlite;
        }

        protected override DbConnection DbConnection { get { return _connection; } }
        public override IsolationLevel IsolationLevel { get { return IsolationLevel.ReadCommitted; } }

        public override void Commit()
        {
            // After Commit or Rollback _sqlite is null, so a second call throws
            // NullReferenceException; OleDbTransaction throws InvalidOperationException for a
            // completed transaction.
            _sqlite.Commit();
            End();
        }

        public override void Rollback()
        {
            _sqlite.Rollback();
            End();
        }

        /// <summary>A transaction left open is rolled back (closing the connection also does that).</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _sqlite != null && _connection.Transaction == this)
                Rollback();
            base.Dispose(disposing);
        }

        private void End()
        {
            _sqlite = null;
            if (_connection.Transaction == this)
                _connection.Transaction = null;
        }
    }

    /// <summary>A command: CommandType.StoredProcedure runs the saved query of that name; Text runs Access
    /// SQL, including CREATE/DROP PROCEDURE (or VIEW), which keep saved queries in the MSysQueries table.
    /// Parameters bind by position, as in OLE DB.</summary>
    public class AccessCommand : DbCommand
    {
        private readonly AccessParameterCollection _parameters = new AccessParameterCollection();

        public override string CommandText { get; set; } = "";
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        /// <summary>
        /// Defaults to UpdateRowSource.None, while OleDbCommand defaults to Both.
        /// </summary>
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public override bool DesignTimeVisible { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbParameterCollection DbParameterCollection { get { return _parameters; } }
        protected override DbTransaction DbTransaction { get; set; }

        /// <summary>
        /// Does nothing here; OleDbCommand.Cancel attempts to cancel a running command.
        /// </summary>
        public override void Cancel()
        {
        }

        /// <summary>
        /// Does nothing, even with no open connection, where OleDbCommand.Prepare throws
        /// InvalidOperationException.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new AccessParameter();
        }

        public override int ExecuteNonQuery()
        {
            // Statements other than INSERT, UPDATE and DELETE count nothing, so a SELECT or CREATE
            // PROCEDURE returns 0 here, while OLE DB commands return -1 for them.
            Execute(out int changed);
            return changed;
        }

        public override object ExecuteScalar()
        {
            DataTable table = Execute(out _);
            return table == null || table.Rows.Count == 0 ? null : table.Rows[0][0];
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            DataTable table = Execute(out _) ?? new DataTable();
            // All rows are already read into a table, so CloseConnection closes the connection
            // now, before the reader is used; an OleDbDataReader closes it only when the reader is
            // closed.
            if ((behavior & CommandBehavior.CloseConnection) != 0)
                Connection.Close();
            return table.CreateDataReader();
        }

        /// <summary>Runs the command: the rows of its last statement come back as a table (null if it has
        /// none), and changed counts the rows its INSERT, UPDATE and DELETE statements changed.</summary>
        private DataTable Execute(out int changed)
        {
            AccessConnection connection = Connection as AccessConnection;
            // The command's Transaction property is never checked; OleDbCommand throws
            // InvalidOperationException when its connection has a pending transaction the command
            // does not carry.
            if (connection == null || connection.Sqlite == null)
                throw new InvalidOperationException("The command needs an open connection.");
            changed = 0;
            string[] declared = new string[0];
            string body = CommandText;
            if (CommandType == CommandType.StoredProcedure)
            {
                using (SqliteCommand command = Sqlite(connection, "SELECT Parameters, Body FROM MSysQueries WHERE Name = @p0", CommandText.Trim().Trim('[', ']')))
                using (SqliteDataReader query = command.ExecuteReader())
                {
                    if (!query.Read())
                        throw new InvalidOperationException("The Microsoft Access database engine cannot find the input table or query '" + CommandText + "'.");
                    declared = query.GetString(0).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    body = query.GetString(1);
                }
            }
            else if (SavedQuery(connection, body))
                return null;

            AccessSql sql = new AccessSql(declared.Select(d => d.Split('\t')[0]));
            List<string> statements = sql.Statements(body);
            object[] values = new object[sql.Names.Count];
            for (int i = 0; i < values.Length; i++)
            {
                if (i >= Parameters.Count)
                    throw new InvalidOperationException("No value given for one or more required parameters.");
                values[i] = Bind(Parameters[i], i < declared.Length ? declared[i].Split('\t')[1] : null);
            }
            DataTable result = null;
            foreach (string statement in statements)
                using (SqliteCommand command = Sqlite(connection, statement, values))
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    if (reader.FieldCount > 0)
                        result = Read(reader);
                    else if (Regex.IsMatch(statement, @"^\s*(INSERT|UPDATE|DELETE)\b", RegexOptions.IgnoreCase))
                        changed += reader.RecordsAffected;
                }
            return result;
        }

        private static SqliteCommand Sqlite(AccessConnection connection, string sql, params object[] values)
        {
            SqliteCommand command = connection.Sqlite.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
                command.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
            return command;
        }

        /// <summary>CREATE PROCEDURE name ([@a] Type, …) AS statement and DROP PROCEDURE name (VIEW alike):
        /// true when text was one of these and has been done.</summary>
        private static bool SavedQuery(AccessConnection connection, string text)
        {
            List<string> all = AccessSql.Tokenize(text);
            List<int> w = Enumerable.Range(0, all.Count).Where(i => all[i] != " ").ToList();
            string verb = w.Count > 2 ? (all[w[0]] + " " + all[w[1]]).ToUpperInvariant() : "";
            string name = w.Count > 2 ? all[w[2]].Trim('[', ']') : "";
            if (Regex.IsMatch(verb, @"^DROP (PROCEDURE|PROC|VIEW)$"))
            {
                if (NonQuery(connection, "DELETE FROM MSysQueries WHERE Name = @p0", name) == 0)
                    throw new InvalidOperationException("Query '" + name + "' does not exist.");
                return true;
            }
            if (!Regex.IsMatch(verb, @"^CREATE (PROCEDURE|PROC|VIEW)$"))
                return false;
            // Parameters "[@a] Text(10), [@b] Long" are kept as "name<tab>type" lines.
            List<string> parameters = new List<string>();
            int next = AccessSql.Next(all, w[2], all.Count);
            if (next < all.Count && all[next] == "(")
            {
                int close = AccessSql.Close(all, next, all.Count);
                foreach (Tuple<int, int> item in AccessSql.Split(all, next + 1, close))
                {
                    List<string> words = all.GetRange(item.Item1, item.Item2 - item.Item1).Where(x => x != " ").ToList();
                    if (words.Count > 1) parameters.Add(words[0].Trim('[', ']') + "\t" + words[1]);
                }
                next = AccessSql.Next(all, close, all.Count);
            }
            if (next >= all.Count || !all[next].Equals("AS", StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("Syntax error in CREATE PROCEDURE statement.");
            string body = string.Concat(all.Skip(next + 1)).Trim().TrimEnd(';', ' ');
            // Checks that the statement compiles, as Access does when it saves a query.
            AccessSql sql = new AccessSql(parameters.Select(p => p.Split('\t')[0]));
            foreach (string statement in sql.Statements(body))
                using (SqliteCommand command = Sqlite(connection, "EXPLAIN " + statement, new object[sql.Names.Count]))
                    command.ExecuteNonQuery();
            NonQuery(connection, "INSERT INTO MSysQueries (Name, Parameters, Body) VALUES (@p0, @p1, @p2)", name, string.Join("\n", parameters), body);
            return true;
        }

        private static int NonQuery(AccessConnection connection, string sql, params object[] values)
        {
            using (SqliteCommand command = Sqlite(connection, sql, values))
                return command.ExecuteNonQuery();
        }

        /// <summary>The value to give SQLite for a parameter: made to the type the saved query declares for
        /// it, else to its DbType; text is cut to Size, as OLE DB does.</summary>
        private static object Bind(DbParameter parameter, string declaredType)
        {
            object value = parameter.Value;
            if (value == null || value is DBNull)
                return DBNull.Value;
            string type = null;
            if (declaredType != null && AccessSql.Types.TryGetValue(declaredType.Split('(')[0], out type)) { }
            else if (parameter.DbType == DbType.Boolean) type = "BOOLEAN";
            else if (parameter.DbType == DbType.Date || parameter.DbType == DbType.DateTime) type = "DATETIME";
            else if (parameter.DbType == DbType.Double || parameter.DbType == DbType.Single || parameter.DbType == DbType.Decimal) type = "DOUBLE";
            else if (parameter.DbType == DbType.Int16 || parameter.DbType == DbType.Int32 || parameter.DbType == DbType.Int64 || parameter.DbType == DbType.Byte) type = "INTEGER";
            else if (value is bool) type = "BOOLEAN";
            else if (value is DateTime) type = "DATETIME";
            CultureInfo invariant = CultureInfo.InvariantCulture;
            string text = value as string;
            switch (type)
            {
                case "BOOLEAN":
                    bool flag;
                    return (text != null ? (bool.TryParse(text, out flag) ? flag : double.Parse(text, invariant) != 0) : Convert.ToDouble(value, invariant) != 0) ? 1L : 0L;
                case "DATETIME":
                    return Convert.ToDateTime(value, invariant).ToString("yyyy-MM-dd HH:mm:ss", invariant);
                case "DOUBLE": case "REAL": case "DECIMAL":
                    return Convert.ToDouble(value, invariant);
                case "INTEGER": case "SMALLINT": case "TINYINT": case "BIGINT": case "INTEGER PRIMARY KEY AUTOINCREMENT":
                    return Convert.ToInt64(text != null ? text.Trim() : value, invariant);
            }
            if (text != null)
                return parameter.Size > 0 && text.Length > parameter.Size ? text.Substring(0, parameter.Size) : text;
            if (value is char || value is Enum)
                return value is char ? value.ToString() : (object)Convert.ToInt64(value, invariant);
            return value;
        }

        /// <summary>.NET types of results as Access gives them, by SQLite declared type.</summary>
        private static readonly Dictionary<string, Type> ResultTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            ["TEXT"] = typeof(string), ["INTEGER"] = typeof(int), ["SMALLINT"] = typeof(short), ["TINYINT"] = typeof(byte),
            ["BIGINT"] = typeof(long), ["DOUBLE"] = typeof(double), ["REAL"] = typeof(float), ["DECIMAL"] = typeof(decimal),
            ["BOOLEAN"] = typeof(bool), ["DATETIME"] = typeof(DateTime),
        };

        /// <summary>Reads the rows into a table. Columns of the same name from different tables are named
        /// "Table.Column", as Access names them; computed integer columns (Count, Sum…) come out as Int32.</summary>
        private static DataTable Read(SqliteDataReader reader)
        {
            int count = reader.FieldCount;
            string[] names = Enumerable.Range(0, count).Select(reader.GetName).ToArray();
            string[] declared = Enumerable.Range(0, count).Select(i => reader.GetDataTypeName(i) ?? "").ToArray();
            DataTable schema = names.Distinct(StringComparer.OrdinalIgnoreCase).Count() < count ? reader.GetSchemaTable() : null;
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] row = new object[count];
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        row[i] = reader.GetValue(i);
                    }
                    catch (FormatException)
                    {
                        row[i] = reader.GetString(i);
                    }
                }
                rows.Add(row);
            }
            DataTable table = new DataTable();
            for (int i = 0; i < count; i++)
            {
                string name = names[i];
                if (schema != null && names.Count(n => n.Equals(name, StringComparison.OrdinalIgnoreCase)) > 1 && schema.Rows[i]["BaseTableName"] is string from && from != "")
                    name = from + "." + name;
                while (table.Columns.Contains(name))
                    name += "1";
                if (!ResultTypes.TryGetValue(declared[i], out Type type))
                {
                    List<Type> found = rows.Select(r => r[i]).Where(v => !(v is DBNull)).Select(v => v.GetType()).Distinct().ToList();
                    type = found.Count == 0 || found.Contains(typeof(string)) ? typeof(string)
                        : found.Contains(typeof(double)) ? typeof(double) : found.Count == 1 && found[0] == typeof(long) ? typeof(int) : found[0];
                }
                table.Columns.Add(name, type);
            }
            table.BeginLoadData();
            foreach (object[] row in rows)
                table.Rows.Add(row.Select((v, i) => To(v, table.Columns[i].DataType)).ToArray());
            table.EndLoadData();
            return table;
        }

        private static object To(object value, Type type)
        {
            if (value is DBNull || value.GetType() == type)
                return value;
            if (type == typeof(bool))
                return value is string ? bool.Parse((string)value) : Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
            if (type == typeof(DateTime) && value is string)
                return DateTime.Parse((string)value, CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }

    public class AccessParameter : DbParameter
    {
        /// <summary>
        /// DbType stays Object unless set, rather than being inferred from Value as OleDbParameter
        /// does; Bind then picks the SQLite type from the declared parameter type or from the value
        /// itself.
        /// </summary>
        public override DbType DbType { get; set; } = DbType.Object;
        /// <summary>
        /// Direction is never read, so output and return-value parameters are not filled after
        /// execution, unlike OleDbCommand, which fills them.
        /// </summary>
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; } = "";
        public override int Size { get; set; }
        public override string SourceColumn { get; set; } = "";
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }

        public override void ResetDbType()
        {
            DbType = DbType.Object;
        }
    }

    public sealed class AccessParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> _items = new List<DbParameter>();

        public override int Count { get { return _items.Count; } }
        public override object SyncRoot { get { return _items; } }
        /// <summary>
        /// A null value is added as is; OleDbParameterCollection throws ArgumentNullException.
        /// </summary>
        public override int Add(object value) { _items.Add((DbParameter)value); return _items.Count - 1; }
        public override void AddRange(Array values) { foreach (object value in values) Add(value); }
        public override void Clear() { _items.Clear(); }
        public override bool Contains(object value) { return _items.Contains((DbParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)_items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
        protected override DbParameter GetParameter(int index) { return _items[index]; }
        /// <summary>
        /// An unknown name makes IndexOf return -1 and the list throw ArgumentOutOfRangeException;
        /// OleDbParameterCollection throws IndexOutOfRangeException.
        /// </summary>
        protected override DbParameter GetParameter(string parameterName) { return _items[IndexOf(parameterName)]; }
        public override int IndexOf(object value) { return _items.IndexOf((DbParameter)value); }
        public override int IndexOf(string parameterName) { return _items.FindIndex(p => p.ParameterName == parameterName); }
        public override void Insert(int index, object value) { _items.Insert(index, (DbParameter)value); }
        public override void Remove(object value) { _items.Remove((DbParameter)value); }
        public override void RemoveAt(int index) { _items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { _items.RemoveAt(IndexOf(parameterName)); }
        protected override void SetParameter(int index, DbParameter value) { _items[index] = value; }
        protected override void SetParameter(string parameterName, DbParameter value) { _items[IndexOf(parameterName)] = value; }
    }

    /// <summary>Fills DataSets from an AccessCommand; the columns it makes are writable and carry no length.</summary>
    public class AccessDataAdapter : DbDataAdapter
    {
    }
}
