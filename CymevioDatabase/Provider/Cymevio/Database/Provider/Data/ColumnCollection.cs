using System.Collections.Generic;

namespace Cymevio.Database.Provider.Data
{
    /// <summary>
    /// The columns of a table or view, in their order.
    /// </summary>
    public class ColumnCollection
    {
        public List<ColumnData> Items { get; set; } = new List<ColumnData>();
    }
}
