/*
 * Builds the text of a SELECT, INSERT, UPDATE or DELETE for one table. Names are quoted through
 * the provider, and each value parameter is named after its column. When the table has no columns
 * yet, they are loaded from the provider first. One key list serves the WHERE clause of both
 * UPDATE and DELETE.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Data.Database;

namespace Cymevio.Database.Logic.Sql
{
    /// <summary>
    /// Writes a statement for a table, with a parameter (@column) for each value.
    /// </summary>
    public class SqlCreatorFactory
    {
        /// <summary>
        /// UPDATE and DELETE find the row by the primary key, or by every column when there is none.
        /// </summary>
        public static string GetTableSql(DatabaseProvider provider, SqlStatement statement, TableData table)
        {
            if (table.Columns.Items.Count == 0)
                provider.LoadTableData(table);
            List<ColumnData> columns = table.Columns.Items;
            List<ColumnData> keys = columns.Where(c => c.IsPrimaryKey).ToList();
            if (keys.Count == 0)
                keys = columns;
            // values holds the non-key columns. When every column is a key, values is empty and
            // UPDATE sets all columns instead: a keyless table with columns a and b gives SET a =
            // @a, b = @b WHERE a = @a AND b = @b, with the names quoted by the provider.
            List<ColumnData> values = columns.Except(keys).ToList();
            Func<ColumnData, string> set = c => provider.QuoteName(c.Name) + " = " + Param(c);
            string name = provider.QuoteName(table.Name);
            string where = " WHERE " + string.Join(" AND ", keys.Select(set));
            switch (statement)
            {
                case SqlStatement.Select:
                    return "SELECT " + string.Join(", ", columns.Select(c => provider.QuoteName(c.Name))) + " FROM " + name;
                case SqlStatement.Insert:
                    return "INSERT INTO " + name + " (" + string.Join(", ", columns.Select(c => provider.QuoteName(c.Name)))
                        + ") VALUES (" + string.Join(", ", columns.Select(Param)) + ")";
                case SqlStatement.Update:
                    return "UPDATE " + name + " SET " + string.Join(", ", (values.Count > 0 ? values : columns).Select(set)) + where;
                default:
                    return "DELETE FROM " + name + where;
            }
        }

        private static string Param(ColumnData column)
        {
            // Each non-word character becomes an underscore, so a column named Order Date gets the
            // parameter @Order_Date.
            return "@" + Regex.Replace(column.Name, @"\W", "_");
        }
    }
}
