using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Cymevio.Database.Provider.Data.Database;

namespace Cymevio.Database.Diagramming.Editor
{
    /// <summary>
    /// A table's box on the diagram.
    /// </summary>
    public class TableShape
    {
        public TableData Table { get; set; }

        public Rectangle Bounds { get; set; }

        /// <summary>
        /// The box's text: the table name, then a line per column with its type.
        /// </summary>
        public IEnumerable<string> Lines
        {
            get { return new[] { Table.Name }.Concat(Table.Columns.Items.Select(c => c.Name + " " + c.ColumnTypeName)); }
        }
    }
}
