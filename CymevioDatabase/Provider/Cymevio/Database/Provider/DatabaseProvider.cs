using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Database.Provider.Data.Trigger;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// A connection to one database server and what the program can ask of it. The ADO.NET work is
    /// done here; a subclass names its client's factory and the catalog queries of its dialect, which
    /// take a table's name as the parameter @name.
    /// </summary>
    public abstract class DatabaseProvider : IDisposable
    {
        private const string KeyExists = "EXISTS (SELECT 1 FROM information_schema.table_constraints t "
            + "JOIN information_schema.key_column_usage k ON k.constraint_schema = t.constraint_schema "
            + "AND k.constraint_name = t.constraint_name AND k.table_name = t.table_name WHERE t.table_schema = c.table_schema "
            + "AND t.table_name = c.table_name AND k.column_name = c.column_name AND t.constraint_type = '{0}')";

        private DbConnection connection;
        private string connectionString;
        private DbCommand runningCommand;

        /// <summary>
        /// The kind of server this provider talks to.
        /// </summary>
        public abstract ProviderType ProviderType { get; }

        /// <summary>
        /// The ADO.NET invariant name of the client library.
        /// </summary>
        public abstract string DriverName { get; }

        protected abstract DbProviderFactory Factory { get; }

        /// <summary>
        /// The SQL expression for the schema that the information_schema queries read.
        /// </summary>
        protected virtual string CurrentSchema
        {
            get { return "current_schema()"; }
        }

        /// <summary>
        /// The SQL expression for the full type name of column c of information_schema.columns.
        /// </summary>
        protected virtual string ColumnType
        {
            get { return "c.data_type"; }
        }

        protected abstract string DatabasesSql { get; }

        protected virtual string TablesSql
        {
            get
            {
                return Schema("SELECT table_name FROM information_schema.tables "
                    + "WHERE table_schema = {0} AND table_type = 'BASE TABLE' ORDER BY 1");
            }
        }

        /// <summary>
        /// One value: the bytes that table @name takes.
        /// </summary>
        protected abstract string TableSizeSql { get; }

        protected virtual string ViewsSql
        {
            get { return Schema("SELECT table_name FROM information_schema.views WHERE table_schema = {0} ORDER BY 1"); }
        }

        /// <summary>
        /// Name, type, not null, primary key and foreign key of each column of table or view @name.
        /// </summary>
        protected virtual string ColumnsSql
        {
            get
            {
                return Schema("SELECT c.column_name AS name, {1} AS type, c.is_nullable = 'NO' AS not_null, "
                    + string.Format(KeyExists, "PRIMARY KEY") + " AS primary_key, " + string.Format(KeyExists, "FOREIGN KEY") + " AS foreign_key "
                    + "FROM information_schema.columns c WHERE c.table_schema = {0} AND c.table_name = @name ORDER BY c.ordinal_position");
            }
        }

        /// <summary>
        /// Name and primary key flag of each index of table @name.
        /// </summary>
        protected abstract string IndexesSql { get; }

        protected virtual string TriggersSql
        {
            get
            {
                return Schema("SELECT DISTINCT trigger_name FROM information_schema.triggers "
                    + "WHERE event_object_schema = {0} AND event_object_table = @name ORDER BY 1");
            }
        }

        /// <summary>
        /// Name, table, column, referenced table and referenced column: a row for each column of a
        /// foreign key, the rows of one key next to each other in column order.
        /// </summary>
        protected abstract string RelationsSql { get; }

        protected virtual string ConstraintsSql
        {
            get
            {
                return Schema("SELECT t.constraint_name, t.constraint_type, k.column_name FROM information_schema.table_constraints t "
                    + "LEFT JOIN information_schema.key_column_usage k ON k.constraint_schema = t.constraint_schema "
                    + "AND k.constraint_name = t.constraint_name "
                    + "AND k.table_name = t.table_name WHERE t.table_schema = {0} AND t.table_name = @name ORDER BY 1, k.ordinal_position");
            }
        }

        public ServerData Server { get; private set; } = new ServerData();

        /// <summary>
        /// The server's version, read when connecting.
        /// </summary>
        public string ServerInfo { get; private set; }

        /// <summary>
        /// At most this many tables are listed by LoadTableList.
        /// </summary>
        public int NumberOfTablesToLoad { get; set; } = int.MaxValue;

        /// <summary>
        /// Whether scripts can use LINQ to Entities on this provider.
        /// </summary>
        public virtual bool SupportsLINQ
        {
            get { return false; }
        }

        public virtual bool SupportIndexes
        {
            get { return true; }
        }

        public virtual bool SupportEditTable
        {
            get { return true; }
        }

        public string CurrentDatabaseName
        {
            get { return connection.Database; }
        }

        public virtual List<DbObjectType> DatabaseObjects()
        {
            return new List<DbObjectType> { DbObjectType.Table, DbObjectType.View };
        }

        /// <summary>
        /// Opens a new connection, which stays open when keepOpen is set; the client's error is thrown
        /// when it cannot be opened.
        /// </summary>
        public void Connect(string connectionString, bool keepOpen)
        {
            Disconnect();
            Server = new ServerData();
            this.connectionString = connectionString;
            connection = Factory.CreateConnection();
            connection.ConnectionString = connectionString;
            connection.Open();
            ServerInfo = connection.ServerVersion;
            if (!keepOpen)
                connection.Close();
        }

        /// <summary>
        /// Keeps the connection open until ForceCloseConnection; otherwise each call opens and closes it.
        /// </summary>
        public void ForceOpenConnection()
        {
            if (connection.State != ConnectionState.Open)
                connection.Open();
        }

        public void ForceCloseConnection()
        {
            connection?.Close();
        }

        public void Disconnect()
        {
            connection?.Dispose();
            connection = null;
        }

        public void Dispose()
        {
            Disconnect();
        }

        /// <summary>
        /// Asks the server to stop the command that is running, if any.
        /// </summary>
        public void CancelProcess()
        {
            runningCommand?.Cancel();
        }

        /// <summary>
        /// The host (or file) the connection reaches.
        /// </summary>
        public string GetHostInformation()
        {
            return connection.DataSource;
        }

        public string GetConnecttionString()
        {
            return connectionString;
        }

        /// <summary>
        /// The DbProviderFactories entry that registers the client library.
        /// </summary>
        public string GetProviderString()
        {
            return string.Format("<add name=\"{0}\" invariant=\"{0}\" description=\"{0}\" type=\"{1}\" />",
                DriverName, Factory.GetType().AssemblyQualifiedName);
        }

        public virtual string GetExplainCommand(string sql)
        {
            return "EXPLAIN " + sql;
        }

        /// <summary>
        /// The name as a quoted identifier of this dialect.
        /// </summary>
        public virtual string QuoteName(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// A SELECT of one page of the table's rows: @p0 rows after the first @p1.
        /// </summary>
        public virtual string GetPagingSql(string tableName)
        {
            return "SELECT * FROM " + QuoteName(tableName) + " LIMIT @p0 OFFSET @p1";
        }

        /// <summary>
        /// Fills Server.Databases and picks the connection's database as Server.CurrentDatabase (else
        /// the first); databases already listed keep their loaded objects.
        /// </summary>
        public void LoadDatabaseList(bool refresh)
        {
            if (!refresh && Server.Databases.Count > 0)
                return;
            List<DatabaseData> old = Server.Databases;
            Server.Databases = Names(DatabasesSql, null).Select(n => old.Find(d => d.Name == n) ?? new DatabaseData { Name = n }).ToList();
            Server.CurrentDatabase = Server.Databases.Find(d => d.Name == CurrentDatabaseName)
                ?? Server.Databases.FirstOrDefault()
                ?? new DatabaseData();
        }

        public void RefreshDatabaseList()
        {
            LoadDatabaseList(true);
        }

        /// <summary>
        /// Lists the current database's tables with their row count and size.
        /// </summary>
        public void LoadTableList(bool refresh)
        {
            DatabaseData db = Server.CurrentDatabase;
            if (!refresh && db.Tables.Count > 0)
                return;
            db.Tables = Names(TablesSql, null).Take(NumberOfTablesToLoad).Select(n => new TableData { Name = n }).ToList();
            db.Tables.ForEach(UpdateTableInfo);
        }

        public void LoadViewList(bool refresh)
        {
            DatabaseData db = Server.CurrentDatabase;
            if (!refresh && db.Views.Count > 0)
                return;
            db.Views = Names(ViewsSql, null).Select(n => new ViewData { Name = n }).ToList();
        }

        /// <summary>
        /// Reads the table's columns.
        /// </summary>
        public void LoadTableData(TableData table)
        {
            table.Columns.Items = ReadColumns(table.Name);
        }

        public void LoadViewColumns(ViewData view)
        {
            view.Columns.Items = ReadColumns(view.Name);
        }

        public void LoadIndexList(DbBaseData data)
        {
            TableData table = (TableData)data;
            table.Indexes = Rows(IndexesSql, table.Name)
                .Select(r => new IndexData { Name = r[0].ToString(), PrimaryKey = Convert.ToBoolean(r[1]) })
                .ToList();
        }

        public void LoadTriggerList(TableData table)
        {
            table.Triggers = Names(TriggersSql, table.Name).Select(n => new TriggerData { Name = n }).ToList();
        }

        /// <summary>
        /// Reads the foreign keys of the current database into its Relations.
        /// </summary>
        public void InitRelations()
        {
            List<RelationData> relations = new List<RelationData>();
            foreach (DataRow r in Rows(RelationsSql, null))
            {
                RelationData last = relations.LastOrDefault();
                if (last != null && last.Name == r[0].ToString() && last.TableName == r[1].ToString())
                {
                    last.ColumnName += ", " + r[2];
                    last.ReferencedColumn += ", " + r[4];
                }
                else
                    relations.Add(new RelationData { Name = r[0].ToString(), TableName = r[1].ToString(), ColumnName = r[2].ToString(),
                        ReferencedTable = r[3].ToString(), ReferencedColumn = r[4].ToString() });
            }
            Server.CurrentDatabase.Relations = relations;
        }

        /// <summary>
        /// Counts the table's rows and reads its size.
        /// </summary>
        public void UpdateTableInfo(TableData table)
        {
            table.Count = Run("SELECT COUNT(*) FROM " + QuoteName(table.Name), null, cmd => cmd.ExecuteScalar()).ToString();
            object size = Run(TableSizeSql, table.Name, cmd => cmd.ExecuteScalar());
            table.DataSize = Convert.ToInt64(size is DBNull ? 0L : size) / 1024 + " KB";
        }

        /// <summary>
        /// The columns of a table or view as the catalog gives them (see ColumnsSql).
        /// </summary>
        public DataTable GetTableColumnInfo(string tableName)
        {
            return Fill(ColumnsSql, tableName).Tables[0];
        }

        public DataTable GetTableConstraints(TableData table)
        {
            return Fill(ConstraintsSql, table.Name).Tables[0];
        }

        /// <summary>
        /// A CREATE TABLE statement built from the table's columns and primary key.
        /// </summary>
        public string GetTableDefinition(TableData table)
        {
            LoadTableData(table);
            return CreateTableSql(table);
        }

        /// <summary>
        /// A CREATE TABLE statement for the columns the table data holds, without reading them.
        /// </summary>
        public string CreateTableSql(TableData table)
        {
            List<ColumnData> columns = table.Columns.Items;
            List<string> lines = columns.Select(c => "    " + QuoteName(c.Name) + " " + c.ColumnTypeName + (c.NotNull ? " NOT NULL" : "")).ToList();
            string[] keys = columns.Where(c => c.IsPrimaryKey).Select(c => QuoteName(c.Name)).ToArray();
            if (keys.Length > 0)
                lines.Add("    PRIMARY KEY (" + string.Join(", ", keys) + ")");
            string nl = Environment.NewLine;
            return "CREATE TABLE " + QuoteName(table.Name) + " (" + nl + string.Join("," + nl, lines) + nl + ");";
        }

        /// <summary>
        /// Runs SQL and returns each result set as a table.
        /// </summary>
        public DataSet ExecuteSelectAsDS(string sql)
        {
            return Fill(sql, null);
        }

        /// <summary>
        /// Runs SQL with the values as its parameters @p0, @p1, ... and returns each result set as a table.
        /// </summary>
        public DataSet ExecuteSelectAsDS(string sql, params object[] values)
        {
            return Fill(sql, null, values);
        }

        public XDocument ExecuteSelectAsXDocument(string sql)
        {
            return XDocument.Parse(ExecuteSelectAsDS(sql).GetXml());
        }

        public XmlDocument ExecuteSelectAsXmlDocument(string sql)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(ExecuteSelectAsDS(sql).GetXml());
            return doc;
        }

        /// <summary>
        /// Runs a statement that returns no rows; gives the number of rows it changed.
        /// </summary>
        public int ExecuteNonQuery(string sql)
        {
            return Run(sql, null, cmd => cmd.ExecuteNonQuery());
        }

        /// <summary>
        /// Runs a statement that returns no rows with the values as its parameters @p0, @p1, ...
        /// </summary>
        public int ExecuteNonQuery(string sql, params object[] values)
        {
            return Run(sql, null, cmd => cmd.ExecuteNonQuery(), values);
        }

        private string Schema(string sql)
        {
            return string.Format(sql, CurrentSchema, ColumnType);
        }

        private List<ColumnData> ReadColumns(string name)
        {
            return GetTableColumnInfo(name).Rows.Cast<DataRow>().Select(r => new ColumnData
            {
                Name = r[0].ToString(),
                ColumnTypeName = r[1].ToString(),
                NotNull = Convert.ToBoolean(r[2]),
                IsPrimaryKey = Convert.ToBoolean(r[3]),
                IsForeignKey = Convert.ToBoolean(r[4])
            }).ToList();
        }

        private IEnumerable<DataRow> Rows(string sql, string name)
        {
            return Fill(sql, name).Tables[0].Rows.Cast<DataRow>();
        }

        private IEnumerable<string> Names(string sql, string name)
        {
            return Rows(sql, name).Select(r => r[0].ToString());
        }

        private DataSet Fill(string sql, string name, object[] values = null)
        {
            DataSet ds = new DataSet();
            Run(sql, name, cmd =>
            {
                using (DbDataAdapter adapter = Factory.CreateDataAdapter())
                {
                    adapter.SelectCommand = cmd;
                    return adapter.Fill(ds);
                }
            }, values);
            return ds;
        }

        /// <summary>
        /// Runs work on a command for sql (with @name set to name unless it is null, and @p0, @p1, ...
        /// to the values), opening the connection for the call when it is closed.
        /// </summary>
        private T Run<T>(string sql, string name, Func<DbCommand, T> work, object[] values = null)
        {
            bool open = connection.State != ConnectionState.Open;
            if (open)
                connection.Open();
            try
            {
                using (DbCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    if (name != null)
                    {
                        DbParameter p = cmd.CreateParameter();
                        p.ParameterName = "@name";
                        p.Value = name;
                        cmd.Parameters.Add(p);
                    }
                    for (int i = 0; i < (values?.Length ?? 0); i++)
                    {
                        DbParameter p = cmd.CreateParameter();
                        p.ParameterName = "@p" + i;
                        p.Value = values[i] ?? DBNull.Value;
                        cmd.Parameters.Add(p);
                    }
                    runningCommand = cmd;
                    return work(cmd);
                }
            }
            finally
            {
                runningCommand = null;
                if (open)
                    connection.Close();
            }
        }
    }
}
