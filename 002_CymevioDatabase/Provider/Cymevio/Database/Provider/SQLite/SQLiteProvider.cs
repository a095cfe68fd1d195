using System.Data.Common;
using Mono.Data.Sqlite;

namespace Cymevio.Database.Provider.SQLite
{
    /// <summary>
    /// SQLite files through Mono.Data.Sqlite; the catalog is read with the pragma table functions.
    /// </summary>
    public class SQLiteProvider : DatabaseProvider
    {
        public override ProviderType ProviderType => ProviderType.SQLite;

        public override string DriverName => "Mono.Data.Sqlite";

        protected override DbProviderFactory Factory => SqliteFactory.Instance;

        protected override string DatabasesSql => "SELECT name FROM pragma_database_list";

        protected override string TablesSql => "SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite\\_%' ESCAPE '\\' ORDER BY 1";

        protected override string TableSizeSql => "SELECT SUM(pgsize) FROM dbstat WHERE name = @name";

        protected override string ViewsSql => "SELECT name FROM sqlite_master WHERE type = 'view' ORDER BY 1";

        protected override string ColumnsSql => "SELECT c.name, c.type, c.\"notnull\" AS not_null, c.pk > 0 AS primary_key, "
            + "EXISTS (SELECT 1 FROM pragma_foreign_key_list(@name) f WHERE f.\"from\" = c.name) AS foreign_key "
            + "FROM pragma_table_info(@name) c ORDER BY c.cid";

        protected override string IndexesSql => "SELECT name, origin = 'pk' FROM pragma_index_list(@name) ORDER BY 1";

        protected override string TriggersSql => "SELECT name FROM sqlite_master WHERE type = 'trigger' AND tbl_name = @name ORDER BY 1";

        protected override string RelationsSql => "SELECT t.name || '.' || f.id, t.name, f.\"from\", f.\"table\", f.\"to\" "
            + "FROM sqlite_master t JOIN pragma_foreign_key_list(t.name) f WHERE t.type = 'table' ORDER BY 1, f.seq";

        protected override string ConstraintsSql => "SELECT 'PRIMARY KEY' AS constraint_type, name AS column_name FROM pragma_table_info(@name) WHERE pk > 0 "
            + "UNION ALL SELECT 'FOREIGN KEY', \"from\" || ' -> ' || \"table\" FROM pragma_foreign_key_list(@name)";

        public override string GetExplainCommand(string sql) => "EXPLAIN QUERY PLAN " + sql;
    }
}
