using System.Collections.Generic;
using Cymevio.Database.Provider.Data.Trigger;

namespace Cymevio.Database.Provider.Data.Database
{
    /// <summary>
    /// A table: its row count and size as shown, and its columns, indexes and triggers once loaded.
    /// </summary>
    public class TableData : DbBaseData
    {
        public string Count { get; set; }

        public string DataSize { get; set; }

        public ColumnCollection Columns { get; set; } = new ColumnCollection();

        public List<IndexData> Indexes { get; set; } = new List<IndexData>();

        public List<TriggerData> Triggers { get; set; } = new List<TriggerData>();
    }
}
