/*
 * Fills in the MySQL parts of DatabaseProvider: the MySqlConnector factory, the catalog queries
 * and backtick quoting. Each catalog query is bounded by DATABASE(), the connection's default
 * database, and per-table queries take the table name as @name.
 */
using System.Data.Common;
using MySqlConnector;

namespace Cymevio.Database.Provider.MySql
{
    /// <summary>
    /// MySQL and MariaDB servers through MySqlConnector; the catalog is the connection's database.
    /// </summary>
    public class MySqlProvider : DatabaseProvider
    {
        public override ProviderType ProviderType
        {
            get { return ProviderType.MySQL; }
        }

        public override string DriverName
        {
            get { return "MySqlConnector"; }
        }

        protected override DbProviderFactory Factory
        {
            get { return MySqlConnectorFactory.Instance; }
        }

        protected override string CurrentSchema
        {
            // An SQL expression, not a name; DATABASE() gives NULL when the connection has no
            // default database.
            get { return "DATABASE()"; }
        }

        protected override string ColumnType
        {
            // Reads the row aliased c; column_type holds the full declared type, such as
            // varchar(50).
            get { return "c.column_type"; }
        }

        protected override string DatabasesSql
        {
            get { return "SELECT schema_name FROM information_schema.schemata ORDER BY 1"; }
        }

        protected override string TableSizeSql
        {
            get { return "SELECT data_length + index_length FROM information_schema.tables WHERE table_schema = DATABASE() AND table_name = @name"; }
        }

        protected override string IndexesSql
        {
            get
            {
                // statistics has one row per indexed column, so DISTINCT folds a three-column
                // index into one row; the comparison gives 1 for the primary key, else 0.
                return "SELECT DISTINCT index_name, index_name = 'PRIMARY' FROM information_schema.statistics "
                    + "WHERE table_schema = DATABASE() AND table_name = @name ORDER BY 1";
            }
        }

        protected override string RelationsSql
        {
            get
            {
                // Only foreign keys have a referenced table; ordinal_position keeps a composite
                // key's column pairs in order.
                return "SELECT constraint_name, table_name, column_name, referenced_table_name, referenced_column_name "
                    + "FROM information_schema.key_column_usage WHERE table_schema = DATABASE() AND referenced_table_name IS NOT NULL "
                    + "ORDER BY table_name, constraint_name, ordinal_position";
            }
        }

        public override string QuoteName(string name)
        {
            // Embedded backticks are doubled, so a`b becomes `a``b`.
            return "`" + name.Replace("`", "``") + "`";
        }
    }
}
