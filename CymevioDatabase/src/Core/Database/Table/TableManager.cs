/*
 * Each method builds one SQL statement around names passed through the provider's QuoteName and
 * hands it to the base Execute, which shows a server error as a dialog and returns false. The
 * ALTER TABLE statements share their prefix from Alter, and copying chains two statements.
 */
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Core.Database.Table
{
    /// <summary>
    /// Creates, changes, copies and drops tables and deletes their rows; errors are shown through the
    /// message service.
    /// </summary>
    public class TableManager : BaseDbObjectManager
    {
        public TableManager(DatabaseProvider provider, IMessageService ims) : base(provider, ims)
        {
        }

        /// <summary>
        /// Gives false when the server refused.
        /// </summary>
        public bool DropDbObject(TableData table)
        {
            return Execute("DROP TABLE " + provider.QuoteName(table.Name));
        }

        public void DeleteData(TableData table)
        {
            // The result of Execute is dropped, so a failure shows only as the error dialog.
            Execute("DELETE FROM " + provider.QuoteName(table.Name));
        }

        public bool CreateTable(TableData table)
        {
            return Execute(provider.CreateTableSql(table));
        }

        /// <summary>
        /// Creates newName with the table's loaded columns and key, and copies the rows when withData is set.
        /// </summary>
        public bool CopyTable(TableData table, string newName, bool withData)
        {
            // The copy gets the source's Columns list object itself, not a clone, and only Name
            // and Columns are set.
            TableData copy = new TableData { Name = newName, Columns = table.Columns };
            // && skips the INSERT after a failed CREATE; with withData false the result is that of
            // the CREATE alone.
            return Execute(provider.CreateTableSql(copy))
                && (!withData || Execute("INSERT INTO " + provider.QuoteName(newName) + " SELECT * FROM " + provider.QuoteName(table.Name)));
        }

        public bool RenameTable(TableData table, string newName)
        {
            return Execute(Alter(table) + "RENAME TO " + provider.QuoteName(newName));
        }

        public bool AddColumn(TableData table, ColumnData column)
        {
            // For column age of type INTEGER with NotNull set this gives ALTER TABLE <table> ADD
            // COLUMN <age> INTEGER NOT NULL; the type name goes in unquoted.
            return Execute(Alter(table) + "ADD COLUMN " + provider.QuoteName(column.Name) + " " + column.ColumnTypeName
                + (column.NotNull ? " NOT NULL" : ""));
        }

        public bool DropColumn(TableData table, string column)
        {
            return Execute(Alter(table) + "DROP COLUMN " + provider.QuoteName(column));
        }

        public bool RenameColumn(TableData table, string column, string newName)
        {
            return Execute(Alter(table) + "RENAME COLUMN " + provider.QuoteName(column) + " TO " + provider.QuoteName(newName));
        }

        private string Alter(TableData table)
        {
            // The trailing space lets callers append their clause directly.
            return "ALTER TABLE " + provider.QuoteName(table.Name) + " ";
        }
    }
}
