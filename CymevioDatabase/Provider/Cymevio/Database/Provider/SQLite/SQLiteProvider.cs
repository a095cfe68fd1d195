using System.Data.Common;
using Mono.Data.Sqlite;

namespace Cymevio.Database.Provider.SQLite
{
    /// <summary>
    /// SQLite files through Mono.Data.Sqlite; the catalog is read with the pragma table functions.
    /// </summary>
    public class SQLiteProvider : DatabaseProvider
    {
        public override ProviderType ProviderType
        {
            get { return ProviderType.SQLite; }
        }

        public override string DriverName
        {
            get { return "Mono.Data.Sqlite"; }
        }

        protected override DbProviderFactory Factory
        {
            get { return SqliteFactory.Instance; }
        }

        protected override string DatabasesSql
        {
            // Gives main, temp and any attached databases by schema name, not file name.
            get { return "SELECT name FROM pragma_database_list"; }
        }

        protected override string TablesSql
        {
            // The underscore is escaped because LIKE treats it as any character; this hides
            // SQLite's own sqlite_ tables.
            get { return "SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite\\_%' ESCAPE '\\' ORDER BY 1"; }
        }

        protected override string TableSizeSql
        {
            // dbstat exists only in SQLite builds compiled with it, otherwise the query fails; the
            // table's indexes have their own names and are not counted.
            get { return "SELECT SUM(pgsize) FROM dbstat WHERE name = @name"; }
        }

        protected override string ViewsSql
        {
            get { return "SELECT name FROM sqlite_master WHERE type = 'view' ORDER BY 1"; }
        }

        protected override string ColumnsSql
        {
            get
            {
                // notnull and from are keywords and need quoting; pk is the column's 1-based place
                // in the primary key, 0 outside it; cid keeps declaration order.
                return "SELECT c.name, c.type, c.\"notnull\" AS not_null, c.pk > 0 AS primary_key, "
                    + "EXISTS (SELECT 1 FROM pragma_foreign_key_list(@name) f WHERE f.\"from\" = c.name) AS foreign_key "
                    + "FROM pragma_table_info(@name) c ORDER BY c.cid";
            }
        }

        protected override string IndexesSql
        {
            // origin is 'pk' for the primary key's index; an INTEGER PRIMARY KEY column has no
            // index and so no row.
            get { return "SELECT name, origin = 'pk' FROM pragma_index_list(@name) ORDER BY 1"; }
        }

        protected override string TriggersSql
        {
            get { return "SELECT name FROM sqlite_master WHERE type = 'trigger' AND tbl_name = @name ORDER BY 1"; }
        }

        protected override string RelationsSql
        {
            get
            {
                // SQLite foreign keys have no names, so one is built from table and key id, such
                // as orders.0; seq orders a composite key's columns.
                return "SELECT t.name || '.' || f.id, t.name, f.\"from\", f.\"table\", f.\"to\" "
                    + "FROM sqlite_master t JOIN pragma_foreign_key_list(t.name) f WHERE t.type = 'table' ORDER BY 1, f.seq";
            }
        }

        protected override string ConstraintsSql
        {
            get
            {
                // One row per primary-key column plus one per foreign-key column, shown as, for
                // example, customer_id -> customers.
                return "SELECT 'PRIMARY KEY' AS constraint_type, name AS column_name FROM pragma_table_info(@name) WHERE pk > 0 "
                    + "UNION ALL SELECT 'FOREIGN KEY', \"from\" || ' -> ' || \"table\" FROM pragma_foreign_key_list(@name)";
            }
        }

        public override string GetExplainCommand(string sql)
        {
            // The plan rows describe how SQLite would run the statement without running it.
            return "EXPLAIN QUERY PLAN " + sql;
        }
    }
}
