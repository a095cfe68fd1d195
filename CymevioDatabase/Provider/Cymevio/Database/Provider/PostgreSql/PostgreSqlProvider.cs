/*
 * Fills in the PostgreSQL parts of DatabaseProvider with the Npgsql factory and queries over
 * pg_catalog. The catalog is whatever current_schema() returns, the first existing schema on the
 * search path, and per-table queries take the table name as @name.
 */
using System.Data.Common;
using Npgsql;

namespace Cymevio.Database.Provider.PostgreSql
{
    /// <summary>
    /// PostgreSQL servers through Npgsql; the catalog is the current schema of the connection's database.
    /// </summary>
    public class PostgreSqlProvider : DatabaseProvider
    {
        public override ProviderType ProviderType
        {
            get { return ProviderType.PostgreSQL; }
        }

        public override string DriverName
        {
            get { return "Npgsql"; }
        }

        protected override DbProviderFactory Factory
        {
            get { return NpgsqlFactory.Instance; }
        }

        protected override string ColumnType
        {
            get
            {
                // format_type with the type modifier gives the full type, such as character
                // varying(50); format('%I.%I') quotes mixed-case names so the regclass cast finds
                // the table.
                return "(SELECT format_type(a.atttypid, a.atttypmod) FROM pg_attribute a "
                    + "WHERE a.attrelid = format('%I.%I', c.table_schema, c.table_name)::regclass AND a.attname = c.column_name)";
            }
        }

        protected override string DatabasesSql
        {
            get { return "SELECT datname FROM pg_database WHERE NOT datistemplate ORDER BY 1"; }
        }

        protected override string TableSizeSql
        {
            // The total includes the table's indexes and TOAST data; the regclass cast raises an
            // error for a name not in the current schema.
            get { return "SELECT pg_total_relation_size(format('%I.%I', current_schema(), @name)::regclass)"; }
        }

        protected override string IndexesSql
        {
            get
            {
                // to_regnamespace gives NULL for a missing schema, so the query returns no rows
                // instead of failing.
                return "SELECT i.relname, x.indisprimary FROM pg_index x JOIN pg_class i ON i.oid = x.indexrelid "
                    + "JOIN pg_class t ON t.oid = x.indrelid "
                    + "WHERE t.relname = @name AND t.relnamespace = to_regnamespace(current_schema()) ORDER BY 1";
            }
        }

        protected override string RelationsSql
        {
            get
            {
                // unnest pairs each referencing column number with its referenced one and
                // ORDINALITY numbers the pairs, so composite keys keep their order; sorting by
                // table, constraint and position matches the MySQL query.
                return "SELECT c.conname, t.relname, a.attname, r.relname, b.attname FROM pg_constraint c "
                    + "JOIN pg_class t ON t.oid = c.conrelid JOIN pg_class r ON r.oid = c.confrelid "
                    + "CROSS JOIN LATERAL unnest(c.conkey, c.confkey) WITH ORDINALITY AS k(col, ref, n) "
                    + "JOIN pg_attribute a ON a.attrelid = c.conrelid AND a.attnum = k.col "
                    + "JOIN pg_attribute b ON b.attrelid = c.confrelid AND b.attnum = k.ref "
                    + "WHERE c.contype = 'f' AND c.connamespace = to_regnamespace(current_schema()) ORDER BY 2, 1, k.n";
            }
        }
    }
}
