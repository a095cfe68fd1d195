using System;
using System.Data;
using System.Linq;
using System.Reflection;

namespace Cymevio.Database.Provider.Data.Linq
{
    /// <summary>
    /// Turns the rows of a LINQ query into a table.
    /// </summary>
    public class ObjectToDataTable
    {
        /// <summary>
        /// One column per readable property of the element type; elements of a simple type
        /// (a number, string, date) give one column named Value.
        /// </summary>
        public DataTable ConvertToDataTable(IQueryable query)
        {
            DataTable table = new DataTable();
            Type type = Nullable.GetUnderlyingType(query.ElementType) ?? query.ElementType;
            PropertyInfo[] props = type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                ? new PropertyInfo[0] : type.GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToArray();

            if (props.Length == 0)
                table.Columns.Add("Value", type);
            foreach (PropertyInfo p in props)
                table.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);

            foreach (object item in query)
                table.Rows.Add(props.Length == 0
                    ? new[] { item ?? DBNull.Value }
                    : props.Select(p => p.GetValue(item, null) ?? DBNull.Value).ToArray());
            return table;
        }
    }
}
